/*
 * Two 32-bit identifiers, 8 bytes in sequential layout.
 */
using System;

namespace Omron.FQDotNet
{
    internal struct IFZHeader
    {
        public UInt32 IFZId;
        public UInt32 CameraId;
    }
}
