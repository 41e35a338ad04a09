/*
 * Wraps one PlatformCLR instance so that managed callers can run sensor discovery, TCP and UDP
 * socket handling, MSC command exchange and IP address setup through plain int, array and struct
 * parameters. Each call copies managed SENSOR_INFO or IP_ADDRESS values into their
 * underscore-prefixed counterparts with the private copy helpers, pins arrays and ref or out
 * integers with fixed, and hands raw pointers to the wrapped object. Any filled structures are
 * then copied back. The int the wrapped object returns is passed through unchanged, and most
 * methods turn a thrown exception into ResultFailUnexpectedException instead. The instance owns
 * MscCom_ and releases it in Dispose.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Omron.Evtarel.Services.Util;
using MscCommon;

namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    internal class PlatformIF : IDisposable
    {
        /// <summary>
        /// Status code returned in place of the wrapped object's result whenever a wrapper method
        /// catches an exception, so callers see that failure through the same int channel as native
        /// errors.
        /// </summary>
        private const int ResultFailUnexpectedException = 303433730;

        /// <summary>
        /// Created in the constructor and used by every wrapper method; Dispose(true) disposes it,
        /// so the wrapper methods are not meant to be called after Dispose.
        /// </summary>
        private PlatformCLR MscCom_;

        internal PlatformIF()
        {
            MscCom_ = new PlatformCLR();
        }

        public void Dispose()
        {
            Dispose(true);
            // Keeps the finalizer from running later, since the wrapped object has already been
            // released by the call above.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only an explicit Dispose touches MscCom_; on the finalizer path, where disposing is
            // false, nothing is done, because other managed objects may already have been
            // finalized by then.
            if (disposing)
            {
                MscCom_.Dispose();
            }
        }

        ~PlatformIF()
        {
            Dispose(false);
        }

        #region VisionComm_DotNet_Function

        internal int FindNewDevice(out int numofNewDevice, ref SENSOR_INFO sensorInfo, out int numofErrorSock, ref int[] errorSockList, int dataLength, byte[] buf)
        {
            // Out parameters must be definitely assigned before their addresses can be taken
            // below; this also leaves both counts at zero if an exception is caught.
            numofNewDevice = 0;
            numofErrorSock = 0;

            try
            {
                _SENSOR_INFO rcvInfo;
                // The wrapped call works on _SENSOR_INFO, so the caller's data is copied into a
                // local struct before the call and copied back after it, which lets sensorInfo
                // reflect anything the call wrote.
                CopySensorInfo(ref sensorInfo, out rcvInfo);

                unsafe
                {
                    // Pinning keeps the garbage collector from moving these variables and arrays
                    // while raw pointers to them are in use; under C# fixed rules a null or empty
                    // array yields a null pointer.
                    fixed (int* NODP = &numofNewDevice, NES = &numofErrorSock)
                    fixed (int* eSL = errorSockList)
                    fixed (byte* unsafeBufp = buf)
                    {
                        // Only pointers go to the native side for errorSockList and buf. The
                        // arrays' lengths are not passed, apart from dataLength.
                        int ret = MscCom_.FindNewDevice(NODP, &rcvInfo, NES, eSL, dataLength, ((sbyte*)unsafeBufp));
                        CopySensorInfo(ref rcvInfo, out sensorInfo);
                        return ret;
                    }
                }
            }
            catch (Exception)
            {
                return ResultFailUnexpectedException;
            }

        }

        internal int StartTCP(ref SENSOR_INFO sensorInfo, int sensorVer)
        {
            try
            {
                _SENSOR_INFO rcvInfo;
                CopySensorInfo(ref sensorInfo, out rcvInfo);

                unsafe
                {
                    // rcvInfo is a local struct, so its address can be taken without a fixed
                    // statement.
                    int ret = MscCom_.StartTCP(&rcvInfo, sensorVer);
                    // The copy back happens whatever ret is, so the caller's sensorInfo is
                    // replaced by the struct's contents even when ret reports an error.
                    CopySensorInfo(ref rcvInfo, out sensorInfo);

                    return ret;
                }
            }
            catch (Exception)
            {
                return ResultFailUnexpectedException;
            }
        }

        internal int StopTCP(int sockNo)
        {
            try
            {
                // Pass-through; only a thrown exception changes the returned code.
                return MscCom_.StopTCP(sockNo);
            }
            catch (Exception)
            {
                return ResultFailUnexpectedException;
            }
        }

        internal int RecvMSCCommandHeader(ref PlatformCLR._SOCKET_TYPE type, ref int sockNo, out int commandID, out int dataLength, out int flag)
        {
            commandID = 0;
            dataLength = 0;
            flag = 0;

            try
            {
                unsafe
                {
                    // type and sockNo are pinned by address like the out values, so anything the
                    // wrapped call writes into them reaches the caller together with the command
                    // ID, data length and flag.
                    fixed (PlatformCLR._SOCKET_TYPE* typep = &type)
                    fixed (int* sockNop = &sockNo, commandIDp = &commandID, dataLengthp = &dataLength, flagp = &flag)
                    {
                        return MscCom_.RecvMSCCommandHeader(typep, sockNop, commandIDp, dataLengthp, flagp);
                    }
                }
            }
            catch (Exception)
            {
                return ResultFailUnexpectedException;
            }
        }

        internal int GetSocketNoDataRecved(PlatformCLR._SOCKET_TYPE type, out int sockTotal, ref int[] sockNoList)
        {
            sockTotal = 0;

            try
            {
                unsafe
                {
                    fixed (int* sockTotalp = &sockTotal)
                    fixed (int* sockNoListp = sockNoList)
                    {
                        return MscCom_.GetSocketNoDataRecved(type, sockTotalp, sockNoListp);
                    }
                }
            }
            catch (Exception)
            {

                return ResultFailUnexpectedException;
            }

        }

        internal int SetNewIPAddress(ref byte[] sensorMacAddress, out IP_ADDRESS newIP, out int ipCount)
        {
            // Every path overwrites ret, either with the wrapped call's result or with the
            // exception code.
            int ret = CommErr.Normal;

            // Assigned up front so the out parameters are set even if an exception is caught
            // before the copy back.
            newIP = new IP_ADDRESS();
            ipCount = 0;

            try
            {
                _IP_ADDRESS rcvIp;
                // rcvIp starts zeroed and serves only as an output buffer for the wrapped call.
                rcvIp = new _IP_ADDRESS();
                unsafe
                {
                    fixed (byte* macp = sensorMacAddress)
                    fixed (int* ic = &ipCount)
                    {
                        ret = MscCom_.SetNewIPAddress(((sbyte*)macp), &rcvIp, ic);
                        CopyIpAddress(ref rcvIp, out newIP);
                    }
                }
            }
            catch (Exception)
            {
                ret = ResultFailUnexpectedException;
            }

            return ret;
        }

        internal int SetNewIPAddress(ref byte[] sensorMacAddress, out IP_ADDRESS newIP, out int ipCount, out IP_ADDRESS newSubnet, ref IP_ADDRESS newGateway, int TFver)
        {
            int ret = CommErr.Normal;

            newIP = new IP_ADDRESS();
            newSubnet = new IP_ADDRESS();
            ipCount = 0;

            try
            {
                _IP_ADDRESS rcvIp;
                rcvIp = new _IP_ADDRESS();
                _IP_ADDRESS rcvSubnet;
                rcvSubnet = new _IP_ADDRESS();
                _IP_ADDRESS rcvGateway;
                rcvGateway = new _IP_ADDRESS();
                // Only the gateway goes in; rcvIp and rcvSubnet start zeroed and are filled by the
                // call.
                CopyIpAddress(ref newGateway, out rcvGateway);

                unsafe
                {
                    fixed (byte* macp = sensorMacAddress)
                    fixed (int* ic = &ipCount)
                    {
                        ret = MscCom_.SetNewIPAddress((sbyte*)macp, &rcvIp, ic, &rcvSubnet, &rcvGateway, TFver);
                        // IP and subnet are copied into the out parameters; rcvGateway is not
                        // copied back, so newGateway keeps the value the caller passed.
                        CopyIpAddress(ref rcvIp, out newIP);
                        CopyIpAddress(ref rcvSubnet, out newSubnet);
                    }
                }
            }
            catch (Exception)
            {
                ret = ResultFailUnexpectedException;
            }

            return ret;
        }

        internal int SetStaticIPAddress(ref byte[] sensorMacAddress, ref IP_ADDRESS newIP, out int ipCount, ref IP_ADDRESS newSubnet, ref IP_ADDRESS newGateway, int TFver)
        {
            int ret = CommErr.Normal;
            ipCount = 0;

            try
            {
                _IP_ADDRESS rcvIp;
                rcvIp = new _IP_ADDRESS();
                // Unlike SetNewIPAddress, all three addresses are inputs here and none is copied
                // back, so ipCount is the only value returned besides ret.
                CopyIpAddress(ref newIP, out rcvIp);

                _IP_ADDRESS rcvSubnet;
                rcvSubnet = new _IP_ADDRESS();
                CopyIpAddress(ref newSubnet, out rcvSubnet);

                _IP_ADDRESS rcvGateway;
                rcvGateway = new _IP_ADDRESS();
                CopyIpAddress(ref newGateway, out rcvGateway);

                unsafe
                {
                    fixed (byte* macp = sensorMacAddress)
                    fixed (int* ic = &ipCount)
                    {
                        ret = MscCom_.SetStaticIPAddress((sbyte*)macp, &rcvIp, ic, &rcvSubnet, &rcvGateway, TFver);
                    }
                }
            }
            catch (Exception)
            {
                ret = ResultFailUnexpectedException;
            }

            return ret;
        }

        internal int SetEtherStaticIP(ref byte[] sensorMacAddress, ref IP_ADDRESS newIP, out int ipCount, ref IP_ADDRESS newSubnet, ref IP_ADDRESS newGateway, int TFver, int saveFlg)
        {
            int ret = CommErr.Normal;
            ipCount = 0;

            try
            {
                _IP_ADDRESS rcvIp;
                rcvIp = new _IP_ADDRESS();
                CopyIpAddress(ref newIP, out rcvIp);

                _IP_ADDRESS rcvSubnet;
                rcvSubnet = new _IP_ADDRESS();
                CopyIpAddress(ref newSubnet, out rcvSubnet);

                _IP_ADDRESS rcvGateway;
                rcvGateway = new _IP_ADDRESS();
                CopyIpAddress(ref newGateway, out rcvGateway);

                unsafe
                {
                    fixed (byte* macp = sensorMacAddress)
                    fixed (int* ic = &ipCount)
                    {
                        // Same flow as SetStaticIPAddress, with saveFlg passed on as an extra
                        // argument.
                        ret = MscCom_.SetEtherStaticIP((sbyte*)macp, &rcvIp, ic, &rcvSubnet, &rcvGateway, TFver, saveFlg);
                    }
                }
            }
            catch (Exception)
            {
                ret = ResultFailUnexpectedException;
            }

            return ret;
        }

        internal int SendInitialConnectMsg()
        {
            int ret = CommErr.Normal;
            try
            {
                ret = MscCom_.SendInitialConnectMsg();
            }
            catch (Exception)
            {
                ret = ResultFailUnexpectedException;
            }
            return ret;
        }

        internal int GetMSCCommandHeaderInfo(ref byte[] recvBuf, out int commandID, out int dataLength, out int flag)
        {
            commandID = 0;
            dataLength = 0;
            flag = 0;
            try
            {
                unsafe
                {
                    fixed (byte* recvBufp = recvBuf)
                    fixed (int* commandIDp = &commandID, dataLengthp = &dataLength, flagp = &flag)
                    {
                        // Only the pointer to recvBuf is passed, with no length; the header fields
                        // come from that buffer rather than from a socket number.
                        int ret = MscCom_.GetMSCCommandHeaderInfo(recvBufp, commandIDp, dataLengthp, flagp);
                        return ret;
                    }
                }
            }

            catch (Exception)
            {
                return ResultFailUnexpectedException;
            }
        }

        internal int CreateUDPOfInitialConnect()
        {
            // This method and StopUDP have no try/catch, so an exception from the wrapped object
            // reaches the caller instead of becoming ResultFailUnexpectedException.
            return MscCom_.CreateUDPOfInitialConnect();
        }

        internal int StopUDP()
        {
            return MscCom_.StopUDP();
        }

        /// <summary>
        /// send is pinned and passed with its length in buf_size.
        /// </summary>
        internal int SendMSCCommand(PlatformCLR._SOCKET_TYPE type, ref int sockNo, ref int commandID, ref int flag, ref byte[] send, ref int buf_size)
        {
            try
            {
                unsafe
                {
                    // All four integers go by pointer, so any value the wrapped call writes to
                    // sockNo, commandID, flag or buf_size comes back in the caller's variables.
                    fixed (int* sockNop = &sockNo, commandIDp = &commandID, flagp = &flag, sizep = &buf_size)
                    fixed (byte* sendp = send)
                    {
                        return MscCom_.SendMSCCommand(type, sockNop, commandIDp, flagp, sendp, sizep);
                    }
                }
            }
            catch (Exception)
            {
                return ResultFailUnexpectedException;
            }
        }

        /// <summary>
        /// recv must hold at least buf_size bytes; on UDP buf_size comes back as the packet length.
        /// </summary>
        internal int RecvMSCCommandData(PlatformCLR._SOCKET_TYPE type, ref int sockNo, ref byte[] recv, ref int buf_size)
        {
            try
            {
                unsafe
                {
                    // recv stays pinned for the whole call so the wrapped object can write into it
                    // through the pointer.
                    fixed (int* sockNop = &sockNo, sizep = &buf_size)
                    fixed (byte* recvp = recv)
                    {
                        return MscCom_.RecvMSCCommandData(type, sockNop, recvp, sizep);
                    }
                }
            }
            catch (Exception)
            {
                return ResultFailUnexpectedException;
            }
        }

        internal int SendBroadCastUdp(int commandId, byte[] sendData)
        {
            try
            {
                unsafe
                {
                    fixed (byte* sendp = sendData)
                    {
                        // The length comes from sendData itself. If sendData is null, fixed gives
                        // a null pointer and sendData.Length then throws NullReferenceException,
                        // which the catch turns into ResultFailUnexpectedException.
                        return MscCom_.SendBroadCastUdp(commandId, (sbyte*)sendp, sendData.Length);
                    }
                }
            }
            catch (Exception)
            {
                return ResultFailUnexpectedException;
            }
        }

        /// <summary>
        /// The whole method is unsafe so the address of the local copy can be passed directly; the
        /// caller's Ip is only read.
        /// </summary>
        internal unsafe int UpdateMscNicInfo(ref IP_ADDRESS Ip)
        {
            try
            {
                _IP_ADDRESS input = new _IP_ADDRESS();
                CopyIpAddress(ref Ip, out input);
                return MscCom_.UpdateMscNicInfo(&input);
            }
            catch (Exception)
            {
                return ResultFailUnexpectedException;
            }
        }

        #endregion

        #region Copy Class

        #region IpAddress

        unsafe private static void CopyIpAddress(ref IP_ADDRESS ip, out _IP_ADDRESS _ip)
        {
            _ip = new _IP_ADDRESS();

            fixed(byte* p = _ip.c)
            {
                // The byte count is the length of the managed array ip.c, so that array decides
                // how many bytes of _ip.c are written; any remaining bytes keep the zero from the
                // new struct.
                Marshal.Copy(ip.c, 0, ((IntPtr)p), ip.c.Length);
            }
        }

        unsafe private static void CopyIpAddress(ref _IP_ADDRESS _ip, out IP_ADDRESS ip)
        {
            ip = new IP_ADDRESS();

            fixed (byte* p = _ip.c)
            {
                // Copies exactly ip.c.Length bytes out of the fixed buffer, so the managed array's
                // length decides how much is read.
                Marshal.Copy((IntPtr)p, ip.c, 0, ip.c.Length);
            }
        }

        #endregion

        #region SensorInfo

        unsafe private static void CopySensorInfo(ref SENSOR_INFO info, out _SENSOR_INFO _info)
        {
            // Starts from a zeroed struct, so any native bytes beyond the copied lengths stay
            // zero.
            _info = new _SENSOR_INFO();

            // pointerを参照するため、スコープ期間中は保護するようピン止めする必要がある
            fixed (byte* p = _info.ip.c, s = _info.subnetMask.c, g = _info.defaultGateway.c)
            fixed (byte* sn = _info.sensorName, sm = _info.sensorModel, ma = _info.macAddress)
            {
                // Scalar fields are assigned directly, while each byte array is copied by the
                // managed array's own length into the matching pinned buffer.
                _info.port = info.port;
                Marshal.Copy(info.ip.c, 0, ((IntPtr)p), info.ip.c.Length);
                Marshal.Copy(info.subnetMask.c, 0, ((IntPtr)s), info.subnetMask.c.Length);
                Marshal.Copy(info.defaultGateway.c, 0, ((IntPtr)g), info.defaultGateway.c.Length);
                Marshal.Copy(info.sensorName, 0, ((IntPtr)sn), info.sensorName.Length);
                Marshal.Copy(info.sensorModel, 0, ((IntPtr)sm), info.sensorModel.Length);
                Marshal.Copy(info.macAddress, 0, ((IntPtr)ma), info.macAddress.Length);
                _info.isAutoConnect = info.isAutoConnect;
                _info.sockNo = info.sockNo;
            }
        }


        private unsafe static void CopySensorInfo(ref _SENSOR_INFO _info, out SENSOR_INFO info)
        {
            // Mirror of the copy above: port, isAutoConnect and sockNo are assigned directly, and
            // the managed arrays' lengths decide how many bytes are read from each pinned buffer.
            info = new SENSOR_INFO();

            fixed (byte* p = _info.ip.c, s = _info.subnetMask.c, g = _info.defaultGateway.c)
            fixed (byte* sn = _info.sensorName, sm = _info.sensorModel, ma = _info.macAddress)
            {
                info.port = _info.port;
                Marshal.Copy(((IntPtr)p), info.ip.c, 0, info.ip.c.Length);
                Marshal.Copy(((IntPtr)s), info.subnetMask.c, 0, info.subnetMask.c.Length);
                Marshal.Copy(((IntPtr)g), info.defaultGateway.c, 0, info.defaultGateway.c.Length);
                Marshal.Copy(((IntPtr)sn), info.sensorName, 0, info.sensorName.Length);
                Marshal.Copy(((IntPtr)sm), info.sensorModel, 0, info.sensorModel.Length);
                Marshal.Copy(((IntPtr)ma), info.macAddress, 0, info.macAddress.Length);
                info.isAutoConnect = _info.isAutoConnect;
                info.sockNo = _info.sockNo;
            }
        }
        #endregion

        #endregion

    }
}
