/*
 * Graphic kinds numbered 0 to 9, so GTYPE_TEXT equals 9.
 */
namespace Omron.FQDotNet
{
    public enum TYPE_GRAPH
    {
        GTYPE_CURSOR = 0,
        GTYPE_POINT,
        GTYPE_LINE,
        GTYPE_BOX,
        GTYPE_CIRCLE,
        GTYPE_ELLIPSE,
        GTYPE_ARC,
        GTYPE_POLYGON,
        GTYPE_POLYLINE,
        GTYPE_TEXT,
    }
}
