/*
 * Sends read and clear requests to a sensor and decodes the replies. Each method passes a command
 * id from the model's commId, and sometimes an integer parameter, to the model's shared
 * comm.SendRecv with an empty payload. It returns that call's status, and only decodes the reply
 * into its out parameters when the status is 0. Every reply is stored in the recvData field, so
 * its contents belong to the most recent request. ClearMeasureResult sends a second request that
 * refreshes the image once the clear succeeds.
 */
namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;

    /// <summary> Monitor Communicate class </summary>
    internal class Monitor
    {
        /// <summary>Get the MAC address of the capacity of the array</summary>
        private const int MAC_ADDRESS_LENGTH = 6;

        /// <summary>The sensor version get parameter</summary>
        private enum GetSensorVersionParameter
        {
            /// <summary>The model information</summary>
            MODEL_INFO = 0,

            /// <summary>The soft version number</summary>
            SOFT_VERSION = 1,

            /// <summary>Custom Version</summary>
            CUSTOM_VERSION = 2,
        }

        /// <summary>Type of memory kind </summary>
        private enum MemoryKind
        {
            /// <summary>It is a scene memory.</summary>
            SCENE_MEMORY = 0,

            /// <summary>It is a temporary memory.</summary>
            TEMP_MEMORY = 1,
        }

        /// <summary>Sensor Model</summary>
        private SensorModel model;

        /// <summary>Receive Data</summary>
        private byte[] recvData = new byte[1000];

        /// <summary>constructor</summary>
        /// <param name="model">Sensor Model</param>
        internal Monitor(SensorModel model)
        {
            // Every method below reaches the sensor through this model's comm and commId, so it
            // must be set before any call.
            this.model = model;
        }

        /// <summary>Get Sensor Model </summary>
        /// <param name="model">Model name</param>
        /// <returns>Execute check</returns>
        internal int GetSensorModel(out string model)
        {
            // Passing true means a model name starting with "FQ-MS" has its eighth character
            // rewritten.
            return this.GetSensorModel(out model, true);
        }

        /// <summary>Get Sensor Model </summary>
        /// <param name="model">Model name</param>
        /// <param name="flag">True:DISP Of correspondence flag True：既存手順 False：上書きしない</param>
        /// <returns>Execute check</returns>
        internal int GetSensorModel(out string model, bool flag)
        {
            // The caller gets an empty string if the request fails.
            model = string.Empty;

            // This command carries no payload, and the same holds for every command in this class.
            byte[] sendData = new byte[0];
            int result = this.model.comm.SendRecv(
                            this.model.commId.CmdGetHardwareVer,
                            sendData,
                            out this.recvData);

            if (result == 0)
            {
                string tmpModel = Encoding.ASCII.GetString(this.recvData);
                // new char[1] is an array holding a single '\0', so this strips the trailing null
                // padding from the fixed-size reply.
                model = tmpModel.TrimEnd(new char[1]);

                // Requiring at least 8 characters after trimming ensures that byte index 7 exists
                // before it is overwritten.
                if (flag && (model.Length >= 8))
                {
                    string condition = "FQ-MS";
                    if (model.StartsWith(condition, StringComparison.OrdinalIgnoreCase))
                    {
                        // The buffer itself is changed and then decoded again, so "FQ-MSabcd"
                        // becomes "FQ-MSabxd", and recvData keeps the altered byte.
                        this.recvData[7] = (byte)'x';
                        tmpModel = Encoding.ASCII.GetString(this.recvData);
                        model = tmpModel.TrimEnd(new char[1]);
                    }
                }
            }

            return result;
        }

        /// <summary>Get Sensor Version </summary>
        /// <param name="version">Version</param>
        /// <returns>Execute check</returns>
        internal int GetSensorVersion(out string version)
        {
            version = string.Empty;

            byte[] sendData = new byte[0];
            // Asks for the software version field, not the model or custom version.
            int result = this.model.comm.SendRecv(
                            this.model.commId.CmdGetSensorVersion,
                            (int)GetSensorVersionParameter.SOFT_VERSION,
                            sendData,
                            out this.recvData);

            if (result == 0)
            {
                // The reply starts with a little-endian 32-bit integer, assuming the platform byte
                // order is little-endian.
                int tmpVersion = BitConverter.ToInt32(this.recvData, 0);
                tmpVersion = tmpVersion / 10;
                // Integer division drops the last digit before scaling. For example, a raw value
                // of 1234 becomes 123 and then 12.3.
                double versionNum = (double)tmpVersion / (double)10;
                // Invariant culture keeps '.' as the separator whatever the machine's locale.
                version = versionNum.ToString(CultureInfo.InvariantCulture);
            }

            return result;
        }

        /// <summary>Get Sensor Long Version</summary>
        /// <param name="version">Long version</param>
        /// <returns>Execute check</returns>
        internal int GetSensorLongVersion(out string version)
        {
            version = string.Empty;

            byte[] sendData = new byte[0];
            int result = this.model.comm.SendRecv(
                            this.model.commId.CmdGetSoftwareVer,
                            sendData,
                            out this.recvData);

            if (result == 0)
            {
                string tmpModel = Encoding.ASCII.GetString(this.recvData);
                // Trailing nulls are removed in the same way as for the model name.
                version = tmpModel.TrimEnd(new char[1]);
            }

            return result;
        }

        /// <summary>Get Sensor Mac Address</summary>
        /// <param name="macAddress">Mac Address</param>
        /// <returns>Execute check</returns>
        internal int GetSensorMacAddress(out byte[] macAddress)
        {
            // On failure the caller gets six zero bytes.
            macAddress = new byte[MAC_ADDRESS_LENGTH];

            byte[] sendData = new byte[0];
            int result = this.model.comm.SendRecv(
                            this.model.commId.CmdReadMacAddr,
                            sendData,
                            out this.recvData);

            if (result == 0)
            {
                // The address is read from reply bytes 10 to 15. A reply shorter than 16 bytes
                // makes Array.Copy throw instead of returning a status.
                Array.Copy(this.recvData, 10, macAddress, 0, MAC_ADDRESS_LENGTH);
            }

            return result;
        }

        /// <summary>Get Sensor Free Memory</summary>
        /// <param name="sceneMemory">Scene memory</param>
        /// <param name="tempMemory">Tempoary memory</param>
        /// <returns>Execute check</returns>
        internal int GetSensorFreeMemory(out int sceneMemory, out int tempMemory)
        {
            sceneMemory = 100;
            // These values stay in the outputs if the first request fails. If only the second
            // request fails, tempMemory keeps 200 while sceneMemory holds the real value.
            tempMemory = 200;

            byte[] sendData = new byte[0];
            int result = this.model.comm.SendRecv(
                            this.model.commId.CmdGetFreeMemory,
                (int)MemoryKind.SCENE_MEMORY,
                            sendData,
                            out this.recvData);

            if (result == 0)
            {
                sceneMemory = BitConverter.ToInt32(this.recvData, 0);
                // The temporary memory request is sent only after the scene request succeeds. Its
                // status overwrites result, so the method reports the second request's outcome.
                result = this.model.comm.SendRecv(
                            this.model.commId.CmdGetFreeMemory,
                (int)MemoryKind.TEMP_MEMORY,
                            sendData,
                            out this.recvData);
                if (result == 0)
                {
                    tempMemory = BitConverter.ToInt32(this.recvData, 0);
                }
            }

            return result;
        }

        /// <summary>Get Error Log </summary>
        /// <param name="errorLog">Error log list</param>
        /// <returns>Execute check</returns>
        internal int GetErrorLog(out List<int> errorLog)
        {
            errorLog = new List<int>();

            byte[] sendData = new byte[0];
            int result = this.model.comm.SendRecv(
                            this.model.commId.CmdGetErrRecord,
                            sendData,
                            out this.recvData);

            if (result == 0)
            {
                // Each group of four bytes becomes one entry, and 1 to 3 leftover bytes are
                // ignored. For example, a 10-byte reply gives 2 entries.
                for (int i = 0; i < this.recvData.Length / 4; i++)
                {
                    errorLog.Add(BitConverter.ToInt32(this.recvData, i * 4));
                }
            }

            return result;
        }

        /// <summary>Clear Error Log</summary>
        /// <returns>Execute check</returns>
        internal int ClearErrorLog()
        {
            byte[] sendData = new byte[0];
            // Only the status matters here, and the reply is not decoded.
            int result = this.model.comm.SendRecv(
                            this.model.commId.CmdClrErrRecord,
                            sendData,
                            out this.recvData);

            return result;
        }

        /// <summary>Update Image Data</summary>
        /// <returns>Execute check</returns>
        internal int UpdateImageData()
        {
            byte[] sendData = new byte[0];
            // This is used on its own and also as the second step of ClearMeasureResult.
            int result = this.model.comm.SendRecv(
                            this.model.commId.CmdUpdateImage,
                            sendData,
                            out this.recvData);

            return result;
        }

        /// <summary>Clear Measure data</summary>
        /// <returns>Execute check</returns>
        internal int ClearMeasureResult()
        {
            byte[] sendData = new byte[0];
            int result = this.model.comm.SendRecv(
                            this.model.commId.CmdClrMeasureData,
                            sendData,
                            out this.recvData);

            if (result == 0)
            {
                // The image refresh happens only after a successful clear, and its status becomes
                // the result. A failed clear returns its own status and skips the refresh.
                result = this.UpdateImageData();
            }

            return result;
        }
    }
}
