using UnityEngine;

/// <summary>
/// 编辑器中的基础物件，cube/cylinder/sphere
/// </summary>
public class EditorObject : MonoBehaviour
{
    
}
