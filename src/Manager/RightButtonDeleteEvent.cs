/*
 * Gives a list entry a right-click delete action and a hover highlight. Right-clicking resizes the
 * grandparent RectTransform to 60 by 0 and shows the Btn_Delete child, while entering and leaving
 * toggle the Image1 background and the text colour.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Manager
{
    public class RightButtonDeleteEvent : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
    {
        private UIRootManager mUIRootManager;                //UI界面控制器
        private GameObject mDeleteGo;                        //删除按钮
        private RectTransform mRectTrans;                    //选择按钮
        private Image image;                                 //背景图
        private Text text;                                   //文本内容

        /// <summary>
        /// Needs a UIRoot object in the scene and children Btn_Delete, Image1 and Btn_Content/Text,
        /// or it throws here; the delete button starts hidden and gets a ClosePanel component.
        /// </summary>
        void Start()
        {
            mUIRootManager = GameObject.Find("UIRoot").GetComponent<UIRootManager>();
            mDeleteGo = transform.Find("Btn_Delete").gameObject;
            mDeleteGo.Hide();
            mDeleteGo.AddComponent<ClosePanel>();
            mRectTrans = transform.parent.parent.GetComponent<RectTransform>();
            image = transform.Find("Image1").GetComponent<Image>();
            text = transform.Find("Btn_Content/Text").GetComponent<Text>();
        }

        // 鼠标点击坐标转换
        public void OnPointerDown(PointerEventData eventData)
        {
            // Left and middle clicks are ignored.
            if (eventData.button == PointerEventData.InputButton.Right)
            {
                mRectTrans.sizeDelta = new Vector2(60, 0);
                mDeleteGo.Show();
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            image.gameObject.SetActive(true);
            // Yellow text colour while the pointer is over the entry.
            text.color = new Color32(253, 209, 0, 255);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            image.gameObject.SetActive(false);
            // Replaces the hover colour when the pointer leaves.
            text.color = new Color(255f, 255f, 255f, 255f);
        }
    }
}
