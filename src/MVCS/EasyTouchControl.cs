using UnityEngine;

namespace MVCS
{
    /// <summary>
    /// Camera joystick panel controller (ControllerManager.easyTouchControl): the direction buttons
    /// pan the main camera, the angle buttons turn it about the vertical axis and the distance
    /// buttons move it along its view. It acts only while the panel is enabled (RegisterEvent).
    /// </summary>
    public class EasyTouchControl
    {
        public enum Direction
        {
            UP,
            BOTTOM,
            LEFT,
            RIGHT
        }

        private const float MoveStep = 0.5f;
        private const float TurnStep = 2f;

        private ControllerManager controller;
        private bool registered;

        /// <summary>
        /// True while one of the panel's joysticks is being dragged.
        /// </summary>
        public bool IsMove { get; private set; }

        public EasyTouchControl()
        {
            controller = ControllerManager.Instance;
        }

        /// <summary>
        /// Opaque when shown, half transparent when idle (as the pointer enter/exit handlers do).
        /// </summary>
        public void SetCanvasGroup(bool isShow)
        {
            CanvasGroup group = View.easyTouchGroup;
            if (group)
            {
                group.alpha = isShow ? 1f : 0.7f;
            }
        }

        public void OnDirectionClick(Direction direction)
        {
            Transform cam = CameraTransform;
            if (!registered || !cam)
            {
                return;
            }
            switch (direction)
            {
                case Direction.UP:
                    cam.position += cam.up * MoveStep;
                    break;
                case Direction.BOTTOM:
                    cam.position -= cam.up * MoveStep;
                    break;
                case Direction.LEFT:
                    cam.position -= cam.right * MoveStep;
                    break;
                case Direction.RIGHT:
                    cam.position += cam.right * MoveStep;
                    break;
            }
        }

        public void OnHonzitalMove(Vector2 move)
        {
            Transform cam = CameraTransform;
            if (registered && cam)
            {
                cam.Rotate(Vector3.up, move.x * TurnStep, Space.World);
            }
        }

        public void OnVerticalMove(Vector2 move)
        {
            Transform cam = CameraTransform;
            if (registered && cam)
            {
                cam.position -= cam.forward * move.x * MoveStep;
            }
        }

        public void SetEasyTouchIsMove()
        {
            EasyTouchView view = View;
            IsMove = (view.hontizontalJoy && view.hontizontalJoy.activated)
                || (view.verticalJoy && view.verticalJoy.activated)
                || (view.circleJoy && view.circleJoy.activated);
        }

        public void RegisterEvent()
        {
            registered = true;
        }

        public void UnRegisterEvent()
        {
            registered = false;
            IsMove = false;
        }

        /// <summary>
        /// The panel; EasyTouchView calls in from its Awake, possibly before ViewManager has
        /// filled view.easyTouchView.
        /// </summary>
        private EasyTouchView View
        {
            get
            {
                EasyTouchView view = controller.view ? controller.view.easyTouchView : null;
                return view ? view : Object.FindObjectOfType<EasyTouchView>();
            }
        }

        private static Transform CameraTransform
        {
            get { return Camera.main ? Camera.main.transform : null; }
        }
    }
}
