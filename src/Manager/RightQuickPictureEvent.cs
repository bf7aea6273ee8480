/*
 * Receives pointer clicks on its object and branches on the mouse button, but the left and right
 * cases do nothing and other buttons match no case.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Manager
{
    public class RightQuickPictureEvent : MonoBehaviour, IPointerClickHandler
    {
        // Use this for initialization
        void Start()
        {

        }


        //判断鼠标点击的是哪个键
        public void OnPointerClick(PointerEventData eventData)
        {
            switch (eventData.button)
            {
                case PointerEventData.InputButton.Left:
                    break;
                case PointerEventData.InputButton.Right:
                    break;
            }
        }
    }
}
