/*
 * Sends a sensor firmware image to the device in two requests. The first is a 20-byte header,
 * built from UpdateSensorInfo and the image length, that asks for permission to write. Only if
 * that request succeeds is the image itself sent. The image transfer runs under a longer timeout
 * taken from settings, and the connection's previous timeout is set back afterwards.
 */
using System;
using System.Text;
using Omron.Evtarel.Modules.SmartMotion.Communicate.Properties;

namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    /// <summary>
    /// センサ本体ファーム更新情報
    /// </summary>
    public class UpdateSensorInfo
    {
        /// <summary>
        /// 書き込みアドレス .
        /// </summary>
        public uint WriteAddress
        {
            // Packed into bytes 0–3 of the 20-byte write request header.
            get;
            set;
        }

        /// <summary>
        /// データのSUM値 .
        /// </summary>
        public uint FileDataSum
        {
            // Packed into bytes 8–11 of the header. The caller supplies this value;
            // UpdateSensorSoft does not compute it from the image.
            get;
            set;
        }

        /// <summary>
        /// データのXOR値 .
        /// </summary>
        public uint FileDataXor
        {
            // Packed into bytes 12–15 of the header.
            get;
            set;
        }

        /// <summary>
        /// 書き込みデータ有無フラグ(0なら書き込みデータなし、1なら書き込みデータあり) .
        /// </summary>
        public uint WriteFlag
        {
            // Packed into bytes 16–19 of the header.
            get;
            set;
        }

        /// <summary>
        /// コンストラクター
        /// </summary>
        public UpdateSensorInfo()
        {

        }
    }

    /// <summary>
    /// ツール制御
    /// </summary>
    internal class Tool
    {
        #region 内部変数


        /// <summary>
        /// センサモデル情報への参照を保持する
        /// </summary>
        private SensorModel model;

        /// <summary>
        /// 受信データ用バッファ
        /// </summary>
        private byte[] recvData = new byte[1000];

        #endregion

        #region 内部メソッド

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="model"></param>
        internal Tool(SensorModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// センサ本体ファームを更新する
        /// </summary>
        /// <param name="info">UpdateSensorInfo構造体</param>
        /// <param name="data">バイナリイメージデータ</param>
        /// <returns></returns>
        internal int UpdateSensorSoft(UpdateSensorInfo info, byte[] data)
        {
            byte[] send = new byte[20];
            // Header layout is four bytes per field in host byte order: address at 0, image length
            // at 4, sum at 8, XOR at 12 and write flag at 16. For a 1024-byte image, bytes 4–7
            // hold the int 1024. data must not be null, since data.Length is read.
            byte[] wk = BitConverter.GetBytes(info.WriteAddress);
            Array.Copy(wk, send, wk.Length);

            wk = BitConverter.GetBytes(data.Length);
            Array.Copy(wk, 0, send, 4, wk.Length);
            wk = BitConverter.GetBytes(info.FileDataSum);
            Array.Copy(wk, 0, send, 8, wk.Length);
            wk = BitConverter.GetBytes(info.FileDataXor);
            Array.Copy(wk, 0, send, 12, wk.Length);
            wk = BitConverter.GetBytes(info.WriteFlag);
            Array.Copy(wk, 0, send, 16, wk.Length);

            // 書き込み申請要求
            int result = model.comm.SendRecv(model.commId.CmdFlashAskWriteData, send, out recvData);
            
            // If the write request fails or is refused, the image is never sent and that failing
            // code is returned as is.
            if (result == CommErr.Normal)
            {
                // 書き込みに時間がかかるため、タイムアウト設定を変更
                int timeOut = model.comm.commTimeOut;
                // The old value is saved before the swap so that the shared connection gets back
                // the timeout its other commands use.
                model.comm.commTimeOut = Properties.Settings.Default.UpdateSensorTimeout;
                // 書き込み実行要求
                result = model.comm.SendRecv(model.commId.CmdFlashExeWriteData, data, out recvData);
                // タイムアウトを変更前の値に戻す
                model.comm.commTimeOut = timeOut;
            }

            return result;
        }
        #endregion
    }
}
