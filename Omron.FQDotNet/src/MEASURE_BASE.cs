/*
 * Judgement, time, error code and padding, 16 bytes.
 */
using System;

namespace Omron.FQDotNet
{
    public struct MEASURE_BASE
    {
        /// <summary>
        /// This is a plain int, not TYPE_JUDGE, so cast it before comparing with the enum.
        /// </summary>
        public int judge;
        public UInt32 time;
        public UInt32 errorCode;
        public int dummy;
    }
}
