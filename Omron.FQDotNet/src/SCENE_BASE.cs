using System;
using System.Runtime.InteropServices;

namespace Omron.FQDotNet
{
    /// <summary>
    /// Scene header. The 156 reserved bytes pad the marshalled size.
    /// </summary>
    public struct SCENE_BASE
    {
        /// <summary>
        /// シーンID
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public char[] id;

        /// <summary>
        /// バージョン
        /// </summary>
        public Int32 version;

        /// <summary>
        /// 処理ユニット数
        /// </summary>
        public Int32 processNum;

        /// <summary>
        /// シーンタイトル
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] title;

        /// <summary>
        /// プロセスフラグ
        /// </summary>
        public Int32 flowType;

        /// <summary>
        /// カメラ使用数
        /// </summary>
        public Int32 cameraNum;

        /// <summary>
        /// キャリブレーション使用数
        /// </summary>
        public Int32 compNum;

        /// <summary>
        /// 計測項目数
        /// </summary>
        public Int32 measureNum;

        /// <summary>
        /// 出力項目数
        /// </summary>
        public Int32 outputNum;

        /// <summary>
        /// 予約
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 156)]
        byte[] reserved;
    }
}
