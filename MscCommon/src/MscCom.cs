/*
 * Keeps the socket side of the sensor link: one UDP socket for search and IP setting, numbered TCP
 * sockets for sensor commands, and a table of up to eight connect-info entries keyed by MAC text.
 * The plain state lives in an MscCom block in unmanaged memory, allocated by the constructor and
 * released by Free, while the Socket objects sit in tcpSockets and udpSocket. Each command goes
 * out as a 12-byte header built by Packet, followed by its data; a TCP reply is read as the header
 * first, then exactly dataLength bytes. Failing TCP calls record the socket number in errorSockNo
 * and return ERR_COMMON.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace MscCommon
{
  /// <summary>
  /// Same numbers as PlatformCLR._SOCKET_TYPE.
  /// </summary>
  internal enum SOCKET_TYPE
  {
    SOCKET_TCP = 0,
    SOCKET_UDP = 1,
    SOCKET_STATE_NO_CONNECT = 2
  };

  /// <summary>
  /// Same numbers as PlatformCLR._CONNECT_STATE.
  /// </summary>
  internal enum CONNECT_STATE
  {
    NONE = 0, RCVD_RES_INIT = 1, WAITING_RES_CHGIP = 2, RCVD_RES_CHGIP = 3, WAITING_RES_SOCKNO = 4
  };

  /// <summary>
  /// Laid out as the communication library's _IP_ADDRESS: one byte per octet.
  /// </summary>
  internal unsafe struct IP_ADDRESS
  {
    /// <summary>
    /// c[0] holds the first octet as written in dotted form; ToIPAddress and IsIPAddressUsed_ read
    /// the bytes in that order.
    /// </summary>
    internal fixed byte c[4];
  }

  /// <summary>
  /// Laid out as the communication library's _SENSOR_INFO, which it copies in and out.
  /// </summary>
  internal unsafe struct SENSOR_INFO
  {
    internal uint port;
    internal IP_ADDRESS ip;
    internal IP_ADDRESS subnetMask;
    internal IP_ADDRESS defaultGateway;
    /// <summary>
    /// These fixed sizes must match the native layout; FindNewDevice_ fills name, model and MAC
    /// from fixed offsets of a search reply.
    /// </summary>
    internal fixed byte sensorName[32];
    internal fixed byte sensorModel[32];
    /// <summary>
    /// MAC as NUL-padded text, matched by SameBytes up to the first shared NUL or 20 bytes.
    /// </summary>
    internal fixed byte macAddress[20];
    internal int isAutoConnect;
    /// <summary>
    /// Set by StartTCP_ to the number it assigns to the connection.
    /// </summary>
    internal int sockNo;
  }

  /// <summary>
  /// Every command, on TCP and UDP alike, starts with this header; the data follows. In a reply
  /// the flag carries the sensor's error code.
  /// </summary>
  internal struct MSC_COMMAND_HEADER
  {
    /// <summary>
    /// Filled straight from the wire as three 4-byte ints in the machine's byte order; its 12 bytes
    /// equal HEADER_SIZE.
    /// </summary>
    internal int commandID;
    internal int dataLength;
    internal int flag;
  }

  /// <summary>
  /// One entry of the connect-info table.
  /// </summary>
  internal struct CONNECT_INFO
  {
    internal CONNECT_STATE state;
    internal int sensorVer;
    internal SENSOR_INFO info;
  }

  /// <summary>
  /// The socket layer's plain state, kept in unmanaged memory so that the pointers it hands out
  /// (MAC text, connect-info entries) stay valid. Sockets live on the managed side of PlatformCLR.
  /// </summary>
  internal unsafe struct MscCom
  {
    /// <summary>
    /// Capacity of the connectInfo array; SetConnectInfoTmp_ refuses a ninth distinct MAC.
    /// </summary>
    internal const int CONNECT_INFO_MAX = 8;
    internal IP_ADDRESS nic;
    /// <summary>
    /// Local MAC as NUL-padded text, written by UpdateMscNicInfo_.
    /// </summary>
    internal fixed sbyte myMac[20];
    /// <summary>
    /// Entries 0 to connectInfoCount-1 are live; the rest of the array is unset memory.
    /// </summary>
    internal int connectInfoCount;
    internal CONNECT_INFO* connectInfo;
    /// <summary>
    /// Next TCP socket number; it starts at 1 and only grows, so numbers are not reused and 0 stays
    /// free for the UDP entry in sockNoList.
    /// </summary>
    internal int nextSockNo;
    internal int portNo;
    /// <summary>
    /// Number of the last TCP socket that failed; -1 until one does, and not cleared by the code
    /// here.
    /// </summary>
    internal int errorSockNo;
    /// <summary>
    /// Environment.TickCount taken at the last automatic address assignment.
    /// </summary>
    internal uint timeOfSendARP;
  }

  public partial class PlatformCLR
  {
    /// <summary>
    /// Returned when the link is lost or a socket call fails; the communication library treats it
    /// as a disconnect.
    /// </summary>
    private const int ERR_COMMON = -1000;

    /// <summary>
    /// Returned when no data arrived within the wait.
    /// </summary>
    private const int ERR_NO_DATA = -1;

    /// <summary>
    /// Size of MSC_COMMAND_HEADER: three 4-byte ints.
    /// </summary>
    private const int HEADER_SIZE = 12;
    /// <summary>
    /// Milliseconds GetSocketNoDataRecved_ waits when the caller gives no time.
    /// </summary>
    private const int DEFAULT_WAIT = 100;
    /// <summary>
    /// Milliseconds StartTCP_ waits for a connect before giving up.
    /// </summary>
    private const int CONNECT_TIMEOUT = 3000;

    /// <summary>
    /// UDP commands of sensor search and IP setting; each reply id is the request id + 1.
    /// </summary>
    private const int CMD_GET_INFO = 0x0100;
    private const int CMD_SET_STATIC_IP = 0x0110;
    private const int CMD_SET_ETHER_STATIC_IP = 0x0130;

    /// <summary>
    /// Open TCP sockets by number; additions, removals and the snapshot for Select lock on the
    /// dictionary itself.
    /// </summary>
    private readonly Dictionary<int, Socket> tcpSockets = new Dictionary<int, Socket>();
    /// <summary>
    /// Null until CreateUDPOfInitialConnect_ and again after StopUDP_; UDP sends and receives
    /// return ERR_COMMON while it is null.
    /// </summary>
    private Socket udpSocket;

    public unsafe PlatformCLR()
    {
      // AllocHGlobal does not zero memory, so the next line clears the whole block.
      MscCom_ = (MscCom*)Marshal.AllocHGlobal(sizeof(MscCom));
      *MscCom_ = new MscCom();
      // The table itself is left unset; a connectInfoCount of 0 keeps any entry from being read
      // before SetConnectInfoTmp_ writes it.
      MscCom_->connectInfo = (CONNECT_INFO*)Marshal.AllocHGlobal(sizeof(CONNECT_INFO) * MscCom.CONNECT_INFO_MAX);
      MscCom_->nextSockNo = 1;
      MscCom_->errorSockNo = -1;
      MscCom_->nic.c[0] = 127;
      MscCom_->nic.c[3] = 1;
    }

    /// <summary>
    /// Closes every socket before freeing the two blocks; the pointer must not be used afterwards.
    /// </summary>
    private unsafe void Free(MscCom* com)
    {
      StopAllTCP_(com);
      StopUDP_(com);
      Marshal.FreeHGlobal((IntPtr)com->connectInfo);
      Marshal.FreeHGlobal((IntPtr)com);
    }

    /// <summary>
    /// The UDP target of sensor search and IP setting, from the settings.
    /// </summary>
    private static IPEndPoint UdpTarget()
    {
      // Settings are read on every send, so a changed address or port applies to the next packet.
      return new IPEndPoint(IPAddress.Parse(Properties.Settings.Default.UdpTargetAddress), Properties.Settings.Default.UdpPort);
    }

    private static unsafe IPAddress ToIPAddress(IP_ADDRESS* ip)
    {
      return new IPAddress(new byte[] { ip->c[0], ip->c[1], ip->c[2], ip->c[3] });
    }

    /// <summary>
    /// Stops at the first NUL the two share, so bytes after a matching terminator are ignored:
    /// "ab\0x" and "ab\0y" count as equal.
    /// </summary>
    private static unsafe bool SameBytes(byte* a, sbyte* b, int length)
    {
      for (int i = 0; i < length; i++)
      {
        if (a[i] != (byte)b[i])
        {
          return false;
        }
        if (a[i] == 0)
        {
          return true;
        }
      }
      return true;
    }

    /// <summary>
    /// Socket.Send may take fewer bytes than offered, so it loops until the whole packet is out;
    /// socket errors reach the caller as exceptions.
    /// </summary>
    private static int SendAll(Socket socket, byte[] data)
    {
      int sent = 0;
      while (sent < data.Length)
      {
        sent += socket.Send(data, sent, data.Length - sent, SocketFlags.None);
      }
      return sent;
    }

    private static unsafe bool RecvAll(Socket socket, byte* dst, int length)
    {
      // The staging buffer is at least 1 byte and at most 1 MiB, so large reads go in chunks: for
      // 3,000,000 bytes the buffer is 1,048,576 and the loop runs at least three times.
      byte[] buf = new byte[Math.Min(Math.Max(length, 1), 1 << 20)];
      int got = 0;
      while (got < length)
      {
        int n = socket.Receive(buf, 0, Math.Min(buf.Length, length - got), SocketFlags.None);
        // Receive returns 0 once the peer has closed the link, which is reported as failure.
        if (n <= 0)
        {
          return false;
        }
        Marshal.Copy(buf, 0, (IntPtr)(dst + got), n);
        got += n;
      }
      return true;
    }

    /// <summary>
    /// Lays out commandID, data length and flag at offsets 0, 4 and 8 in the machine's byte order,
    /// then the data at 12; 40 bytes of data give a 52-byte packet.
    /// </summary>
    private static unsafe byte[] Packet(int commandID, int flag, byte* data, int length)
    {
      byte[] packet = new byte[HEADER_SIZE + length];
      BitConverter.GetBytes(commandID).CopyTo(packet, 0);
      BitConverter.GetBytes(length).CopyTo(packet, 4);
      BitConverter.GetBytes(flag).CopyTo(packet, 8);
      // Skipping the copy lets data be null when length is 0, as SendInitialConnectMsg_ passes it.
      if (length > 0)
      {
        Marshal.Copy((IntPtr)data, packet, HEADER_SIZE, length);
      }
      return packet;
    }

    private int SendUdp(byte[] packet)
    {
      try
      {
        if (udpSocket == null)
        {
          return ERR_COMMON;
        }
        // Returns the bytes sent; any socket error becomes ERR_COMMON.
        return udpSocket.SendTo(packet, UdpTarget());
      }
      catch (Exception)
      {
        return ERR_COMMON;
      }
    }

    /// <summary>
    /// Gives null for an unknown or stopped number, which callers turn into ERR_COMMON.
    /// </summary>
    private Socket TcpSocket(int sockNo)
    {
      Socket socket;
      tcpSockets.TryGetValue(sockNo, out socket);
      return socket;
    }

    /// <summary>
    /// Parses one search reply into sensorInfo and reports one device; both counts are reset to 0
    /// first, so a short reply leaves zero devices.
    /// </summary>
    private unsafe int FindNewDevice_(MscCom* com, int* numofNewDevice, SENSOR_INFO* sensorInfo
                                      , int* numofErrorSock, int* errorSockList
                                      , int dataLength, sbyte* buf)
    {
      *numofNewDevice = 0;
      *numofErrorSock = 0;
      // A search reply holds, after the header: ip, subnet mask and gateway (4 bytes each),
      // auto-connect flag and port (4 each), the MAC as text (20, at offset 52 of the packet),
      // the name (32, UTF-16), the model (32, ASCII) and the software version (3 ints at 168).
      if (dataLength < 124)
      {
        return ERR_COMMON;
      }
      // Offsets below count from the start of the data, 12 bytes after the packet start.
      byte* p = (byte*)buf + HEADER_SIZE;
      *sensorInfo = new SENSOR_INFO();
      for (int i = 0; i < 4; i++)
      {
        sensorInfo->ip.c[i] = p[i];
        sensorInfo->subnetMask.c[i] = p[4 + i];
        sensorInfo->defaultGateway.c[i] = p[8 + i];
      }
      // Auto-connect flag and port are read as 4-byte values in the machine's byte order.
      sensorInfo->isAutoConnect = *(int*)(p + 12);
      sensorInfo->port = *(uint*)(p + 16);
      for (int i = 0; i < 20; i++)
      {
        // Data offset 40 is packet offset 52.
        sensorInfo->macAddress[i] = p[40 + i];
      }
      for (int i = 0; i < 32; i++)
      {
        // Name and model are copied as raw bytes with no re-encoding.
        sensorInfo->sensorName[i] = p[60 + i];
        sensorInfo->sensorModel[i] = p[92 + i];
      }
      *numofNewDevice = 1;
      return 0;
    }

    /// <summary>
    /// UDP packets go to the settings target whatever sockNo holds; a TCP send that throws also
    /// records sockNo in errorSockNo. On success the byte count sent is returned.
    /// </summary>
    private unsafe int SendMSCCommand_(MscCom* com, SOCKET_TYPE type, int* sockNo, int* commandID, int* flag, void* send, int* buf_size)
    {
      byte[] packet = Packet(*commandID, *flag, (byte*)send, *buf_size);
      if (type == SOCKET_TYPE.SOCKET_UDP)
      {
        return SendUdp(packet);
      }
      Socket socket = TcpSocket(*sockNo);
      if (socket == null)
      {
        return ERR_COMMON;
      }
      try
      {
        return SendAll(socket, packet);
      }
      catch (Exception)
      {
        com->errorSockNo = *sockNo;
        return ERR_COMMON;
      }
    }

    private unsafe int RecvMSCCommandHeader_(MscCom* com, SOCKET_TYPE* type, int* sockNo, int* commandID, int* dataLength, int* flag, int chkAlive)
    {
      return RecvMSCCommandHeader_(com, type, sockNo, commandID, dataLength, flag);
    }

    private unsafe int RecvMSCCommandHeader_(MscCom* com, SOCKET_TYPE* type, int* sockNo, int* commandID, int* dataLength, int* flag)
    {
      // A missing socket and a short read are both handled as a lost link.
      Socket socket = TcpSocket(*sockNo);
      MSC_COMMAND_HEADER header;
      try
      {
        if (socket == null || !RecvAll(socket, (byte*)&header, HEADER_SIZE))
        {
          com->errorSockNo = *sockNo;
          return ERR_COMMON;
        }
      }
      catch (Exception)
      {
        com->errorSockNo = *sockNo;
        return ERR_COMMON;
      }
      // Copies the three fields out and returns 0.
      return GetMSCCommandHeaderInfo_(com, &header, commandID, dataLength, flag);
    }

    /// <summary>
    /// TCP: reads exactly buf_size bytes of the current command's data. UDP: takes one whole
    /// packet, header included, and sets buf_size to its length.
    /// </summary>
    private unsafe int RecvMSCCommandData_(MscCom* com, SOCKET_TYPE type, int* sockNo, void* recv, int* buf_size)
    {
      try
      {
        if (type == SOCKET_TYPE.SOCKET_UDP)
        {
          if (udpSocket == null)
          {
            return ERR_COMMON;
          }
          // The buffer is sized by the caller's buf_size, which is then replaced by the datagram's
          // real length.
          byte[] packet = new byte[*buf_size];
          EndPoint from = new IPEndPoint(IPAddress.Any, 0);
          int n = udpSocket.ReceiveFrom(packet, ref from);
          Marshal.Copy(packet, 0, (IntPtr)recv, n);
          *buf_size = n;
          return n;
        }
        Socket socket = TcpSocket(*sockNo);
        // Blocks until all buf_size bytes arrive or the link closes.
        if (socket == null || !RecvAll(socket, (byte*)recv, *buf_size))
        {
          com->errorSockNo = *sockNo;
          return ERR_COMMON;
        }
        return *buf_size;
      }
      catch (Exception)
      {
        com->errorSockNo = *sockNo;
        return ERR_COMMON;
      }
    }

    private unsafe int GetSocketNoDataRecved_(MscCom* com, SOCKET_TYPE type, int* sockTotal, int* sockNoList)
    {
      return GetSocketNoDataRecved_(com, type, sockTotal, sockNoList, DEFAULT_WAIT);
    }

    /// <summary>
    /// Waits up to waitTime ms for data. Returns the number of sockets with data (listed in
    /// sockNoList), ERR_NO_DATA when none has any, and ERR_COMMON when a TCP link was closed.
    /// </summary>
    private unsafe int GetSocketNoDataRecved_(MscCom* com, SOCKET_TYPE type, int* sockTotal, int* sockNoList, int waitTime)
    {
      *sockTotal = 0;
      try
      {
        if (type == SOCKET_TYPE.SOCKET_UDP)
        {
          // Poll takes microseconds: a waitTime of 100 ms becomes 100000.
          if (udpSocket == null || !udpSocket.Poll(waitTime * 1000, SelectMode.SelectRead))
          {
            return ERR_NO_DATA;
          }
          *sockTotal = 1;
          // UDP has no socket number, so 0 is reported.
          sockNoList[0] = 0;
          return 1;
        }
        List<Socket> readable;
        // The snapshot is taken under the lock so Select works on a stable list.
        lock (tcpSockets)
        {
          readable = new List<Socket>(tcpSockets.Values);
        }
        if (readable.Count == 0)
        {
          // Sleeping here keeps a polling caller from spinning while no sensor is connected.
          Thread.Sleep(waitTime);
          return ERR_NO_DATA;
        }
        // Select leaves in readable only the sockets that have data or a closed link.
        Socket.Select(readable, null, null, waitTime * 1000);
        // Walks a copy of the dictionary to map each ready socket back to its number.
        foreach (KeyValuePair<int, Socket> entry in new Dictionary<int, Socket>(tcpSockets))
        {
          if (!readable.Contains(entry.Value))
          {
            continue;
          }
          // Readable with nothing to read means the peer closed the link.
          if (entry.Value.Available == 0)
          {
            // The first closed socket ends the scan and the call returns ERR_COMMON, even if other
            // sockets were already listed.
            com->errorSockNo = entry.Key;
            // Pauses for the wait time before reporting, as the no-socket case does.
            Thread.Sleep(waitTime);
            return ERR_COMMON;
          }
          // sockNoList needs room for one int per open TCP socket.
          sockNoList[(*sockTotal)++] = entry.Key;
        }
      }
      catch (Exception)
      {
        return ERR_COMMON;
      }
      return *sockTotal > 0 ? *sockTotal : ERR_NO_DATA;
    }

    /// <summary>
    /// Returns the number of bytes waiting on the socket.
    /// </summary>
    private unsafe int BufferRecvData_(MscCom* com, int* sockNo)
    {
      Socket socket = TcpSocket(*sockNo);
      // Available is what the socket holds now, without waiting.
      return socket == null ? ERR_COMMON : socket.Available;
    }

    private unsafe int ChgRecvBufferSize_(MscCom* com, int* sockNo, int newSize)
    {
      Socket socket = TcpSocket(*sockNo);
      if (socket == null)
      {
        return ERR_COMMON;
      }
      // newSize is in bytes and goes straight to the socket's receive buffer option.
      socket.ReceiveBufferSize = newSize;
      return 0;
    }

    private unsafe bool IsNewMACAddress_(MscCom* com, sbyte* mac)
    {
      // New means no connect-info entry has this MAC, whatever its state.
      return GetConnectInfoTmp_(com, mac) == null;
    }

    private unsafe int GetSocketNo_(MscCom* com, sbyte* mac)
    {
      SENSOR_INFO* info = (SENSOR_INFO*)GetConnectInfoTmp_(com, mac);
      // ERR_COMMON when the MAC has no entry.
      return info == null ? ERR_COMMON : info->sockNo;
    }

    /// <summary>
    /// Connects to the sensor's ip and port; returns the new socket number, also written to
    /// sensorInfo, or ERR_COMMON.
    /// </summary>
    private unsafe int StartTCP_(MscCom* com, SENSOR_INFO* sensorInfo, int sensorVer)
    {
      Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
      try
      {
        IAsyncResult connecting = socket.BeginConnect(ToIPAddress(&sensorInfo->ip), (int)sensorInfo->port, null, null);
        // Waits at most CONNECT_TIMEOUT ms; a slow connect closes the socket and returns
        // ERR_COMMON.
        if (!connecting.AsyncWaitHandle.WaitOne(CONNECT_TIMEOUT))
        {
          socket.Close();
          return ERR_COMMON;
        }
        // EndConnect throws when the connect failed, which lands in the catch below.
        socket.EndConnect(connecting);
      }
      catch (Exception)
      {
        socket.Close();
        return ERR_COMMON;
      }
      // Disables Nagle's algorithm so small commands go out without delay.
      socket.NoDelay = true;
      // Numbers come from the counter, so a reconnect gets a new number.
      int sockNo = com->nextSockNo++;
      lock (tcpSockets)
      {
        tcpSockets[sockNo] = socket;
      }
      sensorInfo->sockNo = sockNo;
      // Remembers the port of the latest successful connect for GetPortNo_.
      com->portNo = (int)sensorInfo->port;
      return sockNo;
    }

    private unsafe int StopTCP_(MscCom* com, int sockNo)
    {
      Socket socket = TcpSocket(sockNo);
      if (socket == null)
      {
        return ERR_COMMON;
      }
      // Removal takes the same lock as the snapshot in GetSocketNoDataRecved_.
      lock (tcpSockets)
      {
        tcpSockets.Remove(sockNo);
      }
      socket.Close();
      return 0;
    }

    private unsafe int StopAllTCP_(MscCom* com)
    {
      // Iterates a copy of the keys because StopTCP_ removes entries.
      foreach (int sockNo in new List<int>(tcpSockets.Keys))
      {
        StopTCP_(com, sockNo);
      }
      return 0;
    }

    private unsafe int GetPortNo_(MscCom* com)
    {
      return com->portNo;
    }

    private unsafe int GetConnectNumber_(MscCom* com)
    {
      // Counts open TCP sockets, not connect-info entries.
      return tcpSockets.Count;
    }

    private unsafe bool IsConnectTcp_(MscCom* com, int sockNo)
    {
      Socket socket = TcpSocket(sockNo);
      // A socket recorded in errorSockNo counts as down even while the Socket still reports
      // Connected.
      return socket != null && socket.Connected && com->errorSockNo != sockNo;
    }

    private unsafe int SetNewIPAddress_(MscCom* com, sbyte* sensorMacAddress, IP_ADDRESS* newIP, int* ipCount)
    {
      IP_ADDRESS subnet = new IP_ADDRESS();
      IP_ADDRESS gateway = new IP_ADDRESS();
      return SetNewIPAddress_(com, sensorMacAddress, newIP, ipCount, &subnet, &gateway, 0);
    }

    /// <summary>
    /// Picks the next unused address of the NIC's subnet (subnet mask 255.255.255.0) and sends it
    /// to the sensor of that MAC.
    /// </summary>
    private unsafe int SetNewIPAddress_(MscCom* com, sbyte* sensorMacAddress, IP_ADDRESS* newIP, int* ipCount, IP_ADDRESS* newSubnet, IP_ADDRESS* newGateway, int TFver)
    {
      *newIP = com->nic;
      do
      {
        // Steps the last octet through 1 to 254, wrapping 254 to 1 (254 % 254 + 1); with the NIC
        // at x.x.x.10 and .11 held by an entry, the result is .12.
        newIP->c[3] = (byte)(newIP->c[3] % 254 + 1);
      } while (newIP->c[3] == com->nic.c[3] || IsIPAddressUsed_(com, *newIP));
      newSubnet->c[0] = newSubnet->c[1] = newSubnet->c[2] = 255;
      newSubnet->c[3] = 0;
      // TickCount is in milliseconds and is stored as uint.
      com->timeOfSendARP = (uint)Environment.TickCount;
      *ipCount = 1;
      // A send failure gives ERR_COMMON, success 0.
      return SendIPSetting(CMD_SET_STATIC_IP, sensorMacAddress, newIP, newSubnet, newGateway, TFver, 0);
    }

    private unsafe int SetStaticIPAddress_(MscCom* com, sbyte* sensorMacAddress, IP_ADDRESS* newIP, int* ipCount, IP_ADDRESS* newSubnet, IP_ADDRESS* newGateway, int TFver)
    {
      *ipCount = 1;
      // Sends the caller's address unchanged, with saveFlg 0.
      return SendIPSetting(CMD_SET_STATIC_IP, sensorMacAddress, newIP, newSubnet, newGateway, TFver, 0);
    }

    private unsafe int SetEtherStaticIP_(MscCom* com, sbyte* sensorMacAddress, IP_ADDRESS* newIP, int* ipCount, IP_ADDRESS* newSubnet, IP_ADDRESS* newGateway, int TFver, int saveFlg)
    {
      *ipCount = 1;
      // Uses the Ether command and passes saveFlg through.
      return SendIPSetting(CMD_SET_ETHER_STATIC_IP, sensorMacAddress, newIP, newSubnet, newGateway, TFver, saveFlg);
    }

    /// <summary>
    /// Data: the sensor's MAC as text (20 bytes), ip, subnet mask, gateway (4 each), TFver and
    /// saveFlg (4 each).
    /// </summary>
    private unsafe int SendIPSetting(int commandID, sbyte* mac, IP_ADDRESS* ip, IP_ADDRESS* subnet, IP_ADDRESS* gateway, int TFver, int saveFlg)
    {
      // 20 + 3×4 + 2×4 = 40 bytes, so the packet is 52 bytes with its header.
      byte* data = stackalloc byte[40];
      for (int i = 0; i < 20; i++)
      {
        // Copies all 20 bytes, so mac must point to at least 20 readable bytes.
        data[i] = (byte)mac[i];
      }
      *(IP_ADDRESS*)(data + 20) = *ip;
      *(IP_ADDRESS*)(data + 24) = *subnet;
      *(IP_ADDRESS*)(data + 28) = *gateway;
      *(int*)(data + 32) = TFver;
      *(int*)(data + 36) = saveFlg;
      // Only 0 or ERR_COMMON comes back; the byte count is dropped.
      return SendUdp(Packet(commandID, 0, data, 40)) < 0 ? ERR_COMMON : 0;
    }

    private unsafe int SendInitialConnectMsg_(MscCom* com)
    {
      // Sends the header-only search request to the UDP target; replies come back through the UDP
      // receive path.
      return SendUdp(Packet(CMD_GET_INFO, 0, null, 0)) < 0 ? ERR_COMMON : 0;
    }

    private unsafe int GetMSCCommandHeaderInfo_(MscCom* com, MSC_COMMAND_HEADER* header, int* commandID, int* dataLength, int* flag)
    {
      *commandID = header->commandID;
      *dataLength = header->dataLength;
      *flag = header->flag;
      return 0;
    }

    private unsafe int RestartUDP_(MscCom* com)
    {
      // The old socket must be closed first, because CreateUDPOfInitialConnect_ returns early
      // while one exists.
      StopUDP_(com);
      return CreateUDPOfInitialConnect_(com);
    }

    private unsafe sbyte* GetMyMacAddress_(MscCom* com)
    {
      // Returns a pointer into the unmanaged block, valid until it is freed.
      return com->myMac;
    }

    private unsafe int SetConnectInfoTmp_(MscCom* com, CONNECT_STATE state, SENSOR_INFO* info, int sensorVer)
    {
      // An entry with the same MAC is updated in place rather than added twice.
      CONNECT_INFO* entry = FindConnectInfo(com, (sbyte*)info->macAddress);
      if (entry == null)
      {
        if (com->connectInfoCount == MscCom.CONNECT_INFO_MAX)
        {
          return ERR_COMMON;
        }
        // Appends at the end; with 8 entries already live, the call returns ERR_COMMON and nothing
        // changes.
        entry = &com->connectInfo[com->connectInfoCount++];
      }
      entry->state = state;
      entry->sensorVer = sensorVer;
      // The whole SENSOR_INFO is copied, so the caller's buffer can be reused.
      entry->info = *info;
      return 0;
    }

    private unsafe void* GetNewConnectInfoTmp_(MscCom* com)
    {
      // Returns the last slot, which holds the newest addition only until a removal moves another
      // entry there.
      return com->connectInfoCount == 0 ? null : &com->connectInfo[com->connectInfoCount - 1].info;
    }

    private unsafe void* GetConnectInfoTmp_(MscCom* com, CONNECT_STATE state)
    {
      // Returns the first entry in table order that has this state.
      for (int i = 0; i < com->connectInfoCount; i++)
      {
        if (com->connectInfo[i].state == state)
        {
          return &com->connectInfo[i].info;
        }
      }
      return null;
    }

    private unsafe void* GetConnectInfoTmp_(MscCom* com, sbyte* mac)
    {
      CONNECT_INFO* entry = FindConnectInfo(com, mac);
      return entry == null ? null : &entry->info;
    }

    private unsafe void* GetConnectInfoTmp_(MscCom* com, CONNECT_STATE state, sbyte* mac)
    {
      CONNECT_INFO* entry = FindConnectInfo(com, mac);
      // Null both for an unknown MAC and for a known MAC in another state.
      return entry == null || entry->state != state ? null : &entry->info;
    }

    private unsafe CONNECT_INFO* FindConnectInfo(MscCom* com, sbyte* mac)
    {
      for (int i = 0; i < com->connectInfoCount; i++)
      {
        if (SameBytes(com->connectInfo[i].info.macAddress, mac, 20))
        {
          return &com->connectInfo[i];
        }
      }
      return null;
    }

    private unsafe int RemoveConnectInfoTmp_(MscCom* com, sbyte* mac)
    {
      CONNECT_INFO* entry = FindConnectInfo(com, mac);
      if (entry == null)
      {
        return ERR_COMMON;
      }
      *entry = com->connectInfo[--com->connectInfoCount];
      return 0;
    }

    private unsafe bool IsIPAddressUsed_(MscCom* com, IP_ADDRESS ip)
    {
      for (int i = 0; i < com->connectInfoCount; i++)
      {
        IP_ADDRESS* used = &com->connectInfo[i].info.ip;
        // Compares all four octets at once as one uint.
        if (*(uint*)used->c == *(uint*)ip.c)
        {
          return true;
        }
      }
      return false;
    }

    private unsafe int CheckStateOfConnectInfoTmp_(MscCom* com, CONNECT_STATE state)
    {
      int count = 0;
      for (int i = 0; i < com->connectInfoCount; i++)
      {
        if (com->connectInfo[i].state == state)
        {
          count++;
        }
      }
      return count;
    }

    private unsafe bool IsThereConnectingSensor_(MscCom* com)
    {
      // True when at least one entry is in a state other than NONE.
      return com->connectInfoCount > CheckStateOfConnectInfoTmp_(com, CONNECT_STATE.NONE);
    }

    private unsafe uint GetTimeOfSendARP_(MscCom* com)
    {
      return com->timeOfSendARP;
    }

    private unsafe int GetErrorSockNo_(MscCom* com)
    {
      return com->errorSockNo;
    }

    private unsafe int SendBroadCastUdp_(MscCom* com, int commandId, sbyte* sendData, int sendSize)
    {
      // sendData may be null only with sendSize 0.
      return SendUdp(Packet(commandId, 0, (byte*)sendData, sendSize)) < 0 ? ERR_COMMON : 0;
    }

    private unsafe int CreateUDPOfInitialConnect_(MscCom* com)
    {
      if (udpSocket != null)
      {
        return 0;
      }
      // Bound to any local address on a port the system picks; EnableBroadcast allows a broadcast
      // target address.
      udpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
      udpSocket.EnableBroadcast = true;
      udpSocket.Bind(new IPEndPoint(IPAddress.Any, 0));
      return 0;
    }

    private unsafe int StopUDP_(MscCom* com)
    {
      if (udpSocket != null)
      {
        udpSocket.Close();
        udpSocket = null;
      }
      return 0;
    }

    /// <summary>
    /// Takes the local address to use and the MAC of the interface that holds it.
    /// </summary>
    private unsafe int UpdateMscNicInfo_(MscCom* com, IP_ADDRESS* ip)
    {
      com->nic = *ip;
      IPAddress address = ToIPAddress(ip);
      // Stays all zero when no interface matches, giving 00-00-00-00-00-00.
      byte[] mac = new byte[6];
      // Scans every interface; when several hold the address, the last one with a 6-byte MAC wins.
      foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
      {
        foreach (UnicastIPAddressInformation unicast in nic.GetIPProperties().UnicastAddresses)
        {
          if (unicast.Address.Equals(address) && nic.GetPhysicalAddress().GetAddressBytes().Length == 6)
          {
            mac = nic.GetPhysicalAddress().GetAddressBytes();
          }
        }
      }
      // BitConverter.ToString gives 17 characters such as 00-00-00-00-00-00, which are lowercased
      // here.
      byte[] text = Encoding.ASCII.GetBytes(BitConverter.ToString(mac).ToLowerInvariant());
      for (int i = 0; i < 20; i++)
      {
        // The 17 characters are followed by NUL bytes up to 20.
        com->myMac[i] = i < text.Length ? (sbyte)text[i] : (sbyte)0;
      }
      return 0;
    }
  }
}
