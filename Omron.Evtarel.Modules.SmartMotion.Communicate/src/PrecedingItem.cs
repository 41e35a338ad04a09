/*
 * Reads and writes settings of one preceding item on the device, using the same call pattern as
 * OutItem but its own Pre command set. BeginSettingParameter stores the item number used by every
 * later request and sends a backup request for all of the item's settings. Parameters are read or
 * written by reference number and type tag, file-style data moves as raw bytes, and teaching can
 * run. EndSettingParameter then keeps or discards the session's changes. Reads fill their output
 * only on CommErr.Normal; writes choose a synchronous or an asynchronous command.
 */
using System;
using System.Text;

namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    /// <summary>
    /// 前置単位のプロセス制御
    /// </summary>
    internal class PrecedingItem : ProcItem 
    {
        #region 内部変数

        /// <summary>
        /// 項目No.
        /// </summary>
        int itemNo;

        #endregion

        #region 内部メソッド

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="model"></param>
        internal PrecedingItem(SensorModel  model)
            : base(model)
        {


        }

        #region 計測コンフィグ要求の引数取得系

        /// <summary>
        /// 直近コンフィグ要求時の引数を取得する
        /// </summary>
        /// <param name="itemNo">項目No.</param>
        /// <returns></returns>
        internal override int BeginSettingParameter(int itemNo)
        {
            // Call this first: the itemNo field starts at the language default of 0, and every
            // later request sends it.
            this.itemNo = itemNo;

            byte[] send = new byte[0];

            // Backup.ALL (0) asks for all of the item's settings. EndSettingParameter later closes
            // this backup for the same item.
            int result = model.comm.SendRecv(model.commId.CmdBackupStartPreUnit, this.itemNo, (int)Backup.ALL, send, out recvData);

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

            // true keeps the changes by sending ReflectSetting.OK (0); false discards them by
            // sending CANCEL (1).
            if (mode)
            {
                result = model.comm.SendRecv(model.commId.CmdBackupEndPreUnit, itemNo, (int)ReflectSetting.OK, send, out recvData);
            }
            else
            {
                result = model.comm.SendRecv(model.commId.CmdBackupEndPreUnit, itemNo, (int)ReflectSetting.CANCEL, send, out recvData);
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
            // Returns 0 if the request fails. Otherwise the value is the int in the first four
            // reply bytes.
            data = 0;

            byte[] send = new byte[0];

            int result = model.comm.SendRecv(model.commId.CmdGetPreData, itemNo, refNo, (int)DataType.TYPE_INT, send, out recvData);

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
            // Returns 0 if the request fails. Otherwise the value is the double in the first eight
            // reply bytes.
            data = 0;

            byte[] send = new byte[0];

            int result = model.comm.SendRecv(model.commId.CmdGetPreData, itemNo, refNo, (int)DataType.TYPE_DOUBLE, send, out recvData);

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

            int result = model.comm.SendRecv(model.commId.CmdGetPreData, itemNo, refNo, (int)DataType.TYPE_CHAR, send, out recvData);

            if (result == CommErr.Normal)
            {
                // The reply is read as ASCII and trailing NULs are trimmed, so 58 59 00 gives
                // "XY".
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

            int result = model.comm.SendRecv(model.commId.CmdGetPreData, itemNo, refNo, (int)DataType.TYPE_TCHAR, send, out recvData);

            if (result == CommErr.Normal)
            {
                // TYPE_TCHAR data is UTF-16 little-endian, two bytes per character, with trailing
                // NUL characters trimmed.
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
                // The int goes as a command argument with an empty payload. The asynchronous
                // command also takes a trailing true argument that the synchronous one lacks.
                result = model.comm.SendRecv(model.commId.CmdSetPreAsync, itemNo, refNo, (int)DataType.TYPE_INT, data, send, out recvData, true);
            }
            else
            {
                result = model.comm.SendRecv(model.commId.CmdSetPreData, itemNo, refNo, (int)DataType.TYPE_INT, data, send, out recvData);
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
            // The double's eight BitConverter bytes form the payload, whereas the int overload
            // sends its value as an argument.
            byte[] send = BitConverter.GetBytes(data);

            int result = CommErr.Normal;

            if (noSync)
            {
                result = model.comm.SendRecv(model.commId.CmdSetPreAsync, itemNo, refNo, (int)DataType.TYPE_DOUBLE, send, out recvData, true);
            }
            else
            {
                result = model.comm.SendRecv(model.commId.CmdSetPreData, itemNo, refNo, (int)DataType.TYPE_DOUBLE, send, out recvData);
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
            // The ASCII bytes are followed by one zero byte, so "XY" is sent as 58 59 00.
            // Non-ASCII characters become '?'.
            byte[] wk = Encoding.ASCII.GetBytes(data);
            byte[] send = new byte[wk.Length + 1];
            Array.Copy(wk, send, wk.Length);

            int result = CommErr.Normal;

            if (noSync)
            {
                result = model.comm.SendRecv(model.commId.CmdSetPreAsync, itemNo, refNo, (int)DataType.TYPE_CHAR, send, out recvData, true);
            }
            else
            {
                result = model.comm.SendRecv(model.commId.CmdSetPreData, itemNo, refNo, (int)DataType.TYPE_CHAR, send, out recvData);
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
            // UTF-16 bytes are followed by two zero bytes as terminator, so "XY" is sent as 58 00
            // 59 00 00 00.
            byte[] wk = Encoding.Unicode.GetBytes(data);
            byte[] send = new byte[wk.Length + 2];
            Array.Copy(wk, send, wk.Length);

            int result = CommErr.Normal;

            if (noSync)
            {
                result = model.comm.SendRecv(model.commId.CmdSetPreAsync, itemNo, refNo, (int)DataType.TYPE_TCHAR, send, out recvData, true);
            }
            else
            {
                result = model.comm.SendRecv(model.commId.CmdSetPreData, itemNo, refNo, (int)DataType.TYPE_TCHAR, send, out recvData);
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
            figData = new byte[0];

            byte[] send = new byte[0];

            // figData ends up holding whatever reply the command returns for figNo.
            int result = model.comm.SendRecv(model.commId.CmdGetPreFig, itemNo, figNo, send, out figData);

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
            // The caller's bytes go out unchanged. Only the result code is returned; the reply
            // itself is not read.
            int result = model.comm.SendRecv(model.commId.CmdSetPreFig, itemNo, figNo, figData, out recvData);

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

            // Teaches the stored item with target TEACH_NO (0). The item number comes from
            // BeginSettingParameter.
            int result = model.comm.SendRecv(model.commId.CmdTeachPreUnit, itemNo, TEACH_NO, send, out recvData);

            return result;
        }
        #endregion

        #endregion
    }
}
