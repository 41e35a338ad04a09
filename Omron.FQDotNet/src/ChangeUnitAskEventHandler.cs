/*
 * Handler signature that takes only the sender and carries no payload.
 */
using System;


namespace Omron.FQDotNet
{
    public delegate void ChangeUnitAskEventHandler(Object sender);
}
