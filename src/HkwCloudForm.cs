using System;
using System.Windows.Forms;
using ObroTor.PicasaLib;

namespace ZenroNo {
    /// <summary>
    /// Lists the keyword cloud of the keyword selected in HkwManagerControl.
    /// The control keeps the instance, so closing the window only hides it.
    /// </summary>
    public partial class HkwCloudForm : Form {
        public HkwCloudForm() {
            InitializeComponent();
        }

        public void Set(HkwNode[] nodes) {
            lvCloud.BeginUpdate();
            lvCloud.Items.Clear();
            foreach (HkwNode hkwNode in nodes) {
                ListViewItem item = new ListViewItem(hkwNode.Name);
                item.SubItems.Add(hkwNode.Type.ToString());
                lvCloud.Items.Add(item);
            }
            lvCloud.EndUpdate();
        }

        public void Clear() {
            lvCloud.Items.Clear();
        }

        private void HkwCloudForm_FormClosing(object sender, FormClosingEventArgs e) {
            if (e.CloseReason == CloseReason.UserClosing) {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
