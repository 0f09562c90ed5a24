namespace ZenroNo
{
	partial class OptionsForm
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
			this.tbExifToolPath = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lbExifToolUseInternalVersion = new System.Windows.Forms.Label();
			this.rbExifToolUseInternal = new System.Windows.Forms.RadioButton();
			this.btnSearchExifTool = new System.Windows.Forms.Button();
			this.rbExifToolManual = new System.Windows.Forms.RadioButton();
			this.rbExifToolSearchPath = new System.Windows.Forms.RadioButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.btnSearchContactsFile = new System.Windows.Forms.Button();
			this.tbContactsPath = new System.Windows.Forms.TextBox();
			this.rbContactsPathManual = new System.Windows.Forms.RadioButton();
			this.rbContactsPathDefault = new System.Windows.Forms.RadioButton();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.lbShellMenuExtensionsStatus = new System.Windows.Forms.Label();
			this.btnShellMenuExtsDisable = new System.Windows.Forms.Button();
			this.btnShellMenuExtsEnable = new System.Windows.Forms.Button();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.nudFaceAreaOverlapPercent = new System.Windows.Forms.NumericUpDown();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.btnSearchDefaultKeywordFile = new System.Windows.Forms.Button();
			this.tbDefaultKeywordFile = new System.Windows.Forms.TextBox();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.lvFileExt = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.btnAddFileExt = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.panelOptions = new System.Windows.Forms.Panel();
			this.cbIptcUseUTF8 = new System.Windows.Forms.CheckBox();
			this.cbIgnoreFilesMissingXMP = new System.Windows.Forms.CheckBox();
			this.cbExifToolIgnoreMinorErrors = new System.Windows.Forms.CheckBox();
			this.cbCopyExifGpsToXmp = new System.Windows.Forms.CheckBox();
			this.cbCreateBackupFile = new System.Windows.Forms.CheckBox();
			this.cbUpdateModTime = new System.Windows.Forms.CheckBox();
			this.cbUseXmpSidecar = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudFaceAreaOverlapPercent)).BeginInit();
			this.groupBox4.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.panelOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbExifToolPath
			// 
			this.tbExifToolPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tbExifToolPath.Location = new System.Drawing.Point(25, 76);
			this.tbExifToolPath.Name = "tbExifToolPath";
			this.tbExifToolPath.Size = new System.Drawing.Size(605, 20);
			this.tbExifToolPath.TabIndex = 0;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.lbExifToolUseInternalVersion);
			this.groupBox1.Controls.Add(this.rbExifToolUseInternal);
			this.groupBox1.Controls.Add(this.btnSearchExifTool);
			this.groupBox1.Controls.Add(this.rbExifToolManual);
			this.groupBox1.Controls.Add(this.rbExifToolSearchPath);
			this.groupBox1.Controls.Add(this.tbExifToolPath);
			this.groupBox1.Location = new System.Drawing.Point(6, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(670, 101);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "ExifTool Executable";
			// 
			// lbExifToolUseInternalVersion
			// 
			this.lbExifToolUseInternalVersion.AutoSize = true;
			this.lbExifToolUseInternalVersion.Location = new System.Drawing.Point(127, 21);
			this.lbExifToolUseInternalVersion.Name = "lbExifToolUseInternalVersion";
			this.lbExifToolUseInternalVersion.Size = new System.Drawing.Size(143, 13);
			this.lbExifToolUseInternalVersion.TabIndex = 5;
			this.lbExifToolUseInternalVersion.Text = "lbExifToolUseInternalVersion";
			// 
			// rbExifToolUseInternal
			// 
			this.rbExifToolUseInternal.AutoSize = true;
			this.rbExifToolUseInternal.Checked = true;
			this.rbExifToolUseInternal.Location = new System.Drawing.Point(6, 19);
			this.rbExifToolUseInternal.Name = "rbExifToolUseInternal";
			this.rbExifToolUseInternal.Size = new System.Drawing.Size(117, 17);
			this.rbExifToolUseInternal.TabIndex = 4;
			this.rbExifToolUseInternal.TabStop = true;
			this.rbExifToolUseInternal.Text = "Use internal exiftool";
			this.rbExifToolUseInternal.UseVisualStyleBackColor = true;
			// 
			// btnSearchExifTool
			// 
			this.btnSearchExifTool.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSearchExifTool.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSearchExifTool.Location = new System.Drawing.Point(636, 74);
			this.btnSearchExifTool.Name = "btnSearchExifTool";
			this.btnSearchExifTool.Size = new System.Drawing.Size(28, 23);
			this.btnSearchExifTool.TabIndex = 3;
			this.btnSearchExifTool.Text = "...";
			this.btnSearchExifTool.UseVisualStyleBackColor = true;
			this.btnSearchExifTool.Click += new System.EventHandler(this.btnSearchExifTool_Click);
			// 
			// rbExifToolManual
			// 
			this.rbExifToolManual.AutoSize = true;
			this.rbExifToolManual.Location = new System.Drawing.Point(6, 57);
			this.rbExifToolManual.Name = "rbExifToolManual";
			this.rbExifToolManual.Size = new System.Drawing.Size(157, 17);
			this.rbExifToolManual.TabIndex = 2;
			this.rbExifToolManual.Text = "Use this exiftool executable:";
			this.rbExifToolManual.UseVisualStyleBackColor = true;
			this.rbExifToolManual.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			// 
			// rbExifToolSearchPath
			// 
			this.rbExifToolSearchPath.AutoSize = true;
			this.rbExifToolSearchPath.Location = new System.Drawing.Point(6, 38);
			this.rbExifToolSearchPath.Name = "rbExifToolSearchPath";
			this.rbExifToolSearchPath.Size = new System.Drawing.Size(264, 17);
			this.rbExifToolSearchPath.TabIndex = 1;
			this.rbExifToolSearchPath.Text = "Search exiftool executable in search path ($PATH)";
			this.rbExifToolSearchPath.UseVisualStyleBackColor = true;
			this.rbExifToolSearchPath.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.btnSearchContactsFile);
			this.groupBox2.Controls.Add(this.tbContactsPath);
			this.groupBox2.Controls.Add(this.rbContactsPathManual);
			this.groupBox2.Controls.Add(this.rbContactsPathDefault);
			this.groupBox2.Location = new System.Drawing.Point(6, 113);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(670, 82);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Picasa Contacts Definition File";
			// 
			// btnSearchContactsFile
			// 
			this.btnSearchContactsFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSearchContactsFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSearchContactsFile.Location = new System.Drawing.Point(636, 55);
			this.btnSearchContactsFile.Name = "btnSearchContactsFile";
			this.btnSearchContactsFile.Size = new System.Drawing.Size(28, 23);
			this.btnSearchContactsFile.TabIndex = 4;
			this.btnSearchContactsFile.Text = "...";
			this.btnSearchContactsFile.UseVisualStyleBackColor = true;
			this.btnSearchContactsFile.Click += new System.EventHandler(this.btnSearchContactsFile_Click);
			// 
			// tbContactsPath
			// 
			this.tbContactsPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tbContactsPath.Location = new System.Drawing.Point(25, 57);
			this.tbContactsPath.Name = "tbContactsPath";
			this.tbContactsPath.Size = new System.Drawing.Size(605, 20);
			this.tbContactsPath.TabIndex = 2;
			// 
			// rbContactsPathManual
			// 
			this.rbContactsPathManual.AutoSize = true;
			this.rbContactsPathManual.Location = new System.Drawing.Point(6, 38);
			this.rbContactsPathManual.Name = "rbContactsPathManual";
			this.rbContactsPathManual.Size = new System.Drawing.Size(268, 17);
			this.rbContactsPathManual.TabIndex = 1;
			this.rbContactsPathManual.Text = "Use this path for Picasa contacts file (contacts.xml):";
			this.rbContactsPathManual.UseVisualStyleBackColor = true;
			this.rbContactsPathManual.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			// 
			// rbContactsPathDefault
			// 
			this.rbContactsPathDefault.AutoSize = true;
			this.rbContactsPathDefault.Checked = true;
			this.rbContactsPathDefault.Location = new System.Drawing.Point(6, 19);
			this.rbContactsPathDefault.Name = "rbContactsPathDefault";
			this.rbContactsPathDefault.Size = new System.Drawing.Size(174, 17);
			this.rbContactsPathDefault.TabIndex = 0;
			this.rbContactsPathDefault.TabStop = true;
			this.rbContactsPathDefault.Text = "Use default Picasa contacts file";
			this.rbContactsPathDefault.UseVisualStyleBackColor = true;
			this.rbContactsPathDefault.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOK.Location = new System.Drawing.Point(12, 420);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(93, 420);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox3.Controls.Add(this.lbShellMenuExtensionsStatus);
			this.groupBox3.Controls.Add(this.btnShellMenuExtsDisable);
			this.groupBox3.Controls.Add(this.btnShellMenuExtsEnable);
			this.groupBox3.Location = new System.Drawing.Point(6, 253);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(670, 70);
			this.groupBox3.TabIndex = 5;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Windows Shell Menu Extension (in Windows Registry)";
			// 
			// lbShellMenuExtensionsStatus
			// 
			this.lbShellMenuExtensionsStatus.AutoSize = true;
			this.lbShellMenuExtensionsStatus.Location = new System.Drawing.Point(3, 21);
			this.lbShellMenuExtensionsStatus.Name = "lbShellMenuExtensionsStatus";
			this.lbShellMenuExtensionsStatus.Size = new System.Drawing.Size(146, 13);
			this.lbShellMenuExtensionsStatus.TabIndex = 2;
			this.lbShellMenuExtensionsStatus.Text = "lbShellMenuExtensionsStatus";
			// 
			// btnShellMenuExtsDisable
			// 
			this.btnShellMenuExtsDisable.Location = new System.Drawing.Point(88, 43);
			this.btnShellMenuExtsDisable.Name = "btnShellMenuExtsDisable";
			this.btnShellMenuExtsDisable.Size = new System.Drawing.Size(75, 23);
			this.btnShellMenuExtsDisable.TabIndex = 1;
			this.btnShellMenuExtsDisable.Text = "Disable";
			this.btnShellMenuExtsDisable.UseVisualStyleBackColor = true;
			this.btnShellMenuExtsDisable.Click += new System.EventHandler(this.btnShellMenuExtsDisable_Click);
			// 
			// btnShellMenuExtsEnable
			// 
			this.btnShellMenuExtsEnable.Location = new System.Drawing.Point(6, 43);
			this.btnShellMenuExtsEnable.Name = "btnShellMenuExtsEnable";
			this.btnShellMenuExtsEnable.Size = new System.Drawing.Size(75, 23);
			this.btnShellMenuExtsEnable.TabIndex = 0;
			this.btnShellMenuExtsEnable.Text = "Enable";
			this.btnShellMenuExtsEnable.UseVisualStyleBackColor = true;
			this.btnShellMenuExtsEnable.Click += new System.EventHandler(this.btnShellMenuExtsEnable_Click);
			// 
			// groupBox6
			// 
			this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox6.Controls.Add(this.label4);
			this.groupBox6.Controls.Add(this.label3);
			this.groupBox6.Controls.Add(this.nudFaceAreaOverlapPercent);
			this.groupBox6.Location = new System.Drawing.Point(6, 329);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(670, 46);
			this.groupBox6.TabIndex = 8;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Miscellaneous Settings";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(356, 21);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(43, 13);
			this.label4.TabIndex = 2;
			this.label4.Text = "percent";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(3, 21);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(288, 13);
			this.label3.TabIndex = 1;
			this.label3.Text = "Two faces with same name are identical if area overlaps by ";
			// 
			// nudFaceAreaOverlapPercent
			// 
			this.nudFaceAreaOverlapPercent.Location = new System.Drawing.Point(296, 19);
			this.nudFaceAreaOverlapPercent.Name = "nudFaceAreaOverlapPercent";
			this.nudFaceAreaOverlapPercent.Size = new System.Drawing.Size(54, 20);
			this.nudFaceAreaOverlapPercent.TabIndex = 0;
			// 
			// groupBox4
			// 
			this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox4.Controls.Add(this.btnSearchDefaultKeywordFile);
			this.groupBox4.Controls.Add(this.tbDefaultKeywordFile);
			this.groupBox4.Location = new System.Drawing.Point(6, 201);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(670, 46);
			this.groupBox4.TabIndex = 9;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Default keyword file";
			// 
			// btnSearchDefaultKeywordFile
			// 
			this.btnSearchDefaultKeywordFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSearchDefaultKeywordFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSearchDefaultKeywordFile.Location = new System.Drawing.Point(636, 17);
			this.btnSearchDefaultKeywordFile.Name = "btnSearchDefaultKeywordFile";
			this.btnSearchDefaultKeywordFile.Size = new System.Drawing.Size(28, 23);
			this.btnSearchDefaultKeywordFile.TabIndex = 5;
			this.btnSearchDefaultKeywordFile.Text = "...";
			this.btnSearchDefaultKeywordFile.UseVisualStyleBackColor = true;
			this.btnSearchDefaultKeywordFile.Click += new System.EventHandler(this.btnSearchDefaultKeywordFile_Click);
			// 
			// tbDefaultKeywordFile
			// 
			this.tbDefaultKeywordFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tbDefaultKeywordFile.Location = new System.Drawing.Point(6, 19);
			this.tbDefaultKeywordFile.Name = "tbDefaultKeywordFile";
			this.tbDefaultKeywordFile.Size = new System.Drawing.Size(624, 20);
			this.tbDefaultKeywordFile.TabIndex = 5;
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(692, 414);
			this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.tabControl1.TabIndex = 10;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.groupBox1);
			this.tabPage1.Controls.Add(this.groupBox4);
			this.tabPage1.Controls.Add(this.groupBox2);
			this.tabPage1.Controls.Add(this.groupBox6);
			this.tabPage1.Controls.Add(this.groupBox3);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(684, 388);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "General options";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.splitContainer1);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(684, 388);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "File options";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(3, 3);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.lvFileExt);
			this.splitContainer1.Panel1.Controls.Add(this.btnAddFileExt);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.label5);
			this.splitContainer1.Panel2.Controls.Add(this.panelOptions);
			this.splitContainer1.Panel2.Controls.Add(this.label2);
			this.splitContainer1.Panel2.Controls.Add(this.label1);
			this.splitContainer1.Size = new System.Drawing.Size(678, 382);
			this.splitContainer1.SplitterDistance = 302;
			this.splitContainer1.TabIndex = 1;
			// 
			// lvFileExt
			// 
			this.lvFileExt.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lvFileExt.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1});
			this.lvFileExt.HideSelection = false;
			this.lvFileExt.Location = new System.Drawing.Point(0, 0);
			this.lvFileExt.Name = "lvFileExt";
			this.lvFileExt.Size = new System.Drawing.Size(300, 350);
			this.lvFileExt.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvFileExt.TabIndex = 4;
			this.lvFileExt.UseCompatibleStateImageBehavior = false;
			this.lvFileExt.View = System.Windows.Forms.View.Details;
			this.lvFileExt.ItemActivate += new System.EventHandler(this.lvFileExt_ItemActivate);
			this.lvFileExt.SelectedIndexChanged += new System.EventHandler(this.lvFileExt_SelectedIndexChanged);
			this.lvFileExt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvFileExt_KeyDown);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "File extensions";
			this.columnHeader1.Width = 290;
			// 
			// btnAddFileExt
			// 
			this.btnAddFileExt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnAddFileExt.Location = new System.Drawing.Point(3, 356);
			this.btnAddFileExt.Name = "btnAddFileExt";
			this.btnAddFileExt.Size = new System.Drawing.Size(87, 23);
			this.btnAddFileExt.TabIndex = 4;
			this.btnAddFileExt.Text = "Add entry";
			this.btnAddFileExt.UseVisualStyleBackColor = true;
			this.btnAddFileExt.Click += new System.EventHandler(this.btnAddFileExt_Click);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.ForeColor = System.Drawing.Color.MediumBlue;
			this.label5.Location = new System.Drawing.Point(5, 45);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(153, 13);
			this.label5.TabIndex = 8;
			this.label5.Text = "the options apply to all of them.";
			// 
			// panelOptions
			// 
			this.panelOptions.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelOptions.Controls.Add(this.cbIptcUseUTF8);
			this.panelOptions.Controls.Add(this.cbIgnoreFilesMissingXMP);
			this.panelOptions.Controls.Add(this.cbExifToolIgnoreMinorErrors);
			this.panelOptions.Controls.Add(this.cbCopyExifGpsToXmp);
			this.panelOptions.Controls.Add(this.cbCreateBackupFile);
			this.panelOptions.Controls.Add(this.cbUpdateModTime);
			this.panelOptions.Controls.Add(this.cbUseXmpSidecar);
			this.panelOptions.Location = new System.Drawing.Point(0, 70);
			this.panelOptions.Name = "panelOptions";
			this.panelOptions.Size = new System.Drawing.Size(372, 312);
			this.panelOptions.TabIndex = 0;
			// 
			// cbIptcUseUTF8
			// 
			this.cbIptcUseUTF8.AutoSize = true;
			this.cbIptcUseUTF8.Location = new System.Drawing.Point(6, 141);
			this.cbIptcUseUTF8.Name = "cbIptcUseUTF8";
			this.cbIptcUseUTF8.Size = new System.Drawing.Size(252, 17);
			this.cbIptcUseUTF8.TabIndex = 6;
			this.cbIptcUseUTF8.Text = "Write IPTC data using UTF-8 instead of LATIN1";
			this.cbIptcUseUTF8.UseVisualStyleBackColor = true;
			this.cbIptcUseUTF8.CheckedChanged += new System.EventHandler(this.AllCheckboxes_CheckedChanged);
			// 
			// cbIgnoreFilesMissingXMP
			// 
			this.cbIgnoreFilesMissingXMP.AutoSize = true;
			this.cbIgnoreFilesMissingXMP.Location = new System.Drawing.Point(6, 26);
			this.cbIgnoreFilesMissingXMP.Name = "cbIgnoreFilesMissingXMP";
			this.cbIgnoreFilesMissingXMP.Size = new System.Drawing.Size(202, 17);
			this.cbIgnoreFilesMissingXMP.TabIndex = 5;
			this.cbIgnoreFilesMissingXMP.Text = "Ignore files without existing XMP data";
			this.cbIgnoreFilesMissingXMP.UseVisualStyleBackColor = true;
			this.cbIgnoreFilesMissingXMP.CheckedChanged += new System.EventHandler(this.AllCheckboxes_CheckedChanged);
			// 
			// cbExifToolIgnoreMinorErrors
			// 
			this.cbExifToolIgnoreMinorErrors.AutoSize = true;
			this.cbExifToolIgnoreMinorErrors.Location = new System.Drawing.Point(6, 118);
			this.cbExifToolIgnoreMinorErrors.Name = "cbExifToolIgnoreMinorErrors";
			this.cbExifToolIgnoreMinorErrors.Size = new System.Drawing.Size(149, 17);
			this.cbExifToolIgnoreMinorErrors.TabIndex = 4;
			this.cbExifToolIgnoreMinorErrors.Text = "Ignore minor exiftool errors";
			this.cbExifToolIgnoreMinorErrors.UseVisualStyleBackColor = true;
			this.cbExifToolIgnoreMinorErrors.CheckedChanged += new System.EventHandler(this.AllCheckboxes_CheckedChanged);
			// 
			// cbCopyExifGpsToXmp
			// 
			this.cbCopyExifGpsToXmp.AutoSize = true;
			this.cbCopyExifGpsToXmp.Location = new System.Drawing.Point(6, 95);
			this.cbCopyExifGpsToXmp.Name = "cbCopyExifGpsToXmp";
			this.cbCopyExifGpsToXmp.Size = new System.Drawing.Size(200, 17);
			this.cbCopyExifGpsToXmp.TabIndex = 3;
			this.cbCopyExifGpsToXmp.Text = "Copy existing EXIF GPS tags to XMP";
			this.cbCopyExifGpsToXmp.UseVisualStyleBackColor = true;
			this.cbCopyExifGpsToXmp.CheckedChanged += new System.EventHandler(this.AllCheckboxes_CheckedChanged);
			// 
			// cbCreateBackupFile
			// 
			this.cbCreateBackupFile.AutoSize = true;
			this.cbCreateBackupFile.Location = new System.Drawing.Point(6, 72);
			this.cbCreateBackupFile.Name = "cbCreateBackupFile";
			this.cbCreateBackupFile.Size = new System.Drawing.Size(112, 17);
			this.cbCreateBackupFile.TabIndex = 2;
			this.cbCreateBackupFile.Text = "Create backup file";
			this.cbCreateBackupFile.UseVisualStyleBackColor = true;
			this.cbCreateBackupFile.CheckedChanged += new System.EventHandler(this.AllCheckboxes_CheckedChanged);
			// 
			// cbUpdateModTime
			// 
			this.cbUpdateModTime.AutoSize = true;
			this.cbUpdateModTime.Location = new System.Drawing.Point(6, 49);
			this.cbUpdateModTime.Name = "cbUpdateModTime";
			this.cbUpdateModTime.Size = new System.Drawing.Size(158, 17);
			this.cbUpdateModTime.TabIndex = 1;
			this.cbUpdateModTime.Text = "Update file modification time";
			this.cbUpdateModTime.UseVisualStyleBackColor = true;
			this.cbUpdateModTime.CheckedChanged += new System.EventHandler(this.AllCheckboxes_CheckedChanged);
			// 
			// cbUseXmpSidecar
			// 
			this.cbUseXmpSidecar.AutoSize = true;
			this.cbUseXmpSidecar.Location = new System.Drawing.Point(6, 3);
			this.cbUseXmpSidecar.Name = "cbUseXmpSidecar";
			this.cbUseXmpSidecar.Size = new System.Drawing.Size(124, 17);
			this.cbUseXmpSidecar.TabIndex = 0;
			this.cbUseXmpSidecar.Text = "Use XMP sidecar file";
			this.cbUseXmpSidecar.UseVisualStyleBackColor = true;
			this.cbUseXmpSidecar.CheckedChanged += new System.EventHandler(this.AllCheckboxes_CheckedChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.ForeColor = System.Drawing.Color.MediumBlue;
			this.label2.Location = new System.Drawing.Point(5, 31);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(221, 13);
			this.label2.TabIndex = 7;
			this.label2.Text = "If multiple entries are selected on the left side,";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ForeColor = System.Drawing.Color.MediumBlue;
			this.label1.Location = new System.Drawing.Point(5, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(299, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = "The options below apply to all selected entries on the left side.";
			// 
			// OptionsForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(692, 451);
			this.ControlBox = false;
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Name = "OptionsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ZenroNo Options";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudFaceAreaOverlapPercent)).EndInit();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			this.splitContainer1.ResumeLayout(false);
			this.panelOptions.ResumeLayout(false);
			this.panelOptions.PerformLayout();
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.TextBox tbExifToolPath;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rbExifToolManual;
		private System.Windows.Forms.RadioButton rbExifToolSearchPath;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox tbContactsPath;
		private System.Windows.Forms.RadioButton rbContactsPathManual;
		private System.Windows.Forms.RadioButton rbContactsPathDefault;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnSearchExifTool;
		private System.Windows.Forms.Button btnSearchContactsFile;
		private System.Windows.Forms.RadioButton rbExifToolUseInternal;
		private System.Windows.Forms.Label lbExifToolUseInternalVersion;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button btnShellMenuExtsDisable;
		private System.Windows.Forms.Button btnShellMenuExtsEnable;
		private System.Windows.Forms.Label lbShellMenuExtensionsStatus;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown nudFaceAreaOverlapPercent;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Button btnSearchDefaultKeywordFile;
		private System.Windows.Forms.TextBox tbDefaultKeywordFile;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.Panel panelOptions;
		private System.Windows.Forms.CheckBox cbCreateBackupFile;
		private System.Windows.Forms.CheckBox cbUpdateModTime;
		private System.Windows.Forms.CheckBox cbUseXmpSidecar;
		private System.Windows.Forms.Button btnAddFileExt;
		private System.Windows.Forms.CheckBox cbCopyExifGpsToXmp;
		private System.Windows.Forms.ListView lvFileExt;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.CheckBox cbExifToolIgnoreMinorErrors;
		private System.Windows.Forms.CheckBox cbIgnoreFilesMissingXMP;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox cbIptcUseUTF8;
	}
}
