/*
 * Maps an item identifier and a logical index to a physical data number, a plural flag and a token
 * string, using a two-level static table that is built on first use. DataTokenLookUp is the only
 * public member: under a lock it calls InitTokenDataTable if the outer dictionary is still null,
 * then looks up the item identifier in the outer dictionary and the logical index in the inner
 * one. InitTokenDataTable fills 23 inner dictionaries through AddSubData and registers each one
 * under a fixed identifier. Each inner dictionary is keyed by contiguous logical indexes starting
 * at 0. After the table is built, the shown code only reads it, and results are copied out of
 * TokenDataInfo values into the caller's ref parameters.
 */
namespace Omron.FQDotNet
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Token Data Table
	/// </summary>
	/// <remarks>
	/// <para>この項目名、レイアウトはサンプルの可読性のために特別に定義したもので、</para>
	/// <para>機能を保証するものではありません。</para>
	/// </remarks>
	public abstract class ItemDataTokenTable
	{
		#region protected static member (ensure function)
		/// <summary>
		/// trace token data from layout
		/// </summary>
		/// <param name="itemIdent">item</param>
		/// <param name="logIndex">logical index</param>
		/// <param name="dataNo">physical data number</param>
		/// <param name="isPlural">is plural unit</param>
		/// <param name="token">token data</param>
		/// <returns>0:success, minus:fail</returns>
		public static int DataTokenLookUp(
			string itemIdent,
			int logIndex,
			ref int dataNo,
			ref bool isPlural,
			ref string token)
		{
			TokenDataInfo info;
			Dictionary<int, TokenDataInfo> data;

			//initialize data at first use
			lock (lockInit)
			{
				// Every caller takes the lock before this check, so exactly one thread builds the
				// table. Any thread arriving during the build waits here and then sees a non-null,
				// fully filled table. Nothing resets tokenTable, so the build happens at most once
				// per process.
				if (!(tokenTable != null))
				{
					// InitTokenDataTable assigns tokenTable before filling it. This is harmless
					// only because the whole build runs inside this lock and the null check is
					// also made inside it.
					InitTokenDataTable();
				}
			}

			//do lookup
			if (tokenTable.TryGetValue(itemIdent, out data))
			{
				// The outer lookup uses the default string comparer, so it is ordinal and
				// case-sensitive: "search" does not match "Search". A null itemIdent makes
				// TryGetValue throw ArgumentNullException instead of returning -1.
				if (data.TryGetValue(logIndex, out info))
				{
					// All three outputs are set together, and only on success. For example,
					// ("Search", 2) gives dataNo 5, isPlural true and token "CR".
					dataNo = info.DataNo;
					isPlural = info.IsPlural;
					token = info.Token;

					return 0;
				}
				else
				{
					// An unknown logical index, such as a negative value or 6 for "Search",
					// returns -1. The ref arguments keep whatever values the caller passed in.
					return -1;
				}
			}
			else
			{
				// An unknown item identifier also returns -1, so the caller cannot tell this case
				// apart from an unknown index.
				return -1;
			}
		}
		#endregion
		#region protected static member (private function)
		/// <summary>
		/// These three defaults fill logical index 0 of every table. So any known item looked up at
		/// index 0 returns data number 0, not plural, and this token.
		/// </summary>
		private const string defToken = "JG";
		private const int defDataNo = 0;
		private const bool defIsPlural = false;

		/// <summary>
		/// Adds one entry to an inner table unless its logical index is already present. On a
		/// duplicate, the first registration wins and the later call is silently ignored, unlike
		/// Dictionary.Add, which would throw.
		/// </summary>
		private static void AddSubData(int logIndex, int dataNo, bool isPlural, string data, Dictionary<int, TokenDataInfo> tblData)
		{
			TokenDataInfo info;

			if (!(tblData.TryGetValue(logIndex, out info)))
			{
				TokenDataInfo addInfo;

				// addInfo is declared without new, so C# requires every struct field to be
				// assigned before the value is used. A field added to TokenDataInfo must also be
				// set here, or this method will not compile.
				addInfo.DataNo = dataNo;
				addInfo.IsPlural = isPlural;
				addInfo.Token = data;

				tblData.Add(logIndex, addInfo);
			}
		}

		/// <summary>
		/// Builds every item layout in one pass. It is called only from DataTokenLookUp while
		/// lockInit is held.
		/// </summary>
		private static void InitTokenDataTable()
		{
			// The outer dictionary is created before any inner table is added. Item identifiers
			// must be unique, because the Add calls below throw ArgumentException on a repeated
			// key.
			tokenTable = new Dictionary<string, Dictionary<int, TokenDataInfo>>();

			//position search
			Dictionary<int, TokenDataInfo> tblDataPosition = new Dictionary<int, TokenDataInfo>();

			// Logical index 0 in this and every later table is the shared default entry.
			AddSubData(0, defDataNo, defIsPlural, defToken, tblDataPosition);
			// Logical order need not follow physical order: index 1 maps to data number 14, and
			// indexes 2 to 5 map to numbers 5 to 8. Only those four are marked plural.
			AddSubData(1, 14, defIsPlural, "C", tblDataPosition);
			AddSubData(2, 5, true, "CR", tblDataPosition);
			AddSubData(3, 6, true, "X", tblDataPosition);
			AddSubData(4, 7, true, "Y", tblDataPosition);
			AddSubData(5, 8, true, "TH", tblDataPosition);
			// Item identifiers are plain literals that must match, exactly and case-sensitively,
			// the identifiers callers pass in.
			tokenTable.Add("Search", tblDataPosition);

			//edge 2Dcode
			Dictionary<int, TokenDataInfo> tblDataEdge2DCode = new Dictionary<int, TokenDataInfo>();

			AddSubData(0, defDataNo, defIsPlural, defToken, tblDataEdge2DCode);
			AddSubData(1, 6, defIsPlural, "N", tblDataEdge2DCode);
			// For indexes 2 to 12, the data number is 48 plus the index and the token suffix is
			// the index minus 2. For example, index 7 gives 55 and "GD5".
			AddSubData(2, 50, defIsPlural, "GD0", tblDataEdge2DCode);
			AddSubData(3, 51, defIsPlural, "GD1", tblDataEdge2DCode);
			AddSubData(4, 52, defIsPlural, "GD2", tblDataEdge2DCode);
			AddSubData(5, 53, defIsPlural, "GD3", tblDataEdge2DCode);
			AddSubData(6, 54, defIsPlural, "GD4", tblDataEdge2DCode);
			AddSubData(7, 55, defIsPlural, "GD5", tblDataEdge2DCode);
			AddSubData(8, 56, defIsPlural, "GD6", tblDataEdge2DCode);
			AddSubData(9, 57, defIsPlural, "GD7", tblDataEdge2DCode);
			AddSubData(10, 58, defIsPlural, "GD8", tblDataEdge2DCode);
			AddSubData(11, 59, defIsPlural, "GD9", tblDataEdge2DCode);
			AddSubData(12, 60, defIsPlural, "GD10", tblDataEdge2DCode);
			tokenTable.Add("2dcr", tblDataEdge2DCode);

			//edge 2Dcode v4.00 or later
			Dictionary<int, TokenDataInfo> tblDataEdge2DCode4 = new Dictionary<int, TokenDataInfo>();

			AddSubData(0, defDataNo, defIsPlural, defToken, tblDataEdge2DCode4);
			// This layout differs from "2dcr": the N entry sits at data number 5 instead of 6, and
			// four more fields come before the numbered tokens.
			AddSubData(1, 5, defIsPlural, "N", tblDataEdge2DCode4);

			AddSubData(2, 8, defIsPlural, "E", tblDataEdge2DCode4);
			AddSubData(3, 9, defIsPlural, "C", tblDataEdge2DCode4);
			AddSubData(4, 10, defIsPlural, "F", tblDataEdge2DCode4);
			AddSubData(5, 18, defIsPlural, "P", tblDataEdge2DCode4);

			// For indexes 6 to 13, the data number is 44 plus the index and the token suffix is
			// the index minus 6. For example, index 9 gives 53 and "GDA3".
			AddSubData(6, 50, defIsPlural, "GDA0", tblDataEdge2DCode4);
			AddSubData(7, 51, defIsPlural, "GDA1", tblDataEdge2DCode4);
			AddSubData(8, 52, defIsPlural, "GDA2", tblDataEdge2DCode4);
			AddSubData(9, 53, defIsPlural, "GDA3", tblDataEdge2DCode4);
			AddSubData(10, 54, defIsPlural, "GDA4", tblDataEdge2DCode4);
			AddSubData(11, 55, defIsPlural, "GDA5", tblDataEdge2DCode4);
			AddSubData(12, 56, defIsPlural, "GDA6", tblDataEdge2DCode4);
			AddSubData(13, 57, defIsPlural, "GDA7", tblDataEdge2DCode4);
			tokenTable.Add("2dcrV400", tblDataEdge2DCode4);

			//1Dコード検索
			Dictionary<int, TokenDataInfo> tblDataEdge1DCode = new Dictionary<int, TokenDataInfo>();

			// This table holds only indexes 0 and 1, so any logical index of 2 or more returns -1
			// for "Bcr".
			AddSubData(0, defDataNo, defIsPlural, defToken, tblDataEdge1DCode);
			AddSubData(1, 6, defIsPlural, "N", tblDataEdge1DCode);
			tokenTable.Add("Bcr", tblDataEdge1DCode);

			//Color Area
			Dictionary<int, TokenDataInfo> tblDataColor = new Dictionary<int, TokenDataInfo>();

			AddSubData(0, defDataNo, defIsPlural, defToken, tblDataColor);
			AddSubData(1, 5, defIsPlural, "AR", tblDataColor);
			AddSubData(2, 6, defIsPlural, "X", tblDataColor);
			AddSubData(3, 7, defIsPlural, "Y", tblDataColor);
			tokenTable.Add("ColorArea", tblDataColor);

			//Color Data
			Dictionary<int, TokenDataInfo> tblDataColorData = new Dictionary<int, TokenDataInfo>();

			AddSubData(0, defDataNo, defIsPlural, defToken, tblDataColorData);
			// Physical numbers are listed out of order: indexes 1 and 2 map to 8 and 9, while
			// indexes 3 to 5 map to 5, 6 and 7.
			AddSubData(1, 8, defIsPlural, "AD", tblDataColorData);
			AddSubData(2, 9, defIsPlural, "DV", tblDataColorData);
			AddSubData(3, 5, defIsPlural, "AR", tblDataColorData);
			AddSubData(4, 6, defIsPlural, "AG", tblDataColorData);
			AddSubData(5, 7, defIsPlural, "AB", tblDataColorData);
			tokenTable.Add("ColorData", tblDataColorData);

			//Color Labeling
			Dictionary<int, TokenDataInfo> tblDataColorLabel = new Dictionary<int, TokenDataInfo>();

			AddSubData(0, defDataNo, defIsPlural, defToken, tblDataColorLabel);
			AddSubData(1, 5, defIsPlural, "L", tblDataColorLabel);
			AddSubData(2, 15, defIsPlural, "TAR", tblDataColorLabel);
			// Indexes 3 to 6 are plural. Index 6 jumps to data number 55 after indexes that use 6
			// to 8.
			AddSubData(3, 6, true, "AR", tblDataColorLabel);
			AddSubData(4, 7, true, "X", tblDataColorLabel);
			AddSubData(5, 8, true, "Y", tblDataColorLabel);
			AddSubData(6, 55, true, "ATH", tblDataColorLabel);
			tokenTable.Add("ColorLabeling", tblDataColorLabel);

			//dot search
			Dictionary<int, TokenDataInfo> tblDataDotPosition = new Dictionary<int, TokenDataInfo>();

			// This layout is identical to "Search", entry for entry.
			AddSubData(0, defDataNo, defIsPlural, defToken, tblDataDotPosition);
			AddSubData(1, 14, defIsPlural, "C", tblDataDotPosition);
			AddSubData(2, 5, true, "CR", tblDataDotPosition);
			AddSubData(3, 6, true, "X", tblDataDotPosition);
			AddSubData(4, 7, true, "Y", tblDataDotPosition);
			AddSubData(5, 8, true, "TH", tblDataDotPosition);
			tokenTable.Add("DotSearch", tblDataDotPosition);

			//edge pitch
			Dictionary<int, TokenDataInfo> tblDataPitch = new Dictionary<int, TokenDataInfo>();

			AddSubData(0, defDataNo, defIsPlural, defToken, tblDataPitch);
			AddSubData(1, 5, defIsPlural, "N", tblDataPitch);
			AddSubData(2, 6, defIsPlural, "P", tblDataPitch);
			AddSubData(3, 7, defIsPlural, "PH", tblDataPitch);
			AddSubData(4, 8, defIsPlural, "PL", tblDataPitch);
			AddSubData(5, 9, defIsPlural, "W", tblDataPitch);
			AddSubData(6, 10, defIsPlural, "WH", tblDataPitch);
			AddSubData(7, 11, defIsPlural, "WL", tblDataPitch);
			tokenTable.Add("EdgePitch", tblDataPitch);

			//edge position search
			Dictionary<int, TokenDataInfo> tblDataEdge = new Dictionary<int, TokenDataInfo>();

			AddSubData(0, defDataNo, defIsPlural, defToken, tblDataEdge);
			AddSubData(1, 5, defIsPlural, "X", tblDataEdge);
			AddSubData(2, 6, defIsPlural, "Y", tblDataEdge);
			AddSubData(3, 9, defIsPlural, "DF", tblDataEdge);
			tokenTable.Add("EdgePosition", tblDataEdge);

			//edge width
			Dictionary<int, TokenDataInfo> tblDataEdgeWidth = new Dictionary<int, TokenDataInfo>();

			AddSubData(0, defDataNo, defIsPlural, defToken, tblDataEdgeWidth);
			AddSubData(1, 5, defIsPlural, "W", tblDataEdgeWidth);
			tokenTable.Add("EdgeWidth", tblDataEdgeWidth);

			//OCR
			Dictionary<int,TokenDataInfo> tblDataOCR = new Dictionary<int, TokenDataInfo>();

			AddSubData(0, defDataNo, defIsPlural, defToken, tblDataOCR);
			AddSubData(1, 8, defIsPlural, "SIM", tblDataOCR);
			AddSubData(2, 9, defIsPlural, "STB", tblDataOCR);
			// For indexes 3 to 6, the data number is 1997 plus the index and the token suffix is
			// the index minus 2. For example, index 5 gives 2002 and "N3".
			AddSubData(3, 2000, defIsPlural, "N1", tblDataOCR);
			AddSubData(4, 2001, defIsPlural, "N2", tblDataOCR);
			AddSubData(5, 2002, defIsPlural, "N3", tblDataOCR);
			AddSubData(6, 2003, defIsPlural, "N4", tblDataOCR);
			// Only the last two OCR entries, with data numbers 3000 and 3500, are plural.
			AddSubData(7, 3000, true, "SM", tblDataOCR);
			AddSubData(8, 3500, true, "SB", tblDataOCR);
			tokenTable.Add("OCR", tblDataOCR);

			//sensitive search
			Dictionary<int, TokenDataInfo> tblDataColorPattern = new Dictionary<int, TokenDataInfo>();

			AddSubData(0, defDataNo, defIsPlural, defToken, tblDataColorPattern);
			AddSubData(1, 5, defIsPlural, "CR", tblDataColorPattern);
			AddSubData(2, 6, defIsPlural, "DV", tblDataColorPattern);
			AddSubData(3, 7, defIsPlural, "X", tblDataColorPattern);
			AddSubData(4, 8, defIsPlural, "Y", tblDataColorPattern);
			AddSubData(5, 9, defIsPlural, "TH", tblDataColorPattern);
			AddSubData(6, 15, defIsPlural, "CT", tblDataColorPattern);
			AddSubData(7, 16, defIsPlural, "AN", tblDataColorPattern);
			AddSubData(8, 17, defIsPlural, "ANX", tblDataColorPattern);
			AddSubData(9, 18, defIsPlural, "ANY", tblDataColorPattern);
			AddSubData(10, 19, defIsPlural, "DX", tblDataColorPattern);
			AddSubData(11, 20, defIsPlural, "DY", tblDataColorPattern);
			// Of this table's fourteen entries, only the last two are plural. Their data numbers,
			// 1000 and 1100, sit far above the 5 to 20 range used by indexes 1 to 11.
			AddSubData(12, 1000, true, "CRN", tblDataColorPattern);
			AddSubData(13, 1100, true, "DVN", tblDataColorPattern);
			tokenTable.Add("SensitiveSearch", tblDataColorPattern);

			//shape3 search
			Dictionary<int, TokenDataInfo> tblDataShape3 = new Dictionary<int, TokenDataInfo>();

			// This layout matches "Search" and "DotSearch", only under a different identifier.
			AddSubData(0, defDataNo, defIsPlural, defToken, tblDataShape3);
			AddSubData(1, 14, defIsPlural, "C", tblDataShape3);
			AddSubData(2, 5, true, "CR", tblDataShape3);
			AddSubData(3, 6, true, "X", tblDataShape3);
			AddSubData(4, 7, true, "Y", tblDataShape3);
			AddSubData(5, 8, true, "TH", tblDataShape3);
			tokenTable.Add("ShapeSearch3", tblDataShape3);

			//defect search
			Dictionary<int, TokenDataInfo> tblDataDefect = new Dictionary<int, TokenDataInfo>();

			AddSubData(0, defDataNo, defIsPlural, defToken, tblDataDefect);
			AddSubData(1, 5, defIsPlural, "F", tblDataDefect);
			AddSubData(2, 12, defIsPlural, "MAC", tblDataDefect);
			AddSubData(3, 13, defIsPlural, "MIC", tblDataDefect);
			AddSubData(4, 14, defIsPlural, "X", tblDataDefect);
			AddSubData(5, 15, defIsPlural, "Y", tblDataDefect);
			tokenTable.Add("Defect", tblDataDefect);

			//2Edge MidPosition Scroll
			Dictionary<int, TokenDataInfo> tblData2EdgeMidPosScrl = new Dictionary<int, TokenDataInfo>();

			AddSubData(0, defDataNo, defIsPlural, defToken, tblData2EdgeMidPosScrl);
			AddSubData(1, 5, defIsPlural, "DX", tblData2EdgeMidPosScrl);
			AddSubData(2, 6, defIsPlural, "DY", tblData2EdgeMidPosScrl);
			// MX and MY come at indexes 3 and 4 but use data numbers 11 and 12. The point entries
			// that follow use 7 to 10.
			AddSubData(3, 11, defIsPlural, "MX", tblData2EdgeMidPosScrl);
			AddSubData(4, 12, defIsPlural, "MY", tblData2EdgeMidPosScrl);
			AddSubData(5, 7, defIsPlural, "X0", tblData2EdgeMidPosScrl);
			AddSubData(6, 8, defIsPlural, "Y0", tblData2EdgeMidPosScrl);
			AddSubData(7, 9, defIsPlural, "X1", tblData2EdgeMidPosScrl);
			AddSubData(8, 10, defIsPlural, "Y1", tblData2EdgeMidPosScrl);
			tokenTable.Add("2EdgeMidPosScrl", tblData2EdgeMidPosScrl);

			//2Edge Position Scroll
			Dictionary<int, TokenDataInfo> tblData2EdgePosScrl = new Dictionary<int, TokenDataInfo>();

			AddSubData(0, defDataNo, defIsPlural, defToken, tblData2EdgePosScrl);
			AddSubData(1, 5, defIsPlural, "DX", tblData2EdgePosScrl);
			AddSubData(2, 6, defIsPlural, "DY", tblData2EdgePosScrl);
			AddSubData(3, 7, defIsPlural, "X0", tblData2EdgePosScrl);
			AddSubData(4, 8, defIsPlural, "Y0", tblData2EdgePosScrl);
			AddSubData(5, 9, defIsPlural, "X1", tblData2EdgePosScrl);
			AddSubData(6, 10, defIsPlural, "Y1", tblData2EdgePosScrl);
			tokenTable.Add("2EdgePosScrl", tblData2EdgePosScrl);

			//edge position scroll
			Dictionary<int, TokenDataInfo> tblDataEdgePosScrl = new Dictionary<int, TokenDataInfo>();

			AddSubData(0, defDataNo, defIsPlural, defToken, tblDataEdgePosScrl);
			AddSubData(1, 5, defIsPlural, "DX", tblDataEdgePosScrl);
			AddSubData(2, 6, defIsPlural, "DY", tblDataEdgePosScrl);
			AddSubData(3, 7, defIsPlural, "X", tblDataEdgePosScrl);
			AddSubData(4, 8, defIsPlural, "Y", tblDataEdgePosScrl);
			tokenTable.Add("EdgePosScrl", tblDataEdgePosScrl);

			//edge rotation position scroll
			Dictionary<int, TokenDataInfo> tblDataEdgeRotPosScrl = new Dictionary<int, TokenDataInfo>();

			AddSubData(0, defDataNo, defIsPlural, defToken, tblDataEdgeRotPosScrl);
			AddSubData(1, 5, defIsPlural, "DT", tblDataEdgeRotPosScrl);
			// TH is at index 2 with data number 10, while the points after it use 6 to 9.
			AddSubData(2, 10, defIsPlural, "TH", tblDataEdgeRotPosScrl);
			AddSubData(3, 6, defIsPlural, "X0", tblDataEdgeRotPosScrl);
			AddSubData(4, 7, defIsPlural, "Y0", tblDataEdgeRotPosScrl);
			AddSubData(5, 8, defIsPlural, "X1", tblDataEdgeRotPosScrl);
			AddSubData(6, 9, defIsPlural, "Y1", tblDataEdgeRotPosScrl);
			tokenTable.Add("EdgeRotPosScrl", tblDataEdgeRotPosScrl);

			//model scroll
			Dictionary<int, TokenDataInfo> tblDataModelScrl = new Dictionary<int, TokenDataInfo>();

			AddSubData(0, defDataNo, defIsPlural, defToken, tblDataModelScrl);
			AddSubData(1, 5, defIsPlural, "DX", tblDataModelScrl);
			AddSubData(2, 6, defIsPlural, "DY", tblDataModelScrl);
			AddSubData(3, 14, defIsPlural, "CR", tblDataModelScrl);
			AddSubData(4, 8, defIsPlural, "X", tblDataModelScrl);
			AddSubData(5, 9, defIsPlural, "Y", tblDataModelScrl);
			tokenTable.Add("ModelScroll", tblDataModelScrl);

			//shape model scroll
			Dictionary<int, TokenDataInfo> tblDataShapeModelScrl = new Dictionary<int, TokenDataInfo>();

			AddSubData(0, defDataNo, defIsPlural, defToken, tblDataShapeModelScrl);
			AddSubData(1, 5, defIsPlural, "DX", tblDataShapeModelScrl);
			AddSubData(2, 6, defIsPlural, "DY", tblDataShapeModelScrl);
			AddSubData(3, 7, defIsPlural, "DT", tblDataShapeModelScrl);
			AddSubData(4, 14, defIsPlural, "CR", tblDataShapeModelScrl);
			AddSubData(5, 8, defIsPlural, "X", tblDataShapeModelScrl);
			AddSubData(6, 9, defIsPlural, "Y", tblDataShapeModelScrl);
			AddSubData(7, 10, defIsPlural, "TH", tblDataShapeModelScrl);
			tokenTable.Add("ShapeMdlScroll", tblDataShapeModelScrl);

			//shape3 model scroll
			Dictionary<int, TokenDataInfo> tblDataShape3ModelScrl = new Dictionary<int, TokenDataInfo>();

			// This layout matches "ShapeMdlScroll" entry for entry.
			AddSubData(0, defDataNo, defIsPlural, defToken, tblDataShape3ModelScrl);
			AddSubData(1, 5, defIsPlural, "DX", tblDataShape3ModelScrl);
			AddSubData(2, 6, defIsPlural, "DY", tblDataShape3ModelScrl);
			AddSubData(3, 7, defIsPlural, "DT", tblDataShape3ModelScrl);
			AddSubData(4, 14, defIsPlural, "CR", tblDataShape3ModelScrl);
			AddSubData(5, 8, defIsPlural, "X", tblDataShape3ModelScrl);
			AddSubData(6, 9, defIsPlural, "Y", tblDataShape3ModelScrl);
			AddSubData(7, 10, defIsPlural, "TH", tblDataShape3ModelScrl);
			tokenTable.Add("Sh3MdlScroll", tblDataShape3ModelScrl);

			//calculation
			Dictionary<int, TokenDataInfo> calcDataMath = new Dictionary<int, TokenDataInfo>();
			AddSubData(0, defDataNo, defIsPlural, defToken, calcDataMath);
			// Entries alternate J and D from index 1 to 64. For k from 0 to 31, index 2k+1 maps to
			// data number 5+k with token "J" plus k in two digits, and index 2k+2 maps to 55+k
			// with token "D" plus k. For example, index 7 gives 8 and "J03", and index 8 gives 58
			// and "D03".
			AddSubData(1, 5, defIsPlural, "J00", calcDataMath);
			AddSubData(2, 55, defIsPlural, "D00", calcDataMath);
			AddSubData(3, 6, defIsPlural, "J01", calcDataMath);
			AddSubData(4, 56, defIsPlural, "D01", calcDataMath);
			AddSubData(5, 7, defIsPlural, "J02", calcDataMath);
			AddSubData(6, 57, defIsPlural, "D02", calcDataMath);
			AddSubData(7, 8, defIsPlural, "J03", calcDataMath);
			AddSubData(8, 58, defIsPlural, "D03", calcDataMath);
			AddSubData(9, 9, defIsPlural, "J04", calcDataMath);
			AddSubData(10, 59, defIsPlural, "D04", calcDataMath);
			AddSubData(11, 10, defIsPlural, "J05", calcDataMath);
			AddSubData(12, 60, defIsPlural, "D05", calcDataMath);
			AddSubData(13, 11, defIsPlural, "J06", calcDataMath);
			AddSubData(14, 61, defIsPlural, "D06", calcDataMath);
			AddSubData(15, 12, defIsPlural, "J07", calcDataMath);
			AddSubData(16, 62, defIsPlural, "D07", calcDataMath);
			AddSubData(17, 13, defIsPlural, "J08", calcDataMath);
			AddSubData(18, 63, defIsPlural, "D08", calcDataMath);
			AddSubData(19, 14, defIsPlural, "J09", calcDataMath);
			AddSubData(20, 64, defIsPlural, "D09", calcDataMath);
			AddSubData(21, 15, defIsPlural, "J10", calcDataMath);
			AddSubData(22, 65, defIsPlural, "D10", calcDataMath);
			AddSubData(23, 16, defIsPlural, "J11", calcDataMath);
			AddSubData(24, 66, defIsPlural, "D11", calcDataMath);
			AddSubData(25, 17, defIsPlural, "J12", calcDataMath);
			AddSubData(26, 67, defIsPlural, "D12", calcDataMath);
			AddSubData(27, 18, defIsPlural, "J13", calcDataMath);
			AddSubData(28, 68, defIsPlural, "D13", calcDataMath);
			AddSubData(29, 19, defIsPlural, "J14", calcDataMath);
			AddSubData(30, 69, defIsPlural, "D14", calcDataMath);
			AddSubData(31, 20, defIsPlural, "J15", calcDataMath);
			AddSubData(32, 70, defIsPlural, "D15", calcDataMath);
			AddSubData(33, 21, defIsPlural, "J16", calcDataMath);
			AddSubData(34, 71, defIsPlural, "D16", calcDataMath);
			AddSubData(35, 22, defIsPlural, "J17", calcDataMath);
			AddSubData(36, 72, defIsPlural, "D17", calcDataMath);
			AddSubData(37, 23, defIsPlural, "J18", calcDataMath);
			AddSubData(38, 73, defIsPlural, "D18", calcDataMath);
			AddSubData(39, 24, defIsPlural, "J19", calcDataMath);
			AddSubData(40, 74, defIsPlural, "D19", calcDataMath);
			AddSubData(41, 25, defIsPlural, "J20", calcDataMath);
			AddSubData(42, 75, defIsPlural, "D20", calcDataMath);
			AddSubData(43, 26, defIsPlural, "J21", calcDataMath);
			AddSubData(44, 76, defIsPlural, "D21", calcDataMath);
			AddSubData(45, 27, defIsPlural, "J22", calcDataMath);
			AddSubData(46, 77, defIsPlural, "D22", calcDataMath);
			AddSubData(47, 28, defIsPlural, "J23", calcDataMath);
			AddSubData(48, 78, defIsPlural, "D23", calcDataMath);
			AddSubData(49, 29, defIsPlural, "J24", calcDataMath);
			AddSubData(50, 79, defIsPlural, "D24", calcDataMath);
			AddSubData(51, 30, defIsPlural, "J25", calcDataMath);
			AddSubData(52, 80, defIsPlural, "D25", calcDataMath);
			AddSubData(53, 31, defIsPlural, "J26", calcDataMath);
			AddSubData(54, 81, defIsPlural, "D26", calcDataMath);
			AddSubData(55, 32, defIsPlural, "J27", calcDataMath);
			AddSubData(56, 82, defIsPlural, "D27", calcDataMath);
			AddSubData(57, 33, defIsPlural, "J28", calcDataMath);
			AddSubData(58, 83, defIsPlural, "D28", calcDataMath);
			AddSubData(59, 34, defIsPlural, "J29", calcDataMath);
			AddSubData(60, 84, defIsPlural, "D29", calcDataMath);
			AddSubData(61, 35, defIsPlural, "J30", calcDataMath);
			AddSubData(62, 85, defIsPlural, "D30", calcDataMath);
			AddSubData(63, 36, defIsPlural, "J31", calcDataMath);
			AddSubData(64, 86, defIsPlural, "D31", calcDataMath);
			// This is the final registration; after it the table holds 23 item identifiers.
			tokenTable.Add("Calculation", calcDataMath);
		}
		#endregion

		#region private members
		/// <summary>
		/// Guards only the first-use build in DataTokenLookUp. Lookups themselves run after the
		/// lock is released.
		/// </summary>
		private static readonly object lockInit = new object();

		/// <summary>
		/// A value type, so TryGetValue hands DataTokenLookUp a copy. Changes to that copy never
		/// reach the table.
		/// </summary>
		private struct TokenDataInfo
		{
			public int DataNo;
			public bool IsPlural;
			public String Token;
		}

		/// <summary>
		/// Outer key is the item identifier, inner key is the logical index. It stays null until
		/// the first DataTokenLookUp call builds it.
		/// </summary>
		private static Dictionary<string, Dictionary<int, TokenDataInfo>> tokenTable;
		#endregion
	}
}
