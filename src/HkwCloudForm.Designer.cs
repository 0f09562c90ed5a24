namespace ZenroNo {
    partial class HkwCloudForm {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView lvCloud;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region

        private void InitializeComponent() {
            this.lvCloud = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lvCloud
            // 
            this.lvCloud.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvCloud.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvCloud.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvCloud.Location = new System.Drawing.Point(0, 0);
            this.lvCloud.Name = "lvCloud";
            this.lvCloud.Size = new System.Drawing.Size(244, 261);
            this.lvCloud.TabIndex = 0;
            this.lvCloud.UseCompatibleStateImageBehavior = false;
            this.lvCloud.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Keyword cloud";
            this.columnHeader1.Width = 150;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Kind";
            this.columnHeader2.Width = 80;
            // 
            // HkwCloudForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(244, 261);
            this.Controls.Add(this.lvCloud);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "HkwCloudForm";
            this.ShowInTaskbar = false;
            this.Text = "Keyword cloud";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HkwCloudForm_FormClosing);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
