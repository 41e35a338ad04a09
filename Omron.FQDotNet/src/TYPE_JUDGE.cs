/*
 * OK is 0 and NG is -1, and most other outcomes are negative, but two members are large positives,
 * so a test like judge < 0 misses them.
 */
namespace Omron.FQDotNet
{
    public enum TYPE_JUDGE
    {
        JUDGE_ERROR = -20,
        JUDGE_FORMATERROR = -17,
        JUDGE_TIMEOUT = -16,
        JUDGE_SCROLLERROR = -15,
        JUDGE_FIGURERROR = -14,
        JUDGE_TEACHERROR = -13,
        JUDGE_MEMORYERROR = -12,
        JUDGE_MODELERROR = -11,
        JUDGE_IMAGEERROR = -10,
        JUDGE_FIGSMLERROR = 17106188,
        JUDGE_FIGLRGERROR = 17106189,
        JUDGE_NC = -2,
        JUDGE_NG = -1,
        JUDGE_OK = 0,
    }
}
