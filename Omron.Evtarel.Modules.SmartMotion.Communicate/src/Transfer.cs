/*
 * Uploads data blocks to the sensor and holds the state all Transfer methods share: the
 * SensorModel whose comm and commId drive each exchange, fixed group numbers, and the recvData
 * buffer that every reply replaces. Each upload first sends an ask command that announces a byte
 * count, then sends the caller's bytes with a data command only if the ask returned 0. Scene,
 * calibration, dictionary and group uploads announce the length plus 4, while system and all-data
 * uploads announce the bare length. The active-scene upload first queries the current scene number
 * and writes to that slot.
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
        /// シーングループ番号固定
        /// </summary>
        private const int SCENE_GROUP_NO = 0;
        
        /// <summary>
        /// キャリブレ-ショングループ番号固定
        /// </summary>
        private const int CALIBRATION_GROUP_NO = 0;

        /// <summary>
        /// ディクショナリグループ番号固定
        /// </summary>
        private const int DICTIONARY_GROUP_NO = 0;

        /// <summary>
        /// Every method reads model.comm and model.commId, so a null model causes a
        /// NullReferenceException on the first call of any method.
        /// </summary>
        private SensorModel model;

        /// <summary>
        /// FQ2Sセンサ内部上限値
        /// </summary>
        private byte[] recvData = new byte[1000];

        /// <summary>
        /// One instance owns a single recvData buffer. Each SendRecv call replaces it through its
        /// out argument, so a reply must be read before the next exchange overwrites it.
        /// </summary>
        internal Transfer(SensorModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// シーンアップロード
        /// </summary>
        /// <param name="sceneData">Scene Data</param>
        /// <returns>Result</returns>
        internal int SetSceneData(byte[] sceneData)
        {
            // The ask and scene-number query send an empty payload, and the caller's sceneData is
            // the payload of the data step only.
            byte[] sendData = new byte[0];

            //現在のアクティブシーン番号を取得
            int result = model.comm.SendRecv(model.commId.CmdGetScnNo, sendData, out recvData);

            //シーン番号が取得可能であるかを確認
            if (result == 0)
            {
                //現在のアクティブシーン番号を取得
                int activeSceneNo = BitConverter.ToInt32(recvData, 0);

                //シーン転送アップロード要求
                result = model.comm.SendRecv(model.commId.CmdAskUploadScn, sceneData.Length + 4, sendData, out recvData);

                //処理が成功したか判定
                if (result == 0)
                {
                    //転送処理を実行
                    result = model.comm.SendRecv(model.commId.CmdUploadScnData, activeSceneNo, sceneData, out recvData);
                }
            }
            // A failed scene-number query returns at once, so no upload is announced unless the
            // active slot is known.
            return result;
        }

        /// <summary>
        /// シーンアップロード
        /// アクティブシーンを上書きしない。
        /// </summary>
        /// <param name="sceneNo">Scene number</param>
        /// <param name="sceneData">Scene Data</param>
        /// <returns>Result</returns>
        internal int SetSceneData(int sceneNo, byte[] sceneData)
        {
            // Writes into the caller's sceneNo and never queries the active scene. The announced
            // size is the payload plus 4: for example, a 2000-byte scene announces 2004.
            byte[] sendData = new byte[0];

            //シーン転送アップロード要求
            int result = model.comm.SendRecv(model.commId.CmdAskUploadScn, sceneData.Length + 4, sendData, out recvData);

            //処理が成功したか判定
            if (result == 0)
            {
                //転送処理を実行
                result = model.comm.SendRecv(model.commId.CmdUploadScnData, sceneNo, sceneData, out recvData);
            }
            return result;
        }

        /// <summary>
        /// シーングループアップロード
        /// </summary>
        /// <param name="sceneGroupData">Scene Group Data</param>
        /// <returns>Result</returns>
        internal int SetSceneGroupData(byte[] sceneGroupData)
        {
            // The announced size is the length plus 4, and the data step uses the fixed
            // SCENE_GROUP_NO.
            byte[] sendData = new byte[0];
            
            //シーングループ転送アップロード要求
            int result = model.comm.SendRecv(model.commId.CmdAskUploadScnGrp, sceneGroupData.Length + 4 , sendData, out recvData);

            //処理が成功したか判定
            if (result == 0)
            {
                //転送処理を実行
                result = model.comm.SendRecv(model.commId.CmdUploadSgrData, SCENE_GROUP_NO, sceneGroupData, out recvData);
            }
            // On a failed ask the data is never sent, and the ask's code is returned.
            return result;
        }

        /// <summary>
        /// キャリブレーションアップロード
        /// </summary>
        /// <param name="calibrationNo">Calibration Number</param>
        /// <param name="calibrationData">Calibration Data</param>
        /// <returns>Result</returns>
        internal int SetCalibrationData(int calibrationNo, byte[] calibrationData)
        {
            // calibrationNo goes only to the data step. The ask carries just the size, which is
            // calibrationData.Length + 4.
            byte[] sendData = new byte[0];

            //キャリブレーション転送アップロード要求
            int result = model.comm.SendRecv(model.commId.CmdAskUploadCmn, calibrationData.Length + 4, sendData, out recvData);

            //処理が成功したか判定
            if (result == 0)
            {
                //転送処理を実行
                result = model.comm.SendRecv(model.commId.CmdUploadCmnData, calibrationNo, calibrationData, out recvData);
            }
            return result;
        }

        /// <summary>
        /// キャリブレーショングループアップロード
        /// </summary>
        /// <param name="calibrationGroupData">Calibration Group Data</param>
        /// <returns>Result</returns>
        internal int SetCalibrationGroupData(byte[] calibrationGroupData)
        {
            // The data step uses the fixed CALIBRATION_GROUP_NO, so the group slot cannot be
            // chosen.
            byte[] sendData = new byte[0];
            
            //キャリブレーショングループ転送アップロード要求
            int result = model.comm.SendRecv(model.commId.CmdAskUploadCmnGrp, calibrationGroupData.Length + 4, sendData, out recvData);

            //処理が成功したか判定
            if (result == 0)
            {
                //転送処理を実行
                result = model.comm.SendRecv(model.commId.CmdUploadCgrData, CALIBRATION_GROUP_NO, calibrationGroupData, out recvData);
            }
            return result;
        }

        /// <summary>
        /// システムアップロード
        /// </summary>
        /// <param name="sensorSystemData">Sensor System Data</param>
        /// <returns>Result</returns>
        internal int SetSensorSystemData(byte[] sensorSystemData)
        {
            // Unlike the numbered uploads, this announces the bare length, so 2000 bytes announces
            // 2000, and the data command takes no number argument.
            byte[] sendData = new byte[0];

            //センサシステムデータ転送アップロード要求
            int result = model.comm.SendRecv(model.commId.CmdAskUploadSysData, sensorSystemData.Length, sendData, out recvData);

            //処理が成功したか判定
            if (result == 0)
            {
                //転送処理を実行
                result = model.comm.SendRecv(model.commId.CmdUploadSysData, sensorSystemData, out recvData);
            }
            return result;
        }

        /// <summary>
        /// システム、シーン、シーングループ一括アップロード
        /// </summary>
        /// <param name="sensorAllData">Sensor All Data</param>
        /// <returns>Result</returns>
        internal int SetSensorAllData(byte[] sensorAllData)
        {
            // This announces the bare length like the system upload and sends the combined block
            // in one data step.
            byte[] sendData = new byte[0];

            //システム、シーン、シーングループ一括アップロード要求
            int result = model.comm.SendRecv(model.commId.CmdAskUploadAllData, sensorAllData.Length, sendData, out recvData);

            //処理が成功したか判定
            if (result == 0)
            {
                //転送処理を実行
                result = model.comm.SendRecv(model.commId.CmdUploadAllData, sensorAllData, out recvData);
            }
            return result;
        }

        /// <summary>
        /// ディクショナリアップロード
        /// </summary>
        /// <param name="dictionaryNo">Dictionary Number</param>
        /// <param name="dictionaryData">Dictionary Data</param>
        /// <returns>Result</returns>
        internal int SetDictionaryData(int dictionaryNo, byte[] dictionaryData)
        {
            byte[] sendData = new byte[0];

            //ディクショナリ転送アップロード要求
            int result = model.comm.SendRecv(model.commId.CmdAskUploadDic, dictionaryData.Length + 4, sendData, out recvData);

            // The data step runs only after a successful ask. Otherwise the ask's non-zero code is
            // returned.
            if (result == 0)
            {
                // dictionaryNo picks the slot on the data step, and the ask announced
                // dictionaryData.Length + 4.
                result = model.comm.SendRecv(model.commId.CmdUploadDicData, dictionaryNo, dictionaryData, out recvData);
            }

            return result;
        }

        /// <summary>
        /// ディクショナリグループアップロード
        /// </summary>
        /// <param name="dictionaryGroupData">Dictionary Group Data</param>
        /// <returns>Result</returns>
        internal int SetDictionaryGroupData(byte[] dictionaryGroupData)
        {
            // The announced size is the length plus 4, and the data step uses the fixed
            // DICTIONARY_GROUP_NO.
            byte[] sendData = new byte[0];

            //ディクショナリグループ転送アップロード要求
            int result = model.comm.SendRecv(model.commId.CmdAskUploadDrp, dictionaryGroupData.Length + 4, sendData, out recvData);

            //処理が成功したか判定
            if (result == 0)
            {
                //転送処理を実行
                result = model.comm.SendRecv(model.commId.CmdUploadDgrData, DICTIONARY_GROUP_NO, dictionaryGroupData, out recvData);
            }
            return result;
        }
    }
}
