/*
 * Wraps a VisionComm connection to a vision sensor in an event-driven model. It covers sensor
 * search, IP setup, connect and disconnect, display-data streaming, scene and run-mode control,
 * measurement, and saving logged images and data to disk. Most operations have a synchronous
 * method that returns a result code and raises a completion event, plus an Async twin that starts
 * it on a thread-pool thread through delegate BeginInvoke. Callbacks registered with VisionComm
 * parse the received byte buffers and raise them again as this class's events. Display changes
 * stop the stream, edit the shared dispConfig under a lock and restart it. RegisterLoggingInfo
 * must run before logged data is written, because the header template reads the lists and
 * identifiers it stores.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using Omron.Evtarel.Modules.SmartMotion.Communicate;
using System.Drawing;

namespace Omron.FQDotNet
{
    /// <summary>
    /// FQセンサデータ検測を表すクラス 
    /// </summary>
    public class SensorModel
    {
        /// <summary>
        /// ロギングファイル保存エラーコード
        /// </summary>
        private const int LOGGING_SAVE_DISK_ERROR = 34866688;

        /// <summary>
        /// Delegate types that exist so the synchronous methods below can be started with
        /// BeginInvoke; each signature matches one method of this class, and the Async wrappers
        /// discard the return values.
        /// </summary>
        private delegate int SearchSensorHandler(byte[] myIp);
        private delegate int IpAutoSettingHandler(List<SensorInfo> sensor, byte[] myIp);
        private delegate int NetworkSettingHandler(SensorInfo sensor, int option, byte[] myIp);
        private delegate int ConnectSensorHandler(SensorInfo sensor, byte[] myIp);
        private delegate int DisconnectSensorHandler();
        private delegate int BeginTransDispDataHandler();
        private delegate int EndTransDispDataHandler();
        private delegate int GetSceneDataHandler();
        private delegate void MeasureHandler();
        private delegate void ChangeSceneHandler(int sceneNo);
        private delegate void GetCurrentSceneNoHandler(out int sceneNo);
        private delegate int SetRunModeHandler(RunMode mode);
        private delegate int GetRunModeHandler(out RunMode runMode);
        private delegate void BeginMeasureContinueHandler();
        private delegate void EndMeasureContinueHandler();
        private delegate int BeginTransLoggingImageHandler();
        private delegate int BeginTransLoggingDataHandler();
        private delegate void MeasureClearHandler();
        /// <summary>
        /// MeasureHandler2 and MeasureHandler3 pick the Measure(int) and Measure(byte[]) overloads
        /// when method groups are assigned to them, so the two Async overloads can start the right
        /// one.
        /// </summary>
        private delegate int MeasureHandler2(int loggingNo);
        private delegate int MeasureHandler3(byte[] imageData);

        /// <summary>
        /// Ethernetコントローラ(ビジョンセンサ)の型式
        /// </summary>
        private string _sensorHardware = "FQ2-S";

        /// <summary>
        /// 処理単位別ログ出力有効設定\n
        /// Key:ID, Value:有効設定フラグ
        /// </summary>
        private Dictionary<int, string> _processUnitFlag =
            new Dictionary<int, string>();

        /// <summary>
        /// ビジョンセンサコントロールインスタンス
        /// </summary>
        private VisionComm visionComm;

        /// <summary>
        /// 検測画面表示設定
        /// </summary>
        private DISP_CONFIG dispConfig;

        /// <summary>
        /// カメラ画像サイズ
        /// </summary>
        private Size cameraImageSize = new Size(1280, 1024);

        /// <summary>
        /// センサ接続中フラグ(多重呼び出し防止)
        /// </summary>
        private bool _connectingFlg;

        /// <summary>
        /// センサ探索中フラグ(多重呼び出し防止)
        /// </summary>
        private bool _sensorSearchFlg;

        /// <summary>
        /// 非同期メソッド呼び出し中確認用ロックオブジェクト
        /// </summary>
        private static readonly object lockImageLogging = new object();
        /// <summary>
        /// 非同期メソッド呼び出し中確認用ロックオブジェクト
        /// </summary>
        private static readonly object lockDataLogging = new object();
        /// <summary>
        /// 非同期メソッド呼び出し中確認用ロックオブジェクト
        /// </summary>
        private static readonly object lockSetDispConfig = new object();

        /// <summary>
        /// 非同期メソッド呼び出し中確認用ロックオブジェクト
        /// </summary>
        private static readonly object lockOptionalData = new object();

        /// <summary>
        /// ビジョンセンサ通信コントロールクラスのプロパティ
        /// </summary>
        public VisionComm VisionComm
        {
            // Null until ConnectSensor has created a VisionComm; after DisconnectSensor it still
            // refers to the instance that was disposed there.
            get { return this.visionComm; }
        }

        /// <summary>
        /// ビジョンセンサが接続されているか
        /// </summary>
        public bool IsConnected
        {
            // Most sensor operations check this before touching visionComm, so it must not throw
            // before the first connection.
            get
            {
                // Before any ConnectSensor call the field is null, so the model reports "not
                // connected" instead of dereferencing it.
                if (this.visionComm == null)
                {
                    return false;
                }
                else
                {
                    return this.visionComm.IsConnect();
                }
            }
        }

        /// <summary>
        /// 表示設定クラスのプロパティ
        /// </summary>
        public DISP_CONFIG DispConfig
        {
            get { return this.dispConfig; }
        }

        /// <summary>
        /// ロギングファイル保存クラスのプロパティ
        /// </summary>
        private DiskLogger diskLogger;
        /// <summary>
        /// Created once in the constructor and kept for the object's life; its logging thread is
        /// started on each successful connect and ended on each disconnect.
        /// </summary>
        public DiskLogger DiskLogger
        {
            get { return this.diskLogger; }
        }

        /// <summary>
        /// ロギングファイル設定クラスのプロパティ
        /// </summary>
        private LogggingFileItem loggingFileItemSetting;
        /// <summary>
        /// Built in the constructor while visionComm is still null; ConnectSensor hands it the live
        /// VisionComm through Communicater after each successful connection.
        /// </summary>
        public LogggingFileItem LoggingFileItemSetting
        {
            get { return this.loggingFileItemSetting; }
        }

        /// <summary>
        /// ロギングデータファイル保存の有効設定
        /// </summary>
        public Boolean DataloggingFileSave
        {
            // Reads straight through to the file-item setting, so the enable state lives in
            // LogggingFileItem and not in this class.
            get
            {
                return LoggingFileItemSetting.IsLoggingDataEnable;
            }
            set
            {
                // Any assignment of true, even when saving is already on, arms
                // isLoggingDataActivated so the next GotLoggingData batch writes a header first;
                // assigning false leaves the flag as it was.
                if (value == true)
                {
                    //ログデータqvaファイル保存が無効から有効に変更された場合は初回安全判定を行う
                    isLoggingDataActivated = true;
                }
                LoggingFileItemSetting.IsLoggingDataEnable = value;
            }
        }

        /// <summary>
        /// ロギングデータの出力するファイル名を設定
        /// </summary>
        public string DataLoggingPrefix
        {
            // A new prefix only forces a fresh header while data saving is enabled; while it is
            // disabled the name is stored without arming the flag.
            set
            {
                if (LoggingFileItemSetting.IsLoggingDataEnable == true)
                {
                    //ログデータqvaファイル保存が有効の状態でファイル名が変更された場合は初回安全判定を行う
                    isLoggingDataActivated = true;
                }
                LoggingFileItemSetting.LoggingDataFileName = value;
            }
        }

        /// <summary>
        /// ロギングデータの出力するフォルダを設定
        /// </summary>
        public string DataLoggingDirectory
        {
            // Same rule as the prefix: with saving enabled, moving to another folder arms the
            // header flag, because rows are going into a different file.
            set {
                if (LoggingFileItemSetting.IsLoggingDataEnable == true)
                {
                    //ログデータqvaファイル保存が有効の状態でフォルダが変更された場合は初回安全判定を行う
                    isLoggingDataActivated = true;
                }
                LoggingFileItemSetting.LoggingDataFilePath = value; 
            }
        }

        /// <summary>
        /// Set by RegisterLoggingInfo and cleared by GotLoggingData once it has queued a rebuilt
        /// header.
        /// </summary>
        private bool _isSceneChanged;
        /// <summary>
        /// Set by the three file-setting setters above and cleared alongside _isSceneChanged after
        /// the header is queued, so each arming produces one header.
        /// </summary>
        private bool isLoggingDataActivated;
        /// <summary>
        /// After RegisterLoggingInfo it holds three lists in a fixed order (preprocess,
        /// measurement, output); CreateTableTemplate reads indexes 0, 1 and 2 and depends on that
        /// order.
        /// </summary>
        public List<List<LoggingOutputInfo>> LoggingOutputInfo { get; private set; }

        /// <summary>
        /// カメラ画像サイズ
        /// </summary>
        public Size CameraImageSize
        {
            // ConnectSensor overwrites this with the size looked up for the connected sensor
            // model, so a value set before connecting does not survive a connection.
            set { this.cameraImageSize = value; }
            get { return this.cameraImageSize; }
        }

        /// <summary>
        /// 画面表示の動作設定( 0:ストップ 1:ライブ 2:連続検測1 3:連続検測2 )
        /// </summary>
        public int OperationMode { get; set; }

        /// <summary>
        /// データロギングの")データエクスポート(ネットワーク)選択フィールド"設定用プロパティ
        /// </summary>
        public int FieldSeparator { get; set; }

        /// <summary>
        /// データロギングの")データエクスポート(ネットワーク)選択レコード"設定用プロパティ
        /// </summary>
        public int RecordSeparator { get; set; }

        /// <summary>
        /// データロギングの")データエクスポート(ネットワーク)小数点記号"設定用プロパティ
        /// </summary>
        public int DecimalSymbol { get; set; }

        /// <summary>
        /// センサ接続完了イベント
        /// </summary>
        public event SensorOperationCompletedEventHandler ConnectSensorCompleted;

        /// <summary>
        /// センサ切断完了イベント
        /// </summary>
        public event SensorOperationCompletedEventHandler DisconnectSensorCompleted;

        /// <summary>
        /// 検測画面表示データ取得開始完了イベント
        /// </summary>
        public event SensorOperationCompletedEventHandler BeginTransDispDataCompleted;

        /// <summary>
        /// 検測画面表示データ取得停止完了イベント
        /// </summary>
        public event SensorOperationCompletedEventHandler EndTransDispDataCompleted;

        /// <summary>
        /// センサ探索完了イベント
        /// </summary>
        public event SearchSensorCompletedEventHandler SearchSensorCompleted;

        /// <summary>
        /// シーンデータ取得完了イベント
        /// </summary>
        public event GetSceneDataCompletedEventHandler GetSceneDataCompleted;

        /// <summary>
        /// ロギングデータ取得開始完了イベント
        /// </summary>
        public event SensorOperationCompletedEventHandler BeginTransLoggingDataCompleted;

        /// <summary>
        /// ロギング画像取得開始完了イベント
        /// </summary>
        public event SensorOperationCompletedEventHandler BeginTransLoggingImageCompleted;

        /// <summary>
        /// センサ切断要求受信イベント
        /// </summary>
        public event DisconnectEventHandler SensorDisconnected;

        /// <summary>
        /// 検測画像データ受信イベント
        /// </summary>
        public event DispDataEventHandler DispDataReceived;

        /// <summary>
        /// ロギングデータ受信イベント
        /// </summary>
        public event LoggingDataEventHandler LoggingDataReceived;

        /// <summary>
        /// ロギング中エラーイベント
        /// </summary>
        public event LoggingErrorEventHandler LoggingErrorOccured;

        /// <summary>
        /// シーン切り替え通知イベント
        /// </summary>
        public event ChangeSceneAskEventHandler ChangeSceneAsk;

        /// <summary>
        /// 動作切り替え通知イベント
        /// </summary>
        public event ChangeRunModeAskEventHandler ChangeRunModeAsk;

        /// <summary>
        /// 単位系切り替え通知イベント
        /// </summary>
        public event ChangeUnitAskEventHandler ChangeUnitAsk;

        /// <summary>
        /// オプション情報受信イベント
        /// </summary>
        public event OptionalDataRecievedEventHandler OptionalDataRecieved;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SensorModel()
        {
            //初期値を設定する
            this.dispConfig = new DISP_CONFIG();
            // The nested display structures are created before their fields are filled; these
            // defaults are exactly what BeginTransDispData marshals and sends until a
            // Set...DispSetting call changes them.
            this.dispConfig.DisplaySetting = new DISPLAY_SETTING();
            this.dispConfig.ImageWindowInfo = new IMAGE_WINDOW_INFO();
            this.dispConfig.TextWindowInfo = new TEXT_WINDOW_INFO();

            this.dispConfig.DisplaySetting.flagBasic = 1;               // 基本DistForm(初期値：1)
            this.dispConfig.DisplaySetting.flagFlow = 1;                // 全体フロー表示フラグ(初期値：1)
            this.dispConfig.DisplaySetting.flagCount = 1;               // カウンタ表示フラグ(初期値：1)
            this.dispConfig.DisplaySetting.numImageWindow = 1;          // 画像表示ウィンドウ数(初期値 : 1)
            this.dispConfig.DisplaySetting.numTextWindow = 1;           // テキスト表示ウィンドウ数(初期値 : 1)
            this.dispConfig.ImageWindowInfo.windowNo = 0;               // ウィンドウ番号(CamdistFormウィンドウ番号0～)(初期値：0)
            this.dispConfig.ImageWindowInfo.itemFlag = 1;               // 表示データ種別(XROX1 or CASE5)(初期値：1)
            this.dispConfig.ImageWindowInfo.unitNo = 0;                 // 入力ユニット番号(初期値 : 0)
            this.dispConfig.ImageWindowInfo.flagDispPosition = 0;       // フロー表示位置フラグ(初期値 : 0)
            this.dispConfig.ImageWindowInfo.subNo = 0;                  // サブ情報番号(初期値 : 0)
            this.dispConfig.ImageWindowInfo.fitFlag = 1;                // 画面フィット状態フラグ(初期値 : 1)
            this.dispConfig.ImageWindowInfo.originX = 0;                // 原点X(初期値 : 0)
            this.dispConfig.ImageWindowInfo.originY = 0;                // 原点Y(初期値 : 0)
            // Matches the cameraImageSize default; ConnectSensor replaces both with the connected
            // model's size so the request and the exposed size agree.
            this.dispConfig.ImageWindowInfo.imageX = 1280;              // 画像サイズX(初期値：1280)
            this.dispConfig.ImageWindowInfo.imageY = 1024;              // 画像サイズY(初期値：1024)
            // A ratio of -1 goes with fitFlag 1; SetImageWindowDispSetting keeps that pairing by
            // deriving fitFlag from ratio.
            this.dispConfig.ImageWindowInfo.ratio = -1;                 // 表示倍率(初期値 : -1 ※-1で画像サイズに合わせる)
            this.dispConfig.ImageWindowInfo.skip = 1;                   // 画素飛ばし間隔(初期値 : 1)
            this.dispConfig.ImageWindowInfo.ctrlNo = 0;                 // 入力ユニット制御番号(初期値 : 0)
            this.dispConfig.TextWindowInfo.windowNo = 0;                // ウィンドウ番号(CamdistFormウィンドウ番号0～)(初期値 : 0)
            this.dispConfig.TextWindowInfo.itemFlag = 1;                // 表示データ種別(XROX1 or CASE5)(初期値 : 1)
            this.dispConfig.TextWindowInfo.unitNo = 0;                  // 入力ユニット番号(初期値 : 0)
            this.dispConfig.TextWindowInfo.subNo = 0;                   // サブ情報番号(初期値 : 0)
            this.dispConfig.TextWindowInfo.ctrlNo = 0;                  // 入力ユニット制御番号(初期値 : 0)
            this.dispConfig.TextWindowInfo.dummy = 0;                   // 未使用(初期値 : 0)

            //ロギングファイルを設定する
            this.diskLogger = new DiskLogger();
            // visionComm is still null at this point; the setting only gets a usable communicator
            // once ConnectSensor succeeds.
            this.loggingFileItemSetting = new LogggingFileItem(this.visionComm);

            // Empty until RegisterLoggingInfo fills it; CreateTableTemplate reads
            // LoggingOutputInfo[0] and would throw ArgumentOutOfRangeException on this empty list.
            this.LoggingOutputInfo = new List<List<LoggingOutputInfo>>();

            //デフォルト値を設定
            this.OperationMode = 1;
        }

        /// <summary>
        /// 画面表示データ受信情報を解析し、<see cref="DispDataEventHandler"/>へ送る
        /// </summary>
        /// <param name="sender">コールバック送信元の<see cref="VisionComm"/>インスタンス</param>
        /// <param name="data">受信した画面表示データ</param>
        /// <param name="size">受信データサイズ</param>
        private void GetDispData(VisionComm sender, byte[] data, int size)
        {
            // The parse follows the buffer order: fixed-size headers, each followed by a variable
            // block whose length comes from the header just read. If update is not 1, Image,
            // Graphics, MeasureTextInfo and Text keep their default values.
            DISP_DATA dispData = new DISP_DATA();
            // The reader owns the MemoryStream, so disposing it at the end of the block also
            // closes the stream.
            using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
            {
                dispData.MeasureBase = MarshalUtils.StructFromBinaryReader<MEASURE_BASE>(reader);
                dispData.MeasureUnitJudge = MarshalUtils.StructFromBinaryReader<MEASURE_UNITJUDGE>(reader);
                // Reads judgeMemSize bytes for the unit-judge block; a size larger than what is
                // left in the buffer throws InvalidDataException out of this callback, and
                // DispDataReceived is then not raised.
                dispData.UnitJudge = new UNIT_JUDGE(
                    ReadSizedBytes(reader, (long)dispData.MeasureUnitJudge.judgeMemSize),
                    (int)dispData.MeasureUnitJudge.unitCount);
                dispData.MeasureRecord = MarshalUtils.StructFromBinaryReader<MEASURE_RECORD>(reader);
                dispData.MeasureWindowInfo = MarshalUtils.StructFromBinaryReader<MEASURE_WINDOW_INFO>(reader);
                if (dispData.MeasureWindowInfo.update == 1)
                {
                    if (dispData.MeasureWindowInfo.imageMemSize > 0)
                    {
                        // Image and graphics blocks are read only when their sizes are positive,
                        // so a frame with no new image leaves those members at their defaults.
                        dispData.Image = ReadSizedBytes(reader, (long)dispData.MeasureWindowInfo.imageMemSize);
                    }
                    if (dispData.MeasureWindowInfo.graphicMemSize > 0)
                    {
                        dispData.Graphics = new GRAPHICS(ReadSizedBytes(reader, (long)dispData.MeasureWindowInfo.graphicMemSize));
                    }
                    dispData.MeasureTextInfo = MarshalUtils.StructFromBinaryReader<MEASURE_TEXT_INFO>(reader);
                    // A text block of 8 bytes or less is treated as empty and an empty TEXT is
                    // created; only larger blocks are read and parsed.
                    if (dispData.MeasureTextInfo.textMemSize > 8)
                    {
                        dispData.Text = new TEXT(ReadSizedBytes(reader, (long)dispData.MeasureTextInfo.textMemSize));
                    }
                    else
                    {
                        dispData.Text = new TEXT();
                    }
                }
            }

            // The event is raised on whatever thread VisionComm uses for this callback, with this
            // model as the sender.
            if (this.DispDataReceived != null)
            {
                this.DispDataReceived(this, dispData);
            }
            // This method's reference to the image buffer is cleared and a full collection is
            // forced right after the handlers return, so large frame buffers are reclaimed between
            // frames.
            dispData.Image = null;
            GC.Collect();
        }

        /// <summary>
        /// 受信データの残りサイズを確認して指定サイズのバイト列を読み込む
        /// </summary>
        private static byte[] ReadSizedBytes(BinaryReader reader, long size)
        {
            // Validates every length taken from the received buffer against the bytes left.
            // Example: with length 100 and position 60, 40 bytes remain, so a size of 40 reads 40
            // bytes and 41 throws.
            long remaining = reader.BaseStream.Length - reader.BaseStream.Position;
            // Negative sizes also throw. Because a MemoryStream over a byte array is never longer
            // than int.MaxValue, any size that passes fits the int cast below.
            if (size < 0 || size > remaining)
            {
                throw new InvalidDataException();
            }
            return reader.ReadBytes((int)size);
        }

        /// <summary>
        /// センサからの切断通知を受けて切断処理を非同期で開始する
        /// </summary>
        private void DisConnectFunc(VisionComm sender)
        {
            // Registered with VisionComm.ConnectSensor. It hands the disconnect to a pool thread,
            // so the callback returns without waiting for DisconnectSensor, which disposes the
            // VisionComm that invoked it.
            this.DisconnectSensorAsync();
        }

        /// <summary>
        /// シーン切り替え通知を<see cref="ChangeSceneAskEventHandler"/>へ送る
        /// </summary>
        private void ChangeSceneAskFunc(VisionComm sender, int sceneNo)
        {
            // Passes the scene number on unchanged, with this model as the sender; with no
            // subscribers the notice is dropped.
            if (this.ChangeSceneAsk != null)
            {
                this.ChangeSceneAsk(this, sceneNo);
            }
        }

        /// <summary>
        /// 動作モード切り替え通知を<see cref="ChangeRunModeAskEventHandler"/>へ送る
        /// </summary>
        private void ChangeRunModeAskFunc(VisionComm sender, int runMode)
        {
            // Forwards the run-mode value from the sensor as a plain int, without converting it to
            // RunMode.
            if (this.ChangeRunModeAsk != null)
            {
                this.ChangeRunModeAsk(this, runMode);
            }
        }

        /// <summary>
        /// 単位切り替え通知を<see cref="ChangeUnitAskEventHandler"/>へ送る
        /// </summary>
        private void ChangeUnitAskFunc(VisionComm sender)
        {
            // The unit notice has no payload, so only the sender is passed on.
            if (this.ChangeUnitAsk != null)
            {
                this.ChangeUnitAsk(this);
            }
        }

        /// <summary>
        /// ビジョンセンサを探索する
        /// </summary>
        /// <param name="myIp">PCのIPアドレス</param>
        /// <returns>ResultCode</returns>
        public int SearchSensor(byte[] myIp)
        {
            List<SensorInfo> sensorsInfo;
            Exception occurException = null;
            // Stays -1 when a search is already running: the call then returns at once without
            // searching and without raising SearchSensorCompleted.
            int searchSensorResult = -1;

            //多重呼び出し防止
            if (_sensorSearchFlg == false)
            {
                // The flag stays set until the finally block, so a second call made while the
                // first is still searching takes the early -1 path.
                _sensorSearchFlg = true;
                try
                {
                    // The found sensor list comes back through the out parameter and is handed to
                    // the completion event together with the search result code.
                    searchSensorResult = VisionComm.SearchSensor(out sensorsInfo, myIp);
                    if (this.SearchSensorCompleted != null)
                    {
                        SearchSensorCompletedEventArgs args = new SearchSensorCompletedEventArgs(
                            sensorsInfo, myIp, searchSensorResult, occurException, false, null);
                        // The exception slot is null here; a failing search reaches callers only
                        // as the result code.
                        this.SearchSensorCompleted(this, args);
                    }
                }
                catch (System.IO.FileLoadException)
                {
                    // FileLoadException is the one exception rethrown; any other exception turns
                    // the result into -1 and the completion event is not raised.
                    throw;
                }
                catch (Exception ex)
                {
                    //ソケットエラー以外は通信エラーとして扱う。
                    searchSensorResult = -1;
                }
                finally
                {
                    // Runs on both the normal path and the rethrow path, so later searches are not
                    // blocked after a failure.
                    _sensorSearchFlg = false;
                }
            }
            return searchSensorResult;
        }
        /// <summary>
        /// センサ探索を非同期で開始する
        /// </summary>
        /// <see cref="SensorModel.SearchSensor"/>
        public void SearchSensorAsync(byte[] myIp)
        {
            // The return value is dropped; callers of the Async form learn the outcome only
            // through SearchSensorCompleted.
            SearchSensorHandler handler = this.SearchSensor;
            handler.BeginInvoke(myIp, null, null);
        }

        /// <summary>
        /// 指定されたセンサのIPアドレスを指定されたPCのIPアドレスと同一ネットワークのIPアドレスに変更する
        /// FQ-SM用（FWバージョン3.5以降）
        /// </summary>
        /// <param name="sensorsInfo">センサ情報リスト</param>
        /// <param name="myIp">PCのIPアドレス</param>
        public int IpAutoSetting(List<SensorInfo> sensorsInfo, byte[] myIp)
        {
            // Each SetNewIPAddress result overwrites the previous one, so only the last sensor's
            // code is kept before it is ORed with the search result. With an empty list the value
            // stays -1, and -1 OR anything is still -1.
            int resultCode = -1;
            byte[] ipMask = new byte[4];
            //指定されたsensorのネットワークアドレスを指定されたPCのネットワークに合わせて自動調整
            foreach (var info in sensorsInfo)
            {
                // Sensors are readdressed one after another in list order; the mask returned
                // through ipMask is not used afterwards.
                resultCode = VisionComm.SetNewIPAddress(info, out ipMask, myIp);
            }
            //センサ探索しておく。
            resultCode |= this.SearchSensor(myIp);

            // The result is 0 only when the last readdress and the follow-up search both return 0;
            // any set bit in either makes it non-zero.
            return resultCode;
        }

        /// <summary>
        /// 指定されたセンサのIPアドレスを指定されたPCのIPアドレスと同一ネットワークのIPアドレスに変更する
        /// FQ-SM用（FWバージョン3.5以降）
        /// </summary>
        /// <see cref="SensorModel.IpAutoSetting"/>
        public void IpAutoSettingAsync(List<SensorInfo> sensorsInfo, byte[] myIp)
        {
            IpAutoSettingHandler handler = this.IpAutoSetting;
            handler.BeginInvoke(sensorsInfo, myIp, null, null);
        }

        /// <summary>
        /// 指定されたセンサのIPアドレスおよびサブネットマスクを変更する
        /// </summary>
        /// <param name="sensor">センサ情報</param>
        /// <param name="option">変更設定オプションビット値</param>
        /// <param name="myIp">PCのIPアドレス</param>
        public int NetworkSetting(SensorInfo sensor, int option, byte[] myIp)
        {
            int resultCode = -1;
            //指定されたsensorのネットワークアドレスを変更
            resultCode = VisionComm.SetSensorIPAddress(sensor, option, myIp);
            //センサ探索しておく。
            resultCode |= this.SearchSensor(myIp);
            // Bitwise OR of the two codes: 0 and 0 give 0, and a non-zero code from either call
            // gives a non-zero result.
            return resultCode;
        }

        /// <summary>
        /// 指定されたセンサのIPアドレスおよびサブネットマスクを変更する
        /// </summary>
        /// <see cref="SensorModel.NetworkSetting"/>
        public void NetworkSettingAsync(SensorInfo sensor, int option, byte[] myIp)
        {
            // Result discarded; the refreshed list arrives through SearchSensorCompleted raised by
            // the inner SearchSensor call.
            NetworkSettingHandler handler = this.NetworkSetting;
            handler.BeginInvoke(sensor, option, myIp, null, null);
        }

        /// <summary>
        /// 指定されたビジョンセンサを接続する
        /// </summary>
        /// <param name="myIp">PCのIPアドレス</param>
        /// <param name="sensor">接続を行うセンサ情報</param>
        public int ConnectSensor(SensorInfo sensor, byte[] myIp)
        {
            Exception occurException = null;
            int result = -1;
            // Same re-entry guard as SearchSensor: a call made while another connect is in
            // progress returns -1 without connecting or raising ConnectSensorCompleted.
            if (_connectingFlg == false)
            {
                _connectingFlg = true;
                try 
                {
                    // When the model is known, the VisionComm is built for that model and connects
                    // with the full sensor info. Otherwise it is built for the default hardware
                    // string, connects by IP address alone, and then asks the sensor for its
                    // model.
                    if (sensor.Model != null)//型式が有り、通信接続する
                    {
                        visionComm = new VisionComm( sensor.Model );
                        DisConnectDelegate disconnect =
                            new DisConnectDelegate(DisConnectFunc);
                        // DisConnectFunc is passed so that a disconnect initiated by the sensor
                        // runs this model's DisconnectSensor.
                        result = visionComm.ConnectSensor(sensor, myIp, disconnect);
                    }
                    else//型式が無ければ、予約して通信接続する
                    {
                        //通信ハードウェアパスのNWパラメータ設定
                        visionComm = new VisionComm(_sensorHardware);
                        DisConnectDelegate disconnect =
                            new DisConnectDelegate(DisConnectFunc);
                        // Connects by address with the fixed argument 12345; only on success is
                        // the model read back and stored in sensor.Model so the size lookup below
                        // has a name to parse.
                        result = visionComm.ConnectSensor(sensor.IPAddress, 12345, myIp, disconnect); //IPアドレス設定関数呼び出し
                        if (result == 0)
                        {
                            string sensorModel;
                            visionComm.GetSensorModel(out sensorModel);
                            sensor.Model = sensorModel;
                        }
                    }

                    // All the following setup, including the logging thread and every notice
                    // callback, happens only when the connection returned 0.
                    if (result == 0)
                    {
                        SensorInfoModel SInfo = new SensorInfoModel();
                        int model;
                        try
                        {
                            // The model text is turned into an enum member name by replacing
                            // hyphens with underscores, so "X-Y" is looked up as "X_Y". An unknown
                            // name, or a null model, lands in the catch below.
                            model = 
                                (int)Enum.Parse(typeof(Model), sensor.Model.Replace("-", "_"));
                        }
                        catch
                        {
                            // Any parse failure falls back to the fixed value 201, so the size
                            // lookup always receives a model number.
                            model = 201;
                        }

                        // The same model-specific size goes into the display request and into
                        // cameraImageSize, so the requested image and the exposed size match.
                        this.dispConfig.ImageWindowInfo.imageX = SInfo.GetSizeX(model);
                        this.dispConfig.ImageWindowInfo.imageY = SInfo.GetSizeY(model);
                        // cameraImageSize is a Size field rather than a property, so setting Width
                        // and Height changes the stored value in place.
                        this.cameraImageSize.Width = SInfo.GetSizeX(model);
                        this.cameraImageSize.Height = SInfo.GetSizeY(model);

                        // Gives the logging file settings the live communicator, replacing the
                        // null it received in the constructor.
                        this.loggingFileItemSetting.Communicater = this.visionComm;

                        // Paired with EndLoggingThread in DisconnectSensor; it is started only
                        // after a successful connection.
                        diskLogger.StartLoggingThread();

                        //--------------------- シーン切り替え通知コールバック受付 -------------------
                        ChangeSceneDelegate changeScene = new ChangeSceneDelegate(this.ChangeSceneAskFunc);
                        // The scene, run-mode, unit and optional-data notice callbacks are
                        // registered on the new VisionComm, so the Ask events fire only while a
                        // connection exists.
                        this.visionComm.SetChangeNoticeScene(changeScene);

                        //--------------------- 動作モード切り替え通知コールバック受付 -------------------
                        ChangeRunModeDelegate changeRunMode = new ChangeRunModeDelegate(this.ChangeRunModeAskFunc);
                        this.visionComm.SetChangeNoticeRunMode(changeRunMode);

                        //--------------------- 単位切り替え通知コールバック受付 -------------------
                        ChangeUnitDelegate changeUnit = new ChangeUnitDelegate(this.ChangeUnitAskFunc);
                        this.visionComm.SetChangeNoticeUnit(changeUnit);

                        //--------------------- 光電判定閾値通知、シーク設定要求、条件設定要求、計測結果通知 -------------------
                        DelegateOptionalDataRecievedOnAsk optionDataRecieved = new DelegateOptionalDataRecievedOnAsk(this.GotOptionalData);
                        this.visionComm.SetRecievedNoticeOptionalData(optionDataRecieved);
                    }

                    // Raised for both success and non-zero results; if an exception escapes
                    // anywhere earlier in the try, this point is skipped and only the -1 return
                    // reports the failure.
                    if (this.ConnectSensorCompleted != null)
                    {
                        SensorOperationCompletedEventArgs args =
                            new SensorOperationCompletedEventArgs(result, occurException, false, null);
                        this.ConnectSensorCompleted(this, args);
                    }

                }
                catch (System.IO.FileLoadException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                //ソケットエラー以外は通信エラーとして扱う。
                    result = -1;
                }
                finally
                {
                    // Clears the guard whether the connect succeeded, failed or rethrew, so a
                    // later attempt is possible.
                    _connectingFlg = false;
                }
            }
            return result;
        }
        /// <summary>
        /// ビジョンセンサの接続を非同期で開始する
        /// </summary>
        /// <see cref="SensorModel.ConnectSensor"/>
        public void ConnectSensorAsync(SensorInfo sensor, byte[] myIp)
        {
            ConnectSensorHandler handler = this.ConnectSensor;
            handler.BeginInvoke(sensor, myIp, null, null);
        }

        /// <summary>
        /// 接続したビジョンセンサをリセットし、切断する
        /// </summary>
        public int DisconnectSensor()
        {
            Exception occurException = null;
            int result = -1;
            // Disconnects on the sensor side, stops the logging thread, disposes the communicator
            // and raises SensorDisconnected, in that order, and only while a connection exists.
            if (this.IsConnected)
            {
                result = this.VisionComm.DisConnectSensor();

                this.DiskLogger.EndLoggingThread();

                this.visionComm.Dispose();

                if ( this.SensorDisconnected != null )
                {
                    this.SensorDisconnected( this );
                }
            }
            // DisconnectSensorCompleted is raised even when nothing was connected; the result is
            // then -1 and the exception slot is null.
            if (this.DisconnectSensorCompleted != null)
            {
                SensorOperationCompletedEventArgs args =
                    new SensorOperationCompletedEventArgs(result, occurException, false, null);
                this.DisconnectSensorCompleted(this, args);
            }
            return result;
        }
        /// <summary>
        /// ビジョンセンサ切断を非同期で開始する
        /// </summary>
        /// <see cref="SensorModel.DisconnectSensor"/>
        public void DisconnectSensorAsync()
        {
            DisconnectSensorHandler handler = this.DisconnectSensor;
            // Used by DisConnectFunc for sensor-initiated disconnects and by callers that need not
            // wait; the result reaches them only through DisconnectSensorCompleted.
            handler.BeginInvoke(null, null);
        }

        /// <summary>
        /// ビジョンセンサに対し画面表示データの送付要求を開始する
        /// </summary>
        public int BeginTransDispData()
        {
            Exception occurException = null;
            int result = -1;
            if (this.IsConnected)
            {
                // The display configuration is copied into a byte array in its marshalled native
                // layout: the buffer is sized by Marshal.SizeOf, pinned so StructureToPtr can
                // write through its address, and then passed to VisionComm as raw bytes.
                int dispConfigSize = Marshal.SizeOf(this.dispConfig);
                byte[] data = new byte[dispConfigSize];
                GCHandle pinnedPacket = GCHandle.Alloc(data, GCHandleType.Pinned);
                // false means no old contents at the target are freed first, which fits a freshly
                // allocated buffer.
                Marshal.StructureToPtr(this.dispConfig, pinnedPacket.AddrOfPinnedObject(), false);

                // GetDispData is registered as the receive callback, so every frame the sensor
                // sends after this is parsed there and raised as DispDataReceived.
                result = this.visionComm.BeginTransDispData(data,
                            new DispDataDelegate(this.GetDispData));

                pinnedPacket.Free();
            }
            else
            {
                // When not connected nothing is sent; the InvalidOperationException is passed in
                // the event args rather than thrown, and the result stays -1.
                occurException = new InvalidOperationException();
            }
            if (this.BeginTransDispDataCompleted != null)
            {
                SensorOperationCompletedEventArgs args =
                    new SensorOperationCompletedEventArgs(result, occurException, false, null);
                this.BeginTransDispDataCompleted(this, args);
            }
            return result;
        }
        /// <summary>
        /// 画面表示データ送付要求を非同期で開始する
        /// </summary>
        /// <see cref="SensorModel.BeginTransDispData"/>
        public void BeginTransDispDataAsync()
        {
            BeginTransDispDataHandler handler = this.BeginTransDispData;
            handler.BeginInvoke(null, null);
        }

        /// <summary>
        /// ビジョンセンサに対し画面表示データの送付要求を停止する
        /// </summary>
        public int EndTransDispData()
        {
            Exception occurException = null;
            int result = -1;
            if (this.IsConnected)
            {
                // Same pattern as BeginTransDispData: the stop request goes out only while
                // connected, and both outcomes are reported through the completion event.
                result = this.visionComm.EndTransDispData();
            }
            else
            {
                occurException = new InvalidOperationException();
            }
            if (this.EndTransDispDataCompleted != null)
            {
                SensorOperationCompletedEventArgs args =
                    new SensorOperationCompletedEventArgs(result, occurException, false, null);
                this.EndTransDispDataCompleted(this, args);
            }
            return result;
        }
        /// <summary>
        /// Returns 0 without touching the sensor. SetUnitNo and the Set...DispSetting methods start
        /// it with BeginInvoke only so their callbacks run on a pool thread, where they stop the
        /// stream themselves inside lockSetDispConfig.
        /// </summary>
        public int EndTransDispDataLock()
        {
            return 0;
        }

        /// <summary>
        /// 画面表示データ送付要求を非同期で開始する
        /// </summary>
        /// <see cref="SensorModel.EndTransDispData"/>
        public void EndTransDispDataAsync()
        {
            EndTransDispDataHandler handler = this.EndTransDispData;
            handler.BeginInvoke(null, null);
        }

        /// <summary>
        /// シーンデータを取得する
        /// </summary>
        public int GetSceneData()
        {
            int resultCode = -1;
            // Unlike the Begin/End methods, this one throws when there is no connection instead of
            // reporting through an event.
            if (!this.IsConnected)
            {
                throw new InvalidOperationException();
            }
            byte[] sceneData;
            // The buffer layout is: a uint size, SCENE_BASE, processNum records (each a uint size,
            // PROC_BASE, a payload and 4 characters), then an int checksum and 4 characters.
            this.visionComm.GetSceneData(out sceneData);

            SCENE_DATA sceneDataStruct = new SCENE_DATA();
            using (BinaryReader reader = new BinaryReader(new MemoryStream(sceneData)))
            {
                sceneDataStruct.memSize = reader.ReadUInt32();
                sceneDataStruct.SceneBase = MarshalUtils.StructFromBinaryReader<SCENE_BASE>(reader);
                // The smallest valid record is PROC_BASE plus 8 bytes (4 for its size field and 4
                // for its terminator). With a 24-byte PROC_BASE that is 32, so 100 remaining bytes
                // allow processNum 3 (96) and reject 4 (128).
                long procMinSize = 8 + Marshal.SizeOf(typeof(PROC_BASE));
                long sceneRemaining = reader.BaseStream.Length - reader.BaseStream.Position;
                // The check runs before the array is allocated, so a count that cannot fit in the
                // buffer throws InvalidDataException instead of allocating a huge array.
                if ((long)sceneDataStruct.SceneBase.processNum < 0 ||
                    (long)sceneDataStruct.SceneBase.processNum * procMinSize > sceneRemaining)
                {
                    throw new InvalidDataException();
                }
                sceneDataStruct.ProcData = new PROC_DATA[sceneDataStruct.SceneBase.processNum];
                for (int i = 0; i < sceneDataStruct.ProcData.Length; i++)
                {
                    PROC_DATA data = new PROC_DATA();
                    data.memSize = reader.ReadUInt32();
                    data.ProcBase = MarshalUtils.StructFromBinaryReader<PROC_BASE>(reader);
                    // A record's memSize counts the whole record, including its own size field and
                    // terminator. Example with a 24-byte PROC_BASE: memSize 100 gives 100 - 24 - 8
                    // = 68 payload bytes, and a memSize below 32 gives a negative size, which
                    // ReadSizedBytes rejects.
                    data.data = ReadSizedBytes(reader, (long)data.memSize - Marshal.SizeOf(typeof(PROC_BASE)) - 8);
                    // ReadChars reads four characters with the reader's default UTF-8 encoding,
                    // which for single-byte text consumes 4 bytes.
                    data.termText = reader.ReadChars(4);
                    sceneDataStruct.ProcData[i] = data;
                }
                sceneDataStruct.sumCheck = reader.ReadInt32();
                sceneDataStruct.termText = reader.ReadChars(4);
            }

            if (this.GetSceneDataCompleted != null)
            {
                this.GetSceneDataCompleted(this, sceneDataStruct);
            }
            // resultCode is never changed, so this returns -1 even after a full parse; the parsed
            // scene reaches callers only through GetSceneDataCompleted.
            return resultCode;
        }
        /// <summary>
        /// シーンデータ取得を非同期で開始する
        /// </summary>
        /// <see cref="SensorModel.GetSceneData"/>
        public void GetSceneDataAsync() 
        {
            GetSceneDataHandler handler = this.GetSceneData;
            handler.BeginInvoke(null, null);
        }

        /// <summary>
        /// ビジョンセンサに対し動作モードを設定要求を開始
        /// </summary>
        /// <param name="mode">動作モード<see cref="RunMode"/></param>
        public void SetRunModeAsync(RunMode mode)
        {
            //動作モード取得を非同期にすると、うまくいかない(レスポンスが返ってこない
            SetRunModeHandler handler = this.SetRunMode;
            // The result code from SetRunMode is dropped; callers that need it must call
            // SetRunMode directly.
            handler.BeginInvoke(mode, null, null);
        }
        /// <summary>
        /// ビジョンセンサに対し動作モードを設定要求
        /// </summary>
        /// <param name="runMode">動作モード<see cref="RunMode"/></param>
        /// <returns>0: OK、0xXXXXXXXX: ERROR</returns>
        public int SetRunMode(RunMode runMode)
        {
            // There is no IsConnected check here, so this needs a VisionComm created by
            // ConnectSensor; before the first connection visionComm is null.
            return this.visionComm.SetRunMode(runMode);
        }

        /// <summary>
        /// ビジョンセンサに対し画面表示のモードを設定
        /// </summary>
        /// <param name="dispMode">表示モード<see cref="DispModes"/></param>
        public void SetDispImageMode(DispModes dispMode)
        {
            // Passes the mode through unchanged; SetImageWindowDispSetting also calls this before
            // queuing its own reconfiguration.
            this.visionComm.SetDispImageMode(dispMode);
        }

        /// <summary>
        /// ビジョンセンサに対し画面表示のモードを取得
        /// </summary>
        /// <param name="dispMode">表示モード<see cref="DispModes"/></param>
        public void GetDispImageMode(out DispModes dispMode)
        {
            // Runs synchronously on the caller's thread and returns the mode through the out
            // parameter.
            this.visionComm.GetDispImageMode(out dispMode);
        }

        /// <summary>
        /// ビジョンセンサに対し計測要求を開始する
        /// </summary>
        public void MeasureAsync()
        {
            MeasureHandler handler = this.Measure;
            // Starts Measure() on a pool thread; nothing reports when the request has finished.
            handler.BeginInvoke(null, null);
        }
        /// <summary>
        /// ビジョンセンサに対し計測要求をする
        /// </summary>
        public void Measure()
        {
            // A single measurement request with no result code; the results arrive through the
            // display or logging callbacks once those streams are running.
            this.visionComm.Measure();
        }

        /// <summary>
        /// ビジョンセンサに対し計測データクリア要求を開始する
        /// </summary>
        public void MeasureClearAsync()
        {
            //SendMessageをTimer処理に変えたため、結果取得へが失敗となるので、
            //計測データクリア操作を非同期させるように変更
            MeasureClearHandler handler = this.MeasureClear;
            // Fire-and-forget on a pool thread, so the caller is not blocked while the clear
            // request runs.
            handler.BeginInvoke(null, null);
        }
        /// <summary>
        /// ビジョンセンサに対し計測データクリア要求を実行する
        /// </summary>
        public void MeasureClear()
        {
            // Asks the sensor to clear its stored measurement results; no result code comes back
            // from this call.
            this.visionComm.ClearMeasureResult();
        }

        /// <summary>
        /// ビジョンセンサに対しロギング用画像取得を開始するネットワーク要求をする
        /// </summary>
        public int GetLoggingImageStatus()
        {
            // Returns only the count written by VisionComm; that call's own return value is not
            // checked, so a failed call yields whatever it left in count, starting from 0.
            int count = 0;
            this.visionComm.GetLoggingImageStatus(out count);
            return count;
        }

        /// <summary>
        /// ビジョンセンサに対しロギング用計測結果取得を開始するネットワーク要求をする
        /// </summary>
        public int GetLoggingMeasureStatus(out int status)
        {
            // Returns the call's result code and passes the status through the out parameter.
            return this.visionComm.GetLoggingMeasureStatus(out status);
        }

        /// <summary>
        /// ビジョンセンサに対しシーン切り替えを非同期で開始する
        /// </summary>
        /// <param name="sceneNo">切り替えるシーン</param>
        public void ChangeSceneAsync(int sceneNo)
        {
            // The display stream is stopped on a pool thread first. When that finishes, the
            // callback switches the scene, rereads the scene data (raising GetSceneDataCompleted),
            // restarts streaming with the current dispConfig and requests an image refresh, so the
            // stream is off during the switch and the scene data is current before it resumes.
            AsyncCallback callback = new AsyncCallback(
                (r) =>
                {
                    this.ChangeScene(sceneNo);
                    // GetSceneData throws when the connection is gone, which ends the callback
                    // before the stream is restarted.
                    this.GetSceneData();
                    this.BeginTransDispData();
                    this.UpdateImageData();
                }
            );

            EndTransDispDataHandler handler = this.EndTransDispData;
            handler.BeginInvoke(callback, null);
        }
        /// <summary>
        /// ビジョンセンサに対しシーン切り替えの要求
        /// </summary>
        /// <see cref="SensorModel.ChangeSceneAsync"/>
        public void ChangeScene(int sceneNo)
        {
            // A plain synchronous request; ChangeSceneAsync wraps it with the stream stop and
            // restart.
            this.visionComm.ChangeScene(sceneNo);

        }

        /// <summary>
        /// ビジョンセンサに対し現在のシーン情報を取得を開始する
        /// </summary>
        public void GetCurrentSceneNoAsync(out int sceneNo)
        {
            // Runs synchronously on the caller's thread despite its name; the scene number comes
            // back through the out parameter.
            this.visionComm.GetCurrentSceneNo(out sceneNo);
        }

        /// <summary>
        /// ビジョンセンサに対し動作モードを取得を開始する
        /// </summary>
        public void GetRunModeAsync(out RunMode runMode)
        {
            // Also synchronous: the caller's thread waits for the reply and receives the mode
            // through the out parameter.
            this.visionComm.GetRunMode(out runMode);
        }

        /// <summary>
        /// ビジョンセンサに対し連続検測を非同期で開始する
        /// </summary>
        public void BeginMeasureContinueAsync()
        {
            BeginMeasureContinueHandler handler = this.BeginMeasureContinue;
            handler.BeginInvoke(null, null);
        }
        /// <summary>
        /// ビジョンセンサに対し連続検測を開始する
        /// </summary>
        public void BeginMeasureContinue()
        {
            // The measure mode is set to Continuous before continuous measuring is started;
            // EndMeasureContinue reverses both steps.
            this.visionComm.SetMeasureMode(MeasureMode.Continuous);
            this.visionComm.BeginMeasureContinue();
        }
        /// <summary>
        /// ビジョンセンサに対し連続検測を非同期で停止する
        /// </summary>
        public void EndMeasureContinueAsync()
        {
            EndMeasureContinueHandler handler = this.EndMeasureContinue;
            handler.BeginInvoke(null, null);
        }
        /// <summary>
        /// ビジョンセンサに対し連続検測を停止する
        /// </summary>
        public void EndMeasureContinue()
        {
            // Freeze is set before the continuous run is ended, the mirror image of the start
            // sequence.
            this.visionComm.SetMeasureMode(MeasureMode.Freeze);
            this.visionComm.EndMeasureContinue();
        }

        /// <summary>
        /// ビジョンセンサに対し画面表示を更新を行う
        /// </summary>
        public void UpdateImageData()
        {
            // Asks the sensor to send the display data again; the reconfiguration callbacks call
            // this after restarting the stream.
            this.visionComm.UpdateImageData();
        }

        /// <summary>
        /// ビジョンセンサに対し表示データ設定要求を行う。
        /// </summary>
        public void SetUnitNo(uint unit, uint itemFlag, bool imageFollowFlow, bool textFollowFlow)
        {
            // The callback runs on a pool thread after the no-op EndTransDispDataLock. Under
            // lockSetDispConfig it stops the stream, updates the windows that follow the flow,
            // maps itemFlag 3 to 5 and restarts the stream; the image refresh happens after the
            // lock is released.
            AsyncCallback callback = new AsyncCallback(
                (r) =>
                {
                    // The lock object is static, so reconfigurations from every SensorModel
                    // instance run one at a time, and the stop/edit/restart sequence of one call
                    // is never interleaved with another's.
                    lock (lockSetDispConfig)
                    {
                        this.EndTransDispData();
                        // Example: unit 2 and itemFlag 3 with only the image following the flow
                        // give the image window unitNo 2 and itemFlag 5; the text window keeps its
                        // values unless its own flag was already 3.
                        if (imageFollowFlow == true)
                        {
                            this.dispConfig.ImageWindowInfo.unitNo = unit;
                            this.dispConfig.ImageWindowInfo.itemFlag = itemFlag;
                        }
                        // The 3-to-5 mapping is checked even when the window did not take the new
                        // values, so a flag left at 3 is corrected as well.
                        if ( this.dispConfig.ImageWindowInfo.itemFlag == 3 )
                        {
                            this.dispConfig.ImageWindowInfo.itemFlag = 5;
                        }
                        if (textFollowFlow == true)
                        {
                            this.dispConfig.TextWindowInfo.unitNo = unit;
                            this.dispConfig.TextWindowInfo.itemFlag = itemFlag;
                        }
                        if (this.dispConfig.TextWindowInfo.itemFlag == 3)
                        {
                            this.dispConfig.TextWindowInfo.itemFlag = 5;
                        }
                        this.BeginTransDispData();
                    }

                    // Runs outside the lock, after BeginTransDispData has sent the new
                    // configuration.
                    this.UpdateImageData();
                });            
            EndTransDispDataHandler handler = this.EndTransDispDataLock;
            handler.BeginInvoke(callback, null);
        }

        /// <summary>
        /// ビジョンセンサに対し表示データ設定要求を行う。
        /// </summary>
        /// <param name="ImageWindowInfo">カメラ画像ウィンドウに適用する表示シーン情報</param>
        /// <param name="UpdateImage">カメラ画像更新フラグ</param>
        public void SetImageWindowDispSetting(IMAGE_WINDOW_INFO ImageWindowInfo, DispModes UpdateImage)
        {
            // Same stop/edit/restart sequence as SetUnitNo, but every listed image-window field is
            // copied from the argument; windowNo and ctrlNo keep their current values.
            AsyncCallback callback = new AsyncCallback(
                (r) =>
                {
                    lock (lockSetDispConfig)
                    {
                        this.EndTransDispData();
                        this.dispConfig.ImageWindowInfo.unitNo = ImageWindowInfo.unitNo;
                        // The incoming item flag is one lower than the stored one: 0 becomes 1, 1
                        // becomes 2, and 2 becomes 3, which is then stored as 5.
                        this.dispConfig.ImageWindowInfo.itemFlag = ImageWindowInfo.itemFlag + 1;
                        if (this.dispConfig.ImageWindowInfo.itemFlag == 3)
                        {
                            this.dispConfig.ImageWindowInfo.itemFlag = 5;
                        }
                        this.dispConfig.ImageWindowInfo.originX = ImageWindowInfo.originX;
                        this.dispConfig.ImageWindowInfo.originY = ImageWindowInfo.originY;
                        this.dispConfig.ImageWindowInfo.subNo = ImageWindowInfo.subNo;
                        // fitFlag is derived from ratio, not taken from the argument: ratio -1
                        // gives 1, and any other ratio (for example 2) gives 0.
                        if (ImageWindowInfo.ratio == -1)
                        {
                            this.dispConfig.ImageWindowInfo.fitFlag = 1;
                        }
                        else
                        {
                            this.dispConfig.ImageWindowInfo.fitFlag = 0;
                        }
                        this.dispConfig.ImageWindowInfo.ratio = ImageWindowInfo.ratio;
                        this.dispConfig.ImageWindowInfo.flagDispPosition = ImageWindowInfo.flagDispPosition;
                        this.dispConfig.ImageWindowInfo.skip = ImageWindowInfo.skip;
                        this.dispConfig.ImageWindowInfo.imageX = ImageWindowInfo.imageX;
                        this.dispConfig.ImageWindowInfo.imageY = ImageWindowInfo.imageY;
                        this.BeginTransDispData();
                    }

                    this.UpdateImageData();
                });
            // The image mode is sent right away on the caller's thread, before the queued
            // reconfiguration runs on the pool thread.
            this.visionComm.SetDispImageMode(UpdateImage);
            EndTransDispDataHandler handler = this.EndTransDispDataLock;
            handler.BeginInvoke(callback, null);
        }

        /// <summary>
        /// カメラ画像をドラッグする際に表示位置変更要求を行う
        /// </summary>
        /// <param name="originX">カメラ画像ウィンドウ左上のX座標値</param>
        /// <param name="originY">カメラ画像ウィンドウ左上のY座標値</param>
        public void ImageWindowDrag( int originX, int originY)
        {
            // 表示位置の補正はしない
            AsyncCallback callback = new AsyncCallback(
                (r) =>
                {
                    // Only the origin changes, with no clamping. This path chains after the real
                    // EndTransDispData and does not take lockSetDispConfig.
                    this.dispConfig.ImageWindowInfo.originX = originX;
                    this.dispConfig.ImageWindowInfo.originY = originY;
                    this.BeginTransDispData();
                    this.UpdateImageData();
                });
            EndTransDispDataHandler handler = this.EndTransDispData;
            // Unlike the Set...DispSetting methods, the stop here is the real EndTransDispData,
            // which also raises EndTransDispDataCompleted.
            handler.BeginInvoke(callback, null);
        }

        /// <summary>
        /// ビジョンセンサに対しテキスト情報の表示データ設定要求を行う。
        /// </summary>
        /// <param name="TextWindowInfo">テキスト ウィンドウに適用する表示シーン情報 </param>
        public void SetTextWindowDispSetting(TEXT_WINDOW_INFO TextWindowInfo)
        {
            // Only unitNo and itemFlag of the text window are copied; the rest of the text window
            // settings keep their current values.
            AsyncCallback callback = new AsyncCallback(
                (r) =>
                {
                    lock (lockSetDispConfig)
                    {
                        this.EndTransDispData();
                        this.dispConfig.TextWindowInfo.unitNo = TextWindowInfo.unitNo;
                        // Same flag offset as the image window: argument values 0, 1 and 2 are
                        // stored as 1, 2 and 5.
                        this.dispConfig.TextWindowInfo.itemFlag = TextWindowInfo.itemFlag + 1;
                        if (this.dispConfig.TextWindowInfo.itemFlag == 3)
                        {
                            this.dispConfig.TextWindowInfo.itemFlag = 5;
                        }
                        this.BeginTransDispData();

                    }

                    this.UpdateImageData();
                });
            EndTransDispDataHandler handler = this.EndTransDispDataLock;
            handler.BeginInvoke(callback, null);
        }

        /// <summary>
        /// ビジョンセンサに対しロギング用画像取得を開始する
        /// </summary>
        public void BeginTransLoggingImageAsync()
        {
            // The result of starting image logging is reported only through
            // BeginTransLoggingImageCompleted.
            BeginTransLoggingImageHandler handler = this.BeginTransLoggingImage;
            handler.BeginInvoke(null, null);
        }
        /// <summary>
        /// ロギング用画像取得を開始する
        /// </summary>
        public int BeginTransLoggingImage()
        {
            Exception occurException = null;
            int result = -1;
            if (this.IsConnected)
            {
                // Two steps: image logging is started on the sensor, and only if that returns 0 is
                // GotLoggingImage registered; the result is the first non-zero code, or the second
                // call's code.
                result = this.visionComm.BeginLoggingImage();
                if (result == 0)
                {
                    result = this.visionComm.BeginGetLoggingImage(
                                new LoggingImageDelegate(this.GotLoggingImage));
                }
            }
            else
            {
                // As with the display stream, the not-connected case puts the exception into the
                // event args and returns -1.
                occurException = new InvalidOperationException();
            }
            if (this.BeginTransLoggingImageCompleted != null)
            {
                SensorOperationCompletedEventArgs args =
                    new SensorOperationCompletedEventArgs(result, occurException, false, null);
                this.BeginTransLoggingImageCompleted(this, args);
            }
            return result;
        }


        /// <summary>
        /// ロギング画像取得通知受信情報をロギング用画像ファイル(IFZ)に出力する
        /// </summary>
        /// <param name="sender">コールバック送付元の<see cref="VisionComm"/>利用元</param>
        /// <param name="logImage">IFZフォーマットのロギング画像</param>
        public void GotLoggingImage(VisionComm sender, byte[] logImage)
        {
            // The static lock makes image batches from every instance write one at a time, which
            // also keeps the file-exists checks in GetLoggingImageFileName from racing.
            lock (lockImageLogging)
            {
                try
                {
                    // The target image folder is resolved again for every batch, so a folder
                    // change takes effect on the next received buffer.
                    LoggingFileItemSetting.SetLoggingImgFilePath();

                    // One received buffer may contain several logged images; each one is written
                    // to its own file.
                    IList<LoggingImage> loggingImages = diskLogger.ConvertToAllLoggingImage(logImage);
                    foreach (LoggingImage logImg in loggingImages)
                    {
                        //画像ファイル名作成
                        string sceneNo = logImg.SceneNo.ToString().PadLeft(3, '0');

                        //取得した時間で画像ファイルを出力する。
                        DateTime dateTime = DateTime.Now;
                        // The timestamp comes from the PC clock when the file is written, not from
                        // the sensor, formatted as "yyyy_MM_dd-HH_mm_ss".
                        string dataTime = string.Format("{0}-{1}",
                             dateTime.ToString("yyyy_MM_dd"), dateTime.ToString("HH_mm_ss"));
                        //画像ファイル名作成
                        string totalJuge = GetJudgeResult(logImg.TotalJudgeResult);

                        // FQモデルは1ユニット=1カメラ
                        int maxCount = 1;
                        // With maxCount 1 the loop runs once, writing index 0 of each image's
                        // entries.
                        for (int i = 0; i < maxCount; i++)
                        {
                            string filePathName = this.GetLoggingImageFileName(i, sceneNo, dataTime, logImg.MeasureId, totalJuge);
                            // FileMode.Create would overwrite an existing file, but the name
                            // resolver moves to a free "(n)" suffix first.
                            using (BinaryWriter writer =
                                        new BinaryWriter(new FileStream(filePathName, FileMode.Create)))
                            {
                                writer.Write(logImg.IfzImages.ElementAt(i));
                            }
                        }
                    }
                }
                catch (DirectoryNotFoundException)//ファイルキャンセルするとき
                {
                    // Missing folders, other I/O errors and any other exception all raise
                    // LoggingErrorOccured with the same code; the first failure also skips the
                    // rest of the batch.
                    if (this.LoggingErrorOccured != null)
                    {
                        this.LoggingErrorOccured( this,
                            LOGGING_SAVE_DISK_ERROR);
                    }
                }
                catch (IOException)//ファイルキャンセルするとき
                {
                    if (this.LoggingErrorOccured != null)
                    {
                        this.LoggingErrorOccured(this,
                            LOGGING_SAVE_DISK_ERROR);
                    }
                }
                catch (Exception)
                {
                    if (this.LoggingErrorOccured != null)
                    {
                        this.LoggingErrorOccured(this,
                            LOGGING_SAVE_DISK_ERROR);
                    }
                }
            }
        }
        /// <summary>
        /// Only 0 counts as a pass: 0 gives "OK", and any other value, such as 1 or -1, gives "NG".
        /// </summary>
        public string GetJudgeResult(int nResult)
        {
            string judge = "NG";
            if (nResult == 0)
            {
                judge = "OK";
            }
            return judge;
        }
       
        /// <summary>
        /// Translates separator setting codes to text. Code 0 gives an empty string and an unknown
        /// code such as 9 falls back to a comma. Callers pass the result to TrimEnd, and TrimEnd
        /// with an empty character array trims whitespace, so code 0 strips trailing whitespace
        /// instead.
        /// </summary>
        private string ConverterDelimitation(int type)
        {
            string strDelimitation = string.Empty;
            switch (type)
            {
                case 1://[,]
                    strDelimitation = ",";
                    break;
                case 2://[\t]
                    strDelimitation = "\t";
                    break;
                case 3://[ ]
                    strDelimitation = " ";
                    break;
                case 4://[:]
                    strDelimitation = ":";
                    break;
                case 5://[;]
                    strDelimitation = ";";
                    break;
                case 6://[CR]
                    strDelimitation = "\r";
                    break;
                case 7://[CR+LF]
                    strDelimitation = "\r\n";
                    break;
                case 0://[none]
                    break;
                default:
                    strDelimitation = ",";
                    break;
            }
            return strDelimitation;
        }

        /// <summary>
        /// Code 0 gives an empty symbol, which makes Replace(".", "") drop the point entirely, so
        /// 1.2345 is written as 12345; an unknown code falls back to ".".
        /// </summary>
        private string ConverterDecimalSymbol(int type)
        {
            string strDecimalSymbol = string.Empty;
            switch (type)
            {
                case 1://[,]
                    strDecimalSymbol = ",";
                    break;
                case 2://[.]
                    strDecimalSymbol = ".";
                    break;
                case 0://[none]
                    break;
                default:
                    strDecimalSymbol = ".";
                    break;
            }
            return strDecimalSymbol;
        }

        /// <summary>
        /// ロギング用画像ファイル名を作成する
        /// </summary>
        /// <param name="sceneNo">シーンNo</param>
        /// <param name="dataTime">yyyy_MM_dd_hh_mm_ss形式（表示フォーマットのような（x）ではない）</param>
        /// <returns>ロギング用画像ファイルのフルパス</returns>
        private string GetLoggingImageFileName(int index, string sceneNo, string dataTime, 
                                                decimal measureId, string totalJuge)
        {
            string filePathName = string.Empty;
            // Format arguments are used out of order, so the index comes before the measurement
            // ID. Example: prefix "Img", scene "007", index 0, ID 15 and "OK" give
            // "Img_Scn007_<date-time>(0)_15_OK.ifz".
            string fileName = string.Format("{0}_Scn{1}_{2}{4}_{3}_{5}.ifz", 
                        this.LoggingFileItemSetting.LoggingImageFileName,
                        sceneNo, 
                        dataTime, 
                        measureId, 
                        string.Format("({0})",index),
                        totalJuge);
            // The name may be changed in place by FileNameValid before it is joined to the folder.
            LogggingFileItem.FileNameValid(ref fileName);
            // With IsUseTotalResult set, files go into an "OK" or "NG" subfolder under the image
            // path; the path is joined with literal backslashes.
            if (this.LoggingFileItemSetting.IsUseTotalResult)
            {
                filePathName = string.Format("{0}\\{1}\\{2}", 
                        this.LoggingFileItemSetting.LoggingImgFileFullPath,
                        totalJuge,
                        fileName);
            }
            else
            {
                filePathName = string.Format("{0}\\{1}",
                         this.LoggingFileItemSetting.LoggingImgFileFullPath,
                         fileName);
            }
            // When the name is taken, the index is raised and the name rebuilt, giving "(1)",
            // "(2)" and so on until a free name is found; each collision adds one level of
            // recursion.
            if (File.Exists(filePathName))
            {
                filePathName = GetLoggingImageFileName(++index, sceneNo, dataTime, measureId, totalJuge);
            }
            return filePathName;
        }

        /// <summary>
        /// ビジョンセンサに対しロギング用データ取得を開始する
        /// </summary>
        public void BeginTransLoggingDataAsync()
        {
            // The result reaches callers only through BeginTransLoggingDataCompleted.
            BeginTransLoggingDataHandler handler = this.BeginTransLoggingData;
            handler.BeginInvoke(null, null);
        }
        /// <summary>
        /// ロギング用計測要求を開始する
        /// </summary>
        public int BeginTransLoggingData()
        {
            Exception occurException = null;
            int result = -1;
            if (this.IsConnected)
            {
                // GotLoggingData is registered, the data file location is prepared and the header
                // template is cleared, whatever code the registration returned.
                result = this.visionComm.BeginGetLoggingData(
                            new LoggingDataDelegate(this.GotLoggingData));
                //ロギングデータファイル保存予定フォルダを作成
                this.loggingFileItemSetting.SetLoggingDataFile(true);
                // Clearing the template means that until CreateTableTemplate runs again,
                // CreateTableHeader yields only the record separator.
                tableHeader = string.Empty;
            }
            else
            {
                occurException = new InvalidOperationException();
            }
            if (this.BeginTransLoggingDataCompleted != null)
            {
                SensorOperationCompletedEventArgs args =
                    new SensorOperationCompletedEventArgs(result, occurException, false, null);
                this.BeginTransLoggingDataCompleted(this, args);
            }
            return result;
        }

        /// <summary>
        /// ロギング用データ取得通知受信情報を取得元情報と共に
        /// <see cref="LoggingDataEventHandler"/>へ送る
        /// </summary>
        /// <param name="sender">コールバック送信元の<see cref="VisionComm"/>インスタンス</param>
        /// <param name="logData">取得したロギング用データ</param>
        public void GotLoggingData(VisionComm sender, byte[] logData)
        {
            // Serializes batches so each header and row pair is queued for the file in order,
            // across every instance, because the lock object is static.
            lock (lockDataLogging)
            {
                try
                {
                    string fieldSp = this.ConverterDelimitation(this.FieldSeparator);
                    string decimalSymbol = this.ConverterDecimalSymbol(this.DecimalSymbol);
                    // Parsed records are queued to DiskLogger before any file decision, so the
                    // queue is filled even when saving to file is off or OperationMode is not 1.
                    IList<LoggingData> loggingDatas = diskLogger.ConvertToAllLoggingData(logData);

                    diskLogger.EnqueueLoggingData(loggingDatas);
                    if (this.LoggingDataReceived != null)
                    {
                        // BeginInvoke works only on a single-target delegate, so each subscriber
                        // is started separately on a pool thread; handlers run in no fixed order
                        // and do not hold up this lock.
                        foreach (LoggingDataEventHandler handler in this.LoggingDataReceived.GetInvocationList())
                        {
                            handler.BeginInvoke(this, loggingDatas, null, null);
                        }
                    }

                    // Rows go to the file only when data saving is enabled and OperationMode is 1
                    // (the default); otherwise the method returns after queuing and notifying.
                    if (!DataloggingFileSave || this.OperationMode != 1)
                    {
                        return;
                    }

                    diskLogger.loggingDataFilePath = LoggingFileItemSetting.LoggingDataFileFullPath
                        + "\\" + this.LoggingFileItemSetting.LoggingDataFileFullName;

                    // The folder is created when missing, so a changed folder setting does not
                    // fail on the first row.
                    if (!Directory.Exists(this.loggingFileItemSetting.LoggingDataFileFullPath))
                    {
                        Directory.CreateDirectory(this.loggingFileItemSetting.LoggingDataFileFullPath);
                    }

                    // A header is written before the rows whenever RegisterLoggingInfo has run or
                    // a file setting has armed the flag. Without a prior RegisterLoggingInfo the
                    // template build throws, and that ends up as LoggingErrorOccured.
                    if (this._isSceneChanged || this.isLoggingDataActivated)
                    {
                        //[テーブルテンプレート作成]
                        CreateTableTemplate(preItemIdent, measItemIdent, outItemIdent);

                        // [ヘッダ情報は書き出す]
                        string tableHeader = this.CreateTableHeader();
                        // This local tableHeader holds the formatted text and hides the field of
                        // the same name, which keeps the brace template built by
                        // CreateTableTemplate.
                        diskLogger.EnqueueLoggingDataFile(tableHeader);

                        //シーン変更フラグをOFFにしなければならない。
                        _isSceneChanged = false;

                        //有効フラグは有効フラグを初期状態に戻さない。ヘッダを1度しか出力しないため、有効フラグ変更タイミングのみ初期化する
                        this.isLoggingDataActivated = false;
                    }

                    //ロギング取得内容はヘッダ情報と整合性を取っているため、表示設定は変更しても取得しない
                    string loggingData = GetLoggingData(loggingDatas).ToString();
                    // One line per parsed record is queued after the header, using the separators
                    // that are current when the batch arrives.
                    diskLogger.EnqueueLoggingDataFile(loggingData);
                }
                catch (Exception)
                {
                    //ロギングエラー通知イベント
                    if (this.LoggingErrorOccured != null)
                    {
                        this.LoggingErrorOccured(this,
                            LOGGING_SAVE_DISK_ERROR);
                    }
                }
            }
        }
        private StringBuilder GetLoggingData(IList<LoggingData> logDatas)
        {
            StringBuilder sbLogData = new StringBuilder();
            string tempLog = string.Empty;
            string fieldSp = ConverterDelimitation(this.FieldSeparator);
            string decimalSymbol = ConverterDecimalSymbol(this.DecimalSymbol);
            string RecodeSP = ConverterDelimitation(this.RecordSeparator);

            foreach (LoggingData logData in logDatas)
            {
                // Date and time come from the PC clock when the line is built, so every record in
                // one batch gets nearly the same timestamp.
                DateTime date = DateTime.Now;
                tempLog = date.ToString("yyyy/MM/dd") + fieldSp;
                tempLog += date.ToString("HH:mm:ss") + fieldSp;
                tempLog += logData.MeasureId.ToString() + fieldSp;
                tempLog += logData.SceneNo.ToString() + fieldSp;
                tempLog += logData.TotalJudgeResult.ToString() + fieldSp;

                //処理単位ごとの計測データ(キー値)を取得
                foreach (ProcessUnitLoggingData procData in logData.ProcessUnitLoggingDataList)
                {
                    // "F4" rounds to four decimals and the point is then swapped: 3.14159 becomes
                    // "3.1416", or "3,1416" with a comma symbol. F4 uses the current culture's
                    // separator, so under a culture that already writes a comma there is no "."
                    // left to replace.
                    string dataValue = procData.Data.ToString("F4").Replace(".", decimalSymbol);
                    tempLog += dataValue + fieldSp;
                }                

                // Removes the separator left after the last value: "a,b," becomes "a,b". TrimEnd
                // removes every trailing character found in the separator, so a CR+LF separator
                // strips any trailing mix of CR and LF.
                tempLog = tempLog.TrimEnd(fieldSp.ToCharArray());
                sbLogData.Append(tempLog);
                // The record separator follows every record, including the last one in the batch.
                sbLogData.Append(RecodeSP);
            }

            return sbLogData;
        }




        /// <summary>
        /// Holds the brace-token template between CreateTableTemplate and CreateTableHeader;
        /// BeginTransLoggingData resets it to empty.
        /// </summary>
        public string tableHeader;
        /// <summary>
        /// Value counts per category, set by RegisterLoggingInfo. GetLoggingDataOffset treats them
        /// as consecutive blocks: preprocess first, then measurement, then output.
        /// </summary>
        private int logDataNumPre;
        private int logDataNumMeas;
        private int logDataNumOut;

        //出力項目情報
        private List<string> preItemIdent;
        private List<string> measItemIdent;
        private List<string> outItemIdent;

        //--------------------------------- CreateTableTemplate -------------------------------
        /** 
　　* @brief ヘッダーテンプレートを作成
　　* @return 無し
　　*/
        public void CreateTableTemplate(List<string> identPre, List<string> identMeas, List<string> identOut)
        {
            string strContent = string.Empty;
            StringBuilder sbContent = new StringBuilder();     //テーブルヘッダーテンプレート

            string decimalSymbol = ConverterDecimalSymbol(this.DecimalSymbol);  //小数点記号文字取得

            // Every column is written as a braced token followed by a {fieldsp} marker;
            // CreateTableHeader later replaces the markers with the real separator and strips the
            // braces.
            sbContent.Append("{Date}{fieldsp}");
            sbContent.Append("{Time}{fieldsp}");
            sbContent.Append("{Measurement ID}{fieldsp}");
            sbContent.Append("{Scene No.}{fieldsp}");
            sbContent.Append("{Judge}{fieldsp}");

            Dictionary<string, int> tokenPreItem = new Dictionary<string, int>();
            string tokenKeywordPre = string.Empty;
            string tokenKeywordMeas = string.Empty;
            // Preprocess columns: for each unit whose UnitOutSwitch is 1, each of the 33 switch
            // positions set to 1 adds "P<unit>.<keyword>", but only when the token lookup returns
            // 0; unit 2 with keyword "X" adds "{P2.X}{fieldsp}".
            List<LoggingOutputInfo> loggingOutputListPre = this.LoggingOutputInfo[0];
            for (int i = 0; i < loggingOutputListPre.Count(); i++)
            {
                if (loggingOutputListPre[i].UnitOutSwitch == 1)
                {
                    for (int selectedid = 0; selectedid < 33; selectedid++)
                    {
                        if (loggingOutputListPre[i].OutSwitch[selectedid] == 1)
                        {
                            int dataType = 0;
                            bool isArray = false;
                            string tokenKeyword = string.Empty;
                            // identPre must have an entry for every unit in LoggingOutputInfo[0],
                            // or indexing it throws ArgumentOutOfRangeException.
                            string itemNameTmpPre = identPre[i];
                            int retPre = ItemDataTokenTable.DataTokenLookUp(itemNameTmpPre, selectedid, ref dataType, ref isArray, ref tokenKeyword);
                            if (retPre == 0)
                            {
                                tokenKeywordPre = "P" + i.ToString() + "." + tokenKeyword;
                                sbContent.Append("{" + tokenKeywordPre + "}{fieldsp}");
                            }
                        }
                    }
                }
            }
            List<LoggingOutputInfo> loggingOutputListMeas = this.LoggingOutputInfo[1];
            for (int i = 0; i < loggingOutputListMeas.Count(); i++)
            {
                if (loggingOutputListMeas[i].UnitOutSwitch == 1)
                {
                    // An OutputNum of 0 is treated as 1, so each enabled item still gets its
                    // column on the first pass.
                    int outPutNum = loggingOutputListMeas[i].OutputNum == 0 ? 1 : loggingOutputListMeas[i].OutputNum;
                    for (int j = 0; j < outPutNum; j++)
                    {
                        for (int selectedid = 0; selectedid < 33; selectedid++)
                        {
                            if (loggingOutputListMeas[i].OutSwitch[selectedid] == 1)
                            {
                                int dataType = 0;
                                bool isArray = false;
                                string tokenKeyword = string.Empty;
                                string itemNameTmpMeas = identMeas[i];
                                ItemDataTokenTable.DataTokenLookUp(itemNameTmpMeas, selectedid, ref dataType, ref isArray, ref tokenKeyword);
                                // Array items get one column per output, with the index appended:
                                // OutputNum 3 gives "I0.kw0", "I0.kw1" and "I0.kw2". Scalar items
                                // are added only when j is 0, so they appear once.
                                if (isArray)
                                {
                                    tokenKeywordMeas = "I" + i.ToString() + "." + tokenKeyword + j.ToString();
                                    sbContent.Append("{" + tokenKeywordMeas + "}{fieldsp}");
                                }
                                else
                                {
                                    if (j == 0)
                                    {
                                        tokenKeywordMeas = "I" + i.ToString() + "." + tokenKeyword;
                                        sbContent.Append("{" + tokenKeywordMeas + "}{fieldsp}");
                                    }
                                }
                            }
                        }
                    }
                }
            }
            List<LoggingOutputInfo> loggingOutputListOut = this.LoggingOutputInfo[2];
            for (int i = 0; i < loggingOutputListOut.Count(); i++)
            {
                if (loggingOutputListOut[i].UnitOutSwitch == 1)
                {
                    int outPutNum = loggingOutputListOut[i].OutputNum == 0 ? 1 : loggingOutputListOut[i].OutputNum;
                    for (int j = 0; j < outPutNum; j++)
                    {
                        // Output units are checked over 66 switch positions instead of 33, with
                        // the same array and scalar rule and the prefix "Z".
                        for (int selectedid = 0; selectedid < 66; selectedid++)
                        {
                            if (loggingOutputListOut[i].OutSwitch[selectedid] == 1)
                            {
                                int dataType = 0;
                                bool isArray = false;
                                string tokenKeyword = string.Empty;
                                string itemNameTmpOut = identOut[i];
                                ItemDataTokenTable.DataTokenLookUp(itemNameTmpOut, selectedid, ref dataType, ref isArray, ref tokenKeyword);
                                if (isArray)
                                {
                                    tokenKeywordMeas = "Z" + i.ToString() + "." + tokenKeyword + j.ToString();
                                    sbContent.Append("{" + tokenKeywordMeas + "}{fieldsp}");
                                }
                                else
                                {
                                    if (j == 0)
                                    {
                                        tokenKeywordMeas = "Z" + i.ToString() + "." + tokenKeyword;
                                        sbContent.Append("{" + tokenKeywordMeas + "}{fieldsp}");
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The template is stored in the field rather than returned; CreateTableHeader reads it
            // from there.
            tableHeader = sbContent.ToString();
        }

        //--------------------------------- CreateTableHeader -------------------------------
        /** 
　　* @brief ヘッダー情報を取得する
　　* @return strHeader : ヘッダー情報
　　*/
        public string CreateTableHeader()
        {
            // If no template has been built or cleared yet, the field is still null and Replace
            // throws a NullReferenceException.
            string strHeader = this.tableHeader;

            //区切り文字取得
            string delimitation = ConverterDelimitation(this.FieldSeparator);

            string recodeSP = ConverterDelimitation(this.RecordSeparator);


            //タグ削除する。
            strHeader = strHeader.Replace("{fieldsp}", delimitation).Replace("{", "").Replace("}", "");
            // Same TrimEnd behaviour as the data rows, so header and rows end the same way for a
            // given separator.
            strHeader = strHeader.TrimEnd(delimitation.ToCharArray());

            // 改行を付ける
            strHeader += recodeSP;

            return strHeader;
        }

        /// <summary>
        /// ログデータを書き込む
        /// </summary>
        /// <param name="fileName">出力ファイル名</param>
        /// <param name="loggingData">ロギングデータ</param>
        public void WriteAllLoggingData(string fileName, byte[] loggingData)
        {

            // An empty parse returns before the StreamWriter is opened, so an existing file with
            // that name is left untouched.
            IList<LoggingData> log = this.DiskLogger.ConvertToAllLoggingData(loggingData);
            if (log.Count == 0)
            {
                return;
            }

            string fieldSp = ConverterDelimitation(this.FieldSeparator);
            string decimalSymbol = ConverterDecimalSymbol(this.DecimalSymbol);
            string RecodeSP = ConverterDelimitation(this.RecordSeparator);

            // Opens with append false, so the file is replaced; Encoding.Default is the system's
            // default code page.
            using (StreamWriter tw = new StreamWriter(fileName, false, Encoding.Default))
            {
                // Rows are numbered from 1 within each call. Unlike the live log lines, these rows
                // have no date or time columns.
                int id = 1;
                foreach (LoggingData items in log)
                {
                    string strData = string.Empty;
                    // The value separator goes before every value except the first. Example:
                    // "1,15,0,0,1.2345,2.0000" followed by the record separator; a record with no
                    // values ends with the separator after the judge field.
                    bool isFirstIndex = true;//最初の項目は区切り文字を出力しない。

                    strData += id.ToString() + fieldSp;
                    strData += items.MeasureId.ToString() + fieldSp;
                    strData += items.SceneNo.ToString() + fieldSp;
                    strData += items.TotalJudgeResult.ToString() + fieldSp;

                    //処理単位ごとのロギングデータの値を取得。
                    foreach (ProcessUnitLoggingData data in items.ProcessUnitLoggingDataList)
                    {

                        if (isFirstIndex)
                        {
                            isFirstIndex = false;
                        }
                        else
                        {
                            strData += fieldSp;
                        }

                        string tempStr = data.Data.ToString("F4").Replace(".", decimalSymbol);
                        strData += tempStr;
                    }


                    strData += RecodeSP;//CR+LF
                    tw.Write(strData);
                    id++;
                }
            }
        }
        
        public void GetLoggingDataOffset(int itemKind, ref int offset, ref int itemDataCount)
        {
            // Maps an item kind to its block in the flat value list. Example with pre 4, meas 6
            // and out 2: MEASUREMENT gives offset 4 and count 6, OUTPUT gives offset 10 and count
            // 2, and PREPROCESS gives 0 and 4.
            switch (itemKind)
            {
                case (int)LoggingItemKind.MEASUREMENT:
                    offset = logDataNumPre;
                    itemDataCount = logDataNumMeas;
                    break;
                case (int)LoggingItemKind.INSPECT:
                    offset = 0;
                    itemDataCount = 0;
                    break;
                case (int)LoggingItemKind.PREPROCESS:
                    offset = 0;
                    itemDataCount = logDataNumPre;
                    break;
                case (int)LoggingItemKind.OUTPUT:
                    offset = logDataNumPre + logDataNumMeas;
                    itemDataCount = logDataNumOut;
                    break;
                // An unknown kind leaves both ref values as the caller passed them.
                default:
                    break;
            }
        }
        public void ClearTrendData()
        {
            this.diskLogger.ClearTrendData();
        }
        public double[][] CreateTrendData(int[] trendGraphItemKind, int[] trendGraphItemNo, int[] trendGraphdataNo, int[] trendGraphMultiDataNo)
        {
            int[] itemDataOffset = new int[3];
            int[] itemCount = new int[3];
            // Exactly three series are resolved, so all four arrays must have at least three
            // elements, or IndexOutOfRangeException is thrown.
            for (int j = 0; j < 3; j++)
            {
                this.GetLoggingDataOffset(trendGraphItemKind[j], ref itemDataOffset[j], ref itemCount[j]);
            }
            // The offsets and counts are worked out here from the RegisterLoggingInfo counts and
            // passed to DiskLogger, which builds the series.
            return this.diskLogger.CreateTrendData(trendGraphItemKind, trendGraphItemNo, trendGraphdataNo, trendGraphMultiDataNo, itemDataOffset, itemCount);
        }
        public void ClearHistoData()
        {
            this.diskLogger.ClearHistoData();
        }
        public double[] CreateHistoData(int histoGramItemKind, int histoGramItemNo, int histoGramdataNo, int histoGramMultiDataNo)
        {
            int itemDataOffset = 0;
            int itemCount = 0;
            // The single-series form of the same offset lookup, used for a histogram instead of a
            // trend.
            this.GetLoggingDataOffset(histoGramItemKind, ref itemDataOffset, ref itemCount);
            return this.diskLogger.CreateHistoData(histoGramItemKind, histoGramItemNo, histoGramdataNo, histoGramMultiDataNo, itemDataOffset, itemCount);
        }

        public void RemoveMeasureItem(int itemNo)
        {
            // The display stream is stopped first and the item is removed in the callback; this
            // method does not restart the stream.
            AsyncCallback callback = new AsyncCallback(
                (r) =>
                {
                    this.visionComm.RemoveMeasureItem(itemNo);
                });
            EndTransDispDataHandler handler = this.EndTransDispData;
            handler.BeginInvoke(callback, null);
        }
        public void AddMeasureItem(string itemName)
        {
            // Same sequence as RemoveMeasureItem: stop the stream, then add the item on the pool
            // thread, with no restart here.
            AsyncCallback callback = new AsyncCallback(
                (r) =>
                {
                    this.visionComm.AddMeasureItem(itemName);
                });
            EndTransDispDataHandler handler = this.EndTransDispData;
            handler.BeginInvoke(callback, null);
        }
        public int GetLoggingImageCount()
        {
            int count = 0;
            // As with GetLoggingImageStatus, only the out count is returned and the call's own
            // result is not checked.
            this.visionComm.GetLoggingImageCount(out count);
            return count;
        }

        public int BeginLoggingImage()
        {
            // These Begin/End logging helpers return -1 when not connected and otherwise pass the
            // sensor's result code through.
            if (this.IsConnected)
            {
                return this.visionComm.BeginLoggingImage();
            }
            return -1;
        }
        public int BeginLoggingMeasure()
        {
            if (this.IsConnected)
            {
                return this.visionComm.BeginLoggingMeasure();
            }
            return -1;
        }

        public int EndLoggingImage()
        {
            if (this.IsConnected)
            {
                return this.visionComm.EndLoggingImage();
            }
            return -1;
        }
        public int EndLoggingMeasure()
        {
            if (this.IsConnected)
            {
                return this.visionComm.EndLoggingMeasure();
            }
            return -1;
        }
        public int EndLoggingMaster()
        {
            if (this.IsConnected)
            {
                return this.visionComm.EndLoggingMaster();
            }
            return -1;
        }
        public void MeasureAsync(int loggingNo)
        {
            // The result of Measure(int) is discarded; call Measure(int) directly to get it.
            MeasureHandler2 handler = this.Measure;
            handler.BeginInvoke(loggingNo, null, null);
        }

        public int Measure(int loggingNo)
        {
            return this.visionComm.Measure(loggingNo);
        }

        public void MeasureAsync(byte[] imageData)
        {
            // The image buffer goes to the pool thread by reference, so the caller should leave it
            // unchanged until the request has run.
            MeasureHandler3 handler = this.Measure;
            handler.BeginInvoke(imageData, null, null);
        }

        public int Measure(byte[] imageData)
        {
            return this.visionComm.Measure(imageData);
        }

        public int ClearLoggingImage()
        {
            // No IsConnected check here, so this needs a VisionComm created by ConnectSensor.
            return this.visionComm.ClearLoggingImage();
        }

        /// <summary>
        /// ビジョンセンサからロギング出力設定を取得し、ロギング情報として登録する。
        /// </summary>
        /// <param name="identPre">前処理の処理項目識別名リスト</param>
        /// <param name="identMeas">計測設定の処理項目識別名リスト</param>
        /// <param name="identOut">出力の処理項目識別名リスト</param>
        public void RegisterLoggingInfo(List<string> identPre, List<string> identMeas, List<string> identOut)
        {
            //今までのロギング情報を削除する
            int unitNo = -1;
            // The same unitNo -1 and listNo 0 are passed to all six requests below.
            byte[] getNumResponseData;
            int listNo = 0;

            //ロギング情報のクリア
            LoggingOutputInfo.Clear();

            //-----------------
            //前処理情報の取得
            //-----------------

            //処理単位一覧要求(前処理)
            byte[] listResponseData;
            List<LoggingOutputInfo> infoListForPre = new List<LoggingOutputInfo>();
            int listOffset = 0;
            logDataNumPre = 0;
            // The list request is made only after the count request succeeds; a failure in either
            // leaves this category's list empty and its count at 0.
            int result = this.visionComm.GetPreLogDataNum(unitNo, out getNumResponseData);
            if (result == 0)
            {
                result = this.visionComm.GetListPreLogSW(unitNo, listNo, out listResponseData);
                if (result == 0)
                {
                    //check Size
                    int size = getNumResponseData[0x08];
                    // Byte 0x08 of both responses holds the item count; if they differ, nothing is
                    // parsed for this category. One byte means at most 255 items.
                    if (size == listResponseData[0x08])
                    {
                        //argsList
                        for (int i = 0; i < size; i++)
                        {
                            // identPre needs at least size entries, or indexing it throws
                            // ArgumentOutOfRangeException out of this method.
                            string itemNameTmp = (string)identPre[i];
                            //parse list
                            int dataType = 0;
                            bool isArray = false;
                            string tokenKeyword = string.Empty;
                            LoggingOutputInfo info = new LoggingOutputInfo();
                            // The output count for item i is the byte at 0x14 plus 8 per item:
                            // 0x14 for item 0 and 0x1C for item 1.
                            info.OutputNum = getNumResponseData[0x14 + (8 * i)];
                            // Each item's block starts at 0x10 + 16*i + listOffset. For i 0 with
                            // listOffset 0, the loop count is at 0x18, the unit switch at 0x20,
                            // OutSwitch[0] at 0x24 and OutSwitch[1] at 0x28.
                            for (int j = 0; j < listResponseData[0x10 + (16 * i) + 8 + listOffset]; j++)
                            {
                                if (j == 0)
                                {
                                    info.UnitOutSwitch = (int)listResponseData[0x10 + (16 * (i + 1)) + listOffset];
                                }
                                else
                                {
                                    info.OutSwitch[j - 1] = listResponseData[0x10 + (16 * (i + 1)) + listOffset + (4 * j)];
                                    // Each enabled switch adds to the preprocess count: OutputNum
                                    // for an array item, 1 for a scalar. With OutputNum 3, one
                                    // array switch and one scalar switch give 4.
                                    if (info.OutSwitch[j - 1] == 1)
                                    {
                                        ItemDataTokenTable.DataTokenLookUp(identPre[i], j - 1, ref dataType, ref isArray, ref tokenKeyword);
                                        if (isArray)
                                        {
                                            this.logDataNumPre += info.OutputNum;
                                        }
                                        else
                                        {
                                            this.logDataNumPre++;
                                        }
                                    }
                                }
                            }
                            infoListForPre.Add(info);
                            // The offset grows by the byte at 4 past the item's base, so later
                            // items move by the variable size of the earlier blocks.
                            listOffset += listResponseData[0x10 + (16 * i) + listOffset + 4];
                        }
                    }
                }
            }
            //前処理情報をセットする
            this.LoggingOutputInfo.Add(infoListForPre);

            //---------------------
            //計測設定情報の取得
            //---------------------

            //処理単位一覧要求(計測設定)
            List<LoggingOutputInfo> infoListForMeas = new List<LoggingOutputInfo>();
            listOffset = 0;
            logDataNumMeas = 0;
            // The measurement section repeats the preprocess parse with the measurement requests,
            // identifiers and counter.
            result = this.visionComm.GetMeasLogDataNum(unitNo, out getNumResponseData);
            if (result == 0)
            {
                result = this.visionComm.GetListMeasLogSW(unitNo, listNo, out listResponseData);
                if (result == 0)
                {
                    //check Size
                    int size = getNumResponseData[0x08];
                    if (size == listResponseData[0x08])
                    {
                        //argsList
                        for (int i = 0; i < size; i++)
                        {
                            string itemNameTmp = identMeas[i];
                            //parse list
                            int dataType = 0;
                            bool isArray = false;
                            string tokenKeyword = string.Empty;
                            LoggingOutputInfo info = new LoggingOutputInfo();
                            info.OutputNum = getNumResponseData[0x14 + (8 * i)];
                            for (int j = 0; j < listResponseData[0x10 + (16 * i) + 8 + listOffset]; j++)
                            {
                                if (j == 0)
                                {
                                    info.UnitOutSwitch = (int)listResponseData[0x10 + (16 * (i + 1)) + listOffset];
                                }
                                else
                                {
                                    info.OutSwitch[j - 1] = listResponseData[0x10 + (16 * (i + 1)) + listOffset + (4 * j)];
                                    if (info.OutSwitch[j - 1] == 1)
                                    {
                                        ItemDataTokenTable.DataTokenLookUp(identMeas[i], j - 1, ref dataType, ref isArray, ref tokenKeyword);

                                        if (isArray)
                                        {
                                            this.logDataNumMeas += info.OutputNum;
                                        }
                                        else
                                        {
                                            this.logDataNumMeas++;
                                        }
                                    }
                                }
                            }
                            infoListForMeas.Add(info);
                            listOffset += listResponseData[0x10 + (16 * i) + listOffset + 4];
                        }
                    }
                }
            }
            //計測設定情報をセットする
            this.LoggingOutputInfo.Add(infoListForMeas);

            //---------------------
            //出力情報の取得
            //---------------------

            //処理単位一覧要求(出力)
            List<LoggingOutputInfo> infoListForOut = new List<LoggingOutputInfo>();
            listOffset = 0;
            logDataNumOut = 0;
            // The output section uses the same byte layout; its counter becomes the third block
            // used by GetLoggingDataOffset.
            result = this.visionComm.GetOutLogDataNum(unitNo, out getNumResponseData);
            if (result == 0)
            {
                result = this.visionComm.GetListOutLogSW(unitNo, listNo, out listResponseData);
                if (result == 0)
                {
                    //check Size
                    int size = getNumResponseData[0x08];
                    if (size == listResponseData[0x08])
                    {
                        //argsList
                        for (int i = 0; i < size; i++)
                        {
                            string itemNameTmp = identOut[i];
                            //parse list
                            int dataType = 0;
                            bool isArray = false;
                            string tokenKeyword = string.Empty;
                            LoggingOutputInfo info = new LoggingOutputInfo();
                            info.OutputNum = getNumResponseData[0x14 + (8 * i)];
                            for (int j = 0; j < listResponseData[0x10 + (16 * i) + 8 + listOffset]; j++)
                            {
                                if (j == 0)
                                {
                                    info.UnitOutSwitch = (int)listResponseData[0x10 + (16 * (i + 1)) + listOffset];
                                }
                                else
                                {
                                    info.OutSwitch[j - 1] = listResponseData[0x10 + (16 * (i + 1)) + listOffset + (4 * j)];
                                    if (info.OutSwitch[j - 1] == 1)
                                    {
                                        ItemDataTokenTable.DataTokenLookUp(identOut[i], j - 1, ref dataType, ref isArray, ref tokenKeyword);

                                        if (isArray)
                                        {
                                            this.logDataNumOut += info.OutputNum;
                                        }
                                        else
                                        {
                                            this.logDataNumOut++;
                                        }
                                    }
                                }
                            }
                            infoListForOut.Add(info);
                            listOffset += listResponseData[0x10 + (16 * i) + listOffset + 4];
                        }
                    }
                }
            }
            //出力情報をセットする
            this.LoggingOutputInfo.Add(infoListForOut);
            //次回ロギングデータ受信時にヘッダを出力し直す
            this._isSceneChanged = true;

            // Stored for GotLoggingData, which passes them to CreateTableTemplate when it rebuilds
            // the header.
            this.preItemIdent = identPre;
            this.measItemIdent = identMeas;
            this.outItemIdent = identOut;
        }

        /// <summary>
        /// Reads three 4-byte integers in the machine's byte order at offsets 0, 4 and 8. A buffer
        /// shorter than 12 bytes makes BitConverter throw before the lock and try are reached.
        /// </summary>
        public void GotOptionalData(VisionComm sender, byte[] optionalData)
        {
            //先頭4バイト　通知コード
            int code = BitConverter.ToInt32(optionalData, 0);
            //次の4バイト　シーク用ユニット
            int giveUnit = BitConverter.ToInt32(optionalData, 4);
            //次の4バイト　他で使用
            int giveOption = BitConverter.ToInt32(optionalData, 8);
            //残りのバイト　　通知した文字列
            string giveString = null;
            // Bytes after the first 12 are decoded as ASCII: a 16-byte buffer gives a 4-character
            // string, and exactly 12 bytes leave the string null.
            if (optionalData.Length > 12)
            {
                giveString = Encoding.ASCII.GetString(optionalData, 12, optionalData.Length - 12);
            }

            // The static lock serializes dispatch across instances, while the handlers themselves
            // run on pool threads outside it.
            lock (lockOptionalData)
            {
                try
                {
                    if (this.OptionalDataRecieved != null)
                    {
                        // Each subscriber is started separately because BeginInvoke needs a
                        // single-target delegate; exceptions thrown while starting them are
                        // swallowed by the empty catch.
                        foreach (OptionalDataRecievedEventHandler handler in this.OptionalDataRecieved.GetInvocationList())
                        {
                            handler.BeginInvoke(this, code, giveUnit, giveOption, giveString, null, null);
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }
    }
}
