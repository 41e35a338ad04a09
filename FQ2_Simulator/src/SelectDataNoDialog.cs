using System;
using System.Drawing;
using System.Windows.Forms;
using FQ_ControlResources.Properties;

namespace FQ2_Simulator
{
    /// <summary>
    /// Asks for the data number to load a scene, calibration or dictionary into.
    /// </summary>
    public class SelectDataNoDialog : Form
    {
        public enum DATATYPE : int
        {
            SCN = 0,
            CLB,
            DIC
        };

        private readonly NumericUpDown numDataNo = new NumericUpDown();

        public SelectDataNoDialog(int dataType, int currentDataNo)
        {
            Label lblDataNo = new Label();
            Button btnOK = new Button();
            Button btnCancel = new Button();
            Text = Resources.Simulator_LoadDestinagion;
            ClientSize = new Size(260, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            lblDataNo.Text = dataType == (int)DATATYPE.CLB ? Resources.Simulator_SaveCalibrationNo
                           : dataType == (int)DATATYPE.DIC ? Resources.Simulator_SaveDictionaryNo
                           : Resources.Simulator_SaveSceneNo;
            lblDataNo.SetBounds(12, 14, 150, 20);
            // The same 32 numbers (0 to 31) as the save dialog offers.
            numDataNo.Maximum = 31;
            numDataNo.Value = Math.Min(Math.Max(currentDataNo, 0), 31);
            numDataNo.SetBounds(170, 12, 78, 20);
            btnOK.Text = Resources.Common_MenuOK;
            btnOK.DialogResult = DialogResult.OK;
            btnOK.SetBounds(92, 46, 75, 23);
            btnCancel.Text = Resources.Common_MenuCancel;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(173, 46, 75, 23);
            Controls.AddRange(new Control[] { lblDataNo, numDataNo, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// The data number to load into.
        /// </summary>
        public int DstDataNo
        {
            get { return Convert.ToInt32(numDataNo.Value); }
            set { numDataNo.Value = value; }
        }
    }
}
