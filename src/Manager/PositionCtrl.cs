/*
 * Moves the controlled transform up or down in world space by vertical mouse motion, measured from
 * the mouse position stored in OnBeginDrag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Manager
{
    public class PositionCtrl : BaseTrans
    {
        /// <summary>
        /// 上一次鼠标操作的位置
        /// </summary>
        private Vector2 oldPosition;

        public override void OnBeginDrag(PointerEventData eventData)
        {
            base.OnBeginDrag(eventData);
            oldPosition = Input.mousePosition;
        }

        public override void OnDrag(PointerEventData eventData)
        {
            // Each drag event starts another move coroutine while a transform is under control.
            if (mCurrentCtrlTrans)
            {
                StartCoroutine(OnMoveCoroutine());
                mBaseItem.CanMove = false;
            }
        }

        /// <summary>
        /// Runs once per fixed update while the left button is held: 50 pixels of upward motion
        /// with a deltaTime of 0.02 moves 0.02 × 50 × 0.1 = 0.1 units up.
        /// </summary>
        private IEnumerator OnMoveCoroutine()
        {
            while (Input.GetMouseButton(0))
            {
                float yOffset = Input.mousePosition.y - oldPosition.y;
                mCurrentCtrlTrans.Translate(Vector3.up * Time.deltaTime * yOffset * 0.1f, Space.World);
                oldPosition = Input.mousePosition;
                yield return new WaitForFixedUpdate();
            }
        }
    }
}
