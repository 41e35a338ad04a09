/*
 * Wraps a sensor command channel in small helper classes that share one SensorModel and turn typed
 * calls into model.comm.SendRecv requests keyed by model.commId command ids. Settings reads and
 * writes internal values, the sensor name and clock, and sends save and initialize commands. Scene
 * handles scene count, switching, titles, copying and clearing, and PosCompItem serves the
 * ProcItem calls for position compensation. Initial connects, checks and prepares the link and
 * registers callbacks on comm, and Display switches image modes and panorama transfer. Most
 * methods return the SendRecv result, with 0 as success, and fill their out values only on 0,
 * leaving defaults otherwise.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    // ***********************************************
    // IVisionComm
    // ***********************************************
    internal class Settings
    {
        // ***********************************
        // constant
        // ***********************************
        private const int SIZE_IP_ADDRESS = 4;

        // ***********************************
        // local
        // ***********************************
        private SensorModel model;
        /// <summary>
        /// Holds the latest reply for this instance. Each SendRecv call assigns it through its out
        /// argument, so the initial 1000-byte array is replaced on the first request. A parsed
        /// value must be taken before the next call on the same instance.
        /// </summary>
        private byte[] recvData = new byte[1000];

        internal Settings(SensorModel model)
        {
            this.model = model;
        }

        // ***********************************
        // communicate sensor configuration  set method
        // ***********************************

        // センサ内部データの取得（整数型）
        internal int GetSensorParameter(int sysNo, out int data)
        {
            // data starts at 0 and keeps that value when the request fails.
            data = 0;
            byte[] sendData = new byte[0];

            // The third argument is a value type code. This class pairs 1 with 32-bit integers, 2
            // with doubles, 0 with ASCII strings and 4 with byte arrays, and parses the reply to
            // match.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetSysData, sysNo, 1, sendData, out this.recvData);
            if (ret == 0)
            {
                // Reads the first four reply bytes in host byte order; bytes 10 00 00 00 give 16
                // on a little-endian machine.
                data = BitConverter.ToInt32(this.recvData, 0);
            }
            return (ret);
        }

        // センサ内部データの取得（符号なし整数型）
        internal int GetSensorParameter(int sysNo, out uint data)
        {
            data = 0;
            byte[] sendData = new byte[0];

            // Sends the same request as the int overload, with type code 1; only the parse
            // differs.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetSysData, sysNo, 1, sendData, out recvData);
            if (ret == 0)
            {
                // Reading as unsigned keeps large values positive: bytes FF FF FF FF give
                // 4294967295 instead of -1.
                data = BitConverter.ToUInt32(this.recvData, 0);
            }
            return (ret);
        }

        // センサ内部データの取得（実数型）
        internal int GetSensorParameter(int sysNo, out double data)
        {
            data = 0;
            byte[] sendData = new byte[0];

            // Type code 2 requests a double; the first eight reply bytes are decoded as an IEEE
            // 754 value.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetSysData, sysNo, 2, sendData, out recvData);
            if (ret == 0)
            {
                data = BitConverter.ToDouble(this.recvData, 0);
            }
            return (ret);
        }

        // センサ内部データの取得（文字列型）
        internal int GetSensorParameter(int sysNo, out string data)
        {
            data = string.Empty;
            byte[] sendData = new byte[0];

            // Type code 0 requests ASCII text.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetSysData, sysNo, 0, sendData, out recvData);
            if (ret == 0)
            {
                // Decodes the whole reply buffer, then strips trailing NUL bytes used as
                // terminator or padding, so "AB\0\0" becomes "AB". A NUL followed by other
                // characters is kept.
                string name = Encoding.ASCII.GetString(recvData);
                data = name.TrimEnd('\0');
            }
            return (ret);
        }

        // センサ内部データの取得（バイナリ型）
        internal int GetSensorParameter(int sysNo, out byte[] data)
        {
            // The result buffer is SIZE_IP_ADDRESS (4) bytes long and is returned zeroed if the
            // request fails; type code 4 marks byte-array values.
            data = new byte[Settings.SIZE_IP_ADDRESS];
            byte[] sendData = new byte[0];

            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetSysData, sysNo, 4, sendData, out recvData);
            if (ret == 0)
            {
                Array.Copy(this.recvData, data, this.recvData.Length);
            }
            return (ret);
        }

        // センサ内部データの設定（整数型）
        internal int SetSensorParameter(int sysNo, int data)
        {
            // Synchronous form, identical to passing noSync as false.
            return this.SetSensorParameter(sysNo, data, false);
        }

        // センサ内部データの非同期設定（整数型）
        internal int SetSensorParameter(int sysNo, int data, bool noSync)
        {
            int ret = 0;
            byte[] sendData = new byte[0];

            // With noSync set, the asynchronous set command is used and a trailing true is passed
            // to SendRecv. Otherwise the plain set command goes through the overload without that
            // flag.
            if (noSync)
            {
                // The integer travels as its own argument with an empty payload, not as payload
                // bytes.
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetSysAsync, sysNo, 1, data, sendData, out this.recvData, true);
            }
            else
            {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetSysData, sysNo, 1, data, sendData, out this.recvData);
            }
            return (ret);
        }

        // センサ内部データの設定（符号なし整数型）
        internal int SetSensorParameter(int sysNo, uint data)
        {
            return this.SetSensorParameter(sysNo, data, false);
        }

        // センサ内部データの非同期設定（符号なし整数型）
        internal int SetSensorParameter(int sysNo, uint data, bool noSync)
        {
            int ret = 0;
            byte[] sendData = new byte[0];

            if (noSync)
            {
                // The cast to int keeps the bit pattern in the default unchecked context, so
                // 4294967295 is sent as -1 with the same four bytes and nothing throws.
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetSysAsync, sysNo, 1, (int)data, sendData, out this.recvData, true);
            }
            else
            {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetSysData, sysNo, 1, (int)data, sendData, out this.recvData);
            }
            return (ret);
        }

        // センサ内部データの設定（実数型）
        internal int SetSensorParameter(int sysNo, double data)
        {
            return this.SetSensorParameter(sysNo, data, false);
        }

        // センサ内部データの非同期設定（実数型）
        internal int SetSensorParameter(int sysNo, double data, bool noSync)
        {
            int ret = 0;
            // A double is sent as its eight BitConverter bytes in the payload, with type code 2,
            // instead of as an integer argument.
            byte[] sendData = BitConverter.GetBytes(data);

            if (noSync)
            {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetSysAsync, sysNo, 2, sendData, out this.recvData, true);
            }
            else
            {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetSysData, sysNo, 2, sendData, out this.recvData);
            }
            return (ret);
        }

        // センサ内部データの設定（文字列型）
        internal int SetSensorParameter(int sysNo, string data)
        {
            return this.SetSensorParameter(sysNo, data, false);
        }

        // センサ内部データの非同期設定（文字列型）
        internal int SetSensorParameter(int sysNo, string data, bool noSync)
        {
            int ret = 0;
            // Encodes as ASCII, so each non-ASCII character becomes '?'. The buffer is one byte
            // longer than the text, which leaves a zero terminator: "AB" is sent as 41 42 00. A
            // null string throws ArgumentNullException before anything is sent.
            byte[] stma = Encoding.ASCII.GetBytes(data);
            byte[] sendData = new byte[stma.Length + 1];
            Array.Copy(stma, sendData, stma.Length);

            if (noSync)
            {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetSysAsync, sysNo, 0, sendData, out this.recvData, true);
            }
            else
            {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetSysData, sysNo, 0, sendData, out this.recvData);
            }
            return (ret);
        }

        // センサ内部データの設定（バイナリ型）
        internal int SetSensorParameter(int sysNo, byte[] data)
        {
            // Byte arrays are sent unchanged with type code 4; this type has no asynchronous form.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdSetSysData, sysNo, 4, data, out this.recvData);
            return (ret);
        }

        // センサ名称の取得
        internal int GetSensorName(out string name)
        {
            name = string.Empty;
            byte[] sendData = new byte[0];

            // The sensor name uses its own command, without a system number.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetSensorName, sendData, out this.recvData);
            if (ret == 0)
            {
                // The name is UTF-16 little-endian (Encoding.Unicode), unlike the ASCII system
                // strings, and trailing NUL characters are removed.
                string sname = Encoding.Unicode.GetString(this.recvData);
                name = sname.TrimEnd('\0');
            }
            return (ret);
        }

        // センサ名称の設定
        internal int SetSensorName(string name)
        {
            byte[] stma = Encoding.Unicode.GetBytes(name);
            // Two zero bytes are appended as a UTF-16 NUL terminator: "AB" becomes 41 00 42 00 00
            // 00, six bytes.
            byte[] sendData = new byte[stma.Length + 2];
            Array.Copy(stma, sendData, stma.Length);

            int ret = this.model.comm.SendRecv(this.model.commId.CmdSetSensorName, sendData, out this.recvData);
            return (ret);
        }

        // センサ日時の取得
        internal int GetDateTime(out int[] data)
        {
            byte[] sendData = new byte[0];
            // Six zeros are returned if the request fails.
            data = new int[6];

            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetDateTime, sendData, out this.recvData);
            if (ret == 0)
            {
                // Reads six consecutive 32-bit ints at offsets 0, 4, …, 20, so the reply needs at
                // least 24 bytes or BitConverter throws.
                for (int i = 0; i < 6; i++)
                {
                    data[i] = BitConverter.ToInt32(this.recvData, i * 4);
                }
            }
            return (ret);
        }

        // センサ日時の設定
        internal int SetDateTime(int[] data)
        {
            // Buffer.BlockCopy copies the ints' raw bytes in host order. Six values give 24 data
            // bytes plus two zero bytes, 26 in total, and any array length is accepted.
            byte[] sendData = new byte[data.Length * 4 + 2];
            Buffer.BlockCopy(data, 0, sendData, 0, data.Length * 4);

            int ret = this.model.comm.SendRecv(this.model.commId.CmdSetDateTime, sendData, out this.recvData);
            return (ret);
        }

        // センサ内部データの保存
        internal int SaveSensorSettings()
        {
            byte[] sendData = new byte[0];

            // Only the command id goes out, with an empty payload; the result is the plain
            // SendRecv code.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdSaveAllData, sendData, out this.recvData);
            return (ret);
        }

        // センサ内部データの初期化
        internal int InitializeSensorSettings()
        {
            byte[] sendData = new byte[0];

            int ret = this.model.comm.SendRecv(this.model.commId.CmdInitialize, sendData, out this.recvData);
            return (ret);
        }

    }

    // ***********************************************
    // IVisionComm
    // シーンデータの取得/保存/初期化
    // ***********************************************
    internal class Scene
    {
        // ***********************************
        // local
        // ***********************************
        private SensorModel model;
        /// <summary>
        /// Reply buffer for this instance, reassigned by every request.
        /// </summary>
        private byte[] recvData = new byte[1000];

        internal Scene(SensorModel model)
        {
            this.model = model;
        }

        // センサ内シーン数の取得
        internal int GetSceneCount(out int sceneCount)
        {
            // Starts at 1 rather than 0 and stays 1 if the request fails.
            sceneCount = 1;
            byte[] sendData = new byte[0];

            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetScnNum, sendData, out this.recvData);
            if (ret == 0)
            {
                sceneCount = BitConverter.ToInt32(this.recvData, 0);
            }
            return (ret);
        }

        // 現在のシーン番号の取得    
        internal int GetCurrentSceneNo(out int sceneNo)
        {
            // Likewise defaults to scene 1 on failure.
            sceneNo = 1;
            byte[] sendData = new byte[0];

            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetScnNo, sendData, out this.recvData);
            if (ret == 0)
            {
                sceneNo = BitConverter.ToInt32(this.recvData, 0);
            }
            return (ret);
        }

        // シーンの切り替え
        internal int ChangeScene(int sceneNo)
        {
            byte[] sendData = new byte[0];

            int ret = this.model.comm.SendRecv(this.model.commId.CmdSwitchScn, sceneNo, sendData, out this.recvData);

            // The callback registered through Initial.SetChangeNoticeScene runs only after the
            // sensor accepted the switch. It receives the shared visionComm and the new number, so
            // a failed switch notifies no one.
            if (ret == 0 && this.model.comm.changeSceneMethod != null)
            {
                // 切り替えメソッドの起動

                this.model.comm.changeSceneMethod(this.model.comm.visionComm, sceneNo);
            }
            return (ret);
        }

        // シーンタイトルの取得
        internal int GetSceneName(int sceneNo, out string sceneName)
        {
            // sceneName stays null on failure, unlike the empty string the other string getters
            // leave.
            sceneName = null;
            byte[] sendData = new byte[0];

            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetTitleScn, sceneNo, sendData, out this.recvData);
            if (ret == 0)
            {
                // Titles are UTF-16 text with trailing NULs trimmed.
                string name = Encoding.Unicode.GetString(this.recvData);
                sceneName = name.TrimEnd('\0');
            }
            return (ret);
        }

        // シーンタイトルの設定
        internal int SetSceneName(int sceneNo, string sceneName)
        {
            byte[] stma = Encoding.Unicode.GetBytes(sceneName);
            // Appends a two-byte UTF-16 terminator, as SetSensorName does.
            byte[] sendData = new byte[stma.Length + 2];
            Array.Copy(stma, sendData, stma.Length);

            int ret = this.model.comm.SendRecv(this.model.commId.CmdSetTitleScn, sceneNo, sendData, out this.recvData);
            return (ret);
        }

        // 指定シーンの内容を指定シーンにコピーする
        internal int CopyScene(int srcSceneNo, int dstSceneNo)
        {
            byte[] sendData = new byte[0];

            // The scene content is copied first; the title follows in a second step that reads the
            // source title and writes it to the destination.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdCopyScn, srcSceneNo, dstSceneNo, sendData, out recvData);
            if (ret == 0)
            {
                // シーンネームのコピー
                string name;
                // Each step runs only if the previous one returned 0, and the first nonzero result
                // is returned. If the copy succeeds but the title step fails, the content is
                // already copied while the destination keeps its old title.
                ret = this.GetSceneName(srcSceneNo, out name);
                if (ret == 0)
                {
                    ret = this.SetSceneName(dstSceneNo, name);
                }
            }
            return (ret);
        }

        // 指定したシーンを出荷時のデータにする
        internal int ClearScene(int sceneNo)
        {
            byte[] sendData = new byte[0];

            int ret = this.model.comm.SendRecv(this.model.commId.CmdClrScn, sceneNo, sendData, out this.recvData);
            // After a whole-scene clear, the callback stored by Initial.SetChangeNoticeUnit runs
            // once with visionComm. The overload that clears a single group sends no such notice.
            if (ret == 0 && this.model.comm.changeUnitMethod != null)
            {
                // シーンパラメータの再初期化

                this.model.comm.changeUnitMethod( this.model.comm.visionComm );
            }
            return (ret);
        }

        // 指定したシーン、指定した計測グループを出荷時のデータにする
        internal int ClearScene(int sceneNo, ControlSceneGroup group)
        {
            byte[] sendData = new byte[0];

            // The group enum goes as its integer value after the scene number.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdClrScn, sceneNo, (int)group, sendData, out this.recvData);
            return (ret);
        }

        // 指定したシーングループを出荷時のデータにする
        internal int ClearSceneGroup(int sceneGroupNo)
        {
            byte[] sendData = new byte[0];

            // Same pattern for a scene group, with no callback.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdClrScnGrp, sceneGroupNo, sendData, out this.recvData);
            return (ret);
        }

        // 指定したシーングループ、指定した計測グループを出荷時のデータにする
        internal int ClearSceneGroup(int sceneGroupNo, ControlSceneGroup group)
        {
            byte[] sendData = new byte[0];

            int ret = this.model.comm.SendRecv(this.model.commId.CmdClrScnGrp, sceneGroupNo, (int)group, sendData, out this.recvData);
            return (ret);
        }
    }

    // ***********************************************
    // IVisionComm
    // 位置補正（校正データ取得/設定/教示）
    // ***********************************************
    internal class PosCompItem : ProcItem
    {
        // ***********************************
        // local
        // ***********************************
        private int itemNo;

        /// <summary>
        /// model and recvData come from the ProcItem base; this constructor only forwards the
        /// model.
        /// </summary>
        internal PosCompItem(SensorModel model)
            : base(model)
        {
        }

        // パラメータ設定状態への移行
        internal override int BeginSettingParameter(int itemNo)
        {
            // itemNo is kept in the field, while the begin command itself carries a fixed 0.
            this.itemNo = itemNo;
            byte[] sendData = new byte[0];

            int ret = this.model.comm.SendRecv(this.model.commId.CmdBackupStartPosUnit, 0, sendData, out this.recvData);
            return (ret);
        }

        // パラメータ設定状態の終了
        internal override int EndSettingParameter(bool mode)
        {
            byte[] sendData = new byte[0];
            int ret = 0;

            // The end command receives 0 when mode is true and 1 when it is false.
            if (mode)
            {
                ret = this.model.comm.SendRecv(this.model.commId.CmdBackupEndPosUnit, 0, sendData, out this.recvData);
            }
            else
            {
                ret = this.model.comm.SendRecv(this.model.commId.CmdBackupEndPosUnit, 1, sendData, out this.recvData);
            }
            return (ret);
        }

        // パラメータの取得（整数型）
        internal override int GetItemParameter(int refNo, out int data)
        {
            data = 0;
            byte[] sendData = new byte[0];

            // Uses the position-data command with refNo. The type codes match the system getters
            // (1 int, 2 double, 0 ASCII), plus 5 for UTF-16 text.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetPosData, refNo, 1, sendData, out recvData);
            if (ret == 0)
            {
                data = BitConverter.ToInt32(recvData, 0);
            }
            return (ret);
        }

        // パラメータの取得（実数型）
        internal override int GetItemParameter(int refNo, out double data)
        {
            data = 0;
            byte[] sendData = new byte[0];

            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetPosData, refNo, 2, sendData, out this.recvData);
            if (ret == 0)
            {
                data = BitConverter.ToDouble(this.recvData, 0);
            }
            return (ret);
        }

        // パラメータの取得（文字列型）
        internal override int GetItemParameter(int refNo, out string data)
        {
            data = string.Empty;
            byte[] sendData = new byte[0];

            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetPosData, refNo, 0, sendData, out this.recvData);
            if (ret == 0)
            {
                string name = Encoding.ASCII.GetString(this.recvData);
                data = name.TrimEnd('\0');
            }
            return (ret);
        }

        // パラメータの取得(文字列型）
        internal override int GetItemParameterUnicode(int refNo, out string data)
        {
            data = string.Empty;
            byte[] sendData = new byte[0];

            // Type code 5 asks for UTF-16 text, decoded with Encoding.Unicode instead of ASCII.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetPosData, refNo, 5, sendData, out this.recvData);
            if (ret == 0)
            {
                string name = Encoding.Unicode.GetString(this.recvData);
                data = name.TrimEnd('\0');
            }
            return (ret);
        }

        // パラメータの設定（整数型）
        internal override int SetItemParameter(int refNo, int data, bool noSync)
        {
            byte[] sendData = new byte[0];
            int ret = 0;

            if (noSync)
            {
                // As in Settings, the asynchronous command also passes a trailing true.
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetPosAsync, refNo, 1, data, sendData, out this.recvData, true);
            }
            else
            {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetPosData, refNo, 1, data, sendData, out this.recvData);
            }
            return (ret);
        }

        // パラメータの設定（実数型）
        internal override int SetItemParameter(int refNo, double data, bool noSync)
        {
            byte[] sendData = BitConverter.GetBytes(data);
            int ret = 0;
			
            if (noSync)
            {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetPosAsync, refNo, 2, sendData, out this.recvData, true);
            }
            else
            {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetPosData, refNo, 2, sendData, out this.recvData);
            }
            return (ret);
        }

        // パラメータの設定（文字列型）
        internal override int SetItemParameter(int refNo, string data, bool noSync)
        {
            byte[] stma = Encoding.ASCII.GetBytes(data);
            // ASCII text with a single zero terminator byte.
            byte[] sendData = new byte[stma.Length + 1];
            Array.Copy(stma, sendData, stma.Length);
            int ret = 0;

            if (noSync)
            {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetPosAsync, refNo, 0, sendData, out this.recvData, true);
            }
            else
            {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetPosData, refNo, 0, sendData, out this.recvData);
            }
            return (ret);
        }

        // パラメータの設定（文字列型）
        internal override int SetItemParameterUnicode(int refNo, string data, bool noSync)
        {
            byte[] stma = Encoding.Unicode.GetBytes(data);
            // UTF-16 text with a two-byte terminator under type code 5: "A" goes as 41 00 00 00.
            byte[] sendData = new byte[stma.Length + 2];
            Array.Copy(stma, sendData, stma.Length);
            int ret = 0;

            if (noSync)
            {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetPosAsync, refNo, 5, sendData, out this.recvData, true);
            }
            else
            {
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetPosData, refNo, 5, sendData, out this.recvData);
            }
            return (ret);
        }

        // 図形データの取得
        internal override int GetFigureData(int figNo, out byte[] figData)
        {
            // The empty array is only a default. SendRecv's out argument replaces figData
            // directly, so the figure reply bypasses recvData.
            figData = new byte[0];
            byte[] sendData = new byte[0];

            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetPosFig, figNo, sendData, out figData);

            return (ret);
        }

        // 図形データの設定
        internal override int SetFigureData(int figNo, byte[] figData)
        {
            // The caller's figure bytes go as the payload unchanged.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdSetPosFig, figNo, figData, out this.recvData);
            return (ret);
        }

        // 教示する
        internal override int ExecTeach()
        {
            byte[] sendData = new byte[0];

            // Teaching sends a fixed argument 0 with no payload.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdTeachPosition, 0, sendData, out this.recvData);
            return (ret);
        }
    }

    // ***********************************************
    //
    // 撮像設定/接続確認/設定変更
    // ***********************************************
    public class DispImageArea
    {
        /// <summary>
        /// The four values match the reply layout read by GetDispImageArea: start X and Y at
        /// offsets 0 and 4, sizes at 8 and 12.
        /// </summary>
        public int StartX { get; set; }
        public int StartY { get; set; }
        public int SizeX { get; set; }
        public int SizeY { get; set; }
    }
    public class DispProfileArea
    {
        /// <summary>
        /// Start, End and Skip sit at reply offsets 0, 4 and 8 in GetDispProfileArea.
        /// </summary>
        public int Start { get; set; }
        public int End { get; set; }
        public int Skip { get; set; }
    }

    // ***********************************************
    // IVisionComm
    // 初期化/通信設定変更系メソッド
    // ***********************************************
    internal class Initial
    {
        // ***********************************
        // enum
        // ***********************************
        private enum ImageModes // 撮像モード ( 調整操作属性 )
        {
            Through     , //スルー
            Freeze      , //フリーズ
            NGImage     , //NG画像直接転送
        }

        private enum LoggingKind // ロギングデータ種別
        {
            IMAGE		, // 濃淡画像
            DATA		, // センシングデータ
        }

        // ***********************************
        // local
        // ***********************************
        private SensorModel model;
        /// <summary>
        /// The caller's disconnect callback, kept until the first disconnect notice and then
        /// cleared.
        /// </summary>
        private DisConnectDelegate disConnectMethod;
        /// <summary>
        /// The caller's frame callback, set only while a display transfer is active.
        /// </summary>
        private DispDataDelegate dispDataMethod;
        /// <summary>
        /// True between a successful BeginTransDispData and EndTransDispData; it blocks a second
        /// start.
        /// </summary>
        private bool runBeginTransDispData;
        private byte[] recvData = new byte[1000];

        internal Initial(SensorModel model)
        {
            this.model = model;
        }

        // センサとの接続
        internal int ConnectSensor(byte[] ipAddress, int portNo, byte[] myIp, DisConnectDelegate method)
        {
            // Stores the caller's callback and hands comm this class's DelegateDisConnect, so
            // notices pass through the one-shot wrapper.
            this.disConnectMethod = method;

            int ret = this.model.comm.ConnectSensor(ipAddress, portNo, myIp, this.DelegateDisConnect);
            if (ret == 0)
            {
                // センサの確認
                ret = this.CheckConnectSensor();
                // InitialConnectSensor runs whatever CheckConnectSensor returned. ret keeps the
                // check's result, and the logging setup result is not used.
                this.InitialConnectSensor();
            }
            return (ret);
        }

        // センサとの接続
        internal int ConnectSensor(SensorInfo sensorInfo, byte[] myIp, DisConnectDelegate method)
        {
            this.disConnectMethod = method;

            // Same flow as the address overload, with the target taken from sensorInfo.
            int ret = this.model.comm.ConnectSensor(sensorInfo, myIp, this.DelegateDisConnect);
            if (ret == 0)
            {
                // センサの確認
                ret = this.CheckConnectSensor();
                this.InitialConnectSensor();
            }
            return (ret);
        }

        // ロギングの再設定
        private int InitialConnectSensor()
        {
            byte[] sendData = new byte[0];

            // 切断する前にロギング設定が有効だった場合、再起動直後は操作ユニットから認識できないとエラーになる。
            // 接続確認中は操作ユニット以外に画像処理ユニットもCPUに接続することより画像処理ユニットをCPUと切断後（=ロギング設定が無効となる）に、
            // 操作ユニットから接続することで正確な画像を受け取る事が可能になるので、一旦ロギング設定を無効にしてから、改めて有効する。
            int ret = this.model.comm.SendRecv(this.model.commId.CmdStopLogging, 1, sendData, out this.recvData);
            // Start is sent only if stop succeeded, and the image mode only if start succeeded.
            // The first nonzero result ends the chain and is returned.
            if (ret == 0)
            {
                ret = this.model.comm.SendRecv(this.model.commId.CmdStartLogging, 1, sendData, out this.recvData);
                if (ret == 0)
                {
                    // 調整画面の撮像モードを設定する 
                    ret = this.model.comm.SendRecv(this.model.commId.CmdSetImageMode, 1, sendData, out this.recvData);
                }
            }
            return (ret);
        }

        // センサの確認
        //   以下の条件を満たせばOK
        //   ・バージョン情報が取得できる
        //   ・ハードウェアバージョンがFQ2であること
        private int CheckConnectSensor()
        {
            byte[] sendData = new byte[0];

            // The current timeout is saved here and restored at the end, so the long wait covers
            // only the version requests; both error branches still reach the restore.
            int oldTimeOut = this.GetCommTimeOutValue();
            this.SetCommTimeOutValue(60 * 1000);    // 画像処理ユニットの再起動が発生する可能性があるので、60秒のタイムアウトを設定する。
            // ソフトウェアバージョンを取得する
            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetSoftwareVer, sendData, out this.recvData);
            if (ret == 0)
            {
                // ハードウェアバージョンを取得する
                ret = this.model.comm.SendRecv(this.model.commId.CmdGetHardwareVer, sendData, out this.recvData);
                // The reply's first three ASCII characters must equal the expected prefix, or a
                // fixed nonzero code is returned and the link dropped. A reply shorter than three
                // bytes makes Substring throw.
                if (ret == 0)
                {
                    // ハードウェアバージョンがFQ2であることを確認する
                    if (Encoding.ASCII.GetString(this.recvData).Substring(0, 3).CompareTo("FQ2") != 0)
                    {
                        // The caller receives this fixed code as the connect result.
                        ret = 34668804;
                        this.DisConnectSensor();
                    }
                }
            }
            else
            {
                // ソフトウェアバージョン取得エラー...シミュレーターとの接続と判断
                ret = 34668802;
                // A software-version failure also disconnects, and a different fixed code replaces
                // the sensor's own error.
                this.DisConnectSensor();
            }
            this.SetCommTimeOutValue(oldTimeOut);   // タイムアウトを戻す
            return (ret);
        }

        // センサとの切断(delegate)
        private void DelegateDisConnect(VisionComm sender)
        {
            // The callback fires at most once per registration. It is cleared after the call, so
            // later notices are ignored until ConnectSensor stores a new one.
            if (this.disConnectMethod != null)
            {
                this.disConnectMethod(sender);
                this.disConnectMethod = null;
            }
        }

        // センサとの接続状態の確認
        internal bool IsConnect()
        {
            return (this.model.comm.IsConnect());
        }

        // センサとの切断
        internal int DisConnectSensor()
        {
            // Disconnects only while connected and returns 0 either way, so a second call sends
            // nothing.
            if (this.model.comm.IsConnect())
            {
                this.model.comm.DisConnect();
            }

            return 0;
        }

        // 通信のタイムアウト値を取得する
        internal int GetCommTimeOutValue()
        {
            return (this.model.comm.commTimeOut);
        }

        // 通信のタイムアウト値を設定する
        internal int SetCommTimeOutValue(int value)
        {
            // Changes the timeout for every user of model.comm, not just this class;
            // CheckConnectSensor lengthens and restores it this way.
            this.model.comm.commTimeOut = value;

            return 0;
        }

        // 画像転送時の圧縮モードを切り替える
        internal int SetCompressMode(int mode)
        {
            byte[] sendData = new byte[0];

            // The mode value is passed through unchecked.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdSetCompress, mode, sendData, out this.recvData);
            return (ret);
        }

        // 調整画面の画像表示範囲を取得する
        internal int GetDispImageArea(out DispImageArea dispImageArea)
        {
            dispImageArea = new DispImageArea();
            byte[] sendData = new byte[0];

            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetImageDispArea, sendData, out this.recvData);
            if (ret == 0)
            {
                // Reads four ints from offsets 0, 4, 8 and 12, so the reply needs 16 bytes. On
                // failure a zeroed area is returned, not null.
                dispImageArea.StartX = BitConverter.ToInt32(recvData, 0);
                dispImageArea.StartY = BitConverter.ToInt32(recvData, 4);
                dispImageArea.SizeX = BitConverter.ToInt32(recvData, 8);
                dispImageArea.SizeY = BitConverter.ToInt32(recvData, 12);
            }
            return (ret);
        }

        // 画像の表示範囲を設定する
        internal int SetDispImageArea(DispImageArea dispImageArea)
        {
            byte[] sendData = new byte[0];

            // The four values go as separate integer arguments, in the same order as the get
            // reply, with an empty payload.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdSetImageDispArea, dispImageArea.StartX, dispImageArea.StartY, dispImageArea.SizeX, dispImageArea.SizeY, sendData, out this.recvData);
            return (ret);
        }

        // 調整画面のプロファイル表示範囲を取得する
        internal int GetDispProfileArea(out DispProfileArea dispProfileArea)
        {
            dispProfileArea = new DispProfileArea();
            byte[] sendData = new byte[0];

            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetProfDispArea, sendData, out this.recvData);
            if (ret == 0)
            {
                dispProfileArea.Start = BitConverter.ToInt32(recvData, 0);
                dispProfileArea.End = BitConverter.ToInt32(recvData, 4);
                dispProfileArea.Skip = BitConverter.ToInt32(recvData, 8);
            }
            return (ret);
        }

        // プロファイルの表示範囲を設定する
        internal int SetDispProfileArea(DispProfileArea dispProfileArea)
        {
            byte[] sendData = new byte[0];

            // Start, End and Skip go as integer arguments in reply order.
            int ret = this.model.comm.SendRecv(this.model.commId.CmdSetProfDispArea, dispProfileArea.Start, dispProfileArea.End, dispProfileArea.Skip, sendData, out this.recvData);

            return (ret);
        }

        // 調整画面への撮像データの転送を開始する
        internal int BeginTransDispData(byte[] dispConfig, DispDataDelegate method)
        {
            // 既に動いている場合は処理を行わない
            if (this.runBeginTransDispData)
            {
                // Returns success without changes, so a second call cannot replace the running
                // callback; EndTransDispData must run first.
                return 0;
            }

            byte[] sendData = new byte[0];
            // 調整画面の指定した表示設定データが登録されているか確認する
            int ret = this.model.comm.SendRecv(this.model.commId.CmdAskSetDispConfig, dispConfig.Length, sendData, out this.recvData);
            // The configuration size is announced first and the bytes follow as payload. The flag,
            // callback and comm hook are set only when both succeed, so a failure leaves transfer
            // stopped.
            if (ret == 0)
            {
                // フレームデータ（カメラ撮像データ）の画像転送の設定を行う
                ret = this.model.comm.SendRecv(this.model.commId.CmdSetDispConfig, dispConfig, out this.recvData);
                if (ret == 0)
                {
                    // 画像転送開始フラグをONにする
                    this.runBeginTransDispData = true;

                    // comm is given this class's GetDispDataOnAsk rather than the caller's method;
                    // EndTransDispData can stop delivery by clearing either reference.
                    this.dispDataMethod = method;

                    // フレームデータの通知要求
                    this.model.comm.dispDataMethod = this.GetDispDataOnAsk;
                }
            }
            return (ret);
        }

        // フレームデータの受信
        private void GetDispDataOnAsk(VisionComm sender, byte[] data, int size)
        {
            // Forwards each frame and its size unchanged; the null check covers frames that arrive
            // after the callback was cleared.
            if (this.dispDataMethod != null)
            {
                this.dispDataMethod(sender, data, size);
            }
        }

        // 調整画面への撮像データの転送を終了する
        internal int EndTransDispData()
        {
            // Clears state only when a transfer is running, and always returns 0.
            if (this.runBeginTransDispData)
            {
                // 画像転送開始フラグをOFFにする
                this.runBeginTransDispData = false;

                this.dispDataMethod = null;

                // フレームデータの通知解除
                this.model.comm.dispDataMethod = null;
            }
            return (0);
        }

        // 切り替えを通知するシーンの設定
        internal int SetChangeNoticeScene(ChangeSceneDelegate method)
        {
            // データの保存
            this.model.comm.changeSceneMethod = method;

            // The callback now lives on model.comm, where Scene.ChangeScene reads it; passing null
            // turns the notice off.
            return 0;
        }

        // 運転モードを通知する
        internal int SetChangeNoticeRunMode(ChangeRunModeDelegate method)
        {
            // データの保存
            this.model.comm.changeRunModeMethod = method;

            // Only stored on comm; none of the classes shown here invoke it.
            return 0;
        }

        // ユニットの再初期化を通知する
        internal int SetChangeNoticeUnit(ChangeUnitDelegate method)
        {
            // データの保存
            this.model.comm.changeUnitMethod = method;

            // Scene.ClearScene(int) invokes this callback after a whole-scene clear.
            return 0;
        }

        // 任意のデータを受け取る
        internal int SetRecievedNoticeOptionalData(DelegateOptionalDataRecievedOnAsk method)
        {
            // データの保存
            model.comm.SnedOptionalCmmDataMethod = method;

            // Replaces any earlier optional-data handler on comm.
            return 0;
        }
    }

    //  撮像モード設定情報
    internal class Display
    {
        // ***********************************
        // enum
        // **********************************
        private enum DisplaySetting //表示設定情報
        {
            OFF,  // 表示しない
            ON,   // 表示する
        }

        // ***********************************
        // local
        // ***********************************
        private SensorModel model;
        /// <summary>
        /// True while panorama display is on; it is set and cleared together with
        /// comm.PanoramaMode.
        /// </summary>
        private bool runBeginPanoramaDisp;
        private byte[] recvData = new byte[1000];

        /// <summary>
        /// Argument values for the auto-set commands in BeginPanoramaDisp; AUTOSET_INPUT_TRIGDELAY
        /// goes to both commands.
        /// </summary>
        private const int AUTOSET_PANORAMA_DISP = 2;
        private const int AUTOSET_INPUT_TRIGDELAY = 1;

        /// <summary>
        /// The list index is the integer the sensor uses for adjust display modes: 0 Through, 1
        /// Freeze, 2 Logging, 3 File.
        /// </summary>
        private List<DispModes> adjDispModeTBL = new List<DispModes>() {
            DispModes.Through, DispModes.Freeze, DispModes.Logging, DispModes.File
        };
        /// <summary>
        /// Run-mode image modes by index: 0 Through, 1 NewImage, 2 NGImage. Through is in both
        /// tables, and each table has modes the other lacks.
        /// </summary>
        private List<DispModes> runDispModeTBL = new List<DispModes>() {
            DispModes.Through, DispModes.NewImage, DispModes.NGImage
        };

        internal Display(SensorModel model)
        {
            this.model = model;
        }

        // 撮像モードの取得
        internal int GetDispImageMode(out DispModes dispMode)
        {
            // NewImage is returned on failure, and also when the control mode is neither Run nor
            // Adjust.
            dispMode = DispModes.NewImage;
            RunMode mode;
            byte[] sendData = new byte[0];

            // コントロールモードを取得
            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetControlMode, sendData, out this.recvData);
            if (ret == 0)
            {
                mode = (RunMode)BitConverter.ToInt32(this.recvData, 0);
                switch (mode)
                {
                    case RunMode.Run:
                        // 撮像モード
                        ret = this.model.comm.SendRecv(this.model.commId.CmdGetImageMode, sendData, out this.recvData);
                        if (ret != 0)
                        {
                            break;
                        }
                        // The reply integer indexes the table, so 2 gives NGImage; a value past
                        // the end throws ArgumentOutOfRangeException.
                        dispMode = this.runDispModeTBL[BitConverter.ToInt32(this.recvData, 0)];
                        break;

                    case RunMode.Adjust:
                        // 調整ディスプレイモード
                        ret = this.model.comm.SendRecv(this.model.commId.CmdGetAdjDispMode, sendData, out this.recvData);
                        if (ret == 0)
                        {
                            // A reply of 3 gives File.
                            dispMode = this.adjDispModeTBL[BitConverter.ToInt32(this.recvData, 0)];
                        }
                        break;
                }
            }
            return (ret);
        }

        // 撮像モードの設定
        internal int SetDispImageMode(DispModes dispMode)
        {
            RunMode mode;
            byte[] sendData = new byte[0];

            // コントロールモードを取得
            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetControlMode, sendData, out this.recvData);
            if (ret == 0)
            {
                mode = (RunMode)BitConverter.ToInt32(this.recvData, 0);
                int index = 0;
                switch (mode)
                {
                    case RunMode.Run:
                        // 撮像モード
                        index = this.runDispModeTBL.IndexOf(dispMode);
                        // A mode missing from the run table, such as Logging, sends nothing, and
                        // the method returns the 0 from the control-mode request.
                        if (index == -1)
                        {
                            break;
                        }
                        // Sends the table index, so NGImage goes as 2.
                        ret = this.model.comm.SendRecv(this.model.commId.CmdSetImageMode, index, sendData, out this.recvData);
                        break;

                    case RunMode.Adjust:
                        // 調整ディスプレイモード
                        index = this.adjDispModeTBL.IndexOf(dispMode);
                        // Likewise, NewImage or NGImage in adjust mode is skipped with result 0.
                        if (index == -1)
                        {
                            break;
                        }
                        ret = this.model.comm.SendRecv(this.model.commId.CmdSetAdjDispMode, index, sendData, out this.recvData);
                        break;
                }
            }
            return (ret);
        }

        // 撮像モードの設定
        internal int SetDispImageMode(DispModes dispMode, int loggingNo)
        {
            int ret = this.SetDispImageMode(dispMode);
            // For Logging only, after the mode switch succeeds, the logging number is sent with
            // the logged-image command.
            if (ret == 0 && dispMode == DispModes.Logging)
            {
                byte[] sendData = new byte[0];

                ret = this.model.comm.SendRecv(this.model.commId.CmdMeasAgainLogImage, loggingNo, sendData, out this.recvData);
            }
            return (ret);
        }

        // 撮像モードの設定
        internal int SetDispImageMode(DispModes dispMode, byte[] imageData)
        {
            int ret = this.SetDispImageMode(dispMode);

            // For File only, the image length is announced first and the image bytes follow as
            // payload; each step runs only if the previous one returned 0.
            if (ret == 0 && dispMode == DispModes.File)
            {
                byte[] sendData = new byte[0];

                ret = this.model.comm.SendRecv(this.model.commId.CmdAskMeasAgainLogImage, imageData.Length, sendData, out this.recvData);
                if (ret == 0)
                {
                    ret = this.model.comm.SendRecv(this.model.commId.CmdMeasAgainMscImage, imageData, out this.recvData);
                }
            }
            return (ret);
        }

        // 調整画面へのパノラマ画像転送を開始する
        internal int BeginPanoramaDisp()
        {
            // 既に動いている場合は処理を行わない
            if (this.runBeginPanoramaDisp)
            {
                // A second begin returns 0 without resending the auto-set commands.
                return 0;
            }

            byte[] sendData = new byte[0];
            // 運転状態を調べる
            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetControlMode, sendData, out this.recvData);
            if (ret == 0)
            {
                int iContMode = BitConverter.ToInt32(this.recvData, 0);
                // In Adjust mode both auto-set commands must succeed before the flag and
                // PanoramaMode are set. In any other mode they are set without sending commands.
                if (iContMode == (int)RunMode.Adjust)
                {
                    // フレーム設定（パノラマ画像をとるフレーム数の設定）
                    ret = this.model.comm.SendRecv(this.model.commId.CmdAutoSetStartImage, AUTOSET_PANORAMA_DISP, AUTOSET_INPUT_TRIGDELAY, sendData, out this.recvData);
                    if (ret == 0)
                    {
                        // 基本設定（自動検出）
                        ret = this.model.comm.SendRecv(this.model.commId.CmdAutoSetInput, AUTOSET_INPUT_TRIGDELAY, sendData, out this.recvData);
                        if (ret == 0)
                        {
                            // 画像転送開始フラグをONにする
                            this.runBeginPanoramaDisp = true;

                            // パノラマモードに設定
                            this.model.comm.PanoramaMode = true;
                        }
                    }
                }
                else
                {
                    // 画像転送開始フラグをONにする
                    this.runBeginPanoramaDisp = true;
                    // パノラマモードに設定
                    this.model.comm.PanoramaMode = true;
                }
            }
            return (ret);
        }

        // 調整画面へのパノラマ画像転送を停止する
        internal int EndPanoramaDisp()
        {
            // 既に動いていない場合は処理を行わない
            if (!this.runBeginPanoramaDisp)
            {
                // Does nothing and returns 0 unless panorama display was started.
                return 0;
            }

            byte[] sendData = new byte[0];
            // 運転状態を調べる
            int ret = this.model.comm.SendRecv(this.model.commId.CmdGetControlMode, sendData, out this.recvData);
            if (ret == 0)
            {
                int iContMode = BitConverter.ToInt32(this.recvData, 0);
                // In Adjust mode the flags are cleared only if the end command succeeds, so after
                // a failure panorama stays on and a later call retries. Other modes clear the
                // flags without sending commands.
                if (iContMode == (int)RunMode.Adjust)
                {
                    // フレーム設定の面数を元に戻す
                    ret = this.model.comm.SendRecv(this.model.commId.CmdAutoSetEnd, sendData, out this.recvData);
                    if (ret == 0)
                    {
                        // パノラマモードの解除
                        this.model.comm.PanoramaMode = false;
                        // 画像転送開始フラグをOFFにする
                        this.runBeginPanoramaDisp = false;
                    }
                }
                else
                {
                    // パノラマモードの解除
                    this.model.comm.PanoramaMode = false;
                    // 画像転送開始フラグをOFFにする
                    this.runBeginPanoramaDisp = false;
                }
            }
            return (ret);
        }

        // パノラマ画像のカウンタ読み取り
        internal int GetPanoramaCounter(out uint count)
        {
            // Copies comm's counter without sending a request, so the result is always 0 and the
            // count is whatever comm last stored.
            count = this.model.comm.FreeCounter;
            return (0);
        }
    }

}
