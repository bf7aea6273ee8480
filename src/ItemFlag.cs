using UnityEngine;
public class ItemFlag : MonoBehaviour
{
    /// <summary>
    /// 是否被选中
    /// </summary>
    public bool isSelect { get; set; }
}
