using System.IO;
using Omron.FQ_Control;
using Xunit;

namespace Tests
{
    public class CoreRATests
    {
        [Fact]
        public void ConnectRaisesProcessStarted()
        {
            Assert.True(Device.Connected().IsConnected);
        }

        [Fact]
        public void ReMeasureOfABrightImageSucceeds()
        {
            CoreRA core = Device.Connected();
            Assert.Equal(0, core.ReMeasure(Device.Image(220)));
        }

        [Fact]
        public void ReMeasureOfAFileThatIsNoImageReturnsTheSensorsCode()
        {
            CoreRA core = Device.Connected();
            string path = Device.Image(0);
            File.WriteAllText(path, "no image");
            Assert.Equal(Omron.Evtarel.Modules.SmartMotion.Communicate.CommErr.ErrCameraImageInput, core.ReMeasure(path));
        }

        [Fact]
        public void SavedSceneLoadsBack()
        {
            CoreRA core = Device.Connected();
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
            CoreRA core = Device.Connected();
            Assert.NotEqual(0, core.LoadScene(0, Path.Combine(Path.GetTempPath(), "no such scene.scn")));
        }
    }
}
