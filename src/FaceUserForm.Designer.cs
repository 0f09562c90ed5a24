namespace ZenroNo {
	partial class FaceUserForm {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose ( bool disposing ) {
			if ( disposing && ( components != null ) ) {
				components.Dispose ( );
			}
			base.Dispose ( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent ( ) {
			this.label1 = new System.Windows.Forms.Label ( );
			this.tbPersonName = new System.Windows.Forms.TextBox ( );
			this.btnOK = new System.Windows.Forms.Button ( );
			this.btnCancel = new System.Windows.Forms.Button ( );
			this.SuspendLayout ( );
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point ( 6, 8 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size ( 73, 13 );
			this.label1.TabIndex = 0;
			this.label1.Text = "Person name:";
			// 
			// tbPersonName
			// 
			this.tbPersonName.Location = new System.Drawing.Point ( 9, 26 );
			this.tbPersonName.Name = "tbPersonName";
			this.tbPersonName.Size = new System.Drawing.Size ( 172, 20 );
			this.tbPersonName.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point ( 25, 54 );
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size ( 75, 23 );
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler ( this.btnOK_Click );
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point ( 106, 54 );
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size ( 75, 23 );
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler ( this.btnCancel_Click );
			// 
			// FaceUserForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF ( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size ( 190, 84 );
			this.Controls.Add ( this.label1 );
			this.Controls.Add ( this.tbPersonName );
			this.Controls.Add ( this.btnOK );
			this.Controls.Add ( this.btnCancel );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FaceUserForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Name the face";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler ( this.FaceUserForm_FormClosing );
			this.ResumeLayout ( false );
			this.PerformLayout ( );

		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox tbPersonName;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
	}
}
