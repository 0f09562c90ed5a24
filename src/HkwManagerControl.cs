/*
 * Keeps an HkwManager keyword hierarchy in step with a multi-select tree view, next to a list of
 * Picasa contact names that have no node in that hierarchy yet. Each TreeNode's Tag holds its
 * HkwNode. Every edit (create, remove, move, copy, type change) changes the HkwNode model first
 * and then mirrors the change in the tree nodes, which are sorted and recolored. The edit also
 * sets the needSaving flag, which repaints the root and raises needSavingChanged. Names dragged
 * from the list become keyword nodes, and tree nodes dragged inside the tree are copied, or moved
 * while Shift is held. The context menu and the double-click handler act on curMenuStripNodes,
 * which the last node click stores, and an optional cloud form shows the keyword cloud of a single
 * selected node while its visibility stays tied to a checkbox.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ObroTor.PicasaLib;

namespace ZenroNo {
    public partial class HkwManagerControl : UserControl {
        /// <summary>
        /// Custom clipboard format names for the two drag sources. GetDragSourceType tells the
        /// sources apart only by which format is present in the data object.
        /// </summary>
        private static readonly string DataObjectFromListView = "NamesListFromListView";
        /// <summary>
        /// A tree drag puts null data under this format, and the dragged nodes themselves travel in
        /// tvSourceNodes.
        /// </summary>
        private static readonly string DataObjectFromTreeView = "NamesListFromTreeView";

        /// <summary>
        /// The constructor's PopulateTree reads from this instance. A null RootNode simply leaves
        /// the tree empty.
        /// </summary>
        private HkwManager hkwManager = new HkwManager();
        private PicasaContactManager picasaContactManager;
        private HkwCloudForm hkwCloudForm;

        /// <summary>
        /// Dirty flag. Its value also picks the root node's color in UpdateNode.
        /// </summary>
        private bool needSaving;
        /// <summary>
        /// While true, SetNeedSaving ignores every change, including a reset to false.
        /// </summary>
        private bool needSavingChangeSuspended;

        /// <summary>
        /// Raised only by SetNeedSaving, when the flag really changes, suspension is off and
        /// raiseEvent is true.
        /// </summary>
        public delegate void NeedSavingChanged(object sender, EventArgs e);
        public event NeedSavingChanged needSavingChanged;

        // node dragging vars
        private TreeNode highlightedNode;
        /// <summary>
        /// Colors of highlightedNode from before it was painted as the drop target, restored by
        /// UnHighlight.
        /// </summary>
        private Color origForeColor;
        private Color origBackColor;
        /// <summary>
        /// Nodes taken by a tree drag. They are set in tvKeywords_ItemDrag and cleared when a list
        /// drag starts or after a drop onto a node.
        /// </summary>
        private TreeNode[] tvSourceNodes;

        // popup menu stuff
        private TreeNode[] curMenuStripNodes;

        // default background color
        Color defTrNodeBackColor = Color.White;

        /// <summary>
        /// With picasaContactManager still null, PopulatePicasaFaceList fills an empty list, so the
        /// header reads a count of 0.
        /// </summary>
        public HkwManagerControl() {
            InitializeComponent();

            picasaContactManager = null;
            PopulatePicasaFaceList();

            PopulateTree();
        }

        public PicasaContactManager PicasaContactManager {
            get {
                return picasaContactManager;
            }
            // Changing the contact source rebuilds the unassigned-name list at once.
            set {
                picasaContactManager = value;
                PopulatePicasaFaceList();
            }
        }

        public HkwManager KeywordManager {
            get {
                return hkwManager;
            }
            // Loading a new manager rebuilds both views with change tracking suspended. The
            // manager then counts as unsaved-free.
            set {
                NeedSavingSuspend();
                hkwManager = value;
                PopulateTree();
                PopulatePicasaFaceList();
                // Tracking has to be resumed before NeedSavingSet(false); otherwise the reset
                // would be ignored. If the control was dirty, the reset raises needSavingChanged.
                NeedSavingContinue();
                NeedSavingSet(false);
            }
        }

        /// <summary>
        /// Only relabels Nodes[0], so the tree must hold at least one node. The root's text comes
        /// from hkwManager.Filename through TreeNodeText.
        /// </summary>
        public void FilenameChanged() {
            TreeNode tn = tvKeywords.Nodes[0];
            tn.Text = TreeNodeText((HkwNode)tn.Tag);
        }

        // properties

        public bool NeedSaving {
            get {
                return needSaving;
            }
            set {
                NeedSavingSet(value);
            }
        }

        private void NeedSavingSuspend() {
            needSavingChangeSuspended = true;
        }

        private void NeedSavingContinue() {
            needSavingChangeSuspended = false;
        }

        /// <summary>
        /// Always asks for the event to be raised when the value changes.
        /// </summary>
        private void NeedSavingSet(bool value) {
            SetNeedSaving(value, true);
        }

        private void SetNeedSaving(bool value, bool raiseEvent) {
            if (!needSavingChangeSuspended) {
                if (needSaving != value) {
                    needSaving = value;
                    // The root's color shows the saving state, so the root is repainted on every
                    // real change.
                    if (tvKeywords.Nodes.Count > 0)
                        UpdateNode(tvKeywords.Nodes[0]);

                    if (raiseEvent && needSavingChanged != null) {
                        needSavingChanged(this, new EventArgs());
                    }
                }
            }
        }


        // Picasa face name list

        private void PopulatePicasaFaceList() {
            // create ListViewItem collection
            List<ListViewItem> itemList = new List<ListViewItem>();

            // A contact is listed only while the root's FindNode returns null for its name. For
            // example, a contact "Anna" that is already a keyword stays out of the list.
            if (picasaContactManager != null) {
                foreach (PicasaContact c in picasaContactManager.Contacts) {
                    if (hkwManager.RootNode == null || hkwManager.RootNode.FindNode(c.Name) == null) {
                        ListViewItem item = new ListViewItem(c.Name);
                        // Using the text as the item key lets tvKeywords_DragDrop remove dropped
                        // names with RemoveByKey.
                        item.Name = item.Text;
                        itemList.Add(item);
                    }
                }
            }

            Cursor = Cursors.WaitCursor;

            lvPicasaNames.BeginUpdate();
            lvPicasaNames.Items.Clear();
            lvPicasaNames.Items.AddRange(itemList.ToArray());
            lvPicasaNames.Sort();
            // The header doubles as a counter of the listed names.
            lvPicasaNames.Columns[0].Text = string.Format("Unassigned Picasa face names: {0}", lvPicasaNames.Items.Count);
            lvPicasaNames.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
            // A width of -2 asks the list view to size the column by its header.
            lvPicasaNames.Columns[0].Width = -2;
            lvPicasaNames.EndUpdate();

            Cursor = Cursors.Default;
        }


        // treeView stuff

        private string TreeNodeText(HkwNode hkwNode) {
            // The root is labelled with the manager's filename, or with a placeholder when there
            // is none. Every other node shows its name.
            if (hkwNode.IsRoot) {
                if (!string.IsNullOrEmpty(hkwManager.Filename))
                    return hkwManager.Filename;
                else
                    return "[No filename]";
            } else
                return hkwNode.Name;
        }

        /// <summary>
        /// Adds a single node without its children. The caller builds any subtree.
        /// </summary>
        TreeNode CreateTreeNode(TreeNodeCollection trNodes, HkwNode hkwNode) {
            TreeNode trNode = new TreeNode(TreeNodeText(hkwNode));
            trNode.Tag = hkwNode;
            trNodes.Add(trNode);

            // store default background color
            defTrNodeBackColor = trNode.BackColor;

            UpdateNode(trNode);
            return trNode;
        }

        /// <summary>
        /// The model is changed first, then the view. No sort happens here; tvKeywords_DragDrop
        /// sorts the target once after all names are added.
        /// </summary>
        void CreateNode(TreeNode trTarget, HkwNode hkwNewNode) {
            HkwNode hkwNode = (HkwNode)trTarget.Tag;
            hkwNode.Add(hkwNewNode);

            // add to target
            CreateTreeNode(trTarget.Nodes, hkwNewNode);
            NeedSavingSet(true);
        }

        void CreateNode(TreeNode trTarget, string hkwNodeName, HkwNodeType hkwNodeType) {
            CreateNode(trTarget, new HkwNode(hkwNodeName, hkwNodeType));
        }

        /// <summary>
        /// Detaches both the HkwNode and the TreeNode, so model and view stay matched. Children go
        /// with their parent.
        /// </summary>
        void RemoveNode(TreeNode trNode) {
            HkwNode hkwNode = (HkwNode)trNode.Tag;
            hkwNode.Remove();
            trNode.Remove();
            NeedSavingSet(true);
        }

        /// <summary>
        /// The same TreeNode instance is reattached, so its whole visible subtree moves with it and
        /// no rebuild is needed. The caller sorts the target afterwards.
        /// </summary>
        void MoveNode(TreeNode trSource, TreeNode trTarget) {
            HkwNode hkwSource = (HkwNode)trSource.Tag;
            HkwNode hkwTarget = (HkwNode)trTarget.Tag;

            hkwSource.Remove();
            hkwTarget.Add(hkwSource);
            trSource.Remove();
            trTarget.Nodes.Add(trSource);

            NeedSavingSet(true);
        }

        /// <summary>
        /// The model subtree is deep-cloned and fresh TreeNodes are built from the clone.
        /// PopulateTree also sorts trTarget's children.
        /// </summary>
        void CopyNode(TreeNode trSource, TreeNode trTarget) {
            HkwNode hkwSource = (HkwNode)trSource.Tag;
            HkwNode hkwTarget = (HkwNode)trTarget.Tag;

            HkwNode hkwNode = hkwSource.DeepClone();
            hkwTarget.Add(hkwNode);

            PopulateTree(hkwNode, trTarget.Nodes);

            NeedSavingSet(true);
        }

        /// <summary>
        /// The parent is re-sorted because synonyms sort before every other type, so a change to or
        /// from Synonym can move the node. For the root, Parent is null and TvSort returns at once.
        /// </summary>
        void ChangeNodeType(TreeNode trNode, HkwNodeType hkwNodeType) {
            HkwNode hkwNode = (HkwNode)trNode.Tag;
            hkwNode.Type = hkwNodeType;

            UpdateNode(trNode);

            TvSort(trNode.Parent);

            NeedSavingSet(true);
        }

        /// <summary>
        /// The first matching test wins. Image indices 0 to 3 follow the order in which the
        /// designer loads imageList1.
        /// </summary>
        private void UpdateNode(TreeNode trNode) {
            HkwNode hkwNode = (HkwNode)trNode.Tag;
            if (hkwNode.IsCategory) {
                trNode.ForeColor = Color.Magenta;
                trNode.ImageIndex = 0;
                trNode.SelectedImageIndex = 0;
                trNode.StateImageIndex = 0;
            } else if (hkwNode.IsRoot) {
                // The root turns OrangeRed while unsaved and Green once saved.
                trNode.ForeColor = needSaving ? Color.OrangeRed : Color.Green;
                trNode.ImageIndex = 1;
                trNode.SelectedImageIndex = 1;
                trNode.StateImageIndex = 1;
            } else if (hkwNode.IsKeyword) {
                trNode.ForeColor = Color.Blue;
                trNode.ImageIndex = 2;
                trNode.SelectedImageIndex = 2;
                trNode.StateImageIndex = 2;
            } else if (hkwNode.IsSynonym) {
                trNode.ForeColor = Color.Green;
                trNode.ImageIndex = 3;
                trNode.SelectedImageIndex = 3;
                trNode.StateImageIndex = 3;
            }
            // Resetting the back color also clears any drag highlight left on the node.
            trNode.BackColor = defTrNodeBackColor;

            tvKeywords.UpdateNodeColors(trNode, trNode.ForeColor, trNode.BackColor);
        }

        /// <summary>
        /// Recursive, depth-first. Each node is created, its children are built under it, and then
        /// the collection it was added to is sorted. A top-level node has no Parent, so the top
        /// level is never sorted. Returns the new node, or null when hkwNode is null.
        /// </summary>
        TreeNode PopulateTree(HkwNode hkwNode, TreeNodeCollection trNodes) {
            if (hkwNode == null)
                return null;

            TreeNode trNode = CreateTreeNode(trNodes, hkwNode);
            foreach (HkwNode hkwChild in hkwNode.Children)
                PopulateTree(hkwChild, trNode.Nodes);

            TvSort(trNode.Parent);

            return trNode;
        }

        /// <summary>
        /// Rebuilds the whole tree from hkwManager.RootNode inside Begin/EndUpdate, so the view is
        /// not redrawn per node. Only the root is expanded afterwards.
        /// </summary>
        void PopulateTree() {
            Cursor = Cursors.WaitCursor;

            tvKeywords.BeginUpdate();

            tvKeywords.Nodes.Clear();
            PopulateTree(hkwManager.RootNode, tvKeywords.Nodes);

            if (tvKeywords.Nodes.Count > 0)
                tvKeywords.Nodes[0].Expand();

            tvKeywords.EndUpdate();

            Cursor = Cursors.Default;
        }

        private void tvKeywords_AfterSelect(object sender, TreeViewEventArgs e) {
            TreeViewMS tv = (TreeViewMS)sender;
            // Paths and cloud are shown only for exactly one selected node. Any other count clears
            // the path boxes and the cloud.
            if (tv.SelectedNodes.Length == 1) {
                HkwNode hkwNode = (HkwNode)tv.SelectedNode.Tag;
                // The second argument picks between the full path with categories and the display
                // path without them, matching the two labels.
                tbFullPath.Text = hkwNode.Path("/", true);
                tbDispPath.Text = hkwNode.Path("/", false);

                if (hkwCloudForm != null)
                    hkwCloudForm.Set(hkwManager.KeywordCloud(hkwNode.Name, false));
            } else {
                tbFullPath.Clear();
                tbDispPath.Clear();

                if (hkwCloudForm != null)
                    hkwCloudForm.Clear();
            }
        }

        enum DragSourceType { Invalid, FromTreeView, FromListView }

        /// <summary>
        /// Starting a list drag clears tvSourceNodes, so the loop after sorting in
        /// tvKeywords_DragDrop cannot pick up nodes from an earlier tree drag.
        /// </summary>
        private void lvPicasaNames_ItemDrag(object sender, ItemDragEventArgs e) {
            ListView lv = (ListView)sender;

            tvSourceNodes = null;

            List<string> lvNames = new List<string>();
            foreach (ListViewItem item in lv.SelectedItems) {
                lvNames.Add(item.Text);
            }
            if (lvNames.Count > 0) {
                // The payload is a string array of every selected name. Nothing is dragged when no
                // item is selected.
                DataObject data = new DataObject(DataObjectFromListView, lvNames.ToArray());
                DoDragDrop(data, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Drag event coordinates are in screen space, so they are converted to tree client
        /// coordinates before the hit test.
        /// </summary>
        private TreeNode FindNode(int x, int y) {
            // Client point of drop event
            Point clientDropPoint = tvKeywords.PointToClient(new Point(x, y));

            // node under cursor
            return tvKeywords.GetNodeAt(clientDropPoint);
        }

        private DragSourceType GetDragSourceType(IDataObject dataObject) {
            if (dataObject.GetDataPresent(DataObjectFromListView))
                return DragSourceType.FromListView;
            if (dataObject.GetDataPresent(DataObjectFromTreeView))
                return DragSourceType.FromTreeView;
            return DragSourceType.Invalid;
        }

        /// <summary>
        /// At most one node is highlighted at a time. A new target first restores the old one, and
        /// the same target again changes nothing. A null target only clears the highlight.
        /// </summary>
        private void HighlightNode(TreeNode target) {
            if (target != null) {
                if (target != highlightedNode && highlightedNode != null)
                    UnHighlight();

                if (highlightedNode == null) {
                    origForeColor = target.ForeColor;
                    origBackColor = target.BackColor;
                    target.ForeColor = Color.White;
                    target.BackColor = Color.DarkBlue;
                    highlightedNode = target;
                }
            } else
                UnHighlight();
        }

        private void UnHighlight() {
            if (highlightedNode != null) {
                highlightedNode.ForeColor = origForeColor;
                highlightedNode.BackColor = origBackColor;
                highlightedNode = null;
            }
        }

        /// <summary>
        /// The dragged item may lie outside the selection, so it is added to the list of dragged
        /// nodes. The root is dropped from the list, which stops it from ever being dragged. The
        /// drag is abandoned when nothing is left or when the nodes have different parents.
        /// </summary>
        private void tvKeywords_ItemDrag(object sender, ItemDragEventArgs e) {
            // reject if the selected nodes have different parents
            TreeViewMS tv = (TreeViewMS)sender;
            List<TreeNode> trNodes = new List<TreeNode>();
            trNodes.AddRange(tv.SelectedNodes);
            if (!trNodes.Contains((TreeNode)e.Item))
                trNodes.Add((TreeNode)e.Item);

            TreeNode root = null;
            foreach (TreeNode trn in trNodes) {
                if (((HkwNode)trn.Tag).IsRoot) {
                    root = trn;
                    break;
                }
            }
            if (root != null)
                trNodes.Remove(root);
            if (trNodes.Count == 0)
                return;

            TreeNode parent = trNodes[0].Parent;
            foreach (TreeNode trn in trNodes) {
                if (parent != trn.Parent) {
                    return;
                }
            }

            // start drag operation
            tvSourceNodes = trNodes.ToArray();
            // The data object only marks the source. tvKeywords_DragDrop reads the nodes from
            // tvSourceNodes.
            DataObject data = new DataObject(DataObjectFromTreeView, null);
            DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Move);
        }

        /// <summary>
        /// Rejects unknown payloads and drops onto empty space. For a tree drag it also rejects a
        /// source itself, a source's parent (a move there would change nothing) and anything below
        /// a source (which would make a cycle). For example, dragging A/B is refused onto A and
        /// onto A/B/C. Synonym targets are refused for both sources.
        /// </summary>
        private bool ValidDropTarget(DragEventArgs e) {
            DragSourceType dragSourceType = GetDragSourceType(e.Data);
            if (dragSourceType == DragSourceType.Invalid)
                return false;

            TreeNode target = FindNode(e.X, e.Y);
            if (target == null)
                return false;

            // do not allow to move source onto itself or it's parent
            if (dragSourceType == DragSourceType.FromTreeView) {
                foreach (TreeNode t in tvSourceNodes) {
                    if (target == t || target == t.Parent) {
                        return false;
                    }
                }
                if (IsDescendantOf(target, tvSourceNodes))
                    return false;
            }

            // do not allow copy onto synonym
            HkwNode hkwNode = (HkwNode)target.Tag;
            if (hkwNode.IsSynonym)
                return false;

            return true;
        }

        private void tvKeywords_DragEnter(object sender, DragEventArgs e) {
            if (ValidDropTarget(e)) {
                DragSourceType dragSourceType = GetDragSourceType(e.Data);
                switch (dragSourceType) {
                    case DragSourceType.FromListView:
                        e.Effect = DragDropEffects.Move;
                        break;
                    case DragSourceType.FromTreeView: {
                            // Bit 4 of KeyState is the Shift key. A tree drag moves with Shift
                            // held and copies without it. A list drag always moves.
                            int isShiftPressed = e.KeyState & 4;
                            if (isShiftPressed == 4)
                                e.Effect = DragDropEffects.Move;
                            else
                                e.Effect = DragDropEffects.Copy;
                        }
                        break;
                    default:
                        e.Effect = DragDropEffects.None;
                        break;
                }
            } else
                e.Effect = DragDropEffects.None;
        }

        private void tvKeywords_DragDrop(object sender, DragEventArgs e) {
            // Restores the highlighted node's colors before any node is moved or re-sorted.
            UnHighlight();

            DragSourceType dragSourceType = GetDragSourceType(e.Data);
            if (dragSourceType != DragSourceType.FromListView && dragSourceType != DragSourceType.FromTreeView) {
                return;
            }

            TreeNode trTarget = FindNode(e.X, e.Y);
            if (trTarget != null) {
                if (dragSourceType == DragSourceType.FromListView) {
                    // Each dropped name becomes a keyword under the target and leaves the list,
                    // and the header count is refreshed afterwards.
                    string[] lvNames = (string[])e.Data.GetData(DataObjectFromListView);
                    if (lvNames.Length > 0) {
                        foreach (string lvName in lvNames) {
                            CreateNode(trTarget, lvName, HkwNodeType.Keyword);
                            lvPicasaNames.Items.RemoveByKey(lvName);
                        }

                        lvPicasaNames.Columns[0].Text = string.Format("Unassigned Picasa face names: {0}", lvPicasaNames.Items.Count);
                        lvPicasaNames.Columns[0].Width = -2;
                    }
                } else {
                    // copy acts as default action, shift moves
                    int isShiftPressed = e.KeyState & 4;

                    DragDropEffects dragDropAction =
                        isShiftPressed == 4 ? DragDropEffects.Move : DragDropEffects.Copy;

                    foreach (TreeNode trNode in tvSourceNodes) {
                        if (dragDropAction == DragDropEffects.Move) {
                            MoveNode(trNode, trTarget);
                        } else if (dragDropAction == DragDropEffects.Copy) {
                            CopyNode(trNode, trTarget);
                        }
                    }
                }
                // One sort after all insertions puts the target's children in order, whatever kind
                // of drop it was.
                TvSort(trTarget);
                // update tree nodes, because sorting was called too early
                if (tvSourceNodes != null)
                    foreach (TreeNode trn in tvSourceNodes)
                        UpdateNode(trn);

                // Selecting and expanding the target shows the result. tvSourceNodes is cleared,
                // so the next drop cannot reuse these nodes.
                TreeViewMS tvTarget = (TreeViewMS)sender;
                tvTarget.SelectedNode = trTarget;
                trTarget.Expand();

                tvSourceNodes = null;
            }
        }

        /// <summary>
        /// Puts synonyms before every non-synonym and otherwise orders by name. For example, a
        /// synonym "zeta" comes before a keyword "alpha".
        /// </summary>
        class ChildrenComparer : IComparer {
            public int Compare(object ao, object bo) {
                HkwNode a = (HkwNode)((TreeNode)ao).Tag;
                HkwNode b = (HkwNode)((TreeNode)bo).Tag;
                if (a.IsSynonym && !b.IsSynonym) return -1;
                if (!a.IsSynonym && b.IsSynonym) return 1;
                // Uses string.CompareTo, which compares by the current culture.
                return a.Name.CompareTo(b.Name);
            }
        }

        /// <summary>
        /// Sorts only the direct children of trNode and leaves deeper levels as they are. A null
        /// node, such as a top-level node's parent, is ignored.
        /// </summary>
        private void TvSort(TreeNode trNode) {
            if (trNode == null)
                return;

            // sort synonyms first, then alphabetically
            ArrayList myNodes = new ArrayList(trNode.Nodes);
            myNodes.Sort(new ChildrenComparer());
            tvKeywords.BeginUpdate();
            trNode.Nodes.Clear();
            foreach (Object o in myNodes) {
                trNode.Nodes.Add((TreeNode)o);
            }
            tvKeywords.EndUpdate();
        }

        private void tvKeywords_DragLeave(object sender, EventArgs e) {
            UnHighlight();
        }

        private void tvKeywords_DragOver(object sender, DragEventArgs e) {
            if (ValidDropTarget(e)) {
                int isShiftPressed = e.KeyState & 4;
                // The effect is worked out again on every mouse move, so pressing or releasing
                // Shift during a drag switches between copy and move.
                e.Effect = isShiftPressed == 4 || GetDragSourceType(e.Data) == DragSourceType.FromListView ? DragDropEffects.Move : DragDropEffects.Copy;
                TreeNode target = FindNode(e.X, e.Y);
                HighlightNode(target);
            } else
                e.Effect = DragDropEffects.None;
        }

        private void msIsKeyword_Click(object sender, EventArgs e) {
            // A checked item marks the node's current type, so only a change of type on a single
            // node does anything.
            if (!msIsKeyword.Checked && curMenuStripNodes.Length == 1) {
                TreeNode curNode = curMenuStripNodes[0];
                ChangeNodeType(curNode, HkwNodeType.Keyword);
                tvKeywords.SelectedNode = curNode;
            }
        }

        private void msIsCategory_Click(object sender, EventArgs e) {
            if (!msIsCategory.Checked && curMenuStripNodes.Length == 1) {
                TreeNode curNode = curMenuStripNodes[0];
                ChangeNodeType(curNode, HkwNodeType.Category);
                tvKeywords.SelectedNode = curNode;
            }
        }

        private void msIsSynonym_Click(object sender, EventArgs e) {
            if (!msIsSynonym.Checked && curMenuStripNodes.Length == 1) {
                TreeNode curNode = curMenuStripNodes[0];
                HkwNode hkwNode = (HkwNode)curNode.Tag;
                // A node with children never becomes a synonym. UpdateMenuStrip already disables
                // the item in that case.
                if (!hkwNode.HasChildren) {
                    ChangeNodeType(curNode, HkwNodeType.Synonym);
                    tvKeywords.SelectedNode = curNode;
                }
            }
        }

        /// <summary>
        /// A KeywordForm given a null node is used for creating. When the dialog returns OK, its
        /// Keyword is added under trParent and built with its subtree, then the new node is
        /// selected and the control is marked dirty.
        /// </summary>
        private void CreateElement(TreeNode trParent) {
            using (KeywordForm keywordForm = new KeywordForm(hkwManager, null)) {
                if (keywordForm.ShowDialog(this) == DialogResult.OK) {
                    HkwNode hkwParent = (HkwNode)trParent.Tag;
                    HkwNode hkwChild = hkwParent.Add(keywordForm.Keyword);
                    TreeNode newTrNode = PopulateTree(hkwChild, trParent.Nodes);
                    TvSort(trParent);

                    trParent.Expand();
                    newTrNode.Expand();

                    newTrNode.TreeView.SelectedNode = newTrNode;

                    NeedSavingSet(true);
                }
            }
        }

        /// <summary>
        /// The root and untagged nodes cannot be edited. An accepted edit removes the old node and
        /// adds the edited keyword as a new child of the same parent, with its subtree rebuilt.
        /// trNode then refers to the rebuilt node.
        /// </summary>
        private void EditElement(TreeNode trNode) {
            HkwNode hkwNode = (HkwNode)trNode.Tag;
            if (hkwNode == null || hkwNode.IsRoot)
                return;

            using (KeywordForm keywordForm = new KeywordForm(hkwManager, hkwNode)) {
                if (keywordForm.ShowDialog(this) == DialogResult.OK) {
                    TreeNode trParent = trNode.Parent;
                    HkwNode hkwParent = (HkwNode)trParent.Tag;
                    // RemoveNode already marks the control dirty, so the replacement needs no
                    // separate NeedSavingSet.
                    RemoveNode(trNode);

                    HkwNode hkwChild = hkwParent.Add(keywordForm.Keyword);
                    trNode = PopulateTree(hkwChild, trParent.Nodes);
                    TvSort(trParent);

                    trParent.Expand();
                    trNode.Expand();
                }
            }
        }

        private void msCreateElement_Click(object sender, EventArgs e) {
            if (curMenuStripNodes.Length == 1) {
                TreeNode curNode = curMenuStripNodes[0];
                CreateElement(curNode);
            }
        }
        private void msEditElement_Click(object sender, EventArgs e) {
            if (curMenuStripNodes.Length == 1) {
                TreeNode curNode = curMenuStripNodes[0];
                EditElement(curNode);
            }
        }

        /// <summary>
        /// Walks the ancestors of trNode, not trNode itself, and reports whether any of them is in
        /// trNodes. With C under B under A, IsDescendantOf(C, {A}) is true and IsDescendantOf(A,
        /// {A}) is false.
        /// </summary>
        private bool IsDescendantOf(TreeNode trNode, IEnumerable<TreeNode> trNodes) {
            TreeNode curNode = trNode.Parent;
            while (curNode != null) {
                foreach (TreeNode tn in trNodes) {
                    if (tn == curNode) {
                        return true;
                    }
                }
                curNode = curNode.Parent;
            }
            return false;
        }

        /// <summary>
        /// Only the topmost selected nodes are removed. Removing an ancestor already takes its
        /// subtree, so a selected descendant of another selected node is skipped rather than
        /// removed twice.
        /// </summary>
        void TvDeleteNodes(TreeNode[] trNodes) {
            List<TreeNode> rmNodes = new List<TreeNode>();
            // the root node is never deleted
            trNodes = Array.FindAll(trNodes, trNode => !((HkwNode)trNode.Tag).IsRoot);
            // remove items who have none another selected item as parent
            foreach (TreeNode curNode in trNodes) {
                if (!IsDescendantOf(curNode, trNodes)) {
                    rmNodes.Add(curNode);
                }
            }
            foreach (TreeNode curNode in rmNodes) {
                RemoveNode(curNode);
            }
            // reset list
            PopulatePicasaFaceList();
        }

        private void msDeleteElement_Click(object sender, EventArgs e) {
            if (MessageBox.Show("Do you really wanna delete selected keyword(s) and all sub-keywords?", "Delete confirmation",
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK) {
                // Acts on the nodes stored by the last node click, not on the current selection.
                TvDeleteNodes(curMenuStripNodes);
            }
        }

        /// <summary>
        /// Everything is first enabled and checked, then narrowed down. For one node, the check
        /// marks its type: the root has no type and cannot be edited or deleted, a synonym cannot
        /// get children, and Synonym is enabled only for a non-root node without children. For
        /// several nodes, every type present is checked and only Delete stays enabled.
        /// </summary>
        private void UpdateMenuStrip(TreeNode[] trNodes) {
            msIsCategory.Enabled = true;
            msIsSynonym.Enabled = true;
            msIsKeyword.Enabled = true;
            msIsCategory.Checked = true;
            msIsSynonym.Checked = true;
            msIsKeyword.Checked = true;
            msCreateElement.Enabled = true;
            msDeleteElement.Enabled = true;
            msEditElement.Enabled = true;

            if (trNodes.Length == 1) {
                HkwNode hkwNode = (HkwNode)trNodes[0].Tag;
                if (hkwNode.IsRoot) {
                    msIsCategory.Checked = false;
                    msIsSynonym.Checked = false;
                    msIsKeyword.Checked = false;
                    msDeleteElement.Enabled = false;
                    msEditElement.Enabled = false;
                } else if (hkwNode.IsCategory) {
                    msIsSynonym.Checked = false;
                    msIsKeyword.Checked = false;
                } else if (hkwNode.IsSynonym) {
                    msIsCategory.Checked = false;
                    msIsKeyword.Checked = false;
                    msCreateElement.Enabled = false;
                } else {
                    msIsCategory.Checked = false;
                    msIsSynonym.Checked = false;
                }

                msIsSynonym.Enabled = !hkwNode.IsRoot && !hkwNode.HasChildren;
                msIsCategory.Enabled = !hkwNode.IsRoot;
                msIsKeyword.Enabled = !hkwNode.IsRoot;
            } else {
                msIsKeyword.Checked = false;
                msIsCategory.Checked = false;
                msIsSynonym.Checked = false;

                foreach (TreeNode trNode in trNodes) {
                    HkwNode hkwNode = (HkwNode)trNode.Tag;
                    if (hkwNode.IsSynonym)
                        msIsSynonym.Checked = true;
                    else if (hkwNode.IsCategory) {
                        msIsCategory.Checked = true;
                    } else {
                        msIsKeyword.Checked = true;
                    }
                }

                msIsKeyword.Enabled = false;
                msIsCategory.Enabled = false;
                msIsSynonym.Enabled = false;
                msCreateElement.Enabled = false;
                msDeleteElement.Enabled = true;
                msEditElement.Enabled = false;
            }
        }

        private void tvKeywords_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e) {
            TreeViewMS tv = (TreeViewMS)sender;
            List<TreeNode> trNodes = new List<TreeNode>();
            trNodes.AddRange(tv.SelectedNodes);

            // Clicking a node outside the selection replaces the selection with that node.
            // Clicking inside it keeps the multi-selection, so a right-click menu acts on all
            // selected nodes.
            if ((e.Node != null) && (!trNodes.Contains(e.Node))) {
                trNodes.Clear();
                trNodes.Add(e.Node);
                tv.SelectedNode = e.Node;
            }

            // Stored for the menu handlers and the double-click handler, which read it later.
            curMenuStripNodes = trNodes.ToArray();

            if (e.Button == MouseButtons.Right && curMenuStripNodes.Length > 0) {
                UpdateMenuStrip(curMenuStripNodes);
                tvMenuStrip.Show((Control)sender, e.X, e.Y);
            }
        }

        private void tvKeywords_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e) {
            // Relies on curMenuStripNodes having been set by tvKeywords_NodeMouseClick.
            if (curMenuStripNodes.Length == 1) {
                TreeNode curNode = curMenuStripNodes[0];
                EditElement(curNode);
            }
        }

        private void tvKeywords_KeyDown(object sender, KeyEventArgs e) {
            TreeViewMS tv = (TreeViewMS)sender;
            if (e.KeyCode == Keys.Delete) {
                // A lone root is skipped without a prompt. In a larger selection, TvDeleteNodes
                // filters the root out.
                if (tv.SelectedNodes.Length == 1 && ((HkwNode)tv.SelectedNodes[0].Tag).IsRoot)
                    return;

                if (tv.SelectedNodes.Length > 0 &&
                    MessageBox.Show("Do you really wanna delete selected element(s) and all sub-elements?", "Delete confirmation",
                                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK) {
                    TvDeleteNodes(tv.SelectedNodes);
                }
            } else if (e.KeyCode == Keys.A && e.Control) {
                // Ctrl+A selects the single selected node together with all its siblings. Nothing
                // happens for the root, which has no parent.
                if (tv.SelectedNodes.Length == 1) {
                    TreeNode curNode = tv.SelectedNodes[0];
                    TreeNode parentNode = curNode.Parent;
                    if (parentNode != null) {
                        List<TreeNode> nodes = new List<TreeNode>();
                        foreach (TreeNode tn in parentNode.Nodes) {
                            nodes.Add(tn);
                        }
                        tv.SelectedNodes = nodes.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Set while the checkbox is being synced from the cloud form's visibility, so
        /// cbShowKeywordCloud_CheckedChanged does not act on that change.
        /// </summary>
        private bool ignoreShowKeywordSet = false;

        /// <summary>
        /// The cloud form is created once, on first use, and placed at the control's right edge.
        /// Its VisibleChanged event keeps the checkbox in sync afterwards. Unticking the box only
        /// hides the form.
        /// </summary>
        private void cbShowKeywordCloud_CheckedChanged(object sender, EventArgs e) {
            if (ignoreShowKeywordSet)
                return;

            CheckBox cb = (CheckBox)sender;
            if (cb.Checked) {
                if (hkwCloudForm == null || !hkwCloudForm.Visible) {
                    if (hkwCloudForm == null) {
                        hkwCloudForm = new HkwCloudForm();
                        hkwCloudForm.Location = new Point(this.Right, this.Top);
                        hkwCloudForm.StartPosition = FormStartPosition.Manual;
                        hkwCloudForm.VisibleChanged += new EventHandler(HkwCloudForm_VisibleChanged);
                    }

                    hkwCloudForm.TopLevel = true;
                    hkwCloudForm.Show(this.Parent);

                    // Clearing and then restoring the selection fires tvKeywords_AfterSelect
                    // again, which fills the newly shown cloud for the current node.
                    if (tvKeywords.SelectedNode != null) {
                        TreeNode trn = tvKeywords.SelectedNode;
                        tvKeywords.SelectedNode = null;
                        tvKeywords.SelectedNode = trn;
                    }
                }
            } else {
                if (hkwCloudForm != null && hkwCloudForm.Visible) {
                    hkwCloudForm.Hide();
                }
            }
        }

        private void HkwManagerControl_VisibleChanged(object sender, EventArgs e) {
            // Hiding the control also hides the cloud form. That form's VisibleChanged handler
            // then unticks the checkbox.
            if (!Visible && hkwCloudForm != null) {
                hkwCloudForm.Hide();
            }
        }


        /// <summary>
        /// Mirrors the form's visibility into the checkbox under the guard flag. Closing or hiding
        /// the form therefore unticks the box without going back through the show/hide logic.
        /// </summary>
        private void HkwCloudForm_VisibleChanged(object sender, EventArgs e) {
            HkwCloudForm cloudForm = (HkwCloudForm)sender;
            ignoreShowKeywordSet = true;
            cbShowKeywordCloud.Checked = cloudForm.Visible;
            ignoreShowKeywordSet = false;
        }

        private void lvPicasaNames_KeyDown(object sender, KeyEventArgs e) {
            ListView lv = (ListView)sender;
            // Ctrl+A selects every item in the name list.
            if (e.KeyCode == Keys.A && e.Control) {
                foreach (ListViewItem lvi in lv.Items) {
                    lvi.Selected = true;
                }
            }
        }
    }
}
