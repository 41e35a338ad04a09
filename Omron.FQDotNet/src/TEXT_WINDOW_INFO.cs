/*
 * Six 4-byte fields describing a text window, 24 bytes.
 */
using System;

namespace Omron.FQDotNet
{
    public struct TEXT_WINDOW_INFO
    {
        public uint windowNo;
        public uint itemFlag;
        public uint unitNo;
        public Int32 subNo;
        public int ctrlNo;
        public int dummy;
    }
}
