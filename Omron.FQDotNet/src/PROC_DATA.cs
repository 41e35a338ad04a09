/*
 * Wraps one processing unit as a size, a PROC_BASE header, a variable-length byte array and a
 * four-element terminator.
 */
using System.Runtime.InteropServices;

namespace Omron.FQDotNet
{
    public struct PROC_DATA
    {
        public uint memSize;
        public PROC_BASE ProcBase;
        public byte[] data;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public char[] termText;
    }
}
