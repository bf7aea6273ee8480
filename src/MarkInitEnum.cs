/*
 * Component storing the zoom mode that ElementMarkInit assigns to each mark item.
 */
using UnityEngine;

public class MarkInitEnum : MonoBehaviour {
    public EnumController.MarkZoomProportion markZoomProportion;
}
