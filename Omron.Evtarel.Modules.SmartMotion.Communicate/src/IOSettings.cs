/*
 * Drives a sensor's parallel I/O by sending commands through model.comm and reading the first four
 * bytes of each reply as an int. BeginIOMonitor must run first. It asks which expansion unit is
 * attached and picks a pair of port tables: one lists the bits that may be read, the other the
 * bits that may be written. It then saves the adjustment measurement mode, changes it and switches
 * the I/O monitor on. The four port methods check the control mode, then mask the whole input and
 * output words, or find a single bit, through those tables. EndIOMonitor switches the monitor off
 * and restores the saved mode.
 */
using System;

namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    /// <summary>
    /// I/Oサーバへの通信用メソッドを集約するクラス
    /// </summary>
    class IOSettings
    {
        #region Private Fields

        /// <summary>
        /// Supplies the command channel (comm) and the command identifiers (commId) used by every
        /// method.
        /// </summary>
        private SensorModel model;
        /// <summary>
        /// Reply buffer shared by all methods. Each SendRecv call replaces the reference through
        /// its out parameter, so the contents only hold until the next command is sent.
        /// </summary>
        private byte[] recvData = new byte[1000];
        /// <summary>
        /// Mode read from the device by BeginIOMonitor. It is written back by EndIOMonitor, or at
        /// once if the monitor fails to start. It holds MeasureMode.Display until a Begin call has
        /// read the real value.
        /// </summary>
        private MeasureMode adjMeasModeBak = MeasureMode.Display;

        /// <summary>
        /// Active read table. It stays null until BeginIOMonitor recognises the expansion unit; it
        /// then points at one of the three read tables below and is not reset by EndIOMonitor.
        /// </summary>
        private ParallelParameter[] parallelGetTable;
        private ParallelParameter[] parallelGetTableFqNormal;
        private ParallelParameter[] parallelGetTableFqSdu1;
        private ParallelParameter[] parallelGetTableFqSdu2;

        /// <summary>
        /// Active write table, always assigned together with parallelGetTable. For that reason the
        /// port methods test only this field for null.
        /// </summary>
        private ParallelParameter[] parallelSetTable;
        private ParallelParameter[] parallelSetTableFqNormal;
        private ParallelParameter[] parallelSetTableFqSdu1;
        private ParallelParameter[] parallelSetTableFqSdu2;

        /// <summary>
        /// Set only after the I/O monitor has started successfully. Cleared only after both stop
        /// commands succeed, so a failed EndIOMonitor can be retried.
        /// </summary>
        private bool runBeginIOMonitor;

        /// <summary>
        /// マクロ:SIGCTL_SIGNAL_ID
        /// </summary>
        private enum _SIGCTL_SIGNAL_ID
        {
            /// <summary>
            /// Each value is a single bit in the 32-bit port words. Several names share a bit:
            /// BUSY, OR and ERROR repeat OUT_SIGNAL_0 to 2, and SHT and STG repeat OUT_3 and OUT_4.
            /// Masks built from these values are therefore unions of bit positions, whichever name
            /// is used.
            /// </summary>
            SIGCTL_OUT_SIGNAL_0 = (1 << 0),   // 汎用出力信号0
            SIGCTL_OUT_SIGNAL_1 = (1 << 1),   // 汎用出力信号1
            SIGCTL_OUT_SIGNAL_2 = (1 << 2),   // 汎用出力信号2
            SIGCTL_OUT_SIGNAL_BUSY = (1 << 0),//ＦＱでは「汎用出力信号0」が定義されている ビジー中出力(ＯＲ等判定中は出力ＯＦＦ）
            SIGCTL_OUT_SIGNAL_OR = (1 << 1),  //ＦＱでは「汎用出力信号1」が定義されている ＯＲ等判定正常出力
            SIGCTL_OUT_SIGNAL_ERROR = (1 << 2),//ＦＱでは「汎用出力信号2」が定義されている エラー積算カウント出力
            SIGCTL_OUT_3 = (1 << 3),
            SIGCTL_OUT_SIGNAL_SHT = (1 << 3), //ＦＱでは「汎用出力信号3」が定義されている シャッター出力
            SIGCTL_OUT_4 = (1 << 4),
            SIGCTL_OUT_SIGNAL_STG = (1 << 4), // ステージキャプチャ要求確認出力（モーション使用時）
            SIGCTL_OUT_SIGNAL_RUN = (1 << 5), // RUN出力    この情報は見てはいけない!この情報はセンシングに直結します!絶対に見ては行けない(クラスをインスタンス化して外部からアクセスしてはいけない）
            SIGCTL_OUT_SIGNAL_READY = (1 << 6), // READY出力   RUNと同じでアクセス禁止
            SIGCTL_OUT_SIGNAL_ORALL = (1 << 7),
            SIGCTL_OUT_SIGNAL_RSV0 = (1 << 8),
            SIGCTL_OUT_SIGNAL_ACK = (1 << 9), // ACK（FQ-SDU専用）
            SIGCTL_OUT_SIGNAL_GATE = (1 << 10),// GATE（FQ-SDU専用）
            SIGCTL_OUT_SIGNAL_DO0 = (1 << 11),// 外部出力0（FQ-SDU専用）
            SIGCTL_OUT_SIGNAL_DO1 = (1 << 12),// 外部出力1（FQ-SDU専用）
            SIGCTL_OUT_SIGNAL_DO2 = (1 << 13),// 外部出力2（FQ-SDU専用）
            SIGCTL_OUT_SIGNAL_DO3 = (1 << 14),// 外部出力3（FQ-SDU専用）
            SIGCTL_OUT_SIGNAL_DO4 = (1 << 15),// 外部出力4（FQ-SDU専用）
            SIGCTL_OUT_SIGNAL_DO5 = (1 << 16),// 外部出力5（FQ-SDU専用）
            SIGCTL_OUT_SIGNAL_DO6 = (1 << 17),// 外部出力6（FQ-SDU専用）
            SIGCTL_OUT_SIGNAL_DO7 = (1 << 18),// 外部出力7（FQ-SDU専用）
            SIGCTL_OUT_SIGNAL_DO8 = (1 << 19),// 外部出力8（FQ-SDU専用）
            SIGCTL_OUT_SIGNAL_DO9 = (1 << 20),// 外部出力9（FQ-SDU専用）
            SIGCTL_OUT_SIGNAL_DO10 = (1 << 21),// 外部出力10（FQ-SDU専用）
            SIGCTL_OUT_SIGNAL_DO11 = (1 << 22),// 外部出力11（FQ-SDU専用）
            SIGCTL_OUT_SIGNAL_DO12 = (1 << 23),// 外部出力12（FQ-SDU専用）
            SIGCTL_OUT_SIGNAL_DO13 = (1 << 24),// 外部出力13（FQ-SDU専用）
            SIGCTL_OUT_SIGNAL_DO14 = (1 << 25),// 外部出力14（FQ-SDU専用）
            SIGCTL_OUT_SIGNAL_DO15 = (1 << 26),// 外部出力15（FQ-SDU専用）

            /// <summary>
            /// Input names reuse the low bit positions already taken by output names, for example
            /// DSA is 1 &lt;&lt; 13, the same bit as DO2. TEACH and SIGNAL_5 are both 1 &lt;&lt; 6.
            /// </summary>
            SIGCTL_IN_SIGNAL_DSA = (1 << 13),	//デバイス選択信号
            SIGCTL_IN_SIGNAL_EFCCLR = (1 << 12),	//エラー積算カウントクリア信号
            SIGCTL_IN_SIGNAL_RESET0 = (1 << 11),	//リセット信号。
            SIGCTL_IN_SIGNAL_ENC_B = (1 << 10),	//エンコーダパルス　Ｂ相
            SIGCTL_IN_SIGNAL_ENC_A = (1 << 9),	//エンコーダパルス　Ａ相
            SIGCTL_IN_SIGNAL_7 = (1 << 8),		//FQでは外部入力7。SDUではチェック状態の入力。
            SIGCTL_IN_SIGNAL_6 = (1 << 7),		//FQでは外部入力6。SDUではビジー状態の入力へ。
            SIGCTL_IN_SIGNAL_TEACH = (1 << 6),	//ティーチング信号。
            SIGCTL_IN_SIGNAL_5 = (1 << 6),		//外部入力5
            SIGCTL_IN_SIGNAL_STEP = (1 << 5),	//ステッピング信号
            SIGCTL_IN_SIGNAL_4 = (1 << 4),		//外部入力4
            SIGCTL_IN_SIGNAL_3 = (1 << 3),		//外部入力3。EXT図示禁止時：画像選択
            SIGCTL_IN_SIGNAL_2 = (1 << 2),		//外部入力2。EXT図示禁止時：「二球ＯＲ」切り替え
            SIGCTL_IN_SIGNAL_1 = (1 << 1),		//外部入力1。
            SIGCTL_IN_SIGNAL_0 = (1 << 0),		//外部入力(0)

        }

        /// <summary>
        /// Sent as the int argument of CmdSwitchIOMonitor to switch the monitor on or off.
        /// </summary>
        private enum IOmonitorStatus
        {
            OFF = 0,
            ON = 1
        }

        /// <summary>
        /// Read from the first int of the CmdGetSensorExtUnit reply. Any value other than 0, 1 or
        /// 2, including 255, takes the error branch in BeginIOMonitor.
        /// </summary>
        private enum PlibSduModel
        {
            PLIB_MODEL_NOT_CONNECTED = 0,
            PLIB_MODEL_MAIN_SDU1 = 1,
            PLIB_MODEL_MAIN_SDU2 = 2,
            PLIB_MODEL_UNDEF = 255
        }

        /// <summary>
        /// I/Oサーバとの並列入出力設定メソッド用構造体
        /// </summary>
        private struct ParallelParameter
        {
            /// <summary>
            /// The (kind, no) pair is the port address callers pass to the single-bit GetIOData and
            /// SetIOData. An entry matches only when both fields are equal.
            /// </summary>
            public int kind;
            public int no;

            /// <summary>
            /// Bit of the whole-port word that the (kind, no) address maps to.
            /// </summary>
            public _SIGCTL_SIGNAL_ID comSignalID;

            public ParallelParameter(int kind, int no, _SIGCTL_SIGNAL_ID comSignalID)
            {
                this.kind = kind;
                this.no = no;
                this.comSignalID = comSignalID;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Builds all six tables up front. None of them is used until BeginIOMonitor chooses a read
        /// and write pair by expansion unit type.
        /// </summary>
        internal IOSettings(SensorModel model)
        {
            /// <summary>
            /// ＦＱ-Ｎ並列パラメータ取得用テーブル（基本系）
            /// </summary>
            parallelGetTableFqNormal = new ParallelParameter[]
	        {
		        new ParallelParameter(0, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_RUN),
		        new ParallelParameter(2, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_0),
		        new ParallelParameter(2, 1, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_1),
		        new ParallelParameter(2, 2, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_2),
		        new ParallelParameter(2, 3, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_3),
		        new ParallelParameter(2, 4, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_4),
		        new ParallelParameter(2, 5, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_READY),
	        };

            /// <summary>
            /// ＦＱ-Ｎ並列パラメータ取得用テーブル（FQ-SDU1）
            /// </summary>
            parallelGetTableFqSdu1 = new ParallelParameter[]
	        {
		        new ParallelParameter(0, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_RUN),
		        new ParallelParameter(1, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_DO2),
		        new ParallelParameter(2, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_0),
		        new ParallelParameter(2, 1, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_1),
		        new ParallelParameter(2, 2, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_2),
		        new ParallelParameter(2, 3, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_3),
		        new ParallelParameter(2, 4, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_4),
		        new ParallelParameter(2, 5, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_READY),
		        new ParallelParameter(2, 6, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_ORALL),
		        new ParallelParameter(2, 7, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_RSV0),
		        new ParallelParameter(13, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_DO0),
	        };

            /// <summary>
            /// ＦＱ-Ｎ並列パラメータ取得用テーブル（FQ-SDU2）
            /// </summary>
            parallelGetTableFqSdu2 = new ParallelParameter[]
	        {
		        new ParallelParameter(0, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_RUN),
		        new ParallelParameter(2, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_0),
		        new ParallelParameter(2, 1, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_1),
		        new ParallelParameter(2, 2, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_2),
		        new ParallelParameter(2, 3, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_3),
		        new ParallelParameter(2, 4, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_4),
		        new ParallelParameter(2, 5, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_READY),
		        new ParallelParameter(13, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_DO0),
	        };

            /// <summary>
            /// ＦＱ-Ｎ並列パラメータ設定用テーブル（基本系）
            /// </summary>
            parallelSetTableFqNormal = new ParallelParameter[]
	        {
		        new ParallelParameter(4, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_2),
		        new ParallelParameter(5, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_0),
		        new ParallelParameter(6, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_1),
	        };

            /// <summary>
            /// ＦＱ-Ｎ並列パラメータ設定用テーブル（FQ-SDU1）
            /// </summary>
            parallelSetTableFqSdu1 = new ParallelParameter[]
	        {
		        new ParallelParameter(3, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_RUN),
		        new ParallelParameter(4, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_2),
		        new ParallelParameter(5, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_0),
		        new ParallelParameter(6, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_1),
		        new ParallelParameter(7, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_GATE),
		        new ParallelParameter(9, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_DO0),
		        new ParallelParameter(9, 1, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_DO1),
		        new ParallelParameter(9, 2, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_DO2),
		        new ParallelParameter(9, 3, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_DO3),
		        new ParallelParameter(9, 4, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_DO4),
		        new ParallelParameter(9, 5, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_DO5),
		        new ParallelParameter(9, 6, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_DO6),
		        new ParallelParameter(9, 7, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_DO7),
		        new ParallelParameter(9, 8, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_DO8),
		        new ParallelParameter(9, 9, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_DO9),
		        new ParallelParameter(9, 10, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_DO10),
		        new ParallelParameter(9, 11, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_DO11),
		        new ParallelParameter(9, 12, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_DO12),
		        new ParallelParameter(9, 13, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_DO13),
		        new ParallelParameter(9, 14, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_DO14),
		        new ParallelParameter(9, 15, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_DO15),
		        new ParallelParameter(10, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_4),
		        new ParallelParameter(11, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_3),
		        new ParallelParameter(12, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_ACK),
	        };

            /// <summary>
            /// ＦＱ-Ｎ並列パラメータ設定用テーブル（FQ-SDU2）
            /// </summary>
            parallelSetTableFqSdu2 = new ParallelParameter[]
	        {
		        new ParallelParameter(3, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_RUN),
		        new ParallelParameter(4, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_2),
		        new ParallelParameter(5, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_0),
		        new ParallelParameter(6, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_1),
		        new ParallelParameter(7, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_GATE),
		        new ParallelParameter(10, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_4),
		        new ParallelParameter(11, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_3),
		        new ParallelParameter(12, 0, _SIGCTL_SIGNAL_ID.SIGCTL_OUT_SIGNAL_ACK),
	        };

            // The tables do not depend on the model, so it is stored last.
            this.model = model;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Reads the expansion unit, selects the tables, saves and switches the adjustment
        /// measurement mode, then starts the I/O monitor. A second call after success returns OK
        /// without sending anything. On failure the flag stays false; a monitor that does not start
        /// gets the saved mode back.
        /// </summary>
        internal int BeginIOMonitor()
        {
            // 二重で呼ばれると困るのでチェック
            if (runBeginIOMonitor)
            {
                // Already running: nothing is sent, and the selected tables and the saved mode are
                // kept.
                return CommErr.Normal;
            }

            // Receives the first int of the expansion unit reply and decides which table pair
            // becomes active.
            PlibSduModel SduModel;//基本系かFQ接続時１か２かを判別
            int errorID;
            // Empty payload; every command in this class carries its arguments as int parameters
            // only.
            byte[] dummySendData = new byte[0];

            //現在のカメラユニットがFQか基本系化の確認コマンドを発行し受信データに格納
            errorID = model.comm.SendRecv(model.commId.CmdGetSensorExtUnit, dummySendData, out recvData);
            if (errorID != CommErr.Normal)
            {
                // Fails before any table is chosen, so the port methods keep returning -1 until a
                // later Begin succeeds.
                goto end;
            }

            /***************************************
            // サーバから値を取得する
            ****************************************/
            SduModel = (PlibSduModel)(BitConverter.ToInt32(recvData, 0));
            // 0 means no expansion unit, 1 and 2 select the two expansion variants; the get and
            // set tables always change together.
            if (SduModel == PlibSduModel.PLIB_MODEL_NOT_CONNECTED)		// SDU切り替え無し
            {
                parallelGetTable = parallelGetTableFqNormal;			// 切り替え無しの場合の初期パラメータに設定
                parallelSetTable = parallelSetTableFqNormal;
            }
            else if (SduModel == PlibSduModel.PLIB_MODEL_MAIN_SDU1)		// SDU-SDU(1)が繋がっている
            {
                parallelGetTable = parallelGetTableFqSdu1;				// SDU-SDU(1)が繋がっている場合の初期パラメータに設定
                parallelSetTable = parallelSetTableFqSdu1;
            }
            else if (SduModel == PlibSduModel.PLIB_MODEL_MAIN_SDU2)		// SDU-SDU(2)が繋がっている
            {
                parallelGetTable = parallelGetTableFqSdu2;				// SDU-SDU(2)が繋がっている場合の初期パラメータに設定
                parallelSetTable = parallelSetTableFqSdu2;
            }
            else
            {
                // Unrecognised unit type. The method returns this fixed value without touching the
                // mode or the monitor, and the tables stay as they were.
                return 303433986;
            }

            //調整計測モード取得コマンドを発行
            errorID = model.comm.SendRecv(model.commId.CmdGetAdjMeasMode, dummySendData, out recvData);
            // The current mode is read before it is overwritten, so that End or the failure path
            // below can put it back.
            if (errorID != CommErr.Normal)
            {
                goto end;
            }

            //現在設定されている調整計測モードを退避
            this.adjMeasModeBak = (MeasureMode)(BitConverter.ToInt32(recvData, 0));

            //調整計測モードを表示にする
            errorID = model.comm.SendRecv(model.commId.CmdSetAdjMeasMode, 3, dummySendData, out recvData);
            // Sends mode value 3. If this fails the mode is left as it was and there is nothing to
            // restore, so the method exits directly.
            if (errorID != CommErr.Normal)
            {
                goto end;
            }

            //I/Oモニタ開始コマンドを発行
            errorID = model.comm.SendRecv(model.commId.CmdSwitchIOMonitor, (int)IOmonitorStatus.ON, dummySendData, out recvData);
            // The monitor did not start: the saved mode is written back. That restore call's own
            // result is ignored, so the start error is returned.
            if (errorID != CommErr.Normal)
            {
                // 調整計測モードを戻す
                model.comm.SendRecv(model.commId.CmdSetAdjMeasMode, (int)adjMeasModeBak, dummySendData, out recvData);
                goto end;
            }

            // Set only when all four commands succeeded; EndIOMonitor does nothing while this is
            // false.
            this.runBeginIOMonitor = true;

        end:
            return errorID;
        }

        /// <summary>
        /// Returns both port words filtered through the active tables: value[0] is the input word
        /// (CmdGetPiAll) masked by the read table, and value[1] is the output word (CmdGetPoAll)
        /// masked by the write table.
        /// </summary>
        internal int GetIOData(out int[] value)
        {
            // Defaults stay in place on any failure before the reads, so value[1] reads 1 on an
            // early error. Callers must check the return value before using value.
            value = new int[2] { 0, 1 };
            int SigCtlValue = 0;
            int errorID;
            byte[] dummySendData = new byte[0];

            //制御対象選択(SDU or FQ)取得コマンドを発行
            errorID = model.comm.SendRecv(model.commId.CmdGetControlMode, dummySendData, out recvData);
            // The control mode is read again on every call, so the check below follows the
            // device's current state rather than a cached one.
            if (errorID != CommErr.Normal)
            {
                goto end;
            }

            //現在保存中の設定値を格納
            SigCtlValue = BitConverter.ToInt32(recvData, 0);

            // Refused with -1 when the control mode is 1 or less and the monitor has not been
            // started, and when no BeginIOMonitor has chosen the port tables yet.
            if ((((int)SigCtlValue <= 1) && (this.runBeginIOMonitor == false)) || parallelSetTable == null)//制御対象がFQになっているかチェック
            {
                // Refused without touching the ports; -1 is this class's own refusal code,
                // separate from the comm error codes.
                errorID = -1;
                goto end;
            }

            //I/O制御　パラレルポート正論理出力取得コマンドを発行
            errorID = model.comm.SendRecv(model.commId.CmdGetPoAll, dummySendData, out recvData);
            if (errorID != CommErr.Normal)
            {
                goto end;
            }

            //GetPoAllの出力パラメータを格納
            SigCtlValue = BitConverter.ToInt32(recvData, 0);
            int MaskValue = 0;
            // The OR of every bit in the write table. With no expansion unit the write table holds
            // OUT_SIGNAL_2, OUT_SIGNAL_0 and OUT_SIGNAL_1, so the mask is 4 | 1 | 2 = 7, and an
            // output word of 0x2F gives value[1] = 0x2F & 7 = 7.
            for (int i = 0; i < parallelSetTable.Length; i++)
            {
                MaskValue |= (int)parallelSetTable[i].comSignalID;
            }
            value[1] = SigCtlValue & MaskValue;

            //I/O制御　パラレルポート正論理入力取得コマンドを発行
            errorID = model.comm.SendRecv(model.commId.CmdGetPiAll, dummySendData, out recvData);
            // If this read fails, value[1] has already been filled but value[0] keeps its default
            // 0.
            if (errorID != CommErr.Normal)
            {
                goto end;
            }

            //GetPiAllの出力パラメータを格納
            SigCtlValue = BitConverter.ToInt32(recvData, 0);

            MaskValue = 0;
            // The input word is masked with the bits of the read table. With no expansion unit
            // that table covers bits 0 to 6 (1, 2, 4, 8, 16, RUN = 32, READY = 64), giving the
            // mask 127.
            for (int i = 0; i < parallelGetTable.Length; i++)
            {
                MaskValue |= (int)parallelGetTable[i].comSignalID;
            }
            value[0] = SigCtlValue & MaskValue;

        end:
            return errorID;
        }

        /// <summary>
        /// Writes the whole output word in one command. Bits outside the active write table are
        /// cleared before sending. For example, with no expansion unit, value 0xFF is sent as 0xFF
        /// &amp; 7 = 7.
        /// </summary>
        internal int SetIOData(int value)
        {
            int SigCtlValue = 0;
            int SendSigCtlValue;
            int errorID;

            byte[] dummySendData = new byte[0];

            //制御対象選択(SDU or FQ)取得コマンドを発行
            errorID = model.comm.SendRecv(model.commId.CmdGetControlMode, dummySendData, out recvData);
            if (errorID != CommErr.Normal)
            {
                goto end;
            }

            SigCtlValue = BitConverter.ToInt32(recvData, 0);

            // Same refusal rule as GetIOData: the control mode is 1 or less and the monitor has
            // not been started, or no table pair has been chosen yet.
            if ((((int)SigCtlValue <= 1) && (this.runBeginIOMonitor == false)) || parallelSetTable == null)
            {
                errorID = -1;
                goto end;
            }

            int MaskValue = 0;
            for (int i = 0; i < parallelSetTable.Length; i++)
            {
                MaskValue |= (int)parallelSetTable[i].comSignalID;
            }
            SendSigCtlValue = value & MaskValue;

            // Its result is returned as it is; the current output word is not read first, so every
            // bit under the mask is overwritten.
            errorID = model.comm.SendRecv(model.commId.CmdSetPoAll, SendSigCtlValue, dummySendData, out recvData);

        end:

            return errorID;
        }

        /// <summary>
        /// Reads one input bit by port address. It fetches the whole input word, finds the
        /// read-table entry whose kind and no match portKind and portNo, and returns 1 if that
        /// entry's bit is set, otherwise 0.
        /// </summary>
        internal int GetIOData(int portKind, int portNo, out int value)
        {
            int errorID;
            int RefVal = 0;
            value = 0;
            byte[] dummySendData = new byte[0];
            int outputData = 0;

            errorID = model.comm.SendRecv(model.commId.CmdGetControlMode, dummySendData, out recvData);
            if (errorID != CommErr.Normal)
            {
                goto end;
            }

            RefVal = BitConverter.ToInt32(recvData, 0);

            // Only the write table is tested for null; the read table used below is assigned in
            // the same step, so it is non-null too.
            if ((((int)RefVal <= 1) && (this.runBeginIOMonitor == false)) || parallelSetTable == null)
            {
                errorID = -1;
                goto end;
            }
            errorID = model.comm.SendRecv(model.commId.CmdGetPiAll, dummySendData, out recvData);
            if (errorID != CommErr.Normal)
            {
                goto end;
            }

            outputData = BitConverter.ToInt32(recvData, 0);

            // Each entry that does not match resets value to 0 and errorID to -1. The first match
            // overwrites both and breaks. If no entry matches, the method returns -1 with value 0.
            // For example, with no expansion unit, (2, 0) matches OUT_SIGNAL_0 = 1, so an input
            // word of 5 gives value 1.
            for (int i = 0; i < parallelGetTable.Length; i++)
            {
                if (((parallelGetTable[i].kind == portKind) && (parallelGetTable[i].no == portNo)))
                {
                    errorID = CommErr.Normal;
                    if ((outputData & (int)parallelGetTable[i].comSignalID) != 0)
                    {
                        value = 1;
                        break;
                    }
                    else
                    {
                        value = 0;
                        break;
                    }
                }
                value = 0;
                errorID = -1;
            }

        end:

            return errorID;
        }

        /// <summary>
        /// Changes one output bit by read-modify-write. It reads the current output word, finds the
        /// write-table entry matching portKind and portNo, clears the bit for 0 or sets it for 1,
        /// and sends the whole word back so the other bits keep their state.
        /// </summary>
        internal int SetIOData(int portKind, int portNo, int value)
        {
            int SigCtlValue = 0;
            int errorID;
            int RefVal = 0;
            byte[] dummySendData = new byte[0];

            errorID = model.comm.SendRecv(model.commId.CmdGetControlMode, dummySendData, out recvData);
            if (errorID != CommErr.Normal)
            {
                goto end;
            }

            RefVal = BitConverter.ToInt32(recvData, 0);

            if ((((int)RefVal <= 1) && (this.runBeginIOMonitor == false)) || parallelSetTable == null)
            {
                errorID = -1;
                goto end;
            }

            errorID = model.comm.SendRecv(model.commId.CmdGetPoAll, dummySendData, out recvData);
            if (errorID != CommErr.Normal)
            {
                goto end;
            }

            SigCtlValue = BitConverter.ToInt32(recvData, 0);

            // An address missing from the table leaves errorID at -1, and a value other than 0 or
            // 1 breaks with -1. In both cases nothing is sent. For example, with no expansion
            // unit, (5, 0) with value 1 turns an output word of 6 into 6 | 1 = 7.
            for (int i = 0; i < parallelSetTable.Length; i++)
            {
                if (((parallelSetTable[i].kind == portKind) && (parallelSetTable[i].no == portNo)))
                {
                    if (value == 0)
                    {
                        SigCtlValue &= ~((int)parallelSetTable[i].comSignalID);
                    }
                    else if (value == 1)
                    {
                        SigCtlValue |= (int)parallelSetTable[i].comSignalID;
                    }
                    else
                    {
                        errorID = -1;
                        break;
                    }
                    // A match sets errorID to 0; the word is sent below only when errorID equals
                    // CommErr.Normal.
                    errorID = 0;
                    break;
                }
                errorID = -1;
            }

            if (errorID == CommErr.Normal)
            {
                byte[] sendData = new byte[0];
                errorID = model.comm.SendRecv(model.commId.CmdSetPoAll, SigCtlValue, sendData, out recvData);
            }

        end:
            return errorID;
        }

        /// <summary>
        /// Undoes BeginIOMonitor: switches the monitor off, then writes back the mode saved at
        /// Begin. It returns at once with no commands when the monitor was not started.
        /// </summary>
        internal int EndIOMonitor()
        {
            // BeginIOMonitorで成功しているかどうか
            if (!this.runBeginIOMonitor)
            {
                return CommErr.Normal;
            }

            int errorID;
            byte[] dummySendData = new byte[0];

            //I/Oモニタ停止コマンドを発行
            errorID = model.comm.SendRecv(model.commId.CmdSwitchIOMonitor, (int)IOmonitorStatus.OFF, dummySendData, out recvData);
            if (errorID != CommErr.Normal)
            {
                goto end;
            }

            // 調整計測モードを戻す
            errorID = model.comm.SendRecv(model.commId.CmdSetAdjMeasMode, (int)adjMeasModeBak, dummySendData, out recvData);
            // If the restore fails the flag stays true, so a repeated call sends both commands
            // again.
            if (errorID != CommErr.Normal)
            {
                goto end;
            }

            // 最後に、このメソッドが成功して終了したフラグ
            this.runBeginIOMonitor = false;

        end:
            return errorID;
        }

        #endregion
    }
}
