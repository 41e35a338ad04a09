namespace Omron.FQDotNet {
    using FQ_ControlResources.Properties;
    using global::Omron.FQDotNet;
    using System.Collections.Generic;

    /// <summary>
    /// Static text table for inspection results, keyed by item name, then a table index (0 or 1),
    /// then a flag, then an integer result index. The flag splits each item's texts into two maps.
    /// The false map is always searched first, and the true map is what GraphLookUp returns as
    /// graph captions.
    /// </summary>
    internal abstract class SensorStringTable
    {
        /// <summary>
        /// Built lazily on first lookup and rebuilt whenever ImageFormat changes. Every read and
        /// rebuild of it happens under lockInit.
        /// </summary>
        private static Dictionary<string, Dictionary<int, Dictionary<bool, Dictionary<int, string>>>> StringTable = null;
        private static readonly object lockInit = new object();
        /// <summary>
        /// Starts at 2, so a table built before ImageFormat is ever set uses the format-2 branches
        /// for ColorData and Defect.
        /// </summary>
        private static int imageFormat = 2;

        protected SensorStringTable()
        {
        }

        /// <summary>
        /// Write-only. It exists to pick which ColorData and Defect texts the table holds.
        /// </summary>
        public static int ImageFormat
        {
            set
            {
                object lockInit;
                // Rebuilds only on a real change, so setting the same value again keeps the
                // current table.
                if (value != imageFormat)
                {
                    imageFormat = value;
                    lockInit = SensorStringTable.lockInit;
                    lock (lockInit)
                    {
                        // Replaces the whole table under the lock, so a concurrent LookUp sees
                        // either the old table or the finished new one, never a half-filled one.
                        SensorStringTable.InitTable();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the full table from scratch. The order matters only through Dictionary.Add, which
        /// throws on a duplicate key. Within one flag of one item, each result index may appear
        /// once, and each item and table index pair may be registered once.
        /// </summary>
        private static void InitTable()
        {
            // Assigned before filling. Callers hold lockInit, so no reader sees the empty table.
            StringTable = new Dictionary<string, Dictionary<int, Dictionary<bool, Dictionary<int, string>>>>();
            Dictionary<bool, Dictionary<int, string>> data = new Dictionary<bool, Dictionary<int, string>>();
            // Common gets only false-flag entries and only table index 0. LookUp("Common", 1, n)
            // is therefore always null, and GraphLookUp("Common") returns null.
            AddSubData(false, 0, FQ_ControlResources.Properties.Resources.Common_Judge, data);
            AddSubData(false, 1, FQ_ControlResources.Properties.Resources.Common_NoMeasure, data);
            // The negative indices from -10 down to -20 are kept apart from the -1 title index
            // that every other item uses.
            AddSubData(false, -10, FQ_ControlResources.Properties.Resources.Common_JudgeImageError, data);
            AddSubData(false, -11, FQ_ControlResources.Properties.Resources.Common_JudgeModelError, data);
            AddSubData(false, -12, FQ_ControlResources.Properties.Resources.Common_JudgeMemoryError, data);
            AddSubData(false, -13, FQ_ControlResources.Properties.Resources.Common_JudgeTeachError, data);
            AddSubData(false, -14, FQ_ControlResources.Properties.Resources.Common_JudgeFigureError, data);
            AddSubData(false, -15, FQ_ControlResources.Properties.Resources.Common_JudgeScrollError, data);
            AddSubData(false, -20, FQ_ControlResources.Properties.Resources.Common_JudgeOtherError, data);
            AddSubTable("Common", 0, data);
            Dictionary<bool, Dictionary<int, string>> dictionary2 = new Dictionary<bool, Dictionary<int, string>>();
            // Index -1 holds the item title in the false map. Index 0 in the true map holds the
            // shared judge text.
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.CameraImage_Title, dictionary2);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary2);
            AddSubTable("CameraImage", 0, dictionary2);
            // Both table indices point to the same map instance, so an entry added here is visible
            // under 0 and 1 alike.
            AddSubTable("CameraImage", 1, dictionary2);
            Dictionary<bool, Dictionary<int, string>> dictionary3 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.Search_Title, dictionary3);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary3);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.Search_Correlation, dictionary3);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.Search_SearchX, dictionary3);
            AddSubData(true, 7, FQ_ControlResources.Properties.Resources.Search_SearchY, dictionary3);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources.Search_SearchAngle, dictionary3);
            AddSubData(true, 14, FQ_ControlResources.Properties.Resources.Search_Count, dictionary3);
            AddSubTable("Search", 0, dictionary3);
            AddSubTable("Search", 1, dictionary3);
            Dictionary<bool, Dictionary<int, string>> dictionary4 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources._2dcr_Title, dictionary4);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary4);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources._2dcr_DetectCharNum, dictionary4);
            // This entry is false-flag only. It is found by LookUp but left out of the graph
            // captions.
            AddSubData(false, 7, FQ_ControlResources.Properties.Resources._2dcr_DetectStr, dictionary4);
            AddSubData(true, 50, FQ_ControlResources.Properties.Resources._2dcr_overallQualityISO, dictionary4);
            AddSubTable("2dcr", 0, dictionary4);
            AddSubTable("2dcr", 1, dictionary4);
            Dictionary<bool, Dictionary<int, string>> dictionary5 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources._2dcrV400_Title, dictionary5);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary5);
            AddSubData(true, 9, FQ_ControlResources.Properties.Resources._2dcrV400_contrast, dictionary5);
            AddSubData(true, 10, FQ_ControlResources.Properties.Resources._2dcrV400_focus, dictionary5);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources._2dcrV400_readRatio, dictionary5);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources._2dcrV400_DetectCharNum, dictionary5);
            AddSubData(false, 6, FQ_ControlResources.Properties.Resources._2dcrV400_DetectStr, dictionary5);
            // 0x12 is 18. The hex and decimal literals in this method are plain result indices and
            // sort no differently.
            AddSubData(true, 0x12, FQ_ControlResources.Properties.Resources._2dcrV400_PixelPerModule, dictionary5);
            AddSubData(true, 50, FQ_ControlResources.Properties.Resources._2dcrV400_overallQualityAIM, dictionary5);
            AddSubTable("2dcrV400", 0, dictionary5);
            AddSubTable("2dcrV400", 1, dictionary5);
            Dictionary<bool, Dictionary<int, string>> dictionary6 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.Bcr_Title, dictionary6);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary6);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.Bcr_DetectCharNum, dictionary6);
            AddSubData(false, 7, FQ_ControlResources.Properties.Resources.Bcr_DetectStr, dictionary6);
            AddSubTable("Bcr", 0, dictionary6);
            AddSubTable("Bcr", 1, dictionary6);
            Dictionary<bool, Dictionary<int, string>> dictionary7 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.ColorArea_Title, dictionary7);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary7);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.ColorArea_Area, dictionary7);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.ColorArea_GravityX, dictionary7);
            AddSubData(true, 7, FQ_ControlResources.Properties.Resources.ColorArea_GravityY, dictionary7);
            AddSubTable("ColorArea", 0, dictionary7);
            AddSubTable("ColorArea", 1, dictionary7);
            Dictionary<bool, Dictionary<int, string>> dictionary8 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.ColorData_Title, dictionary8);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary8);
            // Format 2 adds indices 5 to 9, with the R, G and B averages. Any other format adds
            // only indices 8 and 9, with the density texts. Lookups for 5, 6 or 7 then return
            // null.
            if (imageFormat == 2)
            {
                AddSubData(true, 8, FQ_ControlResources.Properties.Resources.ColorData_ColorDiff, dictionary8);
                AddSubData(true, 9, FQ_ControlResources.Properties.Resources.ColorData_ColorDeviation, dictionary8);
                AddSubData(true, 5, FQ_ControlResources.Properties.Resources.ColorData_ＲAverage, dictionary8);
                AddSubData(true, 6, FQ_ControlResources.Properties.Resources.ColorData_ＧAverage, dictionary8);
                AddSubData(true, 7, FQ_ControlResources.Properties.Resources.ColorData_ＢAverage, dictionary8);
            }
            else
            {
                AddSubData(true, 8, FQ_ControlResources.Properties.Resources.ColorData_DensityAve, dictionary8);
                AddSubData(true, 9, FQ_ControlResources.Properties.Resources.ColorData_DensityDeviation, dictionary8);
            }
            AddSubTable("ColorData", 0, dictionary8);
            AddSubTable("ColorData", 1, dictionary8);
            Dictionary<bool, Dictionary<int, string>> dictionary9 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.ColorLabeling_Title, dictionary9);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary9);
            // The same resource strings appear twice for this item. Indices 5 to 8 and 15 sit in
            // the false map, and indices 50 to 55 (0x32 to 0x37) sit in the true map, so the graph
            // captions use the 50-range indices.
            AddSubData(false, 5, FQ_ControlResources.Properties.Resources.ColorLabeling_LabelCount, dictionary9);
            AddSubData(false, 6, FQ_ControlResources.Properties.Resources.ColorLabeling_Area, dictionary9);
            AddSubData(false, 15, FQ_ControlResources.Properties.Resources.ColorLabeling_TotalArea, dictionary9);
            AddSubData(false, 7, FQ_ControlResources.Properties.Resources.ColorLabeling_GravityX, dictionary9);
            AddSubData(false, 8, FQ_ControlResources.Properties.Resources.ColorLabeling_GravityY, dictionary9);
            AddSubData(true, 50, FQ_ControlResources.Properties.Resources.ColorLabeling_LabelCount, dictionary9);
            AddSubData(true, 0x33, FQ_ControlResources.Properties.Resources.ColorLabeling_TotalArea, dictionary9);
            AddSubData(true, 0x34, FQ_ControlResources.Properties.Resources.ColorLabeling_Area, dictionary9);
            AddSubData(true, 0x35, FQ_ControlResources.Properties.Resources.ColorLabeling_GravityX, dictionary9);
            AddSubData(true, 0x36, FQ_ControlResources.Properties.Resources.ColorLabeling_GravityY, dictionary9);
            AddSubData(true, 0x37, FQ_ControlResources.Properties.Resources.ColorLabeling_EllipticAxisPhi, dictionary9);
            AddSubTable("ColorLabeling", 0, dictionary9);
            AddSubTable("ColorLabeling", 1, dictionary9);
            Dictionary<bool, Dictionary<int, string>> dictionary10 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.DotSearch_Title, dictionary10);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary10);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.DotSearch_Correlation, dictionary10);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.DotSearch_SearchX, dictionary10);
            AddSubData(true, 7, FQ_ControlResources.Properties.Resources.DotSearch_SearchY, dictionary10);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources.DotSearch_SearchAngle, dictionary10);
            AddSubData(true, 14, FQ_ControlResources.Properties.Resources.DotSearch_Count, dictionary10);
            AddSubTable("DotSearch", 0, dictionary10);
            AddSubTable("DotSearch", 1, dictionary10);
            Dictionary<bool, Dictionary<int, string>> dictionary11 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.EdgePitch_Title, dictionary11);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary11);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.EdgePitch_Edgepitch, dictionary11);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.EdgePitch_Avepitch, dictionary11);
            AddSubData(true, 7, FQ_ControlResources.Properties.Resources.EdgePitch_MaxPitch, dictionary11);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources.EdgePitch_MinPitch, dictionary11);
            AddSubData(true, 9, FQ_ControlResources.Properties.Resources.EdgePitch_AveWidth, dictionary11);
            AddSubData(true, 10, FQ_ControlResources.Properties.Resources.EdgePitch_MaxWidth, dictionary11);
            AddSubData(true, 11, FQ_ControlResources.Properties.Resources.EdgePitch_MinWidth, dictionary11);
            AddSubTable("EdgePitch", 0, dictionary11);
            AddSubTable("EdgePitch", 1, dictionary11);
            Dictionary<bool, Dictionary<int, string>> dictionary12 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.EdgePosition_Title, dictionary12);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary12);
            AddSubData(true, 9, FQ_ControlResources.Properties.Resources.EdgePosition_Difference, dictionary12);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.EdgePosition_EdgePositionX, dictionary12);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.EdgePosition_EdgePositionY, dictionary12);
            AddSubTable("EdgePosition", 0, dictionary12);
            AddSubTable("EdgePosition", 1, dictionary12);
            Dictionary<bool, Dictionary<int, string>> dictionary13 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.EdgeWidth_Title, dictionary13);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary13);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.EdgeWidth_EdgeWidth, dictionary13);
            AddSubTable("EdgeWidth", 0, dictionary13);
            AddSubTable("EdgeWidth", 1, dictionary13);
            Dictionary<bool, Dictionary<int, string>> dictionary14 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.OCR_Title, dictionary14);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary14);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources.OCR_Similarity, dictionary14);
            AddSubData(true, 9, FQ_ControlResources.Properties.Resources.OCR_Stability, dictionary14);
            // 0x7d0 to 0x7d3 are 2000 to 2003.
            AddSubData(true, 0x7d0, FQ_ControlResources.Properties.Resources.OCR_string1, dictionary14);
            AddSubData(true, 0x7d1, FQ_ControlResources.Properties.Resources.OCR_string2, dictionary14);
            AddSubData(true, 0x7d2, FQ_ControlResources.Properties.Resources.OCR_string3, dictionary14);
            AddSubData(true, 0x7d3, FQ_ControlResources.Properties.Resources.OCR_string4, dictionary14);
            AddSubTable("OCR", 0, dictionary14);
            AddSubTable("OCR", 1, dictionary14);
            Dictionary<bool, Dictionary<int, string>> dictionary15 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.SensitiveSearch_Title, dictionary15);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary15);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.SensitiveSearch_Correlation, dictionary15);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.SensitiveSearch_DensityDeviation, dictionary15);
            AddSubData(true, 7, FQ_ControlResources.Properties.Resources.SensitiveSearch_SearchX, dictionary15);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources.SensitiveSearch_SearchY, dictionary15);
            AddSubData(true, 9, FQ_ControlResources.Properties.Resources.SensitiveSearch_SearchAngle, dictionary15);
            AddSubData(true, 15, FQ_ControlResources.Properties.Resources.SensitiveSearch_Count, dictionary15);
            AddSubData(true, 0x10, FQ_ControlResources.Properties.Resources.SensitiveSearch_AreaNum, dictionary15);
            AddSubData(true, 0x11, FQ_ControlResources.Properties.Resources.SensitiveSearch_AreaNumX, dictionary15);
            AddSubData(true, 0x12, FQ_ControlResources.Properties.Resources.SensitiveSearch_AreaNumY, dictionary15);
            AddSubData(true, 0x13, FQ_ControlResources.Properties.Resources.SensitiveSearch_PositionX, dictionary15);
            AddSubData(true, 20, FQ_ControlResources.Properties.Resources.SensitiveSearch_PositionY, dictionary15);
            // 0x3e8 is 1000 and 0x44c is 1100.
            AddSubData(true, 0x3e8, FQ_ControlResources.Properties.Resources.SensitiveSearch_CorrelationN, dictionary15);
            AddSubData(true, 0x44c, FQ_ControlResources.Properties.Resources.SensitiveSearch_DeviationN, dictionary15);
            AddSubTable("SensitiveSearch", 0, dictionary15);
            AddSubTable("SensitiveSearch", 1, dictionary15);
            Dictionary<bool, Dictionary<int, string>> dictionary16 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.ShapeSearch3_Title, dictionary16);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary16);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.ShapeSearch3_Correlation, dictionary16);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.ShapeSearch3_SearchX, dictionary16);
            AddSubData(true, 7, FQ_ControlResources.Properties.Resources.ShapeSearch3_SearchY, dictionary16);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources.ShapeSearch3_SearchAngle, dictionary16);
            AddSubData(true, 14, FQ_ControlResources.Properties.Resources.ShapeSearch3_Count, dictionary16);
            AddSubTable("ShapeSearch3", 0, dictionary16);
            AddSubTable("ShapeSearch3", 1, dictionary16);
            Dictionary<bool, Dictionary<int, string>> dictionary17 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.Defect_Title, dictionary17);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary17);
            // Both branches share indices 5, 14 and 15. Only non-2 formats add 12 and 13.
            if (imageFormat == 2)
            {
                AddSubData(true, 5, FQ_ControlResources.Properties.Resources.Defect_defect, dictionary17);
                AddSubData(true, 14, FQ_ControlResources.Properties.Resources.Defect_defectPosX, dictionary17);
                AddSubData(true, 15, FQ_ControlResources.Properties.Resources.Defect_defectPosY, dictionary17);
            }
            else
            {
                AddSubData(true, 5, FQ_ControlResources.Properties.Resources.Defect_defect, dictionary17);
                AddSubData(true, 12, FQ_ControlResources.Properties.Resources.Defect_maxDefference, dictionary17);
                AddSubData(true, 13, FQ_ControlResources.Properties.Resources.Defect_minDefference, dictionary17);
                AddSubData(true, 14, FQ_ControlResources.Properties.Resources.Defect_defectPosX, dictionary17);
                AddSubData(true, 15, FQ_ControlResources.Properties.Resources.Defect_defectPosY, dictionary17);
            }
            AddSubTable("Defect", 0, dictionary17);
            AddSubTable("Defect", 1, dictionary17);
            Dictionary<bool, Dictionary<int, string>> dictionary18 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.FltColorGray_Title, dictionary18);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary18);
            AddSubTable("FltColorGray", 0, dictionary18);
            AddSubTable("FltColorGray", 1, dictionary18);
            Dictionary<bool, Dictionary<int, string>> dictionary19 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.FltSmoothWeak_Title, dictionary19);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary19);
            AddSubTable("FltSmoothWeak", 0, dictionary19);
            AddSubTable("FltSmoothWeak", 1, dictionary19);
            Dictionary<bool, Dictionary<int, string>> dictionary20 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.FltSmoothStrong_Title, dictionary20);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary20);
            AddSubTable("FltSmoothStrong", 0, dictionary20);
            AddSubTable("FltSmoothStrong", 1, dictionary20);
            Dictionary<bool, Dictionary<int, string>> dictionary21 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.FltDilate_Title, dictionary21);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary21);
            AddSubTable("FltDilate", 0, dictionary21);
            AddSubTable("FltDilate", 1, dictionary21);
            Dictionary<bool, Dictionary<int, string>> dictionary22 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.FltErosion_Title, dictionary22);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary22);
            AddSubTable("FltErosion", 0, dictionary22);
            AddSubTable("FltErosion", 1, dictionary22);
            Dictionary<bool, Dictionary<int, string>> dictionary23 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.FltMedian_Title, dictionary23);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary23);
            AddSubTable("FltMedian", 0, dictionary23);
            AddSubTable("FltMedian", 1, dictionary23);
            Dictionary<bool, Dictionary<int, string>> dictionary24 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.FltExtEdge_Title, dictionary24);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary24);
            AddSubTable("FltExtEdge", 0, dictionary24);
            AddSubTable("FltExtEdge", 1, dictionary24);
            Dictionary<bool, Dictionary<int, string>> dictionary25 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.FltExtHorEdge_Title, dictionary25);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary25);
            AddSubTable("FltExtHorEdge", 0, dictionary25);
            AddSubTable("FltExtHorEdge", 1, dictionary25);
            Dictionary<bool, Dictionary<int, string>> dictionary26 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.FltExtVerEdge_Title, dictionary26);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary26);
            AddSubTable("FltExtVerEdge", 0, dictionary26);
            AddSubTable("FltExtVerEdge", 1, dictionary26);
            Dictionary<bool, Dictionary<int, string>> dictionary27 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.FltEmpEdge_Title, dictionary27);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary27);
            AddSubTable("FltEmpEdge", 0, dictionary27);
            AddSubTable("FltEmpEdge", 1, dictionary27);
            Dictionary<bool, Dictionary<int, string>> dictionary28 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.FltHighContrast_Title, dictionary28);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary28);
            AddSubTable("FltHighContrast", 0, dictionary28);
            AddSubTable("FltHighContrast", 1, dictionary28);
            Dictionary<bool, Dictionary<int, string>> dictionary29 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources._2EdgeMidPosScrl_Title, dictionary29);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary29);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources._2EdgeMidPosScrl_MoveX, dictionary29);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources._2EdgeMidPosScrl_MoveY, dictionary29);
            AddSubData(true, 11, FQ_ControlResources.Properties.Resources._2EdgeMidPosScrl_PositionMidX, dictionary29);
            AddSubData(true, 12, FQ_ControlResources.Properties.Resources._2EdgeMidPosScrl_PositionMidY, dictionary29);
            AddSubData(true, 7, FQ_ControlResources.Properties.Resources._2EdgeMidPosScrl_EdgePositionX0, dictionary29);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources._2EdgeMidPosScrl_EdgePositionY0, dictionary29);
            AddSubData(true, 9, FQ_ControlResources.Properties.Resources._2EdgeMidPosScrl_EdgePositionX1, dictionary29);
            AddSubData(true, 10, FQ_ControlResources.Properties.Resources._2EdgeMidPosScrl_EdgePositionY1, dictionary29);
            AddSubTable("2EdgeMidPosScrl", 0, dictionary29);
            AddSubTable("2EdgeMidPosScrl", 1, dictionary29);
            Dictionary<bool, Dictionary<int, string>> dictionary30 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources._2EdgePosScrl_Title, dictionary30);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary30);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources._2EdgePosScrl_MoveX, dictionary30);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources._2EdgePosScrl_MoveY, dictionary30);
            AddSubData(true, 7, FQ_ControlResources.Properties.Resources._2EdgePosScrl_EdgePositionX0, dictionary30);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources._2EdgePosScrl_EdgePositionY0, dictionary30);
            AddSubData(true, 9, FQ_ControlResources.Properties.Resources._2EdgePosScrl_EdgePositionX1, dictionary30);
            AddSubData(true, 10, FQ_ControlResources.Properties.Resources._2EdgePosScrl_EdgePositionY1, dictionary30);
            AddSubTable("2EdgePosScrl", 0, dictionary30);
            AddSubTable("2EdgePosScrl", 1, dictionary30);
            Dictionary<bool, Dictionary<int, string>> dictionary31 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.EdgePosScrl_Title, dictionary31);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary31);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.EdgePosScrl_MoveX, dictionary31);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.EdgePosScrl_MoveY, dictionary31);
            AddSubData(true, 7, FQ_ControlResources.Properties.Resources.EdgePosScrl_EdgePositionX, dictionary31);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources.EdgePosScrl_EdgePositionY, dictionary31);
            AddSubTable("EdgePosScrl", 0, dictionary31);
            AddSubTable("EdgePosScrl", 1, dictionary31);
            Dictionary<bool, Dictionary<int, string>> dictionary32 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.EdgeRotPosScrl_Title, dictionary32);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary32);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.EdgeRotPosScrl_MoveAngle, dictionary32);
            AddSubData(true, 10, FQ_ControlResources.Properties.Resources.EdgeRotPosScrl_EdgeAngle, dictionary32);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.EdgeRotPosScrl_EdgePositionX0, dictionary32);
            AddSubData(true, 7, FQ_ControlResources.Properties.Resources.EdgeRotPosScrl_EdgePositionY0, dictionary32);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources.EdgeRotPosScrl_EdgePositionX1, dictionary32);
            AddSubData(true, 9, FQ_ControlResources.Properties.Resources.EdgeRotPosScrl_EdgePositionY1, dictionary32);
            AddSubTable("EdgeRotPosScrl", 0, dictionary32);
            AddSubTable("EdgeRotPosScrl", 1, dictionary32);
            Dictionary<bool, Dictionary<int, string>> dictionary33 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.ModelScroll_Title, dictionary33);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary33);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.ModelScroll_MoveX, dictionary33);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.ModelScroll_MoveY, dictionary33);
            AddSubData(true, 14, FQ_ControlResources.Properties.Resources.ModelScroll_Correlation, dictionary33);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources.ModelScroll_SearchX, dictionary33);
            AddSubData(true, 9, FQ_ControlResources.Properties.Resources.ModelScroll_SearchY, dictionary33);
            AddSubTable("ModelScroll", 0, dictionary33);
            AddSubTable("ModelScroll", 1, dictionary33);
            Dictionary<bool, Dictionary<int, string>> dictionary34 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.ShapeMdlScroll_Title, dictionary34);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary34);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.ShapeMdlScroll_MoveX, dictionary34);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.ShapeMdlScroll_MoveY, dictionary34);
            AddSubData(true, 7, FQ_ControlResources.Properties.Resources.ShapeMdlScroll_MoveAngle, dictionary34);
            AddSubData(true, 14, FQ_ControlResources.Properties.Resources.ShapeMdlScroll_Correlation, dictionary34);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources.ShapeMdlScroll_SearchX, dictionary34);
            AddSubData(true, 9, FQ_ControlResources.Properties.Resources.ShapeMdlScroll_SearchY, dictionary34);
            AddSubData(true, 10, FQ_ControlResources.Properties.Resources.ShapeMdlScroll_SearchAngle, dictionary34);
            AddSubTable("ShapeMdlScroll", 0, dictionary34);
            AddSubTable("ShapeMdlScroll", 1, dictionary34);
            Dictionary<bool, Dictionary<int, string>> dictionary35 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.Sh3MdlScroll_Title, dictionary35);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary35);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.Sh3MdlScroll_MoveX, dictionary35);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.Sh3MdlScroll_MoveY, dictionary35);
            AddSubData(true, 7, FQ_ControlResources.Properties.Resources.Sh3MdlScroll_MoveAngle, dictionary35);
            AddSubData(true, 14, FQ_ControlResources.Properties.Resources.Sh3MdlScroll_Correlation, dictionary35);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources.Sh3MdlScroll_SearchX, dictionary35);
            AddSubData(true, 9, FQ_ControlResources.Properties.Resources.Sh3MdlScroll_SearchY, dictionary35);
            AddSubData(true, 10, FQ_ControlResources.Properties.Resources.Sh3MdlScroll_SearchAngle, dictionary35);
            AddSubTable("Sh3MdlScroll", 0, dictionary35);
            AddSubTable("Sh3MdlScroll", 1, dictionary35);
            Dictionary<bool, Dictionary<int, string>> dictionary36 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.CalcScroll_Title, dictionary36);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary36);
            AddSubTable("CalcScroll", 0, dictionary36);
            AddSubTable("CalcScroll", 1, dictionary36);
            Dictionary<bool, Dictionary<int, string>> dictionary37 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.LinearCorrect_Title, dictionary37);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary37);
            AddSubTable("LinearCorrect", 0, dictionary37);
            AddSubTable("LinearCorrect", 1, dictionary37);
            Dictionary<bool, Dictionary<int, string>> dictionary38 = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.Calculation_Title, dictionary38);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dictionary38);
            // 0x37 is 55.
            AddSubData(true, 0x37, FQ_ControlResources.Properties.Resources.Calculation_IndividualJudge, dictionary38);
            // Index 5 exists in both maps here. LookUp("Calculation", 0, 5) returns the
            // Expression0 text, because the false map wins. Calculation_Data is reachable only
            // through GraphLookUp.
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.Calculation_Data, dictionary38);
            // Expression0 through Expression31 map to the consecutive indices 5 through 36 (0x24).
            AddSubData(false, 5, FQ_ControlResources.Properties.Resources.Calculation_Expression0, dictionary38);
            AddSubData(false, 6, FQ_ControlResources.Properties.Resources.Calculation_Expression1, dictionary38);
            AddSubData(false, 7, FQ_ControlResources.Properties.Resources.Calculation_Expression2, dictionary38);
            AddSubData(false, 8, FQ_ControlResources.Properties.Resources.Calculation_Expression3, dictionary38);
            AddSubData(false, 9, FQ_ControlResources.Properties.Resources.Calculation_Expression4, dictionary38);
            AddSubData(false, 10, FQ_ControlResources.Properties.Resources.Calculation_Expression5, dictionary38);
            AddSubData(false, 11, FQ_ControlResources.Properties.Resources.Calculation_Expression6, dictionary38);
            AddSubData(false, 12, FQ_ControlResources.Properties.Resources.Calculation_Expression7, dictionary38);
            AddSubData(false, 13, FQ_ControlResources.Properties.Resources.Calculation_Expression8, dictionary38);
            AddSubData(false, 14, FQ_ControlResources.Properties.Resources.Calculation_Expression9, dictionary38);
            AddSubData(false, 15, FQ_ControlResources.Properties.Resources.Calculation_Expression10, dictionary38);
            AddSubData(false, 0x10, FQ_ControlResources.Properties.Resources.Calculation_Expression11, dictionary38);
            AddSubData(false, 0x11, FQ_ControlResources.Properties.Resources.Calculation_Expression12, dictionary38);
            AddSubData(false, 0x12, FQ_ControlResources.Properties.Resources.Calculation_Expression13, dictionary38);
            AddSubData(false, 0x13, FQ_ControlResources.Properties.Resources.Calculation_Expression14, dictionary38);
            AddSubData(false, 20, FQ_ControlResources.Properties.Resources.Calculation_Expression15, dictionary38);
            AddSubData(false, 0x15, FQ_ControlResources.Properties.Resources.Calculation_Expression16, dictionary38);
            AddSubData(false, 0x16, FQ_ControlResources.Properties.Resources.Calculation_Expression17, dictionary38);
            AddSubData(false, 0x17, FQ_ControlResources.Properties.Resources.Calculation_Expression18, dictionary38);
            AddSubData(false, 0x18, FQ_ControlResources.Properties.Resources.Calculation_Expression19, dictionary38);
            AddSubData(false, 0x19, FQ_ControlResources.Properties.Resources.Calculation_Expression20, dictionary38);
            AddSubData(false, 0x1a, FQ_ControlResources.Properties.Resources.Calculation_Expression21, dictionary38);
            AddSubData(false, 0x1b, FQ_ControlResources.Properties.Resources.Calculation_Expression22, dictionary38);
            AddSubData(false, 0x1c, FQ_ControlResources.Properties.Resources.Calculation_Expression23, dictionary38);
            AddSubData(false, 0x1d, FQ_ControlResources.Properties.Resources.Calculation_Expression24, dictionary38);
            AddSubData(false, 30, FQ_ControlResources.Properties.Resources.Calculation_Expression25, dictionary38);
            AddSubData(false, 0x1f, FQ_ControlResources.Properties.Resources.Calculation_Expression26, dictionary38);
            AddSubData(false, 0x20, FQ_ControlResources.Properties.Resources.Calculation_Expression27, dictionary38);
            AddSubData(false, 0x21, FQ_ControlResources.Properties.Resources.Calculation_Expression28, dictionary38);
            AddSubData(false, 0x22, FQ_ControlResources.Properties.Resources.Calculation_Expression29, dictionary38);
            AddSubData(false, 0x23, FQ_ControlResources.Properties.Resources.Calculation_Expression30, dictionary38);
            AddSubData(false, 0x24, FQ_ControlResources.Properties.Resources.Calculation_Expression31, dictionary38);
            AddSubTable("Calculation", 0, dictionary38);
            AddSubTable("Calculation", 1, dictionary38);
        }

        /// <summary>
        /// Attaches an item's flag map under one table index, creating the item's entry on first
        /// use. The map is stored by reference, not copied. A repeated item and index pair throws
        /// ArgumentException.
        /// </summary>
        private static void AddSubTable(string key, int subKey, Dictionary<bool, Dictionary<int, string>> table)
        {
            Dictionary<int, Dictionary<bool, Dictionary<int, string>>> dictionary;
            if (!StringTable.TryGetValue(key, out dictionary))
            {
                dictionary = new Dictionary<int, Dictionary<bool, Dictionary<int, string>>>();
                StringTable.Add(key, dictionary);
            }
            dictionary.Add(subKey, table);
        }

        /// <summary>
        /// Adds one text to the flag-selected map, creating that map on first use. A repeated index
        /// under the same flag throws ArgumentException.
        /// </summary>
        private static void AddSubData(bool key, int subKey, string data, Dictionary<bool, Dictionary<int, string>> Data)
        {
            Dictionary<int, string> dictionary;
            if (!Data.TryGetValue(key, out dictionary))
            {
                dictionary = new Dictionary<int, string>();
                dictionary.Add(subKey, data);
                Data.Add(key, dictionary);
            }
            else
            {
                dictionary.Add(subKey, data);
            }
        }

        /// <summary>
        /// Returns the text for an item, a table index (subKey) and a result index (tableNo), or
        /// null if there is none. The false map is tried first, and the true map only when the
        /// false map lacks tableNo. Example: LookUp("Calculation", 0, 0x37) misses the false map
        /// and returns Calculation_IndividualJudge from the true map.
        /// </summary>
        public static string LookUp(string key, int subKey, int tableNo)
        {
            string str = null;
            // A null key would make Dictionary.TryGetValue throw, so it returns null early.
            if (key == null)
            {
                return str;
            }
            object lockInit = SensorStringTable.lockInit;
            lock (lockInit)
            {
                Dictionary<int, string> dictionary;
                Dictionary<bool, Dictionary<int, string>> dictionary2;
                // Lazy first build. It runs under the same lock as rebuilds, so only one thread
                // builds.
                if (StringTable == null)
                {
                    InitTable();
                }
                // The true map is consulted only if a false map exists for the item. Every item
                // here has one, through its -1 title. When the false map has tableNo, str is
                // already set and the true map is skipped.
                if (StringTable.TryGetValue(key, out Dictionary<int, Dictionary<bool, Dictionary<int, string>>> dictionary3) && (dictionary3.TryGetValue(subKey, out dictionary2) && (dictionary2.TryGetValue(false, out dictionary) && !dictionary.TryGetValue(tableNo, out str) && dictionary2.TryGetValue(true, out dictionary))))
                {
                    dictionary.TryGetValue(tableNo, out str);
                }
            }
            return str;
        }

        /// <summary>
        /// Returns the true-flag map of table index 0, the graph captions keyed by result index. A
        /// null or unknown name gives a new empty map.
        /// </summary>
        public static Dictionary<int, string> GraphLookUp(string itemName)
        {
            Dictionary<int, string> dictionary = new Dictionary<int, string>();
            if (itemName == null)
            {
                // The empty map is returned without touching the table or taking the lock.
                return dictionary;
            }
            object lockInit = SensorStringTable.lockInit;
            lock (lockInit)
            {
                if (StringTable == null)
                {
                    InitTable();
                }
                // Only table index 0 is read. Every item registers the same map under 0 and 1, so
                // this loses nothing.
                if (StringTable.TryGetValue(itemName, out Dictionary<int, Dictionary<bool, Dictionary<int, string>>> dictionary3) && dictionary3.TryGetValue(0, out Dictionary<bool, Dictionary<int, string>> dictionary4))
                {
                    // On success this returns the table's own map, not a copy, so a caller that
                    // changes it changes later lookups too. If the item has no true map, as with
                    // Common, TryGetValue sets dictionary to null and null is returned.
                    dictionary4.TryGetValue(true, out dictionary);
                }
            }
            return dictionary;
        }

    }
}
