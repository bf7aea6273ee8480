/*
 * Tracks pointer hover and presses on a start-flag element through shared static flags in
 * PublicAttribute, and asks the QuickPictureSelectController singleton to handle the menu for this
 * object. Right and left presses set the same flags and differ only in the last argument passed to
 * ShowRightPanel.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Manager {
    public class StartFlagEvent : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler,IPointerDownHandler
    {
        /// <summary>
        /// Clears both enter flags on disable, so a flag set on pointer enter does not stay true
        /// after the object is disabled.
        /// </summary>
        void OnDisable()
        {
            PublicAttribute.isStartFlagEnter = false;
            PublicAttribute.isEndFlagEnter = false;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Middle-button presses match neither branch and change nothing.
            if (eventData.button == PointerEventData.InputButton.Right)
            {
                ShowRightPanel();
                PublicAttribute.NotCopyOrShearQuick = true;//表明此时右键未执行复制粘贴剪切操作
                PublicAttribute.isPasteQuickToStartFlag = true;
            }
            else if(eventData.button == PointerEventData.InputButton.Left)
            {
                NotShowRightPanel();
                PublicAttribute.NotCopyOrShearQuick = true;//表明此时右键未执行复制粘贴剪切操作
                PublicAttribute.isPasteQuickToStartFlag = true;
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            PublicAttribute.IsCanPaste = true;
            PublicAttribute.isStartFlagEnter = true;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            PublicAttribute.IsCanPaste = false;
            PublicAttribute.isStartFlagEnter = false;
        }

        void ShowRightPanel()
        {
            //加载自己的动作
            MonoSingleton<QuickPictureSelectController>.Instance.ShowRightPanel(gameObject,false,true);
        }

        void NotShowRightPanel()
        {
            //加载自己的动作
            MonoSingleton<QuickPictureSelectController>.Instance.ShowRightPanel(gameObject, false,false);
        }
    }
}
