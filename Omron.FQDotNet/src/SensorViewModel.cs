/*
 * Wraps a sensor model for UI and scripting callers. It subscribes to the model's completion and
 * data events, turns each incoming display frame into a scaled bitmap with an overlay and an RTF
 * result text, appends logging values to the trend and histogram buffers, and relays connect,
 * scene and run-mode changes as events. Each outgoing notification is posted with BeginInvoke to
 * the dispatcher captured in the constructor, so handlers run on that thread and not on the
 * model's callback thread. The unit lists that RegisterUnitInfo builds in the order camera,
 * preceding, measurement, output are shared state. Text rendering, judge lookups and the
 * item-parameter methods all index into them. Most of the remaining public methods pass straight
 * through to the communication object and return its status codes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Drawing;
using System.IO;

using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Threading;

using SMComm = Omron.Evtarel.Modules.SmartMotion.Communicate;

namespace Omron.FQDotNet
{
    public class SensorViewModel : INotifyPropertyChanged
    {
        #region const     static
        const int MAX_LOGDATA = 1000; // ロギングデータの履歴保存データ数の最大値
        /// <summary>
        /// Status word sent back to the sensor for any failed optional scene command; a successful
        /// command sends 0 instead.
        /// </summary>
        const int ERR_COMMON = -1000; // ユーザ　エラーの固定値
        /// <summary>
        /// Both command codes are matched against the executed command ID in
        /// SendOptionalCmmDataCallback and echoed back as the first word of the reply.
        /// </summary>
        const int CmdDwloadScnData = 4880; // シーンデータ送信指令
        const int CmdUploadScnData = 4881; // シーンデータ受信指令
        #endregion
        /// <summary>
        /// Owns the connection, logging and display configuration; almost every member reads it or
        /// forwards to it, and the constructor subscribes to its events, so replacing the field
        /// later leaves the handlers attached to the old instance.
        /// </summary>
        public SensorModel model;

        /// <summary>
        /// Dispatcher of the thread that built this object; every event and property notification
        /// is queued to it, so handlers run there asynchronously, after the callback that raised
        /// them has returned.
        /// </summary>
        private Dispatcher dispatch;
        /// <summary>
        /// Sensor last passed to the model by Connect; set to null when the connect result is
        /// nonzero.
        /// </summary>
        public SMComm.SensorInfo Sensor { get; private set; }

        /// <summary>
        /// Raw search results, index-aligned with SensorsInfoView; the index-based Connect,
        /// NetworkSetting and IpAutoSetting take their entries from this list.
        /// </summary>
        public SafeBindingList<SMComm.SensorInfo> SensorsInfo { get; private set; }
        /// <summary>
        /// Display strings built from SensorsInfo by SearchSensorCallback, one entry per sensor at
        /// the same index.
        /// </summary>
        public SafeBindingList<SensorInfoView> SensorsInfoView { get; private set; }

        public Image DisplayImage { get; private set; }
        public string DisplayText { get; private set; }
        /// <summary>
        /// Read from the model on every access rather than cached, so it reports the link state at
        /// the moment of the call.
        /// </summary>
        public bool IsConnected { get { return model.IsConnected; } }
        /// <summary>
        /// Overall judge and time of the latest display frame; both are overwritten on each
        /// DispDataReceivedCallback.
        /// </summary>
        public int Judge { get; private set; }
        public uint Time { get; private set; }
        public char[] SceneTitle { get; private set; }
        public int SceneNo { get; private set; }
        /// <summary>
        /// The setter also pushes the value to the model, so the assignments in SetCurrentSensor
        /// and DisconnectedCallback change the model's mode too. Values set here are 1 for run
        /// modes, 2 for adjust or setup modes and 0 otherwise.
        /// </summary>
        public int OperationMode { get { return operationMode; } set { operationMode = value; model.OperationMode = value; } }
        public bool TextFollowFlow { get { return _textFollowFlow; } set { _textFollowFlow = value; } }
        public bool ImageFollowFlow { get { return _imageFollowFlow; } set { _imageFollowFlow = value; } }
        /// <summary>
        /// 0 selects new-image display and 1 NG-image display while running; for any other value
        /// ImageWindowSettingChanged sends nothing in run mode, while SetRunMode2 treats every
        /// nonzero value as NG image.
        /// </summary>
        public int UpdateImageRun { get { return updateImageRun; } set { updateImageRun = value; } }
        /// <summary>
        /// Same choice for setup mode: 0 freeze, 1 through; other values make
        /// ImageWindowSettingChanged send nothing, while SetRunMode2 picks through for any nonzero
        /// value.
        /// </summary>
        public int UpdateImageSetup { get { return updateImageSetup; } set { updateImageSetup = value; } }
        /// <summary>
        /// Unit names grouped by kind, index 0 camera, 1 preceding, 2 measurement, 3 output, as
        /// filled by RegisterUnitInfo; empty after a failed unit query or a disconnect.
        /// </summary>
        public SafeBindingList<List<string>> ProcessingItems { get; private set; }
        /// <summary>
        /// Titles parallel to ProcessingItems with the same group and unit indexes;
        /// GetItemTitleString prefers these to the string-table lookup.
        /// </summary>
        public SafeBindingList<List<string>> ProcessingTitles { get; private set; }
        public TRENDGRAPH_WINDOW_INFO TrendGraphWindowInfo { get { return trendGraphWindowInfo; } set { trendGraphWindowInfo = value; } }
        public HISTOGRAM_WINDOW_INFO HistogramWindowInfo { get { return histogramWindowInfo; } set { histogramWindowInfo = value; } }
        /// <summary>
        /// Group counts from the last frame whose judge list fit; MeasureItemJudge and
        /// PositionItemJudge use them to find a unit's slot in UnitJudge.
        /// </summary>
        public MEASURE_UNITJUDGE MeasureUnitJudge { get { return _measureUnitJudge; } }
        /// <summary>
        /// Flat per-unit judge array of MAX_LOGDATA slots, ordered like the groups in
        /// ProcessingItems laid end to end; reset to NC by RegisterUnitInfo and overwritten by each
        /// frame whose judge list fits.
        /// </summary>
        public TYPE_JUDGE[] UnitJudge { get { return _unitJudge; } }
        public int LocalLoggingImageCount { get { return model.GetLoggingImageCount(); } }
        public int LoggingImageStatus { get { return model.GetLoggingImageStatus(); } }
        /// <summary>
        /// Turning logging on stores the flag only when BeginLoggingMeasure does not return the
        /// directory-creation code, so a failed start leaves the previous value. Turning it off
        /// stops image, measure and master logging in that order before the flag is cleared.
        /// </summary>
        public bool LoggingEnabled
        {
            get { return loggingEnabled; }
            set
            {
                if (value)
                {
                    int nReturn = model.BeginLoggingMeasure();
                    if (nReturn != 0x01010800) // ロガーディレクトリ作成エラー以外
                    {
                        loggingEnabled = value;
                        if (_imageLoggingFileSave)
                        {
                            model.BeginTransLoggingImage();
                        }
                    }
                }
                else
                {
                    model.EndLoggingImage();
                    model.EndLoggingMeasure();
                    model.EndLoggingMaster();
                    loggingEnabled = value;
                }
            }
        }
        /// <summary>
        /// True while logging is enabled starts image transfer; every other combination calls
        /// EndLoggingImage, including true with logging off. In that case the flag is stored but no
        /// transfer runs until logging is next enabled or a connect starts it.
        /// </summary>
        public bool ImageLoggingFileSave
        {
            get { return _imageLoggingFileSave; }
            set
            {
                _imageLoggingFileSave = value;
                if (value && loggingEnabled)
                {
                    model.BeginTransLoggingImage();
                }

                else
                {
                    model.EndLoggingImage();
                }
            }
        }
        public bool RunBeginMeasureContinue { get { return runBeginMeasureContinue; } set { runBeginMeasureContinue = value; } }
        /// <summary>
        /// Camera image size from the model; the fit-to-window path divides it by the skip factor
        /// to get the frame's pixel size.
        /// </summary>
        public Size ImagewindowSize { get { return model.CameraImageSize; } }
        /// <summary>
        /// Size of the target control; scaling is skipped while either side is below 2 pixels,
        /// which keeps the previous DisplayImage.
        /// </summary>
        public Size PictureboxSize { get { return pictureBoxSize; } set { pictureBoxSize = value; } }
        /// <summary>
        /// Point size of the RTF text; it is doubled into half-points, so 10.0 becomes \fs20 and
        /// 10.25 truncates to \fs20.
        /// </summary>
        public float TextWindowFontSize { get { return textWindowFontSize; } set { textWindowFontSize = value; } }

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler Connected;
        public event EventHandler Disconnected;
        public event EventHandler DisconnectCompleted;
        public event EventHandler DispDataUpdated;
        public event EventHandler SceneDataChanged;
        public event ErrorCodeEventHandler ErrorOccured;
        public event EventHandler RunModeChanged;
        public event EventHandler LoggingEnabledChanged;
        /// <summary>
        /// Private event wired to DispDataToTextWindowData in the constructor; raising it through
        /// the dispatcher moves the RTF building onto the dispatcher thread.
        /// </summary>
        private event TextDataRecievedEventHandler TextDataUpdated;

        private bool _textFollowFlow = true;
        private bool _imageFollowFlow = true;
        /// <summary>
        /// Update markers set to true after each logging update, connect and scene change; nothing
        /// in this class sets them back to false.
        /// </summary>
        public bool isUpdateTrendGraph = true;
        public bool isUpdateHistogram = true; // ロギングの更新フラグ
        private float textWindowFontSize = 10.0f;

        /// <summary>
        /// Starts at 1 before any sensor has been read; SetCurrentSensor and DisconnectedCallback
        /// overwrite it.
        /// </summary>
        private int operationMode = 1;
        /// <summary>
        /// Serialises RegisterUnitInfo, which is reached from several model callbacks and from
        /// ReflectItemList.
        /// </summary>
        private readonly object lockRegisterUnitInfo = new object();
        private MEASURE_UNITJUDGE _measureUnitJudge;
        private TYPE_JUDGE[] _unitJudge = new TYPE_JUDGE[MAX_LOGDATA];

        /// <summary>
        /// Rebuilt on every text update as group index, then unit index, then the table that
        /// GraphLookUp returns for that unit's name; cleared when text building throws.
        /// </summary>
        public Dictionary< int, Dictionary<int, Dictionary<int, string>> > GraphDispDataTable;
        /// <summary>
        /// Last selection from the process tree or the flow list, already remapped; the
        /// window-setting methods copy it in when the follow flags are set.
        /// </summary>
        uint _currentUnitNo;
        uint _currentItemFlag;

        private TRENDGRAPH_WINDOW_INFO trendGraphWindowInfo;
        private HISTOGRAM_WINDOW_INFO histogramWindowInfo;

        /// <summary>
        /// Defaults to true, so a connect starts measure logging unless logging was switched off
        /// first.
        /// </summary>
        private bool loggingEnabled = true;
        private bool _imageLoggingFileSave;
        public bool runBeginMeasureContinue = false;
        /// <summary>
        /// Connect-completed markers become true on the first display frame; nothing here resets
        /// them, so they stay true across a disconnect.
        /// </summary>
        public bool loadImageCompleted = true;
        public bool imageWindowConnectCompleted = false;
        public bool textWindowConnectCompleted = false;
        public bool histogramWindowConnectCompleted = false;
        public bool trendGraphWindowConnectCompleted = false;
        private int updateImageRun = 0;
        private int updateImageSetup = 0;

        /// <summary>
        /// Zero until the UI sets it, so no scaled bitmap is produced before then.
        /// </summary>
        private Size pictureBoxSize = new Size(0, 0);

        /// <summary>
        /// Captures the calling thread's dispatcher, so construction belongs on the thread whose
        /// handlers must receive the notifications. Every model event is subscribed here, and this
        /// class never unsubscribes them.
        /// </summary>
        public SensorViewModel(SensorModel model)
        {
            this.model = model;
            // CurrentDispatcher creates a dispatcher for this thread when none exists; queued
            // notifications are delivered only while that thread runs its dispatcher loop.
            dispatch = Dispatcher.CurrentDispatcher;

            SensorsInfo = new SafeBindingList<SMComm.SensorInfo>();
            SensorsInfoView = new SafeBindingList<SensorInfoView>();
            DisplayImage = null;
            DisplayText = "";
            ProcessingItems = new SafeBindingList<List<string>>();
            ProcessingTitles = new SafeBindingList<List<string>>();
            // Buffers start at MAX_LOGDATA values, one histogram series and three trend series;
            // ChangeScene and the clear callbacks restore these sizes, and the single-slot writes
            // in LoggingDataReceivedCallback index into them.
            histogramWindowInfo = new HISTOGRAM_WINDOW_INFO(0, 2, 0, 0, 0, false, new double[MAX_LOGDATA]);
            trendGraphWindowInfo = new TRENDGRAPH_WINDOW_INFO(0, new int[] { 2, 2, 2 }, new int[3], new int[3], new int[3], new bool[3], new double[][]
            {
                new double[MAX_LOGDATA], new double[MAX_LOGDATA], new double[MAX_LOGDATA]
            });

            model.SearchSensorCompleted += new SearchSensorCompletedEventHandler(SearchSensorCallback);
            model.ConnectSensorCompleted += new SensorOperationCompletedEventHandler(ConnectedCallback);
            model.DispDataReceived += new DispDataEventHandler(DispDataReceivedCallback);
            model.GetSceneDataCompleted += new GetSceneDataCompletedEventHandler(SceneDataReceivedCallback);
            model.LoggingDataReceived += new LoggingDataEventHandler(LoggingDataReceivedCallback);
            model.LoggingErrorOccured += new LoggingErrorEventHandler(ErrorOcceredCallback);
            model.SensorDisconnected += new DisconnectEventHandler(DisconnectedCallback);
            model.DisconnectSensorCompleted += new SensorOperationCompletedEventHandler(DisconnectCompletedCallback);
            model.ChangeSceneAsk += new ChangeSceneAskEventHandler(ChangeSceneAskCallback);
            model.ChangeRunModeAsk += new ChangeRunModeAskEventHandler(ChangeRunModeAskCallback);
            model.ChangeUnitAsk += new ChangeUnitAskEventHandler(ChangeUnitAskCallback);
            model.OptionalDataRecieved += new OptionalDataRecievedEventHandler(SendOptionalCmmDataCallback);
            // Routing text rendering through a private event lets DispDataReceivedCallback queue
            // it on the dispatcher in the same way as the public events.
            TextDataUpdated += new TextDataRecievedEventHandler(DispDataToTextWindowData);
        }
        /// <summary>
        /// The parameterless form builds its own SensorModel.
        /// </summary>
        public SensorViewModel()
            : this(new SensorModel())
        {
        }

        /// <summary>
        /// Queued rather than raised inline, so a handler reads whatever value the property has
        /// when it runs. Passing an empty name marks every property as changed, per the
        /// INotifyPropertyChanged convention.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                dispatch.BeginInvoke(PropertyChanged, this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// IsConnected is read again at this point; if the link dropped after the connect result,
        /// Connected is not raised.
        /// </summary>
        protected void OnConnected()
        {
            if (IsConnected)
            {
                if (Connected != null)
                {
                    dispatch.BeginInvoke(Connected, this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Both lists are cleared first, so a cancelled or failed search leaves them empty and
        /// raises no property change.
        /// </summary>
        private void SearchSensorCallback(object sender, SearchSensorCompletedEventArgs e)
        {
            SensorsInfo.Clear();
            SensorsInfoView.Clear();

            int o_pnReturn = e.ReturnValue;
            if (e.Cancelled || o_pnReturn != 0) { return; }

            foreach (var sensorInfo in e.SensorsInfo)
            {
                SensorsInfo.Add(sensorInfo);
                // Version divides SoftVersion[1] by 100 and prints two decimals, so 123 becomes
                // "1.23"; the MAC uses two lowercase hex digits per byte, joined by dashes.
                SensorsInfoView.Add(new SensorInfoView
                {
                    Name = sensorInfo.Name,
                    IPAddress = string.Format("{0}.{1}.{2}.{3}", sensorInfo.IPAddress[0], sensorInfo.IPAddress[1], sensorInfo.IPAddress[2], sensorInfo.IPAddress[3]),
                    SubnetMask = string.Format("{0}.{1}.{2}.{3}", sensorInfo.SubnetMask[0], sensorInfo.SubnetMask[1], sensorInfo.SubnetMask[2], sensorInfo.SubnetMask[3]),
                    DefaultGateway = string.Format("{0}.{1}.{2}.{3}", sensorInfo.Gateway[0], sensorInfo.Gateway[1], sensorInfo.Gateway[2], sensorInfo.Gateway[3]),
                    Mac = string.Format("{0:x2}-{1:x2}-{2:x2}-{3:x2}-{4:x2}-{5:x2}", sensorInfo.MacAddress[0], sensorInfo.MacAddress[1], sensorInfo.MacAddress[2], sensorInfo.MacAddress[3], sensorInfo.MacAddress[4], sensorInfo.MacAddress[5]),
                    Model = sensorInfo.Model,
                    Version = (sensorInfo.SoftVersion[1] / 100.0).ToString("f2"),
                    IPSettingAuto = sensorInfo.SetIPAtConnect
                });
            }
            OnPropertyChanged("SensorsInfoView");
        }

        /// <summary>
        /// On a nonzero connect result the code goes to ErrorOccured and Sensor is cleared, with
        /// nothing else started. On success the sensor is put in run mode with new-image display,
        /// units and scene are read, display and logging transfers start, and measure logging
        /// starts if it is enabled.
        /// </summary>
        private void ConnectedCallback(object sender, SensorOperationCompletedEventArgs e)
        {
            // NGの場合
            int o_pnReturn = e.ReturnValue;
            if (o_pnReturn != 0)
            {
                if (ErrorOccured != null)
                {
                    dispatch.BeginInvoke(ErrorOccured, this, o_pnReturn);
                }

                Sensor = null;
                return;
            }

            o_pnReturn = model.VisionComm.SetRunMode(SMComm.RunMode.Run);
            model.SetDispImageMode(SMComm.DispModes.NewImage);
            // SetCurrentSensor fills ProcessingItems before the display transfer starts; the text
            // routine indexes those lists and shows nothing while they are empty.
            SetCurrentSensor(); // 現在接続中のセンサの情報を保持
            model.BeginTransDispData(); // センサからの表示用データ受信開始
            model.BeginTransLoggingData(); // センサからのロギングデータ受信開始

            if (loggingEnabled)
            {
                if (ImageLoggingFileSave)
                {
                    model.BeginTransLoggingImage();
                }
                o_pnReturn = model.BeginLoggingMeasure();
                // When the logger directory cannot be created, logging is switched off, the image
                // and measure logging just started are stopped, and LoggingEnabledChanged tells
                // the UI; the sender passed on is the model's, not this object.
                if (o_pnReturn == 0x01010800) // ロガーディレクトリ作成エラー
                {
                    loggingEnabled = false;
                    model.EndLoggingImage();
                    model.EndLoggingMeasure();
                    if (LoggingEnabledChanged != null)
                    {
                        dispatch.BeginInvoke(LoggingEnabledChanged, sender, EventArgs.Empty);
                    }
                }
            }
            else
            {
                // With logging disabled every logger is stopped, master included, before any data
                // arrives for this connection.
                model.EndLoggingImage();
                model.EndLoggingMeasure();
                model.EndLoggingMaster();
            }

            isUpdateTrendGraph = true;
            isUpdateHistogram = true;

            // Raised after the logging setup, so handlers of Connected already see the final
            // LoggingEnabled value.
            OnConnected();

            model.UpdateImageData();
        }

        /// <summary>
        /// Resets scene and unit state and empties the pending logging queue before notifying, so
        /// handlers of Disconnected see empty lists and no image. Assigning OperationMode also
        /// pushes 0 to the model through the property setter.
        /// </summary>
        private void DisconnectedCallback(object sender)
        {
            SceneNo = 0;
            SceneTitle = null;
            OperationMode = 0;
            ProcessingItems.Clear();
            ProcessingTitles.Clear();
            DisplayImage = null;
            DisplayText = "";
            model.DiskLogger.ClearLoggingDataQueue();
            OnPropertyChanged("");

            if (Disconnected != null)
            {
                dispatch.BeginInvoke(Disconnected, sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only a successful disconnect raises DisconnectCompleted; a failure produces no event.
        /// </summary>
        private void DisconnectCompletedCallback(object sender, SensorOperationCompletedEventArgs e)
        {
            int o_pnReturn = e.ReturnValue;
            if (o_pnReturn != 0)
            {
                return;
            }
            if (DisconnectCompleted != null)
            {
                dispatch.BeginInvoke(DisconnectCompleted, sender, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Runs on the model's callback thread. A frame flagged for update renders the bitmap; any
        /// other frame clears DisplayImage. Text rendering is queued to the dispatcher, so it may
        /// run after the fields below are already updated.
        /// </summary>
        private void DispDataReceivedCallback(object sender, DISP_DATA displayData)
        {
            if (displayData.MeasureWindowInfo.update == 1)
            {
                DispDataToImageWindowData(sender, displayData);
                loadImageCompleted = true;
            }

            else 
            {
                DisplayImage = null;
            }

            if (!imageWindowConnectCompleted)
            {
                imageWindowConnectCompleted = true;
            }
            if (TextDataUpdated != null)
            {
                dispatch.BeginInvoke(TextDataUpdated, this, displayData);
            }
            if (!textWindowConnectCompleted)
            {
                textWindowConnectCompleted = true;
            }
            if (!histogramWindowConnectCompleted)
            {
                histogramWindowConnectCompleted = true;
            }
            if (!trendGraphWindowConnectCompleted)
            {
                trendGraphWindowConnectCompleted = true;
            }
            Judge = displayData.MeasureBase.judge;
            Time = displayData.MeasureBase.time;
            
            // Judges are copied only when the frame's judge list has at most MAX_LOGDATA entries;
            // a longer list leaves both MeasureUnitJudge and UnitJudge from the previous frame.
            // CopyTo overwrites only the first N slots, and later slots keep older values.
            if (displayData.UnitJudge.judge.Count() <= UnitJudge.Count())
            {
                _measureUnitJudge = displayData.MeasureUnitJudge;
                displayData.UnitJudge.judge.CopyTo(UnitJudge, 0);
            }
            // An empty name makes bound views re-read every property at once.
            OnPropertyChanged("");
            runBeginMeasureContinue = false;

            if (DispDataUpdated != null)
            {
                dispatch.BeginInvoke(DispDataUpdated, this, new EventArgs());
            }
        }

        /// <summary>
        /// Builds a 24-bit bitmap from the frame bytes; when the size matches and the control size
        /// is known, it scales that into a new bitmap with the overlay drawn on it. The source
        /// bitmap is disposed at the end; DisplayImage gets a new image only on that full path.
        /// </summary>
        private void DispDataToImageWindowData(object sender, DISP_DATA displayData)
        {
            // RGB frames carry three bytes per pixel; every other format is handled as one byte
            // per pixel.
            bool isColor = displayData.MeasureWindowInfo.format == (int)FORMAT.FORMAT_RGB;

            int imageX = 0;
            int imageY = 0;

            // 表示範囲が画像全体に設定されている場合、サイズを算出する
            if (model.DispConfig.ImageWindowInfo.fitFlag == 1)
            {
                // Example: a 640x480 camera with skip 2 gives a 320x240 frame; with fitFlag off
                // the configured imageX and imageY are used as they are.
                imageX = (int)(ImagewindowSize.Width / model.DispConfig.ImageWindowInfo.skip);
                imageY = (int)(ImagewindowSize.Height / model.DispConfig.ImageWindowInfo.skip);
            }
            else
            {
                imageX = model.DispConfig.ImageWindowInfo.imageX;
                imageY = model.DispConfig.ImageWindowInfo.imageY;
            }

            // Worked size: a 320x240 mono frame gives width 320 and size 76800; in color the width
            // is 960 and the size 230400.
            int width = (int)(isColor ? imageX * 3 : imageX); // 横画素数
            int size = width * imageY;

            // Frames shorter than the computed size, or more than 8 bytes longer, are rejected and
            // the image is cleared. This tolerance matches the padding accepted by updateFlag below.
            if (displayData.Image.Length < size || displayData.Image.Length - size > 8)
            {
                DisplayImage = null;
                return;
            }
            // A ratio of -1 is replaced by 1, so the overlay is scaled only by the fit and skip
            // factors.
            double ratio = model.DispConfig.ImageWindowInfo.ratio;
            if (ratio == -1)
            {
                ratio = 1.0f;
            }
            // True when the length equals size or size plus the gap to the next multiple of 8. For
            // size 76800 that is 76800 or 76808, so lengths 76801 to 76807 pass the check above
            // yet leave DisplayImage unchanged; for size 76803 the padded length is 76808.
            bool updateFlag = ((size == (int)displayData.Image.Length) || size + (8 - (size % 8)) == (int)displayData.Image.Length) ? true : false;
            Bitmap bmp = new Bitmap(imageX, imageY, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            Rectangle rect = new Rectangle(0, 0, imageX, imageY);
            // Bits stay locked until UnlockBits; Stride can exceed imageX*3 because GDI+ pads rows
            // to four bytes, so a 321-pixel row of 963 bytes has a stride of 964.
            System.Drawing.Imaging.BitmapData bmpData = bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite, bmp.PixelFormat);
            if (isColor)
            {
                // Pinning keeps the managed array at a fixed address while its pointer is used by
                // the native copy; the handle is freed right after so the array is no longer
                // pinned.
                GCHandle handle = GCHandle.Alloc(displayData.Image, GCHandleType.Pinned);
                IntPtr pInput = handle.AddrOfPinnedObject();

                // Arguments are the total bytes imageX*imageY*3, three planes, a source row of
                // imageX*3 bytes, and the locked bitmap's stride.
                MarshalUtils.PlanarToInterleaved(pInput, bmpData.Scan0, (uint)(imageX * imageY * 3),
                    (uint)(3), (uint)(imageX * 3), (uint)(bmpData.Stride));

                handle.Free();
            }
            else
            {
                // Mono frames are expanded into three identical planes so the same planar copy as
                // the color path applies; for 4 pixels, indices 0 to 11 read source bytes
                // 0,1,2,3,0,1,2,3,0,1,2,3.
                byte[] image3 = new byte[displayData.Image.Length * 3];

                for (uint i = 0; i < imageX * imageY * 3; i++)
                {
                    image3[i] = displayData.Image[i % (imageX * imageY)];
                }

                Marshal.Copy(image3, 0, bmpData.Scan0, (int)(imageX * imageY));

                GCHandle handle = GCHandle.Alloc(image3, GCHandleType.Pinned);
                IntPtr pInput = handle.AddrOfPinnedObject();

                MarshalUtils.PlanarToInterleaved(pInput, bmpData.Scan0, (uint)(imageX * imageY * 3),
                    (uint)(3), (uint)(imageX * 3), (uint)(bmpData.Stride));

                if (handle.IsAllocated)
                {
                    handle.Free();
                }
            }
            bmp.UnlockBits(bmpData);

            if (updateFlag)
            {
                if (pictureBoxSize.Width >= 2 && pictureBoxSize.Height >= 2)
                {
                    Bitmap bmp_fit;
                    // 表示域に合わせて表示するとき（画面Strech設定　画像全体表示）
                    if (model.DispConfig.ImageWindowInfo.fitFlag == 1)
                    {
                        
                         // The aspect comparison picks the fitted size: a 640x480 camera (1.33) in
                         // a 400x400 control (1.0) fits the width and gives 400x300; in an 800x400
                         // control (2.0) it fits the height and gives 533x400.
                         double ar_width = (double)ImagewindowSize.Width / (double)ImagewindowSize.Height;
                         double ar_pbox = (double)pictureBoxSize.Width / (double)pictureBoxSize.Height;
                        
                        if (ar_width > ar_pbox)
                        {
                            // 横幅に合わせる
                            bmp_fit = new Bitmap(pictureBoxSize.Width, (int)(pictureBoxSize.Width / ar_width));
                            Graphics g = Graphics.FromImage(bmp_fit);
                            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                            g.DrawImage(bmp, 0, 0, bmp_fit.Width, bmp_fit.Height);
                            g.Dispose();
                        }
                        else
                        {
                            // 縦幅に合わせる
                            bmp_fit = new Bitmap((int)(pictureBoxSize.Height * ar_width), pictureBoxSize.Height);
                            Graphics g = Graphics.FromImage(bmp_fit);
                            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                            g.DrawImage(bmp, 0, 0, bmp_fit.Width, bmp_fit.Height);
                            g.Dispose();
                        }
                        // Overlay scale maps camera coordinates onto the fitted bitmap: 400 wide
                        // fitted, imageX 320 and ratio 1 give 1.25, and dividing by skip 2 gives
                        // 0.625, which equals 400/640.
                        double ratio2 = ratio * bmp_fit.Width / imageX;
                        using (Graphics overlay = Graphics.FromImage(bmp_fit))
                        displayData.Graphics.Draw(overlay,
                                model.DispConfig.ImageWindowInfo.originX,
                                model.DispConfig.ImageWindowInfo.originY,
                                ratio2 / model.DispConfig.ImageWindowInfo.skip);
                    }
                    // 実倍で表示する場合
                    else
                    {
                        // Without fit, the frame is stretched over the whole control and the
                        // overlay is scaled by ratio times skip, with no regard to the control
                        // size.
                        bmp_fit = new Bitmap(pictureBoxSize.Width, pictureBoxSize.Height);
                        Graphics g = Graphics.FromImage(bmp_fit);
                        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                        g.DrawImage(bmp, 0, 0, bmp_fit.Width, bmp_fit.Height);
                        displayData.Graphics.Draw(g,
                                model.DispConfig.ImageWindowInfo.originX,
                                model.DispConfig.ImageWindowInfo.originY,
                                (double)ratio * (double)model.DispConfig.ImageWindowInfo.skip);
                        g.Dispose();
                    }
                    // Only this path assigns a new image; a control smaller than 2 pixels or a
                    // false updateFlag keeps the last one.
                    DisplayImage = bmp_fit;
                }
            }
            bmp.Dispose();
        }

        /// <summary>
        /// Builds an RTF string with the selected unit's judge and its result values, then rebuilds
        /// GraphDispDataTable from the unit names. It runs on the dispatcher thread through
        /// TextDataUpdated, and any exception empties the text and clears the table.
        /// </summary>
        private void DispDataToTextWindowData(object sender, DISP_DATA displayData)
        {
            try
            {
                // Stored in the shared SensorStringTable before any of the lookups below run for
                // this frame.
                SensorStringTable.ImageFormat = displayData.MeasureWindowInfo.format;

                int model_itemFlag = (int)model.DispConfig.TextWindowInfo.itemFlag;
                int model_unitNo = (int)model.DispConfig.TextWindowInfo.unitNo;
                int model_subNo = model.DispConfig.TextWindowInfo.subNo;

                // Turns the configured flag into a 1-based ProcessingItems group: 1 becomes 3
                // (measurement), 2 becomes 1 (camera), 5 becomes 2 (preceding). Other values pass
                // through unchanged, so 3 stays measurement and 4 stays output.
                switch (model_itemFlag)
                {
                    case 1:
                        model_itemFlag = 3;
                        break;
                    case 2:
                        model_itemFlag = 1;
                        break;
                    case 5:
                        model_itemFlag = 2;
                        break;
                    default:
                        break;
                }

                // 表示選択出来ない計測単位を表示しないように考慮
                if (ProcessingItems.Count <= (model_itemFlag - 1) || model_itemFlag < 0)
                {
                    DisplayText = string.Empty;
                    return;
                }
                // 現在の計測単位数以上が選択されていたらカメラ0を指定する
                if (ProcessingItems[model_itemFlag - 1].Count <= model_unitNo)
                {
                    model_itemFlag = 1;
                    model_unitNo = 0;
                }

                string processItemName = ProcessingItems[model_itemFlag - 1][model_unitNo];
                // Flat index into the frame's judge list: the units of all earlier groups plus the
                // unit number. With 1 camera, 2 preceding and 3 measurement units, measurement
                // unit 1 (flag 3) gives 1 + 2 + 1 = 4.
                int unitAll = 0;
                for (int i = 0; i < (model_itemFlag - 1); i++)
                {
                    unitAll += ProcessingItems[i].Count;
                }
                unitAll += model_unitNo;

                // カラーテーブル付きRTF
                StringBuilder strRTF = new StringBuilder("{\\rtf1\\ansi\\ansicpg932\\deff0\\deflang1033\\deflangfe1041{\\colortbl;\\red0\\green0\\blue0;\\red255\\green0\\blue0;\\red200\\green200\\blue200;}");
                string bracket, groupItemStr;
                // フォントの大きさ 12 = 24; 14=26; 16=32
                int fontSize = (int)(textWindowFontSize * 2);

                string fs = "fs" + fontSize.ToString();
                // The UI culture picks both the font table and the code page that
                // ConvertUTF2Charset uses to escape the text; a culture not listed here falls
                // through to the Latin-1 branch.
                if (Thread.CurrentThread.CurrentUICulture.ToString() == "zh-CN")
                {
                    strRTF.Append("{\\fonttbl{\\f0\\fmodern\\fprq6\\fcharset134 SimSun;}{\\f1\\fnil\\fcharset0 SimSun;}}\\lang1041\\f0\\" + fs);
                    groupItemStr = "gb2312";
                }
                else if (Thread.CurrentThread.CurrentUICulture.ToString() == "zh-TW")
                {
                    strRTF.Append("{\\fonttbl{\\f0\\fmodern\\fprq6\\fcharset136 SimSun;}{\\f1\\fnil\\fcharset0 SimSun;}}\\lang1041\\f0\\" + fs);
                    groupItemStr = "big5";
                }
                else if (Thread.CurrentThread.CurrentUICulture.ToString() == "ko-KR")
                {
                    strRTF.Append("{\\fonttbl{\\f0\\fmodern\\fprq1\\fcharset129 Gulim;}{\\f1\\fnil\\fcharset0 SimSun;}}\\lang1041\\f0\\" + fs);
                    groupItemStr = "ks_c_5601-1987";
                }
                else if (Thread.CurrentThread.CurrentUICulture.ToString() == "ja-JP")/*日本語*/
                {
                    strRTF.Append("{\\fonttbl{\\f0\\fnil\\fcharset128 \\'82\\'6c\\'82\\'72\\'83\\'53\\'83\\'56\\'83\\'62\\'83\\'4e;}}\\viewkind4\\uc1\\pard\\cf1\\lang1041\\f0\\" + fs);
                    groupItemStr = "shift-jis";
                }
                else /* 英語 */
                {
                    strRTF.Append("{\\fonttbl{\\f0\\fnil\\fcharset0 \\'82\\'6c\\'82\\'72\\'83\\'53\\'83\\'56\\'83\\'62\\'83\\'4e;}}\\viewkind4\\uc1\\pard\\cf1\\lang1041\\f0\\" + fs);
                    groupItemStr = "iso_8859-1";
                }

                // 計測単位は文字列ファイルから直接読み込まない
                switch (model_itemFlag)
                {
                    // Camera and output units get a label with the title only, the other groups
                    // get the unit number and title, e.g. "[2.Title]".
                    case 1:
                    case 4:
                        bracket = "[" + ConvertUTF2Charset(GetItemTitleString(model_itemFlag - 1, model_unitNo) + "]", groupItemStr);
                        break;
                    default:
                        bracket = "[" + model_unitNo.ToString() + "." + ConvertUTF2Charset(GetItemTitleString(model_itemFlag - 1, model_unitNo), groupItemStr) + "]";
                        break;
                }
                // A not-checked unit shows only the label and a gray status line and closes the
                // document; no value lines follow.
                if (displayData.UnitJudge.judge[unitAll] == TYPE_JUDGE.JUDGE_NC) // ジャッジを取りたい計測単位はNCで判定されている
                {
                    strRTF.Append("\\cf3 " + bracket + "\\line\\line\\cf3 " + ConvertUTF2Charset(SensorStringTable.LookUp("Common", 0, 0), groupItemStr) + " : " + ConvertUTF2Charset(SensorStringTable.LookUp("Common", 0, 1), groupItemStr) + "\\line}");
                }
                else
                {

                    if (displayData.UnitJudge.judge[unitAll] == TYPE_JUDGE.JUDGE_OK)
                    {
                        strRTF.Append("\\cf1 " + bracket + "\\line\\line\\cf1 " + ConvertUTF2Charset(SensorStringTable.LookUp("Common", 0, 0), groupItemStr) + " : OK\\line");
                    }
                    else if (displayData.UnitJudge.judge[unitAll] == TYPE_JUDGE.JUDGE_IMAGEERROR
                        || displayData.UnitJudge.judge[unitAll] == TYPE_JUDGE.JUDGE_MODELERROR
                        || displayData.UnitJudge.judge[unitAll] == TYPE_JUDGE.JUDGE_MEMORYERROR
                        || displayData.UnitJudge.judge[unitAll] == TYPE_JUDGE.JUDGE_TEACHERROR
                        || displayData.UnitJudge.judge[unitAll] == TYPE_JUDGE.JUDGE_FIGURERROR
                        || displayData.UnitJudge.judge[unitAll] == TYPE_JUDGE.JUDGE_SCROLLERROR
                        || displayData.UnitJudge.judge[unitAll] == TYPE_JUDGE.JUDGE_ERROR)
                    {
                        strRTF.Append("\\cf2 " + bracket + "\\line\\line\\cf2 " + ConvertUTF2Charset(SensorStringTable.LookUp("Common", 0, 0), groupItemStr) + " : " + ConvertUTF2Charset(SensorStringTable.LookUp("Common", 0, (int)displayData.UnitJudge.judge[unitAll]), groupItemStr) + "\\line}");
                    }
                    else
                    {
                        strRTF.Append("\\cf2 " + bracket + "\\line\\line\\cf2 " + ConvertUTF2Charset(SensorStringTable.LookUp("Common", 0, 0), groupItemStr) + " : NG\\line");
                    }
                    // Each value line takes the color of its own judge; values whose judge is
                    // neither OK nor NG are skipped, and null characters are stripped from the
                    // value text.
                    if (displayData.Text != null)
                    {
                        foreach (var textData in displayData.Text.TextData)
                        {
                            if (processItemName != null)
                            {
                                // The lookup uses the unit name, the configured sub number and the
                                // value's table number; a null result drops the line.
                                string item = SensorStringTable.LookUp(processItemName, model_subNo, textData.DataType.tableNo);
                                if (item != null)
                                {
                                    if (textData.DataType.judge == TYPE_JUDGE.JUDGE_OK)
                                    {  // OK
                                        strRTF.Append("\\cf1 ");
                                    }
                                    else if (textData.DataType.judge == TYPE_JUDGE.JUDGE_NG)
                                    {  // NG
                                        strRTF.Append("\\cf2 ");
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                    item = ConvertUTF2Charset(item, groupItemStr);
                                    strRTF.Append(item + " : ");
                                    strRTF.AppendLine(textData.ToString().Replace("\0", string.Empty) + "\\line");
                                }
                            }
                        }
                    }
                    strRTF.AppendLine("}");
                }
                DisplayText = strRTF.ToString();

                // Rebuilt on every call, so the table always matches the current unit lists even
                // when the text is unchanged.
                GraphDispDataTable = new Dictionary<int, Dictionary<int, Dictionary<int, string>>>();
                for (int i = 0; i < ProcessingItems.Count; i++)
                {
                    Dictionary<int, Dictionary<int, string>> data_0 = new Dictionary<int, Dictionary<int, string>>();

                    for (int j = 0; j < ProcessingItems[i].Count; j++)
                    {
                        Dictionary<int, string> data_1 = new Dictionary<int, string>();
                        string unitName = ProcessingItems[i][j];
                        data_1 = SensorStringTable.GraphLookUp(unitName);
                        data_0.Add(j, data_1);
                    }
                    GraphDispDataTable.Add(i, data_0);
                }
            }
            catch (Exception)
            {
                DisplayText = "";
                if (GraphDispDataTable != null)
                {
                    GraphDispDataTable.Clear();
                }
            }
        }

        /// <summary>
        /// Turns text into RTF hex escapes: the string is encoded with the named code page and each
        /// byte is written as \'XX. "A" under iso_8859-1 gives \'41, and a double-byte character
        /// gives two escapes; characters the code page lacks get the encoding's fallback byte.
        /// </summary>
        private string ConvertUTF2Charset(string utfString, string charsetName)
        {
            if (charsetName == string.Empty)
            {
                return utfString;
            }

            byte[] data = Encoding.GetEncoding(charsetName).GetBytes(utfString);
            string escString = string.Empty;

            for (int i = 0; i < data.Length; i++)
            {
                escString += string.Format(@"\'{0:X2}", data[i]);
            }
            return escString;
        }

        /// <summary>
        /// Adds the newest logging entry to the trend and histogram buffers. While a count is
        /// between 1 and MAX_LOGDATA-1, only slot count-1 is written; at 0 or at MAX_LOGDATA and
        /// above, the whole series is rebuilt from the model through the change callbacks instead.
        /// </summary>
        private void LoggingDataReceivedCallback(object sender, IList<LoggingData> logDatas)
        {
            int trendCount = model.DiskLogger.TrendDataCount;
            int trendStartIdx = model.DiskLogger.TrendStartIndex;

            trendGraphWindowInfo.DisplayDataCount = trendCount;

            bool trend0 = false, trend1 = false, trend2 = false;
            // Example: a TrendDataCount of 1000 fails the upper bound, so from then on every
            // update rebuilds all three series.
            if (trendCount > 0 && trendCount < MAX_LOGDATA)
            {
                // The newest entry sits at the start index plus count minus one in the logger
                // queue.
                IList<LoggingData> trendLogData = model.DiskLogger.LoggingDataQueue[trendStartIdx + (trendCount - 1)];

                int[] i_CurrentDataCount = new int[3] { 0, 0, 0 };
                // A series with no unit or data selected (-1) is written as 0 and marked done, so
                // the scan below skips it.
                if (trendGraphWindowInfo.ItemNo[0] == -1 || trendGraphWindowInfo.DataNo[0] == -1)
                {
                    trendGraphWindowInfo.DisplayData[0][(trendCount - 1)] = 0;
                    trend0 = true;
                }
                if (trendGraphWindowInfo.ItemNo[1] == -1 || trendGraphWindowInfo.DataNo[1] == -1)
                {
                    trendGraphWindowInfo.DisplayData[1][(trendCount - 1)] = 0;
                    trend1 = true;
                }
                if (trendGraphWindowInfo.ItemNo[2] == -1 || trendGraphWindowInfo.DataNo[2] == -1)
                {
                    trendGraphWindowInfo.DisplayData[2][(trendCount - 1)] = 0;
                    trend2 = true;
                }

                // set LoggingOffset
                int[] offset = new int[3];
                // GetLoggingDataOffset gives, per series kind, the first position and the number
                // of positions in each entry's unit list that belong to that kind; only positions
                // in [offset, offset+max) are compared, and a max of 0 turns the series off.
                int[] max = new int[3];
                for (int i = 0; i < 3; i++)
                {
                    model.GetLoggingDataOffset(trendGraphWindowInfo.ItemKind[i], ref offset[i], ref max[i]);
                }

                // Once all three series are done the inner loop breaks at once; the outer loop
                // keeps going but finds nothing more.
                foreach (var trendData in trendLogData) // 時刻のデータを表示するループ
                {
                    int logDataCount = 0;
                    foreach (var unitLoggingData in trendData.ProcessUnitLoggingDataList) // 項目一つ分のデータを表示するループ
                    {
                        if (trend0 && trend1 && trend2)
                        {
                            break;
                        }
                        if (!trend0 && offset[0] <= logDataCount && logDataCount < offset[0] + max[0] && max[0] != 0)
                        {
                            if (trendGraphWindowInfo.ItemNo[0] == unitLoggingData.ProcessUnitNo && trendGraphWindowInfo.DataNo[0] == unitLoggingData.ReferenceNo)
                            {
                                // With IsMultiDataNo set, matching values are counted and skipped
                                // until MultiDataNo of them have passed, so MultiDataNo 2 takes
                                // the third match; without it the first match is taken. The
                                // counters carry across the entries of the outer loop.
                                if ((i_CurrentDataCount[0] != trendGraphWindowInfo.MultiDataNo[0]) && (trendGraphWindowInfo.IsMultiDataNo[0]))
                                {
                                    i_CurrentDataCount[0]++;
                                }
                                else
                                {
                                    trendGraphWindowInfo.DisplayData[0][(trendCount - 1)] = unitLoggingData.Data;
                                    trend0 = true;
                                }
                            }
                        }
                        if (!trend1 && offset[1] <= logDataCount && logDataCount < offset[1] + max[1] && max[1] != 0)
                        {
                            if (trendGraphWindowInfo.ItemNo[1] == unitLoggingData.ProcessUnitNo && trendGraphWindowInfo.DataNo[1] == unitLoggingData.ReferenceNo)
                            {
                                if ((i_CurrentDataCount[1] != trendGraphWindowInfo.MultiDataNo[1]) && (trendGraphWindowInfo.IsMultiDataNo[1]))
                                {
                                    i_CurrentDataCount[1]++;
                                }
                                else
                                {
                                    trendGraphWindowInfo.DisplayData[1][(trendCount - 1)] = unitLoggingData.Data;
                                    trend1 = true;
                                }
                            }
                        }
                        if (!trend2 && offset[2] <= logDataCount && logDataCount < offset[2] + max[2] && max[2] != 0)
                        {
                            if (trendGraphWindowInfo.ItemNo[2] == unitLoggingData.ProcessUnitNo && trendGraphWindowInfo.DataNo[2] == unitLoggingData.ReferenceNo)
                            {
                                if ((i_CurrentDataCount[2] != trendGraphWindowInfo.MultiDataNo[2]) && (trendGraphWindowInfo.IsMultiDataNo[2]))
                                {
                                    i_CurrentDataCount[2]++;
                                }
                                else
                                {
                                    trendGraphWindowInfo.DisplayData[2][(trendCount - 1)] = unitLoggingData.Data;
                                    trend2 = true;
                                }
                            }
                        }
                        logDataCount++;
                    }
                }

                // A series whose value was not found is written as 0, so the slot does not keep a
                // stale number.
                if (!trend0)
                {
                    trendGraphWindowInfo.DisplayData[0][(trendCount - 1)] = 0;
                }
                if (!trend1)
                {
                    trendGraphWindowInfo.DisplayData[1][(trendCount - 1)] = 0;
                }
                if (!trend2)
                {
                    trendGraphWindowInfo.DisplayData[2][(trendCount - 1)] = 0;
                }
            }
            else
            {
                // Full rebuild; the current settings are passed back in, so only the data arrays
                // and the count change.
                ChangeTrendGraphCallback(trendGraphWindowInfo);
            }

            // Histogram
            int histoCount = model.DiskLogger.HistoDataCount;
            int histoStartIdx = model.DiskLogger.HistoStartIndex;
            
            histogramWindowInfo.DisplayDataCount = histoCount;

            bool histo = false;
            // Same single-slot rule as the trend, for the one histogram series.
            if (0 < histoCount && histoCount < MAX_LOGDATA)
            {

                IList<LoggingData> histoLogData = model.DiskLogger.LoggingDataQueue[histoStartIdx + histoCount - 1];
                int[] i_CurrentDataCount = new int[] { 0, 0, 0 };

                if (histogramWindowInfo.ItemNo == -1 || histogramWindowInfo.DataNo == -1)
                {
                    histogramWindowInfo.DisplayData[histoCount - 1] = 0;
                    histo = true;
                }

                int logOffset = 0;
                int logCount = 0;
                model.GetLoggingDataOffset(histogramWindowInfo.ItemKind, ref logOffset, ref logCount);
                foreach (var histoData in histoLogData)
                {
                    int logDataCount = 0;
                    foreach (var histoData2 in histoData.ProcessUnitLoggingDataList)
                    {
                        // Same window and multi-data rules as the trend; the break leaves only the
                        // unit list of the current entry.
                        if (!histo && logOffset <= logDataCount && logDataCount < logOffset + logCount && logCount != 0)
                        {
                            if (histogramWindowInfo.ItemNo == histoData2.ProcessUnitNo && histogramWindowInfo.DataNo == histoData2.ReferenceNo)
                            {
                                if ((i_CurrentDataCount[0] != histogramWindowInfo.MultiDataNo) && (histogramWindowInfo.IsMultiDataNo))
                                {
                                    i_CurrentDataCount[0]++;
                                }

                                else
                                {
                                    histogramWindowInfo.DisplayData[histoCount - 1] = histoData2.Data;
                                    histo = true;
                                    break;
                                }
                            }
                        }
                        logDataCount++;
                    }
                }

                if (!histo)
                {
                    histogramWindowInfo.DisplayData[histoCount - 1] = 0;
                }
            }
            else
            {
                ChangeHistoGramCallback(histogramWindowInfo);
            }

            // The notification and both update markers are set on both paths, single slot and full
            // rebuild.
            OnPropertyChanged("TrendGraphDisplayData");
            isUpdateTrendGraph = true;
            isUpdateHistogram = true;
        }
        /// <summary>
        /// Logging errors from the model are passed on unchanged as an ErrorOccured code.
        /// </summary>
        private void ErrorOcceredCallback(object sender, int errorCode)
        {
            if (ErrorOccured != null)
            {
                dispatch.BeginInvoke(ErrorOccured, this, errorCode);
            }
        }

        private void SceneDataReceivedCallback(object sender, SCENE_DATA sceneData)
        {
        }

        /// <summary>
        /// A scene change re-reads units, scene number, title and mode before notifying, then
        /// requests a fresh image.
        /// </summary>
        private void ChangeSceneAskCallback(object sender, int sceneNo)
        {
            SetCurrentSensor();

            if (SceneDataChanged != null)
            {
                dispatch.BeginInvoke(SceneDataChanged, this, new EventArgs());
            }

            model.UpdateImageData();
        }

        /// <summary>
        /// Mode 2 restarts logging data transfer and measure logging and, when image saving is on,
        /// image logging; every mode refreshes state and notifies.
        /// </summary>
        private void ChangeRunModeAskCallback(object sender, int runMode)
        {
            SetCurrentSensor();

            if (runMode == 2 && loggingEnabled)
            {
                // モード切り替え時にもロギングデータは継続して取得する
                model.BeginTransLoggingData();
                model.BeginLoggingMeasure();
                if (ImageLoggingFileSave)
                {
                    model.BeginTransLoggingImage();
                    model.BeginLoggingImage();
                }
            }

            if (RunModeChanged != null)
            {
                dispatch.BeginInvoke(RunModeChanged, this, new EventArgs());
            }

            model.UpdateImageData();
        }

        /// <summary>
        /// Re-reads the unit lists and registers logging info again, then requests a fresh image.
        /// </summary>
        private void ChangeUnitAskCallback(object sender)
        {
            RegisterUnitInfo(true);
            model.UpdateImageData();
        }

        /// <summary>
        /// Reads units (registering logging info), scene number, scene title and run mode from the
        /// sensor. A failed title read sets SceneTitle to null. Run and remote-without-image map to
        /// 1, adjust and setup-without-image map to 2, and all others to 0; the setter passes that
        /// on to the model.
        /// </summary>
        private void SetCurrentSensor()
        {
            RegisterUnitInfo(true);

            int sceneNoiknoii = 0;
            model.GetCurrentSceneNoAsync(out sceneNoiknoii);
            SceneNo = sceneNoiknoii;

            string sceneName = "";
            int pnReturn = model.VisionComm.GetSceneName(SceneNo, out sceneName);
            if (pnReturn == 0)
            {
                SceneTitle = sceneName.ToCharArray();
            }
            else
            {
                SceneTitle = null;
            }

            SMComm.RunMode runMode;
            model.GetRunModeAsync(out runMode);
            if (runMode == SMComm.RunMode.Run || runMode == SMComm.RunMode.RemoteWithNoImage)
            {
                OperationMode = 1;
            }
            else if (runMode == SMComm.RunMode.Adjust || runMode == SMComm.RunMode.SetupWithNoImage)
            {
                OperationMode = 2;
            }
            else
            {
                OperationMode = 0;
            }
        }

        /// <summary>
        /// Rebuilds the unit lists without registering logging info.
        /// </summary>
        public void ReflectItemList()
        {
            RegisterUnitInfo(false);
        }

        public delegate void ErrorCodeEventHandler(object sender, int errorCode);
        private delegate void TextDataRecievedEventHandler(object sender, DISP_DATA dispData);

        /// <summary>
        /// Resets every UnitJudge slot to NC, then asks for camera, measurement, preceding and
        /// output units in turn, stopping at the first failure. Only when all four succeed are the
        /// lists replaced, in the fixed order camera, preceding, measurement, output that every
        /// group index here assumes. Exceptions are swallowed and leave whatever state was reached.
        /// </summary>
        private void RegisterUnitInfo(bool isRegisterLoggingInfo)
        {
            try
            {
                lock (lockRegisterUnitInfo)
                {
                    for (int i = 0; i < UnitJudge.Count(); i++)
                    {
                        UnitJudge[i] = TYPE_JUDGE.JUDGE_NC;
                    }


                    SMComm.ItemInfo item = new SMComm.ItemInfo();
                    List<SMComm.ItemInfo> items = new List<SMComm.ItemInfo>();
                    List<SMComm.ItemInfo> items2 = new List<SMComm.ItemInfo>();
                    List<SMComm.ItemInfo> items3 = new List<SMComm.ItemInfo>();

                    List<string> cameraItemSample = new List<string>();
                    List<string> precednigItems = new List<string>();
                    List<string> measureItems = new List<string>();
                    List<string> outputItems = new List<string>();

                    List<string> cameraItemSampleTitle = new List<string>();
                    List<string> precednigItemsTitle = new List<string>();
                    List<string> measureItemsTitle = new List<string>();
                    List<string> outputItemsTitle = new List<string>();

                    int nReturn;

                    nReturn = model.VisionComm.GetProcUnitInfo((int)SMComm.ProcUnitInfoKindsOption.Camera, out item);// カメラのIdentを出す
                    if (nReturn == SMComm.CommErr.Normal)
                    {
                        nReturn = model.VisionComm.GetMeasureItemInfo(out items); // 計測単位の数を知る
                        if (nReturn == SMComm.CommErr.Normal)
                        {
                            nReturn = model.VisionComm.GetPreItemInfo(out items2);// プリ計測単位の数を知る
                            if (nReturn == SMComm.CommErr.Normal)
                            {
                                nReturn = model.VisionComm.GetOutItemInfo(out items3);// 計測Out単位の数を知る
                                if (nReturn == SMComm.CommErr.Normal)
                                {
                                    cameraItemSample.Add(item.Name);
                                    cameraItemSampleTitle.Add(item.Title);
                                    foreach (var it in items2)
                                    {
                                        precednigItems.Add(it.Name);
                                        precednigItemsTitle.Add(it.Title);
                                    }
                                    foreach (var it in items)
                                    {
                                        measureItems.Add(it.Name);
                                        measureItemsTitle.Add(it.Title);
                                    }
                                    foreach (var it in items3)
                                    {
                                        outputItems.Add(it.Name);
                                        outputItemsTitle.Add(it.Title);
                                    }
                                    ProcessingItems.Clear();
                                    ProcessingTitles.Clear();
                                    ProcessingItems.Add(cameraItemSample);
                                    ProcessingTitles.Add(cameraItemSampleTitle);
                                    ProcessingItems.Add(precednigItems);
                                    ProcessingTitles.Add(precednigItemsTitle);
                                    ProcessingItems.Add(measureItems);
                                    ProcessingTitles.Add(measureItemsTitle);
                                    ProcessingItems.Add(outputItems);
                                    ProcessingTitles.Add(outputItemsTitle);
                                }
                            }
                        }
                    }

                    // Any failed query empties both lists, so callers see no units rather than a
                    // mix of old and new ones.
                    if (nReturn != SMComm.CommErr.Normal)
                    {
                        ProcessingItems.Clear();
                        ProcessingTitles.Clear();
                    }
                    // Logging info is registered even after a failed query, with the lists empty
                    // in that case; the camera group is not passed.
                    if (isRegisterLoggingInfo)
                    {
                        model.RegisterLoggingInfo(precednigItems, measureItems, outputItems);
                    }
                }
            }

            catch
            {
            }
        }

        /// <summary>
        /// Handles scene transfers started by the sensor: 4881 loads a file into sensor scene
        /// para1, and 4880 saves that scene to a file; para2 names the file. The reply is 8 bytes,
        /// the handled command (0 when unknown) then 0 or ERR_COMMON, each a 4-byte int. A
        /// successful load replies 4881, 0; a missing file makes LoadScene return -1 and the reply
        /// 4881, -1000.
        /// </summary>
        private void SendOptionalCmmDataCallback(object sender, int commandID, int exeCommandID, int para1, string para2)
        {
            int[] status = new int[2]; 
            int updateResult = 0; 
            
            switch (exeCommandID)
                {
                    case CmdUploadScnData: // シーンデータ受信指令
                        status[0] = CmdUploadScnData;
                        try
                        {
                            string dataPath;
                            CreateDataDirPath(para2, out dataPath);

                            updateResult = LoadScene(para1, dataPath);
                        }
                        catch
                        {
                            updateResult = -1;
                        }
                        break;

                    case CmdDwloadScnData: // シーンデータ送信指令
                        status[0] = CmdDwloadScnData;
                        try
                        {
                            string dataPath;
                            CreateDataDirPath(para2, out dataPath);

                            updateResult = SaveScene(para1, dataPath);
                        }
                        catch
                        {
                            updateResult = -1;
                        }
                        break;
                    default:
                        status[0] = 0;
                        updateResult = -1;
                        break;
                }

                status[1] = (updateResult != 0) ? ERR_COMMON : 0; // 返値を取得し、ユーザー定義エラー

                // BitConverter writes both words in the machine's byte order.
                byte[] status2 = new byte[8];

                Array.Copy(BitConverter.GetBytes(status[0]), 0, status2, 0, 4);
                Array.Copy(BitConverter.GetBytes(status[1]), 0, status2, 4, 4);
                model.VisionComm.SendData(commandID, status2); // センサに応答を返す
        }

        /// <summary>
        /// Builds the scene file path under the user's Personal folder and a per-sensor subfolder,
        /// using SENSOR0 when the name cannot be read. An empty name becomes Scene.scn. The
        /// extension check is case-sensitive and uses the name as given, so "sub\\a.SCN" becomes
        /// "a.scn" and "b.txt" becomes "b.scn".
        /// </summary>
        private void CreateDataDirPath(string fileName, out string dirPath)
        {
            string sensorName;
            int nReturn = GetSensorName(out sensorName);
            if (0 != nReturn)
            {
                sensorName = "SENSOR0";

            }
            string appDataPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (fileName == string.Empty)
            {
                fileName = "Scene.scn";
            }
            else
            {
                string ext = Path.GetExtension(fileName);
                // Any directory part of the given name is dropped, so the file stays in the SCN
                // folder, and any extension other than .scn is replaced.
                fileName = Path.GetFileName(fileName.Replace('\\', '/'));
                if (ext != ".scn")
                {
                    fileName = Path.GetFileNameWithoutExtension(fileName) + ".scn";
                }
            }
            dirPath = appDataPath + "\\OMRON FQ\\SDCard\\" + sensorName + "\\SCN\\" + fileName;
        }

        #region PC制御用 //

        //--------------------------
        //	入力メソッド
        //--------------------------	

        public void ProcessListSelectionChanged(object sender, EventArgs e) //  (Ver.2.0変更)
        {

            // The parent node's index is the group and the node's own index the unit; top-level
            // nodes have no parent and are ignored. The group is remapped 0 to 1, 1 to 2, 2 to 0,
            // others unchanged, and sent plus one, so parent 0 sends 2, parent 2 sends 1 and
            // parent 3 sends 4.
            System.Windows.Forms.TreeView _lb = sender as System.Windows.Forms.TreeView;
            if (_lb == null || _lb.SelectedNode == null || _lb.SelectedNode.Parent == null)
            {
                return;
            }

            _currentItemFlag = (uint)_lb.SelectedNode.Parent.Index;
            _currentUnitNo = (uint)_lb.SelectedNode.Index;

            if (_currentItemFlag == 0)
            {
                _currentItemFlag = 1;
            }
            else if (_currentItemFlag == 1)
            {
                _currentItemFlag = 2;
            }
            else if (_currentItemFlag == 2)
            {
                _currentItemFlag = 0;
            }
            if (_lb != null && _lb.SelectedNode.Parent != null)
            {
                model.SetUnitNo(_currentUnitNo, (_currentItemFlag + 1), _imageFollowFlow, _textFollowFlow);
            }
        }

        /// <summary>
        /// Same remap as the tree handler; the bounds check uses the unmapped itemKind against
        /// ProcessingItems, so a call before units are loaded sends nothing but still stores the
        /// selection.
        /// </summary>
        public void FlowListSelectionChangedCallback(int itemKind, int itemNo)
        {
            _currentItemFlag = (uint)itemKind;
            _currentUnitNo = (uint)itemNo;

            if (_currentItemFlag == 0)
            {
                _currentItemFlag = 1;
            }
            else if (_currentItemFlag == 1)
            {
                _currentItemFlag = 2;
            }
            else if (_currentItemFlag == 2)
            {
                _currentItemFlag = 0;
            }

            if (ProcessingItems.Count > itemKind && itemNo < ProcessingItems[itemKind].Count)
            {
                if (ProcessingItems[itemKind][itemNo] != null)
                {
                    model.SetUnitNo(_currentUnitNo, (_currentItemFlag + 1), _imageFollowFlow, _textFollowFlow);
                }
            }
        } 

        /// <summary>
        /// When text follows the flow, the unit number and remapped flag of the last selection
        /// replace the caller's values before the setting is sent.
        /// </summary>
        public void TextWindowSettingChanged(TEXT_WINDOW_INFO TextDispInfo)
        {
            if (_textFollowFlow)
            {
                TextDispInfo.unitNo = _currentUnitNo;
                TextDispInfo.itemFlag = _currentItemFlag;
            }
            model.SetTextWindowDispSetting(TextDispInfo);
        }

        /// <summary>
        /// The display mode depends on OperationMode: 2 uses the setup choice and any other mode
        /// the run choice. An out-of-range choice sends no setting at all, and the unit selection
        /// is not sent either.
        /// </summary>
        public void ImageWindowSettingChanged(IMAGE_WINDOW_INFO ImageDispInfo)
        {
            if (_imageFollowFlow)
            {
                ImageDispInfo.unitNo = _currentUnitNo;
                ImageDispInfo.itemFlag = _currentItemFlag;
            }

            if (OperationMode == 2)
            {
                if (updateImageSetup == 0) { model.SetImageWindowDispSetting(ImageDispInfo, SMComm.DispModes.Freeze); }
                else if (updateImageSetup == 1) { model.SetImageWindowDispSetting(ImageDispInfo, SMComm.DispModes.Through); }
            }
            else
            {
                if (updateImageRun == 0) { model.SetImageWindowDispSetting(ImageDispInfo, SMComm.DispModes.NewImage); }
                else if (updateImageRun == 1) { model.SetImageWindowDispSetting(ImageDispInfo, SMComm.DispModes.NGImage); }
            }
        }

        public void ImageWindowDragCallback(int originX, int originY)
        {
            model.ImageWindowDrag(originX, originY);
        }

        public TEXT_WINDOW_INFO TextWindowSettingReceivedCallback()
        {
            return model.DispConfig.TextWindowInfo;
        }

        public IMAGE_WINDOW_INFO ImageWindowSettingReceivedCallback()
        {
            return model.DispConfig.ImageWindowInfo;
        }
        #endregion //


        //--------------------------
        //	LabVIEWからの呼び出し用メソッド
        //--------------------------
        #region LabVIEW制御用

        public void SearchSensors(string myIp)
        {
            // Results arrive later through SearchSensorCallback; a malformed address string throws
            // here before any search starts.
            byte[] ipAddress = StringToByteIp(myIp);
            model.SearchSensorAsync(ipAddress);
        }

        public void IpAutoSetting(List<int> indeces, string myIp)
        {
            // Every index is checked before any entry is collected, so one bad index rejects the
            // whole request; an empty list is rejected too.
            if (indeces.Count == 0)
            {
                throw new IndexOutOfRangeException();
            }
            foreach (var i in indeces)
            {
                if (i < 0 || i >= SensorsInfo.Count)
                {
                    throw new IndexOutOfRangeException();
                }
            }

            List<SMComm.SensorInfo> sensorsInfo2Set = new List<SMComm.SensorInfo>();
            byte[] ipAddress = StringToByteIp(myIp);
            foreach (var i in indeces)
            {
                sensorsInfo2Set.Add(SensorsInfo[i]);
            }
            model.IpAutoSettingAsync(sensorsInfo2Set, ipAddress);
        }

        public void NetworkSetting(int index, string ip, string subnet, string gateway, int option, string myIp)
        {
            if (index < 0 || index >= SensorsInfo.Count)
            {
                throw new IndexOutOfRangeException();
            }

            byte[] myIP = StringToByteIp(myIp);
            byte[] ipAddress = StringToByteIp(ip);
            byte[] subnetMask = StringToByteIp(subnet);
            byte[] defaultGateway = StringToByteIp(gateway);

            // The parsed address, mask and gateway overwrite the selected entry's arrays before
            // the asynchronous call, copying as many bytes as each of those arrays holds.
            SMComm.SensorInfo sensor2Set = SensorsInfo[index];

            Array.Copy(ipAddress, sensor2Set.IPAddress, sensor2Set.IPAddress.Length);
            Array.Copy(subnetMask, sensor2Set.SubnetMask, sensor2Set.SubnetMask.Length);
            Array.Copy(defaultGateway, sensor2Set.Gateway, sensor2Set.Gateway.Length);

            model.NetworkSettingAsync(sensor2Set, option, myIP);
        }

        public void Connect(int index)
        {
            if (index < 0 || index >= SensorsInfo.Count)
            {
                throw new IndexOutOfRangeException();
            }

            // Ignored while connected. Sensor is set before the asynchronous call, and the outcome
            // arrives in ConnectedCallback, which clears Sensor on failure.
            if (!model.IsConnected)
            {
                byte[] myIp = new byte[4]; // IP 0.0.0.0を指定　任意

                Sensor = SensorsInfo[index];
                model.ConnectSensorAsync(Sensor, myIp);
            }

        }

        public void Connect(string IpAddress, string MyIp)
        {
            if (!model.IsConnected)
            {
                byte[] myIp = StringToByteIp(MyIp);
                byte[] ipAddress = StringToByteIp(IpAddress);

                // センサー情報クラスにIPアドレスを格納
                Sensor = new SMComm.SensorInfo();
                Array.Copy(ipAddress, Sensor.IPAddress, Sensor.IPAddress.Length);

                model.ConnectSensorAsync(Sensor, myIp);
            }
        }
        // 計測待機と計測開始切り替え
        public void SetRunMode(int mode)
        {
            // The int is cast straight to RunMode, so callers pass the enum's own values;
            // SetRunMode2 takes 1 and 2 instead.
            model.SetRunModeAsync((SMComm.RunMode)mode);
        }
        // トリガー発行
        public void MeasureClear()
        {
            model.MeasureClearAsync();
        }
        // 計測連続開始
        public void BeginMeasureContinue()
        {
            model.BeginMeasureContinueAsync();
        }
        // 計測連続終了
        public void EndMeasureContinue()
        {
            model.EndMeasureContinueAsync();
        }
        #endregion

        #region PC制御用
        #region プロキシ　メソッド

        /// <summary>
        /// Empties the local trend and histogram buffers and the logger queue before the
        /// asynchronous change, so old-scene values do not appear in the new scene's graphs;
        /// ChangeSceneAskCallback later refreshes the unit lists.
        /// </summary>
        public void ChangeScene(int sceneNo)
        {
            trendGraphWindowInfo.DisplayData = new double[3][];
            trendGraphWindowInfo.DisplayData[0] = new double[MAX_LOGDATA];
            trendGraphWindowInfo.DisplayData[1] = new double[MAX_LOGDATA];
            trendGraphWindowInfo.DisplayData[2] = new double[MAX_LOGDATA];
            histogramWindowInfo.DisplayData = new double[MAX_LOGDATA];
            model.DiskLogger.ClearLoggingDataQueue();
            trendGraphWindowInfo.DisplayDataCount = 0;
            histogramWindowInfo.DisplayDataCount = 0;
            isUpdateTrendGraph = true;
            isUpdateHistogram = true;
            model.ChangeSceneAsync(sceneNo);
        }

        /// <summary>
        /// New arrays replace the old ones, so a caller still holding the previous arrays keeps
        /// their values; the model's trend data is cleared as well.
        /// </summary>
        public void ClearTrendGraphCallback()
        {
            trendGraphWindowInfo.DisplayData = new double[3][];
            trendGraphWindowInfo.DisplayData[0] = new double[MAX_LOGDATA];
            trendGraphWindowInfo.DisplayData[1] = new double[MAX_LOGDATA];
            trendGraphWindowInfo.DisplayData[2] = new double[MAX_LOGDATA];

            model.ClearTrendData();
            trendGraphWindowInfo.DisplayDataCount = 0;
        }

        /// <summary>
        /// Takes over the caller's settings, then refills the existing or newly made arrays from
        /// the model's stored trend data. A series passes its MultiDataNo only when IsMultiDataNo
        /// is set, otherwise 0. LoggingDataReceivedCallback also uses this for full rebuilds.
        /// </summary>
        public void ChangeTrendGraphCallback(TRENDGRAPH_WINDOW_INFO _trendgraphwindowInfo)
        {
            trendGraphWindowInfo = _trendgraphwindowInfo;
            if (trendGraphWindowInfo.DisplayData == null)
            {
                trendGraphWindowInfo.DisplayData = new double[3][];
                trendGraphWindowInfo.DisplayData[0] = new double[MAX_LOGDATA];
                trendGraphWindowInfo.DisplayData[1] = new double[MAX_LOGDATA];
                trendGraphWindowInfo.DisplayData[2] = new double[MAX_LOGDATA];
            }

            double[][] temp = model.CreateTrendData(trendGraphWindowInfo.ItemKind, trendGraphWindowInfo.ItemNo, trendGraphWindowInfo.DataNo, new int[] { trendGraphWindowInfo.IsMultiDataNo[0] ? trendGraphWindowInfo.MultiDataNo[0] : 0, trendGraphWindowInfo.IsMultiDataNo[1] ? trendGraphWindowInfo.MultiDataNo[1] : 0, trendGraphWindowInfo.IsMultiDataNo[2] ? trendGraphWindowInfo.MultiDataNo[2] : 0 });
            trendGraphWindowInfo.DisplayDataCount = model.DiskLogger.TrendDataCount;
            temp[0].CopyTo(trendGraphWindowInfo.DisplayData[0], 0);
            temp[1].CopyTo(trendGraphWindowInfo.DisplayData[1], 0);
            temp[2].CopyTo(trendGraphWindowInfo.DisplayData[2], 0);
        }

        public void ClearHistoGramCallback()
        {
            histogramWindowInfo.DisplayData = new double[MAX_LOGDATA];
            model.ClearHistoData();
            histogramWindowInfo.DisplayDataCount = 0;
        }

        /// <summary>
        /// Unlike the trend version, the data array is always replaced, so an array supplied by the
        /// caller is never written to.
        /// </summary>
        public void ChangeHistoGramCallback(HISTOGRAM_WINDOW_INFO _histogramwindowInfo)
        {
            histogramWindowInfo = _histogramwindowInfo;

            histogramWindowInfo.DisplayData = new double[MAX_LOGDATA];

            double[] temp = model.CreateHistoData(histogramWindowInfo.ItemKind, histogramWindowInfo.ItemNo, histogramWindowInfo.DataNo, (histogramWindowInfo.IsMultiDataNo ? histogramWindowInfo.MultiDataNo : 0));
            histogramWindowInfo.DisplayDataCount = model.DiskLogger.HistoDataCount;
            temp.CopyTo(histogramWindowInfo.DisplayData, 0);
        }
        //--------------------------
        //	PC制御向け
        //--------------------------
        #endregion
        #endregion
        #region 計測単位

        #region プロキシ　メソッド

        public void RemoveMeasureItem2(int itemNo)
        {
            model.RemoveMeasureItem(itemNo);
        }
        public void AddMeasureItem2(string itemName)
        {
            model.AddMeasureItem(itemName);
        }
        public void BeginLoggingImage()
        {
            model.BeginLoggingImage();
        }
        public void EndLoggingImage()
        {
            model.EndLoggingImage();
        }
        public void ClearLoggingImage()
        {
            model.ClearLoggingImage();
        }
        #endregion

        #endregion
        #region VisionComm

        #region PC制御向け
        public int DisconnectSensor()
        {
            return model.DisconnectSensor();

        }
        // ここに指定した計測単位の項目名に対応するTitle（項目名称）を返す
        public string GetItemTitleString(int itemKind, int itemNo)
        {
            // ProcessingTitles is tried first; if that yields an empty title, the unit name is
            // looked up in the string table with index -1. Out-of-range indexes give an empty
            // string, and exceptions are swallowed.
            string getitemtitle = "";
            try
            {
                if ((ProcessingTitles.Count > itemKind) &&
                    (ProcessingTitles[itemKind].Count > itemNo))
                {
                    getitemtitle = ProcessingTitles[itemKind][itemNo];
                }
                if ((getitemtitle == "") &&
                    (ProcessingItems.Count > itemKind) &&
                    (ProcessingItems[itemKind].Count > itemNo))
                {
                    // 計測単位文字列ファイルから検索
                    getitemtitle = SensorStringTable.LookUp(ProcessingItems[itemKind][itemNo], 0, -1);
                }
            }
            catch (Exception)
            {

            }
            return getitemtitle;
        }

        #endregion
        #region 結果取得メソッド

        public int ClearMeasureResult()
        {
            return model.VisionComm.ClearMeasureResult();
        }

        // アウトプットの結果が返ってくる
        public int GetMeasureOut()
        {
            // Returns the value written to the out parameter, not the status of the call.
            int nReturn = -1;
            model.VisionComm.GetMeasureOut(out nReturn);
            return nReturn;
        }

        #endregion
 

        public int UpdateImageData()
        {
            return model.VisionComm.UpdateImageData();
        }


        // QTP撮像指令
        public int Imaging()
        {
            return model.VisionComm.Imaging();
        }

        // QTP計測指令
        public int Measure()
        {
            return model.VisionComm.Measure();
        }

        // QTP過去画像計測指令
        public int ReMeasure(int preImageNo)
        {
            return model.VisionComm.Measure(preImageNo);
        }

        public int ReMeasure(string imagefileName)
        {
            byte[] res = new byte[0];
            // Reads the whole image file and measures it; a missing file throws instead of
            // returning a code.
            res = File.ReadAllBytes(imagefileName);
            return model.VisionComm.Measure(res);
        }
        // 指定したプリ画像をファイル保存
        public int SaveImage(int preImageNo, string fileName)
        {
            byte[] imgData = new byte[0];
            // The file is written only on a normal result; the status is returned either way.
            int nReturn = model.VisionComm.SaveImage(preImageNo, out imgData);

            if (nReturn == SMComm.CommErr.Normal)
            {
                File.WriteAllBytes(fileName, imgData);
            }
            return nReturn;
        }

        public int SetMeasureOut(int mode)
        {
            return model.VisionComm.SetMeasureOut(mode);
        }

        public int MeasureItemJudge(int itemNo)
        {
            // 計測単位の位置を割り出す
            int coefficient = (int)(_measureUnitJudge.cameraCount + _measureUnitJudge.positionCount);
            int index = coefficient + itemNo;
            int end = coefficient + (int)_measureUnitJudge.measureCount - 1;
            if (index < coefficient || index > end)
            {
                return -1;
            }

            return (int)UnitJudge[index];
        }

        public int PositionItemJudge(int itemNo)
        {
            // 位置決め単位の位置を割り出す
            int index = (int)_measureUnitJudge.cameraCount  + itemNo;
            int end = (int)_measureUnitJudge.cameraCount + (int)_measureUnitJudge.positionCount - 1;
            if (index < _measureUnitJudge.cameraCount || index > end)
            {
                return -1;
            }

            return (int)UnitJudge[index];
        }

        #endregion
        #region SensorViewModel Data

        // 画像更新処理時、再読み込めるように通知合わせる
        public int RefreshImageWindow()
        {
            // Forces a re-read of DisplayImage without changing it; always returns 0.
            OnPropertyChanged("DisplayImage");
            return 0;
        }

        #endregion
        #region Backup Data

        // シーンデータ読み込み
        public int LoadScene(int sceneNo, string fileName)
        {
            // Returns -1 without contacting the sensor when the file is missing; after a
            // successful load the cached scene state is refreshed only when the loaded scene is
            // the current one.
            if (!File.Exists(fileName))
            {
                return -1;
            }
            byte[] res = new byte[0];
            res = File.ReadAllBytes(fileName);
            int nReturn = model.VisionComm.SetSceneData(sceneNo, res);

            if (nReturn == SMComm.CommErr.Normal)
            {
                int currentSceneNo = 0;
                model.VisionComm.GetCurrentSceneNo(out currentSceneNo);
                if (sceneNo == currentSceneNo) // 移し変えたシーンが現在のと同じの場合、現在のシーン番号情報を更新
                {
                    SetCurrentSensor();
                }
            }

            return nReturn;

        }

        // シーンデータ保存
        public int SaveScene(int sceneNo, string fileName)
        {
            // Paths built by CreateDataDirPath can point at a per-sensor folder that does not
            // exist yet, so the directory is created before the data is fetched.
            if (!Directory.Exists(Path.GetDirectoryName(fileName)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            }
            byte[] sceneData = new byte[0];
            int nReturn = model.VisionComm.GetSceneData(sceneNo, out sceneData);

            if (nReturn == SMComm.CommErr.Normal)
            {
                File.WriteAllBytes(fileName, sceneData);
            }

            return nReturn;
        }

        // バックアップデータ一式読み込み
        public int LoadBackupData(string fileName)
        {
            byte[] res = new byte[0];
            res = File.ReadAllBytes(fileName);
            // A successful backup restore refreshes units, scene and mode, since the current scene
            // may differ afterwards.
            int nReturn = model.VisionComm.SetSensorAllData(res);

            if (nReturn == SMComm.CommErr.Normal)
            {
                SetCurrentSensor(); // バックアップデータの現在のシーン情報を保持
            }

            return nReturn;
        }

        // シーングループ読み込み
        public int LoadSceneGroup(string fileName)
        {
            byte[] res = new byte[0];
            res = File.ReadAllBytes(fileName);
            int nReturn = model.VisionComm.SetSceneGroupData(res);

            if (nReturn == SMComm.CommErr.Normal)
            {
                SetCurrentSensor();// シーングループの現在のシーン情報を保持
            }


            return nReturn;
        }

        // システムデータ読み込み
        public int LoadSystemData(string fileName)
        {
            byte[] res = new byte[0];
            res = File.ReadAllBytes(fileName);
            // System data loading does not refresh the cached scene or unit state.
            int nReturn = model.VisionComm.SetSensorSystemData(res);
            return nReturn;
        }

        // バックアップデータを一式保存
        public int SaveBackupData(string fileName)
        {
            byte[] sensorData = new byte[0];
            int nReturn = model.VisionComm.GetSensorAllData(out sensorData);

            if (nReturn == SMComm.CommErr.Normal)
            {
                File.WriteAllBytes(fileName, sensorData);
            }

            return nReturn;
        }

        // バックアップメモリに設定内容を保存
        public int SaveData()
        {
            return model.VisionComm.SaveSensorSettings();
        }

        // シーングループデータ保存
        public int SaveSceneGroup(string fileName)
        {
            byte[] sceneGroupData = new byte[0];
            int nReturn = model.VisionComm.GetSceneGroupData(out sceneGroupData);

            if (nReturn == SMComm.CommErr.Normal)
            {
                File.WriteAllBytes(fileName, sceneGroupData);
            }

            return nReturn;
        }

        // システムデータ保存
        public int SaveSystemData(string fileName)
        {
            byte[] systemData = new byte[0];
            int nReturn = model.VisionComm.GetSensorSystemData(out systemData);

            if (nReturn == SMComm.CommErr.Normal)
            {
                File.WriteAllBytes(fileName, systemData);
            }

            return nReturn;
        }

        // キャリブレーションデータ読み込み
        public int LoadCalibration(int calibrationNo, string fileName)
        {
            byte[] res = new byte[0];
            // Unlike LoadScene, a missing file throws here rather than returning -1.
            res = File.ReadAllBytes(fileName);

            return model.VisionComm.SetCalibrationData(calibrationNo, res);

        }

        // キャリブレーショングループ読み込み
        public int LoadCalibrationGroup(string fileName)
        {
            byte[] res = new byte[0];
            res = File.ReadAllBytes(fileName);

            int nReturn = model.VisionComm.SetCalibrationGroupData(res);

            return nReturn;
        }

        // キャリブレーションデータ保存
        public int SaveCalibration(int calibrationNo, string fileName)
        {
            byte[] sceneData = new byte[0];
            int nReturn = model.VisionComm.GetCalibrationData(calibrationNo, out sceneData);

            if (nReturn == SMComm.CommErr.Normal)
            {
                File.WriteAllBytes(fileName, sceneData);
            }

            return nReturn;
        }

        // キャリブレーショングループデータ保存
        public int SaveCalibrationGroup(string fileName)
        {
            byte[] sceneGroupData = new byte[0];
            int nReturn = model.VisionComm.GetCalibrationGroupData(out sceneGroupData);

            if (nReturn == SMComm.CommErr.Normal)
            {
                File.WriteAllBytes(fileName, sceneGroupData);
            }

            return nReturn;
        }

        // 画像辞書データ読み込み
        public int LoadDictionary(int dictionaryNo, string fileName)
        {
            byte[] res = new byte[0];
            res = File.ReadAllBytes(fileName);

            return model.VisionComm.SetDictionaryData(dictionaryNo, res);

        }

        // 画像辞書グループ読み込み
        public int LoadDictionaryGroup(string fileName)
        {
            byte[] res = new byte[0];
            res = File.ReadAllBytes(fileName);

            int nReturn = model.VisionComm.SetDictionaryGroupData(res);

            return nReturn;
        }

        // 画像辞書データ保存
        public int SaveDictionary(int dictionaryNo, string fileName)
        {
            byte[] sceneData = new byte[0];
            int nReturn = model.VisionComm.GetDictionaryData(dictionaryNo, out sceneData);

            if (nReturn == SMComm.CommErr.Normal)
            {
                File.WriteAllBytes(fileName, sceneData);
            }

            return nReturn;
        }

        // 画像辞書群データ保存
        public int SaveDictionaryGroup(string fileName)
        {
            byte[] sceneGroupData = new byte[0];
            int nReturn = model.VisionComm.GetDictionaryGroupData(out sceneGroupData);

            if (nReturn == SMComm.CommErr.Normal)
            {
                File.WriteAllBytes(fileName, sceneGroupData);
            }

            return nReturn;
        }

        #endregion
        #region Tab2

        #region 計測単位
        public int AssignMeasureItem(string itemident)
        {
            string actualItemname = "";

            // Translates the public ident to the sensor's item name; -1 when the ident is unknown,
            // otherwise the sensor's add result.
            int nReturn = PublishedDataIdentTable.MeasureItemIdentLookUp(itemident, ref actualItemname);
            if (nReturn == -1)
            {
                return -1;
            }
            nReturn = model.VisionComm.AddMeasureItem(actualItemname);

            return nReturn;
        }
        public int AssignPositionItem(string itemident)
        {
            string actualItemname = "";

            int nReturn = PublishedDataIdentTable.PositionItemIdentLookUp(itemident, ref actualItemname);
            if (nReturn == -1)
            {
                return -1;
            }
            nReturn = model.VisionComm.AddPrecedingItem(actualItemname);

            return nReturn;
        }

        public int DeleteMeasureItem(int itemNo)
        {
            int nReturn = model.VisionComm.RemoveMeasureItem(itemNo);

            return nReturn;
        }

        public int DeletePositionItem(int itemNo)
        {
            int nReturn = model.VisionComm.RemovePrecedingItem(itemNo);

            return nReturn;
        }

        public int CopyMeasureItem(int itemNo)
        {
            int nReturn = model.VisionComm.CopyMeasureItem(itemNo);
            return nReturn;
        }

        public int CopyPositionItem(int itemNo)
        {
            int nReturn = model.VisionComm.CopyPrecedingItem(itemNo);

            return nReturn;
        }

        public int MeasureItemCount()
        {
            int itemCount = 0;
            if (ProcessingItems.Count > (int)LoggingItemKind.MEASUREMENT)
            {
                itemCount = ProcessingItems[(int)LoggingItemKind.MEASUREMENT].Count;
            }
            return itemCount;
        }
        public int PositionItemCount()
        {
            int itemCount = 0;
            if (ProcessingItems.Count > (int)LoggingItemKind.PREPROCESS)
            {
                itemCount = ProcessingItems[(int)LoggingItemKind.PREPROCESS].Count;
            }
            return itemCount;
        }

        public int TeachMeasureItem(int itemNo)
        {
            SMComm.UnitInfo unitInfo = new SMComm.UnitInfo();
            // Teach runs begin editing, register the current model, then confirm; each step runs
            // only when the previous one returned Normal, and the first failing code is returned.
            int nReturn = model.VisionComm.BeginSettingParameter(itemNo, SMComm.ItemKinds.MeasureItem, out unitInfo); // 編集開始
            if (nReturn == SMComm.CommErr.Normal)
            {
                nReturn = model.VisionComm.ExecTeach(unitInfo);// 現在の型を登録
            }

            if (nReturn == SMComm.CommErr.Normal)
            {
                nReturn = model.VisionComm.EndSettingParameter(unitInfo);//編集確定
            }

            return nReturn;
        }

        public int TeachPositionItem(int itemNo)
        {
            SMComm.UnitInfo unitInfo = new SMComm.UnitInfo();
            int nReturn = model.VisionComm.BeginSettingParameter(itemNo, SMComm.ItemKinds.PrecedingItem, out unitInfo); // 編集開始
            if (nReturn == SMComm.CommErr.Normal)
            {
                nReturn = model.VisionComm.ExecTeach(unitInfo);// 現在の型を登録
            }

            if (nReturn == SMComm.CommErr.Normal)
            {
                nReturn = model.VisionComm.EndSettingParameter(unitInfo);//編集確定
            }

            return nReturn;
        }
        #endregion

        #region シーン
        public int ChangeScene2(int sceneNo)
        {

            int nReturn = model.VisionComm.ChangeScene(sceneNo);

            return nReturn;
        }

        public int ClearScene(int sceneNo)
        {

            int nReturn = model.VisionComm.ClearScene(sceneNo);

            return nReturn;
        }

        public int CopyScene(int srcSceneNo, int destSceneNo)
        {
            int nReturn = model.VisionComm.CopyScene(srcSceneNo, destSceneNo);

            return nReturn;
        }

        public int SceneCount()
        {
            int sceneCount = 0;
            model.VisionComm.GetSceneCount(out sceneCount);

            return sceneCount;
        }

        public int CurrentSceneNo()
        {
            int sceneNo = -1;
            model.VisionComm.GetCurrentSceneNo(out sceneNo);

            return sceneNo;
        }

        public string SceneTitle2(int sceneNo)
        {
            string sceneTitle = null;
            model.VisionComm.GetSceneName(sceneNo, out sceneTitle);

            return sceneTitle;
        }

        public int SetSceneTitle(int sceneNo, string sceneTitle)
        {
            int nReturn = model.VisionComm.SetSceneName(sceneNo, sceneTitle);

            if (nReturn == SMComm.CommErr.Normal)
            {
                if (sceneNo == SceneNo)
                {
                    SceneTitle = sceneTitle.ToCharArray();
                    OnPropertyChanged("SceneTitle");
                }
            }

            return nReturn;
        }

        #endregion


        #region 調整項目編集メソッド
        public int GetCameraParameter(int dataNo, out int data)
        {
            // Each camera read or write is wrapped in Begin and End calls; the method returns the
            // status of the inner call.
            model.VisionComm.BeginSettingCamera();
            int nReturn = model.VisionComm.GetCameraParameter(dataNo, out data);
            model.VisionComm.EndSettingCamera();
            return nReturn;
        }
        public int GetCameraParameter(int dataNo, out double data)
        {
            model.VisionComm.BeginSettingCamera();
            int nReturn = model.VisionComm.GetCameraParameter(dataNo, out data);
            model.VisionComm.EndSettingCamera();
            return nReturn;
        }
        public int GetCameraParameter(int dataNo, out string data)
        {
            model.VisionComm.BeginSettingCamera();
            int nReturn = model.VisionComm.GetCameraParameter(dataNo, out data);
            model.VisionComm.EndSettingCamera();
            return nReturn;
        }

        public int GetMeasItemParameter(int itemNo, int dataNo, out int data)
        {
            SMComm.UnitInfo unitInfo;
            // Each item read opens an edit session for the unit and closes it afterwards; the
            // returned status is that of the Get call.
            model.VisionComm.BeginSettingParameter(itemNo, SMComm.ItemKinds.MeasureItem, out unitInfo);
            int nReturn = model.VisionComm.GetItemParameter(unitInfo, dataNo, out data);
            model.VisionComm.EndSettingParameter(unitInfo);
            return nReturn;
        }
        public int GetMeasItemParameter(int itemNo, int dataNo, out double data)
        {
            SMComm.UnitInfo unitInfo;
            model.VisionComm.BeginSettingParameter(itemNo, SMComm.ItemKinds.MeasureItem, out unitInfo);
            int nReturn = model.VisionComm.GetItemParameter(unitInfo, dataNo, out data);
            model.VisionComm.EndSettingParameter(unitInfo);
            return nReturn;
        }
        public int GetMeasItemParameter(int itemNo, int dataNo, out string data, int type)
        {
            int nReturn = 0;
            SMComm.UnitInfo unitInfo;
            model.VisionComm.BeginSettingParameter(itemNo, SMComm.ItemKinds.MeasureItem, out unitInfo);
            // Type 0 reads the value as a plain string; any other type uses the Unicode variant.
            if (type == 0)
            {
                nReturn = model.VisionComm.GetItemParameter(unitInfo, dataNo, out data);
            }
            else
            {
                nReturn = model.VisionComm.GetItemParameterUnicode(unitInfo, dataNo, out data);
            }

            model.VisionComm.EndSettingParameter(unitInfo);
            return nReturn;
        }

        public int GetPreItemParameter(int itemNo, int dataNo, out int data)
        {
            SMComm.UnitInfo unitInfo;
            model.VisionComm.BeginSettingParameter(itemNo, SMComm.ItemKinds.PrecedingItem, out unitInfo);
            int nReturn = model.VisionComm.GetItemParameter(unitInfo, dataNo, out data);
            model.VisionComm.EndSettingParameter(unitInfo);
            return nReturn;
        }
        public int GetPreItemParameter(int itemNo, int dataNo, out double data)
        {
            SMComm.UnitInfo unitInfo;
            model.VisionComm.BeginSettingParameter(itemNo, SMComm.ItemKinds.PrecedingItem, out unitInfo);
            int nReturn = model.VisionComm.GetItemParameter(unitInfo, dataNo, out data);
            model.VisionComm.EndSettingParameter(unitInfo);
            return nReturn;
        }
        public int GetPreItemParameter(int itemNo, int dataNo, out string data, int type)
        {
            int nReturn = 0;
            SMComm.UnitInfo unitInfo;
            model.VisionComm.BeginSettingParameter(itemNo, SMComm.ItemKinds.PrecedingItem, out unitInfo);
            if (type == 0)
            {
                nReturn = model.VisionComm.GetItemParameter(unitInfo, dataNo, out data);
            }
            else
            {
                nReturn = model.VisionComm.GetItemParameterUnicode(unitInfo, dataNo, out data);
            }
            model.VisionComm.EndSettingParameter(unitInfo);
            return nReturn;
        }

        public int GetOutItemParameter(string ident, int dataNo, out int data)
        {
            SMComm.UnitInfo unitInfo;
            // Output units are addressed by the ident's position in the output group; IndexOf
            // yields -1 when the ident is not listed, and that -1 is passed on as the unit number.
            model.VisionComm.BeginSettingParameter(ProcessingItems[(int)LoggingItemKind.OUTPUT].IndexOf(ident), SMComm.ItemKinds.OutputItem, out unitInfo);
            int nReturn = model.VisionComm.GetItemParameter(unitInfo, dataNo, out data);
            model.VisionComm.EndSettingParameter(unitInfo);
            return nReturn;
        }
        public int GetOutItemParameter(string ident, int dataNo, out double data)
        {
            SMComm.UnitInfo unitInfo;
            model.VisionComm.BeginSettingParameter(ProcessingItems[(int)LoggingItemKind.OUTPUT].IndexOf(ident), SMComm.ItemKinds.OutputItem, out unitInfo);
            int nReturn = model.VisionComm.GetItemParameter(unitInfo, dataNo, out data);
            model.VisionComm.EndSettingParameter(unitInfo);
            return nReturn;
        }
        public int GetOutItemParameter(string ident, int dataNo, out string data, int type)
        {
            int nReturn = 0;
            SMComm.UnitInfo unitInfo;
            model.VisionComm.BeginSettingParameter(ProcessingItems[(int)LoggingItemKind.OUTPUT].IndexOf(ident), SMComm.ItemKinds.OutputItem, out unitInfo);
            if (type == 0)
            {
                nReturn = model.VisionComm.GetItemParameter(unitInfo, dataNo, out data);
            }
            else
            {
                nReturn = model.VisionComm.GetItemParameterUnicode(unitInfo, dataNo, out data);
            }

            model.VisionComm.EndSettingParameter(unitInfo);
            return nReturn;
        }
        public int GetMeasItemFigureData(int itemNo, int figNo, out int[] figure)
        {
            figure = new int[0];

            SMComm.UnitInfo unitInfo;
            model.VisionComm.BeginSettingParameter(itemNo, SMComm.ItemKinds.MeasureItem, out unitInfo);
            byte[] imgData;
            int nReturn = model.VisionComm.GetFigureData(unitInfo, figNo, out imgData);

            if (nReturn == SMComm.CommErr.Normal)
            {
                // The array is sized from the reply length, but the count converted comes from the
                // first two bytes divided by four: a header of 40 converts 10 ints from offset 0,
                // so the header bytes are part of figure[0].
                figure = new int[imgData.Length / 4];
                for (int i = 0; i < BitConverter.ToUInt16(imgData, 0) / 4; i++)
                {
                    figure[i] = BitConverter.ToInt32(imgData, (i * 4));
                }
            }

            model.VisionComm.EndSettingParameter(unitInfo);
            return nReturn;
        }

        public int GetPreItemFigureData(int itemNo, int figNo, out int[] figure)
        {
            figure = new int[0];

            SMComm.UnitInfo unitInfo;
            model.VisionComm.BeginSettingParameter(itemNo, SMComm.ItemKinds.PrecedingItem, out unitInfo);
            byte[] imgData;
            int nReturn = model.VisionComm.GetFigureData(unitInfo, figNo, out imgData);

            if (nReturn == SMComm.CommErr.Normal)
            {
                figure = new int[imgData.Length / 4];
                for (int i = 0; i < BitConverter.ToUInt16(imgData, 0) / 4; i++)
                {
                    figure[i] = BitConverter.ToInt32(imgData, (i * 4));
                }
            }
            model.VisionComm.EndSettingParameter(unitInfo);
            return nReturn;
        }

        public int GetOutItemFigureData(string ident, int figNo, out int[] figure)
        {
            SMComm.UnitInfo unitInfo;
            // Buffer sizes for the output figure: 177 ints, or more when the sensor sends a larger
            // figure.
            byte[] imgData = new byte[680 + 28];// 23線分 + 8図形+19点分ぶんのと図形番号 を抽出する
            figure = new int[177];

            model.VisionComm.BeginSettingParameter(ProcessingItems[(int)LoggingItemKind.OUTPUT].IndexOf(ident), SMComm.ItemKinds.OutputItem, out unitInfo);
            int nReturn = model.VisionComm.GetFigureData(unitInfo, figNo, out imgData);

            if (nReturn == SMComm.CommErr.Normal)
            {
                // The array has at least 177 ints; conversion is bounded by both the header count
                // and the reply length, so a header of 800 with a 708-byte reply converts 177
                // ints.
                figure = new int[Math.Max(figure.Length, imgData.Length / 4)];
                for (int i = 0; i < Math.Min(BitConverter.ToUInt16(imgData, 0), imgData.Length) / 4; i++)
                {
                    figure[i] = BitConverter.ToInt32(imgData, (i * 4));
                }
            }
            model.VisionComm.EndSettingParameter(unitInfo);
            return nReturn;
        }

        public int SetCameraParemeter(int dataNo, int data)
        {
            // Camera writes use the same Begin and End wrapping as the reads.
            model.VisionComm.BeginSettingCamera();
            int nReturn = model.VisionComm.SetCameraParameter(dataNo, data);
            model.VisionComm.EndSettingCamera();
            return nReturn;
        }
        public int SetCameraParemeter(int dataNo, double data)
        {
            model.VisionComm.BeginSettingCamera();
            int nReturn = model.VisionComm.SetCameraParameter(dataNo, data);
            model.VisionComm.EndSettingCamera();
            return nReturn;
        }
        public int SetCameraParemeter(int dataNo, string data)
        {
            model.VisionComm.BeginSettingCamera();
            int nReturn = model.VisionComm.SetCameraParameter(dataNo, data);
            model.VisionComm.EndSettingCamera();
            return nReturn;
        }

        public int SetMeasItemParemeter(int itemNo, int dataNo, int data)
        {
            SMComm.UnitInfo unitInfo;
            // Item writes open and close an edit session for the unit around the write; the
            // write's status is returned.
            model.VisionComm.BeginSettingParameter(itemNo, SMComm.ItemKinds.MeasureItem, out unitInfo);
            int nReturn = model.VisionComm.SetItemParameter(unitInfo, dataNo, data);
            model.VisionComm.EndSettingParameter(unitInfo);
            return nReturn;
        }
        public int SetMeasItemParemeter(int itemNo, int dataNo, double data)
        {
            SMComm.UnitInfo unitInfo;
            model.VisionComm.BeginSettingParameter(itemNo, SMComm.ItemKinds.MeasureItem, out unitInfo);
            int nReturn = model.VisionComm.SetItemParameter(unitInfo, dataNo, data);
            model.VisionComm.EndSettingParameter(unitInfo);
            return nReturn;
        }
        public int SetMeasItemParemeter(int itemNo, int dataNo, string data, int type)
        {
            SMComm.UnitInfo unitInfo;
            int nReturn = 0;
            model.VisionComm.BeginSettingParameter(itemNo, SMComm.ItemKinds.MeasureItem, out unitInfo);
            if (type == 0)
            {
                nReturn = model.VisionComm.SetItemParameter(unitInfo, dataNo, data);
            }
            else
            {
                // Type 0 writes a plain string; any other type uses the Unicode variant.
                nReturn = model.VisionComm.SetItemParameterUnicode(unitInfo, dataNo, data);
            }

            model.VisionComm.EndSettingParameter(unitInfo);
            return nReturn;
        }

        public int SetPreItemParemeter(int itemNo, int dataNo, int data)
        {
            SMComm.UnitInfo unitInfo;
            model.VisionComm.BeginSettingParameter(itemNo, SMComm.ItemKinds.PrecedingItem, out unitInfo);
            int nReturn = model.VisionComm.SetItemParameter(unitInfo, dataNo, data);
            model.VisionComm.EndSettingParameter(unitInfo);
            return nReturn;
        }
        public int SetPreItemParemeter(int itemNo, int dataNo, double data)
        {
            SMComm.UnitInfo unitInfo;
            model.VisionComm.BeginSettingParameter(itemNo, SMComm.ItemKinds.PrecedingItem, out unitInfo);
            int nReturn = model.VisionComm.SetItemParameter(unitInfo, dataNo, data);
            model.VisionComm.EndSettingParameter(unitInfo);
            return nReturn;
        }
        public int SetPreItemParemeter(int itemNo, int dataNo, string data, int type)
        {
            int nReturn = 0;
            SMComm.UnitInfo unitInfo;
            model.VisionComm.BeginSettingParameter(itemNo, SMComm.ItemKinds.PrecedingItem, out unitInfo);
            if (type == 0)
            {
                nReturn = model.VisionComm.SetItemParameter(unitInfo, dataNo, data);
            }
            else
            {
                nReturn = model.VisionComm.SetItemParameterUnicode(unitInfo, dataNo, data);
            }
            model.VisionComm.EndSettingParameter(unitInfo);
            return nReturn;
        }

        public int SetOutItemParemeter(string ident, int dataNo, int data)
        {
            SMComm.UnitInfo unitInfo;
            model.VisionComm.BeginSettingParameter(ProcessingItems[(int)LoggingItemKind.OUTPUT].IndexOf(ident), SMComm.ItemKinds.OutputItem, out unitInfo);
            int nReturn = model.VisionComm.SetItemParameter(unitInfo, dataNo, data);
            model.VisionComm.EndSettingParameter(unitInfo);
            return nReturn;
        }
        public int SetOutItemParemeter(string ident, int dataNo, double data)
        {
            SMComm.UnitInfo unitInfo;
            model.VisionComm.BeginSettingParameter(ProcessingItems[(int)LoggingItemKind.OUTPUT].IndexOf(ident), SMComm.ItemKinds.OutputItem, out unitInfo);
            int nReturn = model.VisionComm.SetItemParameter(unitInfo, dataNo, data);
            model.VisionComm.EndSettingParameter(unitInfo);
            return nReturn;
        }
        public int SetOutItemParemeter(string ident, int dataNo, string data, int type)
        {
            int nReturn = 0;
            SMComm.UnitInfo unitInfo;
            model.VisionComm.BeginSettingParameter(ProcessingItems[(int)LoggingItemKind.OUTPUT].IndexOf(ident), SMComm.ItemKinds.OutputItem, out unitInfo);
            if (type == 0)
            {
                nReturn = model.VisionComm.SetItemParameter(unitInfo, dataNo, data);
            }
            else
            {
                nReturn = model.VisionComm.SetItemParameterUnicode(unitInfo, dataNo, data);
            }

            model.VisionComm.EndSettingParameter(unitInfo);
            return nReturn;
        }

        // データサイズお任せメソッド
        public int SetMeasItemFigureData(int itemNo, int figNo, int[] figure)
        {
            SMComm.UnitInfo unitInfo;
            byte[] imgData = new byte[0];

            // Each int becomes four bytes via BitConverter in machine byte order, so 3 ints give
            // 12 bytes; Concat with ToArray rebuilds the array for every element.
            for (int i = 0; i < figure.Length; i++)
            {
                imgData = imgData.Concat(BitConverter.GetBytes(figure[i])).ToArray();
            }

            model.VisionComm.BeginSettingParameter(itemNo, SMComm.ItemKinds.MeasureItem, out unitInfo); // 編集開始
            int nReturn = model.VisionComm.SetFigureData(unitInfo, figNo, imgData);
            model.VisionComm.EndSettingParameter(unitInfo); // 編集確定

            return nReturn;
        }
        // データサイズお任せメソッド
        public int SetPreItemFigureData(int itemNo, int figNo, int[] figure)
        {
            SMComm.UnitInfo unitInfo;
            byte[] imgData = new byte[0];


            for (int i = 0; i < figure.Length; i++)
            {
                imgData = imgData.Concat(BitConverter.GetBytes(figure[i])).ToArray();
            }

            model.VisionComm.BeginSettingParameter(itemNo, SMComm.ItemKinds.PrecedingItem, out unitInfo); // 編集開始
            int nReturn = model.VisionComm.SetFigureData(unitInfo, figNo, imgData);
            model.VisionComm.EndSettingParameter(unitInfo); // 編集確定

            return nReturn;
        }
        public int SetOutItemFigureData(string ident, int figNo, int[] figure)
        {
            SMComm.UnitInfo unitInfo;
            byte[] imgData = new byte[0];


            for (int i = 0; i < figure.Length; i++)
            {
                imgData = imgData.Concat(BitConverter.GetBytes(figure[i])).ToArray();
            }

            model.VisionComm.BeginSettingParameter(ProcessingItems[(int)LoggingItemKind.OUTPUT].IndexOf(ident), SMComm.ItemKinds.OutputItem, out unitInfo); // 編集開始
            int nReturn = model.VisionComm.SetFigureData(unitInfo, figNo, imgData);
            model.VisionComm.EndSettingParameter(unitInfo); // 編集確定

            return nReturn;
        }


        #endregion
        #endregion
        #region Tab3
        // 計測単位関係
        public int SetMeasureItemTitle(int itemNo, string itemTitle)
        {
            // Titles are written to the sensor only; ProcessingTitles keeps the old titles until
            // the units are next registered.
            int nReturn = model.VisionComm.SetMeasureItemTitle(itemNo, itemTitle);
            return nReturn;
        }
        public int SetPrecedingItemTitle(int itemNo, string itemTitle)
        {
            int nReturn = model.VisionComm.SetPrecedingItemTitle(itemNo, itemTitle);
            return nReturn;
        }

        public int GetMeasureItemTitle(int itemNo, out string itemTitle)
        {
            int nReturn;
            nReturn = model.VisionComm.GetMeasureItemTitle(itemNo, out itemTitle);
            return nReturn;
        }
        public int GetPrecedingItemTitle(int itemNo, out string itemTitle)
        {
            int nReturn;
            nReturn = model.VisionComm.GetPrecedingItemTitle(itemNo, out itemTitle);
            return nReturn;
        }

        public int GetMeasureItemIdent(int itemNo, out string itemIdent)
        {
            int nReturn = -1;
            itemIdent = null;
            // Returns -1 with a null ident when the group is not loaded or the index is out of
            // range; otherwise the lookup's result.
            if (ProcessingItems.Count > (int)LoggingItemKind.MEASUREMENT)
            {
                if (ProcessingItems[(int)LoggingItemKind.MEASUREMENT].Count > itemNo &&
                    itemNo >= 0)
                {
                    nReturn = PublishedDataIdentTable.MeasureItemIdentLookUpRe(ProcessingItems[(int)LoggingItemKind.MEASUREMENT][itemNo], ref itemIdent);
                }
            }
            return nReturn;
        }
        public int GetPrecedingItemIdent(int itemNo, out string itemIdent)
        {
            int nReturn = -1;
            itemIdent = null;
            if (ProcessingItems.Count > (int)LoggingItemKind.PREPROCESS)
            {
                if (ProcessingItems[(int)LoggingItemKind.PREPROCESS].Count > itemNo &&
                    itemNo >= 0)
                {
                    nReturn = PublishedDataIdentTable.PositionItemIdentLookUpRe(ProcessingItems[(int)LoggingItemKind.PREPROCESS][itemNo], ref itemIdent);
                }
            }
            return nReturn;
        }

        public int CalibrationNo()
        {
            int calibrationNo = -1;

            // Returns the value read, not the status of the call.
            model.VisionComm.GetCameraData((int)CameraDataKinds.CameraDirectCalibrationNo, out calibrationNo);

            return calibrationNo;
        }
        #endregion
        #region Tab4
        // システムデータ関係
        public int GetSystemData(string dataIdent0, string dataIdent1, out int data)
        {
            data = 0;
            int dataIdent = -1;
            // Two-part idents map to one sensor parameter number; an unknown pair returns -1 with
            // data 0.
            int nReturn = PublishedDataIdentTable.SystemDataLookUp(dataIdent0, dataIdent1, ref dataIdent);
            if (nReturn == -1)
            {
                return -1;
            }
            nReturn = model.VisionComm.GetSensorParameter(dataIdent, out data);

            return nReturn;
        }
        public int SetSystemData(string dataIdent0, string dataIdent1, int data)
        {
            int dataIdent = -1;
            int nReturn = PublishedDataIdentTable.SystemDataLookUp(dataIdent0, dataIdent1, ref dataIdent);
            if (nReturn == -1)
            {
                return -1;
            }
            nReturn = model.VisionComm.SetSensorParameter(dataIdent, data);

            return nReturn;
        }

        // センサ名称関係
        public int GetSensorName(out string name)
        {
            int nReturn;
            nReturn = model.VisionComm.GetSensorName(out name);
            return nReturn;
        }

        public int SetSensorName(string name)
        {
            int nReturn;
            nReturn = model.VisionComm.SetSensorName(name);
            return nReturn;
        }
        #endregion
        #region Tab5
        public int GetAll(string ioIdent)
        {
            int[] ioData = new int[2];
            // Returns the first of the I/O words read.
            model.VisionComm.GetIOData(out ioData);

            return ioData[0];
        }
        /// <summary>
        /// Reads one port by kind and number and returns its value rather than a status.
        /// </summary>
        public int GetPort(string ioIdent, int portKind, int portNo)
        {
            int nReturn = 0;
            model.VisionComm.GetIOData(portKind, portNo, out nReturn);

            return nReturn;
        }

        public int PutPort(string ioIdent, int portKind, int portNo, int state)
        {
            int nReturn = 0;
            nReturn = model.VisionComm.SetIOData(portKind, portNo, state);

            return nReturn;
        }
        public int PutAll(string ioIdent, int state)
        {
            int nReturn = 0;
            nReturn = model.VisionComm.SetIOData(state);

            return nReturn;
        }
        public int RunOut(string ioIdent, int state)
        {
            int nReturn = 0;
            // Writes the state to one fixed port kind and port number.
            nReturn = model.VisionComm.SetIOData(3, 0, state);

            return nReturn;
        }
        #endregion
        #region Common1
        public int SystemReset()
        {
            int nReturn = 0;
            nReturn = model.VisionComm.RestartSensor();

            return nReturn;
        }

        public int GetDateTime(out int[] data)
        {
            int nReturn = 0;
            nReturn = model.VisionComm.GetDateTime(out data);

            return nReturn;
        }

        public int SetDateTime(int[] data)
        {
            int nReturn = 0;
            nReturn = model.VisionComm.SetDateTime(data);

            return nReturn;
        }

        public int ClearError()
        {
            int nReturn = 0;
            nReturn = model.VisionComm.ClearErrorLog();

            return nReturn;
        }

        public int ClearTotalData()
        {
            int nReturn = 0;
            nReturn = model.VisionComm.ClearLoggingStatistics();

            return nReturn;
        }
        #endregion
        #region Common2
        public int GetErrorCode()
        {
            List<int> errorLog = new List<int>();
            // Returns the first log entry when the read succeeds and the log is not empty;
            // otherwise the status itself, which for an empty log is the normal code.
            int nReturn = model.VisionComm.GetErrorLog(out errorLog);
            if (nReturn == SMComm.CommErr.Normal && errorLog.Count != 0)
            {
                return errorLog[0];
            }
            return nReturn;
        }

        #endregion
        #region Common3
        public double GetTotalData(int kind)
        {
            double result = -1;

            byte[] stat = new byte[0];

            // Kinds 1 to 5 pick measure count, NG count, NG ratio, OK count and OK ratio from the
            // parsed record; any other kind or a failed read returns -1.
            int nReturn = model.VisionComm.GetLoggingStatistic(kind, out stat);
            if (nReturn == SMComm.CommErr.Normal)
            {
                MEASURE_RECORD record;

                // using句を使わないとメモリリークが起こるため追加
                using (BinaryReader br = new BinaryReader(new MemoryStream(stat)))
                {
                    record = MarshalUtils.StructFromBinaryReader<MEASURE_RECORD>(br);
                }
                switch (kind)
                {
                    case 1://		計測カウント
                        result = record.measCount;
                        break;
                    case 2://		NG回数
                        result = record.ngCount;
                        break;
                    case 3://		NG率
                        result = record.ngRatio;
                        break;
                    case 4://		OK回数
                        result = record.okCount;
                        break;
                    case 5://		OK率
                        result = record.okRatio;
                        break;
                    default:
                        result = -1;
                        break;
                }

            }
            return result;
        }

        public string GetApplicationVersion(int kind)
        {
            // Kind 0 gives the model, 1 the short version, and 2 the last space-separated token of
            // the long version, so "X Y 1.2.3" gives "1.2.3"; other kinds give null.
            if (kind == 0)
            {
                //品番
                string sensorNumber = null;
                model.VisionComm.GetSensorModel(out sensorNumber);
                return sensorNumber;

            }
            else if (kind == 1)
            {
                //バージョン(短縮)
                string ver1 = null;
                model.VisionComm.GetSensorVersion(out ver1);
                return ver1;
            }
            else if (kind == 2)
            {
                //バージョン(詳細)
                string ver2 = null;
                model.VisionComm.GetSensorLongVersion(out ver2);
                int cnt = ver2.Split(' ').Length;
                if (cnt > 0)
                {
                    return ver2.Split(' ')[cnt - 1];
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

        // ロギングデータをファイルに保存
        public int SaveLoggingData(string fileName)
        {
            byte[] res = new byte[0];
            // The file is written by the model only after a normal read; the status is returned
            // either way.
            int nReturn = model.VisionComm.GetAllLoggingData(out res);

            if (nReturn == SMComm.CommErr.Normal)
            {
                model.WriteAllLoggingData(fileName, res);
            }

            return nReturn;
        }

        // 現在のモードが計測開始なら1，計測待機なら2，それ以外はモードの値をそのまま返す
        public int GetRunMode()
        {
            SMComm.RunMode runMode = 0;
            // Adjust and setup modes map to 2 and run modes to 1, as in SetCurrentSensor; other
            // modes return the enum value, and a failed read returns the error code instead.
            int nReturn = model.VisionComm.GetRunMode(out runMode);
            if (nReturn == SMComm.CommErr.Normal)
            {
                if (runMode == SMComm.RunMode.Adjust || runMode == SMComm.RunMode.SetupWithNoImage)
                {
                    nReturn = 2; // 2は計測待機
                }
                else if (runMode == SMComm.RunMode.Run || runMode == SMComm.RunMode.RemoteWithNoImage)
                {
                    nReturn = 1;
                }
                else
                {
                    nReturn = (int)runMode;
                }
            }
            return nReturn;
        }

        // 1が計測開始，2が計測待機
        public int SetRunMode2(int mode)
        {
            SMComm.RunMode rMode = 0;
            // Only 1 (run) and 2 (adjust) are accepted; anything else returns -1 without
            // contacting the sensor. After a successful switch the display mode comes from
            // updateImageRun or updateImageSetup, where any nonzero value selects NG image or
            // through.
            if (mode == 1)
            {
                rMode = SMComm.RunMode.Run;
            }
            else if (mode == 2)
            {
                rMode = SMComm.RunMode.Adjust;
            }
            else
            {
                return -1;
            }
            int nReturn = model.SetRunMode(rMode);
            if (nReturn == 0)
            {
                SMComm.DispModes dispMode;
                if (rMode == SMComm.RunMode.Run)
                {
                    dispMode = (updateImageRun == 0) ? SMComm.DispModes.NewImage : SMComm.DispModes.NGImage;
                }
                else
                {
                    dispMode = (updateImageSetup == 0) ? SMComm.DispModes.Freeze :
                                                         SMComm.DispModes.Through;
                }

                model.SetDispImageMode(dispMode);
            }
            return nReturn;
        }

        #region IO強制操作
        public int IOMonitorStart()
        {
            // Starts the sensor's I/O monitor; IOMonitorStop ends it, and both return the sensor
            // status.
            int nReturn = model.VisionComm.BeginIOMonitor();
            return nReturn;
        }
        public int IOMonitorStop()
        {
            int nReturn = model.VisionComm.EndIOMonitor();
            return nReturn;
        }
        #endregion

        #endregion

        #region Util : for all
        // IPアドレスをbyte配列に抽出
        private byte[] StringToByteIp(string sIpAddress)
        {
            byte[] baIpAddress = new byte[4];
            // Splits on dots or semicolons and fills four bytes; missing parts become 0 and extra
            // parts are dropped, so "1.2" gives 1,2,0,0. Convert.ToByte throws on non-numeric text
            // or values above 255.
            string[] aIpAddress = sIpAddress.Split(new char[] { '.', ';' });

            for (int i = 0; i < baIpAddress.Length; i++)
            {
                if ((i) < aIpAddress.Length)
                {
                    baIpAddress[i] = Convert.ToByte(aIpAddress[i]);
                }
                else
                {
                    baIpAddress[i] = 0;
                }
            }
            return baIpAddress;
        }
        #endregion
    }
}
