/*
 * Routes camera commands to one of two controllers, a 3D one and a 2D one, chosen on each call by
 * PublicAttribute.mDimension, and drives camera mode from the keyboard every frame. Awake builds
 * both controllers and the filter table. Update calls ModelCtrl, which reacts to Esc, Space and
 * outRequestCameraOpen and keeps PublicAttribute.mOperatingType and
 * allItemControl.nowOperatingType equal. It then runs the 3D controller's per-frame camera work
 * while camera mode is on. Image filters are components on the MainCamera object, and after
 * SwitchFilter at most one listed filter stays enabled.
 */
using DG.Tweening;
using RENMEREN;
using UnityEngine;
namespace MVCS
{
    public class AllCameraControl : Singleton<AllCameraControl>,ISaveData
    {
        public ControllerManager controller;
        /// <summary>
        /// 主摄像机封装实体类
        /// </summary>
        private MainCameraCtrl mMainCameraCtrl;
        /// <summary>
        /// Holds the same MainCameraCtrl instance as mMainCameraCtrl, since both are set in Awake;
        /// it is used through the interface for the calls it shares with the 2D controller.
        /// </summary>
        private IMainCameraControlInterface mainCameraControlInterface;
        /// <summary>
        /// Serves speed, start and close calls when the dimension is TWO; Update never gives it the
        /// per-frame CameraModelCtrl call.
        /// </summary>
        private IMainCameraControlInterface mainCameraControlInterfaceTwoD;
        private BtnCamera mBtnCamra;

        /// <summary>
        /// One-shot flag that ModelCtrl reads on a later frame and clears there before camera mode
        /// starts.
        /// </summary>
        public bool outRequestCameraOpen; //外部要求打开摄像机（在意见墙点击跳转时）


        CameraFilterPack_Antialiasing_FXAA mAntialias;


        /// <summary>
        /// Maps each filter type to its component on the MainCamera object; InitDict fills it once.
        /// </summary>
        public System.Collections.Generic.Dictionary<CameraFilterType, MonoBehaviour> mCameraFilterDict = new System.Collections.Generic.Dictionary<CameraFilterType, MonoBehaviour>();

        void OnEnable()
        {

        }

        public void SaveData()
        {
        }

        void Awake()
        {
            Debug.Log("Akake");
            // controller must be set before anything reads it, because ModelCtrl uses it every
            // frame.
            controller = ControllerManager.Instance;

            InitDict();

            // The chained assignment makes both fields point at one 3D controller, so the casts to
            // MainCameraCtrl further down always succeed.
            mainCameraControlInterface = mMainCameraCtrl = new MainCameraCtrl();
            mainCameraControlInterfaceTwoD = new TwoDCameraControl();
        }



        /// <summary>
        /// 设置摄像机速度
        /// </summary>
        /// <param name="speed">Speed.</param>
        public void SetCameraSpeed(float speed)
        {
            if (PublicAttribute.mDimension != EnumController.Dimension.TWO)
            {
                mainCameraControlInterface.SetCameraSpeed(speed);
            }
            else
            {
                mainCameraControlInterfaceTwoD.SetCameraSpeed(speed);
            }
        }

        /// <summary>
        /// 自定义动作里镜头旋转速度可调节
        /// </summary>
        /// <param name="value">Value.</param>
        public void SetCameraRotate(int value)
        {
            if (PublicAttribute.mDimension != EnumController.Dimension.TWO)
            {
                // The value is doubled before it reaches the 3D controller, so 5 becomes 10; in 2D
                // the call does nothing.
                mainCameraControlInterface.SetCameraRotate(value * 2);
            }
            else
            {

            }
        }



