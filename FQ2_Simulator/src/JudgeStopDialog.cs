using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FQ_ControlResources.Properties;

namespace FQ2_Simulator
{
    /// <summary>
    /// Shown when continuous measurement meets the watched judge: OK moves the image to the chosen
    /// folder (MoveDstFolder) and goes on, Abort stops, Ignore goes on.
    /// </summary>
    public class JudgeStopDialog : Form
    {
        private readonly TextBox txtDstFolder = new TextBox();
        private readonly string srcFolder;

        /// <summary>
        /// judge is compared only with DECISION_OK, so every other value is shown as NG. srcFolder
        /// is the image's current folder and is used only to refuse a move onto itself.
        /// </summary>
        public JudgeStopDialog(string fileName, int judge, string dstFolder, string srcFolder)
        {
            this.srcFolder = srcFolder;
            Label lblMessage = new Label();
            Label lblMoveTo = new Label();
            Button btnBrowse = new Button();
            Text = Resources.Simulator_JudgeMonitorTitle;
            ClientSize = new Size(420, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            lblMessage.Text = Resources.Simulator_JudgeMonitor1 + " " + fileName + " : "
                + (judge == (int)SensorDecisionDefine.DECISION_OK ? "OK" : "NG") + "\n" + Resources.Simulator_JudgeMonitor2;
            lblMessage.SetBounds(12, 12, 396, 40);
            lblMoveTo.Text = Resources.Simulator_JudgeMonitorMoveImageTo;
            lblMoveTo.SetBounds(12, 60, 396, 18);
            txtDstFolder.Text = dstFolder;
            txtDstFolder.SetBounds(12, 80, 360, 20);
            btnBrowse.Text = "...";
            btnBrowse.SetBounds(378, 78, 30, 23);
            btnBrowse.Click += btnBrowse_Click;
            Controls.AddRange(new Control[] { lblMessage, lblMoveTo, txtDstFolder, btnBrowse });
            // DialogResult.None keeps this button from closing the form. btnMove_Click sets OK
            // itself, and only after the folder passes its checks.
            AddButton(Resources.Simulator_JudgeMonitorBtn1, DialogResult.None, 12).Click += btnMove_Click;
            AddButton(Resources.Simulator_JudgeMonitorBtn0, DialogResult.Abort, 150);
            // As CancelButton, this button is clicked by Esc, so escaping carries on without
            // moving the image.
            CancelButton = AddButton(Resources.Simulator_JudgeMonitorBtn2, DialogResult.Ignore, 288);
        }

        /// <summary>
        /// The folder the image is moved to.
        /// </summary>
        public string MoveDstFolder
        {
            get { return txtDstFolder.Text; }
        }

        private Button AddButton(string text, DialogResult result, int x)
        {
            Button button = new Button();
            button.Text = text;
            button.DialogResult = result;
            button.SetBounds(x, 114, 120, 26);
            Controls.Add(button);
            return button;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folderBrowser = new FolderBrowserDialog())
            {
                // The browser opens on whatever is currently typed in the box.
                folderBrowser.SelectedPath = txtDstFolder.Text;
                if (folderBrowser.ShowDialog(this) == DialogResult.OK)
                {
                    txtDstFolder.Text = folderBrowser.SelectedPath;
                }
            }
        }

        /// <summary>
        /// The image can only move to an existing folder other than its own; otherwise the dialog
        /// says so and stays open.
        /// </summary>
        private void btnMove_Click(object sender, EventArgs e)
        {
            // Directory.Exists is checked first, so GetFullPath(MoveDstFolder) runs only for an
            // existing folder. Trailing separators are trimmed, so "C:\img\" and "C:\img" count as
            // the same folder.
            if (!Directory.Exists(MoveDstFolder) || Path.GetFullPath(MoveDstFolder).TrimEnd('/', '\\') == Path.GetFullPath(srcFolder).TrimEnd('/', '\\'))
            {
                MessageBox.Show(Resources.Simulator_JudgeMonitorMoveErr0, Resources.Simulator_MsgBoxTitleError);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
