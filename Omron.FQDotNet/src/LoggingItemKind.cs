namespace Omron.FQDotNet
{
    /// <summary>
    /// Kind of processing unit, in the order of ProcessingItems and of the logging data: camera
    /// (inspection input), preceding, measure, output.
    /// </summary>
    public enum LoggingItemKind
    {
        INSPECT = 0,
        PREPROCESS = 1,
        MEASUREMENT = 2,
        OUTPUT = 3,
    }
}