        public void ModelCtrl()
        {
            // Syncs the focus-depth image every frame before any input is handled.
            FouseChoose();
            // Esc clears focus depth, closes the left panel and leaves camera or custom mode; the
            // type drops back to Unsetectitem only when leaving camera mode.
            if (controller.inputControl.Esc)
            {
                if (PublicAttribute.isFocusDepth)
                {
                    PublicAttribute.isFocusDepth = false;
                }
                controller.view.leftPanel.OnSetPanel(false);
                // Both copies of the operating type are written so they stay equal.
                if (PublicAttribute.mOperatingType == EnumController.OperatingType.Camera)
                {
                    controller.allItemControl.nowOperatingType = EnumController.OperatingType.Unsetectitem;
                    PublicAttribute.mOperatingType = EnumController.OperatingType.Unsetectitem;
                    Debug.Log("退出摄像机模式和自定义模式");
                    controller.controllerCommon.ExitCustomModel();
                    ClosecameraCtrl();
                }
                else if (PublicAttribute.mOperatingType == EnumController.OperatingType.CustomAction)
                {
                    Debug.Log("退出自定义模式");
                    controller.controllerCommon.ExitCustomModel();
                }
                else
                {

                }

                // With a positive project id, Esc also clears the mask and the ready panel and
                // resets the scene view.
                if (Constant.CURRENT_PROJECTID > 0)//判断是浏览器还是客户端
                {
                    controller.view.Mask.SetActive(false);
                    PublicAttribute.SetMask = false;
                    controller.view.readyPanel.HidePanel();
                    controller.controllerCommon.InitScenceView();
                }
            }
            //键盘空格打开摄像机
            if (Input.GetKeyDown(KeyCode.Space) && !PublicAttribute.SetMask && !PublicAttribute.isSearch && PublicAttribute.isreadyPanel && !PublicAttribute.isStoryBoardPanel && !PublicAttribute.IsEnterPeopleCenter)
            {
                // Space does nothing in custom action mode, and the early return also skips the
                // outside request and the orbit step for this frame.
                if (PublicAttribute.mOperatingType == EnumController.OperatingType.CustomAction)
                {
                    return;
                }
                // The toggle works only outside 2D; in 2D the key press falls through to the steps
                // below.
                if (PublicAttribute.mDimension != EnumController.Dimension.TWO)
                {
                    if (mainCameraControlInterface.IsEnterCameraModle)
                    {
                        controller.view.leftPanel.ExitCameraMode();
                        controller.allItemControl.nowOperatingType = EnumController.OperatingType.Unsetectitem;
                        PublicAttribute.mOperatingType = EnumController.OperatingType.Unsetectitem;
                        // Leaving camera mode restores CustomAction when PublicAttribute.IsCustom
                        // is set; otherwise the type stays Unsetectitem.
                        if (PublicAttribute.IsCustom)
                        {
                            controller.allItemControl.nowOperatingType = EnumController.OperatingType.CustomAction;
                            PublicAttribute.mOperatingType = EnumController.OperatingType.CustomAction;
                        }
                        ClosecameraCtrl();
                        return;
                    }
                    else
                    {
                        controller.view.leftPanel.EnterCameraMode();
                        PublicAttribute.mOperatingType = EnumController.OperatingType.Camera;
                        controller.allItemControl.nowOperatingType = EnumController.OperatingType.Camera;
                        // Entering camera mode turns focus depth off, so FouseChoose clears its
                        // image on the next frame.
                        PublicAttribute.isFocusDepth = false;
                        StartCameraCtrl();
                        return;
                    }
                }

            }
            //外部要求打开摄像机(意见墙)
            if (outRequestCameraOpen)
            {
                // The flag is cleared first so that the request starts camera mode only once;
                // unlike Space, this path does not call leftPanel.EnterCameraMode.
                outRequestCameraOpen = false;
                PublicAttribute.mOperatingType = EnumController.OperatingType.Camera;
                controller.allItemControl.nowOperatingType = EnumController.OperatingType.Camera;
                StartCameraCtrl();
                return;
            }


            // **自定义时，物体围绕中心旋转
            if (PublicAttribute.mDimension != EnumController.Dimension.TWO && PublicAttribute.mOperatingType == EnumController.OperatingType.CustomAction)
            {
                ((MainCameraCtrl)mainCameraControlInterface).RotateWithObj(controller.allItemControl.SelectItemGo);
            }
        }

        void FouseChoose()
        {
            // The two checks are exclusive, so each frame the image matches isFocusDepth, and the
            // focus view is shown only while isFocusDepth is true.
            if (!PublicAttribute.isFocusDepth)
            {
                controller.view.leftPanel.SetFocusDepthImage(false);
            }

            if (PublicAttribute.isFocusDepth)
            {
                controller.view.leftPanel.ShowFouceModeView();
                controller.view.leftPanel.SetFocusDepthImage(true);
            }
        }

        /// <summary>
        /// 是否控制摄像机可旋转
        /// </summary>
        /// <param name="isCanRotate">是否可转.</param>
        public void SetCameraIsCanRotate(bool isCanRotate)
        {
            // Goes straight to the 3D controller, whatever the dimension.
            mMainCameraCtrl.SetIsCanRoate(isCanRotate);
        }

        public void SetCameraCustomSpeed(float speed)
        {
            mMainCameraCtrl.SetCustomCameraSpeed(speed);
        }

