/*
 * Drives the main camera in 2D through IMainCameraControlInterface. W/S pan along the camera's up
 * and A/D along its right, with no rotation or forward motion. Pose save and restore and the speed
 * setters follow the same formulas as MainCameraCtrl, but its static sensitivities are separate
 * fields, shared only among TwoDCameraControl instances. The camera Transform is cached at
 * construction, so Camera.main must exist then.
 */
using DG.Tweening;
using RuntimeGizmos;
using UnityEngine;
using UnityEngine.EventSystems;
using Dimension = MVCS.Dimension;

namespace MVCS
{
    /// <summary>
    /// 二维摄影控制
    /// </summary>
    public class TwoDCameraControl : IMainCameraControlInterface
    {
        //控制器
        public ControllerManager controller = ControllerManager.Instance;
        /// <summary>
        /// Only written by SetCameraRotate; the 2D movement below never rotates.
        /// </summary>
        private static float sensitivityRotate = 15f;
        private static float sensitivityMove = 5f;
        private float rotationY;
        private Dimension dimension;
        private bool isEnterCameraModle;

        bool IMainCameraControlInterface.IsEnterCameraModle
        {
            get { return isEnterCameraModle; }
            set { isEnterCameraModle = value; }
        }

        Dimension IMainCameraControlInterface.mDimension
        {
            get { return dimension; }
            set { dimension = Dimension.TWO; }
        }

        private float sensitivityRotateCustom = 50f; //搞旋转的灵敏度
        private float sensitivityMoveCustom = 0.5f; //高移动的灵敏度
        /// <summary>
        /// Cached once from Camera.main, like the 3D controller.
        /// </summary>
        private Transform transform = Camera.main.gameObject.GetComponent<Transform>(); //transfrom对象

        private bool isCanRotate = true;

        /// <summary>
        /// 移动摄影机
        /// </summary>
        /// <param name="direction"></param>
        private void Move(Vector3 direction)
        {
            transform.Translate(direction * Time.deltaTime, Space.World);
        }

        /// <summary>
        /// 设置是否可以旋转
        /// </summary>
        /// <param name="isRotate"></param>
        public void SetIsCanRoate(bool isRotate)
        {
            isCanRotate = isRotate;
        }

        /// <summary>
        /// 根据百分比相应调度镜头的速率
        /// </summary>
        /// <param name="value"></param>
        public void SetCustomCameraSpeed(float value)
        {
            sensitivityMoveCustom = value;
            sensitivityRotateCustom = value * 100;
        }

        /// <summary>
        /// 获取摄影机的位置和角度
        /// </summary>
        public TransStruct GetTransStruct()
        {
            return new TransStruct {position = transform.position, eulerAngle = transform.eulerAngles};
        }

        /// <summary>
        /// 设置摄影机的位置和角度
        /// </summary>
        /// <param name="transStruct"></param>
        public void SetTransStruct(TransStruct transStruct)
        {
            transform.eulerAngles = transStruct.eulerAngle;
            // Angles snap at once while the position tweens over 0.5 s.
            transform.DOMove(transStruct.position, 0.5f).SetAutoKill();
        }


        /// <summary>
        /// 围绕摄影机的方向旋转
        /// </summary>
        private void RotateCamera(Transform camera, float degreesCameraRight, float degreesGlobalUp)
        {
            camera.Rotate(camera.right, degreesCameraRight, Space.World); //绕摄影机的right方向旋转degresscamRight度
            camera.Rotate(Vector3.up, degreesGlobalUp, Space.World); //绕世界坐标up方向旋转degressGlobalUp度
        }

        /// <summary>
        ///摄像机自由摄影模式
        /// </summary>
        void IMainCameraControlInterface.CameraModelCtrl()
        {
            var degresPerSecond = sensitivityRotate * Time.deltaTime; //angle

            // W/S pan vertically at half the speed of A/D. For example, at speed 3, vertical
            // motion is 1.5 units per second.
            if (controller.inputControl.KeyW) Move(transform.up * sensitivityMove * 0.5f);
            if (controller.inputControl.KeyS) Move(-transform.up * sensitivityMove * 0.5f);
            if (controller.inputControl.KeyA) Move(-transform.right * sensitivityMove);
            if (controller.inputControl.KeyD) Move(transform.right * sensitivityMove);
        }

        void IMainCameraControlInterface.StartCameraCtrl()
        {
            // Only the mode flag changes here; the left panel's key display is not touched in 2D.
            rotationY = -transform.eulerAngles.x;
            isEnterCameraModle = true;
        }

        void IMainCameraControlInterface.CloseCameraCtrl()
        {
            rotationY = -transform.eulerAngles.x;
            isEnterCameraModle = false;
        }

        /// <summary>
        /// 设置镜头速率
        /// </summary>
        /// <param name="value"></param>
        void IMainCameraControlInterface.SetCameraSpeed(float value)
        {
            // Same mapping as in 3D: 30 gives 3 units per second, clamped to 0.01..10.
            sensitivityMove = Mathf.Clamp(value / 10f, 0.01f, 10f);
        }

        /// <summary>
        /// 设置镜头旋转速率
        /// </summary>
        /// <param name="value"></param>
        void IMainCameraControlInterface.SetCameraRotate(int value)
        {
            sensitivityRotate = value * 0.3f;
        }
    }
}
