/*
 * Two plain data holders describe graph window contents. The trend form keeps arrays for item
 * kind, number, data number and multi-data flags alongside a jagged array of values, while the
 * histogram form keeps one item's settings with a single value array.
 */
namespace Omron.FQDotNet
{
	public struct TRENDGRAPH_WINDOW_INFO
	{
		/// <summary>
		/// Stores the array references as given, with no copy, length or null check, so later
		/// changes to the caller's arrays show through these fields.
		/// </summary>
		public TRENDGRAPH_WINDOW_INFO(int _displayDataCount, int[] _itemKind, int[] _itemNo, int[] _dataNo, int[] _multiDataNo, bool[] _ismultiDataNo, double[][] _displayData)
		{
			this.DisplayDataCount = _displayDataCount;
			this.ItemKind = _itemKind;
			this.ItemNo = _itemNo;
			this.DataNo = _dataNo;
			this.MultiDataNo = _multiDataNo;
			this.IsMultiDataNo = _ismultiDataNo;
			this.DisplayData = _displayData;
		}

		public int DisplayDataCount;

		public int[] ItemKind;

		public int[] ItemNo;

		public int[] DataNo;

		public int[] MultiDataNo;

		public bool[] IsMultiDataNo;

		public double[][] DisplayData;
	}

	public struct HISTOGRAM_WINDOW_INFO
	{
		public HISTOGRAM_WINDOW_INFO(int _displayDataCount, int _itemKind, int _itemNo, int _dataNo, int _multiDataNo, bool _ismultiDataNo, double[] _displayData)
		{
			this.DisplayDataCount = _displayDataCount;
			this.ItemKind = _itemKind;
			this.ItemNo = _itemNo;
			this.DataNo = _dataNo;
			this.MultiDataNo = _multiDataNo;
			this.IsMultiDataNo = _ismultiDataNo;
			this.DisplayData = _displayData;
		}

		public int DisplayDataCount;

		public int ItemKind;

		public int ItemNo;

		public int DataNo;

		public int MultiDataNo;

		public bool IsMultiDataNo;

		public double[] DisplayData;
	}
}
