/*
 * Exposes the socket layer through public methods with pointer parameters. Each one passes the
 * private MscCom_ state block to the matching underscore method, converting the public enums by
 * number and void pointers to the internal struct types. Disposal runs through dispose, which
 * frees the block and its sockets once and then sets MscCom_ to null.
 */
using System;

using System.Runtime.InteropServices;

using System.Net.Sockets;

namespace MscCommon
{
  public partial class PlatformCLR : IDisposable
  {
    /// <summary>
    /// Allocated in the constructor and set to null once freed; every wrapper passes it on as it
    /// is.
    /// </summary>
    private unsafe MscCom *MscCom_;

    /// <summary>
    /// Wrappers cast these to SOCKET_TYPE by number, so each value must match it.
    /// </summary>
    public enum _SOCKET_TYPE
    {
      _SOCKET_TCP = 0,
      _SOCKET_UDP = 1,
      _SOCKET_STATE_NO_CONNECT = 2
    };

    /// <summary>
    /// Cast to CONNECT_STATE by number, so the values must stay aligned.
    /// </summary>
    public enum _CONNECT_STATE
    {
      _NONE = 0, _RCVD_RES_INIT = 1, _WAITING_RES_CHGIP = 2, _RCVD_RES_CHGIP = 3, _WAITING_RES_SOCKNO = 4
    };

    private void finalize()
    {
      dispose(false);
    }

    /// <summary>
    /// The null check makes every call after the first free do nothing; the disposing flag is not
    /// consulted.
    /// </summary>
    private unsafe void dispose(bool disposing)
    {
      if (MscCom_ != null)
      {
        Free(MscCom_);
        MscCom_ = null;
      }
    }

    /// <summary>
    /// sensorInfo must point to memory laid out as SENSOR_INFO, and buf to the received packet.
    /// </summary>
    public unsafe int FindNewDevice(int* numofNewDevice, void *sensorInfo
                                    , int* numofErrorSock, int* errorSockList
                                    , int dataLength, sbyte *buf)
    {
      return FindNewDevice_(MscCom_, numofNewDevice, (SENSOR_INFO *)sensorInfo
                                    , numofErrorSock, errorSockList
                                    , dataLength, buf);
    }
    /// <summary>
    /// send must hold buf_size bytes; the return is the byte count sent or ERR_COMMON.
    /// </summary>
    public unsafe int SendMSCCommand(_SOCKET_TYPE type, int* sockNo, int* commandID, int* flag
                                    , void* send, int* buf_size)
    {
      return SendMSCCommand_(MscCom_, (SOCKET_TYPE)type, sockNo, commandID, flag, send, buf_size);
    }
    public unsafe int RecvMSCCommandHeader(_SOCKET_TYPE* type, int* sockNo, int* commandID, int* dataLength, int* flag, int chkAlive)
    {
      return RecvMSCCommandHeader_(MscCom_, (SOCKET_TYPE *)type, sockNo, commandID, dataLength, flag, chkAlive);
    }
    public unsafe int RecvMSCCommandHeader(_SOCKET_TYPE *type, int *sockNo, int *commandID, int *dataLength, int *flag)
    {
      return RecvMSCCommandHeader_(MscCom_, (SOCKET_TYPE *)type, sockNo, commandID, dataLength, flag);
    }
    public unsafe int RecvMSCCommandData(_SOCKET_TYPE type, int* sockNo
                                        , void* recv, int* buf_size)
    {
      return RecvMSCCommandData_(MscCom_, (SOCKET_TYPE)type, sockNo, recv, buf_size);
    }
    /// <summary>
    /// waitTime is in milliseconds.
    /// </summary>
    public unsafe int GetSocketNoDataRecved(_SOCKET_TYPE type, int* sockTotal, int* sockNoList, int waitTime)
    {
      return GetSocketNoDataRecved_(MscCom_, (SOCKET_TYPE)type, sockTotal, sockNoList, waitTime);
    }
    public unsafe int GetSocketNoDataRecved(_SOCKET_TYPE type, int *sockTotal, int *sockNoList)
    {
      return GetSocketNoDataRecved_(MscCom_, (SOCKET_TYPE)type, sockTotal, sockNoList);
    }
    public unsafe int BufferRecvData(int* sockNo)
    {
      return BufferRecvData_(MscCom_, sockNo);
    }
    public unsafe int ChgRecvBufferSize(int* sockNo, int newSize)
    {
      return ChgRecvBufferSize_(MscCom_, sockNo, newSize);
    }

    /// <summary>
    /// U1 marshals the bool as a single byte for native callers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsNewMACAddress(sbyte* mac)
    {
      return IsNewMACAddress_(MscCom_, mac);
    }
    public unsafe int GetSocketNo(sbyte* mac)
    {
      return GetSocketNo_(MscCom_, mac);
    }

