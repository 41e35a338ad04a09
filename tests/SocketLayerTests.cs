/*
 * Tests the PlatformCLR socket layer against a loopback TcpListener, working through pointers into
 * pinned arrays. A command is sent and its framed bytes are checked on the listener side; a framed
 * reply is then written back and read through GetSocketNoDataRecved, RecvMSCCommandHeader and
 * RecvMSCCommandData, in that order. Both the peer closing and a refused connection must come back
 * as negative codes.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using MscCommon;
using Xunit;

namespace Tests
{
    public unsafe class SocketLayerTests
    {
        private const PlatformCLR._SOCKET_TYPE Tcp = PlatformCLR._SOCKET_TYPE._SOCKET_TCP;

        /// <summary>
        /// A SENSOR_INFO block as the socket layer reads it: port, then the four ip octets.
        /// </summary>
        private static byte[] SensorInfo(int port)
        {
            // Only the port at offset 0, in machine byte order, and the octets 127, 0, 0, 1 at
            // offsets 4 to 7 are filled; the rest stays zero.
            byte[] info = new byte[108];
            BitConverter.GetBytes(port).CopyTo(info, 0);
            info[4] = 127;
            info[7] = 1;
            return info;
        }

        private static int Connect(PlatformCLR clr, int port)
        {
            // The array is pinned so the pointer stays valid while StartTCP reads it.
            fixed (byte* info = SensorInfo(port))
            {
                return clr.StartTCP(info, 0);
            }
        }

        private static byte[] ReadExactly(Stream stream, int length)
        {
            byte[] data = new byte[length];
            // Read may return fewer bytes than asked, so reading repeats until length bytes are
            // in.
            for (int got = 0; got < length; )
            {
                got += stream.Read(data, got, length - got);
            }
            return data;
        }

        [Fact]
        public void CommandGoesOutWithHeaderAndReplyComesBackWithFlag()
        {
            // Port 0 lets the system choose a free port, read back from LocalEndpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            using (PlatformCLR clr = new PlatformCLR())
            {
                int sockNo = Connect(clr, ((IPEndPoint)listener.LocalEndpoint).Port);
                Assert.True(sockNo >= 0);
                using (TcpClient peer = listener.AcceptTcpClient())
                {
                    NetworkStream stream = peer.GetStream();
                    int commandID = 0x4001, flag = 0, size = 3;
                    fixed (byte* data = new byte[] { 1, 2, 3 })
                    {
                        Assert.True(clr.SendMSCCommand(Tcp, &sockNo, &commandID, &flag, data, &size) >= 0);
                    }
                    // Twelve header bytes come first: command 0x4001 as 1, 0x40, 0, 0, size 3,
                    // flag 0, all little-endian, then the three data bytes.
                    Assert.Equal(new byte[] { 1, 0x40, 0, 0, 3, 0, 0, 0, 0, 0, 0, 0, 1, 2, 3 }, ReadExactly(stream, 15));

                    // The reply uses the same framing: command 0x4001, length 2, flag 7, then data
                    // 9 and 8.
                    stream.Write(new byte[] { 1, 0x40, 0, 0, 2, 0, 0, 0, 7, 0, 0, 0, 9, 8 }, 0, 14);
                    int total, cmd, length, replyFlag;
                    int[] list = new int[8];
                    fixed (int* sockNoList = list)
                    {
                        // One socket has data waiting, and its number is written into the first
                        // slot of the list.
                        Assert.Equal(1, clr.GetSocketNoDataRecved(Tcp, &total, sockNoList, 1000));
                    }
                    Assert.Equal(sockNo, list[0]);
                    PlatformCLR._SOCKET_TYPE type = Tcp;
                    // The header is read before the data, and its length, 2 here, sets how many
                    // data bytes are read.
                    Assert.Equal(0, clr.RecvMSCCommandHeader(&type, &sockNo, &cmd, &length, &replyFlag));
                    Assert.Equal(new[] { 0x4001, 2, 7 }, new[] { cmd, length, replyFlag });
                    byte[] reply = new byte[2];
                    fixed (byte* recv = reply)
                    {
                        Assert.Equal(2, clr.RecvMSCCommandData(Tcp, &sockNo, recv, &length));
                    }
                    Assert.Equal(new byte[] { 9, 8 }, reply);
                }

                // The peer has closed: the communication library reads -1000 as a lost link.
                int closedTotal;
                int[] none = new int[8];
                fixed (int* sockNoList = none)
                {
                    Assert.Equal(-1000, clr.GetSocketNoDataRecved(Tcp, &closedTotal, sockNoList, 1000));
                }
            }
            listener.Stop();
        }

        [Fact]
        public void RefusedConnectionReturnsAnErrorCode()
        {
            using (PlatformCLR clr = new PlatformCLR())
            {
                // A connection refused on this port returns a negative code instead of a socket
                // number.
                Assert.True(Connect(clr, Device.FreePort()) < 0);
            }
        }
    }
}
