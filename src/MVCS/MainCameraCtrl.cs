/*
 * Drives the main camera in 3D through IMainCameraControlInterface. It offers free flight, where
 * the mouse turns the view and the Q/E/W/S/A/D keys from inputControl fly it, plus orbiting and
 * approaching a selected object, and saving or restoring a pose. The camera's Transform is
 * captured once when the instance is built, so Camera.main must exist by then. The move and rotate
 * sensitivities are static, so every MainCameraCtrl instance shares the values set through
 * SetCameraSpeed and SetCameraRotate. StartCameraCtrl and CloseCameraCtrl flip the mode flag and
 * the left panel's key display.
 */
using DG.Tweening;
using RuntimeGizmos;
using UnityEngine;
using UnityEngine.EventSystems;
using Dimension = MVCS.Dimension;

namespace MVCS
{
    /// <summary>
    /// 主摄影控制
    /// </summary>
    public class MainCameraCtrl : IMainCameraControlInterface
    {
        //控制器
        public ControllerManager controller = ControllerManager.Instance;
        /// <summary>
        /// Degrees per second per unit of mouse axis; SetCameraRotate sets it to percent × 0.3, so
        /// 30 gives 9.
        /// </summary>
        private static float sensitivityRotate = 15f;
        /// <summary>
        /// World units per second for W/S/A/D, set by SetCameraSpeed to value / 10 clamped to
        /// 0.01..10.
        /// </summary>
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
            set { dimension = Dimension.THREE; }
        }

        private float sensitivityRotateCustom = 50f; //搞旋转的灵敏度
        private float sensitivityMoveCustom = 0.5f; //高移动的灵敏度
        /// <summary>
        /// Cached once, so the instance keeps steering this camera even if Camera.main later
        /// changes.
        /// </summary>
        private Transform transform = Camera.main.gameObject.GetComponent<Transform>(); //transfrom对象

        private bool isCanRotate = true;

        /// <summary>
        /// 移动摄影机
        /// </summary>
        /// <param name="direction"></param>
        private void Move(Vector3 direction)
        {
            // Scaled by the frame time, so the direction vector is a speed in units per second.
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
            // The rotate value is 100 times the move value, for example 0.5 gives 50.
            sensitivityRotateCustom = value * 100;
        }

        #region 摄影方法的保存

        /// <summary>
        /// 获取摄影机的位置和角度
        /// </summary>
        public TransStruct GetTransStruct()
        {
            return new TransStruct {position = transform.position, eulerAngle = transform.eulerAngles};
        }

        public void SetTransStruct(TransStruct transStruct)
        {
            transform.eulerAngles = transStruct.eulerAngle;
            // Rotation snaps at once, while position eases over 0.5 s with DOTween.
            transform.DOMove(transStruct.position, 0.5f).SetAutoKill();
        }

        #endregion

        #region 正常的旋转移动

        /// <summary>
        /// 围绕摄影机的方向旋转
        /// </summary>
        private void RotateCamera(Transform camera, float degreesCameraRight, float degreesGlobalUp)
        {
            // Pitch turns around the camera's own right axis and yaw around world up, which keeps
            // the horizon from rolling.
            camera.Rotate(camera.right, degreesCameraRight, Space.World); //绕摄影机的right方向旋转degresscamRight度
            camera.Rotate(Vector3.up, degreesGlobalUp, Space.World); //绕世界坐标up方向旋转degressGlobalUp度
        }

        #endregion

        #region 自由摄影主方法

