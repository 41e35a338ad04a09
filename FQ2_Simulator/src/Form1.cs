/*
 * Runs the main window: it starts a hidden helper executable and a multi-screen controller that
 * draws the device screen into pbxMultiScreen, then connects coreRA1 over the loopback address
 * once the controller reports ControlMode 1. Construction applies the saved UI culture, builds the
 * controls and starts ConnectSimulator asynchronously, so every button handler first checks the
 * connection. The buttons re-measure the images of one folder, either one at a time or in a
 * wrapping continuous run that can pause on a judgment result, and load or save setting files
 * through dialogs. Image navigation shares fileList, fileImageNo, fileImageCount, directoryPath
 * and fileName: FileListUpdate rebuilds them and RefreshImageNoInfo displays them. Closing asks
 * for confirmation, kills the helper process and sends an open or close message to another window,
 * chosen by isCloseSFW.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;

using Omron.FQ_Control;

namespace FQ2_Simulator {
    /// <summary>
    /// Main Form.
    /// </summary>
    public class Form1 : Form {
        /// <summary>
        /// Receives the begin measurement continuation delegate.
        /// </summary>
        public delegate void ConnectSimDelegate();

        /// <summary>
        /// Define USER.
        /// Refer to Win32API definition.
        /// </summary>
        private const int USER = 0x0400;

        /// <summary>
        /// Define WM_TFOPEN.
        /// Send the open message to TF.
        /// </summary>
        private const int WM_TFOPEN = USER + 101;

        /// <summary>
        /// Define WM_SFWCLOSE.
        /// Send the close message to TF.
        /// </summary>
        private const int WM_SFWCLOSE = USER + 103;

        /// <summary>
        /// Define WINNAME_SFW.
        /// Name of the TF.
        /// </summary>
        private const String WINNAME_SFW = "TouchFinder for PC  ";

        /// <summary>
        /// Define EXENAME_SENSINGSIM.
        /// Name of the simulator.
        /// </summary>
        private const String EXENAME_SENSINGSIM = "SensingSoftwareSim";

        /// <summary>
        /// Define WATCH_INTERVAL.
        /// Continuous measurement interval.
        /// </summary>
        private const int WATCH_INTERVAL = 50;

        /// <summary>
        /// Receives the Update picture delegate.
        /// </summary>
        public delegate void UpdatePictureEventHandler(Bitmap bmp);

        /// <summary>
        /// Win32APIの定義。
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        private static extern IntPtr FindWindow(String className, String windowName);

        /// <summary>
        /// Win32APIの定義。
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr wnd, int msg, uint paramW, uint paramL);

        /// <summary>
        /// Container that owns coreRA1, toolTip1, the binding source and timerSplash once
        /// InitializeComponent has built them; Dispose releases it together with those components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pbxMultiScreen;
        private System.Windows.Forms.BindingSource multiScreenControllerCLRBindingSource;
        private System.Windows.Forms.TextBox txtImageFolder;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.MenuStrip menuStrip1;
        /// <summary>
        /// Connection object used for every measurement and file operation. Its IsConnected stays
        /// false until ConnectSimulator calls ConnectStart, and its ProcessStarted event hides the
        /// splash image.
        /// </summary>
        private Omron.FQ_Control.CoreRA coreRA1;
        private System.Windows.Forms.CheckBox chkJudgeStop;
        private System.Windows.Forms.ComboBox cmbJudgeStop;
        private System.Windows.Forms.Label lblImageNo;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblSlash;
        private System.Windows.Forms.Label lblImageCount;
        private System.Windows.Forms.ToolStripMenuItem TSMIFile;
        private System.Windows.Forms.ToolStripMenuItem TSMItfOpen;
        private System.Windows.Forms.ToolStripMenuItem TSMIfq2Close;
        private System.Windows.Forms.ToolStripMenuItem TSMISetting;
        private System.Windows.Forms.ToolStripMenuItem TSMILanguage;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.PictureBox pbxSplash;
        private FQ2_SoftwareCommon.ButtonTF btnImageBefore;
        private FQ2_SoftwareCommon.ButtonTF btnImageNext;
        private FQ2_SoftwareCommon.ButtonTF btnSelectImage;
        private FQ2_SoftwareCommon.ButtonTF btnStopRunningMeasure;
        private FQ2_SoftwareCommon.ButtonTF btnRunningMeasure;
        private FQ2_SoftwareCommon.ButtonTF btnLoadFile;
        private FQ2_SoftwareCommon.ButtonTF btnSaveFile;
        private System.Windows.Forms.Timer timerSplash;

        /// <summary>
        /// Multi screen controller.
        /// </summary>
        private MultiScreenController.MultiScreenControllerCLR mscCLR;

        /// <summary>
        /// Process of the simulated sensing software.
        /// </summary>
        private Process sensingProcess;

        /// <summary>
        /// Image file names in the current directory.
        /// </summary>
        private List<string> fileList;

        /// <summary>
        /// Directory of the image files.
        /// </summary>
        private string directoryPath;

        /// <summary>
        /// Current image file name.
        /// </summary>
        private string fileName;

        /// <summary>
        /// Number of image files.
        /// </summary>
        private int fileImageCount;

        /// <summary>
        /// Index of the current image file.
        /// </summary>
        private int fileImageNo;

        /// <summary>
        /// Serial measurement running flag.
        /// </summary>
        private bool reMeasureFlag;

        /// <summary>
        /// Judgment result monitoring enabled.
        /// </summary>
        private bool judgeStopEnable;

        /// <summary>
        /// Judgment result monitoring target.
        /// </summary>
        private int judgeStopTarget;

        /// <summary>
        /// Language setting.
        /// </summary>
        private FQ2_SoftwareCommon.Language language;

        /// <summary>
        /// Variable holding close or not close sfw.
        /// </summary>
        private Boolean isCloseSFW = true;

        /// <summary>
        /// Folder the image dialog opens on before any image has been picked, also passed to
        /// JudgeStopDialog as the move destination. WatchJudgeStop replaces it with the folder the
        /// user confirms, so the last choice is offered next time.
        /// </summary>
        private string dstFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\OMRON FQ\SDCard";

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed.</param>
        protected override void Dispose(bool disposing) {
            // Disposing components also disposes coreRA1, toolTip1, timerSplash and the binding
            // source; the helper process is not handled here but is killed in Form1_FormClosed.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout of the form.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.txtImageFolder = new System.Windows.Forms.TextBox();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.TSMIFile = new System.Windows.Forms.ToolStripMenuItem();
            this.TSMItfOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.TSMIfq2Close = new System.Windows.Forms.ToolStripMenuItem();
            this.TSMISetting = new System.Windows.Forms.ToolStripMenuItem();
            this.TSMILanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.coreRA1 = new Omron.FQ_Control.CoreRA(this.components);
            this.chkJudgeStop = new System.Windows.Forms.CheckBox();
            this.cmbJudgeStop = new System.Windows.Forms.ComboBox();
            this.lblImageNo = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblSlash = new System.Windows.Forms.Label();
            this.lblImageCount = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnSaveFile = new FQ2_SoftwareCommon.ButtonTF();
            this.btnLoadFile = new FQ2_SoftwareCommon.ButtonTF();
            this.btnRunningMeasure = new FQ2_SoftwareCommon.ButtonTF();
            this.btnStopRunningMeasure = new FQ2_SoftwareCommon.ButtonTF();
            this.btnSelectImage = new FQ2_SoftwareCommon.ButtonTF();
            this.btnImageNext = new FQ2_SoftwareCommon.ButtonTF();
            this.btnImageBefore = new FQ2_SoftwareCommon.ButtonTF();
            this.pbxMultiScreen = new System.Windows.Forms.PictureBox();
            this.multiScreenControllerCLRBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.pbxSplash = new System.Windows.Forms.PictureBox();
            this.timerSplash = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxMultiScreen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.multiScreenControllerCLRBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxSplash)).BeginInit();
            this.SuspendLayout();
            //
            // txtImageFolder
            //
            this.txtImageFolder.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtImageFolder.Location = new System.Drawing.Point(299, 525);
            this.txtImageFolder.Name = "txtImageFolder";
            this.txtImageFolder.ReadOnly = true;
            this.txtImageFolder.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtImageFolder.Size = new System.Drawing.Size(344, 19);
            this.txtImageFolder.TabIndex = 2;
            this.txtImageFolder.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtImageFolder.TextChanged += new System.EventHandler(this.txtImageFolder_TextChanged);
            //
            // openFileDialog
            //
            this.openFileDialog.FileName = "openFileDialog1";
            //
            // menuStrip1
            //
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.TSMIFile,
                this.TSMISetting});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(753, 26);
            this.menuStrip1.TabIndex = 4;
            this.menuStrip1.Text = "menuStrip1";
            //
            // TSMIFile
            //
            this.TSMIFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TSMIFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.TSMItfOpen,
                this.TSMIfq2Close});
            this.TSMIFile.Name = "TSMIFile";
            this.TSMIFile.Size = new System.Drawing.Size(68, 22);
            this.TSMIFile.Text = "ファイル";
            //
            // TSMItfOpen
            //
            this.TSMItfOpen.Name = "TSMItfOpen";
            this.TSMItfOpen.Size = new System.Drawing.Size(195, 22);
            this.TSMItfOpen.Text = "TouchFinderに切替";
            this.TSMItfOpen.Click += new System.EventHandler(this.TSMItfOpen_Click);
            //
            // TSMIfq2Close
            //
            this.TSMIfq2Close.Name = "TSMIfq2Close";
            this.TSMIfq2Close.Size = new System.Drawing.Size(195, 22);
            this.TSMIfq2Close.Text = "FQ2_Softwareの終了";
            this.TSMIfq2Close.Click += new System.EventHandler(this.TSMIfq2Close_Click);
            //
            // TSMISetting
            //
            this.TSMISetting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.TSMILanguage});
            this.TSMISetting.Name = "TSMISetting";
            this.TSMISetting.Size = new System.Drawing.Size(76, 22);
            this.TSMISetting.Text = "Language";
            //
            // TSMILanguage
            //
            this.TSMILanguage.Name = "TSMILanguage";
            this.TSMILanguage.Size = new System.Drawing.Size(176, 22);
            this.TSMILanguage.Text = "Language setting";
            this.TSMILanguage.Click += new System.EventHandler(this.TSMILanguage_Click);
            //
            // coreRA1
            //
            this.coreRA1.DataLoggingDirectory = "";
            this.coreRA1.DataLoggingFileSave = false;
            this.coreRA1.DataLoggingPrefix = "";
            this.coreRA1.DecimalSymbol = Omron.FQ_Control.DecimalPoint.Period;
            this.coreRA1.DispImageTransferSize = 320;
            this.coreRA1.FieldSeparator = Omron.FQ_Control.Delimiter.Comma;
            this.coreRA1.ImageLoggingDirectory = "";
            this.coreRA1.ImageLoggingFileSave = false;
            this.coreRA1.ImageLoggingPrefix = "img";
            this.coreRA1.IpAddress = null;
            this.coreRA1.LoggingEnabled = false;
            this.coreRA1.RecordSeparator = Omron.FQ_Control.Delimiter.CRLF;
            this.coreRA1.ProcessStarted += new Omron.FQ_Control.CoreRA.ProcessStartedEventHandler(this.coreRA1_ProcessStarted);
            //
            // chkJudgeStop
            //
            this.chkJudgeStop.AutoSize = true;
            this.chkJudgeStop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.chkJudgeStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkJudgeStop.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkJudgeStop.ForeColor = System.Drawing.Color.White;
            this.chkJudgeStop.Location = new System.Drawing.Point(3, 5);
            this.chkJudgeStop.Name = "chkJudgeStop";
            this.chkJudgeStop.Size = new System.Drawing.Size(107, 18);
            this.chkJudgeStop.TabIndex = 8;
            this.chkJudgeStop.Text = "判定結果監視";
            this.chkJudgeStop.UseVisualStyleBackColor = false;
            this.chkJudgeStop.CheckedChanged += new System.EventHandler(this.chkJudgeStop_CheckedChanged);
            //
            // cmbJudgeStop
            //
            this.cmbJudgeStop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.cmbJudgeStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbJudgeStop.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cmbJudgeStop.ForeColor = System.Drawing.Color.White;
            this.cmbJudgeStop.FormattingEnabled = true;
            this.cmbJudgeStop.Location = new System.Drawing.Point(241, 2);
            this.cmbJudgeStop.Name = "cmbJudgeStop";
            this.cmbJudgeStop.Size = new System.Drawing.Size(60, 23);
            this.cmbJudgeStop.TabIndex = 9;
            this.cmbJudgeStop.SelectedIndexChanged += new System.EventHandler(this.cmbJudgeStop_SelectedIndexChanged);
            //
            // lblImageNo
            //
            this.lblImageNo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lblImageNo.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblImageNo.ForeColor = System.Drawing.Color.White;
            this.lblImageNo.Location = new System.Drawing.Point(531, 562);
            this.lblImageNo.Name = "lblImageNo";
            this.lblImageNo.Size = new System.Drawing.Size(48, 17);
            this.lblImageNo.TabIndex = 10;
            this.lblImageNo.Text = "0";
            this.lblImageNo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // panel1
            //
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.chkJudgeStop);
            this.panel1.Controls.Add(this.cmbJudgeStop);
            this.panel1.Location = new System.Drawing.Point(161, 555);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(308, 30);
            this.panel1.TabIndex = 11;
            //
            // lblSlash
            //
            this.lblSlash.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lblSlash.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblSlash.ForeColor = System.Drawing.Color.White;
            this.lblSlash.Location = new System.Drawing.Point(579, 562);
            this.lblSlash.Name = "lblSlash";
            this.lblSlash.Size = new System.Drawing.Size(16, 17);
            this.lblSlash.TabIndex = 10;
            this.lblSlash.Text = "/";
            this.lblSlash.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // lblImageCount
            //
            this.lblImageCount.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lblImageCount.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblImageCount.ForeColor = System.Drawing.Color.White;
            this.lblImageCount.Location = new System.Drawing.Point(595, 562);
            this.lblImageCount.Name = "lblImageCount";
            this.lblImageCount.Size = new System.Drawing.Size(48, 17);
            this.lblImageCount.TabIndex = 10;
            this.lblImageCount.Text = "0";
            this.lblImageCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // btnSaveFile
            //
            this.btnSaveFile.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btnSaveFile.BackgroundImage = global::FQ2_Simulator.Properties.Resources._57_save_file;
            this.btnSaveFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSaveFile.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnSaveFile.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightSkyBlue;
            this.btnSaveFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveFile.Location = new System.Drawing.Point(55, 519);
            this.btnSaveFile.Name = "btnSaveFile";
            this.btnSaveFile.Size = new System.Drawing.Size(50, 30);
            this.btnSaveFile.TabIndex = 7;
            this.btnSaveFile.UseVisualStyleBackColor = false;
            this.btnSaveFile.Click += new System.EventHandler(this.btnSaveFile_Click);
            //
            // btnLoadFile
            //
            this.btnLoadFile.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btnLoadFile.BackgroundImage = global::FQ2_Simulator.Properties.Resources._68_read_file;
            this.btnLoadFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnLoadFile.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnLoadFile.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightSkyBlue;
            this.btnLoadFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLoadFile.Location = new System.Drawing.Point(2, 519);
            this.btnLoadFile.Name = "btnLoadFile";
            this.btnLoadFile.Size = new System.Drawing.Size(50, 30);
            this.btnLoadFile.TabIndex = 7;
            this.btnLoadFile.UseVisualStyleBackColor = false;
            this.btnLoadFile.Click += new System.EventHandler(this.btnLoadFile_Click);
            //
            // btnRunningMeasure
            //
            this.btnRunningMeasure.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btnRunningMeasure.BackgroundImage = global::FQ2_Simulator.Properties.Resources._139_through_sw;
            this.btnRunningMeasure.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnRunningMeasure.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnRunningMeasure.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightSkyBlue;
            this.btnRunningMeasure.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRunningMeasure.Location = new System.Drawing.Point(207, 519);
            this.btnRunningMeasure.Name = "btnRunningMeasure";
            this.btnRunningMeasure.Size = new System.Drawing.Size(30, 30);
            this.btnRunningMeasure.TabIndex = 6;
            this.btnRunningMeasure.UseVisualStyleBackColor = false;
            this.btnRunningMeasure.Click += new System.EventHandler(this.btnRunningMeasure_Click);
            //
            // btnStopRunningMeasure
            //
            this.btnStopRunningMeasure.BackColor = System.Drawing.Color.LightSkyBlue;
            this.btnStopRunningMeasure.BackgroundImage = global::FQ2_Simulator.Properties.Resources._140_freeze_sw_d;
            this.btnStopRunningMeasure.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnStopRunningMeasure.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnStopRunningMeasure.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Teal;
            this.btnStopRunningMeasure.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStopRunningMeasure.Location = new System.Drawing.Point(207, 519);
            this.btnStopRunningMeasure.Name = "btnStopRunningMeasure";
            this.btnStopRunningMeasure.Size = new System.Drawing.Size(30, 30);
            this.btnStopRunningMeasure.TabIndex = 5;
            this.btnStopRunningMeasure.UseVisualStyleBackColor = false;
            this.btnStopRunningMeasure.Click += new System.EventHandler(this.btnStopRunningMeasure_Click);
            //
            // btnSelectImage
            //
            this.btnSelectImage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btnSelectImage.BackgroundImage = global::FQ2_Simulator.Properties.Resources._143_folder;
            this.btnSelectImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSelectImage.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnSelectImage.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightSkyBlue;
            this.btnSelectImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectImage.Location = new System.Drawing.Point(656, 522);
            this.btnSelectImage.Name = "btnSelectImage";
            this.btnSelectImage.Size = new System.Drawing.Size(25, 25);
            this.btnSelectImage.TabIndex = 1;
            this.btnSelectImage.UseVisualStyleBackColor = false;
            this.btnSelectImage.Click += new System.EventHandler(this.btnSelectImage_Click);
            //
            // btnImageNext
            //
            this.btnImageNext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btnImageNext.BackgroundImage = global::FQ2_Simulator.Properties.Resources._142_next;
            this.btnImageNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnImageNext.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnImageNext.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightSkyBlue;
            this.btnImageNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImageNext.Location = new System.Drawing.Point(250, 519);
            this.btnImageNext.Name = "btnImageNext";
            this.btnImageNext.Size = new System.Drawing.Size(30, 30);
            this.btnImageNext.TabIndex = 1;
            this.btnImageNext.UseVisualStyleBackColor = false;
            this.btnImageNext.Click += new System.EventHandler(this.btnImageNext_Click);
            //
            // btnImageBefore
            //
            this.btnImageBefore.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btnImageBefore.BackgroundImage = global::FQ2_Simulator.Properties.Resources._141_prev;
            this.btnImageBefore.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnImageBefore.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnImageBefore.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightSkyBlue;
            this.btnImageBefore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImageBefore.Location = new System.Drawing.Point(163, 519);
            this.btnImageBefore.Name = "btnImageBefore";
            this.btnImageBefore.Size = new System.Drawing.Size(30, 30);
            this.btnImageBefore.TabIndex = 1;
            this.btnImageBefore.UseVisualStyleBackColor = false;
            this.btnImageBefore.Click += new System.EventHandler(this.btnImageBefore_Click);
            //
            // pbxMultiScreen
            //
            this.pbxMultiScreen.DataBindings.Add(new System.Windows.Forms.Binding("Image", this.multiScreenControllerCLRBindingSource, "DisplayImage", true));
            this.pbxMultiScreen.Location = new System.Drawing.Point(1, 27);
            this.pbxMultiScreen.Name = "pbxMultiScreen";
            this.pbxMultiScreen.Size = new System.Drawing.Size(752, 480);
            this.pbxMultiScreen.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxMultiScreen.TabIndex = 0;
            this.pbxMultiScreen.TabStop = false;
            this.pbxMultiScreen.Visible = false;
            this.pbxMultiScreen.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbxMultiScreen_MouseMove);
            this.pbxMultiScreen.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbxMultiScreen_MouseDown);
            this.pbxMultiScreen.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbxMultiScreen_MouseUp);
            //
            // multiScreenControllerCLRBindingSource
            //
            this.multiScreenControllerCLRBindingSource.DataSource = typeof(MultiScreenController.MultiScreenControllerCLR);
            //
            // pbxSplash
            //
            this.pbxSplash.BackColor = System.Drawing.Color.Cyan;
            this.pbxSplash.BackgroundImage = global::FQ2_Simulator.Properties.Resources.fq2_splash_sim_a;
            this.pbxSplash.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbxSplash.Location = new System.Drawing.Point(1, 27);
            this.pbxSplash.Name = "pbxSplash";
            this.pbxSplash.Size = new System.Drawing.Size(752, 480);
            this.pbxSplash.TabIndex = 12;
            this.pbxSplash.TabStop = false;
            //
            // timerSplash
            //
            this.timerSplash.Enabled = true;
            this.timerSplash.Interval = 5000;
            this.timerSplash.Tick += new System.EventHandler(this.timerSplash_Tick);
            //
            // Form1
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.ClientSize = new System.Drawing.Size(753, 592);
            this.Controls.Add(this.pbxSplash);
            this.Controls.Add(this.btnSaveFile);
            this.Controls.Add(this.btnLoadFile);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblImageCount);
            this.Controls.Add(this.lblSlash);
            this.Controls.Add(this.lblImageNo);
            this.Controls.Add(this.btnRunningMeasure);
            this.Controls.Add(this.btnStopRunningMeasure);
            this.Controls.Add(this.txtImageFolder);
            this.Controls.Add(this.btnSelectImage);
            this.Controls.Add(this.btnImageNext);
            this.Controls.Add(this.btnImageBefore);
            this.Controls.Add(this.pbxMultiScreen);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FQ2 Simulator";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxMultiScreen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.multiScreenControllerCLRBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxSplash)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Form1() {
            // The culture must be set on the thread before InitializeComponent, so that the
            // resource manager and the FQ_ControlResources strings below resolve in the culture
            // string LoadLanguageCulture returns rather than the system one.
            language = new FQ2_SoftwareCommon.Language(Thread.CurrentThread.CurrentUICulture.ToString());
            string thisCulture = language.LoadLanguageCulture();
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(thisCulture);
            InitializeComponent();

            // Replaces the fixed texts set by InitializeComponent with resource strings, which now
            // follow the culture chosen above.
            chkJudgeStop.Text = FQ_ControlResources.Properties.Resources.Simulator_JudgeMonitorTitle;
            this.TSMIFile.Text = FQ_ControlResources.Properties.Resources.Simulator_MenuFile;
            TSMItfOpen.Text = FQ_ControlResources.Properties.Resources.Simulator_MenuSwitchOnline;
            TSMIfq2Close.Text = FQ_ControlResources.Properties.Resources.Simulator_MenuEnd;

            // Resets the image navigation state, the judge controls and the tooltips before the
            // connection starts, so handlers see an empty image list until a folder is picked.
            this.InitControl();
            this.Activate();

            //コネクト
            ConnectSimDelegate connectSimHandler = new ConnectSimDelegate(ConnectSimulator);
            // BeginInvoke runs ConnectSimulator on a thread-pool thread and returns at once. Until
            // that thread runs, mscCLR is null, which the mouse and key handlers check, and the
            // button handlers return early because coreRA1 is not yet connected.
            connectSimHandler.BeginInvoke(null, null);
        }

        /// <summary>
        /// Initialize variable.
        /// </summary>
        private void InitControl() {
            // The personal documents folder is the starting directory. An empty fileName marks
            // that no image has been chosen yet, which ShowOpenImageFileDialog and UpdateImageInfo
            // test.
            this.directoryPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            fileList = new List<string>();
            fileName = String.Empty;
            fileImageCount = 0;
            fileImageNo = 0;
            this.reMeasureFlag = false;
            // The start and stop buttons sit at the same position, so exactly one is visible;
            // StartRunControlAdjust and StopRunControlAdjust swap them.
            this.btnRunningMeasure.Visible = true;
            this.btnStopRunningMeasure.Visible = false;

            cmbJudgeStop.Items.Clear();
            cmbJudgeStop.Items.Add("OK");
            cmbJudgeStop.Items.Add("NG");
            // Setting index 1 raises SelectedIndexChanged, which sets judgeStopTarget to -1, so by
            // default the monitor matches any result other than DECISION_OK.
            cmbJudgeStop.SelectedIndex = 1;
            // DropDownList blocks typed entries, which keeps SelectedIndex at one of the two added
            // items as cmbJudgeStop_SelectedIndexChanged expects.
            cmbJudgeStop.DropDownStyle = ComboBoxStyle.DropDownList;
            chkJudgeStop.Checked = false;

            this.toolTip1.SetToolTip(this.btnLoadFile, FQ_ControlResources.Properties.Resources.Simulator_LoadTitle);
            this.toolTip1.SetToolTip(this.btnSaveFile, FQ_ControlResources.Properties.Resources.Simulator_SaveTitle);
            this.toolTip1.SetToolTip(this.btnImageBefore, FQ_ControlResources.Properties.Resources.Simulator_RemeasureNext);
            this.toolTip1.SetToolTip(this.btnImageNext, FQ_ControlResources.Properties.Resources.Simulator_RemeasureNext);
            this.toolTip1.SetToolTip(this.btnRunningMeasure, FQ_ControlResources.Properties.Resources.Simulator_ContMesure);
            this.toolTip1.SetToolTip(this.btnStopRunningMeasure, FQ_ControlResources.Properties.Resources.Simulator_StopContMesure);
            this.toolTip1.SetToolTip(this.btnSelectImage, FQ_ControlResources.Properties.Resources.Simulator_SelectFileImage);
        }

        /// <summary>
        /// Simulator connection.
        /// </summary>
        private void ConnectSimulator() {
            // Starts the helper executable before the controller is created; the return code is
            // not checked here.
            CreateSensingProcess();

            // The controller is created on this worker thread. Its UpdatePictureEvent is routed
            // through UpdatePicture, which hands each bitmap to the UI thread through BeginInvoke.
            mscCLR = new MultiScreenController.MultiScreenControllerCLR();
            mscCLR.UpdatePictureEvent += new MultiScreenController.
                MultiScreenControllerCLR.UpdatePictureEventDelegate(this.UpdatePicture);

            // Replaces the design-time type with this instance, so the picture box binding to
            // DisplayImage reads from the live controller.
            this.multiScreenControllerCLRBindingSource.DataSource = mscCLR;
            // Mono's BindingSource does not pass an item's PropertyChanged on to its bindings, so
            // the picture box is refreshed here when the screen image changes (on the UI thread).
            mscCLR.PropertyChanged += (sender, e) => {
                if (e.PropertyName == "DisplayImage") {
                    this.multiScreenControllerCLRBindingSource.ResetBindings(false);
                }
            };
            // Passes the picture box size (752 by 480 in the designer), so the controller's screen
            // matches the MouseEventArgs positions that the mouse handlers forward.
            mscCLR.Startup(this.pbxMultiScreen.Size.Width, this.pbxMultiScreen.Size.Height);

            // Polls every 500 ms until the controller reports ControlMode 1, the same value every
            // button handler requires; only then is coreRA1 connected.
            while (true) {
                if (mscCLR.ControlMode == 1) {
                    // The helper runs on this machine, so the connection targets the loopback
                    // address; IpAddress is set before ConnectStart.
                    this.coreRA1.IpAddress = "127.0.0.1";
                    this.coreRA1.ConnectStart("127.0.0.1");
                    break;
                }
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Multi screen down event.
        /// </summary>
        /// <param name="sender">Message sender.</param>
        /// <param name="e">Event occurrence argument.</param>
        private void pbxMultiScreen_MouseDown(object sender, MouseEventArgs e) {
            // mscCLR stays null until ConnectSimulator has created it, and input is withheld while
            // a continuous run has reMeasureFlag set.
            if (this.mscCLR != null) {
                if (!reMeasureFlag) {
                    // e.X and e.Y are picture box pixels; the box keeps the size given to Startup,
                    // so they line up with the controller's screen.
                    this.mscCLR.pbxMultiScreen_MouseDown(e.X, e.Y);
                }
            }
        }

        /// <summary>
        /// Multi screen up event.
        /// </summary>
        /// <param name="sender">Message sender.</param>
        /// <param name="e">Event occurrence argument.</param>
        private void pbxMultiScreen_MouseUp(object sender, MouseEventArgs e) {
            if (this.mscCLR != null) {
                if (!reMeasureFlag) {
                    this.mscCLR.pbxMultiScreen_MouseUp(e.X, e.Y);
                }
            }
        }

        /// <summary>
        /// Multi screen move event.
        /// </summary>
        /// <param name="sender">Message sender.</param>
        /// <param name="e">Event occurrence argument.</param>
        private void pbxMultiScreen_MouseMove(object sender, MouseEventArgs e) {
            if (this.mscCLR != null) {
                if (!reMeasureFlag) {
                    this.mscCLR.pbxMultiScreen_MouseMove(e.X, e.Y);
                }
            }
        }

        /// <summary>
        /// Key down event.
        /// </summary>
        /// <param name="sender">Message sender.</param>
        /// <param name="e">Event occurrence argument.</param>
        private void Form1_KeyDown(object sender, KeyEventArgs e) {
            // Uses the same guards as the mouse handlers; the key is passed as the integer value
            // of its Keys code.
            if (this.mscCLR != null) {
                if (!reMeasureFlag) {
                    this.mscCLR.pbxMultiScreen_KeyDown((int)e.KeyCode);
                }
            }
        }

        /// <summary>
        /// Form closed event.
        /// </summary>
        /// <param name="sender">Message sender.</param>
        /// <param name="e">Event occurrence argument.</param>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e) {
            // Kills the helper first, then tells the other window whether to open or close.
            // isCloseSFW was set by the menu item used, and it is reset to true when a close is
            // cancelled.
            this.DeleteSensingProcess(true);

            // If no window has the title in WINNAME_SFW, SendMessage2Window returns -1 and nothing
            // is sent.
            if (isCloseSFW) {
                SendMessage2Window(WINNAME_SFW, WM_SFWCLOSE, 0, 0);
            } else {
                SendMessage2Window(WINNAME_SFW, WM_TFOPEN, 0, 0);
            }
        }

        /// <summary>
        /// Select image button event.
        /// </summary>
        /// <param name="sender">Message sender.</param>
        /// <param name="e">Event occurrence argument.</param>
        private void btnSelectImage_Click(object sender, EventArgs e) {
            // Each button handler returns early until the connection is up. The || short-circuits,
            // so mscCLR.ControlMode is read only after coreRA1is connected, and by then
            // ConnectSimulator has assigned mscCLR.
            if (coreRA1.IsConnected == false ||
                mscCLR.ControlMode != 1) {
                return;
            }

            // Moves focus from the clicked button to the screen picture box before the dialog
            // opens.
            pbxMultiScreen.Focus();

            this.ShowOpenImageFileDialog();
        }

        /// <summary>
        /// Previous button event.
        /// </summary>
        /// <param name="sender">Message sender.</param>
        /// <param name="e">Event occurrence argument.</param>
        private void btnImageBefore_Click(object sender, EventArgs e) {
            if (coreRA1.IsConnected == false ||
                mscCLR.ControlMode != 1) {
                return;
            }

            pbxMultiScreen.Focus();

            // Steps back one image, wrapping around at the start, and measures it; the return code
            // is dropped.
            ReMeasureBefore(true);
        }

        /// <summary>
        /// Next button event.
        /// </summary>
        /// <param name="sender">Message sender.</param>
        /// <param name="e">Event occurrence argument.</param>
        private void btnImageNext_Click(object sender, EventArgs e) {
            if (coreRA1.IsConnected == false ||
                mscCLR.ControlMode != 1) {
                return;
            }

            pbxMultiScreen.Focus();

            // Steps forward one image, wrapping around at the end, and measures it; the return
            // code is dropped.
            ReMeasureAfter(true);
        }

        /// <summary>
        /// Remeasure button event.
        /// </summary>
        /// <param name="sender">Message sender.</param>
        /// <param name="e">Event occurrence argument.</param>
        private void btnRemeasure_Click(object sender, EventArgs e) {
            if (coreRA1.IsConnected == false ||
                mscCLR.ControlMode != 1) {
                return;
            }

            pbxMultiScreen.Focus();

            // Measures the current file again without changing fileImageNo.
            ReMeasure();
        }

        /// <summary>
        /// Serial measurement button event.
        /// </summary>
        /// <param name="sender">Message sender.</param>
        /// <param name="e">Event occurrence argument.</param>
        private void btnRunningMeasure_Click(object sender, EventArgs e) {
            if (this.coreRA1.IsConnected == false ||
                this.mscCLR.ControlMode != 1) {
                return;
            }

            pbxMultiScreen.Focus();

            // The whole continuous run executes inside this click handler on the UI thread; the
            // stop button is serviced through Application.DoEvents inside the loop.
            this.BeginMeasureContinue();
        }

        /// <summary>
        /// Stop serial measurement button event.
        /// </summary>
        /// <param name="sender">Message sender.</param>
        /// <param name="e">Event occurrence argument.</param>
        private void btnStopRunningMeasure_Click(object sender, EventArgs e) {
            if (this.coreRA1.IsConnected == false ||
                this.mscCLR.ControlMode != 1) {
                return;
            }

            pbxMultiScreen.Focus();

            // Only clears reMeasureFlag. BeginMeasureContinue still finishes the measurement of
            // its current pass, then ends on the while test and restores the buttons.
            this.EndMeasureContinue();
        }

        /// <summary>
        /// Close SensingSoftwareSim.
        /// </summary>
        /// <param name="sender">Message sender.</param>
        /// <param name="e">Event occurrence argument.</param>
        private void TSMIfq2Close_Click(object sender, EventArgs e) {
            // Marks that the other window should be closed. Close then raises Form1_FormClosing,
            // which shows the confirmation, and, if the close goes ahead, Form1_FormClosed, which
            // sends WM_SFWCLOSE.
            isCloseSFW = true;

            this.Close();
        }

        /// <summary>
        /// Switch SensingSoftwarePC.
        /// </summary>
        /// <param name="sender">Message sender.</param>
        /// <param name="e">Event occurrence argument.</param>
        private void TSMItfOpen_Click(object sender, EventArgs e) {
            // Follows the same path as TSMIfq2Close_Click, but Form1_FormClosed sends WM_TFOPEN
            // instead; cancelling the confirmation sets the flag back to true.
            isCloseSFW = false;

            this.Close();
        }

        /// <summary>
        /// 「開く」ボタン押下時の処理を行います。
        /// </summary>
        /// <param name="sender">メッセージ送信元。</param>
        /// <param name="e">イベント発生引数。</param>
        private void btnLoadFile_Click(object sender, EventArgs e) {
            if (this.coreRA1.IsConnected == false ||
                this.mscCLR.ControlMode != 1) {
                return;
            }

            pbxMultiScreen.Focus();

            // Opens the load dialog; the extension of the chosen file decides which coreRA1 loader
            // runs.
            this.ShowLoadFileDialog();
        }

        /// <summary>
        /// 「保存」ボタン押下時の処理を行います。
        /// </summary>
        /// <param name="sender">メッセージ送信元。</param>
        /// <param name="e">イベント発生引数。</param>
        private void btnSaveFile_Click(object sender, EventArgs e) {
            if (this.coreRA1.IsConnected == false ||
                this.mscCLR.ControlMode != 1) {
                return;
            }

            pbxMultiScreen.Focus();

            // 保存データ選択ダイアログ
            SaveFileDialog saveFileDialog = new SaveFileDialog(0, 0, coreRA1.SensorName());
            // The dialog is built with coreRA1.SensorName() and shown on top without a taskbar
            // entry. Its SaveFileType, file name and data numbers choose the save call below.
            saveFileDialog.ShowInTaskbar = false;
            saveFileDialog.TopMost = true;

            // データ保存。
            if (saveFileDialog.ShowDialog() == DialogResult.OK) {
                // データファイル名。
                if (saveFileDialog.SaveFileName == String.Empty) {
                    // An OK with an empty file name saves nothing; the dialog is disposed here
                    // because this return skips the common disposal at the end.
                    saveFileDialog.Dispose();
                    saveFileDialog = null;
                    return;
                }

                // シーンデータ。
                if (saveFileDialog.SaveFileType == SaveFileDialog.SAVEDATATYPE.SCNDATA) {
                    // Scene, calibration and dictionary saves take the number picked in the
                    // dialog, while the group, system and backup saves take only the file name; a
                    // type matching no branch saves nothing.
                    this.SaveSCNFile(saveFileDialog.SceneNo, saveFileDialog.SaveFileName);
                } // バックアップデータ。
                else if (saveFileDialog.SaveFileType == SaveFileDialog.SAVEDATATYPE.BKDDATA) {
                    this.SaveBKDFile(saveFileDialog.SaveFileName);
                } // シーングループデータ。
                else if (saveFileDialog.SaveFileType == SaveFileDialog.SAVEDATATYPE.SGPDATA) {
                    this.SaveSGPFile(saveFileDialog.SaveFileName);
                } // システムデータ。
                else if (saveFileDialog.SaveFileType == SaveFileDialog.SAVEDATATYPE.SYDDATA) {
                    this.SaveSYDFile(saveFileDialog.SaveFileName);
                } // キャリブレーションデータ。
                else if (saveFileDialog.SaveFileType == SaveFileDialog.SAVEDATATYPE.CLBDATA) {
                    this.SaveCLBFile(saveFileDialog.CalibDataNo, saveFileDialog.SaveFileName);
                } // キャリブレーショングループデータ。
                else if (saveFileDialog.SaveFileType == SaveFileDialog.SAVEDATATYPE.CGPDATA) {
                    this.SaveCGPFile(saveFileDialog.SaveFileName);
                } // 辞書データ。
                else if (saveFileDialog.SaveFileType == SaveFileDialog.SAVEDATATYPE.DICDATA) {
                    this.SaveDICFile(saveFileDialog.DicDataNo, saveFileDialog.SaveFileName);
                } // 辞書グループデータ。
                else if (saveFileDialog.SaveFileType == SaveFileDialog.SAVEDATATYPE.DGPDATA) {
                    this.SaveDGPFile(saveFileDialog.SaveFileName);
                }
            }

            // Reached after Cancel as well as after a save, so the dialog is disposed on every
            // path that does not return early.
            saveFileDialog.Dispose();
            saveFileDialog = null;
        }

        /// <summary>
        /// 判定結果監視のチェック状態を更新します。
        /// </summary>
        /// <param name="sender">メッセージ送信元。</param>
        /// <param name="e">イベント発生引数。</param>
        private void chkJudgeStop_CheckedChanged(object sender, EventArgs e) {
            // WatchJudgeStop reads this flag after each measurement in a continuous run.
            // StartRunControlAdjust disables the checkbox during a run, so the flag cannot change
            // mid-run.
            this.judgeStopEnable = this.chkJudgeStop.Checked;
        }

        /// <summary>
        /// 判定結果監視の判定対象を更新します。
        /// </summary>
        /// <param name="sender">メッセージ送信元。</param>
        /// <param name="e">イベント発生引数。</param>
        private void cmbJudgeStop_SelectedIndexChanged(object sender, EventArgs e) {
            // Index 0 (OK) targets DECISION_OK and index 1 (NG) targets -1. WatchJudgeStop gives
            // -1 to every result other than DECISION_OK, so NG matches any non-OK judgment.
            if (this.cmbJudgeStop.SelectedIndex == 0) {
                this.judgeStopTarget = (int)SensorDecisionDefine.DECISION_OK;
            } else {
                this.judgeStopTarget = -1;
            }
        }

        /// <summary>
        /// Update ifz image list in directory.
        /// </summary>
        private void FileListUpdate() {
            // fileImageNo is reset to 0 before the search, so if fileName is no longer in the
            // folder, the first listed file becomes current.
            if (fileList != null) {
                fileList.Clear();
            }
            fileImageCount = 0;
            fileImageNo = 0;

            // An empty directoryPath leaves the list empty and both counters at zero, which
            // RefreshImageNoInfo shows as 0 and 0.
            if (directoryPath != String.Empty) {
                try {
                    // Lists every file and filters in code. The order GetFiles returns is the
                    // order that Next and Previous step through.
                    string[] dirFilePath = Directory.GetFiles(directoryPath, @"*.*");
                    foreach (string filePath in dirFilePath) {
                        // The extension test uses string equality, which is case-sensitive, so
                        // only lower-case .ifz and .bmp names are kept. Names are stored without
                        // the directory, which is joined back from directoryPath when measuring.
                        if (Path.GetExtension(filePath) == ".ifz" || Path.GetExtension(filePath) == ".bmp") {
                            fileList.Add(Path.GetFileName(filePath));
                        }
                    }
                } // 範囲外。
                catch {
                    // Any failure while reading the folder empties the list, so the count becomes
                    // zero and navigation returns -1 instead of stepping through a partial list.
                    fileList.Clear();
                }

                // fileImageCount must equal fileList.Count, since ReMeasureBefore and
                // ReMeasureAfter index the list with values wrapped by this count.
                fileImageCount = fileList.Count;

                // Example: with fileList a.bmp, b.ifz, c.bmp and fileName b.ifz, fileImageNo
                // becomes 1 and the labels show 2 and 3.
                for (int index = 0; index < fileImageCount; index++) {
                    if (fileList[index] == fileName) {
                        fileImageNo = index;
                        break;
                    }
                }
            }

            this.RefreshImageNoInfo();
        }

        /// <summary>
        /// Previous remeasurement.
        /// </summary>
        /// <param name="measureFlag">Measurement flag.</param>
        /// <returns>0=normal end, else error end.</returns>
        private int ReMeasureBefore(bool measureFlag) {
            // With no images there is nothing to step to, so -1 is returned and fileImageNo stays
            // where it is.
            if (fileImageCount == 0) {
                return -1;
            }

            int ret = 0;
            // Wraps from the first image to the last. With 5 images, index 0 becomes -1 and is
            // then set to 4.
            fileImageNo--;
            if (fileImageNo < 0) {
                fileImageNo = fileImageCount - 1;
            }
            // fileName must follow fileImageNo, since ReMeasure, UpdateImageInfo and
            // WatchJudgeStop all address the image by name.
            this.fileName = this.fileList[fileImageNo];

            this.UpdateImageInfo();
            // With measureFlag false only the labels are refreshed; ReMeasure refreshes them
            // itself after measuring.
            if (measureFlag == true) {
                ret = ReMeasure();
            } else {
                this.RefreshImageNoInfo();
            }

            return ret;
        }

        /// <summary>
        /// Next remeasurement.
        /// </summary>
        /// <param name="measureFlag">Measurement flag.</param>
        /// <returns>0=normal end, else error end.</returns>
        private int ReMeasureAfter(bool measureFlag) {
            // Same empty-list guard as ReMeasureBefore.
            if (fileImageCount == 0) {
                return -1;
            }

            int ret = 0;
            // Wraps from the last image to the first. With 5 images, index 4 becomes 5, which
            // exceeds 4, so it is set to 0.
            fileImageNo++;
            if (fileImageNo > fileImageCount - 1) {
                fileImageNo = 0;
            }
            this.fileName = this.fileList[fileImageNo];

            this.UpdateImageInfo();
            if (measureFlag == true) {
                ret = ReMeasure();
            } else {
                this.RefreshImageNoInfo();
            }

            return ret;
        }

        /// <summary>
        /// Remeasurement.
        /// </summary>
        /// <returns>0=normal end, else error end.</returns>
        private int ReMeasure() {
            // Returns coreRA1's code, or -1 if anything throws. It blocks the calling thread until
            // the display count moves; called from the button handlers, that thread is the UI
            // thread.
            int ret = 0;

            try {
                // To execute at the end of the notification.
                int dispCount = this.mscCLR.MeasureDispCount;

                // The count is sampled before the request, so a display update that arrives
                // quickly is still seen as a change. The path is rebuilt from directoryPath and
                // fileName.
                ret = this.coreRA1.ReMeasure(this.directoryPath + "\\" + this.fileName);

                // The wait runs in 50 ms steps (WATCH_INTERVAL), and only when CoreRA accepted the
                // request; a nonzero code is returned at once. Any exception gives -1.
                if (ret == 0) {
                    // The measurement and wait for the end of the notification.
                    do {
                        Thread.Sleep(WATCH_INTERVAL);
                    } while (this.mscCLR.MeasureDispCount == dispCount);
                }
            } catch {
                ret = -1;
            }

            // The labels are refreshed even when the measurement failed, so they keep matching
            // fileImageNo.
            this.RefreshImageNoInfo();

            return ret;
        }

        /// <summary>
        /// 画像ファイル選択ダイアログを表示する。
        /// </summary>
        private void ShowOpenImageFileDialog() {
            // The dialog object is shared with ShowLoadFileDialog, so the filter, title, directory
            // and file name are all set again before each use.
            this.openFileDialog.Filter = FQ_ControlResources.Properties.Resources.Simulator_SelectImageAllFiles +
                "(*.ifz;*.bmp)|*.ifz;*.bmp|" +
                FQ_ControlResources.Properties.Resources.Simulator_SelectImageIfz +
                "(*.ifz)|*.ifz|" +
                FQ_ControlResources.Properties.Resources.Simulator_SelectImageBitmap +
                "(*.bmp)|*.bmp";


            this.openFileDialog.Title = @"FileExplorer";
            // Before any image is chosen, the dialog starts in dstFolder; after that it reopens on
            // the last image's folder with that file preselected.
            if (fileName == String.Empty) {
                this.openFileDialog.InitialDirectory = dstFolder;
                this.openFileDialog.FileName = String.Empty;
            } else {
                this.openFileDialog.InitialDirectory = directoryPath;
                this.openFileDialog.FileName = fileName;
            }

            DialogResult dialogResult = this.openFileDialog.ShowDialog();
            if (dialogResult == DialogResult.OK) {
                // 画像ファイルのディレクトリとファイル名を保持する。
                directoryPath = Path.GetDirectoryName(openFileDialog.FileName);
                fileName = Path.GetFileName(openFileDialog.FileName);

                // 「OpenFileDialog」のフォルダ表示ではなく、IFZ画像が存在するフォルダを表示させる
                this.txtImageFolder.Text = this.openFileDialog.InitialDirectory + "\\" + this.openFileDialog.FileName;

                // Rebuilds the list so that fileImageNo points at the chosen file. The next steps
                // rewrite the path box from directoryPath and fileName and measure that image.
                this.FileListUpdate();

                // 再計測イメージ情報反映。
                this.UpdateImageInfo();

                // 再計測。
                this.ReMeasure();
            }
        }

        /// <summary>
        /// Start serial measurement.
        /// </summary>
        private void BeginMeasureContinue() {
            // Disables the image, file and judge controls and swaps the start button for the stop
            // button before the loop, so those controls cannot be used while DoEvents pumps
            // messages.
            this.StartRunControlAdjust();

            // Setting the flag also stops mouse and key input from reaching the controller until
            // the run ends.
            this.reMeasureFlag = true;
            // The starting index marks when a full pass through the list is complete.
            int targetfileImageNo = fileImageNo;
            do {
                // Processes pending window messages, including a click on the stop button that
                // clears reMeasureFlag, before the next image is measured.
                Application.DoEvents();
                // WatchJudgeStop is called only when the measurement returned 0. It returns false
                // when the run must stop (abort, failed move or an unexpected dialog result),
                // which ends the loop at once.
                if(ReMeasureAfter(true) == 0
                    && WatchJudgeStop() == false) {
                    break;
                }
                // Ends after one full pass. With 3 images starting at index 0, the run measures 1,
                // 2 and 0, then sees 0 again and stops. With an empty list the index never moves,
                // so the run stops on the first pass.
                if (targetfileImageNo == fileImageNo) {
                    this.reMeasureFlag = false;
                    break;
                }
            } while (reMeasureFlag == true);

            // Restores the buttons whichever way the loop ended.
            this.StopRunControlAdjust();

            // Rebuilds the image list, which drops files that the judge dialog moved out of the
            // folder during the run. fileImageNo becomes the current file's new position, or 0 if
            // that file was moved away.
            this.FileListUpdate();
        }

        /// <summary>
        /// Stop serial measurement.
        /// </summary>
        private void EndMeasureContinue() {
            this.reMeasureFlag = false;
        }

        /// <summary>
        /// 再計測時のイメージ情報を更新する。
        /// </summary>
        private void UpdateImageInfo() {
            // ファイル名とフォルダの表示。
            if (fileName != String.Empty) {
                // The path shown is rebuilt from the two fields; an empty fileName clears the box.
                this.txtImageFolder.Text = directoryPath + "\\" + fileName;
            } else {
                this.txtImageFolder.Text = String.Empty;
            }
        }

        /// <summary>
        /// 擬似センシング・ソフトウェアのプロセスを生成する。
        /// </summary>
        /// <returns>0～の値は成功。-1=失敗。</returns>
        private int CreateSensingProcess() {
            // Returns -1 on any exception and 0 otherwise, including when Start returned false;
            // ConnectSimulator does not read the result.
            bool isStarted = false;

            try {
                this.sensingProcess = new Process();

                // The helper receives this process's ID as its only command-line argument.
                this.sensingProcess.StartInfo.Arguments = Convert.ToString(Process.GetCurrentProcess().Id);
                this.sensingProcess.StartInfo.CreateNoWindow = true;
                this.sensingProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                // 実行ファイルのフルパスをセット
                string currentPath = Path.GetDirectoryName(Assembly.GetAssembly
                                                          (typeof(Form1)).Location);
                // The executable is looked for next to this assembly, named from
                // EXENAME_SENSINGSIM with .exe appended.
                this.sensingProcess.StartInfo.FileName = currentPath + @"\" + EXENAME_SENSINGSIM + ".exe";
                // The firewall entry is added before the helper starts; its result is not checked,
                // so a failed netsh call does not stop the start.
                this.RegistFirewallException(this.sensingProcess.StartInfo.FileName, EXENAME_SENSINGSIM);

                // 擬似センシングソフトを起動
                isStarted = this.sensingProcess.Start();
                // Gives the new process half a second before ConnectSimulator creates the
                // controller.
                Thread.Sleep(500);

            } catch (Exception) {
                return -1;

            } finally {
                // isStarted holds the result of Process.Start, so it is true when a new process
                // started. If Start returned false or anything above threw, the finally block
                // removes any process left behind.
                if (isStarted == false) {
                    this.DeleteSensingProcess(true);
                }
            }

            return 0;
        }

        /// <summary>
        /// ファイアーウォールの例外処理設定。
        /// </summary>
        /// <param name="progName">実行ファイルのパス。</param>
        /// <param name="fileName">ファイリング用のファイル名。</param>
        /// <returns>0～の値は成功。-1=失敗。</returns>
        private int RegistFirewallException(string progName, string fileName) {
            Process process = null;

            // Runs netsh with a hidden window and waits up to 3000 ms. Only an exception gives -1,
            // since netsh's exit code and output are not read. The finally block closes and
            // disposes the process object on both paths.
            try {
                // プロセスの作成
                process = new Process();

                // ファイアーウォールの操作コマンド
                process.StartInfo.FileName = "netsh.exe";

                // 例外リストに新規追加する
                process.StartInfo.Arguments = @"firewall add allowedprogram program=""" + progName + @""" name=""" + fileName + @""" ENABLE";

                // Process allows RedirectStandardOutput only when UseShellExecute is false;
                // CreateNoWindow keeps the console hidden.
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = true;

                // 処理の開始
                process.Start();

                // 処理の完了まで待機
                process.WaitForExit(3000);

            } catch (Exception) {
                return -1;

            } finally {
                if (process != null) {
                    process.Close();
                    process.Dispose();
                }
            }

            return 0;
        }

        /// <summary>
        /// 擬似センシング・ソフトウェアのプロセスを破棄する。
        /// </summary>
        /// <param name="disposing">true=Processを破棄する。</param>
        /// <returns>0～の値は成功。-1=失敗。</returns>
        private int DeleteSensingProcess(bool disposing) {
            // Kills the helper if it is still running. IsSensingProcess has already disposed and
            // cleared a process that exited, so that case returns 0 without a kill.
            try {
                // プロセスの起動状態を確認する。
                if (this.IsSensingProcess() == true) {
                    // プロセスを強制終了する。
                    this.sensingProcess.Kill();

                    // With disposing false, the killed Process object is kept in sensingProcess;
                    // the calls in this class pass true.
                    if (disposing == true) {
                        this.sensingProcess.Close();
                        this.sensingProcess.Dispose();
                        this.sensingProcess = null;
                    }
                }
            } catch (Exception) {
                // Any exception from Kill, Close or Dispose returns -1 and leaves sensingProcess
                // set.
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// 擬似センシング・ソフトウェアのプロセスの存在を確認する。
        /// </summary>
        /// <returns>プロセス有無。</returns>
        private bool IsSensingProcess() {
            // プロセスの有無を確認する。
            if (this.sensingProcess == null) {
                return false;
            }

            // An exited process is released here, so after a false result sensingProcess is null.
            if (this.sensingProcess.HasExited == true) {
                this.sensingProcess.Close();
                this.sensingProcess.Dispose();
                this.sensingProcess = null;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 「読込」ダイアログを表示する。
        /// </summary>
        private void ShowLoadFileDialog() {
            // Reuses openFileDialog with a filter for the setting file types; the first entry
            // covers all eight extensions.
            this.openFileDialog.Filter = FQ_ControlResources.Properties.Resources.Simulator_LoadAllFiles +
                "(*.scn;*.sgp;*.clb;*.cgp;*.dic;*.dgp;*.syd;*.bkd)|*.scn;*.sgp;*.clb;*.cgp;*.dic;*.dgp;*.syd;*.bkd|" +
                FQ_ControlResources.Properties.Resources.Simulator_LoadSceneData + "(*.scn)|*.scn|" +
                FQ_ControlResources.Properties.Resources.Simulator_LoadScenegroupData + "(*.sgp)|*.sgp|" +
                FQ_ControlResources.Properties.Resources.Simulator_LoadCalibrationData + "(*.clb)|*.clb|" +
                FQ_ControlResources.Properties.Resources.Simulator_LoadCalibrationGroupData + "(*.cgp)|*.cgp|" +
                FQ_ControlResources.Properties.Resources.Simulator_LoadDictionaryData + "(*.dic)|*.dic|" +
                FQ_ControlResources.Properties.Resources.Simulator_LoadDictionaryGroupData + "(*.dgp)|*.dgp|" +
                FQ_ControlResources.Properties.Resources.Simulator_LoadSystemData + "(*.syd)|*.syd|" +
                FQ_ControlResources.Properties.Resources.Simulator_LoadBackupData + "(*.bkd)|*.bkd";
            this.openFileDialog.Title = @"FileExplorer";
            // Starts in the folder that dstFolder is initialised to, not dstFolder's current
            // value, and clears any file name left over from the image dialog.
            this.openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal) +
                @"\OMRON FQ\SDCard";
            this.openFileDialog.FileName = String.Empty;

            DialogResult dialogResult = this.openFileDialog.ShowDialog();

            // ファイル選択。
            if (dialogResult == DialogResult.OK) {
                // The extension alone picks the loader. The comparison is case-sensitive, so a
                // name ending in .SCN falls through to the error message.
                string targetExtension = Path.GetExtension(this.openFileDialog.FileName);

                // シーンファイル。
                if (targetExtension == ".scn") {
                    this.LoadSCNFile(this.openFileDialog.FileName);
                } // シーングループファイル。
                else if (targetExtension == ".sgp") {
                    this.LoadSGPFile(this.openFileDialog.FileName);
                } // キャリブレーションファイル。
                else if (targetExtension == ".clb") {
                    this.LoadCLBFile(this.openFileDialog.FileName);
                } // キャリブレーショングループファイル。
                else if (targetExtension == ".cgp") {
                    this.LoadCGPFile(this.openFileDialog.FileName);
                } // 辞書ファイル。
                else if (targetExtension == ".dic") {
                    this.LoadDICFile(this.openFileDialog.FileName);
                } // 辞書グループファイル。
                else if (targetExtension == ".dgp") {
                    this.LoadDGPFile(this.openFileDialog.FileName);
                } // システムファイル。
                else if (targetExtension == ".syd") {
                    this.LoadSYDFile(this.openFileDialog.FileName);
                } // バックアップファイル。
                else if (targetExtension == ".bkd") {
                    this.LoadBKDFile(this.openFileDialog.FileName);
                } // 読み込む拡張子ではない。
                else {
                    // An extension matching no branch shows the read error without loading
                    // anything.
                    MessageBox.Show(FQ_ControlResources.Properties.Resources.Simulator_LoadErrorRead1 + "\n" +
                                    FQ_ControlResources.Properties.Resources.Simulator_LoadErrorRead2,
                                    FQ_ControlResources.Properties.Resources.Simulator_MsgBoxTitleError);
                }
            }
        }

        /// <summary>
        /// Backup data loading.
        /// </summary>
        /// <param name="fileName">File name for loading.</param>
        private void LoadBKDFile(string fileName) {
            int ret = 0;

            // Each loader turns an exception into -1 and shows the same read error for any nonzero
            // code; nothing is returned to the caller.
            try {
                // ファイルの読み込み
                ret = this.coreRA1.LoadBackupData(fileName);
            } catch {
                ret = -1;

            } finally {
                // エラー
                if (ret != 0) {
                    MessageBox.Show(FQ_ControlResources.Properties.Resources.Simulator_LoadErrorRead1 + "\n" +
                                    FQ_ControlResources.Properties.Resources.Simulator_LoadErrorRead2,
                                    FQ_ControlResources.Properties.Resources.Simulator_MsgBoxTitleError);
                }
            }
        }

        /// <summary>
        /// シーンデータファイルの読み込みを行う。
        /// </summary>
        /// <param name="fileName">File name for loading.</param>
        private void LoadSCNFile(string fileName) {
            int ret = 0;

            // データ番号入力ダイアログ
            SelectDataNoDialog dataNoDialog = new SelectDataNoDialog((int)SelectDataNoDialog.DATATYPE.SCN, 0);
            // The scene number comes from SelectDataNoDialog. Only Cancel aborts; any other result
            // goes on to load into DstDataNo.
            DialogResult dataNoDialogResult = dataNoDialog.ShowDialog();
            if (dataNoDialogResult == DialogResult.Cancel) {
                dataNoDialog.Dispose();
                dataNoDialog = null;
                return;
            }

            try {
                // ファイルの読み込み
                ret = this.coreRA1.LoadScene(dataNoDialog.DstDataNo, fileName);
            } catch {
                ret = -1;

            } finally {
                // エラー
                if (ret != 0) {
                    MessageBox.Show(FQ_ControlResources.Properties.Resources.Simulator_LoadErrorRead1 + "\n" +
                                    FQ_ControlResources.Properties.Resources.Simulator_LoadErrorRead2,
                                    FQ_ControlResources.Properties.Resources.Simulator_MsgBoxTitleError);
                }
                // The dialog is disposed in finally after any error message, so DstDataNo has
                // already been read on every path that loads.
                dataNoDialog.Dispose();
                dataNoDialog = null;
            }
        }

        /// <summary>
        /// シーングループデータファイルの読み込みを行う。
        /// </summary>
        /// <param name="fileName">File name for loading.</param>
        private void LoadSGPFile(string fileName) {
            // Group, system and backup files load without a number prompt.
            int ret = 0;

            try {
                // ファイルの読み込み
                ret = this.coreRA1.LoadSceneGroup(fileName);
            } catch {
                ret = -1;

            } finally {
                // エラー
                if (ret != 0) {
                    MessageBox.Show(FQ_ControlResources.Properties.Resources.Simulator_LoadErrorRead1 + "\n" +
                                    FQ_ControlResources.Properties.Resources.Simulator_LoadErrorRead2,
                                    FQ_ControlResources.Properties.Resources.Simulator_MsgBoxTitleError);
                }
            }
        }

        /// <summary>
        /// キャリブレーションデータファイルの読み込みを行う。
        /// </summary>
        /// <param name="fileName">File name for loading.</param>
        private void LoadCLBFile(string fileName) {
            int ret = 0;

            // データ番号入力ダイアログ
            SelectDataNoDialog dataNoDialog = new SelectDataNoDialog((int)SelectDataNoDialog.DATATYPE.CLB, 0);
            // Follows the same prompt-then-load pattern as LoadSCNFile, with the calibration data
            // type.
            DialogResult dataNoDialogResult = dataNoDialog.ShowDialog();
            if (dataNoDialogResult == DialogResult.Cancel) {
                dataNoDialog.Dispose();
                dataNoDialog = null;
                return;
            }

            try {
                // ファイルの読み込み
                ret = this.coreRA1.LoadCalibration(dataNoDialog.DstDataNo, fileName);
            } catch {
                ret = -1;

            } finally {
                // エラー
                if (ret != 0) {
                    MessageBox.Show(FQ_ControlResources.Properties.Resources.Simulator_LoadErrorRead1 + "\n" +
                                    FQ_ControlResources.Properties.Resources.Simulator_LoadErrorRead2,
                                    FQ_ControlResources.Properties.Resources.Simulator_MsgBoxTitleError);
                }
                dataNoDialog.Dispose();
                dataNoDialog = null;
            }
        }

        /// <summary>
        /// キャリブレーショングループデータファイルの読み込みを行う。
        /// </summary>
        /// <param name="fileName">File name for loading.</param>
        private void LoadCGPFile(string fileName) {
            int ret = 0;

            try {
                // ファイルの読み込み
                ret = this.coreRA1.LoadCalibrationGroup(fileName);
            } catch {
                ret = -1;

            } finally {
                // エラー
                if (ret != 0) {
                    MessageBox.Show(FQ_ControlResources.Properties.Resources.Simulator_LoadErrorRead1 + "\n" +
                                    FQ_ControlResources.Properties.Resources.Simulator_LoadErrorRead2,
                                    FQ_ControlResources.Properties.Resources.Simulator_MsgBoxTitleError);
                }
            }
        }

        /// <summary>
        /// 辞書データファイルの読み込みを行う。
        /// </summary>
        /// <param name="fileName">File name for loading.</param>
        private void LoadDICFile(string fileName) {
            int ret = 0;

            // データ番号入力ダイアログ
            SelectDataNoDialog dataNoDialog = new SelectDataNoDialog((int)SelectDataNoDialog.DATATYPE.DIC, 0);
            // Follows the same prompt-then-load pattern, with the dictionary data type.
            DialogResult dataNoDialogResult = dataNoDialog.ShowDialog();
            if (dataNoDialogResult == DialogResult.Cancel) {
                dataNoDialog.Dispose();
                dataNoDialog = null;
                return;
            }

            try {
                // ファイルの読み込み
                ret = this.coreRA1.LoadDictionary(dataNoDialog.DstDataNo, fileName);
            } catch {
                ret = -1;

            } finally {
                // エラー
                if (ret != 0) {
                    MessageBox.Show(FQ_ControlResources.Properties.Resources.Simulator_LoadErrorRead1 + "\n" +
                                    FQ_ControlResources.Properties.Resources.Simulator_LoadErrorRead2,
                                    FQ_ControlResources.Properties.Resources.Simulator_MsgBoxTitleError);
                }
                dataNoDialog.Dispose();
                dataNoDialog = null;
            }
        }

        /// <summary>
        /// 辞書グループデータファイルの読み込みを行う。
        /// </summary>
        /// <param name="fileName">File name for loading.</param>
        private void LoadDGPFile(string fileName) {
            int ret = 0;

            try {
                // ファイルの読み込み
                ret = this.coreRA1.LoadDictionaryGroup(fileName);
            } catch {
                ret = -1;

            } finally {
                // エラー
                if (ret != 0) {
                    MessageBox.Show(FQ_ControlResources.Properties.Resources.Simulator_LoadErrorRead1 + "\n" +
                                    FQ_ControlResources.Properties.Resources.Simulator_LoadErrorRead2,
                                    FQ_ControlResources.Properties.Resources.Simulator_MsgBoxTitleError);
                }
            }
        }

        /// <summary>
        /// システムデータファイルを読み込む
        /// </summary>
        /// <param name="fileName">File name for loading.</param>
        private void LoadSYDFile(string fileName) {
            int ret = 0;

            try {
                // ファイルの読み込み
                ret = this.coreRA1.LoadSystemData(fileName);
            } catch {
                ret = -1;

            } finally {
                // エラー
                if (ret != 0) {
                    MessageBox.Show(FQ_ControlResources.Properties.Resources.Simulator_LoadErrorRead1 + "\n" +
                                    FQ_ControlResources.Properties.Resources.Simulator_LoadErrorRead2,
                                    FQ_ControlResources.Properties.Resources.Simulator_MsgBoxTitleError);
                }
            }
        }

        /// <summary>
        /// バックアップデータファイルの保存を行う。
        /// </summary>
        /// <param name="fileName">File name for saving.</param>
        private void SaveBKDFile(string fileName) {


            // ファイルの保存
            int ret = 0;

            // Save errors show one shared access message, and exceptions count as -1, as in the
            // loaders.
            try {
                // ファイルの書き込み
                ret = this.coreRA1.SaveBackupData(fileName);
            } catch {
                ret = -1;

            } finally {
                // エラー
                if (ret != 0) {
                    MessageBox.Show(FQ_ControlResources.Properties.Resources.Simulator_SaveErrorAccess4,
                                    FQ_ControlResources.Properties.Resources.Simulator_MsgBoxTitleError);
                }
            }
        }

        /// <summary>
        /// シーンデータファイルの保存を行う。
        /// </summary>
        /// <param name="sceneNo">Scene number for saving.</param>
        /// <param name="fileName">File name for saving.</param>
        private void SaveSCNFile(int sceneNo, string fileName) {


            // ファイルの保存
            int ret = 0;

            // sceneNo comes straight from the save dialog; no further prompt is shown.
            try {
                // ファイルの書き込み
                ret = this.coreRA1.SaveScene(sceneNo, fileName);
            } catch {
                ret = -1;

            } finally {
                // エラー
                if (ret != 0) {
                    MessageBox.Show(FQ_ControlResources.Properties.Resources.Simulator_SaveErrorAccess4,
                                    FQ_ControlResources.Properties.Resources.Simulator_MsgBoxTitleError);
                }
            }
        }

        /// <summary>
        /// シーングループデータファイルの保存を行う。
        /// </summary>
        /// <param name="fileName">File name for saving.</param>
        private void SaveSGPFile(string fileName) {


            // ファイルの保存
            int ret = 0;

            try {
                // ファイルの書き込み
                ret = this.coreRA1.SaveSceneGroup(fileName);
            } catch {
                ret = -1;

            } finally {
                // エラー
                if (ret != 0) {
                    MessageBox.Show(FQ_ControlResources.Properties.Resources.Simulator_SaveErrorAccess4,
                                    FQ_ControlResources.Properties.Resources.Simulator_MsgBoxTitleError);
                }
            }
        }

        /// <summary>
        /// システムデータファイルの保存を行う。
        /// </summary>
        /// <param name="fileName">File name for saving.</param>
        private void SaveSYDFile(string fileName) {


            // ファイルの保存
            int ret = 0;

            try {
                // ファイルの書き込み
                ret = this.coreRA1.SaveSystemData(fileName);
            } catch {
                ret = -1;

            } finally {
                // エラー
                if (ret != 0) {
                    MessageBox.Show(FQ_ControlResources.Properties.Resources.Simulator_SaveErrorAccess4,
                                    FQ_ControlResources.Properties.Resources.Simulator_MsgBoxTitleError);
                }
            }
        }

        /// <summary>
        /// キャリブレーションデータファイルの保存を行う。
        /// </summary>
        /// <param name="calibDataNo">Calibration data number for saving.</param>
        /// <param name="fileName">File name for saving.</param>
        private void SaveCLBFile(int calibDataNo, string fileName) {


            // ファイルの保存
            int ret = 0;

            try {
                // ファイルの書き込み
                ret = this.coreRA1.SaveCalibration(calibDataNo, fileName);
            } catch {
                ret = -1;

            } finally {
                // エラー
                if (ret != 0) {
                    MessageBox.Show(FQ_ControlResources.Properties.Resources.Simulator_SaveErrorAccess4,
                                    FQ_ControlResources.Properties.Resources.Simulator_MsgBoxTitleError);
                }
            }
        }

        /// <summary>
        /// キャリブレーショングループデータファイルの保存を行う。
        /// </summary>
        /// <param name="fileName">File name for saving.</param>
        private void SaveCGPFile(string fileName) {


            // ファイルの保存
            int ret = 0;

            try {
                // ファイルの書き込み
                ret = this.coreRA1.SaveCalibrationGroup(fileName);
            } catch {
                ret = -1;

            } finally {
                // エラー
                if (ret != 0) {
                    MessageBox.Show(FQ_ControlResources.Properties.Resources.Simulator_SaveErrorAccess4,
                                    FQ_ControlResources.Properties.Resources.Simulator_MsgBoxTitleError);
                }
            }
        }

        /// <summary>
        /// 辞書データファイルの保存を行う。
        /// </summary>
        /// <param name="dicDataNo">Dictionary data number for saving.</param>
        /// <param name="fileName">File name for saving.</param>
        private void SaveDICFile(int dicDataNo, string fileName) {


            // ファイルの保存
            int ret = 0;

            try {
                // ファイルの書き込み
                ret = this.coreRA1.SaveDictionary(dicDataNo, fileName);
            } catch {
                ret = -1;

            } finally {
                // エラー
                if (ret != 0) {
                    MessageBox.Show(FQ_ControlResources.Properties.Resources.Simulator_SaveErrorAccess4,
                                    FQ_ControlResources.Properties.Resources.Simulator_MsgBoxTitleError);
                }
            }
        }

        /// <summary>
        /// 辞書グループデータの保存を行う。
        /// </summary>
        /// <param name="fileName">File name for saving.</param>
        private void SaveDGPFile(string fileName) {


            // ファイルの保存
            int ret = 0;

            try {
                // ファイルの書き込み
                ret = this.coreRA1.SaveDictionaryGroup(fileName);
            } catch {
                ret = -1;

            } finally {
                // エラー
                if (ret != 0) {
                    MessageBox.Show(FQ_ControlResources.Properties.Resources.Simulator_SaveErrorAccess4,
                                    FQ_ControlResources.Properties.Resources.Simulator_MsgBoxTitleError);
                }
            }
        }

        /// <summary>
        /// Form operation when measurement starts.
        /// </summary>
        private void StartRunControlAdjust() {
            // Hides the start button and shows the stop button in the same spot;
            // StopRunControlAdjust reverses each of these nine settings.
            this.btnStopRunningMeasure.Visible = true;
            this.btnRunningMeasure.Visible = false;
            this.btnImageBefore.Enabled = false;
            this.btnImageNext.Enabled = false;
            this.btnSelectImage.Enabled = false;
            this.btnSaveFile.Enabled = false;
            this.btnLoadFile.Enabled = false;
            this.chkJudgeStop.Enabled = false;
            this.cmbJudgeStop.Enabled = false;
        }

        /// <summary>
        /// Form operation at the end of the measurement.
        /// </summary>
        private void StopRunControlAdjust() {
            this.btnRunningMeasure.Visible = true;
            this.btnStopRunningMeasure.Visible = false;
            this.btnImageBefore.Enabled = true;
            this.btnImageNext.Enabled = true;
            this.btnSelectImage.Enabled = true;
            this.btnSaveFile.Enabled = true;
            this.btnLoadFile.Enabled = true;
            this.chkJudgeStop.Enabled = true;
            this.cmbJudgeStop.Enabled = true;
        }

        /// <summary>
        /// Send a message to Windows.
        /// </summary>
        /// <param name="windowName">Window name for sending messages.</param>
        /// <param name="winMessage">Message to send.</param>
        /// <param name="wParam">w param.</param>
        /// <param name="lParam">l param.</param>
        /// <returns>-1 if the window is not found, otherwise the result of the message.</returns>
        private int SendMessage2Window(string windowName, int winMessage, uint wParam, uint lParam) {
            // Returns -1 for an empty title without looking up any window.
            if (windowName == String.Empty) {
                return -1;
            }

            IntPtr hTarget = IntPtr.Zero;

            // Only the window title is matched (the class name is null), and it must match the
            // whole title, including the trailing spaces in WINNAME_SFW.
            hTarget = FindWindow(null, windowName);
            if (hTarget == IntPtr.Zero) {
                return -1;
            }

            // SendMessage waits until the target window has handled the message and returns its
            // result; every call in this class passes 0 for both parameters.
            return SendMessage(hTarget, winMessage, wParam, lParam);
        }

        /// <summary>
        /// Judgment result monitoring process.
        /// </summary>
        /// <returns>false=stop the serial measurement, true=continue.</returns>
        private bool WatchJudgeStop() {
            // Starts as true, so the run continues when monitoring is off or the result does not
            // match the target.
            bool watchFlag = true;

            // Collapses the total judgment to DECISION_OK or -1, the two values
            // cmbJudgeStop_SelectedIndexChanged can store.
            int watchJudgeResult = this.mscCLR.TotalJudge;
            if (watchJudgeResult != (int)SensorDecisionDefine.DECISION_OK) {
                watchJudgeResult = -1;
            }

            if (judgeStopEnable == true && watchJudgeResult == judgeStopTarget) {
                // The dialog receives the current file, the collapsed result, the last move folder
                // and the image folder; the button the user picks decides how the run continues.
                JudgeStopDialog judgeStopDialog = new JudgeStopDialog(this.fileName, watchJudgeResult, this.dstFolder, this.directoryPath);
                DialogResult judgeStopDialogResult = judgeStopDialog.ShowDialog();

                if (judgeStopDialogResult == DialogResult.OK) {
                    // The confirmed folder is kept in dstFolder for the next judge dialog and as
                    // the image dialog's starting folder.
                    dstFolder = judgeStopDialog.MoveDstFolder;
                    try {
                        // Moves the current image into dstFolder, overwriting any file of the same
                        // name there. The name stays in fileList until FileListUpdate runs after
                        // the run.
                        Microsoft.VisualBasic.FileIO.FileSystem.MoveFile(directoryPath + "\\" + fileName, dstFolder + "\\" + fileName, true);
                    } catch {
                        MessageBox.Show(FQ_ControlResources.Properties.Resources.Simulator_FileMoveError,
                                    FQ_ControlResources.Properties.Resources.Simulator_JudgeMonitorBtn1);
                        // A failed move ends the run, both by clearing the flag and through the
                        // false return.
                        this.reMeasureFlag = false;
                        watchFlag = false;
                    }
                } else if (judgeStopDialogResult == DialogResult.Abort) {
                    // Abort ends the continuous run.
                    this.reMeasureFlag = false;
                    watchFlag = false;
                } else if (judgeStopDialogResult == DialogResult.Ignore) {
                    // Ignore leaves the file in place, and the run continues with the next image.
                    ;
                } else {
                    MessageBox.Show("予想外の戻り値。",
                                    FQ_ControlResources.Properties.Resources.Simulator_MsgBoxTitleError);
                    // Any other dialog result is reported and also ends the run.
                    this.reMeasureFlag = false;
                    watchFlag = false;
                }
                judgeStopDialog.Dispose();
                judgeStopDialog = null;
            }

            return watchFlag;
        }

        /// <summary>
        /// 画像No情報を更新する。
        /// </summary>
        private void RefreshImageNoInfo() {
            // Shows a 1-based position: index 0 of 3 files appears as 1 and 3, and an empty list
            // shows 0 and 0.
            if (fileImageCount != 0) {
                this.lblImageNo.Text = (fileImageNo + 1).ToString();
                this.lblImageCount.Text = fileImageCount.ToString();
            } else {
                this.lblImageNo.Text = @"0";
                this.lblImageCount.Text = @"0";
            }
        }

        /// <summary>
        /// 現在のキャリブ番号を取得する。
        /// </summary>
        /// <returns>キャリブ番号。</returns>
        private int GetCurCalibDataNo() {
            // Asks coreRA1 for the current calibration number on each call.
            return this.coreRA1.CalibrationNo();
        }

        /// <summary>
        /// 言語切り替え。
        /// </summary>
        /// <param name="sender">メッセージ送信元。</param>
        /// <param name="e">イベント発生引数。</param>
        private void TSMILanguage_Click(object sender, EventArgs e) {
            // The shared language object is handed to the settings form. This handler does not
            // reapply the culture or the texts; the constructor set those once at start.
            FQ2_SoftwareCommon.LanguageSettingForm f = new FQ2_SoftwareCommon.LanguageSettingForm(language);
            f.ShowInTaskbar = false;
            f.TopMost = true;
            f.ShowDialog(this);
            f.Dispose();
            f = null;
        }

        private void txtImageFolder_TextChanged(object sender, EventArgs e) {
            // Puts the caret at the end of the text, so a path longer than the box keeps its
            // file-name end in view.
            this.txtImageFolder.Select(this.txtImageFolder.Text.Length, 0);
        }

        private void coreRA1_ProcessStarted(object sender) {
            // Either this event or the 5000 ms splash timer swaps the splash image for the live
            // screen; whichever comes second changes nothing visible.
            this.pbxSplash.Visible = false;
            this.pbxMultiScreen.Visible = true;
        }

        private void timerSplash_Tick(object sender, EventArgs e) {
            this.pbxSplash.Visible = false;
            this.pbxMultiScreen.Visible = true;
            // Disposing the timer stops it, so this tick runs once.
            this.timerSplash.Dispose();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e) {
            // The confirmation dialog is titled by the chosen action: ending the program or
            // switching to the other window.
            FQ2_SoftwareCommon.ExitSimulatorForm exitSIMDialog = new FQ2_SoftwareCommon.ExitSimulatorForm();

            if (this.isCloseSFW) {
                exitSIMDialog.Text = FQ_ControlResources.Properties.Resources.Simulator_MenuEnd;
            } else if (!this.isCloseSFW) {
                exitSIMDialog.Text = FQ_ControlResources.Properties.Resources.Simulator_MenuSwitchOnline;
            }
            DialogResult exitSIMDialogResult = exitSIMDialog.ShowDialog();

            // No closes without saving, because the handler returns without cancelling.
            if (exitSIMDialogResult == DialogResult.No) {
                //処理継続。
                return;

            } else if (exitSIMDialogResult == DialogResult.Yes) {
                // Yes saves through coreRA1 and then lets the close go on.
                this.coreRA1.SaveData();

            } else if (exitSIMDialogResult == DialogResult.Cancel) {
                // Cancel keeps the form open and resets isCloseSFW, so a later close through the
                // title bar, which sets no flag, closes the other window. Any other result lets
                // the close go ahead.
                this.isCloseSFW = true;
                e.Cancel = true;

            }
        }


        /// <summary>
        /// Updating feature multi-display.
        /// </summary>
        /// <param name="bmp">Image data.</param>
        private void UpdatePicture(Bitmap bmp) {
            // Hands the bitmap to the controller's own UpdatePicture on the UI thread. BeginInvoke
            // queues the call and returns without waiting, so the thread raising the event does
            // not wait for the form.
            UpdatePictureEventHandler updatePictureHandler = new UpdatePictureEventHandler(this.mscCLR.UpdatePicture);
            this.BeginInvoke(updatePictureHandler, new object[] { bmp });
        }
    }
}
