/*
 * Panel for custom character actions. On enable it waits until SetIKSolver has supplied a solver
 * and then enables the IK rotation controller; disabling the panel disposes that wait and turns
 * the controller off. The quit button leaves custom mode through GameManager. OnModuleSelect
 * switches the module type and shows the mouse-speed slider only for ROUND.
 */
using System.Linq;
using MVCS;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Manager
{
    public class CustomActionItemPanel : BaseOtherItemPanel
    {
        public enum ModuleType
        {
            ROUND,
            FREE
        }
        private IKUIRotationControl mIKController;
        private System.IDisposable stream;
        private Transform mContentTrans;
        private Button btn_Quit;
        private ModuleType moduleType;
        private GameObject mouseSpeedGo;
        private bool isRotate;
        private void Awake()
        {
            mIKController = transform.Find("ActionHolder").GetComponent<IKUIRotationControl>();
            mouseSpeedGo = transform.Find("Slider_CustomAction").gameObject;
            // Stops the EventSystem from sending navigation events, so keys such as the arrows no
            // longer move UI selection.
            EventSystem.current.sendNavigationEvents = false;
        }
        void OnEnable()
        {
            // First completes after one match, so the controller is enabled once per enable;
            // without a solver, the check keeps polling every frame.
            stream = Observable.EveryUpdate().Where(_ => mIKController.iKSolver).First().Subscribe(_ =>
            {
                mIKController.enabled = true;
            });
        }
        private void OnDisable()
        {
            if (stream != null)
            {
                stream.Dispose();
                mIKController.enabled = false;
            }
        }
        protected override void InitListener()
        {
            btn_Quit.onClick.AddListener(delegate
            {
                GameManager.Instance.ExitCustomModel();
            });
        }
        protected override void InitViews()
        {
            btn_Quit = transform.Find("SwitchHodler/Btn_Quit").GetComponent<Button>();
        }
        public void SetIKSolver(IKSolverFullBodyControl ikSolver)
        {
            mIKController.iKSolver = ikSolver;
        }
        private void OnModuleSelect(ModuleType moduleType)
        {
            // Nothing happens if the requested module is already active; choosing ROUND also calls
            // Focusing.
            if (GameManager.Instance.moduleType != moduleType)
            {
                if (moduleType == ModuleType.ROUND)
                {
                    GameManager.Instance.Focusing();
                    mouseSpeedGo.Show();
                }
                else
                {
                    mouseSpeedGo.Hide();
                }
                GameManager.Instance.moduleType = moduleType;
            }
        }
    }
}
