/*
 * Handler signature that receives the sender and an integer scene number.
 */
using System;

namespace Omron.FQDotNet
{
    public delegate void ChangeSceneAskEventHandler(Object sender, int sceneNo);
}
