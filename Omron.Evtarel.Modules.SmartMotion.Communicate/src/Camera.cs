using System;

namespace Omron.Evtarel.Modules.SmartMotion.Communicate {
    /// <summary>
    /// Implementation for the Camera class.
    /// </summary>
    internal class Camera {
        //=====Auto Set Start Image Parameter_Internal=====
        /// <summary>Start image capture selection of focusing</summary>
        private const int AUTOSET_STARTIMAGE_FOCUS  = 1;
        //=====Auto Set Input parameter_Internal=====
        /// <summary>Perform focus adjustment selection of auto set</summary>
        private const int AUTOSET_INPUT_FOCUS   = 2;
        //=====Camera teach _Internal=====
        /// <summary>Teach brightness</summary>
        private enum TeachNo {
            /// <summary>Brightness</summary>
            BRIGHT          = 0,        
            /// <summary>HDR-level</summary>
            HDR             = 0,        
            /// <summary>White balance</summary>
            WHITE_BALANCE   = 1,        
        };
        /// <summary>Start image capture mode</summary>
        private enum CameraImageBackup {
            /// <summary>Capture image of the entire camera-installed unit</summary>
            ALL     = 0,     
        };
        /// <summary>Display switching</summary>
        private enum DisplaySetting {
            /// <summary>OFF</summary>
            OFF = 0,
            /// <summary>ON</summary>
            ON = 1,
        };
        /// <summary>Reflect confirmation</summary>
        private enum ReflectSetting {
            /// <summary>OK</summary>
            OK = 0,
            /// <summary>Cancel</summary>
            CANCEL = 1,
        }

        /// <summary>Model object</summary>
        private SensorModel model;
        /// <summary>Flag indicating whether the camera setting process is running</summary>
        private bool runBeginSettingCamera;
        /// <summary>Flag indicating whether the focus setting process is running</summary>
        private bool runBeginSettingFocus;
        /// <summary>Field to receive the send/receive data</summary>
        private byte[] recvData = new byte[1000];
        
        /// <summary>
        /// Constructor
        /// </summary>
        internal Camera(SensorModel model) {
            this.model = model;
           
        }

        /// <summary>
        /// [Automation facility camera setting operation] Starts the camera settings
        /// </summary>
        internal int BeginSettingCamera() {
            // A second begin while one is open does nothing, so the sensor never gets two
            // backup-start commands for one session.
            if (this.runBeginSettingCamera) {
                return CommErr.Normal;
            }
            // The flag is set only after the sensor confirms the backup start, so a failed start
            // leaves the class able to retry.
            int ret = this.BackupStartCameraUnit();
            if (ret == CommErr.Normal) {
                this.runBeginSettingCamera = true;
            }
            return ret;
        }

        /// <summary>
        /// [Automation facility camera setting operation] Ends the camera settings
        /// </summary>
        internal int EndSettingCamera() {
            return this.EndSettingCamera(true);
        }

        /// <summary>
        /// [Automation facility camera setting operation] Ends the camera settings
        /// </summary>
        /// <param name="mode">End mode specification 1 (true: reflect, false: cancel)</param>
        internal int EndSettingCamera(bool mode) {
            // Ending with no open session succeeds without sending anything, so repeated or
            // unmatched end calls are harmless.
            if (!this.runBeginSettingCamera)
            {
                return CommErr.Normal;
            }
            // The flag stays set when the end command fails, so the caller can retry the end with
            // the same or the other mode.
            int ret = this.BackupEndCameraUnit(mode);
            if (ret == CommErr.Normal) {
                this.runBeginSettingCamera = false;
            }
            return ret;
        }

        /// <summary>[Automation facility camera setting operation] Gets the data value</summary>
        /// <param name="refNo">Set location number</param>
        /// <param name="data">Stored data value</param>
        internal int GetCameraData(int refNo, out int data) {
            //=====Data initialization process=====
            data = 0;
            // Reads carry no payload; the location number and value type travel as separate
            // arguments.
            byte[] sendData = new byte[0];

            //=====Communication process=====
            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetCamData, refNo, (int)DataType.TYPE_INT, sendData, out recvData);
            if (ret == CommErr.Normal) {
                // The first four bytes of the reply are read as an Int32 in the machine's byte
                // order; bytes after them are ignored.
                data = BitConverter.ToInt32(recvData, 0);
            }

