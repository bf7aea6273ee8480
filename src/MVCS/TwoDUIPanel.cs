/*
 * Controls the 2D editing toolbar: it finds the Save, Import, Reset and four layer-order buttons
 * under "Controller" and forwards each click to controller.twoDUIControl. The four layer buttons
 * start disabled with gray labels through SetButtonInteractable, which other code can call to
 * enable them. A directional light under the panel is turned on at each enable through
 * OpenOrShowLight, and Awake sets the CanScreenShot flag.
 */
using UnityEngine;
using UnityEngine.UI;
using EnumType = EnumController;
using Mono.Data.Sqlite;

namespace MVCS
{
    public class TwoDUIPanel : UIPanel
    {

        private ControllerManager controller;

        private Transform controlHolder;
        private Button btn_Import;
        public Button btn_Save;
        private Button btn_Reset;
        private Button btn_FloorTop;
        private Button btn_FloorBottom;
        private Button btn_FloorUp;
        private Button btn_FloorDown;
        /// <summary>
        /// Light inside this panel's hierarchy, found in Awake; OnEnable switches it on each time
        /// the panel becomes active.
        /// </summary>
        private Light light;

        private void Awake()
        {
            light = transform.Find("TwoDDirectionalLight").GetComponent<Light>();
            // Awake sets CanScreenShot to true; this class never sets it back.
            PublicAttribute.CanScreenShot = true;
            controller = Singleton<ControllerManager>.Instance;
        }

        private void OnEnable()
        {
            OpenOrShowLight(true);
        }

        /// <summary>
        /// 初始化视图
        /// </summary>
        protected override void InitViews()
        {
            controlHolder = transform.Find("Controller");
            btn_Save = controlHolder.Find("Btn_Save").GetComponent<Button>();
            btn_FloorTop = controlHolder.Find("Btn_Top").GetComponent<Button>();
            btn_FloorBottom = controlHolder.Find("Btn_Bottom").GetComponent<Button>();
            btn_FloorUp = controlHolder.Find("Btn_Up").GetComponent<Button>();
            btn_FloorDown = controlHolder.Find("Btn_Down").GetComponent<Button>();

            btn_Import = controlHolder.transform.Find("Btn_Import").GetComponent<Button>();
            btn_Reset = controlHolder.transform.Find("Btn_Reset").GetComponent<Button>();

            // The layer buttons start unusable and gray until SetButtonInteractable(true) is
            // called.
            SetButtonInteractable(false);
        }

        public void SetButtonInteractable(bool isInter)
        {
            // Returns early when InitViews has not yet assigned the buttons, so calling this too
            // early does nothing instead of failing.
            if (null == btn_FloorTop)
            {
                return;
            }

            btn_FloorTop.interactable = isInter;
            btn_FloorBottom.interactable = isInter;
            btn_FloorUp.interactable = isInter;
            btn_FloorDown.interactable = isInter;

            // Each label is the child "Text"; white means usable and gray means disabled, kept in
            // step with interactable.
            if (isInter)
            {
                btn_FloorTop.transform.Find("Text").GetComponent<Text>().color = Color.white;
                btn_FloorBottom.transform.Find("Text").GetComponent<Text>().color = Color.white;
                btn_FloorUp.transform.Find("Text").GetComponent<Text>().color = Color.white;
                btn_FloorDown.transform.Find("Text").GetComponent<Text>().color = Color.white;
            }
            else
            {
                btn_FloorTop.transform.Find("Text").GetComponent<Text>().color = Color.gray;
                btn_FloorBottom.transform.Find("Text").GetComponent<Text>().color = Color.gray;
                btn_FloorUp.transform.Find("Text").GetComponent<Text>().color = Color.gray;
                btn_FloorDown.transform.Find("Text").GetComponent<Text>().color = Color.gray;
            }
        }

        /// <summary>
        /// 添加点击事件
        /// </summary>
        protected override void InitListener()
        {
            btn_Save.onClick.AddListener(() =>
            {
                controller.twoDUIControl.SavePicture();
            });

            btn_FloorUp.onClick.AddListener(() => {
                // Up and Down differ only by direction: FLOOR with FROWARD (1) or BACK (-1).
                controller.twoDUIControl.TransformCtrl(EnumType.TransformType.FLOOR, Direction.FROWARD);
            });

            btn_FloorDown.onClick.AddListener(() => {
                controller.twoDUIControl.TransformCtrl(EnumType.TransformType.FLOOR, Direction.BACK);
            });

            btn_FloorTop.onClick.AddListener(() => {
                // Top and Bottom go to their own controller methods, not to TransformCtrl.
                controller.twoDUIControl.FloorTop();
            });

            btn_FloorBottom.onClick.AddListener(() => {
                controller.twoDUIControl.FloorBottom();
            });

            btn_Import.onClick.AddListener(() =>
            {
                controller.twoDUIControl.ShowImportPanel();
            });

            btn_Reset.onClick.AddListener(() =>
            {
                // Reset hands off to ClearObject.
                controller.twoDUIControl.ClearObject();
            });
        }

        //开关灯
        public void OpenOrShowLight(bool enable)
        {
            // Public so other code can switch the light off; OnEnable turns it on again.
            light.enabled = enable;
        }

        void Update()
        {
        }

        /// <summary>
        /// The values 1 and -1 give the sign of a layer move passed to TransformCtrl.
        /// </summary>
        public enum Direction
        {
            FROWARD = 1,
            BACK = -1
        }
    }
}
