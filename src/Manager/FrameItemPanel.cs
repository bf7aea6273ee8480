/*
 * Frame panel. The preset buttons pass Small, Middle or Big to SetCameraViewPort, and the confirm
 * button reads the width and height fields and passes them to the float overload. Views are looked
 * up under FrameHolder before listeners attach, in the order the base Start uses.
 */
using MVCS;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
namespace Manager
{
    public class FrameItemPanel : BaseOtherItemPanel
    {
        bool isOpenFilter = false;
        private Button btn_SmallFrame;
        private Button btn_MiddleFrame;
        private Button btn_BigFrame;
        private Button btn_Sure;
        private InputField input_Width;
        private InputField input_Height;
        protected override void InitListener()
        {
            btn_SmallFrame.onClick.AddListener(() =>
            {
                SetCameraViewPort(FrameType.Small);
            });

            btn_MiddleFrame.onClick.AddListener(() =>
            {
                SetCameraViewPort(FrameType.Middle);
            });

            btn_BigFrame.onClick.AddListener(() =>
            {
                SetCameraViewPort(FrameType.Big);
            });

            btn_Sure.onClick.AddListener(OnCustomFrameClick);

        }

        protected override void InitViews()
        {
            // Every control must be a direct child of FrameHolder; a missing name makes Find
            // return null and GetComponent throw.
            Transform holder = transform.Find("FrameHolder");
            btn_SmallFrame = holder.Find("Btn_SmallFrame").GetComponent<Button>();
            btn_MiddleFrame = holder.Find("Btn_MiddleFrame").GetComponent<Button>();
            btn_BigFrame = holder.Find("Btn_BigFrame").GetComponent<Button>();
            btn_Sure = holder.Find("Btn_Sure").GetComponent<Button>();
            input_Width = holder.Find("InputField_Width").GetComponent<InputField>();
            input_Height = holder.Find("InputField_Height").GetComponent<InputField>();
        }

        /// <summary>
        /// 设置造型
        /// </summary>
        private void SetCameraViewPort(float width, float height)
        {
        }
        public void SetCameraViewPort(FrameType frameType)
        {
        }
        private void OnCustomFrameClick()
        {
            // Both fields must be non-empty or the click is ignored. For example, "1920" with an
            // empty height does nothing, while "1920" and "1080" pass 1920f and 1080f on.
            if (string.IsNullOrEmpty(input_Width.text) || string.IsNullOrEmpty(input_Height.text)) { return; }
            // float.Parse reads the text with the current culture.
            float width = float.Parse(input_Width.text);
            float height = float.Parse(input_Height.text);
            SetCameraViewPort(width, height);
        }
    }
}
