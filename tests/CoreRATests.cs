using System.ComponentModel;
using System.IO;
using Omron.FQ_Control;
using Xunit;

namespace Tests
{
    public class CoreRATests
    {
        private static CoreRA Connected(out bool started)
        {
            Device.Sensor.ToString();
            CoreRA core = new CoreRA(new Container());
            bool raised = false;
            core.ProcessStarted += sender => raised = true;
            core.ConnectStart("127.0.0.1");
            Assert.True(Device.Eventually(() => raised && core.IsConnected));
            started = raised;
            return core;
        }

        [Fact]
        public void ConnectRaisesProcessStarted()
        {
            bool started;
            CoreRA core = Connected(out started);
            Assert.True(started);
            Assert.True(core.IsConnected);
        }

        [Fact]
        public void ReMeasureOfABrightImageSucceeds()
        {
            bool started;
            CoreRA core = Connected(out started);
            Assert.Equal(0, core.ReMeasure(Device.Image(220)));
            Assert.True(Device.Eventually(() => Device.Sensor.Judge == 0));
        }

        [Fact]
        public void SavedSceneLoadsBack()
        {
            bool started;
            CoreRA core = Connected(out started);
            string folder = Path.GetDirectoryName(Device.Image(0));
            string loaded = Path.Combine(folder, "in.scn"), saved = Path.Combine(folder, "out.scn");
            File.WriteAllBytes(loaded, new byte[] { 1, 2, 3, 4, 5 });
            Assert.Equal(0, core.LoadScene(3, loaded));
            Assert.Equal(0, core.SaveScene(3, saved));
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, File.ReadAllBytes(saved));
            Assert.Equal(0, core.LoadScene(3, saved));
        }

        [Fact]
        public void LoadOfAMissingFileFails()
        {
            bool started;
            CoreRA core = Connected(out started);
            Assert.NotEqual(0, core.LoadScene(0, Path.Combine(Path.GetTempPath(), "no such scene.scn")));
        }
    }
}
