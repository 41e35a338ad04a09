/*
 * Display flags followed by image and text window counts, in sequential layout for native
 * exchange.
 */
namespace Omron.FQDotNet
{
    public unsafe struct DISPLAY_SETTING
    {
        public byte flagBasic;
        public byte flagFlow;
        public byte flagCount;

        /// <summary>
        /// Pads the three flag bytes to 8, so numImageWindow starts at offset 8 and numTextWindow
        /// at offset 12.
        /// </summary>
        public fixed byte dummyUchar[5];

        public uint numImageWindow;
        public uint numTextWindow;

        public fixed uint dummyUint[2];
    }
}
