/*
 * Reads and writes settings of one output item on the device. BeginSettingParameter fixes the item
 * number, and every later request sends it. A session opens with BeginSettingParameter, which
 * sends a backup request for all of the item's settings. It then gets or sets parameters by
 * reference number and type tag, moves file-style data or runs teaching, and ends with
 * EndSettingParameter, which keeps or discards the changes. Reads decode the reply only on
 * CommErr.Normal and otherwise return a default. Writes pick a synchronous or an asynchronous
 * command.
 */
using System;
using System.Text;

namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    /// <summary>
    /// 出力単位のプロセス制御
    /// </summary>
    internal class OutItem : ProcItem
    {

        #region 内部変数

        /// <summary>
        /// 項目No.
        /// </summary>
        int itemNo = 0;

        #endregion

        #region 内部メソッド
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="model"></param>
        internal OutItem(SensorModel model) : base(model)
        {
        }

        #region 計測コンフィグ要求の引数取得系


        /// <summary>
        /// 直近コンフィグ要求時の引数を保存・取得する
        /// </summary>
        /// <param name="itemNo">項目No.</param>
        /// <returns></returns>
        internal override int BeginSettingParameter(int itemNo)
        {
            // Call this first: every request below sends this item number, and until it is set
            // they address item 0.
            this.itemNo = itemNo;

            byte[] send = new byte[0];

            // Backup.ALL (0) is the only backup scope defined. It is paired with
            // EndSettingParameter, which closes the backup for the same item number.
            int result = model.comm.SendRecv(model.commId.CmdBackupStartOutUnit, this.itemNo, (int)Backup.ALL, send, out recvData);

            return result;
        }

        /// <summary>
        /// 直近コンフィグ要求時の引数を破棄する（BeginSetting以後の処理で決定された結果を反映したものをぬく）
        /// </summary>
        /// <param name="mode">true:データを反映する,false:データを反映しない</param>
        /// <returns></returns>
        internal override int EndSettingParameter(bool mode)
        {
            byte[] send = new byte[0];
            int result = CommErr.Normal;

            // true sends ReflectSetting.OK (0) to keep the changes made since
            // BeginSettingParameter; false sends CANCEL (1).
            if (mode)
            {
                result = model.comm.SendRecv(model.commId.CmdBackupEndOutUnit, itemNo, (int)ReflectSetting.OK, send, out recvData);
            }
            else
            {
                result = model.comm.SendRecv(model.commId.CmdBackupEndOutUnit, itemNo, (int)ReflectSetting.CANCEL, send, out recvData);
            }

            return result;
        }
        #endregion

        #region パラメータの取得・設定系

        /// <summary>
        /// パラメータ取得(int)
        /// </summary>
        /// <param name="refNo">参照NO</param>
        /// <param name="data">データ</param>
        /// <returns></returns>
        internal override int GetItemParameter(int refNo, out int data)
        {
            // Stays 0 if the request fails. On success it is the first four reply bytes read as an
            // int.
            data = 0;

            byte[] send = new byte[0];

            int result = model.comm.SendRecv(model.commId.CmdGetOutData, itemNo, refNo, (int)DataType.TYPE_INT, send, out recvData);

            if (result == CommErr.Normal)
            {
                data = BitConverter.ToInt32(recvData, 0);
            }
            return result;
        }

        /// <summary>
        /// パラメータ取得(double)
        /// </summary>
        /// <param name="refNo">参照NO</param>
        /// <param name="data">データ</param>
        /// <returns></returns>
        internal override int GetItemParameter(int refNo, out double data)
        {
            // Stays 0 on failure. On success it is the first eight reply bytes read as a double.
            data = 0;

            byte[] send = new byte[0];

            int result = model.comm.SendRecv(model.commId.CmdGetOutData, itemNo, refNo, (int)DataType.TYPE_DOUBLE, send, out recvData);

            if (result == CommErr.Normal)
            {
                data = BitConverter.ToDouble(recvData, 0);
            }
            return result;
        }

        /// <summary>
        /// パラメータ取得(string)
        /// </summary>
        /// <param name="refNo">参照NO</param>
        /// <param name="data">データ</param>
        /// <returns></returns>
        internal override int GetItemParameter(int refNo, out string data)
        {
            data = String.Empty;

            byte[] send = new byte[0];

            int result = model.comm.SendRecv(model.commId.CmdGetOutData, itemNo, refNo, (int)DataType.TYPE_CHAR, send, out recvData);

            if (result == CommErr.Normal)
            {
                // The reply is read as ASCII and trailing NUL padding is stripped, so bytes 41 42
                // 00 00 give "AB". A NUL in the middle is kept.
                data = Encoding.ASCII.GetString(recvData).TrimEnd('\0');
            }

            return result;
        }

        /// <summary>
        /// パラメータ取得(string)
        /// </summary>
        /// <param name="refNo">参照NO</param>
        /// <param name="data">データ</param>
        /// <returns></returns>
        internal override int GetItemParameterUnicode(int refNo, out string data)
        {
            data = String.Empty;

            byte[] send = new byte[0];

            int result = model.comm.SendRecv(model.commId.CmdGetOutData, itemNo, refNo, (int)DataType.TYPE_TCHAR, send, out recvData);

            if (result == CommErr.Normal)
            {
                // TYPE_TCHAR replies are read as UTF-16 little-endian (Encoding.Unicode), two
                // bytes per character, with trailing NUL characters removed.
                data = Encoding.Unicode.GetString(recvData).TrimEnd('\0');
            }

            return result;
        }

        /// <summary>
        /// パラメータ設定(int)
        /// </summary>
        /// <param name="refNo">参照NO</param>
        /// <param name="data">データ</param>
        /// <param name="noSync">同期設定/非同期設定</param>
        /// <returns></returns>
        internal override int SetItemParameter(int refNo, int data, bool noSync)
        {
            byte[] send = new byte[0];

            int result = CommErr.Normal;

            if (noSync)
            {
                // For an int, the value travels as a separate command argument and the payload
                // stays empty. noSync true picks the asynchronous command, which gets an extra
                // trailing true argument.
                result = model.comm.SendRecv(model.commId.CmdSetOutAsync, itemNo, refNo, (int)DataType.TYPE_INT, data, send, out recvData, true);
            }
            else
            {
                result = model.comm.SendRecv(model.commId.CmdSetOutData, itemNo, refNo, (int)DataType.TYPE_INT, data, send, out recvData);
            }

            return result;
        }

        /// <summary>
        /// パラメータ設定(double)
        /// </summary>
        /// <param name="refNo">参照NO</param>
        /// <param name="data">データ</param>
        /// <param name="noSync">同期設定/非同期設定</param>
        /// <returns></returns>
        internal override int SetItemParameter(int refNo, double data, bool noSync)
        {
            // Unlike the int overload, a double travels in the payload as its eight BitConverter
            // bytes.
            byte[] send = BitConverter.GetBytes(data);

            int result = CommErr.Normal;

            if (noSync)
            {
                result = model.comm.SendRecv(model.commId.CmdSetOutAsync, itemNo, refNo, (int)DataType.TYPE_DOUBLE, send, out recvData, true);
            }
            else
            {
                result = model.comm.SendRecv(model.commId.CmdSetOutData, itemNo, refNo, (int)DataType.TYPE_DOUBLE, send, out recvData);
            }

            return result;
        }

        /// <summary>
        /// パラメータ設定(string)
        /// </summary>
        /// <param name="refNo">参照NO</param>
        /// <param name="data">データ</param>
        /// <param name="noSync">同期設定/非同期設定</param>
        /// <returns></returns>
        internal override int SetItemParameter(int refNo, string data, bool noSync)
        {
            // Sent as ASCII bytes plus one zero terminator, so "AB" becomes 41 42 00, three bytes.
            // Characters outside ASCII encode as '?'. data must not be null.
            byte[] wk = Encoding.ASCII.GetBytes(data);
            byte[] send = new byte[wk.Length + 1];
            Array.Copy(wk, send, wk.Length);

            int result = CommErr.Normal;

            if (noSync)
            {
                result = model.comm.SendRecv(model.commId.CmdSetOutAsync, itemNo, refNo, (int)DataType.TYPE_CHAR, send, out recvData, true);
            }
            else
            {
                result = model.comm.SendRecv(model.commId.CmdSetOutData, itemNo, refNo, (int)DataType.TYPE_CHAR, send, out recvData);
            }

            return result;
        }

        /// <summary>
        /// パラメータ設定(string)
        /// </summary>
        /// <param name="refNo">参照NO</param>
        /// <param name="data">データ</param>
        /// <param name="noSync">同期設定/非同期設定</param>
        /// <returns></returns>
        internal override int SetItemParameterUnicode(int refNo, string data, bool noSync)
        {
            // Sent as UTF-16 bytes plus a two-byte zero terminator, so "AB" becomes 41 00 42 00 00
            // 00, six bytes.
            byte[] wk = Encoding.Unicode.GetBytes(data);
            byte[] send = new byte[wk.Length + 2];
            Array.Copy(wk, send, wk.Length);

            int result = CommErr.Normal;

            if (noSync)
            {
                result = model.comm.SendRecv(model.commId.CmdSetOutAsync, itemNo, refNo, (int)DataType.TYPE_TCHAR, send, out recvData, true);
            }
            else
            {
                result = model.comm.SendRecv(model.commId.CmdSetOutData, itemNo, refNo, (int)DataType.TYPE_TCHAR, send, out recvData);
            }

            return result;
        }

        #endregion

        #region ファイル形式のパラメータの取得・設定系

        /// <summary>
        /// ファイル形式のパラメータ取得
        /// </summary>
        /// <param name="figNo">パラメータNO</param>
        /// <param name="figData">パラメータバイナリ</param>
        /// <returns></returns>
        internal override int GetFigureData(int figNo, out byte[] figData)
        {
            byte[] send = new byte[0];

            // figNo picks the file-style parameter; the device reply becomes figData unchanged.
            int result = model.comm.SendRecv(model.commId.CmdGetOutFig, itemNo, figNo, send, out figData);

            return result;
        }

        /// <summary>
        /// ファイル形式のパラメータ設定
        /// </summary>
        /// <param name="figNo">パラメータNo.</param>
        /// <param name="figData">パラメータバイナリ</param>
        /// <returns></returns>
        internal override int SetFigureData(int figNo, byte[] figData)
        {
            // figData is sent unchanged as the payload. The reply lands in recvData and is not
            // read.
            int result = model.comm.SendRecv(model.commId.CmdSetOutFig, itemNo, figNo, figData, out recvData);

            return result;
        }

        #endregion

        #region ティーチング系(基準値/目標値ティーチング、高度な設定ティーチング)
        /// <summary>
        /// ティーチングを行う。
        /// </summary>
        /// <returns></returns>
        internal override int ExecTeach()
        {
            byte[] send = new byte[0];

            // TEACH_NO (0), inherited from ProcItem, is sent as the teaching target together with
            // the stored item number.
            int result = model.comm.SendRecv(model.commId.CmdTeachOutput, itemNo, TEACH_NO, send, out recvData);

            return result;
        }
        #endregion

        #endregion
    }
}
