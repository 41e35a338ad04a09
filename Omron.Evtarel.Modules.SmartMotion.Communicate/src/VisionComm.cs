using System;
using System.Collections.Generic;
using Omron.Evtarel.Modules.SmartMotion.Communicate;
using Omron.Evtarel.Services.Util;

namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
	/// <summary>
	/// VisionCommクラス
	/// </summary>
	public class VisionComm : IDisposable
	{
		//--------------------------------------------------
		// PlatformIFへアクセスするインスタンス
		//--------------------------------------------------
		private SensorModel model;

		//--------------------------------------------------
		// 各機能を提供するクラス
		//--------------------------------------------------
		private Initial initial;
		/// <summary>
		/// Every feature object holds the same SensorModel. A setting begun through one of them,
		/// such as a Begin…/End… pair, acts on the one connection that all the others use.
		/// </summary>
		private Camera camera;
		private Display display;
		private Trigger trigger;
		private Scene scene;
		private Item item;
		private Parameter parameter;
		private IOSettings ioSettings;
		private SensorEncoder sensorEncoder;
		private CommModule commModule;
		private Logging logging;
		private Settings settings;
		private Control control;
		private Monitor monitor;
		private Tool tool;
		private Transfer transfer;
		private Calibration calibration;

        //--------------------------------------------------
        // コマンド送受信ログ用
        //--------------------------------------------------
        private Log commLog;

        /// <summary>
		/// VisionCommコンストラクタ
		/// </summary>
		/// <param name="modelName">対象のモデル名を指定してください。</param>
		public VisionComm(string modelName)
		{
			// The SensorModel built from modelName is the one shared state of this class. Every
			// feature object below receives this same instance.
			model = new SensorModel(modelName);
			// Gives model.comm a back reference to this wrapper. The wrapper owns the model and
			// disposes it in Dispose(true).
			model.comm.visionComm = this;

            //------------------
            // ログ出力初期化
            //------------------
            commLog = new Log();
            // The log is attached to model.comm before any feature object is constructed. Anything
            // reached through the model then writes to the same commLog that the wrappers here
            // use.
            model.comm.commLog = commLog;


			//------------------
			// 各機能のインスタンス生成
			//------------------
			initial = new Initial(model);
			// Each feature object is assigned once here and never replaced, and none is left null.
			// The wrapper methods rely on that and call them without checks.
			camera = new Camera(model);
			display = new Display(model);
			trigger = new Trigger(model);
			scene = new Scene(model);
			item = new Item(model);
			parameter = new Parameter(model);
			ioSettings = new IOSettings(model);
			sensorEncoder = new SensorEncoder(model);
			commModule = new CommModule(model);
			logging = new Logging(model);
			settings = new Settings(model);
			control = new Control(model);
			monitor = new Monitor(model);
			tool = new Tool(model);
			transfer = new Transfer(model);
			calibration = new Calibration(model);
		}

		#region パブリックプロパティ
		#endregion

		#region パブリックメソッド

		/// <summary>
        /// インスタンスで使用しているリソースを破棄する
        /// </summary>
        public void Dispose()
        {
            //オブジェクト破棄
            Dispose(true);
            //ファイアライザキューからオブジェクトを削除
            GC.SuppressFinalize(this);
        }

		#endregion

		#region プライベートプロパティ
		#endregion

		#region プライベートメソッド
		/// <summary>
        /// ファイアライザ
        /// インスタンスが破棄され、メモリから削除されるときに自動的に呼ばれる
        /// </summary>
        ~VisionComm()
        {
            //オブジェクト破棄
            Dispose(false);
        }

        #region IDisposable メンバ

        //Disposeが既に呼ばれたかどうかを示すビットフラグ
        private bool disposed = false;

        /// <summary>
        /// Dispose(true) runs from Dispose() and Dispose(false) from the finalizer. Only the true
        /// path touches other objects, so a VisionComm that is never disposed is not disconnected
        /// when it is finalized. Derived classes that override this must keep the same order:
        /// disconnect, then the log, then the model.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes a second Dispose() or a later finalizer run a no-op. It is set on
            // both paths, so after Dispose(false) a Dispose(true) does nothing either.
            if (!disposed)
            {
                // Managed members are released only when called from Dispose(). On the finalizer
                // path they may already have been finalized, so they are left alone.
                if (disposing)
                {
                	// IsConnect() writes its own name to commLog, so this check has to run while
                	// commLog is still open. Moving it below commLog.Dispose() would log into a
                	// disposed log.
                	if (IsConnect()) 
                	{
                		// DisConnectSensor() writes to commLog and then calls EndOutputLog,
                		// closing the session that ConnectSensor opened with BeginOutputLog. That
                		// is why it runs before commLog.Dispose(). It also runs before
                		// model.Dispose(), because the disconnect goes through initial, which
                		// holds the same model.
                		DisConnectSensor();
                	}
                    // commLog was attached to model.comm in the constructor. Disposing it before
                    // the model means nothing else in this method writes to it afterwards.
                    commLog.Dispose();
                    //Disposeされていない時のみ後処理を行う
                    model.Dispose();
                }

                //既にDisposeが呼ばれた事を記録
                disposed = true;
            }
        }
        #endregion
        #endregion

		#region インスタンス生成

		#region 検出系
		/// <summary>
		/// センサの検出
		/// </summary>
		/// <param name="sensorsInfo">検出したセンサの情報を返却。</param>
		/// <param name="myIp">自オブジェクト(このプログラム)のIPアドレスを4バイトで指定します。</param>
		/// <returns>0 / 失敗:コード参照</returns>
		public static int SearchSensor(out List<SensorInfo> sensorsInfo, byte[] myIp)
		{
			// Static entry points build their own PlatformIF and ConnectInit for a single call.
			// They need no connection or VisionComm instance and write nothing to commLog.
			using(PlatformIF cpif = new PlatformIF())
			{
				using (ConnectInit init = new ConnectInit(cpif, myIp))
				{
					// The result is returned from inside both using blocks, so init and cpif are
					// disposed after SearchSensor returns, and also if it throws.
					return init.SearchSensor(out sensorsInfo);
				}
			}
		}
		/// <summary>
		/// IPアドレスをDHCPサーバから取得したものに設定
		/// </summary>
		/// <param name="sensorInfo">検出で取得したセンサ情報を設定します。</param>
		/// <param name="newIp">設定したIPアドレスを返却。</param>
		/// <param name="myIp">自オブジェクト(このプログラム)のIPアドレスを4バイトで指定します。</param>
		/// <returns>0 / 失敗コード参照</returns>
		public static int SetNewIPAddress(SensorInfo sensorInfo, out byte[] newIp, byte[] myIp)
		{
			// Same pattern as SearchSensor: a temporary PlatformIF and ConnectInit that are
			// disposed when the call ends. myIp identifies this PC's address for the exchange.
			using(PlatformIF cpif = new PlatformIF())
			{
				using (ConnectInit init = new ConnectInit(cpif, myIp))
				{
					// newIp comes straight from ConnectInit. Nothing here checks or logs it.
					return init.SetNewIPAddress(sensorInfo, out newIp);
				}
			}
		}
		/// <summary>
		/// 指定されたIPアドレスをセンサに設定
		/// </summary>
		/// <param name="sensorInfo">検出で取得したセンサ情報を設定します。</param>
		/// <param name="option">
		/// false：通常（指定された IP アドレスを確認後、変更を行います）
		/// true：強制（指定された IP アドレスが現在の IP アドレスと同じでも、すぐに変更を行います）
		/// </param>
		/// <param name="myIp">自オブジェクト(このプログラム)のIPアドレスを4バイトで指定します。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public static int SetSensorIPAddress(SensorInfo sensorInfo, int option, byte[] myIp)
		{
			// Also a self-contained static call that leaves no PlatformIF behind. option is passed
			// through as an int even though the doc describes it as false/true.
			using(PlatformIF cpif = new PlatformIF())
			{
				using (ConnectInit init = new ConnectInit(cpif, myIp))
				{
					// The sensor's address may change as a result of this call, so a SensorInfo
					// from an earlier search may no longer point at it.
					return init.SetSensorIPAddress(sensorInfo, option);
				}
			}
		}
		#endregion

		/// <summary>
		/// センサとの接続(切断コールバックメソッドあり)
		/// </summary>
		/// <param name="ipAddress">接続先のIPアドレスを4バイトで指定。</param>
		/// <param name="portNo">接続先のポート番号を指定。</param>
		/// <param name="myIp">自オブジェクト(このプログラム)のIPアドレスを4バイトで指定。</param>
		/// <param name="method">切断時のメソッド(コールバック)。</param>
		/// <returns>0 / 失敗：センサ状態(ステータス値)・コード参照</returns>
		public int ConnectSensor(byte[] ipAddress, int portNo, byte[] myIp, DisConnectDelegate method)
		{
            string paramStrinig = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                "{0}.{1}.{2}.{3}-{4}",
                                ipAddress[0],
                                ipAddress[1],
                                ipAddress[2],
                                ipAddress[3],
                                portNo);
            // The log session opens before the connect attempt and whatever its result. A failed
            // connect therefore still leaves a session open, and only DisConnectSensor or Dispose
            // closes it. The method name is written after BeginOutputLog so it falls inside that
            // session.
            commLog.BeginOutputLog(paramStrinig);			
            // The name comes from reflection at run time, so every overload of a method records
            // the same text. The log cannot tell, for example, the two ConnectSensor overloads
            // apart.
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
			// The return value from initial is passed through unchanged: 0 on success, otherwise a
			// status or failure code.
			return initial.ConnectSensor(ipAddress, portNo, myIp, method);
		}
		/// <summary>
		/// センサとの接続(切断コールバックメソッドあり)
		/// </summary>
		/// <param name="sensorInfo">接続するセンサ情報を指定。</param>
		/// <param name="myIp">自オブジェクト(このプログラム)のIPアドレスを4バイトで指定。</param>
		/// <param name="method">切断時のメソッド(コールバック)。</param>
		/// <returns>0 / 失敗：センサ状態(ステータス値)・コード参照</returns>
		public int ConnectSensor(SensorInfo sensorInfo, byte[] myIp, DisConnectDelegate method)
		{
            // Same label format as the other overload, built from sensorInfo.IPAddress and
            // sensorInfo.PortNo. A null sensorInfo, or an IPAddress shorter than four bytes,
            // throws here before anything is logged.
            string paramStrinig = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                				"{0}.{1}.{2}.{3}-{4}",
                				sensorInfo.IPAddress[0], 
                				sensorInfo.IPAddress[1],
                				sensorInfo.IPAddress[2],
                				sensorInfo.IPAddress[3],
                				sensorInfo.PortNo);
            // As in the other overload, the session opens whether or not the connect that follows
            // succeeds.
            commLog.BeginOutputLog(paramStrinig);
			commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
			// The port comes from sensorInfo itself, so this overload takes no separate portNo.
			return initial.ConnectSensor(sensorInfo, myIp, method);
		}
		/// <summary>
		/// センサとの接続状態を取得。
		/// </summary>
		/// <returns>なし：接続していない・あり：接続中</returns>
		public bool IsConnect()
		{
			// Every call writes to the command log, including the one Dispose makes. Polling this
			// method therefore grows the log.
			commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
			return initial.IsConnect();
		}
		/// <summary>
		/// センサとの接続を切断
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
		public int DisConnectSensor()
		{
			commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
			// The result is held in a local so that EndOutputLog runs after the disconnect,
			// whether it succeeded or not, before the code is returned.
			int result = initial.DisConnectSensor();
            // Closes the session begun by BeginOutputLog in ConnectSensor. Without it, the next
            // ConnectSensor would begin a new session over an open one.
            commLog.EndOutputLog();
            return result;
		}
		/// <summary>
		/// センサとの接続を確認をPingを送って確認
		/// </summary>
		/// <param name="ipAddress">対象センサのipアドレスを4バイトで指定</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public static int ConnectTest(byte[] ipAddress) 
		{
			// Starts as the failure code and becomes 0 only on a successful reply. The same
			// constant is reassigned on a failed reply, so every non-success path returns this one
			// value.
			int result = 34668800;
			string ip = string.Empty;
			// ipヘッダ作成
			for (int i = 0; i < ipAddress.Length; i++) 
			{
				ip = ip + ipAddress[i].ToString(System.Globalization.CultureInfo.InvariantCulture) + ".";
			}
			// ipの最後の.を取る
			ip = ip.Substring(0, ip.Length - 1);
			
			// Ping holds OS resources and implements IDisposable, so the using block releases it
			// even when Send throws.
			using (System.Net.NetworkInformation.Ping pingSender = new System.Net.NetworkInformation.Ping())
			{
				// The bound of 1 means a single echo request is sent.
				for (int i = 0; i < 1; i++) 
				{
					// Send(string) blocks the calling thread until a reply arrives or the default
					// timeout expires. Errors while sending surface as PingException and are not
					// caught here, so this method can throw as well as return the failure code.
					System.Net.NetworkInformation.PingReply reply = pingSender.Send(ip);
					// Any status other than Success, such as a timeout or an unreachable
					// destination, counts as a failure. Only Success sets 0.
					if(reply.Status == System.Net.NetworkInformation.IPStatus.Success)
					{
						result = 0;
					}
					else
					{
						result = 34668800;
						break;
					}
					
					if(i < 0)
					{
						System.Threading.Thread.Sleep(1000);
					}
				}
			}
			// This is a static method and writes nothing to commLog, so it can be called before
			// any VisionComm exists.
			return result;
		}
            
        /// <summary>
        /// 通信タイムアウト値取得
        /// </summary>
        /// <returns>タイムアウト値が返却される。</returns>
        public int GetCommTimeOutValue()
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // Only reads the value held by initial and writes the method name to the log.
            return initial.GetCommTimeOutValue();
        }

        /// <summary>
        /// 通信タイムアウト値設定
        /// </summary>
        /// <param name="value">通信タイムアウト時間（ミリ秒）を指定します。値は、「100」の倍数で「10000」以下が可能です。</param>
        /// <returns>0 / 失敗：コード参照</returns>
        public int SetCommTimeOutValue(int value)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // The doc's limits (a multiple of 100, at most 10000) are not checked here. The value
            // is forwarded unchanged, and any rejection comes back as a failure code from initial.
            return initial.SetCommTimeOutValue(value);
        }

        /// <summary>
        /// 画像圧縮方式設定
        /// </summary>
        /// <param name="mode">圧縮方式を設定(0：2点 1：OFF)</param>
        /// <returns>0 / 失敗：コード参照</returns>
        public int SetCompressMode(int mode)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // mode is forwarded as is, and values other than the documented 0 and 1 are not
            // filtered here.
            return initial.SetCompressMode(mode);
        }
        #region 通信機能
        /// <summary>
        /// 画像表示領域取得
        /// </summary>
        /// <param name="dispImageArea">画像表示領域(X座標・Y座標・Width・Height)を返却。</param>
        /// <returns>0 / 失敗：コード参照</returns>
        public int GetDispImageArea(out DispImageArea dispImageArea)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return initial.GetDispImageArea(out dispImageArea);
        }

        /// <summary>
        /// 画像表示領域設定
        /// </summary>
        /// <param name="dispImageArea">画像表示領域(X座標・Y座標・Width・Height)を設定。No：0～4095・75％：0～3071・50％：0～2047</param>
        /// <returns>0 / 失敗：コード参照</returns>
        public int SetDispImageArea(DispImageArea dispImageArea)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // The coordinate ranges in the doc depend on the compression setting and are not
            // checked here. dispImageArea goes to initial as given.
            return initial.SetDispImageArea(dispImageArea);
        }

        /// <summary>
        /// プロフィール表示領域取得
        /// </summary>
        /// <param name="dispProfileArea">プロファイル表示領域(X座標・Y座標・Width・Height)を返却。</param>
        /// <returns>0 / 失敗：コード参照</returns>
        public int GetDispProfileArea(out DispProfileArea dispProfileArea)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return initial.GetDispProfileArea(out dispProfileArea);
        }

        /// <summary>
        /// プロフィール表示領域設定
        /// </summary>
        /// <param name="dispProfileArea">プロファイル表示領域(X座標・Y座標・Width・Height)を設定。</param>
        /// <returns>0 / 失敗：コード参照</returns>
        public int SetDispProfileArea(DispProfileArea dispProfileArea)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return initial.SetDispProfileArea(dispProfileArea);
        }

        /// <summary>
        /// 表示転送開始
        /// </summary>
        /// <param name="dispConfig">表示情報を指定。</param>
        /// <param name="method">画像受信完了通知(コールバック)</param>
        /// <returns>0 / 失敗：コード参照</returns>
        public int BeginTransDispData(byte[] dispConfig, DispDataDelegate method)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // The callback and dispConfig are handed to initial unchanged. This class keeps no
            // reference to them, so EndTransDispData goes through initial as well.
            return initial.BeginTransDispData(dispConfig, method);
        }

        /// <summary>
        /// 表示転送終了
        /// </summary>
        /// <returns>0 / 失敗：コード参照</returns>
        public int EndTransDispData()
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return initial.EndTransDispData();
        }

        /// <summary>
        /// シーン切り替え通知設定
        /// </summary>
        /// <param name="method">シーン切り替え通知コールバック関数</param>
        /// <returns>0 / 失敗：コード参照</returns>
        public int SetChangeNoticeScene(ChangeSceneDelegate method)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return initial.SetChangeNoticeScene(method);
        }

        /// <summary>
        /// 運転モード変更通知設定
        /// </summary>
        /// <param name="method">運転モード変更通知コールバック関数</param>
        /// <returns>0 / 失敗：コード参照</returns>
        public int SetChangeNoticeRunMode(ChangeRunModeDelegate method)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return initial.SetChangeNoticeRunMode(method);
        }

        /// <summary>
        /// 単位設定変更通知設定
        /// </summary>
        /// <param name="method">単位設定通知コールバック関数</param>
        /// <returns>0 / 失敗：コード参照</returns>
        public int SetChangeNoticeUnit(ChangeUnitDelegate method)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return initial.SetChangeNoticeUnit(method);
        }

        /// <summary>
        /// 拡張通知データ受信通知設定
        /// </summary>
        /// <param name="method">拡張通知データ受信通知コールバック関数</param>
        /// <returns>0 / 失敗：コード参照</returns>
        public int SetRecievedNoticeOptionalData(DelegateOptionalDataRecievedOnAsk method)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return initial.SetRecievedNoticeOptionalData(method);
        }
        
        /// <summary>
        /// コマンド送受信
        /// </summary>
        /// <param name="commandId">コマンドIDを設定してください。</param> 
        /// <param name="sendData">送信データを設定。</param> 
        /// <param name="recvData">受信データを返却。</param>
        /// <returns>0 / 失敗：コード参照</returns>
        public int CommandSendRecv(int commandId, byte[] sendData, out byte[] recvData)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // Bypasses the feature objects and sends the raw command through model.comm. commandId
            // and sendData reach the sensor without any checking in this class.
            return model.comm.SendRecv(commandId, sendData, out recvData);
        }
        #endregion
		#region カメラ設定
		/// <summary>
		/// カメラ設定開始
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
		public int BeginSettingCamera()
		{
			commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
			return camera.BeginSettingCamera();
		}
		/// <summary>
		/// カメラ設定終了
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
		public int EndSettingCamera()
		{
			commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
			return camera.EndSettingCamera();
		}
		/// <summary>
		/// カメラ設定終了
		/// </summary>
		/// <param name="mode">カメラ設定終了方法false / 設定した内容で終了・true / 設定を有効にせず終了</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int EndSettingCamera(bool mode)
		{
			commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
			// Shares the logged name EndSettingCamera with the parameterless overload. true
			// discards the camera changes and false applies them, as the doc says.
			return camera.EndSettingCamera(mode);
		}
		/// <summary>
		/// カメラ情報取得(Int)
		/// </summary>
		/// <param name="refNo">取得する情報を指定</param>
		/// <param name="data">取得した値を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetCameraParameter(int refNo, out int data)
		{
			commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
			return camera.GetCameraParameter(refNo, out data);
		}
		/// <summary>
		/// カメラ情報取得(Double)
		/// </summary>
		/// <param name="refNo">取得する情報を指定</param>
		/// <param name="data">取得した値を返却</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetCameraParameter(int refNo, out double data)
		{
			commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
			return camera.GetCameraParameter(refNo, out data);
		}
		/// <summary>
		/// カメラ情報取得(String)
		/// </summary>
		/// <param name="refNo">取得する情報を指定</param>
		/// <param name="data">取得した値を返却</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetCameraParameter(int refNo, out string data)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return camera.GetCameraParameter(refNo, out data);
		}
		/// <summary>
		/// カメラ情報設定(Int)
		/// </summary>
		/// <param name="refNo">設定する情報を指定</param>
		/// <param name="data">設定する値を指定</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetCameraParameter(int refNo, int data)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return camera.SetCameraParameter(refNo, data);
		}
		/// <summary>
		/// カメラ情報設定(Double)
		/// </summary>
		/// <param name="refNo">設定する情報を指定</param>
		/// <param name="data">設定する値を指定</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetCameraParameter(int refNo, double data)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return camera.SetCameraParameter(refNo, data);
		}
		/// <summary>
		/// カメラ情報設定(String)
		/// </summary>
		/// <param name="refNo">設定する情報を指定</param>
		/// <param name="data">設定する値を指定</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetCameraParameter(int refNo, string data)
		{
			commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
			return camera.SetCameraParameter(refNo, data);
		}

        /// <summary>
        /// ピント設定開始
        /// </summary>
        /// <returns>0 / 失敗：コード参照</returns>
        public int BeginSettingFocus()
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return camera.BeginSettingFocus();
        }

        /// <summary>
        /// ピント設定終了
        /// </summary>
        /// <returns>0 / 失敗：コード参照</returns>
        public int EndSettingFocus()
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return camera.EndSettingFocus();
        }
        /// <summary>
        /// ＨＤＲレベル設定
        /// </summary>
        /// <returns>0 / 失敗：コード参照</returns>
        public int SetHdrLevel()
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return camera.SetHdrLevel();
        }
        /// <summary>
        /// ホワイトバランス設定
        /// </summary>
        /// <returns>0 / 失敗：コード参照</returns>
        public int SetWhiteBalance()
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return camera.SetWhiteBalance();
        }

        /// <summary>
        /// キャリブレーションマーク位置取得
        /// </summary>
        /// <param name="value">キャリブレーションマーク位置を返却。</param>
        /// <returns>0 / 失敗：コード参照</returns>
        public int GetCalibrationMarkPos(out double[] value)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return camera.GetCalibrationMarkPos(out value);
        }

        /// <summary>
        /// Soft情報取得
        /// </summary>
        /// <param name="refNo">取得データ種類</param>
        /// <param name="data">取得データを返却。</param>
        /// <returns>0 / 失敗：コード参照</returns>
        public int GetCameraData(int refNo, out int data)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return camera.GetCameraData(refNo, out data);
        }
        #endregion
        #region 表示設定
        /// <summary>
        /// 画像表示設定取得
        /// </summary>
        /// <param name="dispMode">表示設定状態を返却。</param>
        /// <returns>0 / 失敗：コード参照</returns>
        public int GetDispImageMode(out DispModes dispMode)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return display.GetDispImageMode(out dispMode);
        }
        /// <summary>
        /// 画像表示設定
        /// </summary>
        /// <param name="dispMode">表示状態を設定。</param>
        /// <returns>0 / 失敗：コード参照</returns>
        public int SetDispImageMode(DispModes dispMode)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return display.SetDispImageMode(dispMode);
        }
        /// <summary>
        /// ロギング数指定画像表示設定
        /// </summary>
        /// <param name="dispMode">表示設定状態を設定。(0:カメラ画像・1:ロギング画像・2：画像受信表示)</param>
        /// <param name="loggingNo">ロギング№を設定してください。指定画像受信待ち、ロギング数指定画像受信待ち時のみ使用可。</param>
        /// <returns>0 / 失敗：コード参照</returns>
        public int SetDispImageMode(DispModes dispMode, int loggingNo)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return display.SetDispImageMode(dispMode, loggingNo);
        }

        /// <summary>
        /// 画像表示設定
        /// </summary>
        /// <param name="dispMode">表示設定状態を設定。(0:カメラ画像・1:ロギング画像・2：画像受信表示)</param>
        /// <param name="imageData">表示設定状態を設定。指定画像受信待ち、ロギング数指定画像受信待ち時のみ使用可。</param>
        /// <returns>0 / 失敗：コード参照</returns>
        public int SetDispImageMode(DispModes dispMode, byte[] imageData)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return display.SetDispImageMode(dispMode, imageData);
        }

        /// <summary>
        /// パノラマ画像表示開始
        /// </summary>
        /// <returns>0 / 失敗：コード参照</returns>
        public int BeginPanoramaDisp()
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return display.BeginPanoramaDisp();
        }

        /// <summary>
        /// パノラマ画像表示終了
        /// </summary>
        /// <returns>0 / 失敗：コード参照</returns>
        public int EndPanoramaDisp()
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return display.EndPanoramaDisp();
        }

        /// <summary>
        /// パノラマ計測カウンター取得
        /// </summary>
        /// <param name="count">パノラマ計測カウンター値を返却。</param>
        /// <returns>0 / 失敗：コード参照</returns>
        public int GetPanoramaCounter(out uint count)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return display.GetPanoramaCounter(out count);
        }
        #endregion
        #region トリガ遅延設定
        /// <summary>
        /// トリガー遅延設定開始
        /// </summary>
        /// <returns>0 / 失敗：コード参照</returns>
        public int BeginSettingTriggerDelay()
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return trigger.BeginSettingTriggerDelay();
        }
        /// <summary>
        /// トリガー遅延設定取得
        /// </summary>
        /// <param name="refId">取得する情報を設定</param>
        /// <param name="values">トリガー遅延設定値を返却。</param>
        /// <returns>0 / 失敗：コード参照</returns>
        public int GetTriggerDelay(int refId, out List<int> values)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return trigger.GetTriggerDelay(refId, out values);
        }
        /// <summary>
        /// トリガー遅延設定終了
        /// </summary>
        /// <returns>0 / 失敗：コード参照</returns>
        public int EndSettingTriggerDelay()
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return trigger.EndSettingTriggerDelay();
        }

        /// <summary>
        /// トリガー遅延設定終了
        /// </summary>
        /// <param name="mode">トリガ遅延設定終了方法false / 設定した内容で終了・true / 設定を有効にせず終了</param>
        /// <returns>0 / 失敗：コード参照</returns>
        public int EndSettingTriggerDelay(bool mode)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // Logs the same name as the parameterless overload, so the command log does not show
            // whether changes were kept.
            return trigger.EndSettingTriggerDelay(mode);
        }
        #endregion
		#region シーン設定
		/// <summary>
		/// シーン数取得
		/// </summary>
		/// <param name="sceneCount">シーン数を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetSceneCount(out int sceneCount)
		{
			commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
			return scene.GetSceneCount(out sceneCount);
		}
		/// <summary>
		/// 現在シーン№取得
		/// </summary>
		/// <param name="sceneNo">現在のシーンNoを返却。</param>
		/// <returns>失敗：コード参照</returns>
		public int GetCurrentSceneNo(out int sceneNo)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return scene.GetCurrentSceneNo(out sceneNo);
		}
		/// <summary>
		/// シーン切り替え
		/// </summary>
		/// <param name="sceneNo">切り替えるシーン№の指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int ChangeScene(int sceneNo)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return scene.ChangeScene(sceneNo);
		}
		/// <summary>
		/// シーン名称取得
		/// </summary>
		/// <param name="sceneNo">シーンNoの指定。</param>
		/// <param name="sceneName">設定されているシーン名称。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetSceneName(int sceneNo, out string sceneName)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return scene.GetSceneName(sceneNo, out sceneName);
		}
		/// <summary>
		/// シーン名称設定
		/// </summary>
		/// <param name="sceneNo">シーンNoの指定。</param>
		/// <param name="sceneName">シーンに設定するシーン名称。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetSceneName(int sceneNo, string sceneName)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return scene.SetSceneName(sceneNo, sceneName);
		}
		/// <summary>
		/// シーンコピー
		/// </summary>
		/// <param name="srcSceneNo">指定したシーンをコピー。</param>
		/// <param name="dstSceneNo">指定したシーンにコピー。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int CopyScene(int srcSceneNo, int dstSceneNo)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return scene.CopyScene(srcSceneNo, dstSceneNo);
        }
		/// <summary>
		/// シーンクリア
		/// </summary>
		/// <param name="sceneNo">指定したシーンをクリアします。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int ClearScene(int sceneNo)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return scene.ClearScene(sceneNo);
        }
		/// <summary>
		/// 特定グループのみのシーンクリア
		/// </summary>
		/// <param name="sceneNo">指定したシーンをクリア。</param>
		/// <param name="group">
        /// ControlSceneGroup.None：全クリアControlSceneGroup.Normal：標準グループ
        /// ControlSceneGroup.Master1：マスターグループ1
        /// ControlSceneGroup.Master2：マスターグループ2
        /// ControlSceneGroup.Master3：マスターグループ3
        /// </param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int ClearScene(int sceneNo, ControlSceneGroup group)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return scene.ClearScene(sceneNo, group);
		}

		/// <summary>
		/// シーングループクリア
		/// </summary>
		/// <param name="sceneGroupNo">指定したシーングループをクリアします。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int ClearSceneGroup(int sceneGroupNo)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return scene.ClearSceneGroup(sceneGroupNo);
        }

		/// <summary>
		/// 特定グループのみのシーングループクリア
		/// </summary>
		/// <param name="sceneGroupNo">指定したシーングループをクリア。</param>
		/// <param name="group">
  		/// ControlSceneGroup.None：全クリアControlSceneGroup.Normal：標準グループ
        /// ControlSceneGroup.Master1：マスターグループ1
        /// ControlSceneGroup.Master2：マスターグループ2
        /// ControlSceneGroup.Master3：マスターグループ3
        /// </param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int ClearSceneGroup(int sceneGroupNo, ControlSceneGroup group)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return scene.ClearSceneGroup(sceneGroupNo, group);
        }

		#endregion
		#region 項目設定
		/// <summary>
		/// ユニット情報取得
		/// </summary>
		/// <param name="itemNo">取得する項目№を指定。</param>
		/// <param name="itemInfo">指定した項目の情報を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetProcUnitInfo(int itemNo, out ItemInfo itemInfo) 
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetProcUnitInfo(itemNo, out itemInfo);
		}
		/// <summary>
		/// ユニット情報取得(計測ユニットのみ)
		/// </summary>
		/// <param name="itemsInfo">項目の情報を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int GetMeasureItemInfo(out List<ItemInfo> itemsInfo) 
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetMeasureItemInfo(out itemsInfo);
        }
		/// <summary>
		/// ユニット情報取得(前処理ユニットのみ)
		/// </summary>
		/// <param name="itemsInfo">項目の情報を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int GetPreItemInfo(out List<ItemInfo> itemsInfo) 
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetPreItemInfo(out itemsInfo);
        }
		/// <summary>
		/// ユニット情報取得(出力ユニットのみ)
		/// </summary>
		/// <param name="itemsInfo">項目の情報を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int GetOutItemInfo(out List<ItemInfo> itemsInfo)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetOutItemInfo(out itemsInfo);
        }

		/// <summary>
		/// 項目数取得(全ユニット数)
		/// </summary>
		/// <param name="count">全ユニット数を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int GetProcUnitCount(out int count)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetProcUnitCount(out count);
        }
		/// <summary>
		/// 項目数取得(全ユニット数)
		/// </summary>
		/// <param name="sceneNo">シーン№を指定。</param>
		/// <param name="count">全ユニット数を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int GetProcUnitCount(int sceneNo, out int count)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetProcUnitCount(sceneNo, out count);
        }
		/// <summary>
		/// 項目数取得(全ユニット数)
		/// </summary>
		/// <param name="group">グループを指定。</param>
		/// <param name="sceneNo">シーン№を指定。</param>
		/// <param name="count">全ユニット数を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int GetProcUnitCount(ControlSceneGroup group, int sceneNo, out int count)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetProcUnitCount(group, sceneNo, out count);
        }

		/// <summary>
		/// 項目数取得(計測項目数)
		/// </summary>
		/// <param name="count">計測項目数を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int GetMeasureItemCount(out int count)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // Forwards to item.GetMeasItemCount. This is the same count MeasureItemJudge uses as
            // its bound, not the maximum from GetMeasureItemCountMax.
            return item.GetMeasItemCount(out count);
        }
		/// <summary>
		/// 項目数取得(計測項目数)
		/// </summary>
		/// <param name="sceneNo">シーン№を指定。</param>
		/// <param name="count">計測項目数を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int GetMeasItemCount(int sceneNo, out int count) 
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetMeasItemCount(sceneNo, out count);
        }
		/// <summary>
		/// 項目数取得(計測項目数)
		/// </summary>
		/// <param name="group">グループを指定。</param>
		/// <param name="sceneNo">シーン№を指定。</param>
		/// <param name="count">計測項目数を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int GetMeasItemCount(ControlSceneGroup group, int sceneNo, out int count)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetMeasItemCount(group, sceneNo, out count);
        }

		/// <summary>
		/// 項目数取得(位置決め項目数)
		/// </summary>
		/// <param name="count">位置決め項目数を返却。</param>
        /// <returns>0 / 失敗：コード参照</returns>
		public int GetPosUnitCount(out int count)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetPosUnitCount(out count);
        }
		/// <summary>
		/// 項目数取得(位置決め項目数)
		/// </summary>
		/// <param name="sceneNo">シーン№を指定。</param>
		/// <param name="count">位置決め項目数を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int GetPosUnitCount(int sceneNo, out int count)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetPosUnitCount(sceneNo, out count);
        }
		/// <summary>
		/// 項目数取得(位置決め項目数)
		/// </summary>
		/// <param name="group">グループを指定。</param>
		/// <param name="sceneNo">シーン№を指定。</param>
		/// <param name="count">位置決め項目数を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int GetPosUnitCount(ControlSceneGroup group, int sceneNo, out int count)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetPosUnitCount(group, sceneNo, out count);
        }

		/// <summary>
		/// 項目数取得(前処理項目数)
		/// </summary>
		/// <param name="count">前処理項目数を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int GetPreUnitCount(out int count)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetPreUnitCount(out count);
        }
		/// <summary>
		/// 項目数取得(前処理項目数)
		/// </summary>
		/// <param name="sceneNo">シーン№を指定。</param>
		/// <param name="count">前処理項目数を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int GetPreUnitCount(int sceneNo, out int count)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetPreUnitCount(sceneNo, out count);
        }
		/// <summary>
		/// 項目数取得(前処理項目数)
		/// </summary>
		/// <param name="group">グループを指定。</param>
		/// <param name="sceneNo">シーン№を指定。</param>
		/// <param name="count">前処理項目数を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int GetPreUnitCount(ControlSceneGroup group, int sceneNo, out int count)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetPreUnitCount(group, sceneNo, out count);
        }

		/// <summary>
		/// 項目数取得(出力項目数)
		/// </summary>
		/// <param name="count">出力項目数を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int GetOutUnitCount(out int count)
		{
        	commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetOutUnitCount(out count);
        }
		/// <summary>
		/// 項目数取得(出力項目数)
		/// </summary>
		/// <param name="sceneNo">シーン№を指定。</param>
		/// <param name="count">出力項目数を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int GetOutUnitCount(int sceneNo, out int count)
		{
        	commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetOutUnitCount(sceneNo, out count);
        }
		/// <summary>
		/// 項目数取得(出力項目数)
		/// </summary>
		/// <param name="group">グループを指定。</param>
		/// <param name="sceneNo">シーン№を指定。</param>
		/// <param name="count">出力項目数を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int GetOutUnitCount(ControlSceneGroup group, int sceneNo, out int count)
		{
			commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetOutUnitCount(group, sceneNo, out count); 
        }

		/// <summary>
		/// 計測項目数の上限を取得
		/// </summary>
		/// <param name="itemCountMax">計測項目数の上限を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int GetMeasureItemCountMax(out int itemCountMax) 
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetMeasureItemCountMax(out itemCountMax);
        }
		/// <summary>
		/// ユニットの追加(計測ユニット)
		/// </summary>
		/// <param name="itemName">追加するユニットを指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int AddMeasureItem(string itemName)
		{
        	commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.AddMeasureItem(itemName); 
        }
		/// <summary>
		/// ユニットの追加(前処理ユニット)
		/// </summary>
		/// <param name="itemName">追加するユニットを指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int AddPrecedingItem(string itemName)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.AddPrecedingItem(itemName);
        }
		/// <summary>
		/// ユニットの削除(計測ユニット)
		/// </summary>
		/// <param name="itemNo">削除対象のユニット№を指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int RemoveMeasureItem(int itemNo)
		{
        	commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.RemoveMeasureItem(itemNo);
        }
		/// <summary>
		/// ユニットの削除(前処理ユニット)
		/// </summary>
		/// <param name="itemNo">削除対象のユニット№を指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int RemovePrecedingItem(int itemNo)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.RemovePrecedingItem(itemNo);
        }
		/// <summary>
		/// ユニットのコピー(計測ユニット)
		/// コピーされたユニットは「33」からの連番になります。
		/// </summary>
		/// <param name="itemNo">コピーするユニット№を指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int CopyMeasureItem(int itemNo)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.CopyMeasureItem(itemNo);
        }
		/// <summary>
		/// ユニットのコピー(前処理ユニット)
		/// コピーされたユニットは「0～31」からの連番になります。
		/// </summary>
		/// <param name="itemNo">コピーするユニット№を指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int CopyPrecedingItem(int itemNo)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.CopyPrecedingItem(itemNo);
        }

		/// <summary>
		/// 表示項目名取得(計測項目)
		/// </summary>
		/// <param name="itemNo">項目No(0～):指定された項目の名称を取得。</param>
		/// <param name="itemTitle">指定項目の項目名を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int GetMeasureItemTitle(int itemNo, out string itemTitle)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetMeasureItemTitle(itemNo, out itemTitle);
        }
		/// <summary>
		/// 表示項目名設定(計測項目)
		/// </summary>
		/// <param name="itemNo">項目No(0～):指定したユニットに項目名を設定。</param>
		/// <param name="itemTitle">指定ユニットに設定する項目名。7バイト以内で指定してください。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int SetMeasureItemTitle(int itemNo, string itemTitle) 
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // The 7-byte limit on itemTitle is not enforced in this class, and the string is
            // forwarded as given.
            return item.SetMeasureItemTitle(itemNo, itemTitle);
        }
		/// <summary>
		/// 表示項目名取得(前処理項目)
		/// </summary>
		/// <param name="itemNo">項目No(0～):指定されたユニットの項目名を返却。</param>
		/// <param name="itemTitle">指定ユニットの項目名を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetPrecedingItemTitle(int itemNo, out string itemTitle)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetPrecedingItemTitle(itemNo, out itemTitle);
		}
		/// <summary>
		/// 表示項目名設定(前処理項目)
		/// </summary>
		/// <param name="itemNo">項目No(0～):指定したユニットに項目名を設定。</param>
		/// <param name="itemTitle">指定ユニットに設定する項目名。7バイト以内で指定してください。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int SetPrecedingItemTitle(int itemNo, string itemTitle)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // Same 7-byte limit as SetMeasureItemTitle, also left to the call below.
            return item.SetPrecedingItemTitle(itemNo, itemTitle);
        }

		/// <summary>
		/// 出力ユニットの追加
		/// </summary>
		/// <param name="itemNo">
		/// 追加する出力ユニットを指定。		
		/// 
		/// 0(EXCMD_SENSOR)：外部IF
		/// 2(EXCMD_SERIAL)：コントローラ
		/// 3(EXCMD_TELNET)：Telnet
		/// 4(EXCMD_MODBUS_TCP)：Modbus TCP
		/// 5(EXCMD_ETHERNET_IP)：EtherNet/IP
		/// 6(EXCMD_PORT_IP)：PANASONIC ETHERNET</param>
		/// <param name="itemName">出力内容を指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int AddOutItem(int itemNo, string itemName)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // itemNo here is the kind of output unit to add, not an existing unit number. The
            // accepted values are not checked in this class.
            return item.AddOutItem(itemNo, itemName);
        }
		/// <summary>
		/// 出力ユニットの削除
		/// </summary>
		/// <param name="itemNo">削除対象の出力ユニットを指定。(34～41)</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int RemoveOutItem(int itemNo)
		{
        	commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // The doc's range of 34 to 41 is not checked here.
            return item.RemoveOutItem(itemNo);
        }

		/// <summary>
		/// 前処理ユニットのロギング出力項目数取得
		/// </summary>
		/// <param name="itemNo">109(000D)：ロギング判定・197(00C5)：位置決め値（ | RX |）・198(00C6)：位置決め値（ | RY |）・199(00C7)：位置決め値（ | RC |）・204(00CC)：位置決め値（ | X |）・205(00CD)：位置決め値（ｵﾌｾｯﾄ | X |）・206(00CE)：理 想位置決め部品登録値（ | X |）・207(00CF)：理想位置決め部品位置決め値（ | X |）・208(00D0)：位置決め値（ | Y |）・209(00D1)：位置決め値（ｵﾌｾｯﾄ | Y |）・210(00D2)：理 想位置決め部品登録値（ | Y |）・211(00D3)：理想位置決め部品位置決め値（ | Y |）・212(00D4)：位置決め値（ | C |）・213(00D5)：位置決め値（ｵﾌｾｯﾄ | C |）・214(00D6)：理 想位置決め部品登録値（ | C |）・215(00D7)：理想位置決め部品位置決め値（ | C |）</param>
		/// <param name="logOutNumData">ロギング出力に指定した項目数を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetPreLogDataNum(int itemNo, out byte[] logOutNumData)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetPreLogDataNum(itemNo, out logOutNumData);
		}

		/// <summary>
		/// ロギング出力項目取得(リスト編集用)
		/// </summary>
        /// <param name="itemNo">
		/// 109(000D)：ロギング判定・197(00C5)：位置決め値（ | RX |）・198(00C6)：位置決め値（ | RY |）・199(00C7)：位置決め値（ | RC |）・204(00CC)：位置決め値（ | X |）・205(00CD)：位置決め値（ｵﾌｾｯﾄ | X |）・206(00CE)：理 想位置決め部品登録値（ | X |）・207(00CF)：理想位置決め部品位置決め値（ | X |）・208(00D0)：位置決め値（ | Y |）・209(00D1)：位置決め値（ｵﾌｾｯﾄ | Y |）・210(00D2)：理 想位置決め部品登録値（ | Y |）・211(00D3)：理想位置決め部品位置決め値（ | Y |）・212(00D4)：位置決め値（ | C |）・213(00D5)：位置決め値（ｵﾌｾｯﾄ | C |）・214(00D6)：理 想位置決め部品登録値（ | C |）・215(00D7)：理想位置決め部品位置決め値（ | C |）
		/// </param>
		/// <param name="dataType">0 / リストNo：編集選択されたロギング項目のリストNoが返却。1 / 項　　目名：編集選択されたロギング項目の項目名が返却。</param>
		/// <param name="listLogSW">指定条件がリストNoで返却されます。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetListPreLogSW(int itemNo, int dataType, out byte[] listLogSW)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
			return item.GetListPreLogSW(itemNo, dataType, out listLogSW);
		}

		/// <summary>
		/// 計測ユニットのロギング出力項目数取得
		/// </summary>
		/// <param name="itemNo">UNIT 計測ユニットに指定するか、           計測項目に指定するＩＤ              設定条件です。5(0005):エッジ数計測・6(0006):しかく線計測・7(0007):しかく線Ａ取得・8(0008):しかく線Ｂ取得・9(0009):しかく線Ｃ取得・10(000A):しかく線Ｄ取得・11(000B):領域内計測・14(000E):領域外計測・20(0014):全計測（領域外）・23(0017):文字外観計測・24(0018):インク検査計測・25(0019):ペイント検査・29(001D):画素数計測・30(001E):ラベリング．61(003D):全計測（領域内）</param>
		/// <param name="logOutNumData">ロギング出力に指定した項目数を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetMeasLogDataNum(int itemNo, out byte[] logOutNumData)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetMeasLogDataNum(itemNo, out logOutNumData);
		}
		/// <summary>
		/// ロギング出力項目取得(リスト編集用)
		/// </summary>
		/// <param name="itemNo">
		/// 5(0005):エッジ数計測・6(0006):しかく線計測・7(0007):しかく線Ａ取得・8(0008):しかく線Ｂ取得・9(0009):しかく線Ｃ取得・10(000A):しかく線Ｄ取得・11(000B):領域内計測・14(000E):領域外計測・20(0014):全計測（領域外）・23(0017):文字外観計測・24(0018):インク検査計測・25(0019):ペイント検査・29(001D):画素数計測・30(001E):ラベリング．61(003D):全計測（領域内）
		/// </param>
		/// <param name="dataType">
		/// 0 / リストNo：編集選択されたロギング項目のリストNoが返却。1 / 項　　目名：編集選択されたロギング項目の項目名が返却。</param>
		/// <param name="listLogSW">指定条件がリストNoで返却されます。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetListMeasLogSW(int itemNo, int dataType, out byte[] listLogSW)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetListMeasLogSW(itemNo, dataType, out listLogSW);
		}
		/// <summary>
		/// 出力ユニットのロギング出力項目数取得
		/// </summary>
		/// <param name="itemNo">0(EXCMD_SENSOR):外部ＩＦ・2(EXCMD_SERIAL):コントローラ・3(EXCMD_TELNET):Telnet．5(EXCMD_ETHERNET_IP):EtherNet/IP・6(EXCMD_PORT_IP):パナソニックＥＴＨＥＲ</param>
		/// <param name="logOutNumData">ロギング出力に指定した項目数を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetOutLogDataNum(int itemNo, out byte[] logOutNumData)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetOutLogDataNum(itemNo, out logOutNumData);
			
		}
		/// <summary>
		/// ロギング出力項目取得(リスト編集用)
		/// </summary>
		/// <param name="itemNo">0(EXCMD_SENSOR):外部ＩＦ・2(EXCMD_SERIAL):コントローラ・3(EXCMD_TELNET):Telnet．5(EXCMD_ETHERNET_IP):EtherNet/IP・6(EXCMD_PORT_IP):パナソニックＥＴＨＥＲ</param>
		/// <param name="dataType">0 / リストNo：編集選択されたロギング項目のリストNoが返却。1 / 項　　目名：編集選択されたロギング項目の項目名が返却。</param>
		/// <param name="listLogSW">指定条件がリストNoで返却されます。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetListOutLogSW(int itemNo, int dataType, out byte[] listLogSW)
		{
        	commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetListOutLogSW(itemNo, dataType, out listLogSW);
		}

		/// <summary>
		/// 計測項目の識別用名称を取得
		/// </summary>
		/// <param name="itemNo">計測項目のユニットＮｏ（33～）</param>
		/// <param name="itemIdent">計測項目の識別用名称を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetMeasItemIdent(int itemNo, out string itemIdent)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetMeasItemIdent(itemNo, out itemIdent);
		}
		/// <summary>
		/// 前処理項目の識別用名称を取得
		/// </summary>
		/// <param name="itemNo">前処理項目のユニットＮｏ（０～）</param>
		/// <param name="itemIdent">前処理項目の識別用名称を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetPreItemIdent(int itemNo, out string itemIdent)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return item.GetPreItemIdent(itemNo, out itemIdent);
        }
		#endregion
		#region 項目パラメータ設定
		/// <summary>
		/// 項目内の全パラメータの設定を一括で開始。
		/// </summary>
		/// <param name="itemNo">調査対象のユニット№を指定（0～41）。</param>
		/// <param name="itemKind">調査対象のユニットID を指定。</param>
		/// <param name="unitInfo">調査対象のユニットタイプとユニットIDを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int BeginSettingParameter(int itemNo, ItemKinds itemKind, out UnitInfo unitInfo)
		{
			commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
			// unitInfo comes back from this call and is what the later Get/SetItemParameter and
			// EndSettingParameter calls expect to be given.
			return parameter.BeginSettingParameter(itemNo, itemKind, out unitInfo);
		}
		/// <summary>
		/// 項目内の全パラメータの設定を一括で終了、設定した内容で終了します。
		/// </summary>
		/// <param name="unitInfo">調査対象のユニットタイプとユニットIDを指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int EndSettingParameter(UnitInfo unitInfo)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return parameter.EndSettingParameter(unitInfo);
		}
		/// <summary>
		/// 項目内の全パラメータの設定を一括で終了、設定変更点を元に戻して無効にして終了します。
		/// </summary>
		/// <param name="unitInfo">調査対象のユニットタイプとユニットIDを指定。</param>
		/// <param name="mode">false / 設定した内容で終了・true / 設定を有効にせず終了</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int EndSettingParameter(UnitInfo unitInfo, bool mode)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // Shares the logged name EndSettingParameter with the single-argument overload.
            return parameter.EndSettingParameter(unitInfo, mode);
		}

		/// <summary>
		/// 項目パラメータを取得(Int)
		/// </summary>
		/// <param name="unitInfo">取得するパラメータのユニットを指定。</param>
		/// <param name="refNo">取得するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">取得したパラメータを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetItemParameter(UnitInfo unitInfo, int refNo, out int data)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return parameter.GetItemParameter(unitInfo, refNo, out data);
		}
		/// <summary>
		/// 項目パラメータを取得(double)
		/// </summary>
		/// <param name="unitInfo">取得するパラメータのユニットを指定。</param>
		/// <param name="refNo">取得するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">取得したパラメータを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetItemParameter(UnitInfo unitInfo, int refNo, out double data)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return parameter.GetItemParameter(unitInfo, refNo, out data);
		}
		/// <summary>
		/// 項目パラメータを取得(string)
		/// </summary>
		/// <param name="unitInfo">取得するパラメータのユニットを指定。</param>
		/// <param name="refNo">取得するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">取得したパラメータを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetItemParameter(UnitInfo unitInfo, int refNo, out string data)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return parameter.GetItemParameter(unitInfo, refNo, out data);
		}
		/// <summary>
		/// 項目パラメータを取得(Unicode文字列)
		/// </summary>
		/// <param name="unitInfo">取得するパラメータのユニットを指定。</param>
		/// <param name="refNo">取得するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">取得したパラメータを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetItemParameterUnicode(UnitInfo unitInfo, int refNo, out string data)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return parameter.GetItemParameterUnicode(unitInfo, refNo, out data);
		}
		/// <summary>
		/// 項目パラメータを設定(int)
		/// </summary>
		/// <param name="unitInfo">設定するパラメータのユニットを指定。</param>
		/// <param name="refNo">取得するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">設定するパラメータを指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetItemParameter(UnitInfo unitInfo, int refNo, int data)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return parameter.SetItemParameter(unitInfo, refNo, data);
		}

		/// <summary>
		/// 項目パラメータを設定(int)
		/// </summary>
		/// <param name="unitInfo">設定するパラメータのユニットを指定。</param>
		/// <param name="refNo">取得するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">設定するパラメータを指定。</param>
		/// <param name="noSync">falseで値の矛盾を考慮＋画像＋画像表示＋ログ画像情報のリフレッシュ。
		/// trueで値の矛盾を考慮。
		/// 画像表示とログ画像情報はリフレッシュしない。
		/// falseが指定された場合の拡張通知と表示転送は、値の矛盾を考慮しないで画像表示とログ画像のリフレッシュを行う。
		/// trueを指定すると拡張通知と表示転送は行わない。
		/// trueを設定した場合の注意点：リフレッシュは計測するまで行いません。
		/// 計測（Control.Measure）
		/// 計測ログ有（Logging.BeginLoggingMeasure）にした後で計測する必要があります。
		/// </param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetItemParameter(UnitInfo unitInfo, int refNo, int data, bool noSync)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // noSync is forwarded unchanged. When true, the doc says nothing is refreshed until
            // the next measurement.
            return parameter.SetItemParameter(unitInfo, refNo, data, noSync);            
		}

		/// <summary>
		/// 項目パラメータを設定(double)
		/// </summary>
		/// <param name="unitInfo">設定するパラメータのユニットを指定。</param>
		/// <param name="refNo">取得するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">設定するパラメータを指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetItemParameter(UnitInfo unitInfo, int refNo, double data) 
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return parameter.SetItemParameter(unitInfo, refNo, data);
        }

		/// <summary>
		/// 項目パラメータを設定(double)
		/// </summary>
		/// <param name="unitInfo">設定するパラメータのユニットを指定。</param>
		/// <param name="refNo">取得するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">設定するパラメータを指定。</param>
		/// <param name="noSync">falseで値の矛盾を考慮＋画像＋画像表示＋ログ画像情報のリフレッシュ。
		/// trueで値の矛盾を考慮。
		/// 画像表示とログ画像情報はリフレッシュしない。
		/// falseが指定された場合の拡張通知と表示転送は、値の矛盾を考慮しないで画像表示とログ画像のリフレッシュを行う。
		/// trueを指定すると拡張通知と表示転送は行わない。
		/// trueを設定した場合の注意点：リフレッシュは計測するまで行いません。
		/// 計測（Control.Measure）
		/// 計測ログ有（Logging.BeginLoggingMeasure）にした後で計測する必要があります。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetItemParameter(UnitInfo unitInfo, int refNo, double data, bool noSync)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return parameter.SetItemParameter(unitInfo, refNo, data, noSync);
		}

		/// <summary>
		/// 項目パラメータを設定(string)
		/// </summary>
		/// <param name="unitInfo">設定するパラメータのユニットを指定。</param>
		/// <param name="refNo">取得するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">設定するパラメータを指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetItemParameter(UnitInfo unitInfo, int refNo, string data)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return parameter.SetItemParameter(unitInfo, refNo, data);
        }

		/// <summary>
		/// 項目パラメータを設定(string)
		/// </summary>
		/// <param name="unitInfo">設定するパラメータのユニットを指定。</param>
		/// <param name="refNo">取得するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">設定するパラメータを指定。</param>
		/// <param name="noSync">falseで値の矛盾を考慮＋画像＋画像表示＋ログ画像情報のリフレッシュ。
		/// trueで値の矛盾を考慮。
		/// 画像表示とログ画像情報はリフレッシュしない。
		/// falseが指定された場合の拡張通知と表示転送は、値の矛盾を考慮しないで画像表示とログ画像のリフレッシュを行う。
		/// trueを指定すると拡張通知と表示転送は行わない。
		/// trueを設定した場合の注意点：リフレッシュは計測するまで行いません。
		/// 計測（Control.Measure）
		/// 計測ログ有（Logging.BeginLoggingMeasure）にした後で計測する必要があります。
		/// </param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetItemParameter(UnitInfo unitInfo, int refNo, string data, bool noSync)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return parameter.SetItemParameter(unitInfo, refNo, data, noSync);
		}

		/// <summary>
		/// 項目パラメータを設定
		/// </summary>
		/// <param name="unitInfo">設定するパラメータのユニットを指定。</param>
		/// <param name="refNo">取得するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">設定するパラメータを指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetItemParameterUnicode(UnitInfo unitInfo, int refNo, string data)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return parameter.SetItemParameterUnicode(unitInfo, refNo, data);
		}

		/// <summary>
		/// 項目パラメータを設定
		/// </summary>
		/// <param name="unitInfo">設定するパラメータのユニットを指定。</param>
		/// <param name="refNo">取得するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">設定するパラメータを指定。</param>
		/// <param name="noSync">falseで値の矛盾を考慮＋画像＋画像表示＋ログ画像情報のリフレッシュ。
		/// trueで値の矛盾を考慮。
		/// 画像表示とログ画像情報はリフレッシュしない。
		/// falseが指定された場合の拡張通知と表示転送は、値の矛盾を考慮しないで画像表示とログ画像のリフレッシュを行う。
		/// trueを指定すると拡張通知と表示転送は行わない。
		/// trueを設定した場合の注意点：リフレッシュは計測するまで行いません。
		/// 計測（Control.Measure）
		/// 計測ログ有（Logging.BeginLoggingMeasure）にした後で計測する必要があります。
		/// </param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetItemParameterUnicode(UnitInfo unitInfo, int refNo, string data, bool noSync)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return parameter.SetItemParameterUnicode(unitInfo, refNo, data, noSync);
		}

		/// <summary>
		/// 項目パタンを取得
		/// </summary>
		/// <param name="unitInfo">取得するパラメータのユニットを指定。</param>
		/// <param name="figNo">取得する設定値のコマンドNo(参照)。</param>
		/// <param name="figData">取得したパタンの設定値を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetFigureData(UnitInfo unitInfo, int figNo, out byte[] figData)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return parameter.GetFigureData(unitInfo, figNo, out figData);
		}

		/// <summary>
		/// パタンを設定
		/// </summary>
		/// <param name="unitInfo">設定するパラメータのユニットを指定。</param>
		/// <param name="figData">設定するパラメータを指定。</param>
		/// <param name="figNo">取得する設定値のコマンドNo(参考)。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetFigureData(UnitInfo unitInfo, int figNo, byte[] figData)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return parameter.SetFigureData(unitInfo, figNo, figData);
		}

		/// <summary>
		/// 検査・ダイアログ設定で現在登録されているティーチを実行
		/// </summary>
		/// <param name="unitInfo">ユニットタイプとユニットIDを指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int ExecTeach(UnitInfo unitInfo) 
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return parameter.ExecTeach(unitInfo);
        }

		/// <summary>
		/// ＯＫＮＧ自動判定開始
		/// </summary>
		/// <param name="unitInfo">ユニットタイプとユニットIDを指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int BeginAutoJudgeCondition(UnitInfo unitInfo)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return parameter.BeginAutoJudgeCondition(unitInfo);
        }
        
		/// <summary>
		/// ＯＫ側に自動登録設定された内容で登録を実行。
		/// </summary>
		/// <param name="unitInfo">計測項目のユニットを指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int ExecOkTeach(UnitInfo unitInfo)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return parameter.ExecOkTeach(unitInfo);
        }
        
        /// <summary>
		/// ＮＧ側に自動登録設定された内容で登録を実行。
		/// </summary>
		/// <param name="unitInfo">ユニットタイプとユニットIDを指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int ExecNGTeach(UnitInfo unitInfo)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return parameter.ExecNGTeach(unitInfo);
        }

		/// <summary>
		/// ＯＫＮＧ自動判定終了
		/// </summary>
		/// <param name="unitInfo">ユニットタイプとユニットIDを指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int EndAutoJudgeCondition(UnitInfo unitInfo)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return parameter.EndAutoJudgeCondition(unitInfo);
        }
        
		/// <summary>
		/// 計測項目の折れ線プロファイルを取得
		/// </summary>
		/// <param name="unitInfo">取得するパラメータのユニットを指定。</param>
		/// <param name="refNo">取得する表示プロファイルのコマンドNo(参照)。</param>
		/// <param name="proFile">取得した表示プロファイルを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int GetProfileData(UnitInfo unitInfo, int refNo, out byte[] proFile)
		{
			commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
			return parameter.GetProfileData(unitInfo, refNo, out proFile);
		}

		/// <summary>
		/// 計測ユニット判定取得
		/// </summary>
		/// <param name="itemNo">判定結果を取得するユニット番号(0～)。</param>
		/// <returns>
		/// -3～ 計測項目判定結果
		/// -1： 指定したユニットNoの計測項目番号がない
		/// -2： エラー発生
		/// </returns>
        public int MeasureItemJudge(int itemNo)
        {
			commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            int itemCountMax = 0;
            // itemCountMax receives the current measurement item count from GetMeasItemCount, not
            // the limit that GetMeasureItemCountMax returns. A failed count query gives -2.
            if (item.GetMeasItemCount(out itemCountMax) != CommErr.Normal)
            {
                return -2;
            }
            // Only the upper bound is checked here, and a negative itemNo passes through to the
            // index calculation. When the count is 0, every itemNo of 0 or more returns -1.
            if (itemNo >= itemCountMax)
            {
                // -1 here matches the documented "no such measurement item" result. It is returned
                // before any judge request goes to the sensor.
                return -1;
            }
            
            // 計測項目の位置決項目までの番号を計算する
            int proUnitCont = 0;
            // The number of preceding units shifts where measurement items start in the unit
            // numbering. A failed count query gives -2 here too.
            if (item.GetPreUnitCount(out proUnitCont) != CommErr.Normal)
            {
                return -2;
            }
            
            // unit number = itemNo + preceding unit count + 1. With 3 preceding units, itemNo 0
            // asks for unit 4 and itemNo 2 for unit 6. This range starts right after the 1..3 that
            // PositionItemJudge uses for the same 3 units.
            return parameter.GetItemJudge(itemNo + proUnitCont + 1);
        }

		/// <summary>
		/// 位置決め項目判定取得
		/// </summary>
		/// <param name="itemNo">判定結果を取得するユニット番号(0～)。</param>
		/// <returns>
		/// -3～ 計測項目判定結果
		/// -1： 指定したユニットNoの計測項目番号がない
		/// -2： エラー発生
		/// </returns>
        public int PositionItemJudge(int itemNo)
        {
			commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // The bound used below comes from GetPreUnitCount, the preceding-unit count; a failed
            // query gives -2.
            int proItemCount = 0;
            // 位置決め項目数を取得
            if (item.GetPreUnitCount(out proItemCount) != CommErr.Normal)
            {
                return -2;
            }
            
            // チェックNoを現物番号にする
            if (itemNo >= proItemCount)
            {
                // Returned when itemNo is at or past the preceding-unit count. A negative itemNo
                // is not rejected here.
                return -1;
            }
            
            // unit number = itemNo + 1. With 3 preceding units, itemNo 0..2 maps to units 1..3,
            // and itemNo 3 is already rejected above.
            return parameter.GetItemJudge(itemNo + 1);			
        }

		#endregion
		#region I/O設定
		/// <summary>
		/// I/Oモニタ開始
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
		public int BeginIOMonitor()
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return ioSettings.BeginIOMonitor();
		}
		/// <summary>
		/// I/O情報取得
		/// </summary>
		/// <param name="value">I/Oの状態を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetIOData(out int[] value)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return ioSettings.GetIOData(out value);
		}
		/// <summary>
		/// I/O情報設定
		/// </summary>
		/// <param name="value">設定する値を指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetIOData(int value)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return ioSettings.SetIOData(value);
		}
		/// <summary>
		/// I/O情報取得
		/// </summary>
		/// <param name="portKind">情報を取得したいI/Oの種類を指定。</param>
		/// <param name="portNo">情報を取得したいI/Oの番号を指定。</param>
		/// <param name="value">取得した値を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetIOData(int portKind, int portNo, out int value)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return ioSettings.GetIOData(portKind, portNo, out value);
		}
		/// <summary>
		/// I/O情報設定
		/// </summary>
		/// <param name="portKind">情報を取得したいI/Oの種類を指定。</param>
		/// <param name="portNo">情報を取得したいI/Oの番号を指定。</param>
		/// <param name="value">値を設定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetIOData(int portKind, int portNo, int value)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return ioSettings.SetIOData(portKind, portNo, value);
		}
		/// <summary>
		/// I/Oモニタ終了
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
        public int EndIOMonitor()
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return ioSettings.EndIOMonitor();
        }
		#endregion
		#region エンコーダ設定
		/// <summary>
		/// エンコーダ書込先ポート番号取得
		/// </summary>
		/// <param name="value">エンコーダ書込ポート番号を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetEncoderPort(out int value)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return sensorEncoder.GetEncoderPort(out value);
		}
		/// <summary>
		/// エンコーダ制御実行
		/// </summary>
		/// <param name="ctrlNo">エンコーダ制御の対象を指定。</param>
		/// <param name="ctrlVal">エンコーダ制御項目を指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetEncoderControl(int ctrlNo, int ctrlVal)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return sensorEncoder.SetEncoderControl(ctrlNo, ctrlVal);
		}
		/// <summary>
		/// エンコーダのパラメータを取得(uint)
		/// </summary>
		/// <param name="sysNo">取得するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="ctrlVal">取得するパラメータを指定。</param>
		/// <param name="data">取得したパラメータを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetEncoderParameter(int sysNo, int ctrlVal, out uint data)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return sensorEncoder.GetEncoderParameter(sysNo, ctrlVal, out data);
		}
		/// <summary>
		/// エンコーダのパラメータを設定(uint)
		/// </summary>
		/// <param name="sysNo">設定するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="ctrlVal">エンコーダ制御項目を指定。</param>
		/// <param name="data">設定するパラメータを指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetEncoderParameter(int sysNo, int ctrlVal, uint data) 
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return sensorEncoder.SetEncoderParameter(sysNo, ctrlVal, data); 
		}
		/// <summary>
		/// エンコーダのパラメータを取得(Uint)
		/// </summary>
		/// <param name="sysNo">取得するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="ctrlVal">取得するパラメータを指定。</param>
		/// <param name="data">取得したパラメータを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetEncoderParameter(int sysNo, int ctrlVal, out uint[] data) 
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return sensorEncoder.GetEncoderParameter(sysNo, ctrlVal, out data); 
		}
		#endregion
		#region 通信モジュール設定
		/// <summary>
		/// 通信モジュール情報取得
		/// </summary>
		/// <param name="commKind">
		/// 取得する通信モジュールの種類を指定。
		/// EXCMD_SENSOR 0：外部Ｉ／Ｆ
		/// EXCMD_CONTROLLER 2：コントローラ
		/// EXCMD_TELNET 3：Telnet
		/// EXCMD_MODBUSTCP 4：Modbus TCP
		/// EXCMD_ETHERNETIP 5：EtherNet/IP
		/// EXCMD_PORTIP 6：パナソニック ＥＴＨＥＲ
		/// </param>
		/// <param name="commID">取得した通信モジュールIDを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetCommModule(int commKind, out int commID)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return commModule.GetCommModule(commKind, out commID);
		}
		/// <summary>
		/// 通信モジュール設定
		/// </summary>
		/// <param name="commKind">
		/// 設定する通信モジュールの種類を指定
		/// 0：外部Ｉ／Ｆ
		/// 2：コントローラ
		/// 3：Telnet
		/// 4：Modbus TCP
		/// 5：EtherNet/IP
		/// 6：パナソニック ＥＴＨＥＲ
		/// </param>
		/// <param name="commID">設定する通信モジュールのIDを指定。</param>
		/// <param name="count">
		/// 外部Ｉ／Ｆ(0)、コントローラ(2)、Telnet(3)、Modbus TCP(4)の場合は0で固定
		/// Ethernet/IP(5)、パナソニックＥＴＨＥＲ(6)の場合は1～4
		/// </param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetCommModule(int commKind, int commID, int count)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // count is forwarded unchanged. The per-kind rule in the doc (0 for some kinds, 1 to 4
            // for others) is not checked here.
            return commModule.SetCommModule(commKind, commID, count);
		}
		/// <summary>
		/// 通信モジュールの有効無効が取得可能
		/// </summary>
		/// <param name="commKind">
		/// 取得する通信モジュールの種類を指定。
		/// EXCMD_SENSOR 0：外部Ｉ／Ｆ
		/// EXCMD_CONTROLLER 2：コントローラ
		/// EXCMD_TELNET 3：Telnet
		/// EXCMD_MODBUSTCP 4：Modbus TCP
		/// EXCMD_ETHERNETIP 5：EtherNet/IP
		/// EXCMD_PORTIP 6：パナソニック ＥＴＨＥＲ
		/// </param>
		/// <param name="commID">
		/// 取得する通信モジュールのIDを指定。
		/// EXCMD_SENSOR 0～0：外部Ｉ／Ｆ
		/// EXCMD_CONTROLLER 0～0：コントローラ
		/// EXCMD_TELNET 0～0：外部
		/// EXCMD_MODBUSTCP 0～0：Modbus TCP
		/// EXCMD_ETHERNETIP 0～3：EtherNet/IP
		/// EXCMD_PORTIP 0～3：パナソニック ＥＴＨＥＲ
		/// </param>
		/// <param name="data">通信モジュールの有効無効を返却。0 / 有効・1 / 無効</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetCommModuleValid(int commKind, int commID, out int data)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return commModule.GetCommModuleValid(commKind, commID, out data);
		}
		/// <summary>
		/// 通信モジュールの有効無効を設定可能
		/// </summary>
		/// <param name="commKind">
		/// 設定する通信モジュールの種類を指定。
		/// EXCMD_SENSOR 0：外部Ｉ／Ｆ
		/// EXCMD_CONTROLLER 2：コントローラ
		/// EXCMD_TELNET 3：Telnet
		/// EXCMD_MODBUSTCP 4：Modbus TCP
		/// EXCMD_ETHERNETIP 5：EtherNet/IP
		/// EXCMD_PORTIP 6：パナソニック ＥＴＨＥＲ
		/// </param>
		/// <param name="commID">
		/// 設定する通信モジュールのIDを指定。
		/// EXCMD_SENSOR 0～0：外部Ｉ／Ｆ
		/// EXCMD_CONTROLLER 0～0：コントローラ
		/// EXCMD_TELNET 0～0：外部
		/// EXCMD_MODBUSTCP 0～0：Modbus TCP
		/// EXCMD_ETHERNETIP 0～3：EtherNet/IP
		/// EXCMD_PORTIP 0～3：パナソニック ＥＴＨＥＲ
		/// </param>
		/// <param name="data">通信モジュールの有効無効を設定。0 / 有効・1 / 無効</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetCommModuleValid(int commKind, int commID, int data)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // The doc's rule that 0 means valid and 1 invalid is not checked here.
            return commModule.SetCommModuleValid(commKind, commID, data);
		}
		/// <summary>
		/// 通信モジュールの設定パラメータを取得(int)
		/// </summary>
		/// <param name="commID">
		/// 取得する通信モジュールの対象IDを指定。
		/// </param>
		/// <param name="sysNo">取得するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">取得したパラメータを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetCommModuleParameter(int commID, int sysNo, out int data)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return commModule.GetCommModuleParameter(commID, sysNo, out data);
		}
		/// <summary>
		/// 通信モジュールの設定パラメータを設定(int)
		/// </summary>
		/// <param name="commID">取得する通信モジュールの対象IDを指定。</param>
		/// <param name="sysNo">取得するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">設定するパラメータを指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
        public int SetCommModuleParameter(int commID, int sysNo, int data)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return commModule.SetCommModuleParameter(commID, sysNo, data);
		}
		/// <summary>
		/// 通信モジュールの設定パラメータを取得(IP Address)
		/// </summary>
		/// <param name="commID">取得する通信モジュールの対象IDを指定。</param>
		/// <param name="sysNo">設定するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="IPAddress">取得したIPアドレスを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetCommModuleParameter(int commID, int sysNo, out byte[] IPAddress) 
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return commModule.GetCommModuleParameter(commID, sysNo, out IPAddress);
		}
		/// <summary>
		/// 通信モジュールの設定パラメータを設定(IP Address)
		/// </summary>
		/// <param name="commID">取得する通信モジュールの対象IDを指定。</param>
		/// <param name="sysNo">設定するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="IPAddress">設定するIPアドレスを指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetCommModuleParameter(int commID, int sysNo, byte[] IPAddress) 
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return commModule.SetCommModuleParameter(commID, sysNo, IPAddress);
		}
		/// <summary>
		/// 通信モジュールの有効無効を判定(Telnet専用)
		/// </summary>
		/// <param name="commID">取得する通信モジュールの対象IDを指定。</param>
		/// <param name="data">
		/// 有効無効を判定結果を返却。0 / 接続あり・1 / 接続なし。
		/// 接続なしと返却された場合は、切断を実行。
		/// 切断結果はステータスを返却。
		/// </param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int IsConnectCommModule(int commID, out int data)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return commModule.IsConnectCommModule(commID, out data);
		}
		/// <summary>
		/// 通信モジュールの疎通
		/// </summary>
		/// <param name="commID">取得する通信モジュールの対象IDを指定。</param>
		/// <param name="sendData">送信データを指定。</param>
		/// <param name="recvData">受信データを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SendRecvCommModule(int commID, byte[] sendData, out byte[] recvData) 
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return commModule.SendRecvCommModule(commID, sendData, out recvData);
		}

        /// <summary>
        /// 送信
        /// </summary>
        /// <param name="commandId">コマンドIDを設定してください。</param> 
        /// <param name="sendData">送信データを設定。</param> 
        /// <returns>0 / 失敗：コード参照</returns>
        public int SendData(int commandId, byte[] sendData)
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // Like CommandSendRecv, this goes straight to model.comm with no feature object in
            // between, but expects no reply data.
            return model.comm.SendData(commandId, sendData);
        }

		#endregion
		#region ロギング設定
		/// <summary>
		/// ロギング画像保存開始
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
		public int BeginLoggingImage()
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return logging.BeginLoggingImage();
		}
		/// <summary>
		/// ロギング画像保存中断
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
		public int EndLoggingImage()
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return logging.EndLoggingImage();
		}
		/// <summary>
		/// ロギング画像保存状態取得
		/// </summary>
		/// <param name="status">ロギング画像保存状態(0：保存中止中・1：保存中)。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetLoggingImageStatus(out int status)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return logging.GetLoggingImageStatus(out status);
		}
		/// <summary>
		/// ロギング計測データ保存開始
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
		public int BeginLoggingMeasure()
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return logging.BeginLoggingMeasure();
		}
		/// <summary>
		/// ロギングデータ保存中断
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
		public int EndLoggingMeasure()
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return logging.EndLoggingMeasure();
		}
		/// <summary>
		/// ロギング計測マスター保存中断
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
		public int EndLoggingMaster()
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return logging.EndLoggingMaster();
		}
		/// <summary>
		/// ロギングデータ保存状態取得
		/// </summary>
		/// <param name="status">ロギングデータ保存状態(0：保存中止中・1：保存中)。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetLoggingMeasureStatus(out int status)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return logging.GetLoggingMeasureStatus(out status);
		}
		/// <summary>
		/// ロギング画像受信開始
		/// </summary>
		/// <param name="method">ロギング画像受信中止通知コールバック</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int BeginGetLoggingImage(LoggingImageDelegate method)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return logging.BeginGetLoggingImage(method);
		}
		/// <summary>
		/// ロギング画像受信数取得
		/// </summary>
		/// <param name="count">ロギング受信数を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetLoggingImageCount(out int count)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return logging.GetLoggingImageCount(out count);
		}
		/// <summary>
		/// ロギング画像受信
		/// </summary>
		/// <param name="count">ロギング№を指定</param>
		/// <param name="logImages">指定したロギング№のロギング画像データを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetLoggingImage(int count, out byte[] logImages)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return logging.GetLoggingImage(count, out logImages);
		}
		/// <summary>
		/// ロギング画像受信終了
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
		public int EndGetLoggingImage()
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return logging.EndGetLoggingImage();
		}
		
		
		/// <summary>
		/// ロギングデータ受信開始
		/// </summary>
		/// <param name="method">ロギングデータ受信中止通知を発行するメソッドの指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int BeginGetLoggingData(LoggingDataDelegate method)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return logging.BeginGetLoggingData(method);
		}
		/// <summary>
		/// ロギングデータ受信数取得
		/// </summary>
		/// <param name="count">ロギングデータの受信数を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetLoggingDataCount(out int count)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return logging.GetLoggingDataCount(out count);
		}
		/// <summary>
		/// ロギングデータ受信終了
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
		public int EndGetLoggingData()
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return logging.EndGetLoggingData();
		}
		
		
		/// <summary>
		/// ロギング統計情報クリア
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
		public int ClearLoggingStatistics()
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return logging.ClearLoggingStatistics();
		}
		/// <summary>
		/// ロギング統計情報取得
		/// </summary>
		/// <param name="kind">取得する統計情報の指定。</param>
		/// <param name="statistics">取得した統計情報を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetLoggingStatistic(int kind, out byte[] statistics)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return logging.GetLoggingStatistic(kind, out statistics);
		}

		/// <summary>
		/// ロギング画像情報クリア
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
		public int ClearLoggingImage()
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return logging.ClearLoggingImage();
		}		
		/// <summary>
		/// ロギングデータをクリア
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
		public int ClearLoggingMeasure()
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return logging.ClearLoggingMeasure();
		}
		#endregion
		#region センサ設定
		/// <summary>
		/// システム情報取得(int)
		/// </summary>
		/// <param name="sysNo">取得するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">取得したパラメータを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetSensorParameter(int sysNo, out int data)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return settings.GetSensorParameter(sysNo, out data);
		}
		/// <summary>
		/// システム情報取得(uint)
		/// </summary>
		/// <param name="sysNo">取得するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">取得したパラメータを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetSensorParameter(int sysNo, out uint data)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return settings.GetSensorParameter(sysNo, out data);
		}
		/// <summary>
		/// システム情報取得(double)
		/// </summary>
		/// <param name="sysNo">取得するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">取得したパラメータを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetSensorParameter(int sysNo, out double data)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return settings.GetSensorParameter(sysNo, out data);
		}
		/// <summary>
		/// システム情報取得(Unicode文字列)
		/// </summary>
		/// <param name="sysNo">取得するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">取得したパラメータを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetSensorParameter(int sysNo, out string data)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return settings.GetSensorParameter(sysNo, out data);
		}
		/// <summary>
		/// システム情報取得(バイナリ情報)
		/// </summary>
		/// <param name="sysNo">取得するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">取得したパラメータを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetSensorParameter(int sysNo, out byte[] data)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return settings.GetSensorParameter(sysNo, out data);
		}
		/// <summary>
		/// システム情報設定(int)
		/// </summary>
		/// <param name="sysNo">設定するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">設定するパラメータを指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetSensorParameter(int sysNo, int data)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return settings.SetSensorParameter(sysNo, data);
		}
		/// <summary>
		/// システム情報設定(int)
		/// </summary>
		/// <param name="sysNo">設定するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">設定するパラメータを指定。</param>
		/// <param name="noSync">falseで値の矛盾を考慮＋画像＋画像表示＋ログ画像情報のリフレッシュ。
		/// trueで値の矛盾を考慮。
		/// 画像表示とログ画像情報はリフレッシュしない。
		/// falseが指定された場合の拡張通知と表示転送は、値の矛盾を考慮しないで画像表示とログ画像のリフレッシュを行う。
		/// trueを指定すると拡張通知と表示転送は行わない。
		/// trueを設定した場合の注意点：リフレッシュは計測するまで行いません。
		/// 計測（Control.Measure）
		/// 計測ログ有（Logging.BeginLoggingMeasure）にした後で計測する必要があります。
		/// </param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetSensorParameter(int sysNo, int data, bool noSync)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return settings.SetSensorParameter(sysNo, data, noSync);
		}
		/// <summary>
		/// システム情報設定(uint)
		/// </summary>
		/// <param name="sysNo">設定するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">設定するパラメータを指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetSensorParameter(int sysNo, uint data)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return settings.SetSensorParameter(sysNo, data);
		}
		/// <summary>
		/// システム情報設定(uint)
		/// </summary>
		/// <param name="sysNo">設定するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">設定するパラメータを指定。</param>
		/// <param name="noSync">falseで値の矛盾を考慮＋画像＋画像表示＋ログ画像情報のリフレッシュ。
		/// trueで値の矛盾を考慮。
		/// 画像表示とログ画像情報はリフレッシュしない。
		/// falseが指定された場合の拡張通知と表示転送は、値の矛盾を考慮しないで画像表示とログ画像のリフレッシュを行う。
		/// trueを指定すると拡張通知と表示転送は行わない。
		/// trueを設定した場合の注意点：リフレッシュは計測するまで行いません。
		/// 計測（Control.Measure）
		/// 計測ログ有（Logging.BeginLoggingMeasure）にした後で計測する必要があります。
		/// </param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetSensorParameter(int sysNo, uint data, bool noSync)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return settings.SetSensorParameter(sysNo, data, noSync);
		}
		/// <summary>
		/// システム情報設定(double)
		/// </summary>
		/// <param name="sysNo">設定するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">設定するパラメータを指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetSensorParameter(int sysNo, double data)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return settings.SetSensorParameter(sysNo, data);
		}
		/// <summary>
		/// システム情報設定(double)
		/// </summary>
		/// <param name="sysNo">設定するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">設定するパラメータを指定。</param>
		/// <param name="noSync">falseで値の矛盾を考慮＋画像＋画像表示＋ログ画像情報のリフレッシュ。
		/// trueで値の矛盾を考慮。
		/// 画像表示とログ画像情報はリフレッシュしない。
		/// falseが指定された場合の拡張通知と表示転送は、値の矛盾を考慮しないで画像表示とログ画像のリフレッシュを行う。
		/// trueを指定すると拡張通知と表示転送は行わない。
		/// trueを設定した場合の注意点：リフレッシュは計測するまで行いません。
		/// 計測（Control.Measure）
		/// 計測ログ有（Logging.BeginLoggingMeasure）にした後で計測する必要があります。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetSensorParameter(int sysNo, double data, bool noSync)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return settings.SetSensorParameter(sysNo, data, noSync);
		}
		/// <summary>
		/// システム情報設定(string)
		/// </summary>
		/// <param name="sysNo">設定するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">設定するパラメータを指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetSensorParameter(int sysNo, string data)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return settings.SetSensorParameter(sysNo, data);
		}
		/// <summary>
		/// システム情報設定(string)
		/// </summary>
		/// <param name="sysNo">設定するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">設定するパラメータを指定。</param>
		/// <param name="noSync">falseで値の矛盾を考慮＋画像＋画像表示＋ログ画像情報のリフレッシュ。
		/// trueで値の矛盾を考慮。
		/// 画像表示とログ画像情報はリフレッシュしない。
		/// falseが指定された場合の拡張通知と表示転送は、値の矛盾を考慮しないで画像表示とログ画像のリフレッシュを行う。
		/// trueを指定すると拡張通知と表示転送は行わない。
		/// trueを設定した場合の注意点：リフレッシュは計測するまで行いません。
		/// 計測（Control.Measure）
		/// 計測ログ有（Logging.BeginLoggingMeasure）にした後で計測する必要があります。
		/// </param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetSensorParameter(int sysNo, string data, bool noSync)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return settings.SetSensorParameter(sysNo, data, noSync);
		}
		/// <summary>
		/// システム情報設定(バイナリ情報)
		/// </summary>
		/// <param name="sysNo">設定するパラメータのコマンドNoを指定(参照)。</param>
		/// <param name="data">設定するパラメータを指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetSensorParameter(int sysNo, byte[] data)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return settings.SetSensorParameter(sysNo, data);
		}
		/// <summary>
		/// センサ名取得
		/// </summary>
		/// <param name="name">取得したセンサ名を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetSensorName(out string name)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return settings.GetSensorName(out name);
		}
		/// <summary>
		/// センサ名設定
		/// </summary>
		/// <param name="name">設定するセンサ名を指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetSensorName(string name) 
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return settings.SetSensorName(name); 
		}
		/// <summary>
		/// 時刻設定取得
		/// </summary>
		/// <param name="data">取得したセンサ日時を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetDateTime(out int[] data) 
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return settings.GetDateTime(out data); 
		}
		/// <summary>
		/// 時刻設定設定
		/// 1970年1月1日から 2106年2月6日までの間で指定してください。
		/// </summary>
		/// <param name="data">設定する日付を指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetDateTime(int[] data)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    // The doc's date range is not checked in this class, and data is forwarded unchanged.
		    return settings.SetDateTime(data);
		}
		/// <summary>
		/// 保存データ設定(単体保存)
		/// ロギング設定、システム設定、キャリブレーション設定、カメラシリアルNo情報、
		/// 通信モジュール設定、言語用ファイル＊を単体で保存します。
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SaveSensorSettings()
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return this.settings.SaveSensorSettings();
		}
		/// <summary>
		/// センサ設定初期化
		/// ロギング設定、システム設定、キャリブレーション設定、カメラシリアルNo情報、
		/// 通信モジュール設定、言語用情報を初期化します。
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
		public int InitializeSensorSettings()
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return this.settings.InitializeSensorSettings();
		}
		#endregion
		#region 運転操作
		/// <summary>
		/// 検査動作
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
		public int Measure()
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return control.Measure();
		}
		/// <summary>
		/// 検査動作(ステータス画像取得)
		/// </summary>
		/// <param name="mode">
		/// trueで画像の更新をしないで判定結果、計測項目の計測値、位置決め項目の位置決め値の
		/// 取得を行います。検査結果を保存したい画像のみ検査結果に表示して撮像を行わないので、
		/// 検査結果を保存したい画像を検査結果に表示して、
		/// 検査結果画像取得(GetCameraImage)で検査結果を取得することで検査結果を保存したい画像の
		/// 検査結果に画像を取得することが可能です。
		/// </param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int Measure(bool mode)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return control.Measure(mode);
		}
		/// <summary>
		/// 検査動作（ロギング設定・№指定）
		/// </summary>
		/// <param name="loggingNo">ロギング設定をし、指定したロギングNoの画像取得を実行します。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int Measure(int loggingNo)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return control.Measure(loggingNo);
		}
		/// <summary>
		/// 検査動作(検査・ダイアログ画像受信指定)
		/// </summary>
		/// <param name="imageData">検査動作（検査・ダイアログ画像受信指定）を実行します。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int Measure(byte[] imageData) 
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return control.Measure(imageData);
		}

		/// <summary>
		/// 検査動作(パノラマ画像受信)
		/// </summary>
		/// <param name="imageData">
		/// 検査・ダイアログ画像受信(グレースケール）を実行します。
		/// 640×480、パノラマ受信設定(Display.BeginPanoramaDisp)後に検査動作を実行。
		/// </param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int MeasurePanorama(byte[] imageData)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return control.MeasurePanorama(imageData); 
		}
		/// <summary>
		/// 計測連続実行開始
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
		public int BeginMeasureContinue()
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return control.BeginMeasureContinue();
		}
		/// <summary>
		/// 計測連続実行終了
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
		public int EndMeasureContinue()
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return control.EndMeasureContinue();
		}
		/// <summary>
		/// 撮像動作
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
		public int Imaging()
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return control.Imaging();
		}
		/// <summary>
		/// 運転モードを取得
		/// </summary>
		/// <param name="mode">運転モード情報。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetRunMode(out RunMode mode)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return control.GetRunMode(out mode);
		}
		/// <summary>
		/// 運転モードを設定
		/// </summary>
		/// <param name="mode">運転モード情報を設定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetRunMode(RunMode mode)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return control.SetRunMode(mode);
		}
        /// <summary>
		/// 運転モードを設定
		/// </summary>
		/// <param name="mode">運転モード情報を設定。</param>
		/// <param name="password">運転パスワードを設定します。半角英数８文字以内(省略時は空白)を指定してください。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetRunMode(RunMode mode, string password)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // The doc's password limit of 8 characters is not checked here, and password is
            // forwarded as given.
            return control.SetRunMode(mode, password);
		}
		/// <summary>
		/// 検査実行モードを取得
		/// </summary>
		/// <param name="mode">検査モード情報</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetMeasureMode(out MeasureMode mode)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return control.GetMeasureMode(out mode);
		}
		/// <summary>
		/// 検査実行モードを設定
		/// </summary>
		/// <param name="mode">検査モード情報。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetMeasureMode(MeasureMode mode)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return control.SetMeasureMode(mode);
		}
		/// <summary>
		/// 運転モードがスタンバイの場合
		/// 検査で使用するシーン群を取得
		/// </summary>
		/// <param name="group">シーングループを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetControlSceneGroup(out ControlSceneGroup group)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return control.GetControlSceneGroup(out group);
		}
		/// <summary>
		/// 運転モードがスタンバイの場合
		/// 検査で使用するシーン群を設定
		/// </summary>
		/// <param name="group">シーングループを指定。</param>
		/// <param name="sceneNo">シーンNoを指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetControlSceneGroup(ControlSceneGroup group, int sceneNo)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return control.SetControlSceneGroup(group, sceneNo);
		}
		/// <summary>
		/// センサを再起動
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
		public int RestartSensor()
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return control.RestartSensor();
		}
		/// <summary>
		/// 画像保存(ユーティリティ)
		/// </summary>
		/// <param name="preImageNo">
		/// 現在画像を取得する「-1」を指定してください。
		/// 最新のログ画像を取得する場合は「0」を指定してください。
		/// PCに転送した画像№を使用したい場合は該当するログ画像番号指定を使用してください。
		/// </param>
		/// <param name="imagedata">取得した画像を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SaveImage(int preImageNo, out byte[] imagedata) 
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    // The empty array is assigned up front so the out parameter has a value on every path,
		    // including the one that calls neither getter.
		    imagedata = new byte[0];
		    // A preImageNo below -1 matches neither branch, so the call returns -1 with an empty
		    // array and sends nothing to the sensor.
		    int result = -1;
		    // -1 selects the current camera image, and 0 or more selects a log image. Both
		    // branches call public methods of this class, so the command log records SaveImage
		    // followed by the inner method's name.
		    if (preImageNo == -1)
		    {
		        // 引数のログ画像№がカメラ画像の場合カメラ画像を取得
		        result = GetCameraImage(out imagedata);
		    }
		    else if (preImageNo >= 0)
		    {
		        // 引数のログ画像№がカメラ画像以外の場合₌ログ画像を取得
		        result = GetSpecLogImage(0, preImageNo, out imagedata);
		    }
		    
		    // For 0 or more, the call uses order 0 with preImageNo as the log image number. It
		    // never passes any order other than 0 to GetSpecLogImage.
		    return result;
		}
		
		/// <summary>
		/// 検査出力設定取得
		/// </summary>
		/// <param name="mode">検査出力フラグ情報。陽性・陰性判定出力、検査コマンド結果出力の出力状態</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetMeasureOut(out int mode)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return control.GetMeasureOut(out mode);
		}
		/// <summary>
		/// 検査出力設定設定
		/// </summary>
		/// <param name="mode">検査出力フラグ情報。陽性・陰性判定出力、検査コマンド結果出力の出力状態</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetMeasureOut(int mode)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return control.SetMeasureOut(mode);
		}

		#endregion
		#region 装置情報
		/// <summary>
		/// センサ型式取得
		/// </summary>
		/// <param name="model">取得したセンサ型式を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetSensorModel(out string model)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    // Inside this method, model means the out string parameter, which hides the
		    // SensorModel field of the same name. Any use of the field here would need this.model.
		    return monitor.GetSensorModel(out model);
		}		
		/// <summary>
		/// センサ型式取得
		/// </summary>
		/// <param name="model">取得したセンサ型式を返却。</param>
		/// <param name="flag">false / 本体型番のみを取得・true / 拡張型番を含めた型番を取得(V5用)。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetSensorModel(out string model, bool flag)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    // As in the other overload, the out parameter model hides the field. flag is passed to
		    // monitor unchanged.
		    return monitor.GetSensorModel(out model,flag);
		}
		/// <summary>
		/// ソフトのバージョン情報を取得
		/// </summary>
		/// <param name="version">取得したソフトバージョンを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetSensorVersion(out string version)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return monitor.GetSensorVersion(out version);
		}
		/// <summary>
		/// ソフト共通情報を取得
		/// </summary>
		/// <param name="version">取得した共通情報を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetSensorLongVersion(out string version)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return monitor.GetSensorLongVersion(out version);
		}
		/// <summary>
		/// センサのMACアドレスを取得
		/// </summary>
		/// <param name="macAddress">取得した「MAC Address」を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetSensorMacAddress(out byte[] macAddress)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return monitor.GetSensorMacAddress(out macAddress);
		}
		/// <summary>
		/// メモリの空き状態を取得
		/// </summary>
		/// <param name="sceneMemory">シーンデータ／グループ設定保存用メモリの残容量(単位：MByte)。</param>
		/// <param name="tempMemory">一時処理用メモリの残容量(単位：MByte)</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetSensorFreeMemory(out int sceneMemory,out int tempMemory)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return monitor.GetSensorFreeMemory(out sceneMemory,out tempMemory);
		}
		/// <summary>
		/// エラーログ取得
		/// </summary>
		/// <param name="errorLog">最大127件分までのセンサエラー一覧を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetErrorLog(out List<int> errorLog)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return monitor.GetErrorLog(out errorLog);
		}
		/// <summary>
		/// エラーログ消去
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
		public int ClearErrorLog()
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return monitor.ClearErrorLog();
		}
		/// <summary>
		/// 切断時の有効画像更新
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
		public int UpdateImageData()
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return monitor.UpdateImageData();
		}
		/// <summary>
		/// 計測結果画像クリア
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
		public int ClearMeasureResult()
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return monitor.ClearMeasureResult();
		}
		#endregion
		#region ツール機能
		/// <summary>
		/// センサのソフトを更新
		/// </summary>
		/// <param name="info">更新内容情報</param> 
		/// <param name="data">送信データを設定。</param> 
		/// <returns>0 / 失敗：コード参照</returns>
        public int UpdateSensorSoft(UpdateSensorInfo info, byte[] data)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // Both info and data go to tool unchanged. The method name is logged before the update
            // starts, so the log shows the attempt even if the call fails.
            return tool.UpdateSensorSoft(info, data);
		}
		#endregion
		#region データ受け渡し
		/// <summary>
		/// センサへのデータ転送(シーン)
		/// </summary>
		/// <param name="sceneData">設定するシーンデータ。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetSceneData(byte[] sceneData) 
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return transfer.SetSceneData(sceneData); 
		}
		/// <summary>
		/// センサへのデータ転送(シーン)
		/// </summary>
		/// <param name="sceneNo">設定対象のシーンNo。</param>
		/// <param name="sceneData">設定するシーンデータ。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetSceneData(int sceneNo, byte[] sceneData)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return transfer.SetSceneData(sceneNo, sceneData);
		}
		/// <summary>
		/// センサへのデータ転送(シーングループ)
		/// </summary>
		/// <param name="sceneGroupData">設定するシーングループデータを指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetSceneGroupData(byte[] sceneGroupData)
		{
			commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
			return transfer.SetSceneGroupData(sceneGroupData);
		}
		/// <summary>
		/// センサへのデータ転送(キャリブレーション)
		/// </summary>
		/// <param name="calibrationNo">設定対象のキャリブレーション№。</param>
		/// <param name="calibrationData">設定するキャリブレーションデータ。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetCalibrationData(int calibrationNo, byte[] calibrationData)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return transfer.SetCalibrationData(calibrationNo, calibrationData);
		}
		/// <summary>
		/// センサへのデータ転送(キャリブレーション情報)
		/// </summary>
		/// <param name="calibrationGroupData">設定するキャリブレーションデータ。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetCalibrationGroupData(byte[] calibrationGroupData)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return transfer.SetCalibrationGroupData(calibrationGroupData);
		}
		/// <summary>
		/// センサへのデータ転送(システム)
		/// </summary>
		/// <param name="sensorSystemData">設定対象のシステムデータ。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetSensorSystemData(byte[] sensorSystemData)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return transfer.SetSensorSystemData(sensorSystemData);
		}
		/// <summary>
		/// センサへのデータ転送(センサ情報全て)
		/// </summary>
		/// <param name="sensorAllData">設定対象のセンサ情報データ。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetSensorAllData(byte[] sensorAllData)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return transfer.SetSensorAllData(sensorAllData);
		}
		/// <summary>
		/// センサへのデータ転送(ディクショナリ)
		/// </summary>
		/// <param name="dictionaryNo">ODSファイルNo。</param>
		/// <param name="dictionaryData">設定対象のディクショナリデータ。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetDictionaryData(int dictionaryNo, byte[] dictionaryData)
		{
			commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return transfer.SetDictionaryData(dictionaryNo, dictionaryData);
		}
		/// <summary>
		/// センサへのデータ転送(ディクショナリ情報)
		/// </summary>
		/// <param name="dictionaryGroupData">設定対象のディクショナリ情報データ</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetDictionaryGroupData(byte[] dictionaryGroupData)
		{
			commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
			return transfer.SetDictionaryGroupData(dictionaryGroupData);
		}

		/// <summary>
		/// センサからのデータ取得(シーン)
		/// </summary>
		/// <param name="sceneData">カレントシーンデータを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetSceneData(out byte[] sceneData)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return transfer.GetSceneData(out sceneData);
		}
		/// <summary>
		/// センサからのデータ取得(シーン)
		/// </summary>
		/// <param name="sceneNo">
		/// 取得対象のシーンNo。
		/// 0～31：個別シーン用に現在持っているシーンの内容を、設定シーンNo.の一時記憶に登録
		/// -1：全シーンの内容取得
		/// </param>
		/// <param name="sceneData">取得したシーンデータを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetSceneData(int sceneNo, out byte[] sceneData)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    // sceneNo -1 asks for all scenes and 0 to 31 for a single scene. No range check is
		    // done here, and the value is passed to transfer as given.
		    return transfer.GetSceneData(sceneNo, out sceneData);
		}
		/// <summary>
		/// センサからのデータ取得(シーングループ)
		/// </summary>
		/// <param name="sceneGroupData">取得するシーングループデータを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetSceneGroupData(out byte[] sceneGroupData) 
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return transfer.GetSceneGroupData(out sceneGroupData); 
		}
		/// <summary>
		/// センサからのデータ取得(キャリブレーション)
		/// </summary>
		/// <param name="calibrationNo">取得対象のキャリブレーションNo。0～31が指定可能。</param>
		/// <param name="calibrationData">取得したキャリブレーションデータを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetCalibrationData(int calibrationNo, out byte[] calibrationData)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    // The doc's range of 0 to 31 is not checked here.
		    return transfer.GetCalibrationData(calibrationNo, out calibrationData);
		}
		/// <summary>
		/// センサからのデータ取得(キャリブレーション情報)
		/// </summary>
		/// <param name="calibrationGroupData">取得するキャリブレーション情報データを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetCalibrationGroupData(out byte[] calibrationGroupData)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return transfer.GetCalibrationGroupData(out calibrationGroupData);
		}
		/// <summary>
		/// センサからのデータ取得(システム)
		/// </summary>
		/// <param name="sensorSystemData">取得するシステムデータを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetSensorSystemData(out byte[] sensorSystemData)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return transfer.GetSensorSystemData(out sensorSystemData);
		}
		/// <summary>
		/// センサからのデータ取得(センサ情報全て)
		/// </summary>
		/// <param name="sensorAllData">取得するセンサ情報データを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetSensorAllData(out byte[] sensorAllData)
		{
			commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
			return transfer.GetSensorAllData(out sensorAllData);
		}

		/// <summary>
		/// センサからのデータ取得(ロギング画像)
		/// </summary>
		/// <param name="logImages">全てのロギング画像データを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetAllLoggingImage(out byte[] logImages)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return transfer.GetAllLoggingImage(out logImages);
		}
		/// <summary>
		/// センサからのデータ取得(ロギングデータ全受信)
		/// </summary>
		/// <param name="logData">全てのロギングデータを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetAllLoggingData(out byte[] logData)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return transfer.GetAllLoggingData(out logData);
		}
		/// <summary>
		/// センサ画像取得
		/// </summary>
		/// <param name="cameraImage">カメラ画像を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetCameraImage(out byte[] cameraImage)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    // Also called by SaveImage for preImageNo -1, so that path logs this method's name
		    // after SaveImage's.
		    return transfer.GetCameraImage(out cameraImage);
		}
		/// <summary>
		/// 指定画像取得
		/// </summary>
		/// <param name="order">
		/// 撮影された順番を指定する。0：最新画像から指定
		/// 1～31：1番最新の画像から取得済み（撮影済み）の31枚目までを指定
		/// </param>
		/// <param name="logImageNo">ロギング画像識別番号№を指定。</param>
		/// <param name="logImage">取得したログ画像データを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetSpecLogImage(int order, int logImageNo, out byte[] logImage)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    // SaveImage calls this with order 0 and its own preImageNo as logImageNo, and this
		    // method's name is logged after SaveImage's.
		    return transfer.GetSpecLogImage(order, logImageNo, out logImage);
		}
		/// <summary>
		/// センサからのデータ取得(ディクショナリ)
		/// </summary>
		/// <param name="dictionaryNo">ODSファイルNo。</param>
		/// <param name="dictionaryData">ODSファイルデータを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetDictionaryData(int dictionaryNo, out byte[] dictionaryData)
		{
			commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return transfer.GetDictionaryData(dictionaryNo, out dictionaryData);
		}
		/// <summary>
		/// センサからのデータ取得(ディクショナリ情報)
		/// </summary>
		/// <param name="dictionaryGroupData">取得するディクショナリ情報データを返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetDictionaryGroupData(out byte[] dictionaryGroupData)
		{
			commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
			return transfer.GetDictionaryGroupData(out dictionaryGroupData);
		}
		#endregion
		#region キャリブレーション
		/// <summary>
		/// キャリブレーション設定開始
		/// </summary>
		/// <param name="calibrationNo">キャリブレーション№。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int BeginSettingCalibration(int calibrationNo)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    // calibrationNo is forwarded unchanged. EndSettingCalibration takes no number, so
		    // whatever calibration was begun here is the one ended.
		    return calibration.BeginSettingCalibration(calibrationNo);
		}
		/// <summary>
		/// キャリブレーション設定終了
		/// </summary>
		/// <returns>0 / 失敗：コード参照</returns>
        public int EndSettingCalibration() 
        {
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return calibration.EndSettingCalibration();
        }
		/// <summary>
		/// キャリブレーション設定取得(int)
		/// </summary>
		/// <param name="refId">取得する情報を設定。</param>
		/// <param name="data">キャリブレーション設定値を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetCalibrationParameter(int refId, out int data)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return calibration.GetCalibrationParameter(refId, out data);
		}
		/// <summary>
		/// キャリブレーション設定取得(uint)
		/// </summary>
		/// <param name="refId">取得する情報を設定。</param>
		/// <param name="data">取得するキャリブレーション情報を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetCalibrationParameter(int refId, out uint data) 
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return calibration.GetCalibrationParameter(refId, out data); 
		}
		/// <summary>
		/// キャリブレーション設定取得(double)
		/// </summary>
		/// <param name="refId">取得する情報を設定。</param>
		/// <param name="data">取得するキャリブレーション情報を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetCalibrationParameter(int refId, out double data)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return calibration.GetCalibrationParameter(refId, out data);
		}
		/// <summary>
		/// キャリブレーション設定取得(data)
		/// </summary>
		/// <param name="refId">取得する情報を設定。</param>
		/// <param name="data">取得するキャリブレーション情報を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetCalibrationParameter(int refId, out byte[] data)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return calibration.GetCalibrationParameter(refId, out data);
		}
		/// <summary>
		/// キャリブレーション設定取得(int)
		/// </summary>
		/// <param name="calibNo">設定対象のキャリブレーションNo。</param>
		/// <param name="refId">取得する情報を設定。</param>
		/// <param name="data">取得したキャリブレーション設定值を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetCalibrationParameter(int calibNo, int refId, out int data)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return calibration.GetCalibrationParameter(calibNo, refId, out data);
		}
		/// <summary>
		/// キャリブレーション設定取得(uint)
		/// </summary>
		/// <param name="calibNo">設定対象のキャリブレーションNo。</param>
		/// <param name="refId">取得する情報を設定。</param>
		/// <param name="data">取得したキャリブレーション設定値を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetCalibrationParameter(int calibNo, int refId, out uint data) 
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return calibration.GetCalibrationParameter(calibNo, refId, out data); 
		}
		/// <summary>
		/// キャリブレーション設定取得(double)
		/// </summary>
		/// <param name="calibNo">設定対象のキャリブレーションNo。</param>
		/// <param name="refId">取得する情報を設定。</param>
		/// <param name="data">取得したキャリブレーション設定値を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetCalibrationParameter(int calibNo, int refId, out double data)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return calibration.GetCalibrationParameter(calibNo, refId, out data);
		}
		/// <summary>
		/// キャリブレーション設定取得(data)
		/// </summary>
		/// <param name="calibNo">設定対象のキャリブレーションNo。</param>
		/// <param name="refId">取得する情報を設定。</param>
		/// <param name="data">取得したキャリブレーション設定値を返却。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int GetCalibrationParameter(int calibNo, int refId, out byte[] data)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return calibration.GetCalibrationParameter(calibNo, refId, out data);
		}
		/// <summary>
		/// キャリブレーション設定(no)
		/// </summary>
		/// <param name="refId">設定する情報を設定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetCalibrationParameter(int refId)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    // This overload sends refId with no data value. It logs the same name as the overloads
		    // that carry data.
		    return calibration.SetCalibrationParameter(refId);
		}
		/// <summary>
		/// キャリブレーション設定(int)
		/// </summary>
		/// <param name="refId">設定する情報を設定。</param>
		/// <param name="data">設定するキャリブレーション情報を指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetCalibrationParameter(int refId, int data)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return calibration.SetCalibrationParameter(refId, data);
		}
		/// <summary>
		/// キャリブレーション設定(uint)
		/// </summary>
		/// <param name="refId">設定する情報を設定。</param>
		/// <param name="data">設定するキャリブレーション情報を指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetCalibrationParameter(int refId, uint data) 
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return calibration.SetCalibrationParameter(refId, data); 
		}
		/// <summary>
		/// キャリブレーション設定(double)
		/// </summary>
		/// <param name="refId">設定する情報を設定。</param>
		/// <param name="data">設定するキャリブレーション情報を指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetCalibrationParameter(int refId, double data)
		{
		    commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
		    return calibration.SetCalibrationParameter(refId, data);
		}
		/// <summary>
		/// キャリブレーション設定(data)
		/// </summary>
		/// <param name="refId">設定する情報を設定。</param>
		/// <param name="data">設定するキャリブレーション情報を指定。</param>
		/// <returns>0 / 失敗：コード参照</returns>
		public int SetCalibrationParameter(int refId, byte[] data)
		{
            commLog.OutputStringLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return calibration.SetCalibrationParameter(refId, data);
		}
		#endregion
		#endregion
		
	}
}

namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    #region ChangeSceneDelegate delegate

    /// <summary>Delegate for a function called when the scene for executing measurement is changed. </summary>
    /// <param name="sceneNo"><para>This value is 0 for Communication condition setting.</para>
    /// <para>Please set to Scene No.</para></param>
    /// <param name="sender">Instance of VisionComm for sensor communication</param>
    public delegate void ChangeSceneDelegate(VisionComm sender, int sceneNo);

    #endregion

    #region ChangeUnitDelegate delegate

    /// <summary>Delegate for a function called when the measurement unit to be browsed has been changed.</summary>
    /// <param name="sender">Instance of VisionComm for sensor communication</param>
    // JA: FQ2はユニット番号を起動時に内部保持します。
    public delegate void ChangeUnitDelegate(VisionComm sender);

    #endregion

    #region LoggingDataDelegate delegate

    /// <summary>Delegate for a function called when measurement logging data have been updated in the sensor</summary>
    /// <param name="sender">Instance of VisionComm for sensor communication</param>
    /// <param name="logData"> Unrestored logging data to be saved in a suitable byte sequence.</param>
    public delegate void LoggingDataDelegate(VisionComm sender, byte[] logData);

    #endregion

    #region LoggingImageDelegate delegate

    /// <summary>Delegate for a function called when measurement logging image have been updated in the sensor</summary>
    /// <param name="sender">Instance of VisionComm for sensor communication</param>
    /// <param name="logImage">Unrestored logging image to be saved in a suitable byte sequence.</param>
    public delegate void LoggingImageDelegate(VisionComm sender, byte[] logImage);

    #endregion

    #region DispDataDelegate delegate

    /// <summary>Delegate for a function called when a new data for display has been captured by VisionComm (for the display monitor) </summary>
    /// <param name="sender">Instance of VisionComm for sensor communication</param>
    /// <param name="dispData">Unrestored logging image to be saved in a suitable byte sequence (including header)</param>
    /// <param name="size">Size of data (including header)</param>
    public delegate void DispDataDelegate(VisionComm sender, byte[] dispData, int size);

    #endregion

    #region DisConnectDelegate delegate

    /// <summary>
    /// <para>Called when the connection with sensor (after "Connect") is cut off by reasons, such as the power failure of the sensor side or the cost-out of the cable.</para>
    /// </summary>
    /// <param name="sender">Instance of VisionComm for sensor communication</param>
    public delegate void DisConnectDelegate(VisionComm sender);

    #endregion

    #region Asynchronous reception delegate

    /// <summary>
    /// <para>Delegate for asynchronous reception</para>
    /// </summary>
    /// <param name="sender">Instance of VisionComm for sensor communication</param>
    /// <param name="data">Data storage region (memory allocation is done by the caller). 256K byte region is enough.</param>
    /// <remarks>
    /// <para>Do not perform continuous reception again within this delegate function.</para>
    /// <para>Waits until this delegate function is completed (return)</para>
    /// <para>and makes "NetCommGetOptionalData" request to the sensor again.</para>
    /// <para>Receiving is likely buffered type, however, because of resource protection, therefore it is not done.</para>
    /// </remarks>
    public delegate void DelegateOptionalDataRecievedOnAsk(VisionComm sender, byte[] data);

    /// <summary>
    /// This has the same shape as DispDataDelegate, with size passed alongside the array. Code
    /// handling the data should rely on size and not assume the array length equals it.
    /// </summary>
    internal delegate void DelegateGetDispDataOnAsk(VisionComm sender, byte[] data, int size);

    /// <summary>
    /// This has the same signature as LoggingImageDelegate but is internal, so outside callers
    /// cannot supply or invoke it directly.
    /// </summary>
    internal delegate void DelegateGetLoggingImageOnAsk(VisionComm sender, byte[] data);

    /// <summary>
    /// This mirrors LoggingDataDelegate with internal visibility. The byte array is passed through
    /// without a separate length.
    /// </summary>
    internal delegate void DelegateGetLoggingDataOnAsk(VisionComm sender, byte[] data);

    #endregion
}
