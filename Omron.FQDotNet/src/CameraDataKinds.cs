namespace Omron.FQDotNet
{
    /// <summary>
    /// Reference numbers of camera data.
    /// </summary>
    public enum CameraDataKinds
    {
        CameraDirectCalibrationNo = 0,
    }
}
