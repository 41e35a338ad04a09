/*
 * Handler signature that receives the sender and a list of LoggingImage entries.
 */
using System.Collections.Generic;

namespace Omron.FQDotNet
{
    public delegate void LoggingImageEventHandler(object sender, IList<LoggingImage> loggingImage);
}
