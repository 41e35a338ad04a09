/*
 * Processing-unit header whose char and byte arrays get fixed inline lengths when marshalled.
 */
using System.Runtime.InteropServices;

namespace Omron.FQDotNet
{
    public struct PROC_BASE
    {
        /// <summary>
        /// SizeConst sets the element count marshalled inline, so id holds 16 elements, title 64
        /// and reserved 24; a default-constructed struct leaves these arrays null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public char[] id;
        public int version;
        public uint setingSize;
        public uint measureSize;
        public uint controlSize;
        public uint figureNum;
        public uint modelNum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] title;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        byte[] reserved;
    }
}
