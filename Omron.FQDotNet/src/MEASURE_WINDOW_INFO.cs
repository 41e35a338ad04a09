/*
 * Window number, update flag, format and three sizes, 16 bytes.
 */
namespace Omron.FQDotNet
{
    public struct MEASURE_WINDOW_INFO
    {
        public byte windowNo;
        public byte update;
        public ushort format;
        /// <summary>
        /// The two bytes plus the ushort fill 4 bytes, so the sizes start at offset 4.
        /// </summary>
        public uint imageSize;
        public uint imageMemSize;
        public uint graphicMemSize;
    }
}
