/*
 * Drawing modes: OR is 0 and NOT is 1.
 */
namespace Omron.FQDotNet
{
    public enum TYPE_GMODE
    {
        GMODE_OR = 0,
        GMODE_NOT,
    }
}
