namespace Omron.FQDotNet
{
    /// <summary>
    /// Raised when a sensor operation completes.
    /// </summary>
    public delegate void SensorOperationCompletedEventHandler(object sender, SensorOperationCompletedEventArgs e);
}
