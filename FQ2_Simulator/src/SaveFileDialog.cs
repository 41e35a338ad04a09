/*
 * A modal form that lets the user choose which kind of sensor data to save, a data number for
 * single scene, calibration or dictionary items, and a target file path. The constructor localizes
 * the labels, clamps the incoming scene and calibration numbers into 0..31, fills in the default
 * path for scene data and creates the per-type folders under the user's Personal (Documents)
 * folder. Changing the radio selection updates saveFileType and resets the path to that type's
 * default, and the "..." button opens a system save dialog filtered to the type's extension. OK
 * checks the path, asks before overwriting an existing file, then stores the path and closes with
 * DialogResult.OK so the caller can read SaveFileType, SaveFileName and the number properties.
 */
using System;
using System.Windows.Forms;
using System.IO;
using FQ_ControlResources.Properties;

namespace FQ2_Simulator
{
    public partial class SaveFileDialog : System.Windows.Forms.Form
    {

        /// <summary>
        /// Valid data numbers run from 0 to maxDataNum - 1, that is 0..31, which matches the
        /// Maximum of 31 the designer gives each NumericUpDown.
        /// </summary>
        private int maxDataNum = 32;
        /// <summary>
        /// Starts as SCNDATA to match rdoSceneData being checked by the designer; CreateDefaultPath
        /// reads this field, so the constructor's first default path is a scene path.
        /// </summary>
        private SAVEDATATYPE saveFileType = SAVEDATATYPE.SCNDATA;
        /// <summary>
        /// Stays empty until OK is accepted, so it is still empty after Cancel.
        /// </summary>
        private string saveFileName   = string.Empty;
        /// <summary>
        /// Names the per-sensor subfolder under SDCard used by both CreateSaveFolder and
        /// CreateDefaultPath.
        /// </summary>
        private string sensorName     = string.Empty;

        /// <summary>
        /// Values start at 1. Each of the first eight pairs with one radio button, one extension
        /// and one subfolder; OTHER is set only when no radio button is checked.
        /// </summary>
        public enum SAVEDATATYPE : int
        {
            SCNDATA = 1,
            SGPDATA,
            CLBDATA,
            CGPDATA,
            DICDATA,
            DGPDATA,
            SYDDATA,
            BKDDATA,
            OTHER
        };

		/// <summary>
		/// Runs only the designer setup: labels are not localized, sensorName stays empty, no
		/// default path is filled in and no folders are created.
		/// </summary>
		public SaveFileDialog()
		{
			InitializeComponent();
		}

        public SaveFileDialog(int currentSceneNo, int currentCalibDataNo, string sensorName)
        {
            InitializeComponent();
            rdoSceneData.Text = Resources.Simulator_SaveSceneData;
            rdoSceneGroupData.Text = Resources.Simulator_SaveScenegroupData;
            rdoCalibData.Text = Resources.Simulator_SaveCalibrationData;
            rdoCalibGroupData.Text = Resources.Simulator_SaveCalibrationGroupData;
            rdoDicData.Text = Resources.Simulator_SaveDictionaryData;
            rdoDicGroupData.Text = Resources.Simulator_SaveDictionaryGroupData;
            rdoSystemData.Text = Resources.Simulator_SaveSystemData;
            rdoBKD.Text = Resources.Simulator_SaveBackupData;
            grpSaveItem.Text = Resources.Simulator_SaveTarget;
            grpSavePath.Text = Resources.Simulator_SaveDestination;
            lblFileName.Text = Resources.Simulator_SaveFileName;
            btnOK.Text = Resources.Common_MenuOK;
            btnCancel.Text = Resources.Common_MenuCancel;
            this.sensorName = sensorName;

            // The designer already checks rdoSceneData before the handler is attached, so the
            // enable states of the three number boxes are set by hand here instead of through
            // rdoSaveType_CheckedChanged.
            rdoSceneData.Checked = true;
            numSceneNo.Enabled = true;
            numCalibDataNo.Enabled = false;
            numDicDataNo.Enabled = false;
            
            // Setting NumericUpDown.Value outside its Minimum..Maximum throws, so out-of-range
            // input falls back to 0; for example 5 stays 5, while 40 or -1 becomes 0.
            if ((currentSceneNo >= 0) && (currentSceneNo <= (maxDataNum - 1)))
            {
                numSceneNo.Value = currentSceneNo;
            }
            else
            {
                numSceneNo.Value = 0;
            }
            if ((currentCalibDataNo >= 0) && (currentCalibDataNo <= (maxDataNum - 1)))
            {
                numCalibDataNo.Value = currentCalibDataNo;
            }
            else
            {
                numCalibDataNo.Value = 0;
            }
            // There is no incoming dictionary number, so it always starts at 0.
            numDicDataNo.Value = 0;

            // saveFileType is still SCNDATA here, so this yields <Personal>\OMRON
            // FQ\SDCard\<sensorName>\SCN\Scene.scn.
            txtFilePath.Text = this.CreateDefaultPath(sensorName);

            this.CreateSaveFolder(sensorName);
        }

