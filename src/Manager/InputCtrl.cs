/*
 * Passes a controlled object's transform and an icon visibility flag on to the TransDimensionCtrl
 * found at UIRoot/TransCtrl. That lookup happens in Start, so neither public method works before
 * Start has run.
 */
using UnityEngine;

namespace Manager {
    public class InputCtrl : MonoBehaviour {
        private FollowWorldObject mFollowWorldObject;

        private TransDimensionCtrl mTransDimensionCtrl;
        void Start() {
            mTransDimensionCtrl = GameObject.Find("UIRoot").transform.Find("TransCtrl").GetComponent<TransDimensionCtrl>();
        }
        /// <summary>
        /// 设置对象移动位姿
        /// </summary>
        /// <param name="ctrlGo">发送消息的传送/旋转对象</param>
        public void SetCtrlGo(GameObject ctrlGo) {
            mTransDimensionCtrl.setTrans(ctrlGo.transform);
        }

        public void ShowOrHideIcon(bool isShow) {
            mTransDimensionCtrl.isVisible(isShow);
        }
    }
}
