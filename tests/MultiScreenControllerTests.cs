using System.Drawing;
using MultiScreenController;
using Omron.FQ_Control;
using Xunit;

namespace Tests
{
    public class MultiScreenControllerTests
    {
        private static Bitmap picture;

        /// <summary>
        /// The engine runs once a process, so one controller serves every test here.
        /// </summary>
        private static readonly MultiScreenControllerCLR Controller = Start();

        private static MultiScreenControllerCLR Start()
        {
            Device.Sensor.ToString();
            MultiScreenControllerCLR controller = new MultiScreenControllerCLR();
            controller.UpdatePictureEvent += bmp => picture = bmp;
            controller.Startup(752, 480);
            return controller;
        }

        [Fact]
        public void StartupReachesControlModeOneAndMeasurementsReachTheScreen()
        {
            Assert.True(Device.Eventually(() => Controller.ControlMode == 1 && picture != null));
            CoreRA core = Device.Connected();
            int count = Controller.MeasureDispCount;
            Assert.Equal(0, core.ReMeasure(Device.Image(20)));
            Assert.True(Device.Eventually(() => Controller.MeasureDispCount == count + 1));
            Assert.Equal(-1, Controller.TotalJudge);
        }

        [Fact]
        public void TouchReachesTheEngineAtItsPosition()
        {
            Assert.True(Device.Eventually(() => Controller.ControlMode == 1));
            picture = null;
            Controller.pbxMultiScreen_MouseDown(300, 200);
            Assert.True(Device.Eventually(() => picture != null && picture.GetPixel(300, 200).ToArgb() == Color.Yellow.ToArgb()));
        }
    }
}
