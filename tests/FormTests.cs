/*
 * Runs the simulator window's own private handlers and methods through App, which starts one
 * shared window on its own UI thread. The results are checked on the engine screen controller and
 * on labels. Select stands in for the image dialog's OK: it sets the folder and file fields,
 * refreshes the file list and image info, then measures; four tests use it. Because the window is
 * shared, counts are read before acting and compared relatively, and a test that changes
 * judge-stop settings turns them off again.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MultiScreenController;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The window's jobs, run through its own code as the program runs it.
    /// </summary>
    public class FormTests
    {
        private static MultiScreenControllerCLR Screen
        {
            get { return App.Get<MultiScreenControllerCLR>("mscCLR"); }
        }

        /// <summary>
        /// Chooses an image as the image dialog does on OK, and measures it.
        /// </summary>
        private static void Select(string path)
        {
            App.Form.ToString();
            // Sets the fields first, because FileListUpdate and UpdateImageInfo work from them,
            // and only then measures.
            App.Set("directoryPath", Path.GetDirectoryName(path));
            App.Set("fileName", Path.GetFileName(path));
            App.Call("FileListUpdate");
            App.Call("UpdateImageInfo");
            // App.Call returns ReMeasure's result boxed as object, and Equal compares it by value
            // with 0.
            Assert.Equal(0, App.Call("ReMeasure"));
        }

        [Fact]
        public void StartShowsTheEngineScreen()
        {
            App.Form.ToString();
            // The engine screen image arrives asynchronously, so the test polls for it; by then
            // the splash box must be hidden.
            Assert.True(Device.Eventually(() => App.Get<PictureBox>("pbxMultiScreen").Image != null));
            Assert.False(App.Get<PictureBox>("pbxSplash").Visible);
        }

        [Fact]
        public void SelectedImageIsMeasuredAndItsJudgeReachesTheScreen()
        {
            string dark = Device.Image(10, "a.bmp");
            // A non-image file in the same folder must not be counted, so the labels expect image
            // 1 of 1.
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(dark), "notes.txt"), "not an image");
            int count = Screen.MeasureDispCount;
            Select(dark);
            // One measurement adds exactly one to the display count. A grey level of 10 is
            // expected to give a total judge of -1.
            Assert.Equal(count + 1, Screen.MeasureDispCount);
            Assert.Equal(-1, Screen.TotalJudge);
            Assert.Equal("1", App.Text("lblImageNo"));
            Assert.Equal("1", App.Text("lblImageCount"));
        }

        [Fact]
        public void NextAndPreviousWrapAroundTheFolder()
        {
            string first = Device.Image(200, "1.bmp");
            string folder = Path.GetDirectoryName(first);
            File.Copy(first, Path.Combine(folder, "2.bmp"));
            File.Copy(first, Path.Combine(folder, "3.bmp"));
            Select(first);
            int at = int.Parse(App.Text("lblImageNo"));
            for (int step = 1; step <= 3; step++)
            {
                Assert.Equal(0, App.Call("ReMeasureAfter", true));
                // After step s, the expected number is (at + s - 1) % 3 + 1, which moves forward
                // one and wraps 3 to 1. With at = 1, the steps give 2, 3, 1.
                Assert.Equal((at + step - 1) % 3 + 1, int.Parse(App.Text("lblImageNo")));
            }
            Assert.Equal(0, App.Call("ReMeasureBefore", true));
            // Three steps forward return to at, and one step back gives (at + 1) % 3 + 1; for
            // example, 3 when at = 1, and 1 when at = 2.
            Assert.Equal((at + 1) % 3 + 1, int.Parse(App.Text("lblImageNo")));
            Assert.Equal("3", App.Text("lblImageCount"));
        }

        [Fact]
        public void ContinuousMeasurementRunsOnceThroughTheFolder()
        {
            string first = Device.Image(200, "1.bmp");
            string folder = Path.GetDirectoryName(first);
            foreach (string name in new[] { "2.bmp", "3.bmp", "4.bmp" })
            {
                File.Copy(first, Path.Combine(folder, name));
            }
            Select(first);
            int count = Screen.MeasureDispCount;
            App.Call("BeginMeasureContinue");
            // The count is read as soon as the call returns, so all four measurements, one per
            // image, must be done by then, with none past the folder's last image.
            Assert.Equal(count + 4, Screen.MeasureDispCount);
            Assert.True(App.Get<Button>("btnRunningMeasure").Visible);
            Assert.True(App.Get<Button>("btnSelectImage").Enabled);
        }

        [Fact]
        public void JudgeStopPassesJudgesItDoesNotWatch()
        {
            Select(Device.Image(10));
            App.Set("judgeStopEnable", true);
            App.Set("judgeStopTarget", 0);
            // With judge-stop on and target 0, the dark image's judge is expected not to stop, so
            // WatchJudgeStop returns true.
            Assert.Equal(true, App.Call("WatchJudgeStop"));
            // The window is shared with later tests, so the flag is turned off again.
            App.Set("judgeStopEnable", false);
        }

        [Fact]
        public void TouchReachesTheEngineAtItsPosition()
        {
            App.Form.ToString();
            int x = 300, y = 200;
            // Down and up at the same point go straight to the handlers. The test then polls until
            // the pixel under the touch turns yellow, reading it on the window's UI thread through
            // Invoke.
            App.Call("pbxMultiScreen_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            App.Call("pbxMultiScreen_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            Assert.True(Device.Eventually(() =>
                (bool)App.Form.Invoke((System.Func<bool>)(() => ((System.Drawing.Bitmap)App.Get<PictureBox>("pbxMultiScreen").Image).GetPixel(x, y).ToArgb() == System.Drawing.Color.Yellow.ToArgb()))));
        }
    }
}
