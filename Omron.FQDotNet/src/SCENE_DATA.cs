using System;
using System.Runtime.InteropServices;

namespace Omron.FQDotNet
{
    /// <summary>
    /// Whole scene: size, header, one PROC_DATA per unit, then a sum check and a terminator.
    /// </summary>
    public struct SCENE_DATA
    {
        /// <summary>
        /// 合計サイズ
        /// </summary>
        public uint memSize;

        /// <summary>
        /// シーンデータ本体
        /// </summary>
        public SCENE_BASE SceneBase;

        /// <summary>
        /// プロセスデータ
        /// </summary>
        public PROC_DATA[] ProcData;

        /// <summary>
        /// サムチェック
        /// </summary>
        public Int32 sumCheck;

        /// <summary>
        /// 文末記号
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public char[] termText;
    }
}
