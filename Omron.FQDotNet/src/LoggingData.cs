/*
 * Wraps a parsed logging response in read-only objects. LoggingData takes a header and the
 * per-record objects, checks that the header's count matches, and exposes scene, total judge,
 * measure ID and flag. ProcessUnitLoggingData copies one LoggingDataRecord's unit number,
 * reference number and value. Both constructors are internal, so instances are created only inside
 * the assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Omron.FQDotNet
{
    /// <summary>
    /// 計測ロギング情報のクラス
    /// </summary>
    public class LoggingData
    {
        public int SceneNo { get; private set; }
        public int TotalJudgeResult { get; private set; }
        public decimal MeasureId { get; private set; }
        /// <summary>
        /// Counted from the sequence on every read, so a lazily evaluated sequence is enumerated
        /// again each time.
        /// </summary>
        public int DataCount { get { return this.ProcessUnitLoggingDataList.Count(); } }
        public bool IsMeasureItem { get; private set; }
        /// <summary>
        /// Holds the caller's sequence itself, not a copy.
        /// </summary>
        public IEnumerable<ProcessUnitLoggingData> ProcessUnitLoggingDataList { get; private set; }

        /// <summary>
        /// <see cref="LoggingData"/> クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="header">計測ロギング応答データのヘッダ情報。</param>
        /// <param name="processUnitLoggingDataList">計測ロギング情報。</param>
        /// <exception cref="System.ArgumentNullException">引数 <paramref name="processUnitLoggingDataList"/> が <c>null</c> です。</exception>
        /// <exception cref="System.ArgumentException">
        /// <para>引数 <paramref name="header"/> の <see cref="LoggingDataHeader.DataCount"/> と引数 <paramref name="processUnitLoggingDataList"/> の要素数が一致していません。</para>
        /// </exception>
        internal LoggingData(LoggingDataHeader header, IEnumerable<ProcessUnitLoggingData> processUnitLoggingDataList)
        {
            if (processUnitLoggingDataList == null)
            {
                throw new ArgumentNullException(nameof(processUnitLoggingDataList));
            }

            this.SceneNo = header.SceneNo;
            this.TotalJudgeResult = header.TotalJudgeResult;
            // The ID passes through double before decimal, so it keeps only double precision; the
            // decimal cast throws OverflowException for NaN or values outside decimal's range.
            this.MeasureId = (decimal)(double)header.MeasureId;
            // Count() enumerates the sequence once here; a mismatch throws even though the
            // properties above were already set.
            if (header.DataCount != processUnitLoggingDataList.Count())
            {
                throw new ArgumentException($"{nameof(header)}.{nameof(header.DataCount)} != {nameof(processUnitLoggingDataList)}.{nameof(Enumerable.Count)}()");
            }

            // Only a flag of exactly 1 gives true; any other value, such as 2, gives false.
            this.IsMeasureItem = (header.MeasureItemFlag == 1);

            this.ProcessUnitLoggingDataList = processUnitLoggingDataList;
        }
    }

    /// <summary>
    /// 処理単位毎の計測ロギング情報のクラス
    /// </summary>
    public class ProcessUnitLoggingData
    {
        public int ProcessUnitNo { get; private set; }
        public int ReferenceNo { get; private set; }
        public double Data { get; private set; }

        /// <summary>
        /// <see cref="ProcessUnitLoggingData"/> クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="dataRecord">計測ロギング応答データの1レコード分のデータ。</param>
        internal ProcessUnitLoggingData(LoggingDataRecord dataRecord)
        {
            this.ProcessUnitNo = dataRecord.ProcessUnitNo;
            this.ReferenceNo = dataRecord.ReferenceNo;
            this.Data = dataRecord.Data;
        }
    }
}
