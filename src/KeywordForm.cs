using System;
using System.Windows.Forms;
using ObroTor.PicasaLib;

namespace ZenroNo {
    /// <summary>
    /// Creates a keyword element (hkwNode null) or edits the given one: its name and its type.
    /// </summary>
    public partial class KeywordForm : Form {
        private HkwNode hkwNode;
        private HkwNode keyword;

        public KeywordForm(HkwManager hkwManager, HkwNode hkwNode) {
            InitializeComponent();

            this.hkwNode = hkwNode;
            tbName.AutoCompleteCustomSource.AddRange(hkwManager.AllKeywordsAndCategories());

            if (hkwNode != null) {
                Text = "Edit element";
                tbName.Text = hkwNode.Name;
                rbCategory.Checked = hkwNode.IsCategory;
                rbSynonym.Checked = hkwNode.IsSynonym;
                rbKeyword.Checked = hkwNode.IsKeyword;
                // a node with children can't be a synonym (as msIsSynonym)
                rbSynonym.Enabled = !hkwNode.HasChildren;
            }
        }

        /// <summary>
        /// The element entered; on edit a copy of the old node that keeps its children.
        /// </summary>
        public HkwNode Keyword {
            get {
                return keyword;
            }
        }

        private void btnOK_Click(object sender, EventArgs e) {
            string name = tbName.Text.Trim();
            if (name.Length == 0) {
                tbName.Focus();
                return;
            }

            HkwNodeType type = rbCategory.Checked ? HkwNodeType.Category : rbSynonym.Checked ? HkwNodeType.Synonym : HkwNodeType.Keyword;
            keyword = hkwNode == null ? new HkwNode() : hkwNode.DeepClone();
            keyword.Name = name;
            keyword.Type = type;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
