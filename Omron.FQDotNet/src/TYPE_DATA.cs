/*
 * Value kinds: integer 0, real 1, text 2.
 */
namespace Omron.FQDotNet
{
    public enum TYPE_DATA
    {
        DTYPE_INT = 0,
        DTYPE_REAL = 1,
        DTYPE_TEXT = 2,
    }
}
