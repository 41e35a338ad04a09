using System;

namespace Omron.Evtarel.Modules.SmartMotion.Communicate {
    /// <summary>
    /// Implementation for the Main Item class.
    /// </summary>
    internal class MainItem : ProcItem {
        /// <summary>Item No</summary>
        private int itemNo;
        
        /// <summary>
        /// Constructor
        /// </summary>
        internal MainItem(SensorModel model) 
            : base(model) {
            
        }

        /// <summary>
        /// [Measurement setting operation] Start Measurement setting
        /// </summary>
        internal override int BeginSettingParameter(int itemNo)
        {
            // The item number is stored here and used by every later get, set, figure and teach
            // call. Calls made before this method use whatever number was stored last, or 0 on a
            // new object.
            this.itemNo = itemNo;
            byte[] sendData = new byte[0];
            // The session is opened on the sensor for this item only; no local flag guards against
            // a repeated begin.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdBackupStartMeasUnit,this.itemNo, 0, sendData, out recvData);
            return ret;
        }

        /// <summary>
        /// [Measurement setting operation] End Measurement setting
        /// </summary>
        /// <param name="mode"> true = reflect / false = cancel</param>
        internal override int EndSettingParameter(bool mode)
        {
            byte[] sendData = new byte[0];
            int ret = CommErr.Normal;
            // The end command sends 0 to reflect the edits and 1 to cancel them, the same codes as
            // the camera session.
            if (mode)
            {
                ret = this.model.comm.SendRecv(this.model.commId.CmdBackupEndMeasUnit, itemNo, 0, sendData, out recvData);
            }
            else
            {
                ret = this.model.comm.SendRecv(this.model.commId.CmdBackupEndMeasUnit, itemNo, 1, sendData, out recvData);
            }
            return ret;
        }

        /// <summary>[Measurement setting operation] Gets the parameter value</summary>
        /// <param name="refNo">Set location number</param>
        /// <param name="data">Store values</param> 
        internal override int GetItemParameter(int refNo, out int data) {
            //=====Data initialization process=====
            data = 0;
            byte[] sendData = new byte[0];

            //=====Communication process=====
            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetMeasData, this.itemNo, refNo, (int)DataType.TYPE_INT, sendData, out recvData);
            if (ret == CommErr.Normal) {
                data = BitConverter.ToInt32(recvData, 0);
            }
            
            return ret;
        }
        
        /// <summary>[Measurement setting operation] Gets the parameter value</summary>
        /// <param name="refNo">Set location number</param>
        /// <param name="data">Store values</param> 
        internal override int GetItemParameter(int refNo, out double data) {
            //=====Data initialization process=====
            data = 0;
            byte[] sendData = new byte[0];

            //=====Communication process=====
            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetMeasData, this.itemNo, refNo, (int)DataType.TYPE_DOUBLE, sendData, out recvData);
            if (ret == CommErr.Normal) {
                data = BitConverter.ToDouble(recvData, 0);
            }
            
