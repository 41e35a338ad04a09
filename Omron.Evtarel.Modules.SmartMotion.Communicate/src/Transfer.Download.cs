/*
 * Downloads data blocks from the sensor through model.comm, mostly as a two-step exchange per
 * item: an ask command whose reply starts with a 32-bit length, then a data command that receives
 * that many bytes into the caller's output array. Every method first sets its output to an empty
 * array, so a failed step leaves the caller with a zero-length array. Each method returns the
 * result of the last exchange it ran, and a later step runs only when the earlier one returned 0.
 * The shared recvData field carries each ask reply from the first step to the second. The
 * active-scene download adds a scene-number query before the exchange, and the log downloads add a
 * count query and skip the transfer when the count or length is zero.
 */
using System;
using System.Collections.Generic;

namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    /// <summary>
    /// VisionAPI通信実行クラス
    /// </summary>
    internal partial class Transfer
    {
        /// <summary>
        /// シーンダウンロード
        /// </summary>
        /// <param name="sceneData">Scene Data</param>
        /// <returns>Result</returns>
        internal int GetSceneData(out byte[] sceneData)
        {
            // The output is assigned before any exchange, so every early return hands back a
            // zero-length array instead of leaving the out parameter unset.
            sceneData = new byte[0];
            // An empty payload is sent at every step, so the command ID and any number arguments
            // carry the whole request.
            byte[] sendData = new byte[0];
            
            //現在のアクティブシーン番号を取得
            int result = model.comm.SendRecv(model.commId.CmdGetScnNo, sendData, out recvData);
            
            //シーン番号が取得可能であるかを確認
            if (result == 0)
            {
                //現在のアクティブシーン番号を取得
                int activeSceneNo = BitConverter.ToInt32(recvData, 0);

                //シーン転送ダウンロード要求
                result = model.comm.SendRecv(model.commId.CmdAskDwloadScn, activeSceneNo, sendData, out recvData);
                
                //転送データ数を取得
                if (result == 0)
                {
                    //転送データ長を取得
                    int size = BitConverter.ToInt32(recvData, 0);

                    //転送処理を実行
                    result = model.comm.SendRecv(model.commId.CmdDwloadScnData, activeSceneNo, sendData, out sceneData, size);
                }
            }
            // The result is 0 only when the scene-number query, the ask and the data transfer all
            // returned 0. Otherwise it is the first non-zero code, because no later step runs
            // after it.
            return result;
        }

        /// <summary>
        /// シーンダウンロード
        /// </summary>
        /// <param name="sceneNo">Scene number</param>
        /// <param name="sceneData">Scene Data</param>
        /// <returns>Result</returns>
        internal int GetSceneData(int sceneNo, out byte[] sceneData)
        {
            // The caller names the scene here, so the active-scene query is skipped and only the
            // ask and data steps run. The same sceneNo goes to both steps.
            sceneData = new byte[0];
            byte[] sendData = new byte[0];

            //シーン転送ダウンロード要求
            int result = model.comm.SendRecv(model.commId.CmdAskDwloadScn, sceneNo, sendData, out recvData);

            //転送データ数を取得
            if (result == 0)
            {
                //転送データ長を取得
                int size = BitConverter.ToInt32(recvData, 0);

                //転送処理を実行
                result = model.comm.SendRecv(model.commId.CmdDwloadScnData, sceneNo, sendData, out sceneData, size);
            }
            return result;
        }

        /// <summary>
        /// シーングループダウンロード
        /// </summary>
        /// <param name="sceneGroupData">Scene Group Data</param>
        /// <returns>Result</returns>
        internal int GetSceneGroupData(out byte[] sceneGroupData)
        {
            // Both steps use the fixed SCENE_GROUP_NO, so this method always addresses the same
            // group.
            sceneGroupData = new byte[0];
            byte[] sendData = new byte[0];

            //転送シーングループデータ要求
            int result = model.comm.SendRecv(model.commId.CmdAskDwloadScnGrp, SCENE_GROUP_NO, sendData, out recvData);
            
            //転送データ長を取得
            if (result == 0)
            {
                //受信したデータ長を取得
                int size = BitConverter.ToInt32(recvData, 0);

                //転送処理を実行
                result = model.comm.SendRecv(model.commId.CmdDwloadSgrData, SCENE_GROUP_NO, sendData, out sceneGroupData, size);
            }
            // A failed ask returns its own code, and sceneGroupData stays empty.
            return result;
        }

        /// <summary>
        /// キャリブレーションダウンロード
        /// </summary>
        /// <param name="calibrationNo">Calibration Number</param>
        /// <param name="calibrationData">Calibration Data</param>
        /// <returns>Result</returns>
        internal int GetCalibrationData(int calibrationNo, out byte[] calibrationData)
        {
            // calibrationNo is passed unchanged to both the ask and the data command. The length
            // read from the ask reply applies to that number only.
            calibrationData = new byte[0];
            byte[] sendData = new byte[0];

            //キャリブレーション転送ダウンロード要求
            int result = model.comm.SendRecv(model.commId.CmdAskDwloadCmn, calibrationNo, sendData, out recvData);
            
            //転送データ数を取得
            if (result == 0)
            {
                //転送データ長を取得
                int size = BitConverter.ToInt32(recvData, 0);

                //転送処理を実行
                result = model.comm.SendRecv(model.commId.CmdDwloadCmnData, calibrationNo, sendData, out calibrationData, size);
            }
            return result;
        }

        /// <summary>
        /// キャリブレーショングループダウンロード
        /// </summary>
        /// <param name="calibrationGroupData">Calibration Group Data</param>
        /// <returns>Result</returns>
        internal int GetCalibrationGroupData(out byte[] calibrationGroupData)
        {
            // Both steps use the fixed CALIBRATION_GROUP_NO, just as the scene group download uses
            // its own fixed constant.
            calibrationGroupData = new byte[0];
            byte[] sendData = new byte[0];

            //転送キャリブレーショングループデータ要求
            int result = model.comm.SendRecv(model.commId.CmdAskDwloadCmnGrp, CALIBRATION_GROUP_NO, sendData, out recvData);
            
            //転送データ数を取得
            if (result == 0)
            {
                //受信したデータ長を取得
                int size = BitConverter.ToInt32(recvData, 0);

                //転送処理を実行
                result = model.comm.SendRecv(model.commId.CmdDwloadCgrData, CALIBRATION_GROUP_NO, sendData, out calibrationGroupData, size);
            }
            return result;
        }

        /// <summary>
        /// システムダウンロード
        /// </summary>
        /// <param name="sensorSystemData">Sensor System Data</param>
        /// <returns>Result</returns>
        internal int GetSensorSystemData(out byte[] sensorSystemData)
        {
            // System data is addressed by command ID alone, so this uses the SendRecv overloads
            // without a number argument in both steps.
            sensorSystemData = new byte[0];
            byte[] sendData = new byte[0];

            //センサシステムデータ転送ダウンロード要求
            int result = model.comm.SendRecv(model.commId.CmdAskDwloadSysData, sendData, out recvData);
            
            //転送データ数を取得
            if (result == 0)
            {
                //受信したデータ長を取得
                int size = BitConverter.ToInt32(recvData, 0);

                //転送処理を実行
                result = model.comm.SendRecv(model.commId.CmdDwloadSysData, sendData, out sensorSystemData, size);
            }
            return result;
        }

        /// <summary>
        /// システム、シーン、シーングループ一括ダウンロード
        /// </summary>
        /// <param name="sensorAllData">Sensor All Data</param>
        /// <returns>Result</returns>
        internal int GetSensorAllData(out byte[] sensorAllData)
        {
            // This has the same shape as the system download, with a single combined block fetched
            // under the all-data command IDs.
            sensorAllData = new byte[0];
            byte[] sendData = new byte[0];

            //システム、シーン、シーングループ一括ダウンロード要求
            int result = model.comm.SendRecv(model.commId.CmdAskDwloadAllData, sendData, out recvData);
            
            //転送データ数を取得
            if (result == 0)
            {
                //受信したデータ長を取得
                int size = BitConverter.ToInt32(recvData, 0);

                //転送処理を実行
                result = model.comm.SendRecv(model.commId.CmdDwloadAllData, sendData, out sensorAllData, size);
            }
            return result;
        }

        /// <summary>
        /// 全ログ画像ダウンロード
        /// </summary>
        /// <param name="logImages">Log Images</param>
        /// <returns>Result</returns>
        internal int GetAllLoggingImage(out byte[] logImages)
        {
            // logNum only decides whether the transfer runs. The count itself is not returned to
            // the caller.
            logImages = new byte[0];
            int logNum = 0;
            byte[] sendData = new byte[0];

            //ログ画像数を取得
            int result = model.comm.SendRecv(model.commId.CmdGetLogImageNum, sendData, out recvData);

            //処理が成功したか判定
            if (result == 0)
            {
                //ログ画像数を取得
                logNum = BitConverter.ToInt32(recvData, 0);
                // With zero logged images the method returns the count query's 0 with an empty
                // logImages, so success can come with no data.
                if (logNum != 0)
                {
                    // The ask reply replaces the count reply in recvData, so the count is read
                    // before this call.
                    result = model.comm.SendRecv(model.commId.CmdASkGetAllLogImage, sendData, out recvData);
                    // An empty ask reply is skipped, so ToInt32 is never called on a zero-length
                    // buffer. In that case the method returns 0 with an empty array.
                    if (result == 0 && recvData.Length > 0)
                    {
                        //全ログ画像データ長を取得
                        int size = BitConverter.ToInt32(recvData, 0);
                        // A non-positive length skips the transfer. The ask's 0 is returned, with
                        // logImages still empty.
                        if (size > 0)
                        {
                            //全ログ画像取得要求
                            result = model.comm.SendRecv(model.commId.CmdGetAllLogImage, sendData, out logImages, size);
                        }
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// 全ログデータダウンロード
        /// </summary>
        /// <param name="logData">Log Data</param>
        /// <returns>Result</returns>
        internal int GetAllLoggingData(out byte[] logData)
        {
            // Same pattern as the full log image download: count query, then ask, then transfer,
            // using the log-data command IDs.
            logData = new byte[0];
            int logNum = 0;
            byte[] sendData = new byte[0];

            //ログデータ数を取得
            int result = model.comm.SendRecv(model.commId.CmdGetLogDataNum, sendData, out recvData);

            //処理が成功したか判定
            if (result == 0)
            {
                //ログデータ数を取得
                logNum = BitConverter.ToInt32(recvData, 0);
                // With a zero count the method returns success and an empty logData.
                if (logNum != 0)
                {
                    // This overwrites the shared recvData, which held the count reply until now.
                    result = model.comm.SendRecv(model.commId.CmdAskGetAllLogData, sendData, out recvData);
                    // Both a failed ask and an empty reply end the method here. The failed ask
                    // returns its non-zero code, and the empty reply returns 0.
                    if (result == 0 && recvData.Length > 0)
                    {
                        //全ログデータ長を取得
                        int size = BitConverter.ToInt32(recvData, 0);
                        // A length of 0 or less returns success without a transfer.
                        if (size > 0)
                        {
                            //全ログデータ取得要求
                            result = model.comm.SendRecv(model.commId.CmdGetAllLogData, sendData, out logData, size);
                        }
                    }
                }
            }
            // The result is 0 for empty-log cases too, so callers must check logData.Length to
            // tell "nothing logged" from a real download.
            return result;
        }

        /// <summary>
        /// カメラ画像ダウンロードコマンド
        /// </summary>
        /// <param name="cameraImage">Camera Images</param>
        /// <returns>Result</returns>
        internal int GetCameraImage(out byte[] cameraImage)
        {
            // There is no count query here: the ask reply's first four bytes give the image length
            // directly.
            cameraImage = new byte[0];
            byte[] sendData = new byte[0];

            //転送データ数を取得
            int result = model.comm.SendRecv(model.commId.CmdAskGetCameraImage, sendData, out recvData);
            // The transfer runs only after a successful ask. A failed ask returns its code, and
            // cameraImage stays empty.
            if (result == 0)
            {
                //転送データ長を取得
                int size = BitConverter.ToInt32(recvData, 0);

                //転送処理を実行
                result = model.comm.SendRecv(model.commId.CmdGetCameraImage, sendData, out cameraImage, size);
            }
            return result;
        }

        /// <summary>
        /// 指定ログ画像ダウンロードコマンド
        /// </summary>
        /// <param name="order">Order</param>
        /// <param name="logImageNo">Log Image Number</param>
        /// <param name="logImage">Log Image</param>
        /// <returns>Result</returns>
        internal int GetSpecLogImage(int order, int logImageNo, out byte[] logImage)
        {
            // logImage holds only the trimmed image, and the raw block is received separately into
            // tmpData.
            logImage = new byte[0];
            byte[] sendData = new byte[0];

            //転送データ数を取得
            int result = model.comm.SendRecv(model.commId.CmdAskGetSpecLogImage, order, logImageNo, sendData, out recvData);
            // Both order and logImageNo go to the ask step, and the data step gets only the
            // returned length.
            if (result == 0)
            {
                //転送データ長を取得
                int size = BitConverter.ToInt32(recvData, 0);
                // The placeholder is replaced by the out argument. The full received block,
                // including its 32-byte leading part, lands here.
                byte[] tmpData = new byte[0];

                //ログ画像取得要求
                result = model.comm.SendRecv(model.commId.CmdGetSpecLogImage, sendData, out tmpData, size);
                // On a failed transfer the trim is skipped, and logImage stays empty.
                if (result == 0)
                {
                    // The leading 32 bytes are dropped: for example, a size of 1056 gives a
                    // 1024-byte logImage copied from offset 32 of tmpData.
                    logImage = new byte[size - 32];
                    Array.Copy(tmpData, 32, logImage, 0, size - 32);
                }
            }
            return result;
        }

        /// <summary>
        /// ディクショナリダウンロード
        /// </summary>
        /// <param name="dictionaryNo">Dictionary Number</param>
        /// <param name="dictionaryData">Dictionary Data</param>
        /// <returns>Result</returns>
        internal int GetDictionaryData(int dictionaryNo, out byte[] dictionaryData)
        {
            // dictionaryNo is passed to both the ask and the data command, just as in the
            // calibration download.
            dictionaryData = new byte[0];
            byte[] sendData = new byte[0];

            //ディクショナリ転送ダウンロード要求
            int result = model.comm.SendRecv(model.commId.CmdAskDwloadDic, dictionaryNo, sendData, out recvData);
            
            //転送データ数を取得
            if (result == 0)
            {
                //転送データ長を取得
                int size = BitConverter.ToInt32(recvData, 0);

                //転送処理を実行
                result = model.comm.SendRecv(model.commId.CmdDwloadDicData, dictionaryNo, sendData, out dictionaryData, size);
            }
            return result;
        }

        /// <summary>
        /// ディクショナリグループダウンロード
        /// </summary>
        /// <param name="dictionaryGroupData">Dictionary Group Data</param>
        /// <returns>Result</returns>
        internal int GetDictionaryGroupData(out byte[] dictionaryGroupData)
        {
            // The group number is the literal 0 in both steps, not a parameter.
            dictionaryGroupData = new byte[0];
            byte[] sendData = new byte[0];

            //転送ディクショナリグループデータ要求
            int result = model.comm.SendRecv(model.commId.CmdAskDwloadDrp, 0, sendData, out recvData);
            
            //転送データ数を取得
            if (result == 0)
            {
                //受信したデータ長を取得
                int size = BitConverter.ToInt32(recvData, 0);

                //転送処理を実行
                result = model.comm.SendRecv(model.commId.CmdDwloadDgrData, 0, sendData, out dictionaryGroupData, size);
            }
            // A non-zero result from either step is returned, with dictionaryGroupData left empty.
            return result;
        }
    }
}
