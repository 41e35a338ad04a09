using System;

namespace Omron.FQDotNet
{
    /// <summary>
    /// 32 bytes in all: 4 + 4 + 8 + 4, plus 12 bytes of padding at the end.
    /// </summary>
    unsafe struct LoggingImageHeader
    {
        /// <summary>
        /// シーン番号
        /// </summary>
        public Int32 SceneNo;

        /// <summary>
        /// 総合判定
        /// </summary>
        public Int32 TotalJudgeResult;

        /// <summary>
        /// 計測ID
        /// </summary>
        public Double MeasureId;

        /// <summary>
        /// データ数
        /// </summary>
        public Int32 ImageCount;

        /// <summary>
        /// ダミー
        /// </summary>
        public fixed Int32 Dummy[3];
    }
}