            return ret;
        }
        
        /// <summary>[Measurement setting operation] Gets the parameter value</summary>
        /// <param name="refNo">Set location number</param>
        /// <param name="data">Store values</param> 
        internal override int GetItemParameter(int refNo, out string data) {
            //=====Data initialization process=====
            data = string.Empty;
            byte[] sendData = new byte[0];

            //=====Communication process=====
            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetMeasData, itemNo, refNo, (int)DataType.TYPE_CHAR, sendData, out recvData);
            if (ret == CommErr.Normal) {
                data = System.Text.Encoding.ASCII.GetString(recvData).TrimEnd('\0');
            }
            
            return ret;
        }

        /// <summary>[Measurement setting operation] Gets the Unicode format parameter value(When obtaining from the character data result, text, format data result, only the text format data)</summary>
        /// <param name="refNo">Set location number</param>
        /// <param name="data">Store values</param> 
        internal override int GetItemParameterUnicode(int refNo, out string data) {
            //=====Data initialization process=====
            data = string.Empty;
            byte[] sendData = new byte[0];

            //=====Communication process=====
            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetMeasData, itemNo, refNo, 5, sendData, out recvData);
            if (ret == CommErr.Normal) {
                // The reply is decoded as little-endian UTF-16, and trailing NUL characters are
                // removed.
                data = System.Text.Encoding.Unicode.GetString(recvData).TrimEnd('\0');
            }
            
            return ret;
        }

        /// <summary>[Measurement setting operation]Sets the parameter value</summary>
        /// <param name="refNo">Set location number</param>
        /// <param name="data">Stored data value</param>
        /// <param name="noSync">noSync flag</param>
        internal override int SetItemParameter(int refNo, int data, bool noSync) {
            byte[] sendData = new byte[0];
            //=====Communication process=====
            int ret = CommErr.Normal;
            if (noSync) {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetMeasAsync, itemNo, refNo, (int)DataType.TYPE_INT, data, sendData, out recvData, true);
            } else {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetMeasData, itemNo, refNo, (int)DataType.TYPE_INT, data, sendData, out recvData);
            }
            
            return ret;
        }
                
        /// <summary>[Measurement setting operation]Sets the parameter value</summary>
        /// <param name="refNo">Set location number</param>
        /// <param name="data">Stored data value</param>
        /// <param name="noSync">noSync flag</param>
        internal override int SetItemParameter(int refNo, double data, bool noSync) {
            byte[] sendData = BitConverter.GetBytes(data);
            //=====Communication process=====
            int ret = CommErr.Normal;
            if (noSync) {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetMeasAsync, itemNo, refNo, (int)DataType.TYPE_DOUBLE, sendData, out recvData, true);
            } else {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetMeasData, itemNo, refNo, (int)DataType.TYPE_DOUBLE, sendData, out recvData);
            }
            
            return ret;
        }
         
        /// <summary>[Measurement setting operation]Sets the parameter value</summary>
        /// <param name="refNo">Set location number</param>
        /// <param name="data">Stored data value</param>
        /// <param name="noSync">noSync flag</param>
        internal override int SetItemParameter(int refNo, string data, bool noSync) {
            byte[] tmpData = System.Text.Encoding.ASCII.GetBytes(data);
            byte[] sendData = new byte[tmpData.Length + 1];
            System.Array.Copy(tmpData, sendData, tmpData.Length);

            //=====Communication process=====
            int ret = CommErr.Normal;
            if (noSync) {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetMeasAsync, itemNo, refNo, (int)DataType.TYPE_CHAR, sendData, out recvData, true);
            } else {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetMeasData, itemNo, refNo, (int)DataType.TYPE_CHAR, sendData, out recvData);
            }

            return ret;
        }

        /// <summary>[Measurement setting operation]Sets the Unicode format parameter value(When obtaining from the character data result, text, format data result, only the text format data)</summary>
        /// <param name="refNo">Set location number</param>
        /// <param name="data">Stored data value</param>
        /// <param name="noSync">noSync flag</param>
        internal override int SetItemParameterUnicode(int refNo, string data, bool noSync) {
            byte[] tmpData = System.Text.Encoding.Unicode.GetBytes(data);
            // Two zero bytes end the UTF-16 string with one NUL character; "AB" is sent as six
            // bytes.
            byte[] sendData = new byte[tmpData.Length + 2];
            System.Array.Copy(tmpData, sendData, tmpData.Length);

            //=====Communication process=====
            int ret = CommErr.Normal;
            if (noSync) {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetMeasAsync, itemNo, refNo, 5, sendData, out recvData, true);
            } else {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetMeasData, itemNo, refNo, 5, sendData, out recvData);
            }

            return ret;
        }

        /// <summary>[Measurement setting operation] Gets the graphic data</summary>
        /// <param name="figNo">Drawings</param>
        /// <param name="figData">Data receive</param>
        internal override int GetFigureData(int figNo, out byte[] figData) {
            byte[] sendData = new byte[0];
            // The figure reply goes straight to the caller's array, not the shared receive buffer.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetMeasFig, itemNo, figNo, sendData, out figData);
            return ret;
        }

        /// <summary>[Measurement setting operation]Sets the graphic data</summary>
        /// <param name="figNo">Drawings</param>
        /// <param name="figData">Sets the graphic data value</param>
        internal override int SetFigureData(int figNo, byte[] figData) {
            // Figure bytes are sent exactly as the caller gives them, with nothing added or
            // removed.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdSetMeasFig, itemNo, figNo, figData, out recvData);
            return ret;
        }

        /// <summary>[Measurement setting operation]Execute Teach</summary>
        internal override int ExecTeach() {
            byte[] sendData = new byte[0];
            // Teaching always runs on the stored item number, with 0 as its second argument.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdTeachMeasure, itemNo, 0, sendData, out recvData);
            return ret;
        }
    }
}
