/*
 * Builds and serves one static table of display texts taken from the resource strings, keyed by
 * item name, then a sub key of 0 or 1, then a boolean flag, then an integer id. InitTable fills
 * the whole table in one pass through the private helpers AddSubTable and AddSubData, and reads
 * imageFormat to choose which entries ColorData and Defect get. LookUp resolves a single text by
 * trying the flag-false map before the flag-true map, while GraphLookUp returns the whole
 * flag-true map of an item's sub key 0. Both lookups build the table on first use while holding
 * lockInit. Setting ImageFormat to a new value rebuilds the table under the same lock.
 */
namespace Omron.FQDotNet {
    using FQ_ControlResources.Properties;
    using System.Collections.Generic;

    /// <summary>
    /// Abstract, with a protected constructor and only static members, so every caller shares the
    /// single static table rather than owning data of its own.
    /// </summary>
    internal abstract class SensorStringTable
    {
        /// <summary>
        /// The nesting runs item name, then sub key, then flag, then id, then text; for example
        /// StringTable["Search"][1][true][5] holds Search_Correlation. It stays null until the
        /// first LookUp or GraphLookUp, or until ImageFormat is set to a different value. Each
        /// build replaces it with a fresh object.
        /// </summary>
        private static Dictionary<string, Dictionary<int, Dictionary<bool, Dictionary<int, string>>>> StringTable = null;
        /// <summary>
        /// Guards both building and reading of StringTable. InitTable takes no lock itself, so
        /// every caller of it must hold this one, as ImageFormat, LookUp and GraphLookUp do.
        /// </summary>
        private static readonly object lockInit = new object();
        /// <summary>
        /// Compared by the ImageFormat setter and read by InitTable, where exactly 2 picks one set
        /// of ColorData and Defect entries and any other value picks the other. A change only
        /// reaches the table when InitTable runs again.
        /// </summary>
        private static int imageFormat = 2;

        /// <summary>
        /// Only derived classes can call this. No field is per instance, so an instance adds
        /// nothing beyond the shared static table.
        /// </summary>
        protected SensorStringTable()
        {
        }

        /// <summary>
        /// Write-only: there is no getter, so code outside the class cannot read back which format
        /// is in effect.
        /// </summary>
        public static int ImageFormat
        {
            set
            {
                // Setting the value already in effect returns without a rebuild, so repeated sets
                // of the same format cost nothing. A new value rebuilds at once, even if no lookup
                // has built the table yet.
                if (value != imageFormat)
                {
                    // Stored before InitTable runs because InitTable reads imageFormat to choose
                    // the ColorData and Defect entries; swapping these two steps would build the
                    // table for the old format.
                    imageFormat = value;
                    lock (lockInit)
                    {
                        // A full rebuild: maps handed out earlier by GraphLookUp belong to the old
                        // table and keep their old entries.
                        InitTable();
                    }
                }
            }
        }

