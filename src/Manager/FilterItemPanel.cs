/*
 * Three buttons choose the camera filter. Normal closes the active filter, while BluePrint and
 * Aberration close it and then switch to their type through the shared CameraFilterController.
 */
using MVCS;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Manager
{
    public class FilterItemPanel : BaseOtherItemPanel
    {
        private Button btn_Filter_Normal;
        private Button btn_Filter_BluePrint;
        private Button btn_Filter_Aberration;
        protected override void InitViews()
        {
            btn_Filter_Normal = transform.Find("FilterHolder/Btn_Filter_Normal").GetComponent<Button>();
            btn_Filter_BluePrint = transform.Find("FilterHolder/Btn_Filter_BluePrint").GetComponent<Button>();
            btn_Filter_Aberration = transform.Find("FilterHolder/Btn_Filter_Aberration").GetComponent<Button>();
        }

        protected override void InitListener()
        {
            // Normal has no filter type of its own and only closes.
            btn_Filter_Normal.onClick.AddListener(() =>
             {
                 Common. CameraFilterController. Instance.CloseFilter();
             });
            btn_Filter_BluePrint.onClick.AddListener(() =>
            {
                SetCameraFilter(CameraFilterType.BluePrint);
            });
            btn_Filter_Aberration.onClick.AddListener(() =>
            {
                SetCameraFilter(CameraFilterType.Aberration);
            });
        }

        private void SetCameraFilter(CameraFilterType type)
        {
            // Closing before switching means each filter button starts from the same no-filter
            // state that the Normal button leaves.
            Common.CameraFilterController.Instance.CloseFilter();
            Common.CameraFilterController.Instance.SwitchFilter(type);
        }
    }
}
