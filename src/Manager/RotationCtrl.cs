/*
 * Rotates the controlled transform about the world vertical axis by horizontal mouse motion. When
 * its parent is not GameManager's m_ObjectPool, the whole group under that parent is handled:
 * every sibling is rotated and has its BaseItem outline and CanMove toggled. Otherwise only the
 * transform itself is handled. OnBeginDrag switches GameManager to UGUI mode and hides
 * mFollowWorldObject, and OnEndDrag restores item mode, reselects the item and shows it again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Manager
{
    public class RotationCtrl : BaseTrans
    {
        /// <summary>
        /// 上一次鼠标操作的位置
        /// </summary>
        private Vector2 oldPosition;

        public override void OnBeginDrag(PointerEventData eventData)
        {
            if (mCurrentCtrlTrans)
            {
                MonoSingleton<GameManager>.Instance.mOperatingType = OperatingType.UGUI;
                oldPosition = Input.mousePosition;
                mFollowWorldObject.ShowOrHide(false);

                // A transform with no parent gets the mode switch but no outline or CanMove
                // change, and the coroutine does not rotate it.
                if (mCurrentCtrlTrans.transform.parent)
                {
                    if (mCurrentCtrlTrans.transform.parent.gameObject != MonoSingleton<GameManager>.Instance.m_ObjectPool)
                    {
                        // Every child of the parent needs a BaseItem in its children, or the call
                        // on mBaseItem throws.
                        foreach (Transform item in mCurrentCtrlTrans.transform.parent)
                        {
                            mBaseItem = item.GetComponentInChildren<BaseItem>();
                            mBaseItem.ShowOrHideOutline(false);
                            mBaseItem.CanMove = false;
                        }
                    }
                    else
                    {
                        mBaseItem = mCurrentCtrlTrans.GetComponentInChildren<BaseItem>();
                        mBaseItem.ShowOrHideOutline(false);
                        mBaseItem.CanMove = false;
                    }
                }
            }
        }

        public override void OnDrag(PointerEventData eventData)
        {
            if (mCurrentCtrlTrans)
            {
                // Each drag event starts another rotation coroutine.
                StartCoroutine(OnRotationCoroutine());
                if (mCurrentCtrlTrans.transform.parent)
                {
                    if (mCurrentCtrlTrans.transform.parent.gameObject != MonoSingleton<GameManager>.Instance.m_ObjectPool)
                    {
                        foreach (Transform item in mCurrentCtrlTrans.transform.parent)
                        {
                            mBaseItem = item.GetComponentInChildren<BaseItem>();
                            mBaseItem.CanMove = false;
                        }
                    }
                    else
                    {
                        // Uses the mBaseItem stored by OnBeginDrag, so this depends on that method
                        // having run for this drag.
                        mBaseItem.CanMove = false;
                    }
                }
            }
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            if (mCurrentCtrlTrans)
            {
                MonoSingleton<GameManager>.Instance.mOperatingType = OperatingType.Item;
                // The item is reselected before its outline is turned back on.
                MonoSingleton<GameManager>.Instance.SetSelectItem(mCurrentCtrlTrans.gameObject);
                mFollowWorldObject.ShowOrHide(true);
                if (mCurrentCtrlTrans.transform.parent)
                {
                    if (mCurrentCtrlTrans.transform.parent.gameObject != MonoSingleton<GameManager>.Instance.m_ObjectPool)
                    {
                        foreach (Transform item in mCurrentCtrlTrans.transform.parent)
                        {
                            mBaseItem = item.GetComponentInChildren<BaseItem>();
                            mBaseItem.ShowOrHideOutline(true);
                            mBaseItem.CanMove = true;
                        }
                    }
                    else
                    {
                        mBaseItem = mCurrentCtrlTrans.GetComponentInChildren<BaseItem>();
                        mBaseItem.ShowOrHideOutline(true);
                        mBaseItem.CanMove = true;
                    }
                }
            }
        }

        private IEnumerator OnRotationCoroutine()
        {
            while (Input.GetMouseButton(0))
            {
                // 10 pixels to the right with a deltaTime of 0.02 gives 0.02 × 10 × 20 = 4 degrees
                // about world -Y.
                float xOffset = Input.mousePosition.x - oldPosition.x;
                if (mCurrentCtrlTrans.transform.parent)
                {
                    if (mCurrentCtrlTrans.transform.parent.gameObject != MonoSingleton<GameManager>.Instance.m_ObjectPool)
                    {
                        foreach (Transform item in mCurrentCtrlTrans.transform.parent)
                        {
                            // Each sibling turns about its own pivot, so a group spins in place
                            // rather than around a shared centre.
                            item.Rotate(new Vector3(0, -1, 0) * Time.deltaTime * xOffset * 20, Space.World);
                        }
                    }
                    else
                    {
                        mCurrentCtrlTrans.Rotate(new Vector3(0, -1, 0) * Time.deltaTime * xOffset * 20, Space.World);
                    }
                }
                // oldPosition is updated on every step, even when nothing was rotated.
                oldPosition = Input.mousePosition;
                yield return new WaitForFixedUpdate();
            }
        }
    }
}
