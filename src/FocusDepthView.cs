using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using MVCS;
using System.Timers;

/// <summary>
/// 聚焦景深面板
/// </summary>
public class FocusDepthView : MonoBehaviour
{
    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
    }
}
