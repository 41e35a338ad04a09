/*
 * Finds sensors on the local network and changes their IP settings by exchanging UDP command
 * packets through a PlatformIF communication interface. A constructor creates the initial-connect
 * UDP endpoint, and Dispose stops it. Each public operation sends one request, starts a one-shot
 * Timer, then polls the UDP socket until a reply with the expected command code arrives or
 * TickTimer sets the timeOut flag. The tmr and timeOut fields are shared by every operation, so
 * calls on one instance must not overlap. The SensorInfo entries that SearchSensor returns supply
 * the MAC, version and address data the other methods read.
 */
using MscCommon;
using Omron.Evtarel.Services.Util;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    /// <summary>
    /// センサ検索クラス
    /// </summary>
    internal class ConnectInit : IDisposable
    {
        /// <summary>
        /// SMotionコントローラのソフトバージョン
        /// </summary>
        private const int pcSoftVer = 100;

        #region 変数宣言

        /// <summary>
        /// タイマ
        /// </summary>
        private Timer tmr;

        /// <summary>
        /// タイムアップフラグ
        /// </summary>
        private bool timeOut;

        /// <summary>
        /// 通信制御インタフェース
        /// </summary>
        private PlatformIF mscCom = null;

        #endregion 変数宣言

        #region Win32API関連の宣言

        /// <summary>
        /// Win32 SendARP from iphlpapi.dll: it resolves the hardware address of an IPv4 destination
        /// into pMacAddr, and PhyAddrLen carries the buffer size in and the written length out.
        /// </summary>
        [DllImport("iphlpapi.dll", ExactSpelling = true)]
        private static extern int SendARP(int DestIP, int SrcIP, byte[] pMacAddr, ref int PhyAddrLen);

        #endregion Win32API関連の宣言

        #region 通信制御関数

        /// <summary>
        /// センサ検索クラスのインスタンス生成
        /// </summary>
        /// <param name="mscCom">通信I/F</param>
        internal ConnectInit(PlatformIF mscCom)
        {
            //通信I/Fの取得
            this.mscCom = mscCom;

            //UDPの生成
            this.mscCom.CreateUDPOfInitialConnect();
        }

        /// <summary>
        /// Like the other constructor, but it first passes the caller's host address to
        /// UpdateMscNicInfo, so that the UDP endpoint is created after the interface info is set.
        /// Array.Copy takes ip.c.Length bytes from myIp, so a shorter array throws
        /// ArgumentException.
        /// </summary>
        internal ConnectInit(PlatformIF mscCom, byte[] myIp)
        {
            //通信I/Fの取得
            this.mscCom = mscCom;

            //自ホストIPアドレスの情報を設定
            IP_ADDRESS ip = new IP_ADDRESS();
            Array.Copy(myIp, ip.c, ip.c.Length);
            this.mscCom.UpdateMscNicInfo(ref ip);

            //UDPの生成
            this.mscCom.CreateUDPOfInitialConnect();
        }

        /// <summary>
        /// センサ通信I/FのIDisposableインターフェースを実装する
        /// </summary>
        public void Dispose()
        {
            // Standard dispose pattern: the managed interface is released here, and finalization
            // is suppressed because nothing is left for the finalizer to do.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 通信I/Fの開放処理を行う
        /// </summary>
        /// <param name="disposing">マネージリソースの解放の必要な有無</param>
        protected virtual void Dispose(bool disposing)
        {
            // The interface is stopped only on an explicit Dispose; on the finalizer path the
            // managed PlatformIF object may already have been finalized, so it is left untouched.
            if (disposing)
            {
                this.mscCom.StopUDP();
                // Once this is null, any later search or set call on this instance throws
                // NullReferenceException when it dereferences mscCom.
                this.mscCom = null;
            }
        }

        ~ConnectInit()
        {
            // Passes false, so finalization never calls StopUDP.
            this.Dispose(false);
        }

        /// <summary>
        /// センサの検索
        /// </summary>
        /// <param name="sensorsInfo">センサ情報(出力)</param>
        /// <returns>処理結果(正常:0/異常:0以外)</returns>
        internal Int32 SearchSensor(out List<SensorInfo> sensorsInfo)
        {
            // The list is created before any branch, so the out parameter is never null, even when
            // nothing answers.
            sensorsInfo = new List<SensorInfo>();

            Log log = new Log();

            // In LOCAL_DEBUG mode, canned loopback sensor data is returned without sending
            // anything or starting the timer.
            if (log.IsDebugMode("LOCAL_DEBUG"))
            {
                SensorInfo pcSensorInfo = new SensorInfo();
                pcSensorInfo.Model = "FQ2-S40-13";
                pcSensorInfo.Name = "S-Motion#1";
                pcSensorInfo.SoftVersion[0] = (byte)pcSoftVer;
                // The minor versions 190 and 140 drive later branching: 190 is at least 184, so
                // SetSensorIPAddress uses SetEtherStaticIP; 140 is at least 120 but below 184, so
                // it uses SetStaticIPAddress.
                pcSensorInfo.SoftVersion[1] = 190;
                pcSensorInfo.SoftVersion[2] = 0;
                pcSensorInfo.IPAddress[0] = 127;
                pcSensorInfo.IPAddress[1] = 0;
                pcSensorInfo.IPAddress[2] = 0;
                pcSensorInfo.IPAddress[3] = 1;
                pcSensorInfo.IPAlias[0] = 127;
                pcSensorInfo.IPAlias[1] = 0;
                pcSensorInfo.IPAlias[2] = 0;
                pcSensorInfo.IPAlias[3] = 1;
                pcSensorInfo.MacAddress[0] = 0x00;
                pcSensorInfo.MacAddress[1] = 0x00;
                pcSensorInfo.MacAddress[2] = 0x00;
                pcSensorInfo.MacAddress[3] = 0x00;
                pcSensorInfo.MacAddress[4] = 0x00;
                pcSensorInfo.MacAddress[5] = 0x00;
                // Debug entries use port 12346, while sensors discovered on the network get 12345.
                pcSensorInfo.PortNo = 12346;
                pcSensorInfo.SetIPAtConnect = false;
                sensorsInfo.Add(pcSensorInfo);
                SensorInfo pcSensorInfo2 = new SensorInfo();
                pcSensorInfo2.Model = "FQ-MS120-M-ECT";
                pcSensorInfo2.Name = "S-Motion#2";
                pcSensorInfo2.SoftVersion[0] = (byte)pcSoftVer;
                pcSensorInfo2.SoftVersion[1] = 140;
                pcSensorInfo2.SoftVersion[2] = 0;
                pcSensorInfo2.IPAddress[0] = 127;
                pcSensorInfo2.IPAddress[1] = 0;
                pcSensorInfo2.IPAddress[2] = 0;
                pcSensorInfo2.IPAddress[3] = 1;
                pcSensorInfo2.IPAlias[0] = 127;
                pcSensorInfo2.IPAlias[1] = 0;
                pcSensorInfo2.IPAlias[2] = 0;
                pcSensorInfo2.IPAlias[3] = 1;
                pcSensorInfo2.MacAddress[0] = 0x00;
                pcSensorInfo2.MacAddress[1] = 0x00;
                pcSensorInfo2.MacAddress[2] = 0x00;
                pcSensorInfo2.MacAddress[3] = 0x00;
                pcSensorInfo2.MacAddress[4] = 0x00;
                pcSensorInfo2.MacAddress[5] = 0x00;
                pcSensorInfo2.PortNo = 12346;
                pcSensorInfo2.SetIPAtConnect = false;
                SensorInfo pcSensorInfo3 = new SensorInfo();
                pcSensorInfo3.Model = "FQ-MS120";
                pcSensorInfo3.Name = "S-Motion#3";
                pcSensorInfo3.SoftVersion[0] = (byte)pcSoftVer;
                pcSensorInfo3.SoftVersion[1] = 140;
                pcSensorInfo3.SoftVersion[2] = 0;
                pcSensorInfo3.IPAddress[0] = 127;
                pcSensorInfo3.IPAddress[1] = 0;
                pcSensorInfo3.IPAddress[2] = 0;
                pcSensorInfo3.IPAddress[3] = 1;
                pcSensorInfo3.IPAlias[0] = 0;
                pcSensorInfo3.IPAlias[1] = 0;
                pcSensorInfo3.IPAlias[2] = 0;
                pcSensorInfo3.IPAlias[3] = 0;
                pcSensorInfo3.MacAddress[0] = 0x00;
                pcSensorInfo3.MacAddress[1] = 0x00;
                pcSensorInfo3.MacAddress[2] = 0x00;
                pcSensorInfo3.MacAddress[3] = 0x00;
                pcSensorInfo3.MacAddress[4] = 0x00;
                pcSensorInfo3.MacAddress[5] = 0x00;
                pcSensorInfo3.PortNo = 12346;
                pcSensorInfo3.SetIPAtConnect = false;

                // Returns success at once; the polling loop below never runs in debug mode.
                return 0;
            }

            Int32 ret = 0;

            //インターフェース検索指令送信
            this.mscCom.SendInitialConnectMsg();

            //応答時間を監視するタイマの生成
            TimerCallback timerDelegate = new TimerCallback(this.TickTimer);
            // The period is Timeout.Infinite, so the callback fires only once, after
            // SearchSensorWaitTime, and sets timeOut.
            this.tmr = new Timer(timerDelegate);
            this.tmr.Change(Properties.Settings.Default.SearchSensorWaitTime, Timeout.Infinite);

            //応答が来る or タイムアップしているまでループ
            this.timeOut = false;

            // The loop has no early exit, so a search always lasts the full wait time and gathers
            // replies from every sensor that answers within it.
            while (!this.timeOut)
            {
                Int32 recvSocketNo;
                // Receives the sender addresses reported by GetSocketNoDataRecved; the values are
                // not read here.
                Int32[] noDataRecvedSendIpAddress = new Int32[8];

                //受信
                ret = this.mscCom.GetSocketNoDataRecved(PlatformCLR._SOCKET_TYPE._SOCKET_UDP, out recvSocketNo, ref noDataRecvedSendIpAddress);

                //受信有無確認
                if (ret < 0)
                {
                    //受信データ無い時(エラー発生でなく)この場をループ
                    Thread.Sleep(Properties.Settings.Default.RecvLoopDelayTime);
                    // A negative result means nothing is pending, so the thread sleeps
                    // RecvLoopDelayTime before polling again instead of spinning.
                    continue;
                }

                //受信データの取得
                Int32 receiveSocketNo = 0;
                // recvLength is passed in as the buffer capacity of 1024 bytes.
                Byte[] recvBuffer = new Byte[1024];
                Int32 recvLength = 1024;
                ret = this.mscCom.RecvMSCCommandData(PlatformCLR._SOCKET_TYPE._SOCKET_UDP, ref receiveSocketNo, ref recvBuffer, ref recvLength);
                if (ret < 0)
                {
                    // A failed read is retried at once, without the sleep used for the no-data
                    // case.
                    continue;
                }

                //コマンドチェック
                Int32 command = 0;
                Int32 recvDataLength;
                Int32 recvIpAddress;
                ret = this.mscCom.GetMSCCommandHeaderInfo(ref recvBuffer, out command, out recvDataLength, out recvIpAddress);
                // Only GetInfoTResponse packets are processed; other packets that arrive while
                // waiting are dropped.
                if (ret >= 0 && command == (Int32)Define.PacketCommand.GetInfoTResponse)
                {
                    // These defaults apply when the reply is shorter than 164 bytes: main 100, sub
                    // 110, patch 100. A sub value of 110 is below 120, so SetNewIPAddress later
                    // takes its older call path.
                    Int32 softVerMain = pcSoftVer;
                    Int32 softVerSub = 110;
                    Int32 softVerPatch = pcSoftVer;
                    if (recvDataLength >= 164)
                    {
                        // One byte is read at each of offsets 168, 172 and 176, which are four
                        // bytes apart.
                        softVerMain = recvBuffer[168];
                        softVerSub = recvBuffer[172];
                        softVerPatch = recvBuffer[176];
                    }
                    //通信I/F向けのセンサ情報を取得する
                    SENSOR_INFO sENSOR_INFO = new SENSOR_INFO();
                    // The MAC text is copied from offset 52 of the raw packet, so duplicates can
                    // be detected before FindNewDevice parses the whole reply.
                    Array.Copy(recvBuffer, 52, sENSOR_INFO.macAddress, 0, sENSOR_INFO.macAddress.Length);
                    // Turns the text into the 8-byte numeric form that the stored
                    // SensorInfo.MacAddress values use, so the two can be compared byte by byte.
                    Byte[] macAddress = ToHexMacAddress(sENSOR_INFO.macAddress);

                    //MACアドレスの重複チェック
                    Boolean isExist = false;
                    // isExist is set to true for each stored sensor and cleared at the first
                    // differing byte. A sensor that answers twice in the window therefore produces
                    // only one entry.
                    foreach (SensorInfo sInfo in sensorsInfo)
                    {
                        isExist = true;
                        //MACアドレス比較
                        for (Int32 i = 0; i < macAddress.Length; i++)
                        {
                            // Compares all 8 bytes, so each stored MacAddress must hold at least 8
                            // bytes, as the output of ToHexMacAddress does.
                            if (!macAddress[i].Equals(sInfo.MacAddress[i]))
                            {
                                isExist = false;
                                break;
                            }
                        }

                        if (isExist)
                        {
                            break;
                        }
                    }
                    // Only a MAC not yet in the list is passed to FindNewDevice for full parsing.
                    if (!isExist)
                    {
                        //エアライブラリからセンサ情報を取得
                        Int32 sensorNum;
                        Int32 acceptIpAddress;
                        Int32[] errorIpAddress = new int[8];
                        // FindNewDevice fills sENSOR_INFO from the raw buffer and recvDataLength;
                        // an entry is added only when it returns 0 and reports at least one
                        // device.
                        ret = this.mscCom.FindNewDevice(out sensorNum, ref sENSOR_INFO, out acceptIpAddress, ref errorIpAddress, recvDataLength, recvBuffer);

                        //未登録センサのみ++
                        if (ret == 0 && sensorNum > 0)
                        {
                            SensorInfo sensorInfo = new SensorInfo();
                            // The MAC is converted again from sENSOR_INFO as FindNewDevice left
                            // it.
                            sensorInfo.MacAddress = ToHexMacAddress(sENSOR_INFO.macAddress);
                            sensorInfo.SoftVersion[0] = (byte)softVerMain;
                            sensorInfo.SoftVersion[1] = (byte)softVerSub;
                            sensorInfo.SoftVersion[2] = (byte)softVerPatch;
                            // The name is decoded as UTF-16 and the model as ASCII, and trailing
                            // NUL padding is trimmed from both fixed-size fields.
                            sensorInfo.Name = Encoding.Unicode.GetString(sENSOR_INFO.sensorName).TrimEnd('\0');
                            sensorInfo.Model = Encoding.ASCII.GetString(sENSOR_INFO.sensorModel).TrimEnd('\0');
                            sensorInfo.HoldIPAlias = (byte)0x00;
                            Array.Copy(sENSOR_INFO.ip.c, sensorInfo.IPAddress, sensorInfo.IPAddress.Length);
                            Array.Copy(sENSOR_INFO.subnetMask.c, sensorInfo.SubnetMask, sensorInfo.SubnetMask.Length);
                            Array.Copy(sENSOR_INFO.defaultGateway.c, sensorInfo.Gateway, sensorInfo.Gateway.Length);
                            sensorInfo.PortNo = 12345;
                            // Only the value 1 counts as true. This flag decides whether
                            // SetNewIPAddress contacts the sensor at all.
                            sensorInfo.SetIPAtConnect = sENSOR_INFO.isAutoConnect == 1;

                            sensorsInfo.Add(sensorInfo);
                        }
                        //未登録センサのみ--
                    }
                }
            }

            //応答時間を監視するタイマの削除
            this.tmr.Change(Timeout.Infinite, Timeout.Infinite);
            // The timer has already fired by this point; stopping and disposing it releases the
            // thread-pool registration.
            this.tmr.Dispose();

            // Success is reported even when no sensor answered; in that case the caller finds an
            // empty list.
            return 0;
        }

        /// <summary>
        /// センサにIPエイリアスを設定する
        /// </summary>
        /// <param name="sensorInfo">センサ情報</param>
        /// <returns>処理結果(正常:0/異常:0以外)</returns>
        internal Int32 SetSensorIPAlias(SensorInfo sensorInfo, out Byte[] sensorIPAlias)
        {
            // Left as four zero bytes if no matching reply arrives before the timeout.
            sensorIPAlias = new Byte[4];

            Define.PacketCommand command = Define.PacketCommand.IasSearchChangeIpAliasT;
            // Payload layout: host MAC from byte 0, then zero padding up to byte 7; sensor MAC
            // from byte 8; alias at bytes 16–19. An 8-byte MacAddress from ToHexMacAddress fills
            // bytes 8–15 exactly.
            Byte[] cmdData = new Byte[20];

            //自機のMacアドレス
            Byte[] macAddress = this.GetMyMacAddress().GetAddressBytes();
            Array.Copy(macAddress, cmdData, macAddress.Length);

            //検索対象のMacアドレス
            Array.Copy(sensorInfo.MacAddress, 0, cmdData, 8, sensorInfo.MacAddress.Length);

            //IPエイリアス
            Array.Copy(sensorInfo.IPAlias, 0, cmdData, 16, sensorInfo.IPAlias.Length);

            //ブロードキャスト送信
            this.mscCom.SendBroadCastUdp((Int32)command, cmdData);

            //応答時間を監視するタイマの生成
            TimerCallback timerDelegate = new TimerCallback(this.TickTimer);
            this.tmr = new Timer(timerDelegate);
            // Uses SetIPAddressWaitTime as a one-shot timeout, in the same way as the search loop.
            this.tmr.Change(Properties.Settings.Default.SetIPAddressWaitTime, Timeout.Infinite);

            //応答が来る or タイムアップしているまでループ
            this.timeOut = false;
            while (!this.timeOut)
            {
                Int32[] noDataRecvedSendIpAddress = new Int32[8];
                Int32 recvSocketNo;

                //受信
                Int32 ret = this.mscCom.GetSocketNoDataRecved(PlatformCLR._SOCKET_TYPE._SOCKET_UDP, out recvSocketNo, ref noDataRecvedSendIpAddress);

                //受信有無確認
                if (ret < 0)
                {
                    //受信データ無い時(エラー発生でなく)この場をループ
                    Thread.Sleep(Properties.Settings.Default.RecvLoopDelayTime);
                    continue;
                }

                //受信データの取得
                Int32 receiveSocketNo = 0;
                Byte[] recvBuffer = new Byte[1024];
                Int32 recvLength = 1024;
                ret = this.mscCom.RecvMSCCommandData(PlatformCLR._SOCKET_TYPE._SOCKET_UDP, ref receiveSocketNo, ref recvBuffer, ref recvLength);
                if (ret < 0)
                {
                    continue;
                }

                //コマンドチェック

                Int32 command_ = 0;
                Int32 recvDataLength;
                Int32 recvIpAddress;
                ret = this.mscCom.GetMSCCommandHeaderInfo(ref recvBuffer, out command_, out recvDataLength, out recvIpAddress);
                // The reply code is expected to be the request code plus one.
                if (ret >= 0 && command_ == (Int32)command + 1)
                {
                    // The alias the sensor reports is read from bytes 44–47 of the reply.
                    Array.Copy(recvBuffer, 44, sensorIPAlias, 0, sensorIPAlias.Length);

                    // Breaking out leaves timeOut false, so the check below returns success.
                    break;
                }
            }

            //応答時間を監視するタイマの削除
            this.tmr.Change(Timeout.Infinite, Timeout.Infinite);
            this.tmr.Dispose();

            //応答待ちが異常終了しているとき
            if (this.timeOut)
            {
                // Timeout result, returned only when the loop ended because TickTimer fired.
                return 34668801;
            }

            return 0;
        }

        /// <summary>
        /// センサに新規IPアドレスを設定する(新規IPアドレス)
        /// </summary>
        /// <param name="sensorInfo">センサ情報</param>
        /// <param name="newIPAddress">新規IPアドレス(出力)</param>
        /// <returns>処理結果(正常:0/異常:0以外)</returns>
        internal Int32 SetNewIPAddress(SensorInfo sensorInfo, out Byte[] newIPAddress)
        {
            // Stays all zeros when the method returns early or when the wait times out.
            newIPAddress = new Byte[4];

            Int32 ret = 0;

            IP_ADDRESS ipAddress = new IP_ADDRESS();
            Int32 iPResSize = 20;
            Byte[] ipRes = new Byte[20];

            //Mac Addressを"-"区切りの文字列成型
            Encoding enc = Encoding.ASCII;
            // Formats the first six MAC bytes as lowercase two-digit hex joined by dashes. For
            // example, bytes 00 1A 2B 3C 4D 5E become "00-1a-2b-3c-4d-5e", a 17-byte ASCII array
            // that replaces the 20-byte buffer allocated above.
            String strMacAddress = String.Format("{0:x2}-{1:x2}-{2:x2}-{3:x2}-{4:x2}-{5:x2}", sensorInfo.MacAddress[0], sensorInfo.MacAddress[1], sensorInfo.MacAddress[2], sensorInfo.MacAddress[3], sensorInfo.MacAddress[4], sensorInfo.MacAddress[5]);
            ipRes = enc.GetBytes(strMacAddress);

            //バージョン情報によってAPIの呼び出しを変更
            if (sensorInfo.SoftVersion[1] < 120)
            {
                // If the minor version is below 120, the overload without subnet and gateway is
                // used. With the search default of 110 this older path is taken; with 140 the
                // newer one is.
                if (sensorInfo.SetIPAtConnect)
                {
                    ret = this.mscCom.SetNewIPAddress(ref ipRes, out ipAddress, out iPResSize);
                }
                else
                {
                    // With SetIPAtConnect false, nothing is sent and no timer starts, and the
                    // method reports success with a zero address.
                    return 0;
                }
            }
            else
            {
                if (sensorInfo.SetIPAtConnect)
                {
                    // The gateway is taken from sensorInfo, while subnetMask is only an output of
                    // the call.
                    IP_ADDRESS subnetMask = new IP_ADDRESS();
                    IP_ADDRESS gateWay = new IP_ADDRESS();
                    Array.Copy(sensorInfo.Gateway, gateWay.c, sensorInfo.Gateway.Length);

                    // The host software version constant is passed along with the request.
                    ret = this.mscCom.SetNewIPAddress(ref ipRes, out ipAddress, out iPResSize, out subnetMask, ref gateWay, pcSoftVer);
                }
                else
                {
                    return 0;
                }
            }

            //応答時間を監視するタイマの生成
            TimerCallback timerDelegate = new TimerCallback(this.TickTimer);
            this.tmr = new Timer(timerDelegate);
            this.tmr.Change(Properties.Settings.Default.SetIPAddressWaitTime, Timeout.Infinite);

            //応答が来る or タイムアップしているまでループ
            this.timeOut = false;
            while (!this.timeOut)
            {
                Int32[] noDataRecvedSendIpAddress = new Int32[8];
                Int32 recvSocketNo;

                //受信
                ret = this.mscCom.GetSocketNoDataRecved(PlatformCLR._SOCKET_TYPE._SOCKET_UDP, out recvSocketNo, ref noDataRecvedSendIpAddress);

                //受信有無確認
                if (ret < 0)
                {
                    //受信データ無い時(エラー発生でなく)この場をループ
                    Thread.Sleep(Properties.Settings.Default.RecvLoopDelayTime);
                    continue;
                }

                //受信データの取得
                Int32 receiveSocketNo = 0;
                Byte[] recvBuffer = new Byte[1024];
                Int32 recvLength = 1024;
                ret = this.mscCom.RecvMSCCommandData(PlatformCLR._SOCKET_TYPE._SOCKET_UDP, ref receiveSocketNo, ref recvBuffer, ref recvLength);
                if (ret < 0)
                {
                    continue;
                }

                //コマンドチェック
                Int32 command = 0;
                Int32 recvDataLength;
                Int32 recvIpAddress;
                ret = this.mscCom.GetMSCCommandHeaderInfo(ref recvBuffer, out command, out recvDataLength, out recvIpAddress);
                // Only a SetStaticIpiResponse packet ends the wait.
                if (ret >= 0 && command == (Int32)Define.PacketCommand.SetStaticIpiResponse)
                {
                    // The address returned comes from ipAddress as filled by the SetNewIPAddress
                    // call, not from the reply packet.
                    Array.Copy(ipAddress.c, newIPAddress, newIPAddress.Length);

                    break;
                }
            }

            //応答時間を監視するタイマの削除
            this.tmr.Change(Timeout.Infinite, Timeout.Infinite);
            this.tmr.Dispose();

            //応答待ちが異常終了しているとき
            if (this.timeOut)
            {
                // Same timeout result as SetSensorIPAlias.
                return 34668801;
            }

            return 0;
        }

        /// <summary>
        /// センサにIPアドレスを設定する
        /// </summary>
        /// <param name="sensorInfo">センサ情報</param>
        /// <returns>処理結果(正常:0/異常:0以外)</returns>
        internal Int32 SetSensorIPAddress(SensorInfo sensorInfo, Int32 option)
        {
            Int32 ret = 0;

            Int32 iPResSize = 20;
            Byte[] ipRes = new Byte[20];

            //Mac Addressを"-"区切りの文字列成型
            Encoding enc = Encoding.ASCII;
            String strMacAddress = String.Format("{0:x2}-{1:x2}-{2:x2}-{3:x2}-{4:x2}-{5:x2}", sensorInfo.MacAddress[0], sensorInfo.MacAddress[1], sensorInfo.MacAddress[2], sensorInfo.MacAddress[3], sensorInfo.MacAddress[4], sensorInfo.MacAddress[5]);
            // Same dash-separated lowercase MAC text as in SetNewIPAddress; it identifies the
            // target sensor in the request.
            ipRes = enc.GetBytes(strMacAddress);

            //固定ip設定指令送信
            IP_ADDRESS ipAddress = new IP_ADDRESS();
            IP_ADDRESS subnetMask = new IP_ADDRESS();
            IP_ADDRESS gateWay = new IP_ADDRESS();
            // Each field copies the full length of the sensorInfo array, so each must fit within
            // IP_ADDRESS.c.
            Array.Copy(sensorInfo.IPAddress, ipAddress.c, sensorInfo.IPAddress.Length);
            Array.Copy(sensorInfo.SubnetMask, subnetMask.c, sensorInfo.SubnetMask.Length);
            Array.Copy(sensorInfo.Gateway, gateWay.c, sensorInfo.Gateway.Length);

            // A minor version below 184 uses SetStaticIPAddress; 184 or above uses
            // SetEtherStaticIP, which also passes option. For example, 140 takes the first call
            // and 190 the second.
            if (sensorInfo.SoftVersion[1] < 184)
            {
                ret = this.mscCom.SetStaticIPAddress(ref ipRes, ref ipAddress, out iPResSize, ref subnetMask, ref gateWay, pcSoftVer);
            }
            else
            {
                ret = this.mscCom.SetEtherStaticIP(ref ipRes, ref ipAddress, out iPResSize, ref subnetMask, ref gateWay, pcSoftVer, option);
            }

            //応答時間を監視するタイマの生成
            TimerCallback timerDelegate = new TimerCallback(this.TickTimer);
            this.tmr = new Timer(timerDelegate);
            this.tmr.Change(Properties.Settings.Default.SetIPAddressWaitTime, Timeout.Infinite);

            //応答が来る or タイムアップしているまでループ
            this.timeOut = false;
            while (!this.timeOut)
            {
                Int32[] noDataRecvedSendIpAddress = new Int32[8];
                Int32 recvSocketNo;

                //受信
                ret = this.mscCom.GetSocketNoDataRecved(PlatformCLR._SOCKET_TYPE._SOCKET_UDP, out recvSocketNo, ref noDataRecvedSendIpAddress);

                //受信有無確認
                if (ret < 0)
                {
                    //受信データ無い時(エラー発生でなく)この場をループ
                    Thread.Sleep(Properties.Settings.Default.RecvLoopDelayTime);
                    continue;
                }

                //受信データの取得
                Int32 receiveSocketNo = 0;
                Byte[] recvBuffer = new Byte[1024];
                Int32 recvLength = 1024;
                ret = this.mscCom.RecvMSCCommandData(PlatformCLR._SOCKET_TYPE._SOCKET_UDP, ref receiveSocketNo, ref recvBuffer, ref recvLength);
                if (ret < 0)
                {
                    continue;
                }

                //コマンドチェック
                Int32 command = 0;
                Int32 recvDataLength;
                Int32 recvIpAddress;
                ret = this.mscCom.GetMSCCommandHeaderInfo(ref recvBuffer, out command, out recvDataLength, out recvIpAddress);
                // Either of the two command codes is accepted as completion, whichever of the two
                // calls was used.
                if (ret >= 0 && (command == (Int32)Define.PacketCommand.SetStaticIpiResponse || command == (Int32)Define.PacketCommand.SetEtherStaticIpT))
                {
                    break;
                }
            }

            //応答時間を監視するタイマの削除
            this.tmr.Change(Timeout.Infinite, Timeout.Infinite);
            this.tmr.Dispose();

            //応答待ちが異常終了しているとき
            if (this.timeOut)
            {
                // Timeout result; on success the method returns 0 without reading any data from
                // the reply.
                return 34668801;
            }

            return 0;
        }

        /// <summary>
        /// 応答時間を監視するタイマによるタイムアップのイベントハンドラ
        /// </summary>
        /// <param name="state">パラメータ(今回は使っていない)</param>
        private void TickTimer(Object state)
        {
            // Runs on a thread-pool thread. The flag it sets is polled by whichever wait loop is
            // currently running.
            this.timeOut = true;
        }

        /// <summary>
        /// Char型(10進数)のMacAddressをHex表記に変換
        /// </summary>
        /// <param name="cMacAddress">Char型のMacAddress</param>
        /// <returns>Hex表記のMacAddress</returns>
        private Byte[] ToHexMacAddress(Byte[] cMacAddress)
        {
            // The result is always 8 bytes, and positions without a parsed value stay 0.
            Byte[] byMacAddress = new Byte[8];

            //バッファに文字列を格納する
            String address = Encoding.ASCII.GetString(cMacAddress);

            //バッファから"0"以降を削除する
            Int32 terminator = address.IndexOf("\0", StringComparison.Ordinal);
            // Everything from the first NUL onward is cut off, so the padding in a fixed-size
            // field is not parsed.
            if (terminator >= 0)
            {
                address = address.Remove(terminator);
            }

            //"-"や":"でフォーマットされたMacAddressを配列に格納
            String[] macAddress = address.Split('-', ':');

            //配列をHex表記に変換する
            for (int i = 0; i < byMacAddress.Length; i++)
            {
                Byte value;
                // Each part is parsed as hex. A missing part, or one that does not fit in a byte,
                // gives 0. For example, "00-1A-2B-3C-4D-5E" gives 00 1A 2B 3C 4D 5E 00 00.
                if (i < macAddress.Length && Byte.TryParse(macAddress[i], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
                {
                    byMacAddress[i] = value;
                }
                else
                {
                    byMacAddress[i] = 0;
                }
            }

            return byMacAddress;
        }

        /// <summary>
        /// 自ホストのMACアドレスを取得する
        /// </summary>
        /// <returns>自ホストのMACアドレス</returns>
        internal PhysicalAddress GetMyMacAddress()
        {
            NetworkInterface[] niList;
            PhysicalAddress phyAddr = null;

            //全ネットワークインターフェイスを取得
            niList = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface ni in niList)
            {
                // Takes the physical address of the first interface whose Id equals the literal
                // compared here, and stops searching there.
                if (ni.Id == "") // 空文字は     Local Area Connection 
                {
                    phyAddr = ni.GetPhysicalAddress();
                    break;
                }
            }

            // If no interface matched, six zero bytes are returned, so callers never receive null.
            if (phyAddr == null)
            {
                Byte[] nullMacAddress = new Byte[6];
                phyAddr = new PhysicalAddress(nullMacAddress);
            }

            return phyAddr;
        }

        #endregion 通信制御関数
    }
}
