/*
 * Editor cube object that requires a BoxCollider and keeps one assignable MeshRenderer per face;
 * the nested enum names the same six directions.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class EditorCube : EditorObject
{
    [SerializeField]
    private MeshRenderer rendererForward;
    [SerializeField]
    private MeshRenderer rendererBack;
    [SerializeField]
    private MeshRenderer rendererLeft;
    [SerializeField]
    private MeshRenderer rendererRight;
    [SerializeField]
    private MeshRenderer rendererTop;
    [SerializeField]
    private MeshRenderer rendererBottom;

    /// <summary>
    /// 方向
    /// </summary>
    public enum Directioin
    {
        Forward,
        Back,
        Left,
        Right,
        Top,
        Bottom,
    }
}
