/*
 * Handler signature that receives the sender and an integer error code.
 */
namespace Omron.FQDotNet
{
    public delegate void LoggingErrorEventHandler(object sender, int errorCode);
}
