/*
 * Base for UI handles that resize a floating window by dragging. Begin and end drag are forwarded
 * to the controller's FloatingWindow, and subclasses implement OnDrag. getDirection turns mouse
 * movement since its previous call into one of four directions, or NONE.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 	掲示板大小拖拽
/// </summary>
public abstract class BaseFloatRect : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    protected enum Direction { NONE, LEFT, RIGHT, UP, DOWN };
    protected FloatingWindow mDimensionCtrl;
    protected Vector3 oldPos;
    void Start()
    {
        // The controller's FloatingWindow, which holds the selected item's transform (mTrans).
        mDimensionCtrl = MVCS.ControllerManager.Instance.floatingWindow;
    }
    public virtual void OnBeginDrag(PointerEventData eventData)
    {
        mDimensionCtrl.onBeginDrag();
        // Seeds oldPos so that the first getDirection call measures from where the drag started.
        oldPos = Input.mousePosition;
    }
    public virtual void OnEndDrag(PointerEventData eventData)
    {
        mDimensionCtrl.onEndDrag();
    }
    public abstract void OnDrag(PointerEventData eventData);

    protected Direction getDirection()
    {
        Direction dir = Direction.NONE;
        Vector3 pos = Input.mousePosition;
        float xDir = pos.x - oldPos.x;
        float yDir = pos.y - oldPos.y;
        // The larger axis wins: a move of (+5, -2) gives RIGHT and (1, -4) gives DOWN. Equal
        // magnitudes, including no motion, give NONE.
        if (Mathf.Abs(xDir) > Mathf.Abs(yDir))
        {
            if (xDir > 0)
            {
                dir = Direction.RIGHT;
            }
            else
            {
                dir = Direction.LEFT;
            }
        }
        else if (Mathf.Abs(xDir) < Mathf.Abs(yDir))
        {
            if (yDir > 0)
            {
                dir = Direction.UP;
            }
            else
            {
                dir = Direction.DOWN;
            }
        }
        // oldPos is updated in every case, so each call measures only the motion since the
        // previous one.
        oldPos = pos;
        return dir;
    }
}
