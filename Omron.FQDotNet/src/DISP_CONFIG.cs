/*
 * Bundles the display settings with the image-window and text-window layouts, in that field order.
 */
namespace Omron.FQDotNet
{
    public struct DISP_CONFIG
    {
        public DISPLAY_SETTING DisplaySetting;
        public IMAGE_WINDOW_INFO ImageWindowInfo;
        public TEXT_WINDOW_INFO TextWindowInfo;
    }
}