        /// <summary>
        /// Tracks the radio selection live, so it can be read before OK as well.
        /// </summary>
        public SAVEDATATYPE SaveFileType
        {
            get
            {
                return saveFileType;
            }
        }
        public string SaveFileName
        {
            get
            {
                return saveFileName;
            }
        }
        /// <summary>
        /// NumericUpDown values are decimal; the range 0..31 always fits in an int.
        /// </summary>
        public int SceneNo
        {
            get
            {
                return Convert.ToInt32(numSceneNo.Value);
            }
        }
        public int CalibDataNo
        {
            get
            {
                return Convert.ToInt32(numCalibDataNo.Value);
            }
        }
        public int DicDataNo
        {
            get
            {
                return Convert.ToInt32(numDicDataNo.Value);
            }
        }

        /// <summary>
        /// Picks the filter and the expected extension from saveFileType, seeds the system dialog
        /// with the folder and file name from txtFilePath, and on OK writes the chosen path back;
        /// Cancel leaves the path unchanged.
        /// </summary>
        private void ShowSaveFileDialog()
        {
            string extension = string.Empty;
            if (saveFileType == SAVEDATATYPE.SCNDATA)
            {
                sfdFilePathSetting.Filter = Resources.Simulator_SaveSceneData + "(*.scn)|*.scn";
                extension = ".scn";
            }
            else if (saveFileType == SAVEDATATYPE.SGPDATA)
            {
                sfdFilePathSetting.Filter = Resources.Simulator_SaveScenegroupData + "(*.sgp)|*.sgp";
                extension = ".sgp";
            }
            else if (saveFileType == SAVEDATATYPE.CLBDATA)
            {
                sfdFilePathSetting.Filter = Resources.Simulator_SaveCalibrationData + "(*.clb)|*.clb";
                extension = ".clb";
            }
            else if (saveFileType == SAVEDATATYPE.CGPDATA)
            {
                sfdFilePathSetting.Filter = Resources.Simulator_SaveCalibrationGroupData + "(*.cgp)|*.cgp";
                extension = ".cgp";
            }
            else if (saveFileType == SAVEDATATYPE.DICDATA)
            {
                sfdFilePathSetting.Filter = Resources.Simulator_SaveDictionaryData + "(*.dic)|*.dic";
                extension = ".dic";
            }
            else if (saveFileType == SAVEDATATYPE.DGPDATA)
            {
                sfdFilePathSetting.Filter = Resources.Simulator_SaveDictionaryGroupData + "(*.dgp)|*.dgp";
                extension = ".dgp";
            }
            else if (saveFileType == SAVEDATATYPE.SYDDATA)
            {
                sfdFilePathSetting.Filter = Resources.Simulator_SaveSystemData + "(*.syd)|*.syd";
                extension = ".syd";
            }
            else if (saveFileType == SAVEDATATYPE.BKDDATA)
            {
                sfdFilePathSetting.Filter = Resources.Simulator_SaveBackupData + "(*.bkd)|*.bkd";
                extension = ".bkd";
            }
            else
            {
                // OTHER has no extension or filter, so no dialog is shown.
                return;
            }
            sfdFilePathSetting.Title = "FileExplorer";
            sfdFilePathSetting.FilterIndex = 1;
            sfdFilePathSetting.AddExtension = true;
            sfdFilePathSetting.AutoUpgradeEnabled = true;
            // txtFilePath is read-only, so its text is always either a default from
            // CreateDefaultPath or a path chosen here.
            sfdFilePathSetting.InitialDirectory = System.IO.Path.GetDirectoryName(txtFilePath.Text);
            sfdFilePathSetting.FileName = System.IO.Path.GetFileName(txtFilePath.Text);
            
            DialogResult dr = sfdFilePathSetting.ShowDialog();

            if (dr == DialogResult.OK)
            {
                // Appends the extension when it differs from the expected one: "data" becomes
                // "data.scn" and "data.txt" becomes "data.txt.scn".
                if (System.IO.Path.GetExtension(sfdFilePathSetting.FileName) != extension)
                { 
                    sfdFilePathSetting.FileName = sfdFilePathSetting.FileName + extension;
                }
                txtFilePath.Text = sfdFilePathSetting.FileName;
            }
        }

