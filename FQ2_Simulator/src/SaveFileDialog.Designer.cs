namespace FQ2_Simulator
{
    partial class SaveFileDialog
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用されているリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.sfdFilePathSetting = new System.Windows.Forms.SaveFileDialog();
            this.grpSaveItem = new System.Windows.Forms.GroupBox();
            this.numDicDataNo = new System.Windows.Forms.NumericUpDown();
            this.numCalibDataNo = new System.Windows.Forms.NumericUpDown();
            this.numSceneNo = new System.Windows.Forms.NumericUpDown();
            this.rdoDicGroupData = new System.Windows.Forms.RadioButton();
            this.rdoDicData = new System.Windows.Forms.RadioButton();
            this.rdoCalibGroupData = new System.Windows.Forms.RadioButton();
            this.rdoBKD = new System.Windows.Forms.RadioButton();
            this.rdoCalibData = new System.Windows.Forms.RadioButton();
            this.rdoSystemData = new System.Windows.Forms.RadioButton();
            this.rdoSceneGroupData = new System.Windows.Forms.RadioButton();
            this.rdoSceneData = new System.Windows.Forms.RadioButton();
            this.grpSavePath = new System.Windows.Forms.GroupBox();
            this.btnFilePathSetting = new System.Windows.Forms.Button();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.lblFileName = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpSaveItem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDicDataNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCalibDataNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSceneNo)).BeginInit();
            this.grpSavePath.SuspendLayout();
            this.SuspendLayout();
            // 
            // sfdFilePathSetting
            // 
            this.sfdFilePathSetting.OverwritePrompt = false;
            // 
            // grpSaveItem
            // 
            this.grpSaveItem.Controls.Add(this.numDicDataNo);
            this.grpSaveItem.Controls.Add(this.numCalibDataNo);
            this.grpSaveItem.Controls.Add(this.numSceneNo);
            this.grpSaveItem.Controls.Add(this.rdoDicGroupData);
            this.grpSaveItem.Controls.Add(this.rdoDicData);
            this.grpSaveItem.Controls.Add(this.rdoCalibGroupData);
            this.grpSaveItem.Controls.Add(this.rdoBKD);
            this.grpSaveItem.Controls.Add(this.rdoCalibData);
            this.grpSaveItem.Controls.Add(this.rdoSystemData);
            this.grpSaveItem.Controls.Add(this.rdoSceneGroupData);
            this.grpSaveItem.Controls.Add(this.rdoSceneData);
            this.grpSaveItem.Location = new System.Drawing.Point(12, 12);
            this.grpSaveItem.Name = "grpSaveItem";
            this.grpSaveItem.Size = new System.Drawing.Size(366, 265);
            this.grpSaveItem.TabIndex = 0;
            this.grpSaveItem.TabStop = false;
            this.grpSaveItem.Text = "保存対象";
            // 
            // numDicDataNo
            // 
            this.numDicDataNo.Location = new System.Drawing.Point(261, 145);
            this.numDicDataNo.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numDicDataNo.Name = "numDicDataNo";
            this.numDicDataNo.Size = new System.Drawing.Size(75, 19);
            this.numDicDataNo.TabIndex = 2;
            // 
            // numCalibDataNo
            // 
            this.numCalibDataNo.Location = new System.Drawing.Point(261, 85);
            this.numCalibDataNo.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numCalibDataNo.Name = "numCalibDataNo";
            this.numCalibDataNo.Size = new System.Drawing.Size(75, 19);
            this.numCalibDataNo.TabIndex = 2;
            // 
            // numSceneNo
            // 
            this.numSceneNo.Location = new System.Drawing.Point(261, 25);
            this.numSceneNo.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numSceneNo.Name = "numSceneNo";
            this.numSceneNo.Size = new System.Drawing.Size(75, 19);
            this.numSceneNo.TabIndex = 2;
            // 
            // rdoDicGroupData
            // 
            this.rdoDicGroupData.AutoSize = true;
            this.rdoDicGroupData.Location = new System.Drawing.Point(24, 175);
            this.rdoDicGroupData.Name = "rdoDicGroupData";
            this.rdoDicGroupData.Size = new System.Drawing.Size(87, 16);
            this.rdoDicGroupData.TabIndex = 0;
            this.rdoDicGroupData.Text = "全辞書データ";
            this.rdoDicGroupData.UseVisualStyleBackColor = true;
            this.rdoDicGroupData.CheckedChanged += new System.EventHandler(this.rdoSaveType_CheckedChanged);
            // 
            // rdoDicData
            // 
            this.rdoDicData.AutoSize = true;
            this.rdoDicData.Location = new System.Drawing.Point(24, 145);
            this.rdoDicData.Name = "rdoDicData";
            this.rdoDicData.Size = new System.Drawing.Size(75, 16);
            this.rdoDicData.TabIndex = 0;
            this.rdoDicData.Text = "辞書データ";
            this.rdoDicData.UseVisualStyleBackColor = true;
            this.rdoDicData.CheckedChanged += new System.EventHandler(this.rdoSaveType_CheckedChanged);
            // 
            // rdoCalibGroupData
            // 
            this.rdoCalibGroupData.AutoSize = true;
            this.rdoCalibGroupData.Location = new System.Drawing.Point(24, 115);
            this.rdoCalibGroupData.Name = "rdoCalibGroupData";
            this.rdoCalibGroupData.Size = new System.Drawing.Size(167, 16);
            this.rdoCalibGroupData.TabIndex = 0;
            this.rdoCalibGroupData.Text = "キャリブレーショングループデータ";
            this.rdoCalibGroupData.UseVisualStyleBackColor = true;
            this.rdoCalibGroupData.CheckedChanged += new System.EventHandler(this.rdoSaveType_CheckedChanged);
            // 
            // rdoBKD
            // 
            this.rdoBKD.AutoSize = true;
            this.rdoBKD.Location = new System.Drawing.Point(24, 235);
            this.rdoBKD.Name = "rdoBKD";
            this.rdoBKD.Size = new System.Drawing.Size(88, 16);
            this.rdoBKD.TabIndex = 0;
            this.rdoBKD.Text = "センサ全情報";
            this.rdoBKD.UseVisualStyleBackColor = true;
            this.rdoBKD.CheckedChanged += new System.EventHandler(this.rdoSaveType_CheckedChanged);
            // 
            // rdoCalibData
            // 
            this.rdoCalibData.AutoSize = true;
            this.rdoCalibData.Location = new System.Drawing.Point(24, 85);
            this.rdoCalibData.Name = "rdoCalibData";
            this.rdoCalibData.Size = new System.Drawing.Size(129, 16);
            this.rdoCalibData.TabIndex = 0;
            this.rdoCalibData.Text = "キャリブレーションデータ";
            this.rdoCalibData.UseVisualStyleBackColor = true;
            this.rdoCalibData.CheckedChanged += new System.EventHandler(this.rdoSaveType_CheckedChanged);
            // 
            // rdoSystemData
            // 
            this.rdoSystemData.AutoSize = true;
            this.rdoSystemData.Location = new System.Drawing.Point(24, 205);
            this.rdoSystemData.Name = "rdoSystemData";
            this.rdoSystemData.Size = new System.Drawing.Size(118, 16);
            this.rdoSystemData.TabIndex = 0;
            this.rdoSystemData.Text = "センサシステムデータ";
            this.rdoSystemData.UseVisualStyleBackColor = true;
            this.rdoSystemData.CheckedChanged += new System.EventHandler(this.rdoSaveType_CheckedChanged);
            // 
            // rdoSceneGroupData
            // 
            this.rdoSceneGroupData.AutoSize = true;
            this.rdoSceneGroupData.Location = new System.Drawing.Point(24, 55);
            this.rdoSceneGroupData.Name = "rdoSceneGroupData";
            this.rdoSceneGroupData.Size = new System.Drawing.Size(118, 16);
            this.rdoSceneGroupData.TabIndex = 0;
            this.rdoSceneGroupData.Text = "シーングループデータ";
            this.rdoSceneGroupData.UseVisualStyleBackColor = true;
            this.rdoSceneGroupData.CheckedChanged += new System.EventHandler(this.rdoSaveType_CheckedChanged);
            // 
            // rdoSceneData
            // 
            this.rdoSceneData.AutoSize = true;
            this.rdoSceneData.Checked = true;
            this.rdoSceneData.Location = new System.Drawing.Point(24, 25);
            this.rdoSceneData.Name = "rdoSceneData";
            this.rdoSceneData.Size = new System.Drawing.Size(80, 16);
            this.rdoSceneData.TabIndex = 0;
            this.rdoSceneData.TabStop = true;
            this.rdoSceneData.Text = "シーンデータ";
            this.rdoSceneData.UseVisualStyleBackColor = true;
            this.rdoSceneData.CheckedChanged += new System.EventHandler(this.rdoSaveType_CheckedChanged);
            // 
            // grpSavePath
            // 
            this.grpSavePath.Controls.Add(this.btnFilePathSetting);
            this.grpSavePath.Controls.Add(this.txtFilePath);
            this.grpSavePath.Controls.Add(this.lblFileName);
            this.grpSavePath.Location = new System.Drawing.Point(12, 290);
            this.grpSavePath.Name = "grpSavePath";
            this.grpSavePath.Size = new System.Drawing.Size(366, 70);
            this.grpSavePath.TabIndex = 1;
            this.grpSavePath.TabStop = false;
            this.grpSavePath.Text = "保存先";
            // 
            // btnFilePathSetting
            // 
            this.btnFilePathSetting.Location = new System.Drawing.Point(335, 28);
            this.btnFilePathSetting.Name = "btnFilePathSetting";
            this.btnFilePathSetting.Size = new System.Drawing.Size(25, 23);
            this.btnFilePathSetting.TabIndex = 2;
            this.btnFilePathSetting.Text = "...";
            this.btnFilePathSetting.UseVisualStyleBackColor = true;
            this.btnFilePathSetting.Click += new System.EventHandler(this.btnFilePathSetting_Click);
            // 
            // txtFilePath
            // 
            this.txtFilePath.BackColor = System.Drawing.SystemColors.Window;
            this.txtFilePath.Location = new System.Drawing.Point(126, 30);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.ReadOnly = true;
            this.txtFilePath.Size = new System.Drawing.Size(209, 19);
            this.txtFilePath.TabIndex = 1;
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new System.Drawing.Point(22, 33);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(57, 12);
            this.lblFileName.TabIndex = 0;
            this.lblFileName.Text = "ファイル名 :";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(225, 371);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(306, 371);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // SaveFileDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(388, 403);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpSavePath);
            this.Controls.Add(this.grpSaveItem);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SaveFileDialog";
            this.Text = "SaveFileDialog";
            this.grpSaveItem.ResumeLayout(false);
            this.grpSaveItem.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDicDataNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCalibDataNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSceneNo)).EndInit();
            this.grpSavePath.ResumeLayout(false);
            this.grpSavePath.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SaveFileDialog sfdFilePathSetting;
        private System.Windows.Forms.GroupBox grpSaveItem;
        private System.Windows.Forms.RadioButton rdoBKD;
        private System.Windows.Forms.RadioButton rdoSystemData;
        private System.Windows.Forms.RadioButton rdoSceneGroupData;
        private System.Windows.Forms.RadioButton rdoSceneData;
        private System.Windows.Forms.GroupBox grpSavePath;
        private System.Windows.Forms.Button btnFilePathSetting;
        private System.Windows.Forms.TextBox txtFilePath;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.NumericUpDown numSceneNo;
        private System.Windows.Forms.RadioButton rdoDicGroupData;
        private System.Windows.Forms.RadioButton rdoDicData;
        private System.Windows.Forms.RadioButton rdoCalibGroupData;
        private System.Windows.Forms.RadioButton rdoCalibData;
        private System.Windows.Forms.NumericUpDown numCalibDataNo;
        private System.Windows.Forms.NumericUpDown numDicDataNo;
    }
}
