/*
 * Keeps one TCP link to a sensor through PlatformIF and runs two kinds of traffic over it:
 * requests that wait for a matching reply, and notifications the sensor sends on its own.
 * ConnectSensor fills sensorInfo, opens the link, creates a one-shot timer and starts a background
 * receive loop. DisConnect stops that loop, disposes the timer and closes the socket. Every
 * SendRecv overload ends in SendRecvProc, which records the awaited command id, sends the request
 * and blocks in RecvData until the receive loop marks the reply OK or ERR, or the timer marks
 * TIMEOUT. The receive loop sends every other incoming command to a branch that requests,
 * reassembles and hands data or change requests to the delegate properties. The caller and the
 * receive thread share state through volatile fields, and ConnectSensor must succeed before
 * SendRecv is used, because RecvData uses the timer that it creates.
 */
using System;
using System.Threading;
using MscCommon;
using Omron.Evtarel.Services.Util;

namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    /// <summary>
    /// Dispose(true) calls DisConnect and then disposes mscCom. A finalizer run does neither of
    /// these, so the link is only closed by an explicit Dispose or DisConnect.
    /// </summary>
    internal class Communication : IDisposable
    {
        /// <summary>
        /// Negative result from a PlatformIF poll or header read that the receive loop treats as a
        /// lost link and reports through disConnectMethod; any other negative result is simply
        /// retried on the next pass.
        /// </summary>
        private const int ERR_COMMON = -1000;

        /// <summary>
        /// State of the one pending request: SendRecvProc sets WAIT before sending, the receive
        /// loop sets OK or ERR, and TickTimer sets TIMEOUT. RecvData maps TIMEOUT to 0x02110101 and
        /// every other state except OK to 0x02110100.
        /// </summary>
        private enum CHECK_RECV_STATE
        {
            IDLE = 0,
            WAIT,
            OK,
            ERR,
            TIMEOUT
        };

        /// <summary>
        /// Source of the command id values that the receive loop compares incoming headers against;
        /// it is set once in the constructor.
        /// </summary>
        private CommId commId;

        /// <summary>
        /// True only between a successful StartTCP and DisConnect. Clearing it also makes CheckRecv
        /// stop polling and keeps RecvData from arming the timer.
        /// </summary>
        private bool connectFlag;

        /// <summary>
        /// Performs the TCP start and stop and the command send and receive calls; created in the
        /// constructor and disposed by Dispose(true).
        /// </summary>
        private PlatformIF mscCom;

        /// <summary>
        /// Holds the target address, port, subnet, gateway and socket number. sockNo is reset to 0
        /// before StartTCP, which takes the whole struct by ref, and it is then passed by ref to
        /// every send and receive call.
        /// </summary>
        private SENSOR_INFO sensorInfo;

        /// <summary>
        /// Passed to every send, poll and data-receive call; RecvMSCCommandHeader takes it by ref.
        /// </summary>
        private PlatformCLR._SOCKET_TYPE socketType;

        /// <summary>
        /// Background thread, so it does not keep the process alive; DisConnect joins it after
        /// setting endRecvThread.
        /// </summary>
        private Thread recvThread;

        /// <summary>
        /// Loop condition of RecvThread; volatile so the receive thread sees the write made by
        /// DisConnect.
        /// </summary>
        private volatile bool endRecvThread;

        /// <summary>
        /// Error code from the header of the matching reply. RecvData returns it when the state is
        /// OK, so a reply that arrives without a transport error can still give a non-zero result.
        /// </summary>
        private volatile int errCode;

        /// <summary>
        /// Written by the receive loop, the timer callback and SendRecvProc, and read by the
        /// polling thread and RecvData, hence volatile.
        /// </summary>
        private volatile CHECK_RECV_STATE checkRecvState;

        /// <summary>
        /// Number of reply bytes gathered in recvBuf for the current request; SendRecvProc resets
        /// it to 0 before each send.
        /// </summary>
        private volatile int recvDataSize;

        /// <summary>
        /// One-shot reply timeout. RecvData arms it with commTimeOut, the receive loop stops it on
        /// each matching packet and rearms it between chunks, and RecvData stops it again after
        /// waiting.
        /// </summary>
        private volatile Timer tmr;

        /// <summary>
        /// 0 means the first matching packet completes the reply. A positive value makes the loop
        /// append packets until the total reaches it: with 3000 expected and chunks of 1200 bytes,
        /// the totals go 1200, 2400, 3600, and the reply is OK after the third chunk.
        /// </summary>
        private volatile int expectedRecvSize;

        /// <summary>
        /// Byte count of the last complete display data copied into dispData under lockDispData.
        /// RecvThread has a local of the same name that holds the announced total instead.
        /// </summary>
        private volatile int dispDataSize;

        /// <summary>
        /// Newest assembled logging data; a new array is allocated for each complete transfer
        /// before it is handed to loggingDataMethod.
        /// </summary>
        private volatile byte[] loggingData;

        /// <summary>
        /// Holds a 4-byte command id followed by the payload. Inside RecvThread a local of the same
        /// name is the receive buffer, and this field is reached only as this.optionalData.
        /// </summary>
        private volatile byte[] optionalData;

        /// <summary>
        /// Scene number written by the receive loop just before it starts ChangeSceneThread, which
        /// reads it. A later request can overwrite it first, and the repeat loop then uses the
        /// newest number.
        /// </summary>
        private volatile int changeSceneNo;

        /// <summary>
        /// Run mode value read from the notification and passed to changeRunModeMethod by
        /// ChangeRunModeThread.
        /// </summary>
        private volatile int changeRunMode;

        /// <summary>
        /// Value read from the unit change notification. ChangeUnitThread calls changeUnitMethod
        /// with visionComm only.
        /// </summary>
        private volatile int changeUnit;

        /// <summary>
        /// True while one ChangeSceneThread is carrying out scene changes; it is tested and set
        /// under lockChangeSceneFlg.
        /// </summary>
        private volatile bool changeSceneFlg;

        /// <summary>
        /// Set when a scene change request arrives during another change. While it is true,
        /// SendRecvProc refuses every request with 0x02110100 and CheckRecv stops waiting.
        /// </summary>
        private volatile bool reChangeScene;

        /// <summary>
        /// Bytes of display data gathered so far. It is reset to 0 each time display data is
        /// requested, so every transfer starts at offset 0 of recvDispData.
        /// </summary>
        private volatile int recvDispDataSize;

        /// <summary>
        /// Makes the second and later Dispose calls do nothing.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Serializes SendMSCCommand between callers going through SendRecvProc and the receive
        /// thread sending its own follow-up requests.
        /// </summary>
        private readonly object lockSend = new object();

        /// <summary>
        /// Allows one request/response at a time, because commandId, recvBuf, recvDataSize and
        /// checkRecvState describe a single pending reply.
        /// </summary>
        private readonly object lockSendRecv = new object();

        /// <summary>
        /// Held while dispData is filled and dispDataMethod runs on the receive thread.
        /// </summary>
        private readonly object lockDispData = new object();

        /// <summary>
        /// Covers only copying a finished logging image and starting its thread, not the callback
        /// itself.
        /// </summary>
        private readonly object lockLogImage = new object();

        /// <summary>
        /// Held while loggingData is filled and loggingDataMethod runs on the receive thread.
        /// </summary>
        private readonly object lockLogData = new object();

        /// <summary>
        /// Guards writing changeSceneNo and starting ChangeSceneThread; the matching locks below do
        /// the same for run mode and unit.
        /// </summary>
        private readonly object lockChangeScene = new object();

        /// <summary>
        /// Makes the test and set of changeSceneFlg and reChangeScene in ChangeSceneThread one
        /// step, so no request is lost between the two flags.
        /// </summary>
        private readonly object lockChangeSceneFlg = new object();

        private readonly object lockChangeRunMode = new object();

        private readonly object lockChangeUnit = new object();

        /// <summary>
        /// Held while the optional data array is built and SnedOptionalCmmDataMethod runs on the
        /// receive thread.
        /// </summary>
        private readonly object lockSnedOptionalCmmData = new object();

        /// <summary>
        /// Command id of the awaited reply, or -1 when none is awaited. The receive loop sets it
        /// back to -1 when the reply completes or fails, so a later packet with that id goes to the
        /// other branches instead of into recvBuf.
        /// </summary>
        private volatile int commandId = -1;

        /// <summary>
        /// Reply buffer for SendRecvProc. Its length caps one reply, since FitsIn fails a request
        /// whose packets would run past its end.
        /// </summary>
        private volatile byte[] recvBuf = new byte[26214400]; //26M

        /// <summary>
        /// Copy of the last complete display data that is passed to dispDataMethod; it is the same
        /// length as recvDispData, so the copy always fits.
        /// </summary>
        private volatile byte[] dispData = new byte[6272000]; //6.27M

        /// <summary>
        /// Four bytes taken from offset 4 of the measure-end notification. They are sent back as
        /// the payload of every display data request, including the one made after a restart
        /// notification.
        /// </summary>
        private volatile byte[] dispDataId = new byte[4];

        /// <summary>
        /// Passed as the sender argument to every delegate called from this class.
        /// </summary>
        internal VisionComm visionComm { get; set; }

        /// <summary>
        /// Used without a null check on every send, receive and error path, so it must be set
        /// before ConnectSensor.
        /// </summary>
        internal Log commLog { get; set; }

        /// <summary>
        /// Reply timeout in milliseconds, used as the due time of tmr; it is read from settings in
        /// the constructor.
        /// </summary>
        internal int commTimeOut { get; set; }

        /// <summary>
        /// Called from the receive thread when a poll or header read returns ERR_COMMON. It is
        /// called at most once per run of such failures, and again only after a header read
        /// succeeds.
        /// </summary>
        internal DisConnectDelegate disConnectMethod { get; set; }

        /// <summary>
        /// Called on the receive thread with dispData and the byte count when a display data
        /// transfer completes; while it is null, completed transfers are discarded.
        /// </summary>
        internal DelegateGetDispDataOnAsk dispDataMethod { get; set; }

        internal ChangeSceneDelegate changeSceneMethod { get; set; }

        internal ChangeRunModeDelegate changeRunModeMethod { get; set; }

        internal ChangeUnitDelegate changeUnitMethod { get; set; }

        /// <summary>
        /// Called on a new thread with a private copy of each completed logging image.
        /// </summary>
        internal DelegateGetLoggingImageOnAsk loggingImageMethod { get; set; }

        internal DelegateGetLoggingDataOnAsk loggingDataMethod { get; set; }

        /// <summary>
        /// Called on the receive thread with the command id plus payload of each optional data
        /// notification.
        /// </summary>
        internal DelegateOptionalDataRecievedOnAsk SnedOptionalCmmDataMethod { get; set; }

        /// <summary>
        /// When true, a measure-end notification first requests the encoder system variable, and
        /// display data is requested only after that reply arrives.
        /// </summary>
        internal bool PanoramaMode { get; set; }

        /// <summary>
        /// Set from the first 4 bytes of the encoder system variable reply, and only while such a
        /// reply is awaited in panorama mode.
        /// </summary>
        internal uint FreeCounter { get; set; }

        /// <summary>
        /// Every callback starts null, and each receive-loop branch checks for null before calling
        /// one, so unset callbacks only suppress delivery.
        /// </summary>
        internal Communication(CommId commId)
        {
            this.commId = commId;
            this.commTimeOut = Properties.Settings.Default.SensorCommRecvTimeout;
            this.disConnectMethod = null;
            this.dispDataMethod = null;
            this.changeSceneMethod = null;
            this.changeRunModeMethod = null;
            this.loggingImageMethod = null;
            this.loggingDataMethod = null;
            this.mscCom = new PlatformIF();
            this.sensorInfo = new SENSOR_INFO();
        }

        /// <summary>
        /// Dispose()
        /// </summary>
        /// <param name="disposing">Dispose()フラグ</param>
        protected virtual void Dispose(bool disposing)
        {
            // Makes a second call to Dispose do nothing.
            if (!this.disposed)
            {
                // A finalizer call passes false and skips DisConnect and mscCom, because other
                // managed objects may already have been finalized.
                if (disposing)
                {
                    this.DisConnect();
                    this.mscCom.Dispose();
                }

                this.disposed = true;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Dispose(true) has already cleaned up, so the finalizer would have nothing left to
            // do.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// ~Communication()
        /// </summary>
        ~Communication()
        {
            // Calls Dispose(false), which only marks the object disposed.
            this.Dispose(false);
        }

        /// <summary>
        /// 	センサ――UI間通信ライブラリ・接続処理
        /// </summary>
        /// <param name="connectSensor">接続先センサの情報</param>
        /// <param name="myIp">使用するポートのIPアドレス</param>
        /// <param name="method">切断時実行delegate</param>
        /// <returns>処理結果/0:成功</returns>
        internal int ConnectSensor(SensorInfo connectSensor, byte[] myIp, DisConnectDelegate method)
        {
            IP_ADDRESS ip = new IP_ADDRESS();

            // Copies ip.c.Length bytes, so myIp must be at least that long or Array.Copy throws.
            Array.Copy(myIp, ip.c, ip.c.Length);
            // Updates the platform's local network card information before the connection is made
            // through it.
            this.mscCom.UpdateMscNicInfo(ref ip);
            return ConnectSensor(connectSensor, method);
        }

        /// <summary>
        /// 	センサ――UI間通信ライブラリ・接続処理
        /// </summary>
        /// <param name="connectSensor">接続先センサの情報</param>
        /// <param name="method">切断時実行delegate</param>
        internal int ConnectSensor(SensorInfo connectSensor, DisConnectDelegate method)
        {
            // Any open link is closed first, so a reconnect never leaves a second receive loop
            // running.
            if (this.IsConnect())
            {
                this.DisConnect();
            }

            byte[] ipAddress = new byte[4];

            // Each copy length comes from the destination array, so SubnetMask and Gateway must be
            // at least that long.
            Array.Copy(connectSensor.SubnetMask, this.sensorInfo.subnetMask.c, this.sensorInfo.subnetMask.c.Length);
            Array.Copy(connectSensor.Gateway, this.sensorInfo.defaultGateway.c, this.sensorInfo.defaultGateway.c.Length);
            // Exactly 4 address bytes go into a temporary array, which the next overload copies
            // into sensorInfo.ip.
            Array.Copy(connectSensor.IPAddress, ipAddress, ipAddress.Length);
            return this.ConnectSensor(ipAddress, connectSensor.PortNo, method);
        }

        /// <summary>
        /// 	センサ――UI間通信ライブラリ・接続処理
        /// </summary>
        /// <param name="ipAddress">接続先センサのIPアドレス</param>
        /// <param name="portNo">接続先センサの待ち受けポート番号</param>
        /// <param name="myIp">使用するポートのIPアドレス</param>
        /// <param name="method">切断時実行delegate</param>
        /// <returns>処理結果/0:成功</returns>
        internal int ConnectSensor(byte[] ipAddress, int portNo, byte[] myIp, DisConnectDelegate method)
        {
            IP_ADDRESS ip = new IP_ADDRESS();

            Array.Copy(myIp, ip.c, ip.c.Length);
            this.mscCom.UpdateMscNicInfo(ref ip);

            return ConnectSensor(ipAddress, portNo, method);
        }

        /// <summary>
        /// 	センサ――UI間通信ライブラリ・接続処理
        /// </summary>
        /// <param name="ipAddress">接続先センサのIPアドレス</param>
        /// <param name="portNo">接続先センサの待ち受けポート番号</param>
        /// <param name="method">切断時実行delegate</param>
        /// <returns>処理結果/0:成功</returns>
        internal int ConnectSensor(byte[] ipAddress, int portNo, DisConnectDelegate method)
        {
            //切断されていなかったら切断
            if (this.IsConnect())
            {
                this.DisConnect();
            }

            // Stored before the receive loop starts, so a link loss seen right away can still be
            // reported.
            this.disConnectMethod = method;

            // Copies ipAddress.Length bytes into sensorInfo.ip.c, so an array longer than that
            // field makes Array.Copy throw.
            Array.Copy(ipAddress, this.sensorInfo.ip.c, ipAddress.Length);
            // The unchecked cast keeps the bit pattern, so a negative value such as -1 becomes
            // 4294967295 instead of throwing.
            this.sensorInfo.port = unchecked((uint)portNo);
            this.sensorInfo.sockNo = 0;

            // A non-negative result counts as a successful connection.
            int ret = this.mscCom.StartTCP(ref this.sensorInfo, 120);

            //接続処理OKだったら
            if (ret >= 0)
            {
                TimerCallback td = new TimerCallback(this.TickTimer);
                // A timer made with only a callback does not fire until Change gives it a due
                // time, which RecvData does.
                this.tmr = new Timer(td);
                this.recvThread = new Thread(new ThreadStart(this.RecvThread));
                this.recvThread.IsBackground = true;
                this.recvThread.Name = "Recv Thread";
                // Cleared before Start, so a true value left by an earlier DisConnect does not end
                // the new loop at once.
                endRecvThread = false;
                this.recvThread.Start();

                //接続中
                this.connectFlag = true;

                // Success is always reported as 0, whatever non-negative value StartTCP returned.
                ret = 0;
            }

            //接続処理NGだったら
            else
            {
                //未接続
                this.connectFlag = false;
                // Failure returns this fixed code instead of the StartTCP result.
                ret = 0x02110104;
            }

            return ret;
        }

        /// <summary>
        /// 接続中/未接続
        /// </summary>
        /// <returns>接続状態/true:接続中</returns>
        internal bool IsConnect()
        {
            // Only reports connectFlag; it does not check the socket.
            return this.connectFlag;
        }

        /// <summary>
        /// 切断処理
        /// </summary>
        internal void DisConnect()
        {
            //接続中だったら
            if (this.connectFlag)
            {
                //切断中
                this.connectFlag = false;

                //受信スレッド停止
                this.endRecvThread = true;
                // Waits until the loop sees endRecvThread, which can be as long as a PlatformIF
                // call in progress takes to return. Calling DisConnect on the receive thread
                // itself, for example from disConnectMethod, would make that thread wait for
                // itself.
                this.recvThread.Join();

                // Only clearing the timer is guarded here; after a successful connect both the
                // thread and the timer exist.
                if (this.tmr != null)
                {
                    this.tmr.Dispose();
                }

                //切断処理を行う
                this.mscCom.StopTCP(this.sensorInfo.sockNo);
            }
        }

        /// <summary>
        /// 送信・受信処理（ここまでセンサ―UI間通信ライブラリの処理）
        /// </summary>
        /// <param name="commandId">通信コマンドID</param>
        /// <param name="sendData">送信データ配列</param>
        /// <param name="recvData">受信データ配列</param>
        /// <returns>通信処理結果</returns>
        internal int SendRecv(int commandId, byte[] sendData, out byte[] recvData)
        {
            // Waits for the reply, and expects it in a single packet.
            return this.SendRecv(commandId, sendData, out recvData, false);
        }

        /// <summary>
        /// 送信・受信処理（ここまでセンサ―UI間通信ライブラリの処理）
        /// </summary>
        /// <param name="commandId">通信コマンドID</param>
        /// <param name="sendData">送信データ配列</param>
        /// <param name="recvData">受信データ配列</param>
        /// <param name="noSync">noSync=true:非同期送信</param>
        /// <returns>通信処理結果</returns>
        internal int SendRecv(int commandId, byte[] sendData, out byte[] recvData, bool noSync)
        {
            // An expected size of 0 makes the first matching packet complete the reply.
            return this.SendRecvProc(commandId, sendData, out recvData, noSync, 0);
        }

        /// <summary>
        /// 送信・受信処理（ここまでセンサ―UI間通信ライブラリの処理）
        /// </summary>
        /// <param name="commandId">通信コマンドID</param>
        /// <param name="sendData">送信データ配列</param>
        /// <param name="recvData">受信データ配列</param>
        /// <param name="exprctedRecvSize">受信するデータバイト数</param>
        /// <returns>通信処理結果</returns>
        internal int SendRecv(int commandId, byte[] sendData, out byte[] recvData, int exprctedRecvSize)
        {
            // Waits for matching packets until their total reaches exprctedRecvSize; the timeout
            // restarts after each packet.
            return this.SendRecvProc(commandId, sendData, out recvData, false, exprctedRecvSize);
        }

        /// <summary>
        /// 送信・受信処理（ここまでセンサ―UI間通信ライブラリの処理）
        /// </summary>
        /// <param name="commandId">通信コマンドID</param>
        /// <param name="data">送信データの先頭に配置するint型データ</param>
        /// <param name="sendData">送信データ配列</param>
        /// <param name="recvData">受信データ配列</param>
        /// <returns>通信処理結果</returns>
        internal int SendRecv(int commandId, int data, byte[] sendData, out byte[] recvData)
        {
            // Waits for the reply.
            return this.SendRecv(commandId, data, sendData, out recvData, false);
        }

        /// <summary>
        /// 送信・受信処理（ここまでセンサ―UI間通信ライブラリの処理）
        /// </summary>
        /// <param name="commandId">通信コマンドID</param>
        /// <param name="data">送信データの先頭に配置するint型データ</param>
        /// <param name="sendData">送信データ配列</param>
        /// <param name="recvData">受信データ配列</param>
        /// <param name="noSync">noSync=true:非同期送信</param>
        /// <returns>通信処理結果</returns>
        internal int SendRecv(int commandId, int data, byte[] sendData, out byte[] recvData, bool noSync)
        {
            // BitConverter writes the int in the machine's byte order, so on a little-endian host
            // data = 1 becomes 01 00 00 00 ahead of the sendData bytes.
            byte[] sendDataTmp = BitConverter.GetBytes(data);
            // sendData must not be null; an empty array sends only the 4-byte prefix.
            byte[] sendDataBytes = new byte[sendDataTmp.Length + sendData.Length];

            Array.Copy(sendDataTmp, sendDataBytes, sendDataTmp.Length);
            Array.Copy(sendData, 0, sendDataBytes, sendDataTmp.Length, sendData.Length);
            int ret = this.SendRecv(commandId, sendDataBytes, out recvData, noSync);

            return ret;
        }

        /// <summary>
        /// 送信・受信処理（ここまでセンサ―UI間通信ライブラリの処理）
        /// </summary>
        /// <param name="commandId">通信コマンドID</param>
        /// <param name="data">送信データの先頭に配置するint型データ</param>
        /// <param name="data2">送信データの先頭に配置するint型データ</param>
        /// <param name="sendData">送信データ配列</param>
        /// <param name="recvData">受信データ配列</param>
        /// <returns>通信処理結果</returns>
        internal int SendRecv(int commandId, int data, int data2, byte[] sendData, out byte[] recvData)
        {
            return this.SendRecv(commandId, data, data2, sendData, out recvData, false);
        }

        /// <summary>
        /// 送信・受信処理（ここまでセンサ―UI間通信ライブラリの処理）
        /// </summary>
        /// <param name="commandId">通信コマンドID</param>
        /// <param name="data">送信データの先頭に配置するint型データ</param>
        /// <param name="data2">送信データの先頭に配置するint型データ</param>
        /// <param name="sendData">送信データ配列</param>
        /// <param name="recvData">受信データ配列</param>
        /// <param name="noSync">noSync=true:非同期送信</param>
        /// <returns>通信処理結果</returns>
        internal int SendRecv(int commandId, int data, int data2, byte[] sendData, out byte[] recvData, bool noSync)
        {
            // The two ints take bytes 0–3 and 4–7, and sendData follows from byte 8.
            byte[] sendDataTmp1 = BitConverter.GetBytes(data);
            byte[] sendDataTmp2 = BitConverter.GetBytes(data2);
            byte[] sendDataBytes = new byte[sendDataTmp1.Length + sendDataTmp2.Length + sendData.Length];

            Array.Copy(sendDataTmp1, sendDataBytes, sendDataTmp1.Length);
            Array.Copy(sendDataTmp2, 0, sendDataBytes, sendDataTmp1.Length, sendDataTmp2.Length);
            Array.Copy(sendData, 0, sendDataBytes, sendDataTmp1.Length + sendDataTmp2.Length, sendData.Length);
            int ret = this.SendRecv(commandId, sendDataBytes, out recvData, noSync);

            return ret;
        }

        /// <summary>
        /// 送信・受信処理（ここまでセンサ―UI間通信ライブラリの処理）
        /// </summary>
        /// <param name="commandId">通信コマンドID</param>
        /// <param name="data">送信データの先頭に配置するint型データ</param>
        /// <param name="data2">送信データの先頭に配置するint型データ</param>
        /// <param name="data3">送信データの先頭に配置するint型データ</param>
        /// <param name="sendData">送信データ配列</param>
        /// <param name="recvData">受信データ配列</param>
        /// <returns>通信処理結果</returns>
        internal int SendRecv(int commandId, int data, int data2, int data3, byte[] sendData, out byte[] recvData)
        {
            return this.SendRecv(commandId, data, data2, data3, sendData, out recvData, false);
        }

        /// <summary>
        /// 送信・受信処理（ここまでセンサ―UI間通信ライブラリの処理）
        /// </summary>
        /// <param name="commandId">通信コマンドID</param>
        /// <param name="data">送信データの先頭に配置するint型データ</param>
        /// <param name="data2">送信データの先頭に配置するint型データ</param>
        /// <param name="data3">送信データの先頭に配置するint型データ</param>
        /// <param name="sendData">送信データ配列</param>
        /// <param name="recvData">受信データ配列</param>
        /// <param name="noSync">noSync=true:非同期送信</param>
        /// <returns>通信処理結果</returns>
        internal int SendRecv(int commandId, int data, int data2, int data3, byte[] sendData, out byte[] recvData, bool noSync)
        {
            // The three ints fill bytes 0–11, and sendData starts at byte 12.
            byte[] sendDataTmp1 = BitConverter.GetBytes(data);
            byte[] sendDataTmp2 = BitConverter.GetBytes(data2);
            byte[] sendDataTmp3 = BitConverter.GetBytes(data3);
            byte[] sendDataBytes = new byte[sendDataTmp1.Length + sendDataTmp2.Length + sendDataTmp3.Length + sendData.Length];

            Array.Copy(sendDataTmp1, sendDataBytes, sendDataTmp1.Length);
            Array.Copy(sendDataTmp2, 0, sendDataBytes, sendDataTmp1.Length, sendDataTmp2.Length);
            Array.Copy(sendDataTmp3, 0, sendDataBytes, sendDataTmp1.Length + sendDataTmp2.Length, sendDataTmp3.Length);
            Array.Copy(sendData, 0, sendDataBytes, sendDataTmp1.Length + sendDataTmp2.Length + sendDataTmp3.Length, sendData.Length);
            int ret = this.SendRecv(commandId, sendDataBytes, out recvData, noSync);

            return ret;
        }

        /// <summary>
        /// 送信・受信処理（ここまでセンサ―UI間通信ライブラリの処理）
        /// </summary>
        /// <param name="commandId">通信コマンドID</param>
        /// <param name="data">送信データの先頭に配置するint型データ</param>
        /// <param name="data2">送信データの先頭に配置するint型データ</param>
        /// <param name="data3">送信データの先頭に配置するint型データ</param>
        /// <param name="data4">送信データの先頭に配置するint型データ</param>
        /// <param name="sendData">送信データ配列</param>
        /// <param name="recvData">受信データ配列</param>
        /// <returns>通信処理結果</returns>
        internal int SendRecv(int commandId, int data, int data2, int data3, int data4, byte[] sendData, out byte[] recvData)
        {
            return this.SendRecv(commandId, data, data2, data3, data4, sendData, out recvData, false);
        }

        /// <summary>
        /// 送信・受信処理（ここまでセンサ―UI間通信ライブラリの処理）
        /// </summary>
        /// <param name="commandId">通信コマンドID</param>
        /// <param name="data">送信データの先頭に配置するint型データ</param>
        /// <param name="data2">送信データの先頭に配置するint型データ</param>
        /// <param name="data3">送信データの先頭に配置するint型データ</param>
        /// <param name="data4">送信データの先頭に配置するint型データ</param>
        /// <param name="sendData">送信データ配列</param>
        /// <param name="recvData">受信データ配列</param>
        /// <param name="noSync">noSync=true:非同期送信</param>
        /// <returns>通信処理結果</returns>
        internal int SendRecv(int commandId, int data, int data2, int data3, int data4, byte[] sendData, out byte[] recvData, bool noSync)
        {
            // The four ints fill bytes 0–15, and sendData starts at byte 16.
            byte[] sendDataTmp1 = BitConverter.GetBytes(data);
            byte[] sendDataTmp2 = BitConverter.GetBytes(data2);
            byte[] sendDataTmp3 = BitConverter.GetBytes(data3);
            byte[] sendDataTmp4 = BitConverter.GetBytes(data4);
            byte[] sendDataBytes = new byte[sendDataTmp1.Length + sendDataTmp2.Length + sendDataTmp3.Length + sendDataTmp4.Length + sendData.Length];

            Array.Copy(sendDataTmp1, sendDataBytes, sendDataTmp1.Length);
            Array.Copy(sendDataTmp2, 0, sendDataBytes, sendDataTmp1.Length, sendDataTmp2.Length);
            Array.Copy(sendDataTmp3, 0, sendDataBytes, sendDataTmp1.Length + sendDataTmp2.Length, sendDataTmp3.Length);
            Array.Copy(sendDataTmp4, 0, sendDataBytes, sendDataTmp1.Length + sendDataTmp2.Length + sendDataTmp3.Length, sendDataTmp4.Length);
            Array.Copy(sendData, 0, sendDataBytes, sendDataTmp1.Length + sendDataTmp2.Length + sendDataTmp3.Length + sendDataTmp4.Length, sendData.Length);
            int ret = this.SendRecv(commandId, sendDataBytes, out recvData, noSync);

            return ret;
        }

        /// <summary>
        /// 送信・受信処理（ここまでセンサ―UI間通信ライブラリの処理）
        /// </summary>
        /// <param name="commandId">通信コマンドID</param>
        /// <param name="data">送信データの先頭に配置するint型データ</param>
        /// <param name="data2">送信データの先頭に配置するint型データ</param>
        /// <param name="data3">送信データの先頭に配置するint型データ</param>
        /// <param name="data4">送信データの先頭に配置するint型データ</param>
        /// <param name="data5">送信データの先頭に配置するint型データ</param>
        /// <param name="sendData">送信データ配列</param>
        /// <param name="recvData">受信データ配列</param>
        /// <returns>通信処理結果</returns>
        internal int SendRecv(
            int commandId, int data, int data2, int data3, int data4, int data5,
            byte[] sendData, out byte[] recvData)
        {
            return this.SendRecv(commandId, data, data2, data3, data4, data5, sendData, out recvData, false);
        }

        /// <summary>
        /// 送信・受信処理（ここまでセンサ―UI間通信ライブラリの処理）
        /// </summary>
        /// <param name="commandId">通信コマンドID</param>
        /// <param name="data">送信データの先頭に配置するint型データ</param>
        /// <param name="data2">送信データの先頭に配置するint型データ</param>
        /// <param name="data3">送信データの先頭に配置するint型データ</param>
        /// <param name="data4">送信データの先頭に配置するint型データ</param>
        /// <param name="data5">送信データの先頭に配置するint型データ</param>
        /// <param name="sendData">送信データ配列</param>
        /// <param name="recvData">受信データ配列</param>
        /// <param name="noSync">noSync=true:非同期送信</param>
        /// <returns>通信処理結果</returns>
        internal int SendRecv(
            int commandId, int data, int data2, int data3, int data4, int data5,
            byte[] sendData, out byte[] recvData, bool noSync)
        {
            // The five ints fill bytes 0–19, and sendData starts at byte 20; with a 2-byte
            // sendData the message is 22 bytes.
            byte[] sendDataTmp1 = BitConverter.GetBytes(data);
            byte[] sendDataTmp2 = BitConverter.GetBytes(data2);
            byte[] sendDataTmp3 = BitConverter.GetBytes(data3);
            byte[] sendDataTmp4 = BitConverter.GetBytes(data4);
            byte[] sendDataTmp5 = BitConverter.GetBytes(data5);
            byte[] sendDataBytes = new byte[sendDataTmp1.Length + sendDataTmp2.Length + sendDataTmp3.Length + sendDataTmp4.Length + sendDataTmp5.Length + sendData.Length];

            Array.Copy(sendDataTmp1, sendDataBytes, sendDataTmp1.Length);
            Array.Copy(sendDataTmp2, 0, sendDataBytes, sendDataTmp1.Length, sendDataTmp2.Length);
            Array.Copy(sendDataTmp3, 0, sendDataBytes, sendDataTmp1.Length + sendDataTmp2.Length, sendDataTmp3.Length);
            Array.Copy(sendDataTmp4, 0, sendDataBytes, sendDataTmp1.Length + sendDataTmp2.Length + sendDataTmp3.Length, sendDataTmp4.Length);
            Array.Copy(sendDataTmp5, 0, sendDataBytes, sendDataTmp1.Length + sendDataTmp2.Length + sendDataTmp3.Length + sendDataTmp4.Length, sendDataTmp5.Length);
            Array.Copy(sendData, 0, sendDataBytes, sendDataTmp1.Length + sendDataTmp2.Length + sendDataTmp3.Length + sendDataTmp4.Length + sendDataTmp5.Length, sendData.Length);
            int ret = this.SendRecv(commandId, sendDataBytes, out recvData, noSync);

            return ret;
        }
        #region SendRecv(commandId, data, sendData, out recvData, expectedRecvSize)
        // Command with max 2 int data and expected recv size

        internal int SendRecv(int commandId, int data, byte[] sendData, out byte[] recvData, int exprctedRecvSize)
        {
            // Same layout as the 4-byte prefix overload, but the reply is gathered until
            // exprctedRecvSize bytes have arrived.
            byte[] sendDataTmp = BitConverter.GetBytes(data);
            byte[] sendDataBytes = new byte[sendDataTmp.Length + sendData.Length];

            Array.Copy(sendDataTmp, sendDataBytes, sendDataTmp.Length);
            Array.Copy(sendData, 0, sendDataBytes, sendDataTmp.Length, sendData.Length);
            return SendRecv(commandId, sendDataBytes, out recvData, exprctedRecvSize);
        }

        /// <summary>
        /// 8-byte int prefix, with the reply gathered until exprctedRecvSize bytes have arrived.
        /// </summary>
        internal int SendRecv(int commandId, int data, int data2, byte[] sendData, out byte[] recvData, int exprctedRecvSize)
        {
            byte[] sendDataTmp1 = BitConverter.GetBytes(data);
            byte[] sendDataTmp2 = BitConverter.GetBytes(data2);
            byte[] sendDataBytes = new byte[sendDataTmp1.Length + sendDataTmp2.Length + sendData.Length];

            Array.Copy(sendDataTmp1, sendDataBytes, sendDataTmp1.Length);
            Array.Copy(sendDataTmp2, 0, sendDataBytes, sendDataTmp1.Length, sendDataTmp2.Length);
            Array.Copy(sendData, 0, sendDataBytes, sendDataTmp1.Length + sendDataTmp2.Length, sendData.Length);
            return SendRecv(commandId, sendDataBytes, out recvData, exprctedRecvSize);
        }

        #endregion

        private int SendRecvProc(int commandId, byte[] sendData, out byte[] recvData, bool noSync, int exprctedRecvSize)
        {

            // Logged before taking the lock, so the time between this line and the lock end line
            // includes any wait for an earlier request.
            this.commLog.OutputStringLog(string.Format("lockSendRecv start commandId=0x{0:x}", commandId));

            int ret;

            lock (this.lockSendRecv)
            {
                // While a repeated scene change is pending, every request is refused without
                // sending, returns an empty recvData and is still logged.
                if (reChangeScene == true)
                {
                    recvData = new byte[0];
                    commLog.OutputCommandLog(0x02110100, commandId, recvData);
                    this.commLog.OutputStringLog("lockSendRecv end");
                    this.commLog.OutputNewLine();
                    return 0x02110100;
                }

                // The expected size, awaited id, WAIT state and zero count are all set before
                // SendData. A reply that arrives right after the send is then matched and counted
                // from 0, and is not taken for an unrelated notification.
                expectedRecvSize = exprctedRecvSize;
                this.commandId = commandId;
                checkRecvState = CHECK_RECV_STATE.WAIT;
                recvDataSize = 0;
                recvData = new byte[0];
                ret = this.SendData(commandId, sendData);
                // With noSync, or when the send fails, no wait takes place and recvData stays
                // empty. After a noSync send the id stays awaited, so the receive loop still takes
                // that reply into recvBuf.
                if (ret == 0 && !noSync)
                {
                    ret = this.RecvData(out recvData);
                    this.commLog.OutputCommandLog(ret, commandId, recvData);
                }

                this.commLog.OutputStringLog("lockSendRecv end");
                this.commLog.OutputNewLine();
            }

            return ret;
        }

        internal int SendData(int commandId, byte[] sendData)
        {

            this.commLog.OutputStringLog(string.Format("lockSend start commandId=0x{0:x}", commandId));

            int ret;
            int edit = 0;
            int len;

            lock (this.lockSend)
            {
                edit = 0;
                len = sendData.Length;
                // edit is always 0 and len is the full array length; commandId and sendData are
                // passed by ref, and the log shows them as they stand after the call.
                ret = this.mscCom.SendMSCCommand(this.socketType, ref this.sensorInfo.sockNo, ref commandId, ref edit, ref sendData, ref len);
                commLog.OutputCommandLog(ret, commandId, sendData);

                // Any negative platform result becomes 0x02110100, and every other result becomes
                // 0.
                if (ret < 0)
                {
                    ret = 0x02110100;
                }
                else
                {
                    ret = 0;
                }

                this.commLog.OutputStringLog("lockSend end");
            }

            return ret;
        }

        internal int RecvData(out byte[] recvData)
        {
            // Every failure path returns with this empty array.
            recvData = new byte[0];

            // The polling thread ends on its own when the state leaves WAIT, the link drops or
            // reChangeScene is set; joining it is how this method waits.
            Thread recvCheck = new Thread(new ThreadStart(this.CheckRecv));
            recvCheck.IsBackground = true;
            recvCheck.Name = "Recv Check";
            recvCheck.Start();

            // The timer gets commTimeOut as its due time and -1 as its period, so it fires once.
            // If the link is already down, there is no wait, the state stays WAIT and the default
            // branch below returns 0x02110100.
            if (this.connectFlag)
            {
                this.tmr.Change(this.commTimeOut, -1);
                recvCheck.Join();
            }

            // Stops the timer so that it cannot mark a later request as timed out.
            if (this.connectFlag)
            {
                this.tmr.Change(-1, -1);
            }

            if (this.checkRecvState != CHECK_RECV_STATE.OK)
            {

                int retCode = 0x02110100;
                switch (this.checkRecvState)
                {
                    case CHECK_RECV_STATE.ERR:
                        {
                            retCode = 0x02110100;
                            break;
                        }
                    case CHECK_RECV_STATE.TIMEOUT:
                        {
                            retCode = 0x02110101;
                            break;
                        }
                    default:
                        {
                            retCode = 0x02110100;
                            break;
                        }
                }
                return retCode;
            }
            // Copies exactly the gathered bytes out of the shared recvBuf, so the caller keeps its
            // data after the next request reuses the buffer.
            if (this.recvDataSize != 0)
            {
                recvData = new byte[this.recvDataSize];
                Array.Copy(this.recvBuf, recvData, this.recvDataSize);
            }

            // Returned only when the state is OK.
            return this.errCode;
        }

        /// <summary>
        /// ループ待機
        /// </summary>
        private void CheckRecv()
        {
            // Polls every RecvLoopDelayTime milliseconds from settings, so a reply is noticed up
            // to one delay after it arrives. When this returns because of reChangeScene, the state
            // is still WAIT and RecvData returns 0x02110100.
            while (this.connectFlag && this.checkRecvState == CHECK_RECV_STATE.WAIT && reChangeScene == false)
            {
                Thread.Sleep(Properties.Settings.Default.RecvLoopDelayTime);
            }
        }

        /// <summary>
        /// 受信スレッド
        /// </summary>
        private void RecvThread()
        {
            // Buffers allocated once per receive thread. Their lengths bound one packet and each
            // kind of reassembled transfer, and FitsIn checks against them.
            byte[] recvDataBuff = new byte[1822720]; //1.82M
            byte[] recvDispData = new byte[6272000]; //6.27M
            byte[] recvLoggingImage = new byte[1822720]; //1.82M
            byte[] recvLoggingData = new byte[2097152];   //2M
            byte[] optionalData = new byte[20971520];    //20M
            // Announced total size of the current display data transfer; it shadows the field of
            // the same name.
            int dispDataSize = 0;
            int loggingImageSize = 0;
            int loggingDataSize = 0;
            int recvLoggingImageSize = 0;
            int recvLoggingDataSize = 0;
            // Four-byte keys from the logging notifications, sent back when requesting the logging
            // image and logging data.
            byte[] getLoggingImageData = new byte[4];
            byte[] getLoggingData = new byte[4];
            // Set after disConnectMethod has been called for the current run of ERR_COMMON
            // failures, so the callback is not repeated on every pass.
            bool disConnectMethodFalg = false;
            // Eight zero bytes sent as the payload of the encoder system variable request.
            byte[] sendData = new byte[8];
            // Set only when this loop has asked for the encoder variable, so only the reply that
            // follows is taken as FreeCounter.
            bool reqGetEncSystemVariable = false;

            int ret;
            int[] portsProvider = new int[8];
            // Each pass polls for data, reads one command header and, when it has a payload, the
            // payload, and then sends the packet to exactly one branch.
            while (!this.endRecvThread)
            {
                try
                {
                    int nodatasize;

                    //受信データ有無のチェック
                    ret = this.mscCom.GetSocketNoDataRecved(this.socketType,
                        out nodatasize, ref portsProvider);

                    // On failure the loop starts over at once; only ERR_COMMON leads to the
                    // disconnect callback.
                    if (ret < 0)
                    {
                        if (ret == ERR_COMMON)
                        {
                            if (this.disConnectMethod != null)
                            {
                                if (disConnectMethodFalg == false)
                                {
                                    this.disConnectMethod(this.visionComm);
                                    disConnectMethodFalg = true;
                                }
                            }
                        }
                        continue;
                    }
                    int cmdId, cmdSize;
                    int errCode = 0;
                    // The errCode out value fills a local that shadows the field; only the branch
                    // for the awaited reply copies it to the field.
                    ret = this.mscCom.RecvMSCCommandHeader(ref this.socketType, ref this.sensorInfo.sockNo,
                        out cmdId, out cmdSize, out errCode);

                    if (ret < 0)
                    {
                        if (ret == ERR_COMMON)
                        {
                            if (this.disConnectMethod != null)
                            {
                                if (disConnectMethodFalg == false)
                                {
                                    this.disConnectMethod(this.visionComm);
                                    disConnectMethodFalg = true;
                                }
                            }
                        }
                        continue;
                    }
                    // A header read succeeded, so a later ERR_COMMON is reported again.
                    disConnectMethodFalg = false;

                    if (cmdSize > 0)
                    {
                        ret = this.mscCom.RecvMSCCommandData(this.socketType, ref this.sensorInfo.sockNo,
                            ref recvDataBuff, ref cmdSize);

                        // A failed payload read fails the pending request only if the header
                        // carried the awaited id; any other packet is dropped.
                        if (ret < 0)
                        {
                            if (cmdId == this.commandId)
                            {
                                this.commandId = -1;
                                this.checkRecvState = CHECK_RECV_STATE.ERR;
                            }
                            continue;
                        }
                    }
                    // Matching packets go into recvBuf. Each one stops the timer first, so the
                    // timeout cannot fire while the packet is being stored.
                    if (cmdId == this.commandId) //受信データへの対応（重複して起こる可能性有り）
                    {
                        tmr.Change(-1, -1);
                        // Single-packet replies are written at 0; a gathered reply is appended
                        // after the bytes already stored.
                        int recvOffset = (expectedRecvSize == 0) ? 0 : this.recvDataSize;
                        // A packet that would run past recvBuf fails the request. For example, if
                        // 26214000 bytes are stored, a 1000-byte chunk is rejected because only
                        // 214 bytes remain.
                        if (!FitsIn(recvDataBuff, this.recvBuf, recvOffset, cmdSize))
                        {
                            this.commandId = -1;
                            this.checkRecvState = CHECK_RECV_STATE.ERR;
                            continue;
                        }
                        // The first packet completes the reply; because SendRecvProc reset
                        // recvDataSize to 0, the sum below equals cmdSize.
                        if (expectedRecvSize == 0)
                        {
                            this.commandId = -1;
                            if (cmdSize != 0)
                            {
                                Array.Copy(recvDataBuff, this.recvBuf, cmdSize);
                            }
                            this.recvDataSize += cmdSize;
                            this.errCode = errCode;
                            this.checkRecvState = CHECK_RECV_STATE.OK;
                        }
                        else
                        {
                            if (cmdSize != 0)
                            {
                                Array.Copy(recvDataBuff, 0, this.recvBuf, this.recvDataSize, cmdSize);
                                this.recvDataSize += cmdSize;
                            }

                            // The total must reach expectedRecvSize; a 500-byte chunk on top of
                            // 2600 bytes with 3000 expected gives 3100 and completes the reply.
                            if (this.recvDataSize >= expectedRecvSize)
                            {
                                this.commandId = -1;
                                this.errCode = errCode;
                                this.checkRecvState = CHECK_RECV_STATE.OK;
                            }
                            else
                            {
                                // The timeout is counted again from this chunk, so a long transfer
                                // fails only when a single gap exceeds commTimeOut.
                                tmr.Change(this.commTimeOut, -1);
                            }
                        }
                    }
                    else if (cmdId == this.commId.CmdAckMeasEnd) //MSC_CMD_ACK_MEAS_END(0x7010)
                    {
                        // The first 4 bytes give the display data total, and the next 4 are the
                        // key sent back in each display data request.
                        dispDataSize = BitConverter.ToInt32(recvDataBuff, 0);
                        Array.Copy(recvDataBuff, 4, this.dispDataId, 0, this.dispDataId.Length);
                        commLog.OutputStringLog(string.Format("recv CmdAckMeasEnd(0x7010) transDispDataSize={0}", dispDataSize));

                        if (this.PanoramaMode)
                        {
                            // In panorama mode display data is requested only after the encoder
                            // reply below, which reads FreeCounter first.
                            ret = SendData(commId.CmdGetEncSystemVariable, sendData);
                            reqGetEncSystemVariable = true;
                        }
                        else
                        {
                            ret = this.SendData(this.commId.CmdGetDispData, this.dispDataId);
                            // A new transfer starts at offset 0 of recvDispData.
                            this.recvDispDataSize = 0;
                        }

                    }
                    else if (cmdId == commId.CmdGetEncSystemVariable && reqGetEncSystemVariable == true)
                    {
                        reqGetEncSystemVariable = false;
                        // Read from the first 4 bytes of the reply.
                        FreeCounter = BitConverter.ToUInt32(recvDataBuff, 0); //FreeCounter
                        commLog.OutputStringLog(string.Format("recv CmdGetEncSystemVariable(0x4701) FreeCounter={0}", FreeCounter));

                        ret = this.SendData(this.commId.CmdGetDispData, this.dispDataId);
                        this.recvDispDataSize = 0;
                    }
                    else if (cmdId == this.commId.CmdGetDispData) //MSC_CMD_GET_DISP_DATA(0x2200)
                    {
                        commLog.OutputStringLog(string.Format("recv CmdGetDispData(0x2200) dataLength={0}", cmdSize));
                        // A chunk that would overflow recvDispData discards the whole partial
                        // transfer.
                        if (!FitsIn(recvDataBuff, recvDispData, this.recvDispDataSize, cmdSize))
                        {
                            this.recvDispDataSize = 0;
                            continue;
                        }
                        Array.Copy(recvDataBuff, 0, recvDispData, this.recvDispDataSize, cmdSize);
                        this.recvDispDataSize += cmdSize;

                        // The transfer is complete once the gathered bytes reach the announced
                        // total; a 0 total completes on the first chunk.
                        if (this.recvDispDataSize >= dispDataSize)
                        {
                            if (this.dispDataMethod != null)
                            {
                                // The callback runs on the receive thread while the lock is held,
                                // so no further packets are read until it returns.
                                lock (this.lockDispData)
                                {
                                    Array.Copy(recvDispData, this.dispData, this.recvDispDataSize);
                                    this.dispDataSize = this.recvDispDataSize;
                                    commLog.OutputMemoryLog("Start DispDataThread()");
                                    if (this.dispDataMethod != null)
                                    {
                                        this.dispDataMethod(this.visionComm, this.dispData, this.dispDataSize);
                                    }
                                    commLog.OutputMemoryLog("End DispDataThread()");
                                }
                            }
                            // Reset even when no callback is set, so the next transfer starts at
                            // 0.
                            this.recvDispDataSize = 0;
                        }
                    }
                    else if (cmdId == commId.CmdStopTransMeas) //MSC_CMD_STOP_TRANS_MEAS(0x7012)
                    {
                        commLog.OutputStringLog(string.Format("recv CmdStopTransMeas(0x7012)"));
                    }
                    else if (cmdId == this.commId.CmdRestartTransMeas) //MSC_CMD_RESTART_TRANS_MEAS(0x7014)
                    {
                        commLog.OutputStringLog(string.Format("recv CmdRestartTransMeas(0x7014)"));
                        ret = this.SendData(this.commId.CmdGetDispData, this.dispDataId);
                        this.recvDispDataSize = 0;
                    }
                    else if (cmdId == this.commId.CmdAskGetLogImage) //MSC_CMD_ASK_GET_LOG_IMAGE(0x7210)
                    {
                        commLog.OutputStringLog(string.Format("recv CmdAskGetLogImage(0x7210)"));
                        // The first 4 bytes give the image total and the next 4 the key; the image
                        // is requested even if no image callback is set.
                        loggingImageSize = BitConverter.ToInt32(recvDataBuff, 0);
                        Array.Copy(recvDataBuff, 4, getLoggingImageData, 0, getLoggingImageData.Length);
                        ret = this.SendData(this.commId.CmdGetLogImage, getLoggingImageData);
                        recvLoggingImageSize = 0;
                    }
                    else if (cmdId == this.commId.CmdGetLogImage) //MSC_CMD_GET_LOG_IMAGE(0x2300)
                    {
                        commLog.OutputStringLog(string.Format("recv CmdGetLogImage(0x2300)"));
                        // A chunk that would overflow recvLoggingImage discards the partial image.
                        if (!FitsIn(recvDataBuff, recvLoggingImage, recvLoggingImageSize, cmdSize))
                        {
                            recvLoggingImageSize = 0;
                            continue;
                        }
                        Array.Copy(recvDataBuff, 0, recvLoggingImage, recvLoggingImageSize, cmdSize);
                        recvLoggingImageSize += cmdSize;
                        if (recvLoggingImageSize >= loggingImageSize)
                        {
                            if (this.loggingImageMethod != null)
                            {
                                lock (this.lockLogImage)
                                {
                                    // Each finished image gets its own array and thread, so the
                                    // callback does not hold up the receive loop and
                                    // recvLoggingImage can be reused at once.
                                    byte[] loggingImage = new byte[recvLoggingImageSize];
                                    Array.Copy(recvLoggingImage, loggingImage, loggingImage.Length);
                                    Thread th = new Thread(new ParameterizedThreadStart(LoggingImageThread));
                                    th.IsBackground = true;
                                    th.Name = "loggingImage";
                                    th.Start(loggingImage);
                                }
                            }
                            recvLoggingImageSize = 0;
                        }
                    }
                    else if (cmdId == this.commId.CmdAStopLogImageMeas)//MSC_CMD_STOP_LOG_IMAGE_MEAS(0x7212)
                    {
                        commLog.OutputStringLog(string.Format("recv CmdAStopLogImageMeas(0x7212)"));
                    }
                    else if (cmdId == this.commId.CmdRestartLogImageMeas) //MSC_CMD_RESTART_LOG_IMAGE_MEAS(0x7214)
                    {
                        commLog.OutputStringLog(string.Format("recv CmdRestartLogImageMeas(0x7214)"));
                        byte[] getLoggingImageDataTmp = new byte[4];
                        // Here the key comes from the first 4 bytes of this notification, not from
                        // offset 4; it is requested only when an image callback exists.
                        Array.Copy(recvDataBuff, 0, getLoggingImageDataTmp, 0, getLoggingImageDataTmp.Length);
                        if (this.loggingImageMethod != null)
                        {
                            ret = this.SendData(this.commId.CmdGetLogImage, getLoggingImageDataTmp);
                        }
                    }
                    else if (cmdId == this.commId.CmdAskGetLogData) //MSC_CMD_ASK_GET_LOG_DATA(0x7220)
                    {
                        commLog.OutputStringLog(string.Format("recv CmdAskGetLogData(0x7220)"));
                        // The first 4 bytes give the data total and the next 4 the key; the data
                        // is requested even if no data callback is set.
                        loggingDataSize = BitConverter.ToInt32(recvDataBuff, 0);
                        Array.Copy(recvDataBuff, 4, getLoggingData, 0, getLoggingData.Length);
                        ret = this.SendData(this.commId.CmdGetLogData, getLoggingData);
                        recvLoggingDataSize = 0;
                    }
                    else if (cmdId == this.commId.CmdGetLogData) //MSC_CMD_GET_LOG_DATA(0x2410)
                    {
                        commLog.OutputStringLog(string.Format("recv CmdGetLogData(0x2410)"));
                        // A chunk that would overflow recvLoggingData discards the partial data.
                        if (!FitsIn(recvDataBuff, recvLoggingData, recvLoggingDataSize, cmdSize))
                        {
                            recvLoggingDataSize = 0;
                            continue;
                        }
                        Array.Copy(recvDataBuff, 0, recvLoggingData, recvLoggingDataSize, cmdSize);
                        recvLoggingDataSize += cmdSize;

                        if (recvLoggingDataSize >= loggingDataSize)
                        {
                            if (this.loggingDataMethod != null)
                            {
                                lock (this.lockLogData)
                                {
                                    // Unlike images, logging data is delivered on the receive
                                    // thread under lockLogData, through the shared loggingData
                                    // field.
                                    this.loggingData = new byte[recvLoggingDataSize];

                                    Array.Copy(recvLoggingData, this.loggingData, this.loggingData.Length);
                                    commLog.OutputMemoryLog("Start LoggingDataThread()");
                                    if (this.loggingDataMethod != null)
                                    {
                                        this.loggingDataMethod(this.visionComm, this.loggingData);
                                    }
                                    commLog.OutputMemoryLog("Start LoggingDataThread()");
                                }
                            }
                            recvLoggingDataSize = 0;
                        }
                    }
                    else if (cmdId == this.commId.CmdStopLogDataMeas) //MSC_CMD_STOP_LOG_DATA_MEAS(0x7222)
                    {
                        commLog.OutputStringLog(string.Format("recv CmdStopLogDataMeas(0x7222)"));
                    }
                    else if (cmdId == this.commId.CmdRestartLogDataMeas) //MSC_CMD_RESTART_LOG_DATA_MEAS(0x7224)
                    {
                        commLog.OutputStringLog(string.Format("recv CmdRestartLogDataMeas(0x7224)"));
                        byte[] getLoggingDataTmp = new byte[4];
                        // The key comes from the first 4 bytes of this notification; it is
                        // requested only when a data callback exists.
                        Array.Copy(recvDataBuff, 0, getLoggingDataTmp, 0, getLoggingDataTmp.Length);
                        if (this.loggingDataMethod != null)
                        {
                            ret = this.SendData(this.commId.CmdGetLogData, getLoggingDataTmp);
                        }
                    }
                    else if (cmdId == this.commId.CmdSnedOptionalCmmData) //MSC_CMD_SNED_OPTIONAL_CMM_DATA(0x3907)
                    {
                        commLog.OutputStringLog(string.Format("recv CmdSnedOptionalCmmData(0x3907)"));
                        // Optional data comes in one packet; a packet longer than the local buffer
                        // is dropped.
                        if (!FitsIn(recvDataBuff, optionalData, 0, cmdSize))
                        {
                            continue;
                        }
                        Array.Copy(recvDataBuff, 0, optionalData, 0, cmdSize);
                        if (this.SnedOptionalCmmDataMethod != null)
                        {
                            lock (this.lockSnedOptionalCmmData)
                            {
                                // The new array is cmdSize + 4 bytes long: the command id in
                                // BitConverter order, then the payload, so a 10-byte payload
                                // yields 14 bytes.
                                this.optionalData = new byte[cmdSize + 4];
                                Array.Copy(BitConverter.GetBytes(this.commId.CmdSnedOptionalCmmData), 0, this.optionalData, 0, 4);
                                Array.Copy(optionalData, 0, this.optionalData, 4, cmdSize);

                                commLog.OutputMemoryLog("Start SnedOptionalCmmDataThread()");
                                if (this.SnedOptionalCmmDataMethod != null)
                                {
                                    this.SnedOptionalCmmDataMethod(this.visionComm, this.optionalData);
                                }
                                commLog.OutputMemoryLog("Start SnedOptionalCmmDataThread()");
                            }
                        }
                    }
                    else if (cmdId == this.commId.CmdAskSwitchScn) //MSC_CMD_ASK_SWITCH_SCN(0x7030)
                    {
                        commLog.OutputStringLog(string.Format("recv CmdAskSwitchScn(0x7030)"));
                        if (this.changeSceneMethod != null)
                        {
                            lock (this.lockChangeScene)
                            {
                                // The scene number is written under the lock just before the
                                // thread starts; ChangeSceneThread decides whether this starts a
                                // change or only marks a repeat.
                                this.changeSceneNo = BitConverter.ToInt32(recvDataBuff, 0);
                                Thread th = new Thread(new ThreadStart(ChangeSceneThread));
                                th.IsBackground = true;
                                th.Name = "changeScene";
                                th.Start();
                            }
                        }
                    }
                    else if (cmdId == this.commId.CmdAskModeChange) //MSC_CMD_ASK_MODE_CHANGE(0x7031)
                    {
                        commLog.OutputStringLog(string.Format("recv CmdAskModeChange(0x7031)"));
                        if (this.changeRunModeMethod != null)
                        {
                            lock (this.lockChangeRunMode)
                            {
                                // The run mode comes from the first 4 bytes and is handled on its
                                // own thread, so the receive loop carries on.
                                this.changeRunMode = BitConverter.ToInt32(recvDataBuff, 0);
                                Thread th = new Thread(new ThreadStart(ChangeRunModeThread));
                                th.IsBackground = true;
                                th.Name = "changeRunMode";
                                th.Start();
                            }
                        }
                    }
                    else if (cmdId == this.commId.CmdAskUnitChange)
                    {
                        commLog.OutputStringLog(string.Format("recv CmdAskUnitChange(0x7032)"));
                        if (this.changeUnitMethod != null)
                        {
                            lock (this.lockChangeUnit)
                            {
                                // The first 4 bytes are stored in changeUnit, and the callback
                                // runs on its own thread.
                                this.changeUnit = BitConverter.ToInt32(recvDataBuff, 0);
                                Thread th = new Thread(new ThreadStart(ChangeUnitThread));
                                th.IsBackground = true;
                                th.Name = "changeUnit";
                                th.Start();
                            }
                        }
                    }
                    else
                    {
                        // Ids that match no branch are only logged, including late replies to a
                        // request that has already completed, failed or timed out.
                        commLog.OutputStringLog(string.Format("CommandID Error cmdId=0x{0,4:x} this.commandId=0x{1,4:x}", cmdId, commandId));
                        byte[] Data = new byte[cmdSize];
                        Array.Copy(recvDataBuff, Data, cmdSize);
                        commLog.OutputCommandLog(ret, cmdId, Data);
                    }

                }

                //例外
                catch (Exception ex)
                {
                    // Any exception, including one thrown by a callback run on this thread, is
                    // logged and the loop carries on with the next packet.
                    commLog.OutputStringLog(string.Format("Error RecvThread() Exception {0}", ex.Message));
                }
            }
        }

        /// <summary>
        /// Delivers whatever dispData and dispDataSize hold when it runs, and logs instead of
        /// throwing.
        /// </summary>
        private void DispDataThread()
        {
            try
            {
                commLog.OutputMemoryLog("Start DispDataThread()");
                if (this.dispDataMethod != null)
                {
                    this.dispDataMethod(this.visionComm, this.dispData, this.dispDataSize);
                }
                commLog.OutputMemoryLog("End DispDataThread()");
            }
            catch (Exception ex)
            {
                commLog.OutputStringLog(string.Format("Error DispDataThread() Exception {0}", ex.Message));
            }
        }

        /// <summary>
        /// The image arrives as the Thread.Start argument, so each thread delivers its own copy;
        /// exceptions are logged.
        /// </summary>
        private void LoggingImageThread(object loggingImage)
        {
            try
            {
                commLog.OutputMemoryLog("Start LoggingImageThread()");
                if (this.loggingImageMethod != null)
                {
                    this.loggingImageMethod(this.visionComm, (byte[])loggingImage);
                }
                commLog.OutputMemoryLog("Start LoggingImageThread()");
            }
            catch (Exception ex)
            {
                commLog.OutputStringLog(string.Format("Error LoggingImageThread() Exception {0}", ex.Message));
            }
        }

        /// <summary>
        /// Delivers the shared loggingData field as it stands when the thread runs.
        /// </summary>
        private void LoggingDataThread()
        {
            try
            {
                commLog.OutputMemoryLog("Start LoggingDataThread()");
                if (this.loggingDataMethod != null)
                {
                    this.loggingDataMethod(this.visionComm, this.loggingData);
                }
                commLog.OutputMemoryLog("Start LoggingDataThread()");
            }
            catch (Exception ex)
            {
                commLog.OutputStringLog(string.Format("Error LoggingDataThread() Exception {0}", ex.Message));
            }
        }

        private void ChangeSceneThread()
        {
            try
            {
                if (this.changeSceneMethod != null)
                {
                    // changeSceneFlg marks a change in progress. A request that arrives meanwhile
                    // only sets reChangeScene. This thread then repeats the change with the newest
                    // changeSceneNo, after a 100 ms pause each time, until no further request has
                    // come. The flags are tested and set under lockChangeSceneFlg, so a request
                    // is either repeated here or starts a change of its own.
                    bool first;
                    lock (this.lockChangeSceneFlg)
                    {
                        first = this.changeSceneFlg == false;
                        if (first)
                        {
                            this.changeSceneFlg = true;
                        }
                        else
                        {
                            reChangeScene = true;
                        }
                    }
                    if (first)
                    {
                        // The first change uses the scene number stored by the receive loop.
                        this.changeSceneMethod(this.visionComm, this.changeSceneNo);
                        while (true)
                        {
                            lock (this.lockChangeSceneFlg)
                            {
                                if (reChangeScene == false)
                                {
                                    this.changeSceneFlg = false;
                                    break;
                                }
                            }
                            Thread.Sleep(100);
                            // Cleared before the call, so requests sent through SendRecvProc
                            // during the change are not refused; a request that arrives during the
                            // call sets it again and causes one more round.
                            reChangeScene = false;
                            this.changeSceneMethod(this.visionComm, this.changeSceneNo);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                try
                {
                    // After an exception, one pending repeat is tried once more, and then both
                    // flags are cleared without the lock so that later requests start a fresh
                    // change.
                    if (reChangeScene == true)
                    {
                        reChangeScene = false;
                        this.changeSceneMethod(this.visionComm, this.changeSceneNo);
                    }
                }
                catch (Exception repeatEx)
                {
                    commLog.OutputStringLog(string.Format("Error ChangeSceneThread() Exception {0}", repeatEx.Message));
                }
                this.changeSceneFlg = false;
                this.reChangeScene = false;
                commLog.OutputStringLog(string.Format("Error ChangeSceneThread() Exception {0}", ex.Message));
            }
        }

        private void ChangeRunModeThread()
        {
            try
            {
                if (this.changeRunModeMethod != null)
                {
                    // Runs on its own thread; exceptions from the callback are logged, not passed
                    // on.
                    this.changeRunModeMethod(this.visionComm, this.changeRunMode);
                }
            }
            catch (Exception ex)
            {
                commLog.OutputStringLog(string.Format("Error ChangeRunModeThread() Exception {0}", ex.Message));
            }
        }

        private void ChangeUnitThread()
        {
            try
            {
                if (this.changeUnitMethod != null)
                {
                    // Only visionComm is passed; exceptions are logged.
                    this.changeUnitMethod(this.visionComm);
                }
            }
            catch (Exception ex)
            {
                commLog.OutputStringLog(string.Format("Error ChangeUnitThread() Exception {0}", ex.Message));
            }
        }

        private static bool FitsIn(byte[] src, byte[] dest, int offset, int size)
        {
            // True when the size is non-negative, fits in src and fits in dest after offset. With
            // dest of 100 and offset 60, size 40 passes and 41 fails. Because offset is checked to
            // be non-negative first, the subtraction cannot overflow.
            return size >= 0 && offset >= 0 && size <= src.Length && size <= dest.Length - offset;
        }

        private void TickTimer(object state)
        {
            // Runs on a thread-pool thread, and disables itself so it fires once per arming.
            this.tmr.Change(-1, -1);
            // CheckRecv sees the change from WAIT and ends, and RecvData then returns 0x02110101.
            this.checkRecvState = CHECK_RECV_STATE.TIMEOUT;
        }
    }
}
