using System;

namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    /// <summary>
    /// STMモデルに関連するパラメータ系処理
    /// </summary>
    internal class Parameter
    {
        /// <summary>
        /// バックアップ種別
        /// </summary>
        private enum Backup
        {
            /// <summary> 全プログラム </summary>
            ALL
        }

        /// <summary>
        /// 反映設定
        /// </summary>
        private enum ReflectSetting
        {
            /// <summary> OK </summary>
            OK,
            /// <summary> キャンセル </summary>
            CANCEL
        }

        private SensorModel model;      //!< 親インスタンス
        /// <summary>
        /// This is set after a successful BeginSettingParameter and cleared after a successful
        /// EndSettingParameter. It covers all items together.
        /// </summary>
        private bool        runBeginSettingParameter;  //!< BeginSettingParameter実行フラグ(false:実行前、true:実行後)
        private bool        runBeginAutoJudgeCondition;//!< BeginAutoJudgeCondition実行フラグ(false:実行前、true:実行後)

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="model">SensorModelクラスの親インスタンス</param>
        internal Parameter(SensorModel model)
        {
            this.model = model;
        }
        /// <summary>
        /// 設定パラメータ確認
        /// </summary>
        /// <param name="itemNo">処理項目番号
        /// 処理項目種別がPrecedingItem、OutputItemの場合、処理No.を指定可能とする</param>
        /// <param name="itemKind">処理項目種別
        /// PosCompensation、Calculation、OutputData、OutputFlexible、OutputMemoryLink、PrecedingItem、OutputItemが使用可能</param>
        /// <param name="unitInfo">出力用処理単位情報</param>
        /// <returns>0:正常終了 0以外:異常終了</returns>
        internal int BeginSettingParameter(int itemNo, ItemKinds itemKind, out UnitInfo unitInfo)
        {
            // The out value is created before the item is contacted, so the caller gets a non-null
            // UnitInfo even when the begin fails.
            unitInfo = new UnitInfo();
            unitInfo.itemKind = itemKind;

            // Only PrecedingItem, OutputItem and the default branch use the caller's itemNo. The
            // fixed kinds ignore it: PosCompensation and Calculation map to 0, OutputData to 1,
            // OutputMemoryLink to 2 and OutputFlexible to 3. Every later call that reads
            // unitInfo.itemNo sees the mapped number.
            switch (itemKind)
            {
                case ItemKinds.PosCompensation:
                    unitInfo.procItem = new PosCompItem(this.model);
                    unitInfo.itemNo = 0;
                    break;
                case ItemKinds.Calculation:
                    unitInfo.procItem = new OutItem(this.model);
                    unitInfo.itemNo = 0;
                    break;
                case ItemKinds.OutputData:
                    unitInfo.procItem = new OutItem(this.model);
                    unitInfo.itemNo = 1;
                    break;
                case ItemKinds.OutputFlexible:
                    unitInfo.procItem = new OutItem(this.model);
                    unitInfo.itemNo = 3;
                    break;
                case ItemKinds.OutputMemoryLink:
                    unitInfo.procItem = new OutItem(this.model);
                    unitInfo.itemNo = 2;
                    break;
                case ItemKinds.PrecedingItem:
                    unitInfo.procItem = new PrecedingItem(this.model);
                    unitInfo.itemNo = itemNo;
                    break;
                case ItemKinds.OutputItem:
                    unitInfo.procItem = new OutItem(this.model);
                    unitInfo.itemNo = itemNo;
                    break;
                default:
                    // Any kind not listed above, including new enum members, is handled as a main
                    // processing item.
                    unitInfo.procItem = new MainItem(this.model);
                    unitInfo.itemNo = itemNo;
                    break;
            }

            int result = unitInfo.procItem.BeginSettingParameter(unitInfo.itemNo);
            if (result == 0)
            {
                // The flag is set only on success. A failed begin leaves it as it was, so a later
                // EndSettingParameter may still reach the item if an earlier begin is still open.
                this.runBeginSettingParameter = true;
            }
            return result;
        }

        /// <summary>
        /// 設定パラメータ確認完了
        /// </summary>
        /// <param name="unitInfo">処理単位情報</param>
        /// <returns>
        /// 0:正常 0以外:異常
        /// </returns>
        internal int EndSettingParameter(UnitInfo unitInfo)
        {
            // The mode is fixed to true here.
            return this.EndSettingParameter(unitInfo, true);
        }

        /// <summary>
        /// 設定パラメータ確認完了
        ///（コマンド、処理別引数を確認後、処理終了時にfalseを指定しEndSettingParameterを実施する）
        /// </summary>
        /// <param name="unitInfo">処理単位情報</param>
        /// <param name="mode">出力するかないかを判定するフラグ</param>
        /// <returns>
        /// 0:正常 0以外:異常
        /// </returns>
        internal int EndSettingParameter(UnitInfo unitInfo, bool mode)
        {
            // The flag is shared by every UnitInfo handled through this instance, not kept per
            // item. If no BeginSettingParameter has succeeded since the last successful end, this
            // returns 0 without contacting the item, so calling it twice or without a begin does
            // no harm.
            if (!this.runBeginSettingParameter)
            {
                return 0;
            }
            // The mode value is passed straight to the item. The one-argument overload passes
            // true; pass false to finish after only checking commands and arguments, as the
            // summary describes.
            int result = unitInfo.procItem.EndSettingParameter(mode);
            if (result == 0)
            {
                // The flag is cleared only when the item reports success, so a failed end can be
                // retried with the same UnitInfo.
                this.runBeginSettingParameter = false;
            }
            return result;
        }

        /// <summary>
        /// 設定パラメータ(Int)取得
        /// </summary>
        /// <param name="unitInfo">出力用処理単位情報</param>
        /// <param name="refNo">処理パラメータNo.</param>
        /// <param name="data">各パラメータの下位1byte分のint型値</param>
        /// <returns>0:正常終了 0以外:異常終了</returns>
        internal int GetItemParameter(UnitInfo unitInfo, int refNo, out int data)
        {
            return unitInfo.procItem.GetItemParameter(refNo, out data);
        }

        /// <summary>
        /// 設定パラメータ(double)取得
        /// </summary>
        /// <param name="unitInfo">出力用処理単位情報</param>
        /// <param name="refNo">処理パラメータNo.</param>
        /// <param name="data">対象データ</param>
        /// <returns>0:正常終了 0以外:異常終了</returns>
        internal int GetItemParameter(UnitInfo unitInfo, int refNo, out double data)
        {
            return unitInfo.procItem.GetItemParameter(refNo, out data);
        }

        /// <summary>
        /// 設定パラメータ(string,ANSI)取得
        /// </summary>
        /// <param name="unitInfo">出力用処理単位情報</param>
        /// <param name="refNo">処理パラメータNo.</param>
        /// <param name="data">対象データ</param>
        /// <returns>0:正常終了 0以外:異常終了</returns>
        internal int GetItemParameter(UnitInfo unitInfo, int refNo, out string data)
        {
            return unitInfo.procItem.GetItemParameter(refNo, out data);
        }

        /// <summary>
        /// 設定パラメータ(string,Unicode)取得
        /// </summary>
        /// <param name="unitInfo">出力用処理単位情報</param>
        /// <param name="refNo">処理パラメータNo.</param>
        /// <param name="data">対象データ</param>
        /// <returns>0:正常終了 0以外:異常終了</returns>
        internal int GetItemParameterUnicode(UnitInfo unitInfo, int refNo, out string data)
        {
            return unitInfo.procItem.GetItemParameterUnicode(refNo, out data);
        }

        /// <summary>
        /// 設定パラメータ(Int)設定
        /// </summary>
        /// <param name="unitInfo">出力用処理単位情報</param>
        /// <param name="refNo">処理パラメータNo.</param>
        /// <param name="data">各パラメータの下位1byte分のint型値</param>
        /// <returns>0:正常終了 0以外:異常終了</returns>
        internal int SetItemParameter(UnitInfo unitInfo, int refNo, int data)
        {
            // The default noSync of false keeps the reflect information. The double, ANSI string
            // and Unicode string overloads below use the same default.
            return this.SetItemParameter(unitInfo, refNo, data, false);
        }

        /// <summary>
        /// 設定パラメータ(Int)設定
        /// </summary>
        /// <param name="unitInfo">出力用処理単位情報</param>
        /// <param name="refNo">処理パラメータNo.</param>
        /// <param name="data">各パラメータの下位1byte分のint型値</param>
        /// <param name="noSync">反映情報を自動的に保持するか否か(True:保持しない False:保持する)</param>
        /// <returns>0:正常終了 0以外:異常終了</returns>
        internal int SetItemParameter(UnitInfo unitInfo, int refNo, int data, bool noSync)
        {
            return unitInfo.procItem.SetItemParameter(refNo, data, noSync);
        }

        /// <summary>
        /// 設定パラメータ(double)設定
        /// </summary>
        /// <param name="unitInfo">出力用処理単位情報</param>
        /// <param name="refNo">処理パラメータNo.</param>
        /// <param name="data">対象データ</param>
        /// <returns>0:正常終了 0以外:異常終了</returns>
        internal int SetItemParameter(UnitInfo unitInfo, int refNo, double data)
        {
            return this.SetItemParameter(unitInfo, refNo, data, false);
        }

        /// <summary>
        /// 設定パラメータ(double)設定
        /// </summary>
        /// <param name="unitInfo">出力用処理単位情報</param>
        /// <param name="refNo">処理パラメータNo.</param>
        /// <param name="data">対象データ</param>
        /// <param name="noSync">反映情報を自動的に保持するか否か(True:保持しない False:保持する)</param>
        /// <returns>0:正常終了 0以外:異常終了</returns>
        internal int SetItemParameter(UnitInfo unitInfo, int refNo, double data, bool noSync)
        {
            return unitInfo.procItem.SetItemParameter(refNo, data, noSync);
        }

        /// <summary>
        /// 設定パラメータ(string,ANSI)設定
        /// </summary>
        /// <param name="unitInfo">出力用処理単位情報</param>
        /// <param name="refNo">処理パラメータNo.</param>
        /// <param name="data">対象データ</param>
        /// <returns>0:正常終了 0以外:異常終了</returns>
        internal int SetItemParameter(UnitInfo unitInfo, int refNo, string data)
        {
            return this.SetItemParameter(unitInfo, refNo, data, false);
        }

        /// <summary>
        /// 設定パラメータ(string,ANSI)設定
        /// </summary>
        /// <param name="unitInfo">出力用処理単位情報</param>
        /// <param name="refNo">処理パラメータNo.</param>
        /// <param name="data">対象データ</param>
        /// <param name="noSync">反映情報を自動的に保持するか否か(True:保持しない False:保持する)</param>
        /// <returns>0:正常終了 0以外:異常終了</returns>
        internal int SetItemParameter(UnitInfo unitInfo, int refNo, string data, bool noSync)
        {
            return unitInfo.procItem.SetItemParameter(refNo, data, noSync);
        }

        /// <summary>
        /// 設定パラメータ(string,Unicode)設定
        /// </summary>
        /// <param name="unitInfo">出力用処理単位情報</param>
        /// <param name="refNo">処理パラメータNo.</param>
        /// <param name="data">対象データ</param>
        /// <returns>0:正常終了 0以外:異常終了</returns>
        internal int SetItemParameterUnicode(UnitInfo unitInfo, int refNo, string data)
        {
            return this.SetItemParameterUnicode(unitInfo, refNo, data, false);
        }

        /// <summary>
        /// 設定パラメータ(string,Unicode)設定
        /// </summary>
        /// <param name="unitInfo">出力用処理単位情報</param>
        /// <param name="refNo">処理パラメータNo.</param>
        /// <param name="data">対象データ</param>
        /// <param name="noSync">反映情報を自動的に保持するか否か(True:保持しない False:保持する)</param>
        /// <returns>0:正常終了 0以外:異常終了</returns>
        internal int SetItemParameterUnicode(UnitInfo unitInfo, int refNo, string data, bool noSync)
        {
            return unitInfo.procItem.SetItemParameterUnicode(refNo, data, noSync);
        }

        /// <summary>
        /// 登録図形取得
        /// </summary>
        /// <param name="unitInfo">出力用処理単位情報</param>
        /// <param name="figNo">図形No.</param>
        /// <param name="figData">図形設定値:各要素の設定値</param>
        /// <returns>0:正常終了 0以外:異常終了</returns>
        internal int GetFigureData(UnitInfo unitInfo, int figNo, out byte[] figData)
        {
            return unitInfo.procItem.GetFigureData(figNo, out figData);
        }

        /// <summary>
        /// 登録図形設定
        /// </summary>
        /// <param name="unitInfo">出力用処理単位情報</param>
        /// <param name="figNo">図形No.</param>
        /// <param name="figData">図形設定値:各要素の設定値</param>
        /// <returns>0:正常終了 0以外:異常終了</returns>
        internal int SetFigureData(UnitInfo unitInfo, int figNo, byte[] figData)
        {
            return unitInfo.procItem.SetFigureData(figNo, figData);
        }

        /// <summary>
        /// 基準位置ティーチング実行
        /// </summary>
        /// <param name="unitInfo">処理単位情報</param>
        /// <returns>0:正常終了 0以外:異常終了</returns>
        internal int ExecTeach(UnitInfo unitInfo)
        {
            return unitInfo.procItem.ExecTeach();
        }

        /// <summary>
        /// 判定値自動調整開始
        /// </summary>
        /// <param name="unitInfo">処理単位情報</param>
        /// <returns>0:正常、0以外：異常</returns>
        internal int BeginAutoJudgeCondition(UnitInfo unitInfo)
        {
            // A second begin returns 0 without contacting the device, even if it is for a
            // different UnitInfo, because there is one flag for the whole instance. That other
            // item's automatic adjustment is then never started.
            if (runBeginAutoJudgeCondition)
            {
                return 0;
            }
            int result = unitInfo.procItem.BeginAutoJudgeCondition(unitInfo.itemNo);
            if (result == 0)
            {
                // EndAutoJudgeCondition checks this flag. It stays false after a failed begin, so
                // an end call after that is skipped and returns 0.
                this.runBeginAutoJudgeCondition = true;
            }
            return result;

        }

        /// <summary>
        /// 判定値自動調整ティーチング
        /// </summary>
        /// <param name="unitInfo">処理単位情報</param>
        ///  <returns>0:正常、0以外：異常</returns>
        internal int ExecOkTeach(UnitInfo unitInfo)
        {
            return unitInfo.procItem.ExecOKTeach();
        }

        /// <summary>
        /// 判定値自動調整ティーチング
        /// </summary>
        /// <param name="unitInfo">処理単位情報</param>
        ///  <returns>0:正常、0以外：異常</returns>
        internal int ExecNGTeach(UnitInfo unitInfo)
        {
            return unitInfo.procItem.ExecNGTeach();
        }

        /// <summary>
        /// 判定値自動調整終了
        /// </summary>
        /// <param name="unitInfo">処理単位情報</param>
        /// <returns>0:正常、0以外：異常</returns>
        internal int EndAutoJudgeCondition(UnitInfo unitInfo)
        {

            // Without a successful begin this returns 0 and does not call the item. The flag is
            // cleared only on success, so a failed end can be retried.
            if (!this.runBeginAutoJudgeCondition)
            {
                return 0;
            }
            int result = unitInfo.procItem.EndAutoJudgeCondition();
            if (result == 0)
            {
                this.runBeginAutoJudgeCondition = false;
            }
            return result;
        }

        /// <summary>
        /// プロファイル取得
        /// </summary>
        /// <param name="unitInfo">処理単位情報</param>
        /// <param name="refNo">処理パラメータNo.</param>
        /// <param name="proFile">出力データ</param>
        /// <returns>0:正常終了 0以外:異常終了</returns>
        internal int GetProfileData(UnitInfo unitInfo, int refNo, out byte[] proFile)
        {
            // The item number comes from unitInfo, so for fixed kinds it is the number mapped in
            // BeginSettingParameter, not one supplied by the caller.
            return unitInfo.procItem.GetProfileData(unitInfo.itemNo, refNo, out proFile);
        }

        /// <summary>
        /// 処理判定結果取得
        /// </summary>
        /// <param name="itemNo">処理No.</param>
        /// <returns>0~：判定結果 0未満:異常終了</returns>
        internal int GetItemJudge(int itemNo)
        {
            byte[] dataSnd = new byte[0];
            byte[] dataRecv = new byte[4];
            // On a communication error -1 is returned instead of err_val, so callers only learn
            // that the call failed, not why.
            int result = -1;

            // The command sends an empty payload. The item number travels as the command argument,
            // and dataRecv is replaced by the array the communication layer returns.
            int err_val = this.model.comm.SendRecv(this.model.commId.CmdGetJudge, itemNo, dataSnd, out dataRecv);
            if (err_val == 0)
            {
                // BitConverter reads the first four bytes in the machine's byte order. It throws
                // if the returned array is null or shorter than four bytes.
                result = BitConverter.ToInt32(dataRecv, 0);
            }
            return result;
        }
    }
}
