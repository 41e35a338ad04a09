/*
 * Exercises the sensor connection classes directly, reaching their private model and connection
 * objects by reflection through Link. Some tests open a loopback listener that plays the sensor's
 * side and write hand-built frames from Frame to it. Others connect to the simulated sensor's
 * command port. Each test disposes its VisionComm in a using block, and the one that changes the
 * run mode puts it back in finally.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Omron.Evtarel.Modules.SmartMotion.Communicate;
using SensingSoftwareSim;
using Xunit;

namespace Tests
{
    public class CommunicationTests
    {
        private const BindingFlags Inner = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// The connection object behind a VisionComm.
        /// </summary>
        private static object Link(VisionComm comm)
        {
            // Two reflection hops: VisionComm's private model field, then that object's private
            // comm field. A renamed field makes GetField return null, and the next call on it
            // throws.
            object model = typeof(VisionComm).GetField("model", Inner).GetValue(comm);
            return model.GetType().GetField("comm", Inner).GetValue(model);
        }

        /// <summary>
        /// A frame as the sensor sends it: command id, data length, flag, data.
        /// </summary>
        private static byte[] Frame(int command, byte[] data)
        {
            // A twelve-byte header of three ints in the machine's byte order, then the data. For
            // example, Frame(0x2200, new byte[32]) gives 12 + 32 = 44 bytes, with 32 in the length
            // field and the flag as four zero bytes.
            return BitConverter.GetBytes(command).Concat(BitConverter.GetBytes(data.Length)).Concat(new byte[4]).Concat(data).ToArray();
        }

        [Fact]
        public void ConnectingWhereNothingListensGivesAConnectError()
        {
            int port = Device.FreePort();
            using (VisionComm comm = new VisionComm("FQ2-S"))
            {
                // Nothing accepts on the port just released by FreePort, so the connect is
                // expected to fail with the connect error code. The object should then stay
                // disconnected and answer a measurement query with -2.
                Assert.Equal(CommErr.ErrmComConnect, comm.ConnectSensor(new byte[] { 127, 0, 0, 1 }, port, new byte[4], null));
                Assert.False(comm.IsConnect());
                Assert.Equal(-2, comm.MeasureItemJudge(0));
            }
        }

        [Fact]
        public void DisplayImageSentAgainAfterARestartArrivesWhole()
        {
            // Port 0 lets the system pick a free loopback port, and this listener then acts as the
            // sensor.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            using (VisionComm comm = new VisionComm("FQ2-S"))
            {
                object link = Link(comm);
                byte[] delivered = null;
                // Copies only the first size bytes of the buffer, so the assertion sees just what
                // the callback reported. CreateDelegate recasts the lambda to the private
                // property's own delegate type.
                Action<VisionComm, byte[], int> received = (sender, data, size) => delivered = data.Take(size).ToArray();
                PropertyInfo method = link.GetType().GetProperty("dispDataMethod", Inner);
                method.SetValue(link, Delegate.CreateDelegate(method.PropertyType, received.Target, received.Method));
                // Selects the connection object's own ConnectSensor overload by its parameter
                // types and calls it directly, bypassing VisionComm.
                link.GetType().GetMethod("ConnectSensor", Inner, null, new[] { typeof(byte[]), typeof(int), typeof(DisConnectDelegate) }, null)
                    .Invoke(link, new object[] { new byte[] { 127, 0, 0, 1 }, ((IPEndPoint)listener.LocalEndpoint).Port, null });
                using (TcpClient sensor = listener.AcceptTcpClient())
                {
                    // Uses bytes 0 to 63, so any shifted, missing or repeated byte changes the
                    // compared array.
                    byte[] image = Enumerable.Range(0, 64).Select(i => (byte)i).ToArray();
                    // Builds one stream of four frames. The first carries the image length (64)
                    // plus four zero bytes, then come a 32-byte 0x2200 frame and an empty 0x7014
                    // frame, and last the 0x2200 frame with the image. The first delivery must
                    // equal the 64 image bytes, not the earlier 32.
                    byte[] frames = Frame(0x7010, BitConverter.GetBytes(image.Length).Concat(new byte[4]).ToArray())
                        .Concat(Frame(0x2200, new byte[32])).Concat(Frame(0x7014, new byte[0])).Concat(Frame(0x2200, image)).ToArray();
                    sensor.GetStream().Write(frames, 0, frames.Length);
                    Assert.True(Device.Eventually(() => delivered != null));
                    Assert.Equal(image, delivered);
                }
            }
            listener.Stop();
        }

        [Fact]
        public void PortsAreRefusedUntilTheMonitorStarts()
        {
            using (VisionComm comm = new VisionComm("FQ2-S"))
            {
                // The run mode read into before is restored in finally, whatever the asserts do.
                Assert.Equal(0, comm.ConnectSensor(new byte[] { 127, 0, 0, 1 }, Sensor.CommandPort, new byte[4], null));
                RunMode before;
                Assert.Equal(0, comm.GetRunMode(out before));
                try
                {
                    Assert.Equal(0, comm.SetRunMode(RunMode.Run));
                    int[] value;
                    // After the switch to Run, reading the I/O data is expected to be refused with
                    // -1.
                    Assert.Equal(-1, comm.GetIOData(out value));
                }
                finally
                {
                    // The result is not asserted, so a failed restore cannot replace an assertion
                    // failure from the try block.
                    comm.SetRunMode(before);
                }
            }
        }

        [Fact]
        public void FailingSceneChangeWithARepeatPendingEndsQuietly()
        {
            using (VisionComm comm = new VisionComm("FQ2-S"))
            {
                object link = Link(comm);
                MethodInfo changeScene = link.GetType().GetMethod("ChangeSceneThread", Inner);
                int calls = 0;
                // The callback counts its calls, re-enters ChangeSceneThread only on the first
                // call, and throws on every call.
                link.GetType().GetProperty("changeSceneMethod", Inner).SetValue(link, (ChangeSceneDelegate)((sender, sceneNo) =>
                {
                    if (++calls == 1)
                    {
                        changeScene.Invoke(link, null);
                    }
                    throw new InvalidOperationException();
                }));
                // Trace: the outer call runs the callback (calls = 1), which re-enters
                // ChangeSceneThread. That inner call runs the callback again (calls = 2), which
                // throws, and then the first callback throws too. The test expects neither
                // exception to escape through Invoke, exactly two calls, and reChangeScene to end
                // false.
                changeScene.Invoke(link, null);
                Assert.Equal(2, calls);
                Assert.False((bool)link.GetType().GetField("reChangeScene", Inner).GetValue(link));
            }
        }
    }
}
