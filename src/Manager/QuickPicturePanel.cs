/*
 * Lets the user drag a picture item sideways to reorder a grid. BeginDrag turns off the
 * GridLayoutGroup and moves the item to the end so it draws on top. OnDrag moves only the item's
 * x. EndDrag drops the item at the sibling index of the nearest child by x, turns the layout back
 * on and saves the new order through ToolUtils.WriteStripWeights. Calls must come in that order,
 * because EndDrag uses the item stored by BeginDrag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Manager
{
    public class QuickPicturePanel : MonoBehaviour
    {
        GridLayoutGroup layoutGroup;
        private bool isDraging;
        private RectTransform mDragTrans;
        private int childIndex;

        void Start()
        {
            layoutGroup = GetComponent<GridLayoutGroup>();
        }

        public void BeginDrag(RectTransform dragTrans)
        {
            // The layout stays off while dragging so the grid cannot snap the item back to its
            // cell.
            layoutGroup.enabled = false;
            isDraging = true;
            mDragTrans = dragTrans;
            dragTrans.SetAsLastSibling();
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!mDragTrans)
                return;

            Vector3 worldPos;
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(mDragTrans, eventData.position, eventData.pressEventCamera, out worldPos))
            {
                // Only x follows the pointer, so the item stays in its row.
                mDragTrans.position = new Vector3(worldPos.x, mDragTrans.position.y, mDragTrans.position.z);
            }
        }

        public void EndDrag()
        {
            isDraging = false;

            int index = 0;
            // Finds the child whose x is nearest the dragged item, starting from child 0. The
            // dragged item is itself a child, so it is skipped.
            float dis = Mathf.Abs(transform.GetChild(0).position.x - mDragTrans.position.x);

            for (int i = 0; i < transform.childCount; i++)
            {
                if (i == 0 || transform.GetChild(i) == mDragTrans) continue;
                var dis2 = Mathf.Abs(transform.GetChild(i).position.x - mDragTrans.position.x);
                if (dis2 < dis)
                {
                    dis = dis2;
                    index = i;
                }
            }

            Debug.Log("childIndex:" + index);

            // For example, if child 3 is nearest, the item takes index 3 and that child and the
            // ones after it move one place on.
            mDragTrans.SetSiblingIndex(index);
            // Turning the layout back on makes the grid reflow in the new sibling order before the
            // order is saved.
            layoutGroup.enabled = true;
            mDragTrans = null;
            UpdateDBData();
        }

        void UpdateDBData()
        {
            ToolUtils.WriteStripWeights(transform);
        }

    }
}
