namespace MVCS
{
    /// <summary>A camera controller of one dimension (3D free camera or 2D camera).</summary>
    public interface IMainCameraControlInterface
    {
        bool IsEnterCameraModle { get; set; }
        Dimension mDimension { get; set; }
        void CameraModelCtrl();
        void StartCameraCtrl();
        void CloseCameraCtrl();
        void SetCameraSpeed(float value);
        void SetCameraRotate(int value);
    }
}
