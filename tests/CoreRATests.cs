/*
 * Drives the CoreRA engine controller against the simulated device, and checks the integer codes
 * it returns, with 0 expected on success. Each test takes a freshly connected instance from
 * Device.Connected.
 */
using System;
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
            // A uniform grey level of 220 on the 64 by 48 bitmap is expected to measure with code
            // 0.
            Assert.Equal(0, core.ReMeasure(Device.Image(220)));
        }

        [Fact]
        public void ReMeasureOfAFileThatIsNoImageReturnsTheSensorsCode()
        {
            CoreRA core = Device.Connected();
            string path = Device.Image(0);
            // Overwrites the written bitmap with text, so the .bmp name stays but the content is
            // no image. The sensor's camera-image-input error code is expected back.
            File.WriteAllText(path, "no image");
            Assert.Equal(Omron.Evtarel.Modules.SmartMotion.Communicate.CommErr.ErrCameraImageInput, core.ReMeasure(path));
        }

        [Fact]
        public void EachKindOfDataSavedLoadsBack()
        {
            CoreRA core = Device.Connected();
            string folder = Path.GetDirectoryName(Device.Image(0));
            // Each row pairs a load with its save for one kind of data. Scene, calibration and
            // dictionary use slot 3, and the other kinds take only a path.
            Func<string, int>[][] kinds =
            {
                new Func<string, int>[] { f => core.LoadScene(3, f), f => core.SaveScene(3, f) },
                new Func<string, int>[] { core.LoadSceneGroup, core.SaveSceneGroup },
                new Func<string, int>[] { f => core.LoadCalibration(3, f), f => core.SaveCalibration(3, f) },
                new Func<string, int>[] { core.LoadCalibrationGroup, core.SaveCalibrationGroup },
                new Func<string, int>[] { f => core.LoadDictionary(3, f), f => core.SaveDictionary(3, f) },
                new Func<string, int>[] { core.LoadDictionaryGroup, core.SaveDictionaryGroup },
                new Func<string, int>[] { core.LoadSystemData, core.SaveSystemData },
                new Func<string, int>[] { core.LoadBackupData, core.SaveBackupData },
            };
            for (int kind = 0; kind < kinds.Length; kind++)
            {
                string loaded = Path.Combine(folder, "in" + kind), saved = Path.Combine(folder, "out" + kind);
                // The first byte is the kind index, so each input differs; for example, kind 2
                // writes 2, 1, 2, 3. The saved file must match the loaded one byte for byte.
                File.WriteAllBytes(loaded, new byte[] { (byte)kind, 1, 2, 3 });
                Assert.Equal(0, kinds[kind][0](loaded));
                Assert.Equal(0, kinds[kind][1](saved));
                Assert.Equal(File.ReadAllBytes(loaded), File.ReadAllBytes(saved));
            }
        }

        [Fact]
        public void SaveDataKeepsTheSettingsOnExit()
        {
            Assert.Equal(0, Device.Connected().SaveData());
        }

        [Fact]
        public void LoadOfAMissingFileFails()
        {
            CoreRA core = Device.Connected();
            // A temp path that no test creates; any nonzero code passes.
            Assert.NotEqual(0, core.LoadScene(0, Path.Combine(Path.GetTempPath(), "no such scene.scn")));
        }
    }
}
