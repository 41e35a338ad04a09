namespace Omron.FQDotNet
{
    /// <summary>
    /// Image format of a display frame (MEASURE_WINDOW_INFO.format); 2 is the colour format whose
    /// texts SensorStringTable builds by default.
    /// </summary>
    public enum FORMAT
    {
        FORMAT_RGB = 2,
    }
}
