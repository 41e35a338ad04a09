using System;

namespace Omron.FQDotNet
{
    /// <summary>
    /// One logged value, 16 bytes: two Int32 fields followed by one Double at offset 8.
    /// </summary>
    struct LoggingDataRecord
    {
        /// <summary>
        /// 処理ユニット番号
        /// </summary>
        public Int32 ProcessUnitNo;

        /// <summary>
        /// 参照番号
        /// </summary>
        public Int32 ReferenceNo;

        /// <summary>
        /// 計測値
        /// </summary>
        public Double Data;
    }
}
