/*
 * Wraps a sensor model's communication channel to run a calibration session and to read and write
 * values addressed by a reference ID. BeginSettingCalibration records the scene currently running
 * and switches the device to the numbered calibration. EndSettingCalibration switches back to that
 * recorded scene. A flag makes each of them do nothing when the session is already in the state it
 * would set. The GetCalibrationParameter and SetCalibrationParameter overloads each issue one
 * get-data or set-data command, pick the data type code from the C# type, and decode or encode the
 * value with BitConverter; every method returns the SendRecv status and reuses the shared send and
 * receive buffer fields.
 */
using System;
using System.Text;

namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    /// <summary>
    /// The calibration state lives in each instance, so Begin and End must be called on the same
    /// instance for End to know which scene to restore.
    /// </summary>
    internal class Calibration
    {
        #region Constant or read-only declarations
        /// <summary>
        /// Unit number sent, cast to a byte, as the unit argument of every get-data and set-data
        /// command.
        /// </summary>
        private const int UNIT_NO = 0;
        #endregion

        #region Variables declarations
        /// <summary>
        /// Supplies both the communication object used for SendRecv and the set of command IDs; it
        /// is set once in the constructor.
        /// </summary>
        private SensorModel model;
        /// <summary>
        /// Scene that was running when BeginSettingCalibration last read it; EndSettingCalibration
        /// switches back to this number.
        /// </summary>
        private int sceneNo;
        private byte[] sendData;
        /// <summary>
        /// The 1000-byte array only lasts until the first call, because each SendRecv replaces it
        /// through its out argument with that command's response.
        /// </summary>
        private byte[] recvData = new byte[1000];
        /// <summary>
        /// True between a successful switch into calibration and a successful switch back; it
        /// changes only when SendRecv reports CommErr.Normal, so a failed switch keeps the previous
        /// state.
        /// </summary>
        private bool runBeginSettingCalibration = false;

        #endregion

        #region Constructors & Destructors
        /// <summary>
        /// Holds on to the model only; no command is sent until a method is called.
        /// </summary>
        internal Calibration(SensorModel model)
        {
            this.model = model;
        }
        #endregion

        #region Method

        /// <summary>
        /// バッチ/キャリブレーション開始処理
        /// <param name="calibrationNo">バッチ/キャリブレーションの実行番号
        /// <return>正常終了　成功時：CX_SUCCESS　失敗：エラーコード
        /// </summary>
        internal int BeginSettingCalibration(int calibrationNo)
        {
            // キャリブ実行状態ならコマンドは送らずに抜ける
            if (this.runBeginSettingCalibration)
            {
                // Returning success here makes repeated calls harmless: the scene number saved on
                // the first call is kept, so End still returns to the scene from before the first
                // Begin.
                return CommErr.Normal;
            }

            // 現在実行上のシーン番号を取得する
            this.sendData = new byte[0];
            // The reply's first four bytes are read as the scene number in the platform's byte
            // order, so a reply shorter than four bytes makes BitConverter throw.
            int r = this.model.comm.SendRecv(this.model.commId.CmdGetScnNo, this.sendData, out this.recvData);
            if (r != CommErr.Normal)
            {
                // If the scene query fails, nothing is switched and the flag stays false.
                return r;
            }
            this.sceneNo = BitConverter.ToInt32(this.recvData, 0);

            // 現在実行上のシーンからキャリブレーションに切り替える
            this.sendData = new byte[0];
            // The arguments 1 and calibrationNo select the calibration target, while End sends 0
            // with the saved scene. If this switch fails, sceneNo has already been overwritten but
            // the flag stays false, so a later Begin queries the scene again.
            r = this.model.comm.SendRecv(this.model.commId.CmdSwicthCtrlScnGrp, 1, calibrationNo, this.sendData, out this.recvData);

            if (r == CommErr.Normal)
            {
                this.runBeginSettingCalibration = true;
            }
            return r;
        }

        /// <summary>
        /// バッチ/キャリブレーション終了処理
        /// <return>正常終了　成功時：CX_SUCCESS　失敗：エラーコード
        /// </summary>
        internal int EndSettingCalibration()
        {
            // キャリブ実行状態でなければコマンドは送らずに抜ける
            if (this.runBeginSettingCalibration == false)
            {
                return CommErr.Normal;
            }

            // キャリブ実行状態から開始前のシーンに戻る
            this.sendData = new byte[0];
            // Sends 0 and the scene number saved by Begin. On failure the flag stays true, so End
            // can be retried and a new Begin still returns success without sending.
            int r = this.model.comm.SendRecv(this.model.commId.CmdSwicthCtrlScnGrp, 0, this.sceneNo, this.sendData, out this.recvData);

            if (r == CommErr.Normal)
            {
                this.runBeginSettingCalibration = false;
            }
            return r;
        }

        #region ビジョンアプリケーションの処理結果を取得処理
        /// <summary>
        /// 計測結果(Int型)取得処理（メインシーン）
        /// <param name="refId">データ参照用ID
        /// <param name="data">Int型計測結果
        /// <return>正常終了　成功時：CX_SUCCESS　失敗：エラーコード
        /// </summary>
        internal int GetCalibrationParameter(int refId, out int data)
        {
            // Zero is what the caller gets when the command fails.
            data = 0;

            this.sendData = new byte[0];

            // Main-scene form of the command: unit, reference ID and type code only, without the
            // scene selector that the calibNo overloads add.
            int r = this.model.comm.SendRecv(this.model.commId.CmdGetOutData, (byte)UNIT_NO, refId, (byte)DataType.TYPE_INT, this.sendData, out this.recvData);

            if (r == CommErr.Normal)
            {
                // Requires at least four response bytes, read in the platform's byte order.
                data = BitConverter.ToInt32(this.recvData, 0);
            }

            return r;
        }

        /// <summary>
        /// 計測結果(unsigned int(32bit)型)取得処理（メインシーン）
        /// <param name="refId">データ参照用ID
        /// <param name="data">unsigned int(32bit)型計測結果
        /// <return>正常終了　成功時：CX_SUCCESS　失敗：エラーコード
        /// </summary>
        internal int GetCalibrationParameter(int refId, out UInt32 data)
        {
            data = 0;

            this.sendData = new byte[0];

            // The device is asked for TYPE_DOUBLE, not an integer type; the value is narrowed only
            // after it arrives.
            int r = this.model.comm.SendRecv(this.model.commId.CmdGetOutData, (byte)UNIT_NO, refId, (byte)DataType.TYPE_DOUBLE, this.sendData, out this.recvData);

            if (r == CommErr.Normal)
            {
                // The cast truncates toward zero, so a reply of 12.7 yields 12.
                data = (UInt32)BitConverter.ToDouble(this.recvData, 0);
            }

            return r;
        }

        /// <summary>
        /// 計測結果(double型)取得処理（メインシーン）
        /// <param name="refId">データ参照用ID
        /// <param name="data">double型計測結果
        /// <return>正常終了　成功時：CX_SUCCESS　失敗：エラーコード
        /// </summary>
        internal int GetCalibrationParameter(int refId, out double data)
        {
            data = 0;

            this.sendData = new byte[0];

            int r = this.model.comm.SendRecv(this.model.commId.CmdGetOutData, (byte)UNIT_NO, refId, (byte)DataType.TYPE_DOUBLE, this.sendData, out this.recvData);

            if (r == CommErr.Normal)
            {
                // Requires at least eight response bytes.
                data = BitConverter.ToDouble(this.recvData, 0);
            }

            return r;
        }

        /// <summary>
        /// 計測結果(バイト列)取得処理（メインシーン）
        /// <param name="refId">データ参照用ID
        /// <param name="data">バイト列計測結果
        /// <return>正常終了　成功時：CX_SUCCESS　失敗：エラーコード
        /// </summary>
        internal int GetCalibrationParameter(int refId, out byte[] data)
        {
            // On failure the caller gets an empty array, not null.
            data = new byte[0];

            this.sendData = new byte[0];

            // Byte-array values use the TYPE_IPADDRESS code, and the whole response is returned
            // whatever its length.
            int r = this.model.comm.SendRecv(this.model.commId.CmdGetOutData, (byte)UNIT_NO, refId, (byte)DataType.TYPE_IPADDRESS, this.sendData, out this.recvData);

            if (r == CommErr.Normal)
            {
                // Copying into a new array keeps the result separate from the recvData field that
                // the next command replaces.
                data = new byte[this.recvData.Length];
                Array.Copy(this.recvData, data, this.recvData.Length);
            }

            return r;
        }


        /// <summary>
        /// 計測結果(Int型)取得処理（指定シーン）
        /// <param name="calibNo">取得するシーンの番号
        /// <param name="refId">データ参照用ID
        /// <param name="data">Int型計測結果
        /// <return>正常終了　成功時：CX_SUCCESS　失敗：エラーコード
        /// </summary>
        internal int GetCalibrationParameter(int calibNo, int refId, out int data)
        {
            data = 0;

            this.sendData = new byte[0];

            // Same command as the main-scene overload plus two more arguments: the byte 1 and
            // calibNo, which choose the scene to read from.
            int r = this.model.comm.SendRecv(this.model.commId.CmdGetOutData,
                                    (byte)UNIT_NO,
                                    refId,
                                    (byte)DataType.TYPE_INT,
                                    (byte)1,
                                    calibNo,
                                    this.sendData,
                                    out this.recvData);

            if (r == CommErr.Normal)
            {
                data = BitConverter.ToInt32(this.recvData, 0);
            }

            return r;
        }

        /// <summary>
        /// 計測結果(unsigned int(32bit)型)取得処理（指定シーン）
        /// <param name="calibNo">取得するシーンの番号
        /// <param name="refId">データ参照用ID
        /// <param name="data">unsigned int(32bit)型計測結果
        /// <return>正常終了　成功時：CX_SUCCESS　失敗：エラーコード
        /// </summary>
        internal int GetCalibrationParameter(int calibNo, int refId, out UInt32 data)
        {
            data = 0;

            this.sendData = new byte[0];

            int r = this.model.comm.SendRecv(this.model.commId.CmdGetOutData,
                                    (byte)UNIT_NO,
                                    refId,
                                    (byte)DataType.TYPE_DOUBLE,
                                    (byte)1,
                                    calibNo,
                                    this.sendData,
                                    out this.recvData);

            if (r == CommErr.Normal)
            {
                // Same double-to-UInt32 truncation as the main-scene overload, e.g. 7.99 becomes
                // 7.
                data = (UInt32)BitConverter.ToDouble(this.recvData, 0);
            }

            return r;
        }

        /// <summary>
        /// 計測結果(double型)取得処理（指定シーン）
        /// <param name="calibNo">取得するシーンの番号
        /// <param name="refId">データ参照用ID
        /// <param name="data">double型計測結果
        /// <return>正常終了　成功時：CX_SUCCESS　失敗：エラーコード
        /// </summary>
        internal int GetCalibrationParameter(int calibNo, int refId, out double data)
        {
            data = 0;

            this.sendData = new byte[0];

            int r = this.model.comm.SendRecv(this.model.commId.CmdGetOutData,
                                    (byte)UNIT_NO,
                                    refId,
                                    (byte)DataType.TYPE_DOUBLE,
                                    (byte)1,
                                    calibNo,
                                    this.sendData,
                                    out this.recvData);

            if (r == CommErr.Normal)
            {
                data = BitConverter.ToDouble(this.recvData, 0);
            }

            return r;
        }

        /// <summary>
        /// 計測結果(バイト列)取得処理（指定シーン）
        /// <param name="calibNo">取得するシーンの番号
        /// <param name="refId">データ参照用ID
        /// <param name="data">バイト列計測結果
        /// <return>正常終了　成功時：CX_SUCCESS　失敗：エラーコード
        /// </summary>
        internal int GetCalibrationParameter(int calibNo, int refId, out byte[] data)
        {
            data = new byte[0];

            this.sendData = new byte[0];

            // Same TYPE_IPADDRESS request as the main-scene byte-array overload, with the byte 1
            // and calibNo added to pick the scene.
            int r = this.model.comm.SendRecv(this.model.commId.CmdGetOutData,
                                    (byte)UNIT_NO,
                                    refId,
                                    (byte)DataType.TYPE_IPADDRESS,
                                    (byte)1,
                                    calibNo,
                                    this.sendData,
                                    out this.recvData);

            if (r == CommErr.Normal)
            {
                data = new byte[this.recvData.Length];
                Array.Copy(this.recvData, data, this.recvData.Length);
            }

            return r;
        }
        #endregion

        #region ビジョンアプリケーションの計測設定値を設定する処理

        /// <summary>
        /// データ削除
        /// <param name="refId">データ参照用ID
        /// <return>正常終了　成功時：CX_SUCCESS　失敗：エラーコード
        /// </summary>
        internal int SetCalibrationParameter(int refId)
        {
            this.sendData = new byte[0];

            // Sends an empty payload with the TYPE_INT code and an extra byte 0; only the status
            // is returned and the response is not inspected.
            int r = this.model.comm.SendRecv(this.model.commId.CmdSetOutData,
                                             (byte)UNIT_NO,
                                             refId,
                                             (byte)DataType.TYPE_INT,
                                             (byte)0,
                                             this.sendData,
                                             out this.recvData);

            return r;
        }

        /// <summary>
        /// 計測設定値(Int型)設定処理
        /// <param name="refId">データ参照用ID
        /// <param name="data">Int型計測結果
        /// <return>正常終了　成功時：CX_SUCCESS　失敗：エラーコード
        /// </summary>
        internal int SetCalibrationParameter(int refId, int data)
        {
            // Four bytes in the platform's byte order, the same layout that
            // GetCalibrationParameter(int, out int) decodes.
            this.sendData = BitConverter.GetBytes(data);

            int r = this.model.comm.SendRecv(this.model.commId.CmdSetOutData, (byte)UNIT_NO, refId, (byte)DataType.TYPE_INT, this.sendData, out this.recvData);

            return r;
        }

        /// <summary>
        /// 計測設定値(unsigned int(32bit)型)設定処理
        /// <param name="refId">データ参照用ID
        /// <param name="data">unsigned int(32bit)型計測結果
        /// <return>正常終了　成功時：CX_SUCCESS　失敗：エラーコード
        /// </summary>
        internal int SetCalibrationParameter(int refId, UInt32 data)
        {
            // Widened to double to match the TYPE_DOUBLE code. Every UInt32 fits exactly in a
            // double, so 4000000000 is sent as 4.0E9 and reads back unchanged through the UInt32
            // getter.
            this.sendData = BitConverter.GetBytes((double)data);

            int r = this.model.comm.SendRecv(this.model.commId.CmdSetOutData, (byte)UNIT_NO, refId, (byte)DataType.TYPE_DOUBLE, this.sendData, out this.recvData);

            return r;
        }

        /// <summary>
        /// 計測設定値(double型)設定処理
        /// <param name="refId">データ参照用ID
        /// <param name="data">double型計測結果
        /// <return>正常終了　成功時：CX_SUCCESS　失敗：エラーコード
        /// </summary>
        internal int SetCalibrationParameter(int refId, double data)
        {
            this.sendData = BitConverter.GetBytes(data);

            int r = this.model.comm.SendRecv(this.model.commId.CmdSetOutData, (byte)UNIT_NO, refId, (byte)DataType.TYPE_DOUBLE, this.sendData, out this.recvData);

            return r;
        }

        /// <summary>
        /// 計測設定値(バイト列)設定処理
        /// <param name="refId">データ参照用ID
        /// <param name="data">バイト列計測結果
        /// <return>正常終了　成功時：CX_SUCCESS　失敗：エラーコード
        /// </summary>
        internal int SetCalibrationParameter(int refId, byte[] data)
        {
            // The caller's array is copied into sendData, so later changes by the caller don't
            // reach the field; a null array fails here at data.Length before anything is sent.
            this.sendData = new byte[data.Length];
            Array.Copy(data, this.sendData, data.Length);

            // Uses TYPE_IPADDRESS, matching the byte-array getters.
            int r = this.model.comm.SendRecv(this.model.commId.CmdSetOutData, (byte)UNIT_NO, refId, (byte)DataType.TYPE_IPADDRESS, this.sendData, out this.recvData);

            return r;
        }
        #endregion

        #endregion
    }
}
