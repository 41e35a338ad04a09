using System;

namespace Omron.Evtarel.Modules.SmartMotion.Communicate {
    /// <summary>
    /// Commun module class
    /// </summary>
    internal class CommModule {
        /// <summary>Model object</summary>
        private SensorModel model;
        /// <summary>Received data</summary>
        private byte[] recvData = new byte[1000];
        
        /// <summary>
        /// Constructor
        /// </summary>
        internal CommModule(SensorModel model) {
            this.model = model;
        }

        /// <summary>[Communication module operation] Gets Commun module</summary>
        /// <param name="commKind">Comm kind</param>
        /// <param name="commID">Comm I D</param>
        /// <returns>status RET_SUCCESS</returns>
        internal int GetCommModule(int commKind, out int commID) {
            commID = 0;

            byte[] sendData = new byte[0];

            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetCommModule, commKind, sendData, out recvData);

            if (ret == CommErr.Normal) {
                // The first Int32 is a registration flag. The ID at offset 4 is read only when
                // that flag is nonzero; otherwise the result is 0.
                int regist = BitConverter.ToInt32(recvData, 0);
                if (regist != 0) {
                    commID = BitConverter.ToInt32(recvData, 4);;
                }
                else {
                    //Unregistered
                    commID = 0;
                }
            }

            return ret;
        }

        /// <summary>[Communication module operation] Sets Commun module</summary>
        /// <param name="commKind">Comm kind</param>
        /// <param name="commID">Comm I D</param>
        /// <param name="count">Unit count</param>
        /// <returns>status RET_SUCCESS</returns>
        internal int SetCommModule(int commKind, int commID, int count) {
            // Modules are registered under consecutive IDs starting at commID; for commID 3 and
            // count 2 they are 3 and 4. The first failure stops the loop and leaves the earlier
            // IDs registered. A count of 0 or less sends nothing and succeeds.
            byte[] sendData = new byte[0];

            //Registered sequentially
            for (int i = 0; i < count; i++) {
                int ret = this.model.comm.SendRecv(this.model.commId.CmdSetCommModule, commKind, commID + i, sendData, out recvData);
                if (ret != CommErr.Normal) {
                    return ret;
                }
            }

            return CommErr.Normal;
        }

        /// <summary>[Communication module operation] Acquiring Setting Data for Valid/Invalid</summary>
        /// <param name="commKind">Comm kind</param>
        /// <param name="commID">Comm I D</param>
        /// <param name="data">Send/Receive data</param>
        /// <returns>status RET_SUCCESS</returns>
        internal int GetCommModuleValid(int commKind, int commID, out int data) {
            data = 0;

            byte[] sendData = new byte[0];

            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetCommModuleOnOff, commKind, commID, sendData, out recvData);

            if (ret == CommErr.Normal) {
                // The on/off value is taken from offset 4, not 0; the first four bytes of this
                // reply are not used.
                data = BitConverter.ToInt32(recvData, 4);
            }

            return ret;
        }

        /// <summary>[Communication module operation] Setting Data for Valid/Invalid</summary>
        /// <param name="commKind">Comm kind</param>
        /// <param name="commID">Comm I D</param>
        /// <param name="data">Send/Receive data</param>
        /// <returns>status RET_SUCCESS</returns>
        internal int SetCommModuleValid(int commKind, int commID, int data) {
            byte[] sendData = new byte[0];

            int ret = this.model.comm.SendRecv(this.model.commId.CmdSetCommModuleOnOff, commKind, commID, data, sendData, out recvData); 

            return ret;
        }

        /// <summary>[Communication module operation] Acquires Setting Value</summary>
        /// <param name="commID">Comm I D</param>
        /// <param name="data">Send/Receive data</param>
        /// <returns>status RET_SUCCESS</returns>
        internal int GetCommModuleParameter(int commID, int sysNo, out int data) {
            data = 0;

            byte[] sendData = new byte[0];

            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetCommModuleParameter, commID, sysNo, (int)DataType.TYPE_INT, sendData, out recvData);

            if (ret == CommErr.Normal) {
                data = BitConverter.ToInt32(recvData, 0);
            }

            return ret;
        }

        /// <summary>[Communication module operation] Set Value</summary>
        /// <param name="commID">Comm I D</param>
        /// <param name="data">Send/Receive data</param>
        /// <returns>status RET_SUCCESS</returns>
        internal int SetCommModuleParameter(int commID, int sysNo, int data) {
            byte[] sendData = new byte[0];

            int ret = this.model.comm.SendRecv(this.model.commId.CmdSetCommModuleParameter, commID, sysNo, (int)DataType.TYPE_INT, data, sendData, out recvData);

            return ret;
        }

        /// <summary>[Communication module operation] Acquires Setting Value</summary>
        /// <param name="commID">Comm I D</param>
        /// <param name="data">Send/Receive data</param>
        /// <returns>status RET_SUCCESS</returns>
        internal int GetCommModuleParameter(int commID, int sysNo, out byte[] IPAddress) {
            // Value type 4 returns four address bytes. On failure the caller still gets a
            // four-byte array of zeros.
            IPAddress = new byte[4];

            byte[] sendData = new byte[0];

            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetCommModuleParameter, commID, sysNo, 4, sendData, out recvData);

            if (ret == CommErr.Normal) {
                System.Array.Copy(recvData, IPAddress, IPAddress.Length);
            }

            return ret;
        }

        /// <summary>[Communication module operation] Set Value</summary>
        /// <param name="commID">Comm I D</param>
        /// <param name="data">Send/Receive data</param>
        /// <returns>status RET_SUCCESS</returns>
        internal int SetCommModuleParameter(int commID, int sysNo, byte[] IPAddress) {
            int ret = this.model.comm.SendRecv(this.model.commId.CmdSetCommModuleParameter, commID, sysNo, 4, IPAddress, out recvData);

            return ret;
        }

        /// <summary>
        /// [Communication module operation] Checks Connect Comm Module
        /// </summary>
        /// <param name="commID"></param>
        /// <param name="data"></param>
        /// <returns>status RET_SUCCESS</returns>
        internal int IsConnectCommModule(int commID, out int data) {
            // -1 stays in place when the check command fails, so it means no answer, not a state
            // reported by the sensor.
            data = -1;

            byte[] sendData = new byte[0];

            int ret = this.model.comm.SendRecv(this.model.commId.CmdCheckConnect, commID, sendData, out recvData);

            if (ret == CommErr.Normal) {
                data = BitConverter.ToInt32(recvData, 0);
            }

            return ret;
        }

        /// <summary>
        /// [Communication module operation] Sends Receives Comm
        /// </summary>
        /// <param name="commID"></param>
        /// <param name="sendData"></param>
        /// <param name="recvData"></param>
        /// <returns>status RET_SUCCESS</returns>
        internal int SendRecvCommModule(int commID, byte[] sendData, out byte[] recvData) {
            // The caller's bytes are passed on as they are, and the reply goes straight to the
            // caller without using the shared buffer.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdSnedOptionalCmmData, commID, sendData, out recvData);

            return ret;
        }
    }
}
