/*
 * Handles right-clicks like RightButtonDeleteEvent, but only resizes the grandparent RectTransform
 * to 60 by 0; Btn_Delete is hidden in Start and never shown here.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Manager
{
    public class RightButtonEvent : MonoBehaviour, IPointerDownHandler
    {
        private UIRootManager mUIRootManager;                //UI界面控制器
        private GameObject mDeleteGo;                        //删除按钮
        private RectTransform mRectTrans;                    //选择按钮

        void Start()
        {
            mUIRootManager = GameObject.Find("UIRoot").GetComponent<UIRootManager>();
            mDeleteGo = transform.Find("Btn_Delete").gameObject;
            mDeleteGo.Hide();
            mRectTrans = transform.parent.parent.GetComponent<RectTransform>();
        }

        // 鼠标点击坐标转换
        public void OnPointerDown(PointerEventData eventData)
        {
            // Clicks with other mouse buttons are ignored.
            if (eventData.button == PointerEventData.InputButton.Right)
            {
                mRectTrans.sizeDelta = new Vector2(60, 0);
            }
        }
    }
}
