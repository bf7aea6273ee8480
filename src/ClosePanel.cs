/*
 * While enabled, hides this GameObject through GameObjectExpansion.Hide on any frame where the
 * left mouse button is released or the right button is pressed.
 */
using System;
using UnityEngine;

using UniRx;

public class ClosePanel : MonoBehaviour
{
    IDisposable stream;

    private bool mouseClick
    {
        get
        {
            return (
                  Input.GetMouseButtonUp(0) //如果抬起鼠标左键
               || Input.GetMouseButtonDown(1) //或按下右键
                );
        }
    }

    void OnEnable()
    {
        stream = Observable
                    .EveryUpdate()
                    .Where(_ => mouseClick)
                    .Subscribe(_ =>
                   {
                       GameObjectExpansion.Hide(gameObject);
                   })
                    .AddTo(this);
    }

    /// <summary>
    /// Disposing here stops the per-frame check when the panel is disabled, and AddTo also ties the
    /// subscription to this object's destruction.
    /// </summary>
    void OnDisable()
    {
        if (stream != null)
        {
            stream.Dispose();
            stream = null;
        }
    }
}