        /// <summary>
        ///摄像机自由摄影模式
        /// </summary>
        void IMainCameraControlInterface.CameraModelCtrl()
        {
            var degresPerSecond = sensitivityRotate * Time.deltaTime; //angle

            // Mouse Y is negated so that moving the mouse up pitches the view up.
            if (isCanRotate) RotateCamera(transform, -Input.GetAxis("Mouse Y") * degresPerSecond,
                Input.GetAxis("Mouse X") * degresPerSecond);

            // Only true when the speed is near its 0.01 floor (an input below 0.2 to
            // SetCameraSpeed), and then the panel is told to show 0.
            if (sensitivityMove < 0.02f)
            {
                controller.view.leftPanel.SetCameraSpeedInMouse(0);
            }

            // Vertical moves along the camera's up run at half the horizontal speed.
            if (controller.inputControl.KeyQ) Move(transform.up * sensitivityMove * 0.5f);
            if (controller.inputControl.KeyE) Move(-transform.up * sensitivityMove * 0.5f);
            if (controller.inputControl.KeyW) Move(transform.forward * sensitivityMove);
            if (controller.inputControl.KeyS) Move(-transform.forward * sensitivityMove);
            if (controller.inputControl.KeyA) Move(-transform.right * sensitivityMove);
            if (controller.inputControl.KeyD) Move(transform.right * sensitivityMove);
        }

        void IMainCameraControlInterface.StartCameraCtrl()
        {
            // Entering free flight also turns on the left panel's key display; CloseCameraCtrl
            // turns it off.
            rotationY = -transform.eulerAngles.x;
            isEnterCameraModle = true;
            controller.view.leftPanel.OnOpenKey(true);
        }

        void IMainCameraControlInterface.CloseCameraCtrl()
        {
            rotationY = -transform.eulerAngles.x;
            isEnterCameraModle = false;
            controller.view.leftPanel.OnOpenKey(false);
        }

        /// <summary>
        /// 设置镜头速率
        /// </summary>
        /// <param name="value"></param>
        void IMainCameraControlInterface.SetCameraSpeed(float value)
        {
            // For example, 30 gives 3 units per second, 0 gives 0.01, and 500 gives 10.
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

        #endregion

        #region 与3D物体相关的摄影

        /// <summary>
        /// 绕物体旋转摄像机
        /// </summary>
        /// <param name="obj"></param>
        public void RotateWithObj(GameObject obj)
        {
            if (obj == null) return;
            // The drag orbit ignores clicks on a gizmo handle or on UI, so dragging those does not
            // also swing the camera.
            if (Input.GetMouseButton(0) && !TransformGizmo.hitGizmo
                                        && !EventSystem.current.IsPointerOverGameObject())
            {
                var mMouseY = Input.GetAxis("Mouse Y");
                var mMouseX = Input.GetAxis("Mouse X");
                
                // Only the dominant mouse axis is applied each frame: horizontal drags yaw around
                // the object, and vertical drags pitch around it.
                if (Mathf.Abs(mMouseX) > Mathf.Abs(mMouseY))
                {
                    transform.RotateAround(obj.transform.position, Vector3.up,
                        Input.GetAxisRaw("Mouse X") * 60 * Time.deltaTime);
                }
                else
                {
                    transform.RotateAround(obj.transform.position, transform.right,
                    Input.GetAxisRaw("Mouse Y") * 60 * Time.deltaTime);
                }
            }
            
            // The keys orbit at a fixed 20 degrees per second whether or not the mouse is held.
            if (controller.inputControl.KeyA)
                transform.RotateAround(obj.transform.position, Vector3.up, 20 * Time.deltaTime);
            if (controller.inputControl.KeyD)
                transform.RotateAround(obj.transform.position, Vector3.up, -20 * Time.deltaTime);
            if (controller.inputControl.KeyW)
                transform.RotateAround(obj.transform.position, transform.right, -20 * Time.deltaTime);
            if (controller.inputControl.KeyS)
                transform.RotateAround(obj.transform.position, transform.right, 20 * Time.deltaTime);
        }


        /// <summary>
        /// 绕物体移动
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="offset">1为向物体移动，-1为远离物体</param>
        public void MoveToObj(GameObject obj, int offset)
        {
            if (obj == null) return;
            
            // Aims 1 unit above the object's pivot.
            var tempObjPos = obj.transform.position + new Vector3(0, 1f, 0);
            var dir = tempObjPos - transform.position;
            // The step is the full offset vector × deltaTime, so speed is proportional to
            // distance: at 10 units away, the camera moves about 10 units per second and slows as
            // it closes in. An offset of -1 moves it away.
            transform.Translate(dir * Time.deltaTime * offset, Space.World);
        }

        #endregion
    }
}
