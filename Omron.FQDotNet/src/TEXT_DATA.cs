/*
 * Holds one typed value as raw bytes plus its type tag and decodes it on request: integers and
 * reals are read from the start of the buffer in the machine's byte order, text as UTF-8.
 */
using System;
using System.Text;

namespace Omron.FQDotNet
{
	public class TEXT_DATA
	{
		public int GetInt()
		{
			if (this.DataType.type != TYPE_DATA.DTYPE_INT)
			{
				throw new InvalidOperationException();
			}
			return BitConverter.ToInt32(this.data, 0);
		}

		public double GetReal()
		{
			if (this.DataType.type != TYPE_DATA.DTYPE_REAL)
			{
				throw new InvalidOperationException();
			}
			return BitConverter.ToDouble(this.data, 0);
		}

		public string GetString()
		{
			// No type check, so the bytes of any tag are decoded as UTF-8.
			return Encoding.UTF8.GetString(this.data);
		}

		/// <summary>
		/// Dispatches on the tag and throws for any type other than integer, real or text.
		/// </summary>
		public override string ToString()
		{
			if (this.DataType.type == TYPE_DATA.DTYPE_INT)
			{
				return this.GetInt().ToString();
			}
			if (this.DataType.type == TYPE_DATA.DTYPE_REAL)
			{
				return this.GetReal().ToString();
			}
			if (this.DataType.type != TYPE_DATA.DTYPE_TEXT)
			{
				throw new InvalidOperationException();
			}
			return this.GetString();
		}

		public DATA_TYPE DataType;

		public byte[] data;
	}
}
