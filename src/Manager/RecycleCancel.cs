/*
 * Passes a pointer press on this object to the RecycleBinPanel on its parent through
 * OnCancelClick.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace Manager
{
/// <summary>
/// 撤销按钮脚本
/// </summary>
    public class RecycleCancel : MonoBehaviour,IPointerDownHandler
    {
        private RecycleBinPanel mRecycleBinPanel;
        private void Start()
        {
            // Set in Start, so a press that arrives before Start throws.
            mRecycleBinPanel = transform.parent.GetComponent<RecycleBinPanel>();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            mRecycleBinPanel.OnCancelClick();
        }
    }
}
