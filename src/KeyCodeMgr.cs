/*
 * Polls the keyboard every frame and raises OnCopyEvent on Left Ctrl+C and OnPasteEvent on Left
 * Ctrl+V; because the letter key uses GetKeyDown, each press fires once.
 */
using UnityEngine;

public class KeyCodeMgr : MonoSingleton<KeyCodeMgr>
{
    /// <summary>
    /// 复制事件
    /// </summary>
    public event OnCopyDelegate OnCopyEvent;

    /// <summary>
    /// 粘贴事件
    /// </summary>
    public event OnPauseDelegate OnPasteEvent;

    /// <summary>
    /// The modifier is always Left Control; Right Control is never checked.
    /// </summary>
    private KeyCode LeftCommand { get { return KeyCode.LeftControl; } }

    void Update()
    {
        if (Input.GetKey(LeftCommand) && Input.GetKeyDown(KeyCode.C))
        {
            if (OnCopyEvent != null)
            {
                OnCopyEvent();
            }
        }

        if (Input.GetKey(LeftCommand) && Input.GetKeyDown(KeyCode.V))
        {
            if (OnPasteEvent != null)
            {
                OnPasteEvent();
            }
        }
    }
    #region delegate
    public delegate void OnCopyDelegate();

    public delegate void OnPauseDelegate();
    #endregion
}
