namespace ASCOM.MotorFocus
{
    partial class SetupDialogForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupDialogForm));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.picASCOM = new System.Windows.Forms.PictureBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.settingTable = new System.Windows.Forms.TableLayoutPanel();
            this.bRefreshComPorts = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.newPreset = new System.Windows.Forms.Button();
            this.savedPreset = new System.Windows.Forms.ComboBox();
            this.cmdLoadPreset = new System.Windows.Forms.Button();
            this.bTest = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.comPort = new System.Windows.Forms.ComboBox();
            this.cmdSaveConfig = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.extendFirmwareSetting1 = new ExtendFirmwareSetting();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picASCOM)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.groupBox2.Controls.Add(this.picASCOM);
            this.extendFirmwareSetting1.SetFirmwareSetting(this.groupBox2, null);
            this.groupBox2.Location = new System.Drawing.Point(12, 8);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(3, 0, 3, 5);
            this.groupBox2.Size = new System.Drawing.Size(384, 77);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            // 
            // picASCOM
            // 
            this.picASCOM.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picASCOM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendFirmwareSetting1.SetFirmwareSetting(this.picASCOM, null);
            this.picASCOM.Image = ((System.Drawing.Image)(resources.GetObject("picASCOM.Image")));
            this.picASCOM.InitialImage = ((System.Drawing.Image)(resources.GetObject("picASCOM.InitialImage")));
            this.picASCOM.Location = new System.Drawing.Point(3, 13);
            this.picASCOM.Margin = new System.Windows.Forms.Padding(0);
            this.picASCOM.Name = "picASCOM";
            this.picASCOM.Size = new System.Drawing.Size(378, 59);
            this.picASCOM.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picASCOM.TabIndex = 3;
            this.picASCOM.TabStop = false;
            this.picASCOM.Click += new System.EventHandler(this.BrowseToAscom);
            this.picASCOM.DoubleClick += new System.EventHandler(this.BrowseToAscom);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.statusStrip1.AutoSize = false;
            this.statusStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.extendFirmwareSetting1.SetFirmwareSetting(this.statusStrip1, null);
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsStatusLabel,
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(-1, 241);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(410, 22);
            this.statusStrip1.TabIndex = 12;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tsStatusLabel
            // 
            this.tsStatusLabel.AutoSize = false;
            this.tsStatusLabel.Name = "tsStatusLabel";
            this.tsStatusLabel.Size = new System.Drawing.Size(301, 17);
            this.tsStatusLabel.Text = "                                                                                                  ";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(118, 15);
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.AutoSize = true;
            this.groupBox1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox1.Controls.Add(this.settingTable);
            this.groupBox1.Controls.Add(this.bRefreshComPorts);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.bTest);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.comPort);
            this.extendFirmwareSetting1.SetFirmwareSetting(this.groupBox1, null);
            this.groupBox1.Location = new System.Drawing.Point(12, 92);
            this.groupBox1.MaximumSize = new System.Drawing.Size(380, 406);
            this.groupBox1.MinimumSize = new System.Drawing.Size(380, 106);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(380, 109);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Settings";
            // 
            // settingTable
            // 
            this.settingTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.settingTable.AutoScroll = true;
            this.settingTable.AutoScrollMinSize = new System.Drawing.Size(340, 0);
            this.settingTable.AutoSize = true;
            this.settingTable.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.settingTable.ColumnCount = 3;
            this.settingTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.settingTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.settingTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.extendFirmwareSetting1.SetFirmwareSetting(this.settingTable, null);
            this.settingTable.Location = new System.Drawing.Point(12, 93);
            this.settingTable.MaximumSize = new System.Drawing.Size(360, 306);
            this.settingTable.MinimumSize = new System.Drawing.Size(360, 0);
            this.settingTable.Name = "settingTable";
            this.settingTable.Padding = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.settingTable.RowCount = 1;
            this.settingTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.settingTable.Size = new System.Drawing.Size(360, 1);
            this.settingTable.TabIndex = 43;
            // 
            // bRefreshComPorts
            // 
            this.extendFirmwareSetting1.SetFirmwareSetting(this.bRefreshComPorts, null);
            this.bRefreshComPorts.Location = new System.Drawing.Point(199, 18);
            this.bRefreshComPorts.Margin = new System.Windows.Forms.Padding(2);
            this.bRefreshComPorts.Name = "bRefreshComPorts";
            this.bRefreshComPorts.Size = new System.Drawing.Size(25, 23);
            this.bRefreshComPorts.TabIndex = 42;
            this.bRefreshComPorts.Text = "↻";
            this.bRefreshComPorts.UseVisualStyleBackColor = true;
            this.bRefreshComPorts.Click += new System.EventHandler(this.bRefreshComPorts_Click_1);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.newPreset);
            this.groupBox3.Controls.Add(this.savedPreset);
            this.groupBox3.Controls.Add(this.cmdLoadPreset);
            this.extendFirmwareSetting1.SetFirmwareSetting(this.groupBox3, null);
            this.groupBox3.Location = new System.Drawing.Point(12, 45);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox3.Size = new System.Drawing.Size(362, 46);
            this.groupBox3.TabIndex = 41;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Presets";
            // 
            // newPreset
            // 
            this.newPreset.Enabled = false;
            this.extendFirmwareSetting1.SetFirmwareSetting(this.newPreset, null);
            this.newPreset.Location = new System.Drawing.Point(153, 15);
            this.newPreset.Margin = new System.Windows.Forms.Padding(2);
            this.newPreset.Name = "newPreset";
            this.newPreset.Size = new System.Drawing.Size(46, 20);
            this.newPreset.TabIndex = 36;
            this.newPreset.Text = "New...";
            this.newPreset.UseVisualStyleBackColor = true;
            this.newPreset.Click += new System.EventHandler(this.newPreset_Click);
            // 
            // savedPreset
            // 
            this.savedPreset.CausesValidation = false;
            this.savedPreset.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.savedPreset.Enabled = false;
            this.extendFirmwareSetting1.SetFirmwareSetting(this.savedPreset, null);
            this.savedPreset.FormattingEnabled = true;
            this.savedPreset.Location = new System.Drawing.Point(14, 15);
            this.savedPreset.Margin = new System.Windows.Forms.Padding(2);
            this.savedPreset.Name = "savedPreset";
            this.savedPreset.Size = new System.Drawing.Size(126, 21);
            this.savedPreset.TabIndex = 27;
            this.savedPreset.SelectedIndexChanged += new System.EventHandler(this.savedPreset_SelectedIndexChanged);
            // 
            // cmdLoadPreset
            // 
            this.cmdLoadPreset.Enabled = false;
            this.extendFirmwareSetting1.SetFirmwareSetting(this.cmdLoadPreset, null);
            this.cmdLoadPreset.Location = new System.Drawing.Point(231, 15);
            this.cmdLoadPreset.Margin = new System.Windows.Forms.Padding(2);
            this.cmdLoadPreset.Name = "cmdLoadPreset";
            this.cmdLoadPreset.Size = new System.Drawing.Size(75, 20);
            this.cmdLoadPreset.TabIndex = 29;
            this.cmdLoadPreset.Text = "Use preset";
            this.cmdLoadPreset.UseVisualStyleBackColor = true;
            this.cmdLoadPreset.Click += new System.EventHandler(this.cmdLoadPreset_Click);
            // 
            // bTest
            // 
            this.extendFirmwareSetting1.SetFirmwareSetting(this.bTest, null);
            this.bTest.Location = new System.Drawing.Point(237, 17);
            this.bTest.Name = "bTest";
            this.bTest.Size = new System.Drawing.Size(124, 23);
            this.bTest.TabIndex = 40;
            this.bTest.Text = "Connect to device";
            this.bTest.UseVisualStyleBackColor = true;
            this.bTest.Click += new System.EventHandler(this.bTest_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.extendFirmwareSetting1.SetFirmwareSetting(this.label7, null);
            this.label7.Location = new System.Drawing.Point(19, 23);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(55, 13);
            this.label7.TabIndex = 39;
            this.label7.Text = "COM port:";
            // 
            // comPort
            // 
            this.comPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.errorProvider1.SetError(this.comPort, "Please select a COM port!");
            this.extendFirmwareSetting1.SetFirmwareSetting(this.comPort, null);
            this.comPort.FormattingEnabled = true;
            this.comPort.Location = new System.Drawing.Point(105, 19);
            this.comPort.Name = "comPort";
            this.comPort.Size = new System.Drawing.Size(75, 21);
            this.comPort.TabIndex = 38;
            this.comPort.SelectedIndexChanged += new System.EventHandler(this.comPort_SelectedIndexChanged);
            this.comPort.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comPort_MouseDown);
            // 
            // cmdSaveConfig
            // 
            this.cmdSaveConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdSaveConfig.Enabled = false;
            this.extendFirmwareSetting1.SetFirmwareSetting(this.cmdSaveConfig, null);
            this.cmdSaveConfig.Location = new System.Drawing.Point(140, 213);
            this.cmdSaveConfig.Margin = new System.Windows.Forms.Padding(2);
            this.cmdSaveConfig.Name = "cmdSaveConfig";
            this.cmdSaveConfig.Size = new System.Drawing.Size(90, 23);
            this.cmdSaveConfig.TabIndex = 29;
            this.cmdSaveConfig.Text = "Save preset";
            this.cmdSaveConfig.UseVisualStyleBackColor = true;
            this.cmdSaveConfig.Click += new System.EventHandler(this.cmdSaveConfig_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.extendFirmwareSetting1.SetFirmwareSetting(this.cmdCancel, null);
            this.cmdCancel.Location = new System.Drawing.Point(28, 213);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(58, 23);
            this.cmdCancel.TabIndex = 28;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.extendFirmwareSetting1.SetFirmwareSetting(this.cmdOK, null);
            this.cmdOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmdOK.Location = new System.Drawing.Point(277, 213);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(96, 23);
            this.cmdOK.TabIndex = 27;
            this.cmdOK.Text = "Save to device";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider1.ContainerControl = this;
            // 
            // SetupDialogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(407, 264);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdSaveConfig);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.groupBox2);
            this.MaximumSize = new System.Drawing.Size(423, 597);
            this.MinimumSize = new System.Drawing.Size(423, 293);
            this.Name = "SetupDialogForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Belrorel MotorFocus Setup v3.0.5";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SetupDialogForm_FormClosing);
            this.Load += new System.EventHandler(this.SetupDialogForm_Load);
            this.Shown += new System.EventHandler(this.SetupDialogForm_Shown);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picASCOM)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.PictureBox picASCOM;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button bRefreshComPorts;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button newPreset;
        private System.Windows.Forms.ComboBox savedPreset;
        private System.Windows.Forms.Button cmdLoadPreset;
        private System.Windows.Forms.Button bTest;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox comPort;
        private System.Windows.Forms.Button cmdSaveConfig;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.TableLayoutPanel settingTable;
        private ExtendFirmwareSetting extendFirmwareSetting1;
    }
}
