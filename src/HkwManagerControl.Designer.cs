namespace ZenroNo {
    partial class HkwManagerControl {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox cbShowKeywordCloud;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private TreeViewMS tvKeywords;
        private System.Windows.Forms.ListView lvPicasaNames;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbDispPath;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbFullPath;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip tvMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem msIsKeyword;
        private System.Windows.Forms.ToolStripMenuItem msIsCategory;
        private System.Windows.Forms.ToolStripMenuItem msIsSynonym;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem msCreateElement;
        private System.Windows.Forms.ToolStripMenuItem msEditElement;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem msDeleteElement;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HkwManagerControl));
            this.cbShowKeywordCloud = new System.Windows.Forms.CheckBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tvKeywords = new ZenroNo.TreeViewMS();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lvPicasaNames = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.label3 = new System.Windows.Forms.Label();
            this.tbDispPath = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbFullPath = new System.Windows.Forms.TextBox();
            this.tvMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.msIsKeyword = new System.Windows.Forms.ToolStripMenuItem();
            this.msIsCategory = new System.Windows.Forms.ToolStripMenuItem();
            this.msIsSynonym = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.msCreateElement = new System.Windows.Forms.ToolStripMenuItem();
            this.msEditElement = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.msDeleteElement = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tvMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbShowKeywordCloud
            // 
            this.cbShowKeywordCloud.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbShowKeywordCloud.AutoSize = true;
            this.cbShowKeywordCloud.Location = new System.Drawing.Point(356, 2);
            this.cbShowKeywordCloud.Name = "cbShowKeywordCloud";
            this.cbShowKeywordCloud.Size = new System.Drawing.Size(125, 17);
            this.cbShowKeywordCloud.TabIndex = 17;
            this.cbShowKeywordCloud.Text = "Show keyword cloud";
            this.cbShowKeywordCloud.UseVisualStyleBackColor = true;
            this.cbShowKeywordCloud.CheckedChanged += new System.EventHandler(this.cbShowKeywordCloud_CheckedChanged);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(3, 84);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tvKeywords);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.lvPicasaNames);
            this.splitContainer1.Size = new System.Drawing.Size(478, 207);
            this.splitContainer1.SplitterDistance = 298;
            this.splitContainer1.TabIndex = 12;
            // 
            // tvKeywords
            // 
            this.tvKeywords.AllowDrop = true;
            this.tvKeywords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvKeywords.ImageIndex = 0;
            this.tvKeywords.ImageList = this.imageList1;
            this.tvKeywords.Location = new System.Drawing.Point(0, 0);
            this.tvKeywords.Name = "tvKeywords";
            this.tvKeywords.SelectedImageIndex = 0;
            this.tvKeywords.SelectedNodes = new System.Windows.Forms.TreeNode[0];
            this.tvKeywords.ShowRootLines = false;
            this.tvKeywords.Size = new System.Drawing.Size(298, 207);
            this.tvKeywords.TabIndex = 9;
            this.tvKeywords.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvKeywords_ItemDrag);
            this.tvKeywords.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvKeywords_AfterSelect);
            this.tvKeywords.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvKeywords_NodeMouseClick);
            this.tvKeywords.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvKeywords_NodeMouseDoubleClick);
            this.tvKeywords.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvKeywords_DragDrop);
            this.tvKeywords.DragEnter += new System.Windows.Forms.DragEventHandler(this.tvKeywords_DragEnter);
            this.tvKeywords.DragOver += new System.Windows.Forms.DragEventHandler(this.tvKeywords_DragOver);
            this.tvKeywords.DragLeave += new System.EventHandler(this.tvKeywords_DragLeave);
            this.tvKeywords.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvKeywords_KeyDown);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Icon_C.bmp");
            this.imageList1.Images.SetKeyName(1, "Icon_F.bmp");
            this.imageList1.Images.SetKeyName(2, "Icon_K.bmp");
            this.imageList1.Images.SetKeyName(3, "Icon_S.bmp");
            // 
            // lvPicasaNames
            // 
            this.lvPicasaNames.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvPicasaNames.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPicasaNames.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvPicasaNames.LabelWrap = false;
            this.lvPicasaNames.Location = new System.Drawing.Point(0, 0);
            this.lvPicasaNames.Name = "lvPicasaNames";
            this.lvPicasaNames.Size = new System.Drawing.Size(176, 207);
            this.lvPicasaNames.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvPicasaNames.TabIndex = 3;
            this.lvPicasaNames.UseCompatibleStateImageBehavior = false;
            this.lvPicasaNames.View = System.Windows.Forms.View.Details;
            this.lvPicasaNames.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvPicasaNames_ItemDrag);
            this.lvPicasaNames.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvPicasaNames_KeyDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Picasa face name";
            this.columnHeader1.Width = 166;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(0, 42);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(185, 13);
            this.label3.TabIndex = 15;
            this.label3.Text = "Hierarchical path (without categories):";
            // 
            // tbDispPath
            // 
            this.tbDispPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDispPath.BackColor = System.Drawing.SystemColors.Window;
            this.tbDispPath.Location = new System.Drawing.Point(3, 58);
            this.tbDispPath.Name = "tbDispPath";
            this.tbDispPath.ReadOnly = true;
            this.tbDispPath.Size = new System.Drawing.Size(478, 20);
            this.tbDispPath.TabIndex = 11;
            this.tbDispPath.WordWrap = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(0, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(130, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "Full path (with categories):";
            // 
            // tbFullPath
            // 
            this.tbFullPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFullPath.BackColor = System.Drawing.SystemColors.Window;
            this.tbFullPath.Location = new System.Drawing.Point(3, 19);
            this.tbFullPath.Name = "tbFullPath";
            this.tbFullPath.ReadOnly = true;
            this.tbFullPath.Size = new System.Drawing.Size(478, 20);
            this.tbFullPath.TabIndex = 10;
            this.tbFullPath.WordWrap = false;
            // 
            // tvMenuStrip
            // 
            this.tvMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.msIsKeyword,
            this.msIsCategory,
            this.msIsSynonym,
            this.toolStripSeparator1,
            this.msCreateElement,
            this.msEditElement,
            this.toolStripSeparator2,
            this.msDeleteElement});
            this.tvMenuStrip.Name = "tvMenuStrip";
            this.tvMenuStrip.ShowCheckMargin = true;
            this.tvMenuStrip.ShowImageMargin = false;
            this.tvMenuStrip.Size = new System.Drawing.Size(172, 148);
            // 
            // msIsKeyword
            // 
            this.msIsKeyword.Name = "msIsKeyword";
            this.msIsKeyword.Size = new System.Drawing.Size(171, 22);
            this.msIsKeyword.Text = "Is Keyword";
            this.msIsKeyword.Click += new System.EventHandler(this.msIsKeyword_Click);
            // 
            // msIsCategory
            // 
            this.msIsCategory.Name = "msIsCategory";
            this.msIsCategory.Size = new System.Drawing.Size(171, 22);
            this.msIsCategory.Text = "Is Category";
            this.msIsCategory.Click += new System.EventHandler(this.msIsCategory_Click);
            // 
            // msIsSynonym
            // 
            this.msIsSynonym.Name = "msIsSynonym";
            this.msIsSynonym.Size = new System.Drawing.Size(171, 22);
            this.msIsSynonym.Text = "Is Synonym";
            this.msIsSynonym.Click += new System.EventHandler(this.msIsSynonym_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(168, 6);
            // 
            // msCreateElement
            // 
            this.msCreateElement.Name = "msCreateElement";
            this.msCreateElement.Size = new System.Drawing.Size(171, 22);
            this.msCreateElement.Text = "Create element...";
            this.msCreateElement.Click += new System.EventHandler(this.msCreateElement_Click);
            // 
            // msEditElement
            // 
            this.msEditElement.Name = "msEditElement";
            this.msEditElement.Size = new System.Drawing.Size(171, 22);
            this.msEditElement.Text = "Edit element...";
            this.msEditElement.Click += new System.EventHandler(this.msEditElement_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(168, 6);
            // 
            // msDeleteElement
            // 
            this.msDeleteElement.Name = "msDeleteElement";
            this.msDeleteElement.Size = new System.Drawing.Size(171, 22);
            this.msDeleteElement.Text = "Delete element(s)...";
            this.msDeleteElement.Click += new System.EventHandler(this.msDeleteElement_Click);
            // 
            // HkwManagerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbShowKeywordCloud);
            this.Controls.Add(this.tbDispPath);
            this.Controls.Add(this.tbFullPath);
            this.Controls.Add(this.label2);
            this.Name = "HkwManagerControl";
            this.Size = new System.Drawing.Size(484, 294);
            this.VisibleChanged += new System.EventHandler(this.HkwManagerControl_VisibleChanged);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tvMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