            return ret;
        }

        /// <summary>[Automation facility camera setting operation] Gets the data value</summary>
        /// <param name="refNo">Set location number</param>
        /// <param name="data">Stored data value</param>
        internal int GetCameraData(int refNo, out double data) {
            //=====Data initialization process=====
            data = 0;
            byte[] sendData = new byte[0];

            //=====Communication process=====
            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetCamData, refNo, (int)DataType.TYPE_DOUBLE, sendData, out recvData);
            if (ret == CommErr.Normal) {
                // The first eight bytes of the reply are read as a double in the machine's byte
                // order.
                data = BitConverter.ToDouble(recvData, 0);
            }

            return ret;
        }

        /// <summary>[Automation facility camera setting operation] Gets the data value</summary>
        /// <param name="refNo">Set location number</param>
        /// <param name="data">Stored data value</param>
        internal int GetCameraData(int refNo, out string data) {
            //=====Data initialization process=====
            data = string.Empty;
            byte[] sendData = new byte[0];

            //=====Communication process=====
            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetCamData, refNo, (int)DataType.TYPE_CHAR, sendData, out recvData);
            if (ret == CommErr.Normal) {
                // The whole reply is decoded as ASCII and trailing NUL characters are dropped, so
                // a zero-padded buffer gives the text without padding.
                data = System.Text.Encoding.ASCII.GetString(recvData).TrimEnd('\0');
            }

            return ret;
        }

        /// <summary>[Automation facility camera setting operation] Sets the data value</summary>
        /// <param name="refNo">Set location number</param>
        /// <param name="data">Stored data value</param>
        internal int SetCameraData(int refNo, int data) {
            return this.SetCameraData(refNo, data, false);
        }

        /// <summary>[Automation facility camera setting operation] Sets the data value</summary>
        /// <param name="refNo">Set location number</param>
        /// <param name="data">Stored data value</param>
        /// <param name="noSync">non-sync flag</param>
        internal int SetCameraData(int refNo, int data, bool noSync) {
            // Integer writes send an empty payload and pass the value as its own argument, unlike
            // the double and string overloads.
            int ret = CommErr.Normal;
            byte[] sendData = new byte[0];
            //=====Communication process=====
            if (noSync) {
                // The async command passes an extra true argument that the synchronous path does
                // not pass.
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetCamAsync, refNo, (int)DataType.TYPE_INT, data, sendData, out recvData, true);
            } else {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetCamData, refNo, (int)DataType.TYPE_INT, data, sendData, out recvData);
            }

            return ret;
        }

        /// <summary>[Automation facility camera setting operation] Sets the data value</summary>
        /// <param name="refNo">Set location number</param>
        /// <param name="data">Stored data value</param>
        internal int SetCameraData(int refNo, double data) {
            return this.SetCameraData(refNo, data, false);
        }

        /// <summary>[Automation facility camera setting operation] Sets the data value</summary>
        /// <param name="refNo">Set location number</param>
        /// <param name="data">Stored data value</param>
        /// <param name="noSync">non-sync flag</param>
        internal int SetCameraData(int refNo, double data, bool noSync) {
            int ret = CommErr.Normal;
            // The double travels as its eight raw bytes in the machine's byte order.
            byte[] sendData = BitConverter.GetBytes(data);
            //=====Communication process=====
            if (noSync) {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetCamAsync, refNo, (int)DataType.TYPE_DOUBLE, sendData, out recvData, true);
            } else {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetCamData, refNo, (int)DataType.TYPE_DOUBLE, sendData, out recvData);
            }

            return ret;
        }

        /// <summary>[Automation facility camera setting operation] Sets the data value</summary>
        /// <param name="refNo">Set location number</param>
        /// <param name="data">Stored data value</param>
        internal int SetCameraData(int refNo, string data) {
            return this.SetCameraData(refNo, data, false);
        }

        /// <summary>[Automation facility camera setting operation] Sets the data value</summary>
        /// <param name="refNo">Set location number</param>
        /// <param name="data">Stored data value</param>
        /// <param name="noSync">non-sync flag</param>
        internal int SetCameraData(int refNo, string data, bool noSync) {
            int ret = CommErr.Normal;
            // ASCII encoding turns any character outside ASCII into a question mark before
            // sending.
            byte[] tmpData = System.Text.Encoding.ASCII.GetBytes(data);
            // One extra byte left at zero ends the string with a NUL; for "AB" the payload is 41
            // 42 00, three bytes.
            byte[] sendData = new byte[tmpData.Length + 1];
            System.Array.Copy(tmpData, sendData, tmpData.Length);

            //=====Communication process=====
            if (noSync) {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetCamAsync, refNo, (int)DataType.TYPE_CHAR, sendData, out recvData, true);
            } else {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetCamData, refNo, (int)DataType.TYPE_CHAR, sendData, out recvData);
            }

            return ret;
        }

        /// <summary>[Automation facility camera setting operation] Starts the focus adjustment</summary>
        internal int BeginSettingFocus() {
            // Like the camera session, a second begin while focus adjustment is open does nothing.
            if (this.runBeginSettingFocus) {
                return CommErr.Normal;
            }
            byte[] sendData = new byte[0];
            // Focus adjustment needs two steps in this order: choose the focus start image, then
            // select focus as the auto-set input. The flag is set only when both succeed, so a
            // failure at the second step leaves the flag clear even though the first command was
            // accepted.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdAutoSetStartImage, AUTOSET_STARTIMAGE_FOCUS, 1, sendData, out recvData);
            if (ret == CommErr.Normal) {		
                ret = this.model.comm.SendRecv(this.model.commId.CmdAutoSetInput, AUTOSET_INPUT_FOCUS, sendData, out recvData);
                if (ret == CommErr.Normal) {
                    this.runBeginSettingFocus = true;
                }
            }
            return ret;
        }

        /// <summary>[Automation facility camera setting operation] Ends the focus adjustment</summary>
        internal int EndSettingFocus() {
            if (!this.runBeginSettingFocus) {
                return CommErr.Normal;
            }
            byte[] sendData = new byte[0];
            // A single auto-set end command closes the focus adjustment.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdAutoSetEnd, sendData, out recvData);
            if (ret == CommErr.Normal) {
                this.runBeginSettingFocus = false;
            }
            return ret;
        }

        /// <summary>[Automation facility camera setting operation] Sets HDR Level</summary>
        internal int SetHdrLevel() {
            byte[] sendData = new byte[0];
            // HDR and BRIGHT share teach number 0, so this sends the same command a brightness
            // teach would.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdTeachCamera, (int)TeachNo.HDR, sendData, out recvData);
            return ret;
        } 

        /// <summary>[Automation facilities camera settings operation] White balance set</summary>
        internal int SetWhiteBalance() {
            byte[] sendData = new byte[0];
            int ret = this.model.comm.SendRecv(this.model.commId.CmdTeachCamera, (int)TeachNo.WHITE_BALANCE, sendData, out recvData);
            return ret;
        } 


        /// <summary>[Automatic equipment for the camera setup operation] Obtains calibration mark position</summary>
        /// <param name="value">Store values</param> 
        internal int GetCalibrationMarkPos(out double[] value) {
            value = new double[8];
            byte[] sendData = new byte[0];
            // Calibration marks are read from camera data location 5001 with value type 3.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetCamData, 5001, 3, sendData, out recvData);

            if (ret == CommErr.Normal) {
                // Each eight-byte block of the reply becomes one double, in order. The result
                // array is fixed at eight entries, so a reply longer than 64 bytes would overrun
                // it and throw.
                for (int i = 0; i < recvData.Length/8; i++) {
                    value[i] = BitConverter.ToDouble(recvData, i * 8);
                }
            }
            return ret;
        }

        /// <summary>[Automatic equipment for the camera setup operation] Editing start</summary>
        private int BackupStartCameraUnit() {

            byte[] sendData = new byte[0];
            // The 0 argument matches CameraImageBackup.ALL, the backup of the whole
            // camera-installed unit.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdBackupStartCameraUnit, 0, sendData, out recvData);
                        
            return ret;
        }
        
        /// <summary>[Automatic equipment for the camera setup operation] Editing ends</summary>
        /// <param name="mode">End mode specification</param>
        private int BackupEndCameraUnit(bool mode) {
            int ret = CommErr.Normal;
            byte[] sendData = new byte[0];
            // The end command sends ReflectSetting.OK (0) to keep the edits or
            // ReflectSetting.CANCEL (1) to discard them.
            if (mode) {
                ret = this.model.comm.SendRecv(this.model.commId.CmdBackupEndCameraUnit, (int)ReflectSetting.OK, sendData, out recvData);
            } else {
                ret = this.model.comm.SendRecv(this.model.commId.CmdBackupEndCameraUnit, (int)ReflectSetting.CANCEL, sendData, out recvData);
            }
            return ret;
        }

        /// <summary>[Automation facility camera setting operation] Gets the parameter info</summary>
        /// <param name="refNo">Set location number</param>
        /// <param name="data">Acquired camera info</param>
        internal int GetCameraParameter(int refNo, out int data)
        {
            //=====Data initialization process=====
            data = 0;
            byte[] sendData = new byte[0];

            //=====Communication process=====
            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetCamParam, refNo, (int)DataType.TYPE_INT, sendData, out recvData);
            if (ret == CommErr.Normal)
            {
                data = BitConverter.ToInt32(recvData, 0);
            }

            return ret;
        }

        /// <summary>[Automation facility camera setting operation] Gets the parameter info</summary>
        /// <param name="refNo">Set location number</param>
        /// <param name="data">Acquired camera info</param>
        internal int GetCameraParameter(int refNo, out double data)
        {
            //=====Data initialization process=====
            data = 0;
            byte[] sendData = new byte[0];

            //=====Communication process=====
            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetCamParam, refNo, (int)DataType.TYPE_DOUBLE, sendData, out recvData);
            if (ret == CommErr.Normal) {
                data = BitConverter.ToDouble(recvData, 0);
            }
            
            return ret;
        }

        /// <summary>[Automation facility camera setting operation] Gets the parameter info</summary>
        /// <param name="refNo">Set location number</param>
        /// <param name="data">Acquired camera info</param>
        internal int GetCameraParameter(int refNo, out string data)
        {
            //=====Data initialization process=====
            data = string.Empty;
            byte[] sendData = new byte[0];

            //=====Communication process=====
            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetCamParam, refNo, (int)DataType.TYPE_CHAR, sendData, out recvData);
            if (ret == CommErr.Normal) {
                data = System.Text.Encoding.ASCII.GetString(recvData).TrimEnd('\0');
            }
            
            return ret;
        }

        /// <summary>[Automation facility camera setting operation] Sets the parameter info</summary>
        /// <param name="refNo">Set location number</param>
        /// <param name="data">Stored data value</param>
        internal int SetCameraParameter(int refNo, int data)
        {
            int ret = CommErr.Normal;
            byte[] sendData = new byte[0];
            //=====Communication process=====
            ret = this.model.comm.SendRecv(this.model.commId.CmdSetCamParam, refNo, (int)DataType.TYPE_INT, data, sendData, out recvData);
            
            return ret;
        }

        /// <summary>[Automation facility camera setting operation] Sets the parameter info</summary>
        /// <param name="refNo">Set location number</param>
        /// <param name="data">Stored data value</param>
        internal int SetCameraParameter(int refNo, double data)
        {
            int ret = CommErr.Normal;
            byte[] sendData = BitConverter.GetBytes(data);
            //=====Communication process=====
            ret = this.model.comm.SendRecv(this.model.commId.CmdSetCamParam, refNo, (int)DataType.TYPE_DOUBLE, sendData, out recvData);

            return ret;
        }

        /// <summary>[Automation facility camera setting operation] Sets the parameter info</summary>
        /// <param name="refNo">Set location number</param>
        /// <param name="data">Stored data value</param>
        internal int SetCameraParameter(int refNo, string data)
        {
            int ret = CommErr.Normal;
            byte[] tmpData = System.Text.Encoding.ASCII.GetBytes(data);
            // The extra zero byte ends the string with a NUL, as in SetCameraData.
            byte[] sendData = new byte[tmpData.Length + 1];
            System.Array.Copy(tmpData, sendData, tmpData.Length);

            //=====Communication process=====
            ret = this.model.comm.SendRecv(this.model.commId.CmdSetCamParam, refNo, (int)DataType.TYPE_CHAR, sendData, out recvData);

            return ret;
        }
    }
}
