/*
 * Handler signature that receives a SCENE_DATA by value.
 */
using System;

namespace Omron.FQDotNet
{
    public delegate void GetSceneDataCompletedEventHandler(Object sender, SCENE_DATA sceneData);
}
