/*
 * Maps names to device identifiers through three static, case-insensitive tables built on first
 * use: system data (category and item to an integer number), measurement items and
 * position-correction items (name to identifier string). Each lookup takes one shared lock only to
 * build its table if it is still null, then reads without the lock. Every method returns 0 on a
 * hit, with the result in its ref parameter, and -1 on a miss. The "Re" variants search the other
 * way, from identifier back to name, by scanning the values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Omron.FQDotNet
{
    // 通常データの識別子割り当て用テーブルクラス
    class PublishedDataIdentTable
    {
        // テーブル初期化用ロック
        private static readonly object lockInit = new object();

        // 通常データの識別子割り当てテーブル
        private static Dictionary<String, Dictionary<String, int>> SystemDataTable = null;
        private static void InitSystemDataTable()
        {
            // Both levels ignore case, so ("logging", "DATALOGGING") finds the same entry as
            // ("Logging", "dataLogging").
            SystemDataTable = new Dictionary<String, Dictionary<String, int>>(StringComparer.OrdinalIgnoreCase);

            // 基本情報（読み取り限定アイテム）
            Dictionary<String, int> SceneBaseInfo = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            // Dictionary.Add throws on a repeated key, so each item name must be unique within its
            // category; the same name may recur in another category.
            SceneBaseInfo.Add("initialSceneNo", 1);
            SceneBaseInfo.Add("saveSceneStart", 3);
            SystemDataTable.Add("Configuration", SceneBaseInfo);

            // カメラコントロール
            Dictionary<String, int> CameraCtrl = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            CameraCtrl.Add("cameraDelay0", 100);
            SystemDataTable.Add("CameraControl", CameraCtrl);

            // 計測コントロール
            Dictionary<String, int> MesCtrl = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            MesCtrl.Add("BusyControl", 205);
            SystemDataTable.Add("MeasureControl", MesCtrl);

            // ロギングコントロール
            Dictionary<String, int> LogCtrl = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            LogCtrl.Add("imageLogging", 300);
            LogCtrl.Add("dataLogging", 301);
            LogCtrl.Add("totalLogging", 302);
            SystemDataTable.Add("Logging", LogCtrl);

            // パラレルI/O機能
            Dictionary<String, int> ParaIO = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            ParaIO.Add("polarity", 400);            // Instruction.Network = CIP 設定時は、polarity=-1固定
            ParaIO.Add("riseTime", 403);
            // orOutMode is 407 here but 6001 under Sdu1, so the category decides which number a
            // name resolves to.
            ParaIO.Add("orOutMode", 407);
            ParaIO.Add("orOutputTime", 408);
            ParaIO.Add("out0Polarity", 425);        // Instruction.Network = PNP 以外では、out0Polarity=-1固定
            ParaIO.Add("out1Polarity", 414);
            ParaIO.Add("out2Polarity", 413);
            ParaIO.Add("out0Control", 417);
            ParaIO.Add("out1Control", 416);
            ParaIO.Add("out2Control", 418);
            ParaIO.Add("commandMode", 419);         // Instruction.Network = CIP 設定時は、commandMode=-1固定
            ParaIO.Add("busyLedControl", 424);      // Instruction.Network = PNP 以外では、busyLedControl=-1固定
            SystemDataTable.Add("ParallelIO", ParaIO);

            // リトライ機能
            Dictionary<String, int> Retry = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            Retry.Add("retryKind", 750);
            Retry.Add("retryChangeSceneMethod", 751);
            Retry.Add("retryChangeSceneArray", 752);
            Retry.Add("retryTimeout", 753);
            SystemDataTable.Add("Retry", Retry);   
    
            // Serial unit 1設定
            Dictionary<String, int> Sdu1Config = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            // Serial unit 1 items use numbers from 6000 and serial unit 2 items from 6100, with
            // matching offsets for orOutJudge, orOutMode, orRiseTime, orOutputTime and
            // ackOutputTime.
            Sdu1Config.Add("orOutJudge", 6000);
            Sdu1Config.Add("orOutMode", 6001);
            Sdu1Config.Add("orRiseTime", 6002);
            Sdu1Config.Add("orOutputTime", 6003);
            Sdu1Config.Add("handshake", 6004);
            Sdu1Config.Add("cycleTime", 6005);          
            Sdu1Config.Add("riseTime", 6006);          
            Sdu1Config.Add("outputTime", 6007);         
            Sdu1Config.Add("timeout", 6008);            
            Sdu1Config.Add("delayCount", 6009);
            Sdu1Config.Add("ackOutputTime", 6024);

            SystemDataTable.Add("Sdu1", Sdu1Config);

            // Serial unit 2設定
            Dictionary<String, int> Sdu2Config = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            Sdu2Config.Add("orOutJudge", 6100);
            Sdu2Config.Add("orOutMode", 6101);
            Sdu2Config.Add("orRiseTime", 6102);
            Sdu2Config.Add("orOutputTime", 6103);
            Sdu2Config.Add("outPolarity", 6110);
            Sdu2Config.Add("commandMode", 6120);
            Sdu2Config.Add("ackOutputTime", 6124);
            SystemDataTable.Add("Sdu2", Sdu2Config);
        }
        /// <summary>
        /// Example: ("Logging", "dataLogging") sets IdentNo to 301 and returns 0. A null category
        /// or item makes TryGetValue throw ArgumentNullException.
        /// </summary>
        public static int SystemDataLookUp(String dataIdent0, String dataIdent1, ref int IdentNo)
        {
            lock (lockInit)
            {
                // The null check sits inside the lock, so only one caller builds the table and
                // later callers see it filled.
                if (SystemDataTable == null)
                {
                    InitSystemDataTable();
                }
            }

            Dictionary<String, int> target = null;
            // An unknown category returns -1 and leaves IdentNo as the caller passed it.
            if (SystemDataTable.TryGetValue(dataIdent0, out target))
            {
                // TryGetValue writes its out value even on a miss, so an unknown item in a known
                // category sets IdentNo to 0 before -1 is returned.
                if (target.TryGetValue(dataIdent1, out IdentNo))
                {
                    return 0;   // OK
                }
                else
                {
                    return -1;  // NG
                }
            }
            else
            {
                return -1;      // NG
            }
        }

        // 計測アイテムの識別子割り当てテーブル
        private static Dictionary<String, String> MeasureItemIdentTable = null;
        private static void InitMeasureItemIdentTable()
        {
            MeasureItemIdentTable = new Dictionary<String, String>(StringComparer.OrdinalIgnoreCase);

            // Keys are the names callers pass; the values are the identifiers, most of them equal
            // to the key, but "2DCode" maps to "2dcr", "Barcode" to "Bcr" and "ShapeSearch2" to
            // "DotSearch".
            MeasureItemIdentTable.Add("2DCode", "2dcr");
            MeasureItemIdentTable.Add("2dcrV400", "2dcrV400");
            MeasureItemIdentTable.Add("Barcode", "Bcr");
            MeasureItemIdentTable.Add("ColorArea", "ColorArea");
            MeasureItemIdentTable.Add("ColorData", "ColorData");
            MeasureItemIdentTable.Add("ColorLabeling", "ColorLabeling");
            MeasureItemIdentTable.Add("ShapeSearch2", "DotSearch");
            MeasureItemIdentTable.Add("EdgePitch", "EdgePitch");
            MeasureItemIdentTable.Add("EdgePosition", "EdgePosition");
            MeasureItemIdentTable.Add("EdgeWidth", "EdgeWidth");
            MeasureItemIdentTable.Add("OCR", "OCR");
            MeasureItemIdentTable.Add("Search", "Search");
            MeasureItemIdentTable.Add("SensitiveSearch", "SensitiveSearch");
            MeasureItemIdentTable.Add("ShapeSearch3", "ShapeSearch3");
            MeasureItemIdentTable.Add("Defect", "Defect");
        }
        /// <summary>
        /// Example: "barcode" yields "Bcr" and returns 0, because the key match ignores case.
        /// </summary>
        public static int MeasureItemIdentLookUp(String itemIdent0, ref String itemIdent1)
        {
            lock (lockInit)
            {
                if (MeasureItemIdentTable == null)
                {
                    InitMeasureItemIdentTable();
                }
            }

            // On a miss TryGetValue sets itemIdent1 to null, so callers must check the return
            // value before using it.
            if (MeasureItemIdentTable.TryGetValue(itemIdent0, out itemIdent1))
            {
                return 0;   // OK
            }
            else
            {
                return -1;  // NG
            }
        }

        // 位置補正アイテムの識別子割り当てテーブル
        private static Dictionary<String, String> PositionItemIdentTable = null;
        private static void InitPositionItemIdentTable()
        {
            // Filter items map to identifiers with a "Flt" prefix, and "Scroll" maps to
            // "CalcScroll"; all values in this table differ, which the reverse lookup below relies
            // on.
            PositionItemIdentTable = new Dictionary<String, String>(StringComparer.OrdinalIgnoreCase);

            // フィルタ補正
            PositionItemIdentTable.Add("FilterColorGray", "FltColorGray");
            PositionItemIdentTable.Add("Dilate", "FltDilate");
            PositionItemIdentTable.Add("EnhanceEdges", "FltEmpEdge");
            PositionItemIdentTable.Add("Erosion", "FltErosion");
            PositionItemIdentTable.Add("ExtractEdges", "FltExtEdge");
            PositionItemIdentTable.Add("ExtractHorizontalEdges", "FltExtHorEdge");
            PositionItemIdentTable.Add("ExtractVerticalEdges", "FltExtVerEdge");
            PositionItemIdentTable.Add("FilterHighContrast", "FltHighContrast");
            PositionItemIdentTable.Add("Median", "FltMedian");
            PositionItemIdentTable.Add("StrongSmoothing", "FltSmoothStrong");
            PositionItemIdentTable.Add("WeakSmoothing", "FltSmoothWeak");

            // エリア補正
            PositionItemIdentTable.Add("2EdgeMidPosScrl", "2EdgeMidPosScrl");
            PositionItemIdentTable.Add("2EdgePosScrl", "2EdgePosScrl");
            PositionItemIdentTable.Add("EdgePosScrl", "EdgePosScrl");
            PositionItemIdentTable.Add("EdgeRotPosScrl", "EdgeRotPosScrl");
            PositionItemIdentTable.Add("ModelScroll", "ModelScroll");
            PositionItemIdentTable.Add("ShapeMdlScroll", "ShapeMdlScroll");
            
            // 多点補正
            PositionItemIdentTable.Add("Scroll", "CalcScroll");

            // 直線補正
            PositionItemIdentTable.Add("LinearCorrect", "LinearCorrection");

            // シェイプ補正3
            PositionItemIdentTable.Add("Sh3MdlScroll", "Sh3MdlScroll");
        }
        public static int PositionItemIdentLookUp(String itemIdent0, ref String itemIdent1)
        {
            lock (lockInit)
            {
                if (PositionItemIdentTable == null)
                {
                    InitPositionItemIdentTable();
                }
            }

            // As with measurement items, an unknown name returns -1 and sets itemIdent1 to null.
            if (PositionItemIdentTable.TryGetValue(itemIdent0, out itemIdent1))
            {
                return 0;   // OK
            }
            else
            {
                return -1;  // NG
            }
        }
        // 計測アイテムの識別子割り当てテーブルに識別子をあてはめる
        public static int MeasureItemIdentLookUpRe(String itemIdent0, ref String itemIdent1)
        {
            lock(lockInit)
            {
                if(MeasureItemIdentTable == null)
                {
                    InitMeasureItemIdentTable();
                }
            }
            // A linear scan over the values with ordinal, case-sensitive ==, unlike the forward
            // lookup; when nothing matches, FirstOrDefault gives a default pair whose Key is null.
            // "DotSearch" yields "ShapeSearch2", while "dotsearch" returns -1.
            String targetName = MeasureItemIdentTable.FirstOrDefault(x => x.Value == itemIdent0).Key;
            if(targetName != null)
            {
                // Unlike the forward lookup, a miss here leaves itemIdent1 unchanged.
                itemIdent1 = targetName;
                return 0;
            }
            else
            {
                return -1;
            }
        }
        // 位置補正アイテムの識別子割り当てテーブルに識別子をあてはめる
        public static int PositionItemIdentLookUpRe(String itemIdent0, ref String itemIdent1)
        {
            lock (lockInit)
            {
                if (PositionItemIdentTable == null)
                {
                    InitPositionItemIdentTable();
                }
            }
            // Example: "CalcScroll" yields "Scroll", but "Scroll" itself returns -1, since it
            // appears only as a key and never as a value.
            String targetName = PositionItemIdentTable.FirstOrDefault(x => x.Value == itemIdent0).Key;
            if (targetName != null)
            {
                itemIdent1 = targetName;
                return 0;
            }
            else
            {
                return -1;
            }
        }
    }
}
