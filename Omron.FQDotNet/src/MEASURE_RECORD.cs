/*
 * Measurement, OK and NG counts with their ratios, 32 bytes.
 */
namespace Omron.FQDotNet
{
    public struct MEASURE_RECORD
    {
        public uint measCount;
        public uint okCount;
        public uint ngCount;
        public uint dummy;
        /// <summary>
        /// The four uints take 16 bytes, so okRatio sits at offset 16 and ngRatio at 24.
        /// </summary>
        public double okRatio;
        public double ngRatio;
    }
}
