namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    using System;
    using System.Text;

    /// <summary> Encoder control Communicate class </summary>
    internal class SensorEncoder
    {
        /// <summary>Sensor Model</summary>
        private SensorModel model;

        /// <summary>Receive Data</summary>
        private byte[] recvData = new byte[1000];

        /// <summary>constructor</summary>
        /// <param name="model">Sensor Model</param>
        internal SensorEncoder(SensorModel model)
        {
            this.model = model;
        }

        /// <summary>Get Encoder Port value (SWITCH Port)</summary>
        /// <param name="value">Encoder Port Value</param>
        /// <returns>Execute check</returns>
        internal int GetEncoderPort(out int value)
        {
            // Callers get zero when the exchange fails, so check the return code before using the
            // value.
            value = 0;

            byte[] sendData = new byte[0];
            // No payload is sent; the command alone selects the data, and the reply replaces
            // recvData.
            int result = this.model.comm.SendRecv(
                            this.model.commId.CmdGetEncPortAll,
                            sendData,
                            out this.recvData);

            if (result == 0)
            {
                // Reads the first four reply bytes in machine byte order; a reply shorter than
                // four bytes throws.
                value = BitConverter.ToInt32(this.recvData, 0);
            }

            return result;
        }

        /// <summary>Set Encoder control </summary>
        /// <param name="ctrlNo">Control No.</param>
        /// <param name="ctrlVal">Control Value</param>
        /// <returns>Execute check</returns>
        internal int SetEncoderControl(int ctrlNo, int ctrlVal)
        {
            byte[] sendData = new byte[0];
            int result = this.model.comm.SendRecv(
                            this.model.commId.CmdCtrlEncSystem,
                            ctrlNo,
                            ctrlVal,
                            sendData,
                            out this.recvData);

            return result;
        }

        /// <summary>Get System Encoder parameter (uint)</summary>
        /// <param name="sysNo">System no.</param>
        /// <param name="ctrlVal">Encoder No.</param>
        /// <param name="data">Data</param>
        /// <returns>Execute check</returns>
        internal int GetEncoderParameter(int sysNo, int ctrlVal, out uint data)
        {
            // Zero is only a placeholder; it is overwritten only when the result is zero.
            data = 0;

            byte[] sendData = new byte[0];
            int result = this.model.comm.SendRecv(
                            this.model.commId.CmdGetEncSystemVariable,
                            sysNo,
                            ctrlVal,
                            sendData,
                            out this.recvData);

            if (result == 0)
            {
                data = BitConverter.ToUInt32(this.recvData, 0);
            }

            return result;
        }

        /// <summary>Set System Encoder parameter (uint)</summary>
        /// <param name="sysNo">System no.</param>
        /// <param name="ctrlVal">Encoder No.</param>
        /// <param name="data">Data</param>
        /// <returns>Execute check</returns>
        internal int SetEncoderParameter(int sysNo, int ctrlVal, uint data)
        {
            byte[] sendData = new byte[0];
            // The uint is passed as int, so values above int.MaxValue arrive as negative numbers
            // with the same bits.
            int result = this.model.comm.SendRecv(
                            this.model.commId.CmdSetEncSystemVariable,
                            sysNo,
                            ctrlVal,
                            (int)data,
                            sendData,
                            out this.recvData);

            return result;
        }

        /// <summary>Encoder Data Sampling </summary>
        /// <param name="sysNo">System no.</param>
        /// <param name="ctrlVal">Encoder No.</param>
        /// <param name="data">Data</param>
        /// <returns>Execute check</returns>
        internal int GetEncoderParameter(int sysNo, int ctrlVal, out uint[] data)
        {
            // On failure the caller receives an empty array rather than null.
            data = new uint[0];

            byte[] sendData = new byte[0];
            int result = this.model.comm.SendRecv(
                            this.model.commId.CmdGetEncSystemVariable,
                            sysNo,
                            ctrlVal,
                            sendData,
                            out this.recvData);

            if (result == 0)
            {
                // One entry per whole four-byte word; trailing bytes that do not fill a word are
                // dropped, e.g. a 10-byte reply gives 2 values.
                data = new uint[this.recvData.Length / 4];
                for (int i = 0; i < data.Length; i++)
                {
                    data[i] = BitConverter.ToUInt32(this.recvData, (i * 4));
                }
            }

            return result;
        }
    }
}
