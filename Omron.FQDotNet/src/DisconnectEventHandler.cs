/*
 * Handler signature that receives only the sender.
 */
using System;

namespace Omron.FQDotNet
{
    public delegate void DisconnectEventHandler(Object sender);
}
