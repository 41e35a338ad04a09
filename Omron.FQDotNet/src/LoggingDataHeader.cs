using System;

namespace Omron.FQDotNet
{
    /// <summary>
    /// 32 bytes in all. SceneNo is at 0, MeasureId at 8, Dummy1 at 16, DataCount at 20 and Dummy2
    /// at 28.
    /// </summary>
    struct LoggingDataHeader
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
        /// ダミー（内部処理時のデータサイズ補正用）
        /// </summary>
        public Int32 Dummy1;

        /// <summary>
        /// データ数
        /// </summary>
        public Int32 DataCount;

        /// <summary>
        /// 計測アイテムフラグ
        /// </summary>
        public Int32 MeasureItemFlag;

        /// <summary>
        /// ダミー（構造体サイズ調整用）
        /// </summary>
        public Int32 Dummy2;
    }
}
