using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Omron.FQ_Control;
using Omron.FQDotNet;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The library calls beyond the window's, against the device.
    /// </summary>
    public class LibraryTests
    {
        /// <summary>
        /// Returns a view model whose search has found exactly one sensor, the precondition for the
        /// index-based calls in the tests that use it.
        /// </summary>
        private static SensorViewModel Searched()
        {
            // The result is discarded; the call only reads Device.Sensor, so its getter and any
            // static initialization of Device run before the search starts.
            Device.Sensor.ToString();
            SensorViewModel viewModel = new SensorViewModel();
            viewModel.SearchSensors("127.0.0.1");
            // Exactly one sensor must answer, so index 0 is the only valid index in the tests that
            // follow.
            Assert.True(Device.Eventually(() => viewModel.SensorsInfo.Count == 1));
            return viewModel;
        }

        [Fact]
        public void SearchAndNetworkSettingReachTheSensorOverUdp()
        {
            SensorViewModel viewModel = Searched();
            Assert.Equal("SENSOR0", viewModel.SensorsInfo[0].Name);
            // With one sensor listed, index 1 is out of range and the call throws rather than
            // sending anything.
            Assert.Throws<IndexOutOfRangeException>(() => viewModel.NetworkSetting(1, "127.0.0.1", "255.0.0.0", "0.0.0.0", 0, "127.0.0.1"));
            viewModel.NetworkSetting(0, "127.0.0.1", "255.255.0.0", "127.0.0.254", 0, "127.0.0.1");
            Assert.True(Device.Eventually(() => viewModel.SensorsInfo.Count == 1 && viewModel.SensorsInfo[0].SubnetMask[2] == 0));
            Assert.Equal(new byte[] { 127, 0, 0, 254 }, viewModel.SensorsInfo[0].Gateway);
        }

        [Fact]
        public void IpAutoSettingGivesAnAddressBesideThePcs()
        {
            SensorViewModel viewModel = Searched();
            // An empty index list is rejected with IndexOutOfRangeException.
            Assert.Throws<IndexOutOfRangeException>(() => viewModel.IpAutoSetting(new List<int>(), "127.0.0.1"));
            viewModel.IpAutoSetting(new List<int> { 0 }, "127.0.0.1");
            Assert.True(Device.Eventually(() => viewModel.SensorsInfo.Count == 1 && viewModel.SensorsInfo[0].IPAddress[3] != 1));
        }

        [Fact]
        public void ConnectByIndexMeasureAndDisconnect()
        {
            SensorViewModel viewModel = Searched();
            Assert.Throws<IndexOutOfRangeException>(() => viewModel.Connect(1));
            bool connected = false, runModeChanged = false, updated = false, disconnected = false, completed = false;
            // Handlers are attached before Connect so that no event raised during connection is
            // missed.
            viewModel.Connected += (sender, e) => connected = true;
            viewModel.RunModeChanged += (sender, e) => runModeChanged = true;
            viewModel.DispDataUpdated += (sender, e) => updated = true;
            viewModel.Disconnected += (sender, e) => disconnected = true;
            viewModel.DisconnectCompleted += (sender, e) => completed = true;
            // The picture box size is set before connecting, so the first displayed image is
            // already scaled to 160 by 160.
            viewModel.PictureboxSize = new Size(160, 160);
            viewModel.Connect(0);
            Assert.True(Device.Eventually(() => connected));

            // Reset so that only a RunModeChanged raised by the SetRunMode call below can satisfy
            // the next check.
            runModeChanged = false;
            viewModel.SetRunMode(2);
            Assert.True(Device.Eventually(() => runModeChanged));
            Assert.Equal(1, viewModel.GetRunMode());
            Assert.Equal(0, viewModel.SetMeasureOut(1));
            Assert.Equal(1, viewModel.GetMeasureOut());
            // A measure-out value of 7 is rejected with -1, and the 1 set above stays in place.
            Assert.Equal(-1, viewModel.SetMeasureOut(7));

            Assert.Equal(0, viewModel.ReMeasure(Device.Image(240)));
            Assert.True(Device.Eventually(() => viewModel.Judge == 0));
            // Cleared so that the check after Imaging needs a fresh DispDataUpdated, not one left
            // over from ReMeasure.
            updated = false;
            Assert.Equal(0, viewModel.Imaging());
            // The C# literal " : 240\\line" is the text " : 240\line", so the grey level 240 of
            // the remeasured image must show up in the display text.
            Assert.True(Device.Eventually(() => updated && viewModel.DisplayImage != null && viewModel.DisplayText.Contains(" : 240\\line")));
            Assert.Equal(0, viewModel.MeasureItemJudge(0));
            // Only item 0 exists in this scene, so item 1 gives -1.
            Assert.Equal(-1, viewModel.MeasureItemJudge(1));

            Assert.Equal(0, viewModel.DisconnectSensor());
            // A disconnect has to raise both Disconnected and DisconnectCompleted and leave
            // IsConnected false.
            Assert.True(Device.Eventually(() => disconnected && completed && !viewModel.IsConnected));
        }

        [Fact]
        public void ImageLoggingWritesIfzFilesUnderTheirJudge()
        {
            // A fresh random folder under the temp path ensures the NG folder and its single file
            // come from this test alone.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            SensorViewModel viewModel = new SensorViewModel();
            viewModel.model.LoggingFileItemSetting.LoggingImgFileFullPath = folder;
            // With the total result in use, images are sorted into a subfolder named by the judge,
            // NG for this image.
            viewModel.model.LoggingFileItemSetting.IsUseTotalResult = true;
            viewModel.ImageLoggingFileSave = true;
            Device.Connected(viewModel);
            Assert.Equal(0, viewModel.ReMeasure(Device.Image(20)));
            Assert.True(Device.Eventually(() => Directory.Exists(Path.Combine(folder, "NG")) && Directory.GetFiles(Path.Combine(folder, "NG"), "img_Scn000_*.ifz").Length == 1));
            string image = Directory.GetFiles(Path.Combine(folder, "NG"))[0];
            // The expected length works out to 40 + 1,082,880 = 1,082,920 bytes.
            Assert.Equal(40 + 752 * 480 * 3, new FileInfo(image).Length);
        }

        [Fact]
        public void TrendAndHistogramFollowTheLoggedResults()
        {
            SensorViewModel viewModel = Device.Connected(new SensorViewModel());
            // Both windows are cleared first, so the counts below start from zero.
            viewModel.ClearTrendGraphCallback();
            viewModel.ClearHistoGramCallback();
            Assert.Equal(0, viewModel.TrendGraphWindowInfo.DisplayDataCount);
            foreach (int grey in new[] { 50, 100, 150 })
            {
                Assert.Equal(0, viewModel.ReMeasure(Device.Image(grey)));
                // Counts 1, 2 and 3 follow the greys 50, 100 and 150, so each remeasure has to add
                // exactly one trend record before the next image is sent.
                Assert.True(Device.Eventually(() => viewModel.model.DiskLogger.TrendDataCount == grey / 50));
            }
            viewModel.ChangeTrendGraphCallback(new TRENDGRAPH_WINDOW_INFO(0, new[] { 2, 2, 2 }, new[] { 0, 0, -1 }, new[] { 5, 7, 5 }, new int[3], new bool[3], null));
            Assert.Equal(3, viewModel.TrendGraphWindowInfo.DisplayDataCount);
            // The first line shows the three logged values in order, equal to the grey levels of
            // the images.
            Assert.Equal(new double[] { 50, 100, 150 }, viewModel.TrendGraphWindowInfo.DisplayData[0].Take(3));
            Assert.Equal(new double[] { 0, 0, 0 }, viewModel.TrendGraphWindowInfo.DisplayData[2].Take(3));
            viewModel.ChangeHistoGramCallback(new HISTOGRAM_WINDOW_INFO(0, 2, 0, 6, 0, false, null));
            Assert.Equal(new double[] { 50, 100, 150 }, viewModel.HistogramWindowInfo.DisplayData.Take(3));
            viewModel.ClearTrendGraphCallback();
            // Clearing after data has been logged empties the displayed data again.
            Assert.Equal(0, viewModel.TrendGraphWindowInfo.DisplayDataCount);
        }

        [Fact]
        public void TrendLineSettingsKeepTheirRanges()
        {
            // Each setter keeps a value only inside its range; a value one past the top resets the
            // property, to 1 for LineWidth and to 0 for the rest.
            LINESETTING line = new LINESETTING();
            line.LineWidth = 11;
            line.DataNo = 100000;
            line.MultiDataNo = 100;
            line.GraphVisible = 2;
            line.ItemNo = 3;
            Assert.Equal(new[] { 1, 0, 0, 0, 0 }, new[] { line.LineWidth, line.DataNo, line.MultiDataNo, line.GraphVisible, line.ItemNo });
            // The largest accepted values, 10, 99999, 99 and 1, are kept as set.
            line.LineWidth = 10;
            line.DataNo = 99999;
            line.MultiDataNo = 99;
            line.GraphVisible = 1;
            Assert.Equal(new[] { 10, 99999, 99, 1 }, new[] { line.LineWidth, line.DataNo, line.MultiDataNo, line.GraphVisible });
        }

        [Fact]
        public void ScenesUnitsParametersAndPortsKeepWhatIsSet()
        {
            SensorViewModel viewModel = Device.Connected(new SensorViewModel());
            // The calls below change the sensor name and current scene on the device, so the
            // finally block restores SENSOR0, the name Searched-based tests expect, and scene 0.
            try
            {
                Assert.Equal(0, viewModel.SetSceneTitle(5, "Bottles"));
                // Copying scene 5 to 6 carries its title along, as the next assertion checks.
                Assert.Equal(0, viewModel.CopyScene(5, 6));
                Assert.Equal("Bottles", viewModel.SceneTitle2(6));
                // Scene 99 is refused with a nonzero code and the current scene is left unchanged.
                Assert.NotEqual(0, viewModel.ChangeScene2(99));
                Assert.Equal(0, viewModel.ChangeScene2(6));
                Assert.Equal(6, viewModel.CurrentSceneNo());

                Assert.Equal(-1, viewModel.AssignMeasureItem("no such item"));
                Assert.Equal(0, viewModel.AssignMeasureItem("2DCode"));
                Assert.Equal(0, viewModel.AssignPositionItem("Median"));
                Assert.Equal(0, viewModel.CopyMeasureItem(0));
                // The lists are refreshed before counting, so the counts include the items
                // assigned and copied above.
                viewModel.ReflectItemList();
                Assert.Equal(3, viewModel.MeasureItemCount());
                Assert.Equal(1, viewModel.PositionItemCount());
                Assert.Equal(0, viewModel.TeachMeasureItem(1));
                // With three measure items, index 3 is out of range and gives -1; index 1 is then
                // deleted.
                Assert.Equal(-1, viewModel.DeleteMeasureItem(3));
                Assert.Equal(0, viewModel.DeleteMeasureItem(1));
                int[] figure;
                Assert.NotEqual(0, viewModel.GetOutItemFigureData("no such unit", 0, out figure));

                int number;
                double real;
                // Each parameter written here is read back with its matching getter to check the
                // round trip.
                Assert.Equal(0, viewModel.SetCameraParemeter(7, 42));
                Assert.Equal(0, viewModel.GetCameraParameter(7, out number));
                Assert.Equal(42, number);
                Assert.Equal(0, viewModel.SetMeasItemParemeter(0, 9, 2.5));
                Assert.Equal(0, viewModel.GetMeasItemParameter(0, 9, out real));
                Assert.Equal(2.5, real);

                string name;
                Assert.Equal(0, viewModel.SetSensorName("LINE1"));
                Assert.Equal(0, viewModel.GetSensorName(out name));
                Assert.Equal("LINE1", name);
                // An unknown data name under Logging gives -1, and a known one then round-trips
                // the value 3.
                Assert.Equal(-1, viewModel.SetSystemData("Logging", "no such data", 1));
                Assert.Equal(0, viewModel.SetSystemData("Logging", "dataLogging", 3));
                Assert.Equal(0, viewModel.GetSystemData("Logging", "dataLogging", out number));
                Assert.Equal(3, number);

                // Port access is done between IOMonitorStart and IOMonitorStop.
                Assert.Equal(0, viewModel.IOMonitorStart());
                Assert.Equal(0, viewModel.PutPort("OUT0", 5, 0, 1));
                Assert.Equal(1, viewModel.GetPort("OUT0", 2, 0));
                // Value 2 is refused with -1, while value 1 is accepted above.
                Assert.Equal(-1, viewModel.PutPort("OUT0", 5, 0, 2));
                Assert.Equal(0, viewModel.IOMonitorStop());
                Assert.Equal(0, viewModel.ClearScene(5));
                // Clearing scene 5 keeps its title.
                Assert.Equal("Bottles", viewModel.SceneTitle2(5));
            }
            finally
            {
                viewModel.SetSensorName("SENSOR0");
                viewModel.ChangeScene2(0);
            }
        }
    }
}
