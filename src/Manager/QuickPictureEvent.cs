/*
 * Handles pointer input on one quick-picture thumbnail and keeps its selection highlight and the
 * shared paste flags in step. A left press makes the thumbnail the EventSystem selection, a right
 * press opens the right-click panel, and both go through QuickPictureSelectController. Enter and
 * exit switch PublicAttribute.IsCanPaste and the sibling "RawImg_BG" highlight. A click records
 * the thumbnail in ControllerManager.NowSelectQuickItem, which every thumbnail's exit handler
 * checks so the selected one stays highlighted. Start caches the controller, flag, cursor and
 * highlight, and must run before any pointer event reaches the thumbnail.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using MVCS;
using UniRx;

namespace Manager
{
    public class QuickPictureEvent : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        /// <summary>
        /// GetFlag is compared with 1, which is QuickPictureFlag.Flag.CTRL.
        /// </summary>
        QuickPictureFlag mFlag;
        GameObject mCursorGo;
        Button btn_Import;
        GameObject childSelect;

        ControllerManager controller;

        void Start()
        {
            controller = ControllerManager.Instance;
            mFlag = GetComponent<QuickPictureFlag>();
            mCursorGo= controller.view.Cursor;
            // The highlight is a sibling found by exact name under the parent; if it is missing,
            // Find returns null and reading gameObject throws.
            childSelect =transform.parent.Find("RawImg_BG").gameObject;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            switch (eventData.button)
            {
                case PointerEventData.InputButton.Left:
                    EventSystem.current.SetSelectedGameObject(gameObject, eventData);
                    NotShowRightPanel();
                    // Both a left and a right press clear these two shared flags, so a press on
                    // any thumbnail cancels a pending copy or cut state.
                    PublicAttribute.NotCopyOrShearQuick = false ;
                    PublicAttribute.isPasteQuickToStartFlag = false;
                    break;
                case PointerEventData.InputButton.Right:
                    ShowRightPanel();
                    PublicAttribute.NotCopyOrShearQuick = false;
                    PublicAttribute.isPasteQuickToStartFlag = false;
                    break;
                case PointerEventData.InputButton.Middle:
                    break;
                default:
                    break;
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            PublicAttribute.IsCanPaste = true;
            childSelect.Show();
            // In CTRL mode the highlight is still shown, but the controller is not told about the
            // hovered thumbnail.
            if (mFlag.GetFlag()==1)
            {
                return;
            }
            // The controller only learns about the hovered thumbnail while the cursor object is
            // active.
            if (mCursorGo.activeSelf)
            {
                MonoSingleton<QuickPictureSelectController>.Instance.UpdateEnterGo(gameObject, false);
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            PublicAttribute.IsCanPaste = false;
            // The thumbnail held in NowSelectQuickItem keeps its highlight after the pointer
            // leaves. Every other thumbnail loses it.
            if (controller.NowSelectQuickItem != this.gameObject)
            {
                childSelect.Hide();
            }
            if (mFlag.GetFlag()==1)
            {
                return;
            }
        }

        void NotShowRightPanel()
        {
            // The two helpers differ only in the last argument: false on a left press, true on a
            // right press.
            MonoSingleton<QuickPictureSelectController>.Instance.ShowRightPanel(gameObject, true, false);
        }

        void ShowRightPanel()
        {
            MonoSingleton<QuickPictureSelectController>.Instance.ShowRightPanel(gameObject, true, true);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // A click with Ctrl held adds the picture to (or takes it out of) the multi-selection.
            if (Input.GetKey(KeyCode.LeftControl))
            {
                // Only the left Ctrl key is checked. The thumbnail becomes the current item
                // whether or not Ctrl is held.
                MonoSingleton<QuickPictureSelectController>.Instance.StateChange(gameObject);
            }
            SelectNowItem();
        }
        void SelectNowItem()
        {
            // The previous item's highlight is found by the same parent path as childSelect and
            // hidden first, so clicks leave a single highlighted thumbnail.
            if (controller.NowSelectQuickItem && controller.NowSelectQuickItem.transform.parent.Find("RawImg_BG").gameObject)
            {
                Debug.LogError("重置选中的快照");
                controller.NowSelectQuickItem.transform.parent.Find("RawImg_BG").gameObject.Hide();
            }
            // NowSelectQuickItem is shared by all thumbnails and is read in OnPointerExit.
            controller.NowSelectQuickItem = this.gameObject;
            Debug.LogError("SelectNowItem:" + controller.NowSelectQuickItem.name);
            childSelect.Show();
        }
    }
}
