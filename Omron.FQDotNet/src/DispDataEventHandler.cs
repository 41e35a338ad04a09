/*
 * Handler signature that receives a DISP_DATA by value.
 */
using System;

namespace Omron.FQDotNet
{
    public delegate void DispDataEventHandler(Object sender, DISP_DATA dispData);

}
