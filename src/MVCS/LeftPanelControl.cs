/*
 * Holds the camera left panel's state: the focal length index, frame aspect index, filter index,
 * touch control index, and the rotate and move speed percentages. Each UI handler receives the
 * widgets it should update. It steps an index, then pushes the result to the view's leftPanel, to
 * AllCameraControl, or straight to the main camera's field of view. The constructor caches
 * ControllerManager.Instance, and InitData immediately pushes the starting rotate and speed values
 * of 30, so both singletons must exist first. Frame and touch selection wrap around their lists,
 * while focus and filter selection stop at the ends.
 */
using System;
using System.Collections.Generic;
using RuntimeGizmos;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace MVCS
{
    /// <summary>
    /// 摄影机左面板ui控制
    /// </summary>
    public class LeftPanelControl
    {
        /// <summary>
        /// Cached in the constructor; every view, item and camera call below goes through it, so it
        /// must not be null when handlers fire.
        /// </summary>
        public ControllerManager controller;

        //焦距值
        public int currentFoucsIndex = 0;
        /// <summary>
        /// Focal length labels in millimetres; positions are the indices that foucsConversion
        /// switches on, and its own switch (not this list) decides what each index shows.
        /// </summary>
        private List<string> focusList = new List<string>();
        /// <summary>
        /// Current move speed percentage, kept in 1..100 by SetCameraSpeed; it is shared by the
        /// text field, the slider and AllCameraControl.
        /// </summary>
        private int firstspeed = 30;
        /// <summary>
        /// Current rotate speed percentage, kept in 0..100 by SetCameraRotate.
        /// </summary>
        private int firstrotate = 30;

        /// <summary>
        /// 焦距选择索引
        /// </summary>
        public int foucsIndex = 2;

        //画幅 
        private List<string> frameList = new List<string>();
        /// <summary>
        /// Cast directly to FrameType in SetCameraFrame, so the order of frameList must match that
        /// enum's values.
        /// </summary>
        public int frameIndex = 1;

        /// <summary>
        /// 滤镜
        /// </summary>
        private List<string> filterList = new List<string>();
        /// <summary>
        /// Set true only by case 4 of foucsConversion, the slider-driven focus mode; every other
        /// case clears it.
        /// </summary>
        private bool onoff;

        // 滤镜
        public int filterIndex;

        /// <summary>
        /// 按键摇杆切换
        /// </summary>
        public int easytouchIndex;

        public LeftPanelControl()
        {
            controller = ControllerManager.Instance;
            InitData();
        }

        /// <summary>
        /// Read-only view of the move speed so other code can seed its own widgets without changing
        /// it.
        /// </summary>
        public int Firstspeed => firstspeed;

        #region 初始化信息

        public void InitData()
        {
            // The singleton gets the starting rotate and speed before any panel widget exists, so
            // the camera moves at the defaults even if no slider is touched.
            Singleton<AllCameraControl>.Instance.SetCameraRotate(firstrotate);
            Singleton<AllCameraControl>.Instance.SetCameraSpeed(firstspeed);

            // Seven entries, indices 0..6, matching the seven cases handled in foucsConversion.
            focusList.Add("24");
            focusList.Add("30");
            focusList.Add("50");
            focusList.Add("70");
            focusList.Add("70");
            focusList.Add("85");
            focusList.Add("135");
            // Index 2 is the 50mm entry, which foucsConversion maps to a field of view of 50.
            foucsIndex = 2;

            frameList.Add("1.37:1");
            frameList.Add("1.85:1");
            frameList.Add("2.35:1");
            frameList.Add("9:16");

            filterList.Add("三维");
            filterList.Add("素描");
            filterList.Add("描边");
            filterIndex = 0;
        }

        #endregion

        #region 按键保存图片，特写保存图片,按键开启摄影机关闭摄影机

        /// <summary>
        ///开启摄影机
        /// </summary>
        public void OnCameraOnClick()
        {
            //如果是在自定义模式之外
            if (PublicAttribute.mOperatingType != EnumController.OperatingType.CustomAction)
                controller.allCameraControl.outRequestCameraOpen = true;
        }

        /// <summary>
        ///保存图片
        /// </summary>
        public void OnPictureClick()
        {
            Debug.Log("保存镜头");
            // Custom action mode blocks quick saving, just as OnCameraOnClick ignores the click in
            // that mode.
            if (PublicAttribute.mOperatingType == EnumController.OperatingType.CustomAction) return;

            controller.controllerCommon.SaveQuickPicture();
        }

        public void OnCameraViewClick(GameObject presetPanelGo)
        {
            // Remembers the focus index at the moment the preset panel opens, so the panel can
            // compare against or restore it later.
            currentFoucsIndex = foucsIndex;
            GameObjectExpansion.Show(presetPanelGo);
            controller.controllerCommon.SetMask(true);
            PublicAttribute.SetMask = true;
        }

        /// <summary>
        ///焦距
        /// </summary>
        public void ToorbarOnCameraViewClick(GameObject presetPanelGo)
        {
            currentFoucsIndex = foucsIndex;
            GameObjectExpansion.Show(presetPanelGo);
            controller.controllerCommon.SetMask(true);
            PublicAttribute.SetMask = true;
        }

        #endregion

        #region 焦距选择相关

        /// <summary>
        /// 焦距选择
        /// </summary>
        /// <param name="dir"></param>
        public void foucsSelect(int dir, Slider sliderFocus, InputField txt_Rotate, Slider sliderRotate,
            InputField txt_Speed, Slider sliderSpeed)
        {
            // A step that leaves 0..Count-1 is ignored, with no wrap. For example, at index 6 with
            // dir +1, newIndex is 7 and nothing changes.
            int newIndex = foucsIndex + dir;
            if (0 <= newIndex && newIndex < focusList.Count)
            {
                foucsIndex = newIndex;
                foucsConversion(foucsIndex, sliderFocus, txt_Rotate, sliderRotate, txt_Speed, sliderSpeed);
                return;
            }
        }

        /// <summary>
        /// 焦距切换相关变量的转换
        /// </summary>
        public void foucsConversion(int sourceValue, Slider sliderFocus, InputField txt_Rotate, Slider sliderRotate,
            InputField txt_Speed, Slider sliderSpeed)
        {
            // The focus slider is hidden first and only case 4 shows it again, so switching away
            // from the slider mode always hides it.
            GameObjectExpansion.Hide(sliderFocus.gameObject);
            // Fallback field of view; every handled case overwrites it, and the default case
            // returns before it is used.
            var targetValue = 0.5f;

            // The focus widget is updated before the switch, so it follows sourceValue even when
            // the index is out of range and the method returns early.
            controller.view.leftPanel.focus.sourceValue = sourceValue;
            controller.view.leftPanel.focus.UpdateFocus();
            switch (sourceValue)
            {
                case 0:
                    targetValue = 80f;
                    controller.view.leftPanel.SetFocusTextVal("24mm");
                    controller.view.leftPanel.SetFocusText("24");
                    controller.view.leftPanel.showCameraFocal("24");
                    onoff = false;
                    break;
                case 1:
                    controller.view.leftPanel.SetFocusTextVal("30mm");
                    targetValue = 60f;
                    controller.view.leftPanel.SetFocusText("30");
                    controller.view.leftPanel.showCameraFocal("30");
                    onoff = false;
                    break;
                case 2:
                    controller.view.leftPanel.SetFocusTextVal("50mm");
                    targetValue = 50f;
                    controller.view.leftPanel.SetFocusText("50");
                    controller.view.leftPanel.showCameraFocal("50");
                    onoff = false;
                    break;
                case 3:
                    controller.view.leftPanel.SetFocusTextVal("70mm");
                    targetValue = 30f;
                    controller.view.leftPanel.SetFocusText("70");
                    // Longer lenses also lower the speeds. The null SpeedTittleGroup skips the
                    // title popup, and a null InputField makes SetRotateText return without
                    // applying the value.
                    SetRotateText(50, txt_Rotate, null, sliderRotate);
                    SetSpeedText(50, txt_Speed, null, sliderSpeed);
                    controller.view.leftPanel.showCameraFocal("70");
                    onoff = false;
                    break;
                // Slider mode: it starts at the 24mm view (field of view 80) with the slider reset
                // to 0, after which LensToU3D drives the field of view from the slider.
                case 4:
                    controller.view.leftPanel.SetFocusTextVal("24mm");
                    targetValue = 80f;
                    sliderFocus.value = 0;
                    GameObjectExpansion.Show(sliderFocus.gameObject);
                    controller.view.leftPanel.SetFocusText("24mm");
                    SetRotateText(50, txt_Rotate, null, sliderRotate);
                    SetSpeedText(50, txt_Speed, null, sliderSpeed);
                    controller.view.leftPanel.showCameraFocal("24");

                    onoff = true;
                    break;
                case 5:
                    controller.view.leftPanel.SetFocusTextVal("85mm");
                    targetValue = 20f;
                    controller.view.leftPanel.SetFocusText("85");
                    SetRotateText(50, txt_Rotate, null, sliderRotate);
                    SetSpeedText(30, txt_Speed, null, sliderSpeed);
                    controller.view.leftPanel.showCameraFocal("85");
                    onoff = false;
                    break;
                case 6:
                    controller.view.leftPanel.SetFocusTextVal("135mm");
                    targetValue = 5f;
                    controller.view.leftPanel.SetFocusText("135");
                    SetRotateText(40, txt_Rotate, null, sliderRotate);
                    SetSpeedText(10, txt_Speed, null, sliderSpeed);
                    controller.view.leftPanel.showCameraFocal("135");
                    onoff = false;
                    break;
                // Unknown indices leave foucsIndex and the camera untouched.
                default:
                    onoff = false;
                    return;
            }

            // Written back so that a direct call, for example from resetFoucs, keeps foucsSelect
            // stepping from the right place.
            foucsIndex = sourceValue;
            setCameraFocus(targetValue);
        }

        /// <summary>
        /// 镜头焦距
        /// 镜头和摄像头的转换
        /// </summary>
        /// <param name="slider"></param>
        public void LensToU3D(Slider slider)
        {
            //镜头的滑杆值
            var LensValue = (int) slider.value;
            //镜头的最大值
            var LensMax = (int) slider.maxValue;
            //镜头的最小值
            var LensMin = (int) slider.minValue;
            //镜头的最大值+镜头最小值
            var LensMaxMinNum = LensMax + LensMin;
            //输出对应摄像头的数值
            var CamareValue = LensMaxMinNum - LensValue;
            //更新摄影机的视野
            setCameraFocus(CamareValue);
        }

        /// <summary>
        /// 焦距重置
        /// </summary>
        /// <param name="slider"></param>
        public void resetFoucs(Slider slider, InputField txt_Rotate, Slider sliderRotate, InputField txt_Speed,
            Slider sliderSpeed)
        {
            // Reset goes to index 3 (70mm, field of view 30), which also sets rotate and speed to
            // 50.
            foucsConversion(3, slider, txt_Rotate, sliderRotate, txt_Speed, sliderSpeed);

            controller.view.leftPanel.SetFocusText(focusList[3]);
        }

        /// <summary>
        /// Sets Camera.main's vertical field of view in degrees: foucsConversion passes 80 for 24mm
        /// down to 5 for 135mm, and LensToU3D passes the inverted slider value, for example min 10,
        /// max 90, value 30 giving 70.
        /// </summary>
        public void setCameraFocus(float value)
        {
            Camera.main.fieldOfView = value;
        }

        #endregion 焦距选择相关

        #region 速率滑动员调整转向速率控制

        //转向速率控制 控制镜头旋转速度
        public void SetCameraRotate(int value, InputField txt_Rotate, SpeedTittleGroup mSpeedTittleGroup,
            Slider sliderRotate)
        {
            // Rotation is ignored in 2D mode, where TwoDCameraControl does not rotate.
            if (PublicAttribute.mDimension == EnumController.Dimension.TWO) return;

            // value is a delta, not an absolute. For example, 95 + 10 gives 105, which is clamped
            // to 100 and applied.
            firstrotate += value;
            if (firstrotate <= 100 && firstrotate >= 0)
                SetRotateText(firstrotate, txt_Rotate, mSpeedTittleGroup, sliderRotate);
            if (firstrotate > 100)
            {
                firstrotate = 100;
                SetRotateText(firstrotate, txt_Rotate, mSpeedTittleGroup, sliderRotate);
            }

            if (firstrotate < 0)
            {
                firstrotate = 0;
                SetRotateText(firstrotate, txt_Rotate, mSpeedTittleGroup, sliderRotate);
            }
        }

        public void SetRotateText(int value, InputField txt_Rotate, SpeedTittleGroup mSpeedTittleGroup,
            Slider sliderRotate)
        {
            // Without a text field, nothing is stored or sent to the camera.
            if (txt_Rotate == null) return;
            firstrotate = value;
            Singleton<AllCameraControl>.Instance.SetCameraRotate(value);
            txt_Rotate.text = value.ToString();
            if (mSpeedTittleGroup != null) mSpeedTittleGroup.ShowContent(txt_Rotate.text);
            controller.view.leftPanel.showRotateSpeed(value.ToString());
            // The range check reads the slider's current value before it is overwritten with the
            // new one.
            if (sliderRotate.value <= 100 && sliderRotate.value >= 0) sliderRotate.value = value;
        }

        //移动速率控制 控制镜头移动速度
        public void SetCameraSpeed(int value, InputField txt_Speed, SpeedTittleGroup mSpeedTittleGroup,
            Slider sliderSpeed)
        {
            // Same delta-and-clamp pattern as rotation, but the floor is 1, so the camera never
            // gets a zero move speed from here. For example, 3 - 5 gives -2, which is clamped to
            // 1.
            firstspeed += value;
            if (firstspeed <= 100 && firstspeed >= 1)
                SetSpeedText(firstspeed, txt_Speed, mSpeedTittleGroup, sliderSpeed);
            if (firstspeed > 100)
            {
                firstspeed = 100;
                SetSpeedText(firstspeed, txt_Speed, mSpeedTittleGroup, sliderSpeed);
            }

            if (firstspeed < 1)
            {
                firstspeed = 1;
                SetSpeedText(firstspeed, txt_Speed, mSpeedTittleGroup, sliderSpeed);
            }
        }

        public void SetSpeedText(int value, InputField txt_Speed, SpeedTittleGroup mSpeedTittleGroup, Slider sliderSpeed)
        {
            // The value is stored even when txt_Speed is null; in that case it is not sent to
            // AllCameraControl.
            firstspeed = value;
            if (txt_Speed == null) return;
            Singleton<AllCameraControl>.Instance.SetCameraSpeed(value);
            txt_Speed.text = value.ToString();
            if (mSpeedTittleGroup != null) mSpeedTittleGroup.ShowContent(txt_Speed.text);
            controller.view.leftPanel.showCameraSpeed(value.ToString());
            sliderSpeed.value = value;
        }
        #endregion

        #region 画幅选择相关

        /// <summary>
        /// 画幅选择
        /// </summary>
        /// <param name="dir"></param>
        public string frameSelect(int dir, GameObject mSmallFrame, GameObject mBigFrame, GameObject phoneFrame)
        {
            // In range, the index simply moves; the branches below wrap it.
            int newIndex = frameIndex + dir;
            if (0 <= newIndex && newIndex < frameList.Count)
            {
                frameIndex = newIndex;
                SetCameraFrame((FrameType) frameIndex, mSmallFrame, mBigFrame, phoneFrame);
                Debug.Log(frameIndex);
                return frameList[frameIndex].ToString();
            }

            // Wraps past the end. With 4 entries at index 3 and dir +1, newIndex is 4, which
            // becomes 0 ("1.37:1").
            if (0 <= newIndex && frameList.Count <= newIndex)
            {
                frameIndex = newIndex - frameList.Count;
                SetCameraFrame((FrameType) frameIndex, mSmallFrame, mBigFrame, phoneFrame);
                Debug.Log(frameIndex);
                return frameList[frameIndex].ToString();
            }

            // Wraps before the start. At index 0 with dir -1, newIndex is -1, which becomes 4 + -1
            // = 3 ("9:16").
            if (newIndex < 0)
            {
                frameIndex = frameList.Count + newIndex;
                SetCameraFrame((FrameType) frameIndex, mSmallFrame, mBigFrame, phoneFrame);
                Debug.Log(frameIndex);
                return frameList[frameIndex].ToString();
            }

            Debug.Log(frameIndex);
            return null;
        }

        public string LoadFouceSelect(int frame, GameObject mSmallFrame, GameObject mBigFrame, GameObject phoneFrame)
        {
            // Used when loading a saved frame; out of range values only return a clamped label and
            // leave frameIndex and the overlays unchanged.
            if (0 <= frame && frame < frameList.Count)
            {
                frameIndex = frame;
                SetCameraFrame((FrameType) frameIndex, mSmallFrame, mBigFrame, phoneFrame);
                return frameList[frameIndex].ToString();
            }

            if (frame < 0)
                return frameList[0].ToString();

            return frameList[frameList.Count - 1].ToString();
        }

        public void SetCameraFrame(FrameType frameType, GameObject mSmallFrame, GameObject mBigFrame, GameObject phoneFrame)
        {
            // All three overlays are hidden before one is shown, so at most one is visible at a
            // time.
            GameObjectExpansion.Hide(mSmallFrame);
            GameObjectExpansion.Hide(mBigFrame);
            GameObjectExpansion.Hide(phoneFrame);
            switch (frameType)
            {
                case FrameType.Big:
                    Debug.Log("画幅1显示");
                    mBigFrame.SetActive(true);
                    break;
                // Middle shows no overlay, leaving the full view uncropped.
                case FrameType.Middle:
                    break;
                case FrameType.Small:
                    mSmallFrame.SetActive(true);
                    break;
                case FrameType.Phone:
                    phoneFrame.SetActive(true);
                    break;
            }
        }

        #endregion 画幅选择相关

        #region 滤镜关闭

        /// <summary>
        /// 滤镜切换
        /// </summary>
        public string filterSelect(int dir)
        {
            // Clamps instead of wrapping, and the filter is only switched when the index is in
            // range. Beyond either end, the end label is returned with no change.
            int newIndex = filterIndex + dir;
            if (0 <= newIndex && newIndex < filterList.Count)
            {
                filterIndex = newIndex;
                // filterIndex is cast to CameraFilterType, so filterList order must match that
                // enum.
                Singleton<AllCameraControl>.Instance.SwitchFilter((CameraFilterType) filterIndex);
                return filterList[filterIndex];
            }

            if (newIndex < 0)
                return filterList[0];

            return filterList[filterList.Count - 1];
        }

        public void SetTouchView(int index, GameObject touchCtrl, Button lefbtn, Button rightbtn)
        {
            // The list is rebuilt from touchCtrl's children on every call, so the wrap follows
            // however many children exist now.
            var touchctrllist = new List<GameObject>();
            for (var i = 0; i < touchCtrl.transform.childCount; i++)
                touchctrllist.Add(touchCtrl.transform.GetChild(i).gameObject);
            var newIndex = easytouchIndex + index;
            if (0 <= newIndex && newIndex < touchctrllist.Count)
            {
                easytouchIndex = newIndex;
            }

            // Wraps forward. With 3 children at index 2 and step +1, the new index is 0.
            if (0 <= newIndex && touchctrllist.Count <= newIndex)
            {
                easytouchIndex = newIndex - touchctrllist.Count;
            }

            if (newIndex < 0)
            {
                easytouchIndex = newIndex + touchctrllist.Count;
            }

            SetEasyTouchChoose(easytouchIndex, touchctrllist, lefbtn, rightbtn);
        }

        private void SetEasyTouchChoose(int easytouchIndex, List<GameObject> alltouchctrl, Button lefbtn, Button rightbtn)
        {
            // Every scheme is deactivated first, then only indices 0 to 2 are re-enabled, so a
            // higher index leaves all schemes hidden.
            for (var i = 0; i < alltouchctrl.Count; i++)
                alltouchctrl[i].SetActive(false);
            if (easytouchIndex == 0)
            {
                alltouchctrl[0].SetActive(true);
                var mSelectItemGo = controller.allItemControl.SelectItemGo;
                // The CirclelJoystick is activated only while an item is selected; otherwise the
                // newly shown scheme keeps its joystick's current state.
                if (mSelectItemGo)
                    alltouchctrl[0].transform.Find("CirclelJoystick").GetComponent<ETCJoystick>().activated = true;
            }

            if (easytouchIndex == 1)
            {
                alltouchctrl[1].SetActive(true);
                var mSelectItemGo = controller.allItemControl.SelectItemGo;
                if (mSelectItemGo)
                    alltouchctrl[1].transform.Find("CirclelJoystick").GetComponent<ETCJoystick>().activated = true;
            }

            if (easytouchIndex == 2)
            {
                alltouchctrl[2].SetActive(true);
                var mSelectItemGo = controller.allItemControl.SelectItemGo;
                if (mSelectItemGo)
                    alltouchctrl[2].transform.Find("CirclelJoystick").GetComponent<ETCJoystick>().activated = true;
            }
        }
        #region 创建新场景检测
        public void SetDefLeftPanelDataForNewBuildScene()
        {
            // Any exception during the reset is caught and discarded, so later steps are skipped
            // without any report.
            try
            {
                Debug.Log("新建场景重置左面板数据");
                //控制器设置默认左面板镜头焦距
                controller.view.leftPanel.LoadFouceSelect(PublicAttribute.setFouceIndex);
                //控制器设置默认左面板镜头画幅
                controller.view.leftPanel.LoadSetFoucs(PublicAttribute.setFouseIndex);
                PublicAttribute.Length = -1;
                //重置所有ui控件为按钮
                Singleton<ControllerManager>.Instance.view.leftPanel.presetPanelGo
                    .GetComponent<ButtonGroup>().SetBtnDefView();
                //重新选中当前镜头
                Singleton<ControllerManager>.Instance.view.leftPanel.presetPanelGo
                    .GetComponent<ButtonGroup>().SetBtnView();
            }
            catch (Exception)
            {
            }
        }

        #endregion
        #endregion
    }
}
