using System.Drawing;
using System.Windows.Forms;
using FQ_ControlResources.Properties;

namespace FQ2_SoftwareCommon
{
    /// <summary>
    /// Asks how to end: Yes saves the sensor's settings and closes, No closes, Cancel stays.
    /// </summary>
    public class ExitSimulatorForm : Form
    {
        public ExitSimulatorForm()
        {
            ClientSize = new Size(390, 50);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AddButton(Resources.Simulator_ExitWithSave, DialogResult.Yes, 12);
            AddButton(Resources.Simulator_ExitSimulator, DialogResult.No, 138);
            CancelButton = AddButton(Resources.Common_MenuCancel, DialogResult.Cancel, 264);
        }

        private Button AddButton(string text, DialogResult result, int x)
        {
            Button button = new Button();
            button.Text = text;
            button.DialogResult = result;
            button.SetBounds(x, 12, 114, 26);
            Controls.Add(button);
            return button;
        }
    }
}
