/*
 * A 16-byte record pairing a value-type tag and a judgement with a table number and a padding
 * word.
 */
namespace Omron.FQDotNet
{
    public struct DATA_TYPE
    {
        public TYPE_DATA type;
        public int tableNo;
        public TYPE_JUDGE judge;
        public uint dummy;
    }
}
