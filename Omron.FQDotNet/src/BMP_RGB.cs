/*
 * Three-byte pixel laid out blue, green, red, the byte order of BMP pixel data.
 */
namespace Omron.FQDotNet
{
    internal struct BMP_RGB
    {
        public byte b;
        public byte g;
        public byte r;
    }
}
