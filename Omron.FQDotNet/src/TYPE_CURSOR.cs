/*
 * Cursor shapes numbered 0 to 4, from point to star.
 */
namespace Omron.FQDotNet
{
    public enum TYPE_CURSOR
    {
        CURSOR_POINT = 0,
        CURSOR_CROSS,
        CURSOR_BOX,
        CURSOR_CIRCLE,
        CURSOR_STAR,
    }
}
