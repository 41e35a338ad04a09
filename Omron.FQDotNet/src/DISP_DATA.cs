/*
 * Carries one measurement's display payload to DispDataEventHandler subscribers, together with its
 * judgement, counters and window layout.
 */
using System.Drawing;

namespace Omron.FQDotNet
{
    public struct DISP_DATA
    {
        public MEASURE_BASE MeasureBase;
        public MEASURE_UNITJUDGE MeasureUnitJudge;
        public UNIT_JUDGE UnitJudge;
        public MEASURE_RECORD MeasureRecord;
        public MEASURE_WINDOW_INFO MeasureWindowInfo;
        /// <summary>
        /// Raw image bytes, sized independently of the fixed-size header structs.
        /// </summary>
        public byte[] Image;
        public GRAPHICS Graphics;
        public MEASURE_TEXT_INFO MeasureTextInfo;
        public TEXT Text;
    }
}
