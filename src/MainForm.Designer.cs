namespace ZenroNo
{
	partial class MainForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			ObroTor.PicasaLib.FileTagger.Logging -= FileTagger_Logging;
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.miFile = new System.Windows.Forms.ToolStripMenuItem();
			this.miOpenFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.miExit = new System.Windows.Forms.ToolStripMenuItem();
			this.miKeywords = new System.Windows.Forms.ToolStripMenuItem();
			this.miKeywordsOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.miKeywordsMerge = new System.Windows.Forms.ToolStripMenuItem();
			this.miKeywordsSave = new System.Windows.Forms.ToolStripMenuItem();
			this.miKeywordsSaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.miTools = new System.Windows.Forms.ToolStripMenuItem();
			this.miOptions = new System.Windows.Forms.ToolStripMenuItem();
			this.miTagPictures = new System.Windows.Forms.ToolStripMenuItem();
			this.splitMain = new System.Windows.Forms.SplitContainer();
			this.splitContent = new System.Windows.Forms.SplitContainer();
			this.lbPictures = new System.Windows.Forms.ListBox();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPicture = new System.Windows.Forms.TabPage();
			this.picBox = new ZenroNo.PicBox();
			this.tabKeywords = new System.Windows.Forms.TabPage();
			this.hkwManagerControl = new ZenroNo.HkwManagerControl();
			this.tabTagging = new System.Windows.Forms.TabPage();
			this.flpTagging = new System.Windows.Forms.FlowLayoutPanel();
			this.tabMetadata = new System.Windows.Forms.TabPage();
			this.tbMetadata = new System.Windows.Forms.TextBox();
			this.tbLog = new System.Windows.Forms.TextBox();
			this.menuStrip1.SuspendLayout();
			this.splitMain.Panel1.SuspendLayout();
			this.splitMain.Panel2.SuspendLayout();
			this.splitMain.SuspendLayout();
			this.splitContent.Panel1.SuspendLayout();
			this.splitContent.Panel2.SuspendLayout();
			this.splitContent.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPicture.SuspendLayout();
			this.tabKeywords.SuspendLayout();
			this.tabTagging.SuspendLayout();
			this.tabMetadata.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miFile,
			this.miKeywords,
			this.miTools});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(984, 24);
			this.menuStrip1.TabIndex = 0;
			// 
			// miFile
			// 
			this.miFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miOpenFolder,
			this.miExit});
			this.miFile.Name = "miFile";
			this.miFile.Text = "&File";
			// 
			// miOpenFolder
			// 
			this.miOpenFolder.Name = "miOpenFolder";
			this.miOpenFolder.Text = "&Open folder...";
			this.miOpenFolder.Click += new System.EventHandler(this.miOpenFolder_Click);
			// 
			// miExit
			// 
			this.miExit.Name = "miExit";
			this.miExit.Text = "E&xit";
			this.miExit.Click += new System.EventHandler(this.miExit_Click);
			// 
			// miKeywords
			// 
			this.miKeywords.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miKeywordsOpen,
			this.miKeywordsMerge,
			this.miKeywordsSave,
			this.miKeywordsSaveAs});
			this.miKeywords.Name = "miKeywords";
			this.miKeywords.Text = "&Keywords";
			// 
			// miKeywordsOpen
			// 
			this.miKeywordsOpen.Name = "miKeywordsOpen";
			this.miKeywordsOpen.Text = "&Open...";
			this.miKeywordsOpen.Click += new System.EventHandler(this.miKeywordsOpen_Click);
			// 
			// miKeywordsMerge
			// 
			this.miKeywordsMerge.Name = "miKeywordsMerge";
			this.miKeywordsMerge.Text = "&Merge...";
			this.miKeywordsMerge.Click += new System.EventHandler(this.miKeywordsMerge_Click);
			// 
			// miKeywordsSave
			// 
			this.miKeywordsSave.Name = "miKeywordsSave";
			this.miKeywordsSave.Text = "&Save";
			this.miKeywordsSave.Click += new System.EventHandler(this.miKeywordsSave_Click);
			// 
			// miKeywordsSaveAs
			// 
			this.miKeywordsSaveAs.Name = "miKeywordsSaveAs";
			this.miKeywordsSaveAs.Text = "Save &as...";
			this.miKeywordsSaveAs.Click += new System.EventHandler(this.miKeywordsSaveAs_Click);
			// 
			// miTools
			// 
			this.miTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miOptions,
			this.miTagPictures});
			this.miTools.Name = "miTools";
			this.miTools.Text = "&Tools";
			// 
			// miOptions
			// 
			this.miOptions.Name = "miOptions";
			this.miOptions.Text = "&Options...";
			this.miOptions.Click += new System.EventHandler(this.miOptions_Click);
			// 
			// miTagPictures
			// 
			this.miTagPictures.Name = "miTagPictures";
			this.miTagPictures.Text = "&Tag pictures";
			this.miTagPictures.Click += new System.EventHandler(this.miTagPictures_Click);
			// 
			// splitMain
			// 
			this.splitMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitMain.Location = new System.Drawing.Point(0, 24);
			this.splitMain.Name = "splitMain";
			this.splitMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitMain.Panel1
			// 
			this.splitMain.Panel1.Controls.Add(this.splitContent);
			// 
			// splitMain.Panel2
			// 
			this.splitMain.Panel2.Controls.Add(this.tbLog);
			this.splitMain.Size = new System.Drawing.Size(984, 638);
			this.splitMain.SplitterDistance = 520;
			this.splitMain.TabIndex = 1;
			// 
			// splitContent
			// 
			this.splitContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContent.Location = new System.Drawing.Point(0, 0);
			this.splitContent.Name = "splitContent";
			// 
			// splitContent.Panel1
			// 
			this.splitContent.Panel1.Controls.Add(this.lbPictures);
			// 
			// splitContent.Panel2
			// 
			this.splitContent.Panel2.Controls.Add(this.tabControl1);
			this.splitContent.Size = new System.Drawing.Size(984, 520);
			this.splitContent.SplitterDistance = 240;
			this.splitContent.TabIndex = 0;
			// 
			// lbPictures
			// 
			this.lbPictures.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbPictures.IntegralHeight = false;
			this.lbPictures.Location = new System.Drawing.Point(0, 0);
			this.lbPictures.Name = "lbPictures";
			this.lbPictures.Size = new System.Drawing.Size(240, 520);
			this.lbPictures.TabIndex = 0;
			this.lbPictures.SelectedIndexChanged += new System.EventHandler(this.lbPictures_SelectedIndexChanged);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPicture);
			this.tabControl1.Controls.Add(this.tabKeywords);
			this.tabControl1.Controls.Add(this.tabTagging);
			this.tabControl1.Controls.Add(this.tabMetadata);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(740, 520);
			this.tabControl1.TabIndex = 0;
			// 
			// tabPicture
			// 
			this.tabPicture.Controls.Add(this.picBox);
			this.tabPicture.Name = "tabPicture";
			this.tabPicture.Text = "Picture";
			// 
			// picBox
			// 
			this.picBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.picBox.Name = "picBox";
			this.picBox.TabIndex = 0;
			this.picBox.userDefinedFaceAdded += new ZenroNo.PicBox.UserDefinedFaceAddedHandler(this.picBox_userDefinedFaceAdded);
			this.picBox.FaceEnter += new System.EventHandler(this.picBox_FaceEnter);
			this.picBox.FaceLeave += new System.EventHandler(this.picBox_FaceLeave);
			// 
			// tabKeywords
			// 
			this.tabKeywords.Controls.Add(this.hkwManagerControl);
			this.tabKeywords.Name = "tabKeywords";
			this.tabKeywords.Text = "Keywords";
			// 
			// hkwManagerControl
			// 
			this.hkwManagerControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.hkwManagerControl.Name = "hkwManagerControl";
			this.hkwManagerControl.TabIndex = 0;
			// 
			// tabTagging
			// 
			this.tabTagging.Controls.Add(this.flpTagging);
			this.tabTagging.Name = "tabTagging";
			this.tabTagging.Text = "Tagging";
			// 
			// flpTagging
			// 
			this.flpTagging.AutoScroll = true;
			this.flpTagging.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flpTagging.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.flpTagging.Name = "flpTagging";
			this.flpTagging.TabIndex = 0;
			this.flpTagging.WrapContents = false;
			// 
			// tabMetadata
			// 
			this.tabMetadata.Controls.Add(this.tbMetadata);
			this.tabMetadata.Name = "tabMetadata";
			this.tabMetadata.Text = "Metadata";
			// 
			// tbMetadata
			// 
			this.tbMetadata.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbMetadata.Multiline = true;
			this.tbMetadata.Name = "tbMetadata";
			this.tbMetadata.ReadOnly = true;
			this.tbMetadata.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbMetadata.TabIndex = 0;
			this.tbMetadata.WordWrap = false;
			// 
			// tbLog
			// 
			this.tbLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbLog.Multiline = true;
			this.tbLog.Name = "tbLog";
			this.tbLog.ReadOnly = true;
			this.tbLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbLog.TabIndex = 0;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(984, 662);
			this.Controls.Add(this.splitMain);
			this.Controls.Add(this.menuStrip1);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MainForm";
			this.Text = "ZenroNo";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.splitMain.Panel1.ResumeLayout(false);
			this.splitMain.Panel2.ResumeLayout(false);
			this.splitMain.Panel2.PerformLayout();
			this.splitMain.ResumeLayout(false);
			this.splitContent.Panel1.ResumeLayout(false);
			this.splitContent.Panel2.ResumeLayout(false);
			this.splitContent.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabPicture.ResumeLayout(false);
			this.tabKeywords.ResumeLayout(false);
			this.tabTagging.ResumeLayout(false);
			this.tabMetadata.ResumeLayout(false);
			this.tabMetadata.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem miFile;
		private System.Windows.Forms.ToolStripMenuItem miOpenFolder;
		private System.Windows.Forms.ToolStripMenuItem miExit;
		private System.Windows.Forms.ToolStripMenuItem miKeywords;
		private System.Windows.Forms.ToolStripMenuItem miKeywordsOpen;
		private System.Windows.Forms.ToolStripMenuItem miKeywordsMerge;
		private System.Windows.Forms.ToolStripMenuItem miKeywordsSave;
		private System.Windows.Forms.ToolStripMenuItem miKeywordsSaveAs;
		private System.Windows.Forms.ToolStripMenuItem miTools;
		private System.Windows.Forms.ToolStripMenuItem miOptions;
		private System.Windows.Forms.ToolStripMenuItem miTagPictures;
		private System.Windows.Forms.SplitContainer splitMain;
		private System.Windows.Forms.SplitContainer splitContent;
		private System.Windows.Forms.ListBox lbPictures;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPicture;
		private PicBox picBox;
		private System.Windows.Forms.TabPage tabKeywords;
		private HkwManagerControl hkwManagerControl;
		private System.Windows.Forms.TabPage tabTagging;
		private System.Windows.Forms.FlowLayoutPanel flpTagging;
		private System.Windows.Forms.TabPage tabMetadata;
		private System.Windows.Forms.TextBox tbMetadata;
		private System.Windows.Forms.TextBox tbLog;
	}
}
