/*
 * Wraps sensor control commands as one or a few request/reply exchanges through
 * model.comm.SendRecv, with command ids taken from model.commId: single, repeated, logged-image
 * and uploaded-image measurement, continuous measurement, run and measure modes, scene group,
 * restart and data-output mode. Every method returns the communication result code, with
 * CommErr.Normal meaning success, and fills its out values only from a successful reply. The
 * recvData field is shared by all methods and assigned by each exchange, so a reply must be read
 * before the next call. The runBeginMeasureContinue flag records whether continuous measurement
 * was started, so the start and stop commands are each sent once per run.
 */
using System;

namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    internal class Control
    {
        SensorModel model;
        /// <summary>
        /// Set only after a successful start command and cleared only after a successful stop, so
        /// it reflects the last state the sensor confirmed.
        /// </summary>
        bool runBeginMeasureContinue;
        /// <summary>
        /// Holds the most recent reply body; each SendRecv call assigns it through its out
        /// parameter, and the Get methods read their values from its first bytes.
        /// </summary>
        byte[] recvData = new byte[1000];

        internal Control(SensorModel model)
        {
            this.model = model;
        }

        // 通常の計測を行う
        internal int Measure()
        {
            return Measure(false);
        }

        /// <summary>
        /// With false, sends the single-measure command with MeasureCond.Measure (0) as its
        /// argument; with true, sends the measure-again command with no argument. The reply body
        /// stays in recvData and only the result code is returned.
        /// </summary>
        internal int Measure(bool mode)
        {
            byte[] sendData = new byte[] { };
            int result = 0;
            if (!mode)
            {
                result = model.comm.SendRecv(model.commId.CmdMeasSingle, (int)MeasureCond.Measure, sendData, out recvData);
            }
            else
            {
                result = model.comm.SendRecv(model.commId.CmdMeasAgain, sendData, out recvData);
            }
            return result;
        }

        // 過去画像ロギングへの再計測を行う
        internal int Measure(int loggingNo)
        {
            byte[] sendData = new byte[] { };
            // ※応答チェックしてない
            model.comm.SendRecv(model.commId.CmdSetAdjDispMode, (int)AdjustImageDisplayMode.RePrecorderImage, sendData, out recvData);
            // The display mode is switched to the logged-image mode just before this and its
            // result code is discarded; only this exchange's result is returned, with loggingNo
            // selecting the logged image to measure again.
            int result = model.comm.SendRecv(model.commId.CmdMeasAgainLogImage, loggingNo, sendData, out recvData);
            return result;
        }

        // 無条件入力画像への計測を行う
        internal int Measure(byte[] imageData)
        {
            return Measure(imageData, false);
        }

        // パノラマ入力画像への計測を行う
        internal int MeasurePanorama(byte[] imageData)
        {
            return Measure(imageData, true);
        }

        // Step2"パノラマ画像生成"で使用。
        internal int Measure(byte[] imageData, bool panorama)
        {
            byte[] sendData = new byte[] { };
            // ※応答チェックしてない
            model.comm.SendRecv(model.commId.CmdSetAdjDispMode, (int)AdjustImageDisplayMode.InputImageToScene, sendData, out recvData);
            // Announces the image size as the request argument; the image bytes themselves are
            // sent only when this announcement returns Normal, otherwise its code is returned. A
            // null imageData throws here.
            int result = model.comm.SendRecv(model.commId.CmdAskMeasAgainLogImage, imageData.Length, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                result = model.comm.SendRecv(model.commId.CmdMeasAgainMscImage, imageData, out recvData);
            }

            return result;
        }

        // 連続計測開始
        internal int BeginMeasureContinue()
        {
            // If a run is already going, returns Normal without sending, so repeated calls send
            // the start command only once.
            if (runBeginMeasureContinue) return CommErr.Normal;

            byte[] sendData = new byte[] { };
            int result = model.comm.SendRecv(model.commId.CmdStartMeasContinuous, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                // Only a successful start sets the flag, so after a failed start the next call
                // tries again.
                runBeginMeasureContinue = true;
            }
            return result;
        }

        // 連続計測終了
        internal int EndMeasureContinue()
        {
            // If no run was started, or it was already stopped, returns Normal without sending.
            if (!runBeginMeasureContinue) return CommErr.Normal;

            byte[] sendData = new byte[] { };
            int result = model.comm.SendRecv(model.commId.CmdStopMeasContinous, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                runBeginMeasureContinue = false;
            }
            return result;
        }

        // Step4"無条件入力"で使用。
        internal int Imaging()
        {
            byte[] sendData = new byte[] { };
            int result = model.comm.SendRecv(model.commId.CmdMeasSingle, (int)MeasureCond.ImageInput, sendData, out recvData);
            return result;
        }

        // Step2"ステージ管理"で使用。
        internal int GetRunMode(out RunMode mode)
        {
            // Run is returned when the exchange fails; on success the first four bytes of the
            // reply are read as an Int32 and cast to RunMode.
            mode = RunMode.Run;
            byte[] sendData = new byte[] { };

            int result = model.comm.SendRecv(model.commId.CmdGetControlMode, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                mode = (RunMode)BitConverter.ToInt32(recvData, 0);
            }
            return result;
        }

        // Step2"ステージ管理"で使用。
        internal int SetRunMode(RunMode mode)
        {
            byte[] sendData = new byte[] { };

            int result = model.comm.SendRecv(model.commId.CmdSetControlMode, (int)mode, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                // Only after the sensor accepts the new mode is the optional changeRunModeMethod
                // callback on model.comm called, with model.comm.visionComm and the mode as an
                // int; a failed exchange skips it.
                if (model.comm.changeRunModeMethod != null)
                {
                    model.comm.changeRunModeMethod(model.comm.visionComm, (int)mode);
                }
            }
            return result;
        }

        // Step10"パスワード設定"で使用。
        internal int SetRunMode(RunMode mode, string password)
        {
            // Only Adjust can be entered with a password; any other mode returns -1 without
            // sending anything.
            if (mode != RunMode.Adjust) return -1;

            // ASCII encoding turns characters outside ASCII into '?'. For "abc" this gives 3
            // bytes, and sendData becomes 'a','b','c',0 because a new array starts zeroed.
            byte[] str_byte = System.Text.Encoding.ASCII.GetBytes(password);
            byte[] sendData = new byte[str_byte.Length + 1]; // 文字列終端('\0')分を+1する。
            Array.Copy(str_byte, sendData, str_byte.Length);

            int result = model.comm.SendRecv(model.commId.CmdSwitchAdjustMode, sendData, out recvData);
            return result;
        }

        // Step2で使用。
        internal int GetMeasureMode(out MeasureMode mode)
        {
            // Through is left in mode when the exchange fails.
            mode = MeasureMode.Through;
            byte[] sendData = new byte[] { };

            int result = model.comm.SendRecv(model.commId.CmdGetAdjMeasMode, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                mode = (MeasureMode)BitConverter.ToInt32(recvData, 0);
            }
            return result;
        }
        internal int SetMeasureMode(MeasureMode mode)
        {
            byte[] sendData = new byte[] { };

            int result = model.comm.SendRecv(model.commId.CmdSetAdjMeasMode, (int)mode, sendData, out recvData);
            return result;
        }

        // Step2で使用。
        internal int GetControlSceneGroup(out ControlSceneGroup group)
        {
            // Measure is left in group when the exchange fails.
            group = ControlSceneGroup.Measure;
            byte[] sendData = new byte[] { };

            int result = model.comm.SendRecv(model.commId.CmdGetCtrlScnGrpNo, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                group = (ControlSceneGroup)BitConverter.ToInt32(recvData, 0);
            }
            return result;
        }

        // Step3で使用。
        internal int SetControlSceneGroup(ControlSceneGroup group, int sceneNo)
        {
            byte[] sendData = new byte[] { };

            // The group value and sceneNo go as two integer arguments, group first.
            int result = model.comm.SendRecv(model.commId.CmdSwicthCtrlScnGrp, (int)group, sceneNo, sendData, out recvData);
            return result;
        }

        // Step11のみで使用。
        internal int RestartSensor()
        {
            byte[] sendData = new byte[] { };
            int result = model.comm.SendRecv(model.commId.CmdReset, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                // After a successful reset command the connection is closed with DisConnect; a
                // failed reset leaves the connection open.
                model.comm.DisConnect();
            }
            return result;
        }

        // オプションダイアログで使用。
        internal int GetMeasureOut(out int mode)
        {
            mode = 0;
            byte[] sendData = new byte[] { };

            int result = model.comm.SendRecv(model.commId.CmdGetDataOut, sendData, out recvData);
            if (result == CommErr.Normal)
            {
                mode = BitConverter.ToInt32(recvData, 0);
            }
            return result;
        }

        // オプションダイアログで使用。
        public int SetMeasureOut(int mode)
        {
            // Only MeasureOut.Setting and MeasureOut.Measure are accepted; anything else returns
            // -1 without sending.
            if (mode != (int)MeasureOut.Setting && mode != (int)MeasureOut.Measure)
            {
                return -1;
            }

            byte[] sendData = new byte[] { };
            int result = model.comm.SendRecv(model.commId.CmdSetDataOut, mode, sendData, out recvData);
            return result;
        }

        /// <summary>
        /// Argument of the single-measure command: Measure is used by Measure() for a normal
        /// measurement, ImageInput by Imaging() to take an image only.
        /// </summary>
        private enum MeasureCond
        {
            Measure = 0,
            ImageInput = 1,
        }
    }
}
