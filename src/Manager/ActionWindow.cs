using UnityEngine;
using UnityEngine.UI;

namespace Manager
{
    /// <summary>
    /// 活动界面
    /// </summary>
    public class ActionWindow : BaseWindow
    {
    }
}
