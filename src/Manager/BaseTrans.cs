using UnityEngine;
using UnityEngine.EventSystems;

namespace Manager
{
    /// <summary>
    /// Base of the drag handles on the item follower widget (FollowWorldObject): a drag works on
    /// the widget's current item (mCurrentCtrlTrans) and its BaseItem (mBaseItem). By default the
    /// item stops following the mouse and the widget hides while the handle is dragged.
    /// </summary>
    public abstract class BaseTrans : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        protected BaseItem mBaseItem;
        protected FollowWorldObject mFollowWorldObject;

        protected Transform mCurrentCtrlTrans
        {
            get
            {
                if (mFollowWorldObject == null)
                    mFollowWorldObject = GetComponentInParent<FollowWorldObject>();
                return mFollowWorldObject != null && mFollowWorldObject.mWorldGo != null ? mFollowWorldObject.mWorldGo.transform : null;
            }
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            Transform item = mCurrentCtrlTrans;
            mBaseItem = item != null ? item.GetComponentInChildren<BaseItem>() : null;
            if (mBaseItem != null)
                mBaseItem.CanMove = false;
            if (mFollowWorldObject != null)
                mFollowWorldObject.ShowOrHide(false);
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (mBaseItem != null)
                mBaseItem.CanMove = true;
            if (mFollowWorldObject != null)
                mFollowWorldObject.ShowOrHide(true);
        }
    }
}
