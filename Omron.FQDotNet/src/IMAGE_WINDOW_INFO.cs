/*
 * Image-window placement and scaling, laid out sequentially with a fixed padding buffer.
 */
using System;

namespace Omron.FQDotNet
{
    public unsafe struct IMAGE_WINDOW_INFO
    {
        public uint windowNo;
        public uint itemFlag;
        public uint unitNo;
        public uint flagDispPosition;
        public Int32 subNo;
        public uint fitFlag;
        public Int32 originX;
        public Int32 originY;
        public Int32 imageX;
        public Int32 imageY;
        /// <summary>
        /// The ten 4-byte fields before ratio put it at offset 40, so skip sits at 48 and ctrlNo at
        /// 52.
        /// </summary>
        public double ratio;
        public uint skip;
        public int ctrlNo;

        /// <summary>
        /// Eight padding bytes at offset 56 bring the struct to 64 bytes.
        /// </summary>
        public fixed int dummy[2];
    }
}
