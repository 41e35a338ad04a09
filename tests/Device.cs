using System;
using System.Drawing;
using System.IO;
using System.Threading;
using SensingSoftwareSim;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The simulated sensor the tests drive, started once on its own ports, and images for it.
    /// </summary>
    internal static class Device
    {
        internal static readonly Sensor Sensor = Start();

        private static Sensor Start()
        {
            Sensor sensor = new Sensor();
            sensor.Start(Sensor.CommandPort, Sensor.EnginePort);
            return sensor;
        }

        /// <summary>
        /// A CoreRA connected to the device, once it has raised ProcessStarted.
        /// </summary>
        internal static Omron.FQ_Control.CoreRA Connected()
        {
            Sensor.ToString();
            Omron.FQ_Control.CoreRA core = new Omron.FQ_Control.CoreRA(new System.ComponentModel.Container());
            bool started = false;
            core.ProcessStarted += sender => started = true;
            core.ConnectStart("127.0.0.1");
            Assert.True(Eventually(() => started));
            return core;
        }

        /// <summary>
        /// The view model connected to the device, once it has raised Connected.
        /// </summary>
        internal static Omron.FQDotNet.SensorViewModel Connected(Omron.FQDotNet.SensorViewModel viewModel)
        {
            Sensor.ToString();
            bool connected = false;
            viewModel.Connected += (sender, e) => connected = true;
            viewModel.Connect("127.0.0.1", "0.0.0.0");
            Assert.True(Eventually(() => connected));
            return viewModel;
        }

        /// <summary>
        /// Writes a .bmp of one grey level in a new folder and returns its path.
        /// </summary>
        internal static string Image(int grey, string name = "image.bmp")
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name);
            using (Bitmap bitmap = new Bitmap(64, 48))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.FromArgb(grey, grey, grey));
                bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Bmp);
            }
            return path;
        }

        /// <summary>
        /// A loopback port where nothing listens.
        /// </summary>
        internal static int FreePort()
        {
            System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Waits up to ten seconds for a condition.
        /// </summary>
        internal static bool Eventually(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
            {
                Thread.Sleep(50);
            }
            return condition();
        }
    }
}