        /// <summary>
        /// The caller must hold lockInit. Every item gets a false map whose -1 entry is its title,
        /// and every item except Common also gets a true map whose id 0 is Common_Judge; each item
        /// except Common is then registered under sub keys 0 and 1 with the same map object.
        /// Dictionary.Add is used throughout, so a repeated item and sub key, or a repeated flag
        /// and id within one map, throws ArgumentException.
        /// </summary>
        private static void InitTable()
        {
            // A new top-level dictionary, not the old one, is needed on a rebuild: reusing the old
            // one would make AddSubTable find "Common" already holding sub key 0 and throw on Add.
            StringTable = new Dictionary<string, Dictionary<int, Dictionary<bool, Dictionary<int, string>>>>();
            // Common holds only flag-false entries: ids 0 and 1, then -10 through -15 and -20,
            // with no -1 title. So LookUp has no true map to fall back to for it, and GraphLookUp
            // returns null for it.
            Dictionary<bool, Dictionary<int, string>> commonTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, 0, FQ_ControlResources.Properties.Resources.Common_Judge, commonTexts);
            AddSubData(false, 1, FQ_ControlResources.Properties.Resources.Common_NoMeasure, commonTexts);
            AddSubData(false, -10, FQ_ControlResources.Properties.Resources.Common_JudgeImageError, commonTexts);
            AddSubData(false, -11, FQ_ControlResources.Properties.Resources.Common_JudgeModelError, commonTexts);
            AddSubData(false, -12, FQ_ControlResources.Properties.Resources.Common_JudgeMemoryError, commonTexts);
            AddSubData(false, -13, FQ_ControlResources.Properties.Resources.Common_JudgeTeachError, commonTexts);
            AddSubData(false, -14, FQ_ControlResources.Properties.Resources.Common_JudgeFigureError, commonTexts);
            AddSubData(false, -15, FQ_ControlResources.Properties.Resources.Common_JudgeScrollError, commonTexts);
            AddSubData(false, -20, FQ_ControlResources.Properties.Resources.Common_JudgeOtherError, commonTexts);
            // Registered under sub key 0 only, so LookUp("Common", 1, id) returns null for every
            // id.
            AddSubTable("Common", 0, commonTexts);
            // Each item from here on follows one shape: a new flag map, the -1 title in the false
            // map, Common_Judge at true id 0, any further texts, then two AddSubTable calls. The
            // false map here holds only the title, so LookUp("CameraImage", 0, 0) misses it and
            // falls back to the true map for Common_Judge.
            Dictionary<bool, Dictionary<int, string>> cameraImageTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.CameraImage_Title, cameraImageTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, cameraImageTexts);
            // The same map object goes under sub keys 0 and 1, so both sub keys always give
            // identical texts and share any later change to that map.
            AddSubTable("CameraImage", 0, cameraImageTexts);
            AddSubTable("CameraImage", 1, cameraImageTexts);
            // Ids 5 to 8 and 14 live only in the true map. LookUp("Search", 1, 14) misses the
            // false map, finds 14 in the true map and returns Search_Count.
            Dictionary<bool, Dictionary<int, string>> searchTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.Search_Title, searchTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, searchTexts);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.Search_Correlation, searchTexts);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.Search_SearchX, searchTexts);
            AddSubData(true, 7, FQ_ControlResources.Properties.Resources.Search_SearchY, searchTexts);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources.Search_SearchAngle, searchTexts);
            AddSubData(true, 14, FQ_ControlResources.Properties.Resources.Search_Count, searchTexts);
            AddSubTable("Search", 0, searchTexts);
            AddSubTable("Search", 1, searchTexts);
            // Flags are mixed here: id 7 (DetectStr) is in the false map, while 6 and 50 are in
            // the true map. LookUp finds 7 directly and reaches 6 or 50 only by fallback.
            // GraphLookUp("2dcr") returns just ids 0, 6 and 50, leaving DetectStr out.
            Dictionary<bool, Dictionary<int, string>> twoDcrTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources._2dcr_Title, twoDcrTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, twoDcrTexts);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources._2dcr_DetectCharNum, twoDcrTexts);
            AddSubData(false, 7, FQ_ControlResources.Properties.Resources._2dcr_DetectStr, twoDcrTexts);
            AddSubData(true, 50, FQ_ControlResources.Properties.Resources._2dcr_overallQualityISO, twoDcrTexts);
            AddSubTable("2dcr", 0, twoDcrTexts);
            AddSubTable("2dcr", 1, twoDcrTexts);
            // This item splits the flags like 2dcr but with other ids: DetectStr is at false id 6
            // and DetectCharNum at true id 5, one lower than in 2dcr. Ids used for one of these
            // two items do not carry over to the other.
            Dictionary<bool, Dictionary<int, string>> twoDcrV400Texts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources._2dcrV400_Title, twoDcrV400Texts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, twoDcrV400Texts);
            AddSubData(true, 9, FQ_ControlResources.Properties.Resources._2dcrV400_contrast, twoDcrV400Texts);
            AddSubData(true, 10, FQ_ControlResources.Properties.Resources._2dcrV400_focus, twoDcrV400Texts);
            // Call order inside a map has no bearing on lookups, which go by key; id 8 is added
            // after 9 and 10 and is still found by its id.
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources._2dcrV400_readRatio, twoDcrV400Texts);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources._2dcrV400_DetectCharNum, twoDcrV400Texts);
            AddSubData(false, 6, FQ_ControlResources.Properties.Resources._2dcrV400_DetectStr, twoDcrV400Texts);
            AddSubData(true, 0x12, FQ_ControlResources.Properties.Resources._2dcrV400_PixelPerModule, twoDcrV400Texts);
            AddSubData(true, 50, FQ_ControlResources.Properties.Resources._2dcrV400_overallQualityAIM, twoDcrV400Texts);
            AddSubTable("2dcrV400", 0, twoDcrV400Texts);
            AddSubTable("2dcrV400", 1, twoDcrV400Texts);
            // Same flag split and ids as 2dcr (DetectCharNum at true 6, DetectStr at false 7), but
            // with no entry at 50.
            Dictionary<bool, Dictionary<int, string>> bcrTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.Bcr_Title, bcrTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, bcrTexts);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.Bcr_DetectCharNum, bcrTexts);
            AddSubData(false, 7, FQ_ControlResources.Properties.Resources.Bcr_DetectStr, bcrTexts);
            AddSubTable("Bcr", 0, bcrTexts);
            AddSubTable("Bcr", 1, bcrTexts);
            // Area and the two gravity texts take true ids 5 to 7; ids above 7 return null here.
            Dictionary<bool, Dictionary<int, string>> colorAreaTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.ColorArea_Title, colorAreaTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, colorAreaTexts);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.ColorArea_Area, colorAreaTexts);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.ColorArea_GravityX, colorAreaTexts);
            AddSubData(true, 7, FQ_ControlResources.Properties.Resources.ColorArea_GravityY, colorAreaTexts);
            AddSubTable("ColorArea", 0, colorAreaTexts);
            AddSubTable("ColorArea", 1, colorAreaTexts);
            Dictionary<bool, Dictionary<int, string>> colorDataTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.ColorData_Title, colorDataTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, colorDataTexts);
            // Only exactly 2 takes this branch; every other imageFormat value, including 0 or a
            // negative one, takes the else branch.
            if (imageFormat == 2)
            {
                // Under format 2 the true map holds ids 0 and 5 to 9. Ids 8 and 9 exist in both
                // branches with different texts, so LookUp("ColorData", 0, 8) returns
                // ColorData_ColorDiff under format 2 and ColorData_DensityAve otherwise.
                AddSubData(true, 8, FQ_ControlResources.Properties.Resources.ColorData_ColorDiff, colorDataTexts);
                AddSubData(true, 9, FQ_ControlResources.Properties.Resources.ColorData_ColorDeviation, colorDataTexts);
                AddSubData(true, 5, FQ_ControlResources.Properties.Resources.ColorData_ＲAverage, colorDataTexts);
                AddSubData(true, 6, FQ_ControlResources.Properties.Resources.ColorData_ＧAverage, colorDataTexts);
                AddSubData(true, 7, FQ_ControlResources.Properties.Resources.ColorData_ＢAverage, colorDataTexts);
            }
            else
            {
                // Only 0, 8 and 9 exist in the true map here, so LookUp("ColorData", 0, 5) returns
                // null under any format other than 2.
                AddSubData(true, 8, FQ_ControlResources.Properties.Resources.ColorData_DensityAve, colorDataTexts);
                AddSubData(true, 9, FQ_ControlResources.Properties.Resources.ColorData_DensityDeviation, colorDataTexts);
            }
            AddSubTable("ColorData", 0, colorDataTexts);
            AddSubTable("ColorData", 1, colorDataTexts);
            // The same five resource texts are stored twice: at false ids 5, 6, 15, 7 and 8, and
            // at true ids 50 to 54, with EllipticAxisPhi added at true 55. LookUp of 5 gives
            // LabelCount from the false map, and LookUp of 50 misses the false map and gives
            // LabelCount from the true map. GraphLookUp returns only 0 and the 50 to 55 set.
            Dictionary<bool, Dictionary<int, string>> colorLabelingTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.ColorLabeling_Title, colorLabelingTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, colorLabelingTexts);
            AddSubData(false, 5, FQ_ControlResources.Properties.Resources.ColorLabeling_LabelCount, colorLabelingTexts);
            AddSubData(false, 6, FQ_ControlResources.Properties.Resources.ColorLabeling_Area, colorLabelingTexts);
            AddSubData(false, 15, FQ_ControlResources.Properties.Resources.ColorLabeling_TotalArea, colorLabelingTexts);
            AddSubData(false, 7, FQ_ControlResources.Properties.Resources.ColorLabeling_GravityX, colorLabelingTexts);
            AddSubData(false, 8, FQ_ControlResources.Properties.Resources.ColorLabeling_GravityY, colorLabelingTexts);
            AddSubData(true, 50, FQ_ControlResources.Properties.Resources.ColorLabeling_LabelCount, colorLabelingTexts);
            AddSubData(true, 0x33, FQ_ControlResources.Properties.Resources.ColorLabeling_TotalArea, colorLabelingTexts);
            AddSubData(true, 0x34, FQ_ControlResources.Properties.Resources.ColorLabeling_Area, colorLabelingTexts);
            AddSubData(true, 0x35, FQ_ControlResources.Properties.Resources.ColorLabeling_GravityX, colorLabelingTexts);
            AddSubData(true, 0x36, FQ_ControlResources.Properties.Resources.ColorLabeling_GravityY, colorLabelingTexts);
            AddSubData(true, 0x37, FQ_ControlResources.Properties.Resources.ColorLabeling_EllipticAxisPhi, colorLabelingTexts);
            AddSubTable("ColorLabeling", 0, colorLabelingTexts);
            AddSubTable("ColorLabeling", 1, colorLabelingTexts);
            // Same ids as Search (5 to 8 and 14), each bound to the DotSearch texts.
            Dictionary<bool, Dictionary<int, string>> dotSearchTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.DotSearch_Title, dotSearchTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, dotSearchTexts);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.DotSearch_Correlation, dotSearchTexts);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.DotSearch_SearchX, dotSearchTexts);
            AddSubData(true, 7, FQ_ControlResources.Properties.Resources.DotSearch_SearchY, dotSearchTexts);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources.DotSearch_SearchAngle, dotSearchTexts);
            AddSubData(true, 14, FQ_ControlResources.Properties.Resources.DotSearch_Count, dotSearchTexts);
            AddSubTable("DotSearch", 0, dotSearchTexts);
            AddSubTable("DotSearch", 1, dotSearchTexts);
            // Seven texts at true ids 5 through 11, with no gaps.
            Dictionary<bool, Dictionary<int, string>> edgePitchTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.EdgePitch_Title, edgePitchTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, edgePitchTexts);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.EdgePitch_Edgepitch, edgePitchTexts);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.EdgePitch_Avepitch, edgePitchTexts);
            AddSubData(true, 7, FQ_ControlResources.Properties.Resources.EdgePitch_MaxPitch, edgePitchTexts);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources.EdgePitch_MinPitch, edgePitchTexts);
            AddSubData(true, 9, FQ_ControlResources.Properties.Resources.EdgePitch_AveWidth, edgePitchTexts);
            AddSubData(true, 10, FQ_ControlResources.Properties.Resources.EdgePitch_MaxWidth, edgePitchTexts);
            AddSubData(true, 11, FQ_ControlResources.Properties.Resources.EdgePitch_MinWidth, edgePitchTexts);
            AddSubTable("EdgePitch", 0, edgePitchTexts);
            AddSubTable("EdgePitch", 1, edgePitchTexts);
            // Difference is added at 9 before the position texts at 5 and 6. Ids 7 and 8 are
            // unused, so LookUp of either returns null.
            Dictionary<bool, Dictionary<int, string>> edgePositionTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.EdgePosition_Title, edgePositionTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, edgePositionTexts);
            AddSubData(true, 9, FQ_ControlResources.Properties.Resources.EdgePosition_Difference, edgePositionTexts);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.EdgePosition_EdgePositionX, edgePositionTexts);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.EdgePosition_EdgePositionY, edgePositionTexts);
            AddSubTable("EdgePosition", 0, edgePositionTexts);
            AddSubTable("EdgePosition", 1, edgePositionTexts);
            Dictionary<bool, Dictionary<int, string>> edgeWidthTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.EdgeWidth_Title, edgeWidthTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, edgeWidthTexts);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.EdgeWidth_EdgeWidth, edgeWidthTexts);
            AddSubTable("EdgeWidth", 0, edgeWidthTexts);
            AddSubTable("EdgeWidth", 1, edgeWidthTexts);
            // Besides 0, 8 and 9, four strings take consecutive ids starting at 0x7d0, well above
            // every other id here. All of them sit in the true map, so GraphLookUp("OCR") includes
            // them.
            Dictionary<bool, Dictionary<int, string>> ocrTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.OCR_Title, ocrTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, ocrTexts);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources.OCR_Similarity, ocrTexts);
            AddSubData(true, 9, FQ_ControlResources.Properties.Resources.OCR_Stability, ocrTexts);
            AddSubData(true, 0x7d0, FQ_ControlResources.Properties.Resources.OCR_string1, ocrTexts);
            AddSubData(true, 0x7d1, FQ_ControlResources.Properties.Resources.OCR_string2, ocrTexts);
            AddSubData(true, 0x7d2, FQ_ControlResources.Properties.Resources.OCR_string3, ocrTexts);
            AddSubData(true, 0x7d3, FQ_ControlResources.Properties.Resources.OCR_string4, ocrTexts);
            AddSubTable("OCR", 0, ocrTexts);
            AddSubTable("OCR", 1, ocrTexts);
            // Ids 15 through 20 are consecutive even though they are written in a mix of decimal
            // and hex. 0x3e8 and 0x44c are single entries, one id each.
            Dictionary<bool, Dictionary<int, string>> sensitiveSearchTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.SensitiveSearch_Title, sensitiveSearchTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, sensitiveSearchTexts);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.SensitiveSearch_Correlation, sensitiveSearchTexts);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.SensitiveSearch_DensityDeviation, sensitiveSearchTexts);
            AddSubData(true, 7, FQ_ControlResources.Properties.Resources.SensitiveSearch_SearchX, sensitiveSearchTexts);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources.SensitiveSearch_SearchY, sensitiveSearchTexts);
            AddSubData(true, 9, FQ_ControlResources.Properties.Resources.SensitiveSearch_SearchAngle, sensitiveSearchTexts);
            AddSubData(true, 15, FQ_ControlResources.Properties.Resources.SensitiveSearch_Count, sensitiveSearchTexts);
            AddSubData(true, 0x10, FQ_ControlResources.Properties.Resources.SensitiveSearch_AreaNum, sensitiveSearchTexts);
            AddSubData(true, 0x11, FQ_ControlResources.Properties.Resources.SensitiveSearch_AreaNumX, sensitiveSearchTexts);
            AddSubData(true, 0x12, FQ_ControlResources.Properties.Resources.SensitiveSearch_AreaNumY, sensitiveSearchTexts);
            AddSubData(true, 0x13, FQ_ControlResources.Properties.Resources.SensitiveSearch_PositionX, sensitiveSearchTexts);
            AddSubData(true, 20, FQ_ControlResources.Properties.Resources.SensitiveSearch_PositionY, sensitiveSearchTexts);
            AddSubData(true, 0x3e8, FQ_ControlResources.Properties.Resources.SensitiveSearch_CorrelationN, sensitiveSearchTexts);
            AddSubData(true, 0x44c, FQ_ControlResources.Properties.Resources.SensitiveSearch_DeviationN, sensitiveSearchTexts);
            AddSubTable("SensitiveSearch", 0, sensitiveSearchTexts);
            AddSubTable("SensitiveSearch", 1, sensitiveSearchTexts);
            // Same ids as Search and DotSearch, each bound to the ShapeSearch3 texts.
            Dictionary<bool, Dictionary<int, string>> shapeSearch3Texts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.ShapeSearch3_Title, shapeSearch3Texts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, shapeSearch3Texts);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.ShapeSearch3_Correlation, shapeSearch3Texts);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.ShapeSearch3_SearchX, shapeSearch3Texts);
            AddSubData(true, 7, FQ_ControlResources.Properties.Resources.ShapeSearch3_SearchY, shapeSearch3Texts);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources.ShapeSearch3_SearchAngle, shapeSearch3Texts);
            AddSubData(true, 14, FQ_ControlResources.Properties.Resources.ShapeSearch3_Count, shapeSearch3Texts);
            AddSubTable("ShapeSearch3", 0, shapeSearch3Texts);
            AddSubTable("ShapeSearch3", 1, shapeSearch3Texts);
            Dictionary<bool, Dictionary<int, string>> defectTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.Defect_Title, defectTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, defectTexts);
            // Both branches add 5, 14 and 15; any format other than 2 also adds 12 and 13. So
            // LookUp("Defect", 0, 12) returns null under format 2 and Defect_maxDefference
            // otherwise.
            if (imageFormat == 2)
            {
                AddSubData(true, 5, FQ_ControlResources.Properties.Resources.Defect_defect, defectTexts);
                AddSubData(true, 14, FQ_ControlResources.Properties.Resources.Defect_defectPosX, defectTexts);
                AddSubData(true, 15, FQ_ControlResources.Properties.Resources.Defect_defectPosY, defectTexts);
            }
            else
            {
                AddSubData(true, 5, FQ_ControlResources.Properties.Resources.Defect_defect, defectTexts);
                AddSubData(true, 12, FQ_ControlResources.Properties.Resources.Defect_maxDefference, defectTexts);
                AddSubData(true, 13, FQ_ControlResources.Properties.Resources.Defect_minDefference, defectTexts);
                AddSubData(true, 14, FQ_ControlResources.Properties.Resources.Defect_defectPosX, defectTexts);
                AddSubData(true, 15, FQ_ControlResources.Properties.Resources.Defect_defectPosY, defectTexts);
            }
            AddSubTable("Defect", 0, defectTexts);
            AddSubTable("Defect", 1, defectTexts);
            // This and the following filter items, like CalcScroll and LinearCorrect further down,
            // carry only the title and Common_Judge. LookUp returns null for any id other than -1
            // and 0, and GraphLookUp returns a map with one entry.
            Dictionary<bool, Dictionary<int, string>> fltColorGrayTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.FltColorGray_Title, fltColorGrayTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, fltColorGrayTexts);
            AddSubTable("FltColorGray", 0, fltColorGrayTexts);
            AddSubTable("FltColorGray", 1, fltColorGrayTexts);
            Dictionary<bool, Dictionary<int, string>> fltSmoothWeakTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.FltSmoothWeak_Title, fltSmoothWeakTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, fltSmoothWeakTexts);
            AddSubTable("FltSmoothWeak", 0, fltSmoothWeakTexts);
            AddSubTable("FltSmoothWeak", 1, fltSmoothWeakTexts);
            Dictionary<bool, Dictionary<int, string>> fltSmoothStrongTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.FltSmoothStrong_Title, fltSmoothStrongTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, fltSmoothStrongTexts);
            AddSubTable("FltSmoothStrong", 0, fltSmoothStrongTexts);
            AddSubTable("FltSmoothStrong", 1, fltSmoothStrongTexts);
            Dictionary<bool, Dictionary<int, string>> fltDilateTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.FltDilate_Title, fltDilateTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, fltDilateTexts);
            AddSubTable("FltDilate", 0, fltDilateTexts);
            AddSubTable("FltDilate", 1, fltDilateTexts);
            Dictionary<bool, Dictionary<int, string>> fltErosionTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.FltErosion_Title, fltErosionTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, fltErosionTexts);
            AddSubTable("FltErosion", 0, fltErosionTexts);
            AddSubTable("FltErosion", 1, fltErosionTexts);
            Dictionary<bool, Dictionary<int, string>> fltMedianTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.FltMedian_Title, fltMedianTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, fltMedianTexts);
            AddSubTable("FltMedian", 0, fltMedianTexts);
            AddSubTable("FltMedian", 1, fltMedianTexts);
            Dictionary<bool, Dictionary<int, string>> fltExtEdgeTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.FltExtEdge_Title, fltExtEdgeTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, fltExtEdgeTexts);
            AddSubTable("FltExtEdge", 0, fltExtEdgeTexts);
            AddSubTable("FltExtEdge", 1, fltExtEdgeTexts);
            Dictionary<bool, Dictionary<int, string>> fltExtHorEdgeTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.FltExtHorEdge_Title, fltExtHorEdgeTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, fltExtHorEdgeTexts);
            AddSubTable("FltExtHorEdge", 0, fltExtHorEdgeTexts);
            AddSubTable("FltExtHorEdge", 1, fltExtHorEdgeTexts);
            Dictionary<bool, Dictionary<int, string>> fltExtVerEdgeTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.FltExtVerEdge_Title, fltExtVerEdgeTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, fltExtVerEdgeTexts);
            AddSubTable("FltExtVerEdge", 0, fltExtVerEdgeTexts);
            AddSubTable("FltExtVerEdge", 1, fltExtVerEdgeTexts);
            Dictionary<bool, Dictionary<int, string>> fltEmpEdgeTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.FltEmpEdge_Title, fltEmpEdgeTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, fltEmpEdgeTexts);
            AddSubTable("FltEmpEdge", 0, fltEmpEdgeTexts);
            AddSubTable("FltEmpEdge", 1, fltEmpEdgeTexts);
            Dictionary<bool, Dictionary<int, string>> fltHighContrastTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.FltHighContrast_Title, fltHighContrastTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, fltHighContrastTexts);
            AddSubTable("FltHighContrast", 0, fltHighContrastTexts);
            AddSubTable("FltHighContrast", 1, fltHighContrastTexts);
            // All ids 5 to 12 are filled. 2EdgePosScrl below stops at 10 and has no midpoint
            // entries.
            Dictionary<bool, Dictionary<int, string>> twoEdgeMidPosScrlTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources._2EdgeMidPosScrl_Title, twoEdgeMidPosScrlTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, twoEdgeMidPosScrlTexts);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources._2EdgeMidPosScrl_MoveX, twoEdgeMidPosScrlTexts);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources._2EdgeMidPosScrl_MoveY, twoEdgeMidPosScrlTexts);
            AddSubData(true, 11, FQ_ControlResources.Properties.Resources._2EdgeMidPosScrl_PositionMidX, twoEdgeMidPosScrlTexts);
            AddSubData(true, 12, FQ_ControlResources.Properties.Resources._2EdgeMidPosScrl_PositionMidY, twoEdgeMidPosScrlTexts);
            AddSubData(true, 7, FQ_ControlResources.Properties.Resources._2EdgeMidPosScrl_EdgePositionX0, twoEdgeMidPosScrlTexts);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources._2EdgeMidPosScrl_EdgePositionY0, twoEdgeMidPosScrlTexts);
            AddSubData(true, 9, FQ_ControlResources.Properties.Resources._2EdgeMidPosScrl_EdgePositionX1, twoEdgeMidPosScrlTexts);
            AddSubData(true, 10, FQ_ControlResources.Properties.Resources._2EdgeMidPosScrl_EdgePositionY1, twoEdgeMidPosScrlTexts);
            AddSubTable("2EdgeMidPosScrl", 0, twoEdgeMidPosScrlTexts);
            AddSubTable("2EdgeMidPosScrl", 1, twoEdgeMidPosScrlTexts);
            Dictionary<bool, Dictionary<int, string>> twoEdgePosScrlTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources._2EdgePosScrl_Title, twoEdgePosScrlTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, twoEdgePosScrlTexts);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources._2EdgePosScrl_MoveX, twoEdgePosScrlTexts);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources._2EdgePosScrl_MoveY, twoEdgePosScrlTexts);
            AddSubData(true, 7, FQ_ControlResources.Properties.Resources._2EdgePosScrl_EdgePositionX0, twoEdgePosScrlTexts);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources._2EdgePosScrl_EdgePositionY0, twoEdgePosScrlTexts);
            AddSubData(true, 9, FQ_ControlResources.Properties.Resources._2EdgePosScrl_EdgePositionX1, twoEdgePosScrlTexts);
            AddSubData(true, 10, FQ_ControlResources.Properties.Resources._2EdgePosScrl_EdgePositionY1, twoEdgePosScrlTexts);
            AddSubTable("2EdgePosScrl", 0, twoEdgePosScrlTexts);
            AddSubTable("2EdgePosScrl", 1, twoEdgePosScrlTexts);
            Dictionary<bool, Dictionary<int, string>> edgePosScrlTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.EdgePosScrl_Title, edgePosScrlTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, edgePosScrlTexts);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.EdgePosScrl_MoveX, edgePosScrlTexts);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.EdgePosScrl_MoveY, edgePosScrlTexts);
            AddSubData(true, 7, FQ_ControlResources.Properties.Resources.EdgePosScrl_EdgePositionX, edgePosScrlTexts);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources.EdgePosScrl_EdgePositionY, edgePosScrlTexts);
            AddSubTable("EdgePosScrl", 0, edgePosScrlTexts);
            AddSubTable("EdgePosScrl", 1, edgePosScrlTexts);
            // Unlike the other scroll items, id 5 here is MoveAngle and the edge positions start
            // at 6, so one id means different texts across these items.
            Dictionary<bool, Dictionary<int, string>> edgeRotPosScrlTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.EdgeRotPosScrl_Title, edgeRotPosScrlTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, edgeRotPosScrlTexts);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.EdgeRotPosScrl_MoveAngle, edgeRotPosScrlTexts);
            AddSubData(true, 10, FQ_ControlResources.Properties.Resources.EdgeRotPosScrl_EdgeAngle, edgeRotPosScrlTexts);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.EdgeRotPosScrl_EdgePositionX0, edgeRotPosScrlTexts);
            AddSubData(true, 7, FQ_ControlResources.Properties.Resources.EdgeRotPosScrl_EdgePositionY0, edgeRotPosScrlTexts);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources.EdgeRotPosScrl_EdgePositionX1, edgeRotPosScrlTexts);
            AddSubData(true, 9, FQ_ControlResources.Properties.Resources.EdgeRotPosScrl_EdgePositionY1, edgeRotPosScrlTexts);
            AddSubTable("EdgeRotPosScrl", 0, edgeRotPosScrlTexts);
            AddSubTable("EdgeRotPosScrl", 1, edgeRotPosScrlTexts);
            // Id 7 is left out, so LookUp("ModelScroll", 0, 7) returns null. Correlation sits at
            // 14, apart from the search ids 8 and 9.
            Dictionary<bool, Dictionary<int, string>> modelScrollTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.ModelScroll_Title, modelScrollTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, modelScrollTexts);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.ModelScroll_MoveX, modelScrollTexts);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.ModelScroll_MoveY, modelScrollTexts);
            AddSubData(true, 14, FQ_ControlResources.Properties.Resources.ModelScroll_Correlation, modelScrollTexts);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources.ModelScroll_SearchX, modelScrollTexts);
            AddSubData(true, 9, FQ_ControlResources.Properties.Resources.ModelScroll_SearchY, modelScrollTexts);
            AddSubTable("ModelScroll", 0, modelScrollTexts);
            AddSubTable("ModelScroll", 1, modelScrollTexts);
            // Fills ids 5 to 10 and 14; Sh3MdlScroll below uses the same ids with its own texts.
            Dictionary<bool, Dictionary<int, string>> shapeMdlScrollTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.ShapeMdlScroll_Title, shapeMdlScrollTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, shapeMdlScrollTexts);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.ShapeMdlScroll_MoveX, shapeMdlScrollTexts);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.ShapeMdlScroll_MoveY, shapeMdlScrollTexts);
            AddSubData(true, 7, FQ_ControlResources.Properties.Resources.ShapeMdlScroll_MoveAngle, shapeMdlScrollTexts);
            AddSubData(true, 14, FQ_ControlResources.Properties.Resources.ShapeMdlScroll_Correlation, shapeMdlScrollTexts);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources.ShapeMdlScroll_SearchX, shapeMdlScrollTexts);
            AddSubData(true, 9, FQ_ControlResources.Properties.Resources.ShapeMdlScroll_SearchY, shapeMdlScrollTexts);
            AddSubData(true, 10, FQ_ControlResources.Properties.Resources.ShapeMdlScroll_SearchAngle, shapeMdlScrollTexts);
            AddSubTable("ShapeMdlScroll", 0, shapeMdlScrollTexts);
            AddSubTable("ShapeMdlScroll", 1, shapeMdlScrollTexts);
            Dictionary<bool, Dictionary<int, string>> sh3MdlScrollTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.Sh3MdlScroll_Title, sh3MdlScrollTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, sh3MdlScrollTexts);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.Sh3MdlScroll_MoveX, sh3MdlScrollTexts);
            AddSubData(true, 6, FQ_ControlResources.Properties.Resources.Sh3MdlScroll_MoveY, sh3MdlScrollTexts);
            AddSubData(true, 7, FQ_ControlResources.Properties.Resources.Sh3MdlScroll_MoveAngle, sh3MdlScrollTexts);
            AddSubData(true, 14, FQ_ControlResources.Properties.Resources.Sh3MdlScroll_Correlation, sh3MdlScrollTexts);
            AddSubData(true, 8, FQ_ControlResources.Properties.Resources.Sh3MdlScroll_SearchX, sh3MdlScrollTexts);
            AddSubData(true, 9, FQ_ControlResources.Properties.Resources.Sh3MdlScroll_SearchY, sh3MdlScrollTexts);
            AddSubData(true, 10, FQ_ControlResources.Properties.Resources.Sh3MdlScroll_SearchAngle, sh3MdlScrollTexts);
            AddSubTable("Sh3MdlScroll", 0, sh3MdlScrollTexts);
            AddSubTable("Sh3MdlScroll", 1, sh3MdlScrollTexts);
            // Only the title and Common_Judge, like the filter items above.
            Dictionary<bool, Dictionary<int, string>> calcScrollTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.CalcScroll_Title, calcScrollTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, calcScrollTexts);
            AddSubTable("CalcScroll", 0, calcScrollTexts);
            AddSubTable("CalcScroll", 1, calcScrollTexts);
            Dictionary<bool, Dictionary<int, string>> linearCorrectTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.LinearCorrect_Title, linearCorrectTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, linearCorrectTexts);
            AddSubTable("LinearCorrect", 0, linearCorrectTexts);
            AddSubTable("LinearCorrect", 1, linearCorrectTexts);
            // The only item whose false and true maps share an id: both hold 5. Because the false
            // map wins, LookUp("Calculation", 0, 5) returns Calculation_Expression0, and
            // Calculation_Data can be reached only through GraphLookUp.
            Dictionary<bool, Dictionary<int, string>> calculationTexts = new Dictionary<bool, Dictionary<int, string>>();
            AddSubData(false, -1, FQ_ControlResources.Properties.Resources.Calculation_Title, calculationTexts);
            AddSubData(true, 0, FQ_ControlResources.Properties.Resources.Common_Judge, calculationTexts);
            // 0x37 lies outside the expression range, so LookUp of it misses the false map and
            // falls back to IndividualJudge in the true map.
            AddSubData(true, 0x37, FQ_ControlResources.Properties.Resources.Calculation_IndividualJudge, calculationTexts);
            AddSubData(true, 5, FQ_ControlResources.Properties.Resources.Calculation_Data, calculationTexts);
            // Expression0 through Expression31 take consecutive ids 5 through 0x24, one per
            // expression, with id = 5 + n; Expression31 is therefore at 5 + 31 = 36. The literals
            // switch between decimal and hex (20 and 30 are decimal), but the run has no gaps.
            AddSubData(false, 5, FQ_ControlResources.Properties.Resources.Calculation_Expression0, calculationTexts);
            AddSubData(false, 6, FQ_ControlResources.Properties.Resources.Calculation_Expression1, calculationTexts);
            AddSubData(false, 7, FQ_ControlResources.Properties.Resources.Calculation_Expression2, calculationTexts);
            AddSubData(false, 8, FQ_ControlResources.Properties.Resources.Calculation_Expression3, calculationTexts);
            AddSubData(false, 9, FQ_ControlResources.Properties.Resources.Calculation_Expression4, calculationTexts);
            AddSubData(false, 10, FQ_ControlResources.Properties.Resources.Calculation_Expression5, calculationTexts);
            AddSubData(false, 11, FQ_ControlResources.Properties.Resources.Calculation_Expression6, calculationTexts);
            AddSubData(false, 12, FQ_ControlResources.Properties.Resources.Calculation_Expression7, calculationTexts);
            AddSubData(false, 13, FQ_ControlResources.Properties.Resources.Calculation_Expression8, calculationTexts);
            AddSubData(false, 14, FQ_ControlResources.Properties.Resources.Calculation_Expression9, calculationTexts);
            AddSubData(false, 15, FQ_ControlResources.Properties.Resources.Calculation_Expression10, calculationTexts);
            AddSubData(false, 0x10, FQ_ControlResources.Properties.Resources.Calculation_Expression11, calculationTexts);
            AddSubData(false, 0x11, FQ_ControlResources.Properties.Resources.Calculation_Expression12, calculationTexts);
            AddSubData(false, 0x12, FQ_ControlResources.Properties.Resources.Calculation_Expression13, calculationTexts);
            AddSubData(false, 0x13, FQ_ControlResources.Properties.Resources.Calculation_Expression14, calculationTexts);
            AddSubData(false, 20, FQ_ControlResources.Properties.Resources.Calculation_Expression15, calculationTexts);
            AddSubData(false, 0x15, FQ_ControlResources.Properties.Resources.Calculation_Expression16, calculationTexts);
            AddSubData(false, 0x16, FQ_ControlResources.Properties.Resources.Calculation_Expression17, calculationTexts);
            AddSubData(false, 0x17, FQ_ControlResources.Properties.Resources.Calculation_Expression18, calculationTexts);
            AddSubData(false, 0x18, FQ_ControlResources.Properties.Resources.Calculation_Expression19, calculationTexts);
            AddSubData(false, 0x19, FQ_ControlResources.Properties.Resources.Calculation_Expression20, calculationTexts);
            AddSubData(false, 0x1a, FQ_ControlResources.Properties.Resources.Calculation_Expression21, calculationTexts);
            AddSubData(false, 0x1b, FQ_ControlResources.Properties.Resources.Calculation_Expression22, calculationTexts);
            AddSubData(false, 0x1c, FQ_ControlResources.Properties.Resources.Calculation_Expression23, calculationTexts);
            AddSubData(false, 0x1d, FQ_ControlResources.Properties.Resources.Calculation_Expression24, calculationTexts);
            AddSubData(false, 30, FQ_ControlResources.Properties.Resources.Calculation_Expression25, calculationTexts);
            AddSubData(false, 0x1f, FQ_ControlResources.Properties.Resources.Calculation_Expression26, calculationTexts);
            AddSubData(false, 0x20, FQ_ControlResources.Properties.Resources.Calculation_Expression27, calculationTexts);
            AddSubData(false, 0x21, FQ_ControlResources.Properties.Resources.Calculation_Expression28, calculationTexts);
            AddSubData(false, 0x22, FQ_ControlResources.Properties.Resources.Calculation_Expression29, calculationTexts);
            AddSubData(false, 0x23, FQ_ControlResources.Properties.Resources.Calculation_Expression30, calculationTexts);
            AddSubData(false, 0x24, FQ_ControlResources.Properties.Resources.Calculation_Expression31, calculationTexts);
            // Any item added after this one needs a name not used above; reusing a name makes
            // AddSubTable call Add with a sub key that already exists, which throws.
            AddSubTable("Calculation", 0, calculationTexts);
            AddSubTable("Calculation", 1, calculationTexts);
        }

        /// <summary>
        /// The caller must hold lockInit, and StringTable must be non-null, which is true only
        /// inside InitTable after its first line. The per-item map is created on a name's first sub
        /// key and reused for its second. The flag map is stored by reference, which is how sub
        /// keys 0 and 1 come to share one map.
        /// </summary>
        private static void AddSubTable(string key, int subKey, Dictionary<bool, Dictionary<int, string>> table)
        {
            Dictionary<int, Dictionary<bool, Dictionary<int, string>>> itemTables;
            if (!StringTable.TryGetValue(key, out itemTables))
            {
                itemTables = new Dictionary<int, Dictionary<bool, Dictionary<int, string>>>();
                StringTable.Add(key, itemTables);
            }
            // Throws ArgumentException if this name already has this sub key.
            itemTables.Add(subKey, table);
        }

        /// <summary>
        /// Creates the id map for a flag the first time that flag is used in the given flag map,
        /// then adds the id. Both paths end in Add, so a repeated flag and id within one flag map
        /// throws ArgumentException. The same id under the other flag is allowed, as Calculation's
        /// id 5 shows.
        /// </summary>
        private static void AddSubData(bool key, int subKey, string data, Dictionary<bool, Dictionary<int, string>> table)
        {
            Dictionary<int, string> texts;
            if (!table.TryGetValue(key, out texts))
            {
                texts = new Dictionary<int, string>();
                texts.Add(subKey, data);
                table.Add(key, texts);
            }
            else
            {
                texts.Add(subKey, data);
            }
        }

        /// <summary>
        /// key picks the item, subKey picks the level registered by AddSubTable (0 or 1 for every
        /// item except Common), and tableNo picks the id inside a flag map. Returns null for a null
        /// key, an unknown item or sub key, or an id found in neither map.
        /// </summary>
        public static string LookUp(string key, int subKey, int tableNo)
        {
            string str = null;
            // Checked first because Dictionary.TryGetValue throws ArgumentNullException on a null
            // key. Returning here also skips building the table and taking the lock.
            if (key == null)
            {
                return str;
            }
            // Holding the lock across both the build and the reads keeps this call from seeing a
            // table that InitTable, run from ImageFormat, has only partly filled.
            lock (lockInit)
            {
                Dictionary<int, string> texts;
                Dictionary<bool, Dictionary<int, string>> flagMaps;
                // The first call builds the table; later calls reuse it until ImageFormat triggers
                // a rebuild.
                if (StringTable == null)
                {
                    InitTable();
                }
                // The && chain stops at the first step that fails. If the false map holds tableNo,
                // TryGetValue sets str, the negation makes the chain false, and that text is
                // returned. The body runs only when the false map lacks tableNo and a true map
                // exists. Because the false map must exist before the true one is tried, an item
                // with only true entries would never be found; every item built above has a false
                // -1 title, which keeps the fallback reachable.
                if (StringTable.TryGetValue(key, out Dictionary<int, Dictionary<bool, Dictionary<int, string>>> itemTables) && (itemTables.TryGetValue(subKey, out flagMaps) && (flagMaps.TryGetValue(false, out texts) && !texts.TryGetValue(tableNo, out str) && flagMaps.TryGetValue(true, out texts))))
                {
                    // If the true map also lacks tableNo, TryGetValue leaves str null. Example:
                    // LookUp("Search", 0, 5) misses the false map, which holds only -1, and
                    // returns Search_Correlation here.
                    texts.TryGetValue(tableNo, out str);
                }
            }
            return str;
        }

        /// <summary>
        /// Always reads sub key 0; every item except Common registers one map under both 0 and 1,
        /// so sub key 1 would give the same result. Only the true map is returned, so titles and
        /// false-map texts such as 2dcr's DetectStr are not included.
        /// </summary>
        public static Dictionary<int, string> GraphLookUp(string itemName)
        {
            // Stays the result for a null name, an unknown name or a name without sub key 0, so
            // those cases give an empty map, whereas a known item without a true map gives null.
            // Callers must handle both.
            Dictionary<int, string> captions = new Dictionary<int, string>();
            if (itemName == null)
            {
                return captions;
            }
            lock (lockInit)
            {
                // Builds the table on first use, as LookUp does, under the same lock.
                if (StringTable == null)
                {
                    InitTable();
                }
                // The map returned stays shared with the table after the lock is released, so any
                // later reading of it happens outside lockInit. A rebuild never changes it,
                // because InitTable creates new maps.
                if (StringTable.TryGetValue(itemName, out Dictionary<int, Dictionary<bool, Dictionary<int, string>>> itemTables) && itemTables.TryGetValue(0, out Dictionary<bool, Dictionary<int, string>> flagMaps))
                {
                    // On success this returns the table's own map, not a copy, so a caller that
                    // changes it changes later lookups too. If the item has no true map, as with
                    // Common, TryGetValue sets captions to null and null is returned.
                    flagMaps.TryGetValue(true, out captions);
                }
            }
            return captions;
        }

    }
}
