/*
 * Reads count consecutive 32-bit integers from a byte buffer and casts each to a judge value
 * without range checks.
 */
using System.IO;

namespace Omron.FQDotNet
{
	public struct UNIT_JUDGE
	{
		public UNIT_JUDGE(byte[] bytes, int count)
		{
			using (BinaryReader br = new BinaryReader(new MemoryStream(bytes)))
			{
				this.judge = new TYPE_JUDGE[count];
				for (int i = 0; i < count; i++)
				{
					this.judge[i] = (TYPE_JUDGE)br.ReadInt32();
				}
			}
		}

		public TYPE_JUDGE[] judge;
	}
}
