/*
 * Wraps a trigger-delay setting session on the camera unit in three parts.
 * BeginSettingTriggerDelay starts a backup of the camera unit settings and then starts automatic
 * setting. GetTriggerDelay reads the delay values. EndSettingTriggerDelay ends the automatic
 * setting and either keeps or discards the backed-up settings. A flag makes repeated Begin or End
 * calls return Normal without sending anything.
 */
using System;
using System.Collections.Generic;

namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    /// <summary>
    /// トリガーサーバへの通信用メソッドを集約するクラス
    /// </summary>
    class Trigger
    {
        #region Constant

        private const int AUTOSET_STARTIMAGE_TRIGDELAY = 0;
        private const int AUTOSET_INPUT_TRIGDELAY = 1;

        #endregion

        #region Private Fields

        private SensorModel model;
        private byte[] recvData = new byte[1000];

        /// <summary>
        /// True only after all three Begin commands succeed. If any of them fails it stays false,
        /// and EndSettingTriggerDelay then returns at once without ending the backup or the
        /// automatic setting.
        /// </summary>
        private bool runBeginSettingTriggerDelay;

        /// <summary>
        /// These enums are only sent as int arguments to the backup and automatic-setting commands.
        /// </summary>
        private enum CameraImageBackup
        {
            All = 0
        }

        private enum DisplaySetting
        {
            OFF = 0,
            ON = 1
        }

        private enum ReflectSetting
        {
            OK = 0,
            Cancel = 1
        }

        #endregion

        #region Constructors

        internal Trigger(SensorModel model)
        {
            this.model = model;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Order matters: the backup starts before automatic setting, so the end step can keep it
        /// with OK or drop it with Cancel.
        /// </summary>
        internal int BeginSettingTriggerDelay()
        {
            // 二重で呼ばれると困るのでチェック
            if (this.runBeginSettingTriggerDelay)
            {
                return CommErr.Normal;
            }

            int errorID;
            byte[] dummySendData = new byte[0];

            //カメラユニット情報ブロックバックアップ開始コマンドを発行
            errorID = model.comm.SendRecv(model.commId.CmdBackupStartCameraUnit, (int)CameraImageBackup.All, dummySendData, out recvData);
            if (errorID != CommErr.Normal)
            {
                goto end;
            }

            //自動設定開始コマンドを発行
            errorID = model.comm.SendRecv(model.commId.CmdAutoSetStartImage, 0, (int)DisplaySetting.ON, dummySendData, out recvData);
            if (errorID != CommErr.Normal)
            {
                goto end;
            }

            //自動設定入力コマンドを発行
            errorID = model.comm.SendRecv(model.commId.CmdAutoSetInput, (int)DisplaySetting.ON, dummySendData, out recvData);
            if (errorID != CommErr.Normal)
            {
                goto end;
            }

            this.runBeginSettingTriggerDelay = true;

        end:
            return errorID;
        }

        /// <summary>
        /// Sends refNo and 3 as arguments and does not check the session flag. The reply holds a
        /// count at offset 0 and int values from offset 8 onward, 4 bytes each. For example, a
        /// count of 2 reads offsets 8 and 12.
        /// </summary>
        internal int GetTriggerDelay(int refNo, out List<int> values)
        {
            values = new List<int>();

            int errorID;
            byte[] dummySendData = new byte[0];
            int dataNo = 0;
            int triggerDelayCount = 0;

            //カメラユニット情報取得コマンドを発行
            errorID = model.comm.SendRecv(model.commId.CmdGetCamData, refNo, 3, dummySendData, out recvData);
            if (errorID != CommErr.Normal)
            {
                goto end;
            }

            triggerDelayCount = BitConverter.ToInt32(recvData, 0);
            for (dataNo = 0; dataNo < triggerDelayCount; dataNo++)
            {
                values.Add(BitConverter.ToInt32(recvData, 8 + (4 * dataNo)));
            }

        end:
            return errorID;
        }

        internal int EndSettingTriggerDelay()
        {
            // Defaults to true, so the backed-up settings are kept with ReflectSetting.OK.
            return EndSettingTriggerDelay(true);
        }

        /// <summary>
        /// Ends automatic setting first, then ends the backup with OK when mode is true or Cancel
        /// when it is false. The flag is cleared only after both commands succeed, so a failure can
        /// be retried.
        /// </summary>
        internal int EndSettingTriggerDelay(bool mode)
        {
            // BeginSettingTriggerDelayで成功しているかどうか
            if (!this.runBeginSettingTriggerDelay)
            {
                return CommErr.Normal;
            }

            int errorID;
            byte[] dummySendData = new byte[0];

            //自動設定終了コマンドを発行
            errorID = model.comm.SendRecv(model.commId.CmdAutoSetEnd, dummySendData, out recvData);
            if (errorID != CommErr.Normal)
            {
                goto end;
            }

            if (mode)
            {
                //カメラユニット情報ブロックバックアップ終了コマンドを発行
                errorID = model.comm.SendRecv(model.commId.CmdBackupEndCameraUnit, (int)ReflectSetting.OK, dummySendData, out recvData);
                if (errorID != CommErr.Normal)
                {
                    goto end;
                }
            }
            else
            {
                //カメラユニット情報ブロックバックアップ終了コマンドを発行
                errorID = model.comm.SendRecv(model.commId.CmdBackupEndCameraUnit, (int)ReflectSetting.Cancel, dummySendData, out recvData);
                if (errorID != CommErr.Normal)
                {
                    goto end;
                }

            }
            this.runBeginSettingTriggerDelay = false;

        end:
            return errorID;
        }

        #endregion
    }
}