    /// <summary>
    /// sensorInfo is updated in place with the new socket number.
    /// </summary>
    public unsafe int StartTCP(void* sensorInfo, int sensorVer)
    {
      return StartTCP_(MscCom_, (SENSOR_INFO*)sensorInfo, sensorVer);
    }
    public unsafe int StopTCP(int sockNo)
    {
      return StopTCP_(MscCom_, sockNo);
    }
    public unsafe int StopAllTCP()
    {
      return StopAllTCP_(MscCom_);
    }
    public unsafe int GetPortNo()
    {
      return GetPortNo_(MscCom_);
    }
    public unsafe int GetConnectNumber()
    {
      return GetConnectNumber_(MscCom_);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsConnectTcp(int sockNo)
    {
      return IsConnectTcp_(MscCom_, sockNo);
    }

    /// <summary>
    /// newIP, newSubnet and newGateway each point to a 4-byte IP_ADDRESS; newIP and newSubnet are
    /// written.
    /// </summary>
    public unsafe int SetNewIPAddress(sbyte *sensorMacAddress, void *newIP, int *ipCount, void *newSubnet, void *newGateway, int TFver)
    {
      return SetNewIPAddress_(MscCom_, sensorMacAddress, (IP_ADDRESS*)newIP, ipCount, (IP_ADDRESS*)newSubnet, (IP_ADDRESS*)newGateway, TFver);
    }

    /// <summary>
    /// Picks an address and writes it to newIP; subnet and gateway are filled in internally.
    /// </summary>
    public unsafe int SetNewIPAddress(sbyte* sensorMacAddress, void* newIP, int* ipCount)
    {
      return SetNewIPAddress_(MscCom_, sensorMacAddress, (IP_ADDRESS*)newIP, ipCount);
    }

    public unsafe int SetStaticIPAddress(sbyte* sensorMacAddress, void* newIP, int* ipCount, void* newSubnet, void* newGateway, int TFver)
    {
        return SetStaticIPAddress_(MscCom_, sensorMacAddress, (IP_ADDRESS*)newIP, ipCount, (IP_ADDRESS*)newSubnet, (IP_ADDRESS*)newGateway, TFver);
    }

    public unsafe int SetEtherStaticIP(sbyte* sensorMacAddress, void* newIP, int* ipCount, void* newSubnet, void* newGateway, int TFver, int saveFlg)
    {
        return SetEtherStaticIP_(MscCom_, sensorMacAddress, (IP_ADDRESS*)newIP, ipCount, (IP_ADDRESS*)newSubnet, (IP_ADDRESS*)newGateway, TFver, saveFlg);
    }

    public unsafe int SendInitialConnectMsg()
    {
      return SendInitialConnectMsg_(MscCom_);
    }

    /// <summary>
    /// header must point to 12 bytes laid out as MSC_COMMAND_HEADER.
    /// </summary>
    public unsafe int GetMSCCommandHeaderInfo(void *header, int *commandID, int *dataLength, int *flag)
    {
      return GetMSCCommandHeaderInfo_(MscCom_, (MSC_COMMAND_HEADER *)header, commandID, dataLength, flag);
    }

    public unsafe int RestartUDP()
    {
      return RestartUDP_(MscCom_);
    }
    /// <summary>
    /// The pointer refers to unmanaged memory and stays valid until disposal.
    /// </summary>
    public unsafe sbyte *GetMyMacAddress()
    {
      return GetMyMacAddress_(MscCom_);
    }

    public unsafe int SetConnectInfoTmp(_CONNECT_STATE state, void *info, int sensorVer)
    {
      return SetConnectInfoTmp_(MscCom_, (CONNECT_STATE)state, (SENSOR_INFO *)info, sensorVer);
    }
    /// <summary>
    /// Points into the connect-info table; RemoveConnectInfoTmp can move another entry into that
    /// slot.
    /// </summary>
    public unsafe void *GetNewConnectInfoTmp()
    {
      return GetNewConnectInfoTmp_(MscCom_);
    }
    public unsafe void *GetConnectInfoTmp(_CONNECT_STATE state)
    {
      return GetConnectInfoTmp_(MscCom_, (CONNECT_STATE)state);
    }
    public unsafe void *GetConnectInfoTmp(sbyte *mac)
    {
      return GetConnectInfoTmp_(MscCom_, mac);
    }
    public unsafe void *GetConnectInfoTmp(_CONNECT_STATE state, sbyte *mac)
    {
      return GetConnectInfoTmp_(MscCom_, (CONNECT_STATE)state, mac);
    }
    public unsafe int RemoveConnectInfoTmp(sbyte *mac)
    {
      return RemoveConnectInfoTmp_(MscCom_, mac);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsIPAddressUsed(void *ip)
    {
      // Reads the 4 bytes at ip before the check.
      return IsIPAddressUsed_(MscCom_, *((IP_ADDRESS *)ip));
    }
    public unsafe int CheckStateOfConnectInfoTmp(_CONNECT_STATE state)
    {
      return CheckStateOfConnectInfoTmp_(MscCom_, (CONNECT_STATE)state);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsThereConnectingSensor()
    {
      return IsThereConnectingSensor_(MscCom_);
    }

    public unsafe uint GetTimeOfSendARP()
    {
      return GetTimeOfSendARP_(MscCom_);
    }

    public unsafe int GetErrorSockNo()
    {
      return GetErrorSockNo_(MscCom_);
    }

    public unsafe int SendBroadCastUdp(int commandId, sbyte *sendData, int sendSize)
    {
      return SendBroadCastUdp_(MscCom_, commandId, sendData, sendSize);
    }

    public unsafe int CreateUDPOfInitialConnect()
    {
      return CreateUDPOfInitialConnect_(MscCom_);
    }
    public unsafe int StopUDP()
    {
      return StopUDP_(MscCom_);
    }

    public unsafe int UpdateMscNicInfo(void *ip)
    {
      return UpdateMscNicInfo_(MscCom_, (IP_ADDRESS*)ip);
    }


    #region IDisposable Member

    /// <summary>
    /// Both branches end in dispose: true goes through finalize, which calls dispose(false), so the
    /// block and its sockets are freed either way.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        finalize();
        return;
      }
      dispose(disposing);
    }

    public void Dispose()
    {
      // SuppressFinalize follows the free so the object is not finalized again.
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion
  }
}
