/*
 * Builds the start screen: InitViews finds the Btn_Draw and Btn_Text buttons under this panel, and
 * InitListener attaches click handlers to them, so InitViews has to run first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Manager
{
    public class StartPanel : UIPanel
    {
        Button btn_Draw;
        Button btn_Text;
        static UnityAction cbe;
        public StartPanel()
        {

        }

        /// <summary>
        /// 事件添加方法。
        /// </summary>
        protected override void InitListener()
        {
            btn_Draw.onClick.AddListener(()=> 
            {
                // The panel hides itself before the root UI manager starts the draw construction.
                gameObject.SetActive(false);
                mUIRootManager.StartConstructDraw();
            
            });

            btn_Text.onClick.AddListener(()=> 
            {

            });
        }

        /// <summary>
        /// 初始化组件。
        /// </summary>
        protected override void InitViews()
        {
            btn_Draw = this.transform.Find("Btn_Draw").GetComponent<Button>();
            btn_Text = this.transform.Find("Btn_Text").GetComponent<Button>();       
        }

        /// <summary>
        /// 设置当前类型
        /// </summary>
        private void OnEnable()
        {
            // Each time the panel is enabled, the shared GameManager page type is set back to
            // TwoD.
            GameManager.Instance.mPageType = PageType.TwoD;
        }
    }
}
