/*
 * Handler signature that receives SearchSensorCompletedEventArgs.
 */
using Omron.FQDotNet;

namespace Omron.FQDotNet
{
    public delegate void SearchSensorCompletedEventHandler(object sender, SearchSensorCompletedEventArgs e);
}
