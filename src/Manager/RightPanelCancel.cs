/*
 * Hides its parent object, the right-click menu, when this element is clicked or Escape is
 * pressed.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UniRx;
using UniRx.Triggers;


namespace Manager
{
    public class RightPanelCancel : MonoBehaviour,IPointerClickHandler
    {
        private GameObject mRightClickPanel;

        void Start()
        {
            // Cached once, so reparenting this object later does not change which object gets
            // hidden.
            mRightClickPanel = transform.parent.gameObject;


            //按键检测是否按了Esc,如果按了Esc则如果右键菜单还在的话，则隐藏右键菜单
            this.UpdateAsObservable().Where(_=>Input.GetKeyDown(KeyCode.Escape)).Subscribe(_ => { mRightClickPanel.Hide(); });
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            mRightClickPanel.Hide();
        }
    }
}
