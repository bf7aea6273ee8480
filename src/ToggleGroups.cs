/*
 * Base for toggle sets: Awake runs the subclass Init first, then collects the active child toggles
 * and calls OnToggleClick only when one of them turns on.
 */
using UnityEngine;
using UnityEngine.UI;
using MVCS;
/// <summary>
/// 功能：用来对同一组按钮的下所有按钮进行事件绑定
/// </summary>
public class ToggleGroups : MonoBehaviour{

    /// <summary>
    /// 存储toggles的数组
    /// </summary>
    protected Toggle[] toggles;

    void Awake()
    {
        Init();
        toggles = transform.GetComponentsInChildren<Toggle>();

        for (int i = 0; i < toggles.Length; i++)
        {
            // Copying to a local gives each listener its own toggle rather than the shared loop
            // counter.
            Toggle toggle = toggles[i];
            toggle.onValueChanged.AddListener((value) =>
            {
                if (value)
                    OnToggleClick(toggle);
            });
        }
    }

    void Update()
    {

    }

    protected virtual void OnToggleClick(Toggle toggle) { }

    protected virtual void Init() { }
}
