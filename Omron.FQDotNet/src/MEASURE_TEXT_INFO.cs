/*
 * Text-window number, update byte and text memory size, 8 bytes.
 */
using System;

namespace Omron.FQDotNet
{
    public struct MEASURE_TEXT_INFO
    {
        public byte windowNo;
        public byte update;
        public ushort dummy;
        public UInt32 textMemSize;
    }
}