        /// <summary>
        /// Builds the same sensor folder as CreateDefaultPath and creates one subfolder per data
        /// type; Directory.CreateDirectory also creates missing parents and does nothing for
        /// folders that exist.
        /// </summary>
        private void CreateSaveFolder(string sensorName)
        {
            string sensorFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\OMRON FQ\SDCard" + @"\" + sensorName;
            // Any exception from creating the folders is swallowed, so the form still opens.
            try
            {
                System.IO.Directory.CreateDirectory(sensorFolder + @"\" + @"SCN");
                System.IO.Directory.CreateDirectory(sensorFolder + @"\" + @"SGP");
                System.IO.Directory.CreateDirectory(sensorFolder + @"\" + @"CLB");
                System.IO.Directory.CreateDirectory(sensorFolder + @"\" + @"CGP");
                System.IO.Directory.CreateDirectory(sensorFolder + @"\" + @"DIC");
                System.IO.Directory.CreateDirectory(sensorFolder + @"\" + @"DGP");
                System.IO.Directory.CreateDirectory(sensorFolder + @"\" + @"SYD");
                System.IO.Directory.CreateDirectory(sensorFolder + @"\" + @"BKD");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the saveFileType field rather than a parameter, so the field must be updated
        /// before calling; for OTHER the bare sensor folder is returned.
        /// </summary>
        private string CreateDefaultPath(string sensorName)
        {
            string sensorFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\OMRON FQ\SDCard" + @"\" + sensorName;
            string defaultPath = sensorFolder;

            if (saveFileType == SAVEDATATYPE.SCNDATA)
            {
                defaultPath = sensorFolder + @"\" + @"SCN" + @"\" + "Scene.scn";
            }
            else if (saveFileType == SAVEDATATYPE.SGPDATA)
            {
                defaultPath = sensorFolder + @"\" + @"SGP" + @"\" + "SceneGroup.sgp";
            }
            else if (saveFileType == SAVEDATATYPE.CLBDATA)
            {
                defaultPath = sensorFolder + @"\" + @"CLB" + @"\" + "Calibration.clb";
            }
            else if (saveFileType == SAVEDATATYPE.CGPDATA)
            {
                defaultPath = sensorFolder + @"\" + @"CGP" + @"\" + "CalibrationGroup.cgp";
            }
            else if (saveFileType == SAVEDATATYPE.DICDATA)
            {
                defaultPath = sensorFolder + @"\" + @"DIC" + @"\" + "Dictionary.dic";
            }
            else if (saveFileType == SAVEDATATYPE.DGPDATA)
            {
                defaultPath = sensorFolder + @"\" + @"DGP" + @"\" + "DictionaryAll.dgp";
            }
            else if (saveFileType == SAVEDATATYPE.SYDDATA)
            {
                defaultPath = sensorFolder + @"\" + @"SYD" + @"\" + "SensorSys.syd";
            }
            else if (saveFileType == SAVEDATATYPE.BKDDATA)
            {
                defaultPath = sensorFolder + @"\" + @"BKD" + @"\" + "SensorAll.bkd";
            }
            return defaultPath;
        }

        private void btnFilePathSetting_Click(object sender, System.EventArgs e)
        {
            this.ShowSaveFileDialog();
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Resetting DialogResult to None keeps the form open so the user can set a path.
            if (txtFilePath.Text == string.Empty)
            {
                System.Windows.Forms.MessageBox.Show("保存先を選択してください", Resources.Simulator_MsgBoxTitleError);
                this.DialogResult = DialogResult.None;
                return;
            }
            // The designer turns off OverwritePrompt on the system dialog, so this is the only
            // overwrite confirmation.
            if (System.IO.File.Exists(txtFilePath.Text))
            {
                System.Windows.Forms.DialogResult dResult = System.Windows.Forms.MessageBox.Show(Resources.Simulator_JudgeMonitorOverwriteConfirm1 + "\n" + Resources.Simulator_JudgeMonitorOverwriteConfirm2, Resources.Simulator_SaveTitle,
                                                                                                  System.Windows.Forms.MessageBoxButtons.YesNo);

                // Answering No leaves the form open with the same path, so another can be chosen
                // with "...".
                if (dResult == DialogResult.No)
                {
                    return;
                }
            }
            // The only place saveFileName is set, just before closing with OK.
            saveFileName         = txtFilePath.Text;
            this.DialogResult    = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Shared by all eight radio buttons, so it runs both for the button being unchecked and
        /// for the one being checked; each run reads the current state, so both give the same
        /// result.
        /// </summary>
        private void rdoSaveType_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only the single-item types take a number; group, system and backup saves disable all
            // three boxes.
            numSceneNo.Enabled = rdoSceneData.Checked;
            numCalibDataNo.Enabled = rdoCalibData.Checked;
            numDicDataNo.Enabled = rdoDicData.Checked;

            if (rdoSceneData.Checked)
            {
                this.saveFileType = SAVEDATATYPE.SCNDATA;
            }
            else if (rdoSceneGroupData.Checked)
            {
                this.saveFileType = SAVEDATATYPE.SGPDATA;
            }
            else if (rdoCalibData.Checked)
            {
                this.saveFileType = SAVEDATATYPE.CLBDATA;
            }
            else if (rdoCalibGroupData.Checked)
            {
                this.saveFileType = SAVEDATATYPE.CGPDATA;
            }
            else if (rdoDicData.Checked)
            {
                this.saveFileType = SAVEDATATYPE.DICDATA;
            }
            else if (rdoDicGroupData.Checked)
            {
                this.saveFileType = SAVEDATATYPE.DGPDATA;
            }
            else if (rdoSystemData.Checked)
            {
                this.saveFileType = SAVEDATATYPE.SYDDATA;
            }
            else if (rdoBKD.Checked)
            {
                this.saveFileType = SAVEDATATYPE.BKDDATA;
            }
            else
            {
                // Reached only when no radio button is checked.
                this.saveFileType = SAVEDATATYPE.OTHER;
            }

            // Each change of type replaces any path picked through "..." with that type's default.
            txtFilePath.Text = this.CreateDefaultPath(sensorName);
        }
	}
}
