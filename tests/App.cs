using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FQ2_Simulator;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The simulator window, started once as the program starts it (it starts the engine and
    /// connects to the device) and run on its own UI thread; its members are reached by name.
    /// </summary>
    internal static class App
    {
        private static Form1 form;

        private static readonly Lazy<Form1> Started = new Lazy<Form1>(Start);

        internal static Form1 Form
        {
            get { return Started.Value; }
        }

        private static Form1 Start()
        {
            Device.Sensor.ToString();
            Thread ui = new Thread(() =>
            {
                form = new Form1();
                Application.Run(form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Assert.True(Device.Eventually(() => form != null && form.IsHandleCreated));
            Assert.True(Device.Eventually(() => Get<Omron.FQ_Control.CoreRA>("coreRA1").IsConnected
                && Get<MultiScreenController.MultiScreenControllerCLR>("mscCLR").ControlMode == 1
                && Get<PictureBox>("pbxMultiScreen").Visible));
            return form;
        }

        internal static T Get<T>(string field)
        {
            return (T)typeof(Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        internal static void Set(string field, object value)
        {
            Form.Invoke((Action)(() => typeof(Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Form, value)));
        }

        /// <summary>
        /// Calls a method of the window on its UI thread.
        /// </summary>
        internal static object Call(string method, params object[] args)
        {
            return Form.Invoke((Func<object>)(() => typeof(Form1).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args)));
        }

        internal static string Text(string control)
        {
            return (string)Form.Invoke((Func<string>)(() => Get<Control>(control).Text));
        }
    }
}
