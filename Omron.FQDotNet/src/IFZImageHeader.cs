/*
 * Eight Int32 fields, 32 bytes in sequential layout: format, full camera size, partial-area start
 * and size, then the data byte count.
 */
using System;

namespace Omron.FQDotNet
{
    internal struct IFZImageHeader
    {
        public Int32 Format;
        public Int32 CameraSizeX;
        public Int32 CameraSizeY;
        public Int32 PartialStartX;
        public Int32 PartialStartY;
        public Int32 PartialSizeX;
        public Int32 PartialSizeY;
        public Int32 DataSize;
    }
}
