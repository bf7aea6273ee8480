using UnityEngine;
using UnityEngine.UI;

namespace Manager
{
    /// <summary>
    /// 浮动窗口
    /// </summary>
    public class FloatingWindow : MonoBehaviour
    {
    }
}