        /// <summary>
        /// 打开主摄像机控制器
        /// </summary>
        public void StartCameraCtrl()
        {
            // On SCEFileCompletePage both StartCameraCtrl and ClosecameraCtrl return without
            // touching the controllers or the cursor.
            if (PublicAttribute.mPageType == EnumController.PageType.SCEFileCompletePage)
            {
                return;
            }
            if (PublicAttribute.mDimension != EnumController.Dimension.TWO)
            {
                mainCameraControlInterface.StartCameraCtrl();
                // Starting passes false and CursorLockMode.Locked to the cursor helper, and
                // ClosecameraCtrl passes true and None to undo it.
                ToolUtils.SetCursorStatus(false, CursorLockMode.Locked);
            }
            else
            {
                mainCameraControlInterfaceTwoD.StartCameraCtrl();
                ToolUtils.SetCursorStatus(false, CursorLockMode.Locked);
            }
        }

        /// <summary>
        /// 关闭主摄像机控制器
        /// </summary>
        public void ClosecameraCtrl()
        {
            if (PublicAttribute.mPageType == EnumController.PageType.SCEFileCompletePage)
            {
                return;
            }
            if (PublicAttribute.mDimension != EnumController.Dimension.TWO)
            {
                mainCameraControlInterface.CloseCameraCtrl();
                ToolUtils.SetCursorStatus(true, CursorLockMode.None);
            }
            else
            {
                mainCameraControlInterfaceTwoD.CloseCameraCtrl();
                ToolUtils.SetCursorStatus(true, CursorLockMode.None);
            }
        }

        /// <summary>
        /// 获取当前主摄像机封装的数据
        /// </summary>
        /// <returns>The trans struct.</returns>
        public TransStruct GetTransStruct()
        {
            // Always read from the 3D controller, even in 2D.
            return mMainCameraCtrl.GetTransStruct();
        }

        void Update()
        {
            //while overAll mode,other behaviour will interrupt
            if (PublicAttribute.mOperatingType == EnumController.OperatingType.InInteractive)
            {
                // In interactive mode the whole frame is skipped, including the Esc and Space
                // handling.
                return;
            }

            // Runs first, so a camera mode change made this frame is already seen by the check
            // below in the same frame.
            ModelCtrl();

            //按了空格键控制摄像机操作全过程
            if (mainCameraControlInterface.IsEnterCameraModle && PublicAttribute.mOperatingType == EnumController.OperatingType.Camera)
            {
                // Only the 3D controller gets this per-frame call.
                mainCameraControlInterface.CameraModelCtrl();
            }
        }

        void InitDict()
        {
            // Both components are looked up on the object named MainCamera. This method must run
            // only once per instance, because Dictionary.Add throws on a repeated key.
            NprEffects outLine = GameObject.Find("MainCamera").GetComponent<NprEffects>();
            Outline blueLine = GameObject.Find("MainCamera").GetComponent<Outline>();


            mCameraFilterDict.Add(CameraFilterType.BluePrint, blueLine);
            mCameraFilterDict.Add(CameraFilterType.Aberration, outLine);
        }

        public void SwitchFilter(CameraFilterType type)
        {
            SwitchFilter(type, false);
        }

        public void SwitchFilter(CameraFilterType type, bool needAntialias)
        {


            // Everything is disabled first, so at most the requested filter ends up on; None, or a
            // type missing from the table, leaves all filters off.
            CloseFilter();

            if (type == CameraFilterType.None)
            {
                return;
            }

            if (mCameraFilterDict.ContainsKey(type))
            {
                mCameraFilterDict[type].enabled = true;
            }
        }

        public void CloseFilter()
        {

            foreach (System.Collections.Generic.KeyValuePair<CameraFilterType, MonoBehaviour> kv in mCameraFilterDict)
            {
                // Only filters that are currently on are written.
                if (kv.Value.enabled)
                {
                    kv.Value.enabled = false;
                }
            }
        }

        /// <summary>
        /// Moves to object, the dimension have changed,user need to reset the original position and rotation
        /// </summary>
        /// <param name="offset">Offset.</param>
        public void MoveToObj(int offset)
        {
            // Moves toward the selected item only in 3D; in 2D nothing happens.
            if (PublicAttribute.mDimension != EnumController.Dimension.TWO)
            {
                ((MainCameraCtrl)mainCameraControlInterface).MoveToObj(controller.allItemControl.SelectItemGo, offset);
            }
        }
    }
}
