/*
 * Parses a binary block into typed text items: a size and an item count, then for each item a type
 * header followed by either a length-prefixed text payload or an 8-byte numeric value. Each item
 * becomes a TEXT_DATA that callers decode later.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Omron.FQDotNet
{
	public class TEXT
	{
		public TEXT(byte[] bytes)
		{
			using (BinaryReader br = new BinaryReader(new MemoryStream(bytes)))
			{
				this.size = br.ReadUInt32();
				this.count = br.ReadUInt32();
				// Each item needs at least one byte, so a count above the remaining bytes is
				// rejected before allocating; for example, count 10 with 6 bytes left throws.
				if ((long)this.count > br.BaseStream.Length - br.BaseStream.Position)
				{
					throw new InvalidDataException();
				}
				this.TextData = new TEXT_DATA[(ulong)this.count];
				for (int i = 0; (ulong)((long)i) < (ulong)this.count; i++)
				{
					TEXT_DATA data = new TEXT_DATA();
					data.DataType = MarshalUtils.StructFromBinaryReader<DATA_TYPE>(br);
					if (data.DataType.type == TYPE_DATA.DTYPE_TEXT)
					{
						int len = br.ReadInt32();

						// Skips the 4 bytes after the length before the payload.
						br.BaseStream.Seek((long)(Marshal.SizeOf(typeof(Int32))), SeekOrigin.Current);
						// Negative or oversized lengths throw instead of reading a short buffer.
						if (len < 0 || (long)len > br.BaseStream.Length - br.BaseStream.Position)
						{
							throw new InvalidDataException();
						}
						data.data = br.ReadBytes(len);
					}
					else
					{
						// Non-text types take a fixed 8 bytes; ReadBytes returns fewer if the
						// stream ends.
						data.data = br.ReadBytes(8);
					}
					this.TextData[i] = data;
				}
			}
		}

		/// <summary>
		/// Creates an empty instance with zero items.
		/// </summary>
		public TEXT()
		{
			this.size = 0U;
			this.count = 0U;
			this.TextData = new TEXT_DATA[(ulong)this.count];
		}

		public uint size;

		public uint count;

		public TEXT_DATA[] TextData;
	}
}
