using System;
using Omron.Evtarel.Modules.SmartMotion.Communicate;

namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    /// <summary>
    /// 項目単位のプロセス制御（親クラス）
    /// </summary>
    internal class ProcItem
    {
        #region 列挙型定義

        /// <summary>
        /// ティーチング種別
        /// </summary>
        private enum TeachKind
        {
            /// <summary>
            /// SETTING OK
            /// </summary>
            OK = 0,

            /// <summary>
            /// SETTING NG
            /// </summary>
            NG = -1
        }

        /// <summary>
        /// データとの反映選択
        /// </summary>
        protected enum ReflectSetting
        {
            /// <summary>
            /// データを反映する
            /// </summary>
            OK = 0,

            /// <summary>
            /// 破棄する
            /// </summary>
            CANCEL = 1
        }

        /// <summary>
        /// [計測値一覧]ダイアログの表示状態
        /// </summary>
        private enum DisplaySetting
        {
            /// <summary>
            /// 表示しない
            /// </summary>
            OFF = 0,

            /// <summary>
            /// 表示する
            /// </summary>
            ON = 1
        }

        /// <summary>
        /// バックアップ対象面単位
        /// </summary>
        protected enum Backup
        {
            /// <summary>
            /// ALL面
            /// </summary>
            ALL = 0
        }

        #endregion

        #region 定数定義

        /// <summary>
        /// ティーチング対象
        /// </summary>
        protected const int TEACH_NO = 0;

        /// <summary>
        /// オートセット計測開始時のプロセスアイテム
        /// </summary>
        private const int AUTOSET_STARTMEASURE_PROCITEM = 0;

        #endregion

        #region 内部変数


        /// <summary>
        /// センサモデル情報への参照を保持する
        /// </summary>
        protected SensorModel model;

        /// <summary>
        /// 受信データ用バッファ
        /// </summary>
        protected byte[] recvData = new byte[1000];

        #endregion

        #region 内部メソッド


        /// <summary>
        /// Base for per-item process control; subclasses bind itemNo in BeginSettingParameter and
        /// address every later request to that item, so BeginSettingParameter must run before the
        /// other calls.
        /// </summary>
        internal ProcItem(SensorModel model)
        {
            // The model supplies both the connection (comm) and the command ID table (commId) used
            // by every request here.
            this.model = model;
        }


        #region 計測コンフィグ要求の引数取得系

        /// <summary>
        /// 直近コンフィグ要求時の引数を取得する
        /// </summary>
        /// <param name="itemNo">項目No.</param>
        /// <returns></returns>
        internal virtual int BeginSettingParameter(int itemNo)
        {
            // The base class has no item to back up, so it reports success without sending
            // anything.
            return CommErr.Normal;
        }


        /// <summary>
        /// 最終的に計測コンフィグ要求時の引数を破棄する（BeginSetting以後の処理で決定された結果を反映したものをぬく）
        /// </summary>
        /// <param name="mode">true:最終的にデータを反映する,false:最終的にデータを反映しない</param>
        /// <returns></returns>
        internal virtual int EndSettingParameter(bool mode)
        {
            // Returns success without touching the sensor; only subclasses that started a backup
            // end it.
            return CommErr.Normal;
        }
        #endregion


        #region パラメータの取得・設定系

        /// <summary>
        /// パラメータ取得(int)
        /// </summary>
        /// <param name="refNo">参照NO</param>
        /// <param name="data">データ</param>
        /// <returns></returns>
        internal virtual int GetItemParameter(int refNo, out int data)
        {
            // The out value stays 0 in the base class, so callers cannot tell an unsupported type
            // from a real zero.
            data = 0;

            return CommErr.Normal;
        }

        /// <summary>
        /// パラメータ取得(double)
        /// </summary>
        /// <param name="refNo">参照NO</param>
        /// <param name="data">データ</param>
        /// <returns></returns>
        internal virtual int GetItemParameter(int refNo, out double data)
        {
            data = 0;

            return CommErr.Normal;
        }

        /// <summary>
        /// パラメータ取得(string)
        /// </summary>
        /// <param name="refNo">参照NO</param>
        /// <param name="data">データ</param>
        /// <returns></returns>
        internal virtual int GetItemParameter(int refNo, out string data)
        {
            // An empty string, not null, lets callers use the result without a null check.
            data = String.Empty;

            return CommErr.Normal;
        }

        /// <summary>
        /// パラメータ取得(string)
        /// </summary>
        /// <param name="refNo">参照NO</param>
        /// <param name="data">データ</param>
        /// <returns></returns>
        internal virtual int GetItemParameterUnicode(int refNo, out string data)
        {
            data = String.Empty;

            return CommErr.Normal;
        }

        /// <summary>
        /// パラメータ設定(int)
        /// </summary>
        /// <param name="refNo">参照NO</param>
        /// <param name="data">データ</param>
        /// <param name="noSync">同期設定/非同期設定</param>
        /// <returns></returns>
        internal virtual int SetItemParameter(int refNo, int data, bool noSync)
        {
            return CommErr.Normal;
        }

        /// <summary>
        /// パラメータ設定(double)
        /// </summary>
        /// <param name="refNo">参照NO</param>
        /// <param name="data">データ</param>
        /// <param name="noSync">同期設定/非同期設定</param>
        /// <returns></returns>
        internal virtual int SetItemParameter(int refNo, double data, bool noSync)
        {
            return CommErr.Normal;
        }

        /// <summary>
        /// パラメータ設定(string)
        /// </summary>
        /// <param name="refNo">参照NO</param>
        /// <param name="data">データ</param>
        /// <param name="noSync">同期設定/非同期設定</param>
        /// <returns></returns>
        internal virtual int SetItemParameter(int refNo, string data, bool noSync)
        {
            return CommErr.Normal;
        }

        /// <summary>
        /// パラメータ設定(string)
        /// </summary>
        /// <param name="refNo">参照NO</param>
        /// <param name="data">データ</param>
        /// <param name="noSync">同期設定/非同期設定</param>
        /// <returns></returns>
        internal virtual int SetItemParameterUnicode(int refNo, string data, bool noSync)
        {
            return CommErr.Normal;
        }
        #endregion

        #region ファイル形式のパラメータの取得・設定系

        /// <summary>
        /// ファイル形式のパラメータ取得
        /// </summary>
        /// <param name="figNo">パラメータNO</param>
        /// <param name="figData">パラメータバイナリ</param>
        /// <returns></returns>
        internal virtual int GetFigureData(int figNo, out byte[] figData)
        {
            // An empty array, never null, is returned when the item has no figure data.
            figData = new byte[0];

            return CommErr.Normal;
        }

        /// <summary>
        /// ファイル形式のパラメータ設定
        /// </summary>
        /// <param name="figNo">パラメータNo.</param>
        /// <param name="figData">パラメータバイナリ</param>
        /// <returns></returns>
        internal virtual int SetFigureData(int figNo, byte[] figData)
        {
            return CommErr.Normal;
        }

        #endregion

        #region ティーチング系(基準値/目標値ティーチング、高度な設定ティーチング)

        /// <summary>
        /// ティーチングを行う。
        /// </summary>
        /// <returns></returns>
        internal virtual int ExecTeach()
        {
            return CommErr.Normal;
        }

        #endregion

        #region オートセット

        /// <summary>
        /// オートセット開始前に呼び出される。
        /// </summary>
        /// <returns></returns>
        internal virtual int BeginAutoJudgeCondition(int itemNo)
        {
            // These requests carry no payload; the arguments travel as command parameters.
            byte[] send = new byte[0];

            // The trailing 1 is a fixed command argument passed through unchanged; recvData is
            // replaced by whatever SendRecv hands back, not filled in place.
            int result = model.comm.SendRecv(model.commId.CmdAutoSetStartMeasure, itemNo, TEACH_NO, 1, send, out recvData);
            return result;
        }

        /// <summary>
        /// OK/上限面ティーチングを行う。
        /// </summary>
        /// <returns></returns>
        internal virtual int ExecOKTeach()
        {
            byte[] send = new byte[0];

            // TeachKind.OK (0) selects the OK/upper side of the auto-set touch command.
            int result = model.comm.SendRecv(model.commId.CmdAutoSetTouch, (int)TeachKind.OK, send, out recvData);
            return result;
        }

        /// <summary>
        /// NG/下限面ティーチングを行う。
        /// </summary>
        /// <returns></returns>
        internal virtual int ExecNGTeach()
        {
            byte[] send = new byte[0];

            // The same command as ExecOKTeach, but TeachKind.NG (-1) selects the NG/lower side.
            int result = model.comm.SendRecv(model.commId.CmdAutoSetTouch, (int)TeachKind.NG, send, out recvData);
            return result;
        }

        /// <summary>
        /// オートセットを終了する。オートセット終了時に呼び出される。
        /// </summary>
        /// <returns></returns>
        internal virtual int EndAutoJudgeCondition()
        {
            byte[] send = new byte[0];

            // Ends auto-set; call it after BeginAutoJudgeCondition even when a teach step failed,
            // so the sensor leaves auto-set mode.
            int result = model.comm.SendRecv(model.commId.CmdAutoSetEnd, send, out recvData);
            return result;
        }

        #endregion

        #region 波形グラフ


        /// <summary>
        /// 波形グラフ用データの取得を行う。
        /// </summary>
        /// <returns></returns>
        internal virtual int GetProfileData(int itemNo, int refNo, out byte[] proFile)
        {
            byte[] send = new byte[0];

            // The fixed argument 3 selects the kind of measurement data; the waveform bytes go
            // straight to proFile with no parsing.
            int result = model.comm.SendRecv(model.commId.CmdGetMeasData, itemNo, refNo, 3, send, out proFile);
            return result;
        }
        #endregion

        #endregion
    }
}
