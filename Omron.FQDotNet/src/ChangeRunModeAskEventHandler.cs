/*
 * Handler signature that receives the sender and an integer run-mode number.
 */
using System;

namespace Omron.FQDotNet
{
    public delegate void ChangeRunModeAskEventHandler(Object sender, int runMode);
}
