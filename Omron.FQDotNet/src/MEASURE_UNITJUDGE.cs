/*
 * Six uint counts and a memory size, 24 bytes.
 */
namespace Omron.FQDotNet
{
    public struct MEASURE_UNITJUDGE
    {
        public uint unitCount;
        public uint cameraCount;
        public uint positionCount;
        public uint measureCount;
        public uint outputCount;
        public uint judgeMemSize;
    }
}
