/*
 * Handler signature that receives two command ids, an integer parameter and a string parameter.
 */
using System;

namespace Omron.FQDotNet
{
    public delegate void OptionalDataRecievedEventHandler(Object sender, int commandID, int exeCommandID, int para1, String para2);
}
