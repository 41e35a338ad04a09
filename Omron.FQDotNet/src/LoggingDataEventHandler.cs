/*
 * Handler signature that receives the sender and a list of LoggingData entries.
 */
using System.Collections.Generic;

namespace Omron.FQDotNet
{
    public delegate void LoggingDataEventHandler(object sender, IList<LoggingData> loggingData);
}
