/*
 * Controls the device's logging over the shared connection. It starts, stops and polls image and
 * measurement logging, counts and fetches stored images, clears logs and statistics, and routes
 * pushed notifications to caller handlers. Each request carries an empty payload. Where a value
 * comes back, the first four reply bytes are read as an int, but only when the call returned
 * CommErr.Normal. The LoggingKind argument sent with start, stop and status commands picks which
 * log is meant. For notifications, Begin installs a private forwarder on the connection and keeps
 * the caller's handler; End removes both.
 */
using System;

namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    /// <summary>
    /// ロギング制御
    /// </summary>
    internal class Logging
    {
        #region 列挙型定義

        /// <summary>
        /// ロギング種別
        /// </summary>
        private enum LoggingKind
        {
            /// <summary>
            /// ロギング画像
            /// </summary>
            IMAGE = 0,

            /// <summary>
            /// ロギングデータ
            /// </summary>
            DATA = 1,

            /// <summary>
            /// マスター画像
            /// </summary>
            MASTER = 3
        }

        #endregion
        #region 内部変数

        /// <summary>
        /// センサモデル情報への参照を保持する
        /// </summary>
        private SensorModel model;

        /// <summary>
        /// Caller's handler for logging image notifications. BeginGetLoggingImage sets it,
        /// EndGetLoggingImage clears it, and GetLoggingImageOnAsk reads it.
        /// </summary>
        private LoggingImageDelegate loggingImageMethod;

        /// <summary>
        /// Caller's handler for logging data notifications, managed by BeginGetLoggingData and
        /// EndGetLoggingData and read by GetLoggingDataOnAsk.
        /// </summary>
        private LoggingDataDelegate loggingDataMethod;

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
        internal Logging(SensorModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// ロギング画像登録を開始する
        /// </summary>
        /// <returns></returns>
        internal int BeginLoggingImage()
        {
            byte[] send = new byte[0];

            // BeginLoggingMeasure uses the same start command; only the kind argument, IMAGE = 0,
            // tells the device which log to start.
            int result = model.comm.SendRecv(model.commId.CmdStartLogging, (int)LoggingKind.IMAGE, send, out recvData);
            return result;
        }

        /// <summary>
        /// ロギング画像登録を終了する
        /// </summary>
        /// <returns></returns>
        internal int EndLoggingImage()
        {
            byte[] send = new byte[0];

            int result = model.comm.SendRecv(model.commId.CmdStopLogging, (int)LoggingKind.IMAGE, send, out recvData);
            return result;
        }

        /// <summary>
        /// ロギング画像登録ステータスの取得
        /// </summary>
        /// <param name="status">ロギング画像登録ステータス 1：登録停止中 0：登録進行中</param>
        /// <returns></returns>
        internal int GetLoggingImageStatus(out int status)
        {
            // Preset to 1 (stopped) so that a failed request reports logging as not running. On
            // success it is replaced by the int at the start of the reply.
            status = 1;
            byte[] send = new byte[0];

            int result = model.comm.SendRecv(model.commId.CmdGetLoggingStatus, (int)LoggingKind.IMAGE , send, out recvData);

            if (result == CommErr.Normal)
            {
                status = BitConverter.ToInt32(recvData, 0);
            }
            return result;
        }

        /// <summary>
        /// ロギングデータ登録を開始する
        /// </summary>
        /// <returns></returns>
        internal int BeginLoggingMeasure()
        {
            byte[] send = new byte[0];

            int result = model.comm.SendRecv(model.commId.CmdStartLogging, (int)LoggingKind.DATA, send, out recvData);
            return result;
        }

        /// <summary>
        /// ロギングデータ登録を終了する
        /// </summary>
        /// <returns></returns>
        internal int EndLoggingMeasure()
        {
            byte[] send = new byte[0];

            int result = model.comm.SendRecv(model.commId.CmdStopLogging, (int)LoggingKind.DATA, send, out recvData);
            return result;
        }

        /// <summary>
        /// マスター画像登録を終了する
        /// </summary>
        /// <returns></returns>
        internal int EndLoggingMaster()
        {
            byte[] send = new byte[0];

            // Within this class MASTER (3) appears only in this stop command; no method here
            // starts it.
            int result = model.comm.SendRecv(model.commId.CmdStopLogging, (int)LoggingKind.MASTER, send, out recvData);
            return result;
        }

        /// <summary>
        /// ロギング計測登録ステータスの取得
        /// </summary>
        /// <param name="status">ロギング計測登録ステータス 1：登録停止中 0：登録進行中</param>
        /// <returns></returns>
        internal int GetLoggingMeasureStatus(out int status)
        {
            // Defaults to stopped (1) when the request fails. Kind DATA = 1 selects the
            // measurement log.
            status = 1;
            byte[] send = new byte[0];

            int result = model.comm.SendRecv(model.commId.CmdGetLoggingStatus, (int)LoggingKind.DATA , send, out recvData);

            if (result == CommErr.Normal)
            {
                status = BitConverter.ToInt32(recvData, 0);
            }
            return result;
        }

        /// <summary>
        /// 取得を開始する
        /// </summary>
        /// <param name="method">呼び出し関数名</param>
        /// <returns></returns>
        internal int BeginGetLoggingImage(LoggingImageDelegate method)
        {
            // The caller's handler is stored before the forwarder is attached, so a notification
            // that arrives right after attachment already finds it. Calling this again replaces
            // the earlier handler.
            loggingImageMethod = method;
            model.comm.loggingImageMethod = new DelegateGetLoggingImageOnAsk(this.GetLoggingImageOnAsk);

            return CommErr.Normal;
        }

        /// <summary>
        /// ロギング画像登録枚数を取得する
        /// </summary>
        /// <param name="count">ロギング画像登録枚数</param>
        /// <returns></returns>
        internal int GetLoggingImageCount(out int count)
        {
            // -1 means "not read" if the request fails, which keeps it apart from a real count of
            // zero.
            count = -1;
            byte[] send = new byte[0];

            int result = model.comm.SendRecv(model.commId.CmdGetLogImageNum, send, out recvData);

            if (result == CommErr.Normal)
            {
                count = BitConverter.ToInt32(recvData, 0);
            }

            return result;
        }

        /// <summary>
        /// ロギング画像を取得する
        /// </summary>
        /// <param name="count">取得枚数</param>
        /// <param name="logImages">ロギング画像</param>
        /// <returns></returns>
        internal int GetLoggingImage(int count, out byte[] logImages)
        {
            logImages = new byte[0];
            byte[] send = new byte[0];

            // Two-step fetch. The first request asks for count images, and its reply's first four
            // bytes give receiveCount, the amount passed to the second request. If receiveCount is
            // zero or negative, the second request is skipped: logImages stays empty and the
            // result is still Normal.
            int result = model.comm.SendRecv(model.commId.CmdAskGetMultiLogImage, count, send, out recvData);

            if (result == CommErr.Normal)
            {
                int receiveCount = BitConverter.ToInt32(recvData, 0);

                if (receiveCount > 0)
                {
                    // Image bytes arrive directly in logImages, with receiveCount passed as the
                    // size argument.
                    result = model.comm.SendRecv(model.commId.CmdGetMultiLogImage, send, out logImages, receiveCount);
                }
            }

            return result;
        }

        /// <summary>
        /// 取得を停止する
        /// </summary>
        /// <returns></returns>
        internal int EndGetLoggingImage()
        {
            // The forwarder is detached from the connection first, so no new calls reach it. A
            // call already running either sees the handler or sees null and does nothing.
            model.comm.loggingImageMethod = null;
            loggingImageMethod = null;

            return CommErr.Normal;
        }

        /// <summary>
        /// 取得を開始する
        /// </summary>
        /// <param name="method">呼び出し関数名</param>
        /// <returns></returns>
        internal int BeginGetLoggingData(LoggingDataDelegate method)
        {
            // Works like BeginGetLoggingImage, but for data notifications; a second call replaces
            // the earlier handler.
            loggingDataMethod = method;
            model.comm.loggingDataMethod = new DelegateGetLoggingDataOnAsk(this.GetLoggingDataOnAsk);

            return CommErr.Normal;
        }

        /// <summary>
        /// ロギング計測枚数を取得する
        /// </summary>
        /// <param name="count">ロギング計測枚数</param>
        /// <returns></returns>
        internal int GetLoggingDataCount(out int count)
        {
            // Stays -1 if the request fails, as in GetLoggingImageCount.
            count = -1;
            byte[] send = new byte[0];

            int result = model.comm.SendRecv(model.commId.CmdGetLogDataNum, send, out recvData);

            if (result == CommErr.Normal)
            {
                count = BitConverter.ToInt32(recvData, 0);
            }

            return result;
        }

        /// <summary>
        /// 取得を停止する
        /// </summary>
        /// <returns></returns>
        internal int EndGetLoggingData()
        {
            model.comm.loggingDataMethod = null;
            loggingDataMethod = null;

            return CommErr.Normal;
        }

        /// <summary>
        /// 診断統計情報をクリアする
        /// </summary>
        /// <returns></returns>
        internal int ClearLoggingStatistics()
        {
            byte[] send = new byte[0];

            // The reply is stored in recvData but not read; only the result code is returned.
            int result = model.comm.SendRecv(model.commId.CmdClrMeasureCount, send, out recvData);
            return result;
        }

        /// <summary>
        /// 診断統計情報を取得する
        /// </summary>
        /// <param name="kind">統計種別</param>
        /// <param name="statistics">診断統計情報</param>
        /// <returns></returns>
        internal int GetLoggingStatistic(int kind, out byte[] statistics)
        {
            byte[] send = new byte[0];

            // The raw reply goes back through statistics without parsing, so the caller decodes
            // it.
            int result = model.comm.SendRecv(model.commId.CmdGetMeasureCount, send, out statistics);
            return result;
        }

        /// <summary>
        /// ロギング画像を全削除する
        /// </summary>
        /// <returns></returns>
        internal int ClearLoggingImage()
        {
            byte[] send = new byte[0];

            int result = model.comm.SendRecv(model.commId.CmdClrLogImage, send, out recvData);
            return result;
        }

        /// <summary>
        /// ロギング計測を全削除する
        /// </summary>
        /// <returns></returns>
        internal int ClearLoggingMeasure()
        {
            byte[] send = new byte[0];

            int result = model.comm.SendRecv(model.commId.CmdClrLogData, send, out recvData);
            return result;
        }

        /// <summary>
        /// 検査画像取得通知受信時に依頼された呼び出し関数を呼び出す
        /// </summary>
        /// <param name="sender">センサ</param>
        /// <param name="data">検査画像バイナリ</param>
        private void GetLoggingImageOnAsk(VisionComm sender, byte[] data)
        {
            // The field is copied to a local before the null check. If EndGetLoggingImage clears
            // the field between the check and the call, no null delegate is invoked.
            LoggingImageDelegate method = loggingImageMethod;
            if (method != null)
            {
                method(sender, data);
            }
        }

        /// <summary>
        /// ロギングデータ取得通知受信時に依頼された呼び出し関数を呼び出す
        /// </summary>
        /// <param name="sender">センサ</param>
        /// <param name="data">ロギングデータバイナリ</param>
        private void GetLoggingDataOnAsk(VisionComm sender, byte[] data)
        {
            // Same local-copy guard as the image forwarder, for the data handler.
            LoggingDataDelegate method = loggingDataMethod;
            if (method != null)
            {
                method(sender, data);
            }
        }
        #endregion
    }
}
