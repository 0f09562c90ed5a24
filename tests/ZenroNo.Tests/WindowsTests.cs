/*
 * Exercises the Windows Forms parts of the program by driving them directly. It covers the keyword
 * manager tree, dragging a Picasa name onto it, keyword form checks, multi-select highlighting,
 * the keyword cloud window, face marking on a picture and adding a file-type entry in the options.
 * Host and HostKeywords give each control a shown, laid-out window. Handlers for dialogs and
 * message boxes are registered through TestData before the click that opens them. Private handlers
 * and overrides are invoked by name with TestData.Call, and the tests then check both the tree and
 * the HkwManager model behind it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ObroTor.PicasaLib;
using Xunit;

namespace ZenroNo.Tests
{
    public class WindowsTests
    {
        /// <summary>
        /// Docks the control over a 400x300 client area, shows the form and pumps pending messages,
        /// so the control has a handle and real node bounds before a test reads them; the caller
        /// owns the form and disposes it with using.
        /// </summary>
        private static Form Host(Control control)
        {
            Form form = new Form();
            form.ClientSize = new Size(400, 300);
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// The keyword manager on the keyword file and contacts.xml of folder, joined as MainForm joins them, in a shown window.
        /// </summary>
        private static Form HostKeywords(string folder, HkwManager hkw, out HkwManagerControl control)
        {
            // Both files come from the same folder, and both are loaded before the control exists.
            // The control is hosted and shown first, then given the keyword manager and then the
            // contacts. It is handed back through the out parameter because the caller otherwise
            // only holds the Form.
            hkw.LoadFile(Path.Combine(folder, "keywords.txt"));
            PicasaContactManager contacts = new PicasaContactManager();
            contacts.ReadContactsFile(Path.Combine(folder, "contacts.xml"));
            control = new HkwManagerControl();
            Form form = Host(control);
            control.KeywordManager = hkw;
            control.PicasaContactManager = contacts;
            return form;
        }

        private static TreeNode Node(TreeViewMS tree, string text)
        {
            // Searches the whole tree, not just the top level, so keywords nested at any depth are
            // found by their text.
            return FindByText(tree.Nodes, text);
        }

        private static TreeNode FindByText(TreeNodeCollection nodes, string text)
        {
            // Depth-first in pre-order: a node's own text is checked before its children, and a
            // whole earlier subtree before later siblings. With duplicate texts the first one
            // reached wins; null means no match anywhere.
            foreach (TreeNode node in nodes)
            {
                TreeNode found = node.Text == text ? node : FindByText(node.Nodes, text);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static void Keyword(string name, string type)
        {
            // Only registers what to do when a KeywordForm opens, so it must be called before the
            // menu click that shows that form. The type argument is the name of the radio button
            // to check, such as rbKeyword or rbCategory.
            TestData.OnDialog<KeywordForm>(form =>
            {
                TestData.Find<TextBox>(form, "tbName").Text = name;
                TestData.Find<RadioButton>(form, type).Checked = true;
                TestData.Find<Button>(form, "btnOK").PerformClick();
            });
        }

        [Fact]
        public void KeywordManagerControlCreatesEditsAndDeletesElements()
        {
            string folder = TestData.PicasaFolder();
            HkwManager hkw = new HkwManager();
            HkwManagerControl control;
            using (Form form = HostKeywords(folder, hkw, out control))
            {
                TreeViewMS tree = TestData.Find<TreeViewMS>(control, "tvKeywords");
                ListView names = TestData.Find<ListView>(control, "lvPicasaNames");
                // the Picasa names that the tree doesn't hold yet
                Assert.Equal("Dave Brown", Assert.Single(names.Items.Cast<ListViewItem>()).Text);
                // The single root node is labelled with the full path of the keyword file.
                Assert.Equal(Path.Combine(folder, "keywords.txt"), tree.Nodes[0].Text);

                // Setting SelectedNode alone also makes it the only entry in SelectedNodes, and
                // the full-path box shows the keyword's ancestors joined with slashes.
                tree.SelectedNode = Node(tree, "Alice Smith");
                Assert.Equal("People/Family/Alice Smith", TestData.Find<TextBox>(control, "tbFullPath").Text);
                Assert.Equal(new[] { Node(tree, "Alice Smith") }, tree.SelectedNodes);

                // create below Family
                TestData.Call(control, "tvKeywords_NodeMouseClick", tree, new TreeNodeMouseClickEventArgs(Node(tree, "Family"), MouseButtons.Left, 1, 0, 0));
                // The click on Family just above makes it the parent for the new element, and the
                // dialog answer is queued before the create handler opens the form.
                Keyword("Eve", "rbKeyword");
                TestData.Call(control, "msCreateElement_Click", control, System.EventArgs.Empty);
                // The new keyword is found in the model, not only in the tree, placed under
                // Family.
                Assert.Equal(new[] { "People", "Family", "Eve" }, hkw.RootNode.FindNode("Eve").Path(true));
                Assert.True(control.NeedSaving);

                // edit Family: renamed, now a category, its children kept
                control.NeedSaving = false;
                TestData.Call(control, "tvKeywords_NodeMouseClick", tree, new TreeNodeMouseClickEventArgs(Node(tree, "Family"), MouseButtons.Left, 1, 0, 0));
                // Editing applies the new name and type to the clicked node itself rather than
                // creating a sibling.
                Keyword("Relatives", "rbCategory");
                TestData.Call(control, "msEditElement_Click", control, System.EventArgs.Empty);
                Assert.Null(hkw.RootNode.FindNode("Family"));
                Assert.True(hkw.RootNode.FindNode("Relatives").IsCategory);
                // A grandchild's path picks up the new name, which shows that the edited node kept
                // its subtree.
                Assert.Equal(new[] { "People", "Relatives", "Carol Jones", "Caro" }, hkw.RootNode.FindNode("Caro").Path(true));
                Assert.NotNull(Node(tree, "Eve"));
                Assert.True(control.NeedSaving);

                // delete Relatives and all below it, after the confirmation
                control.NeedSaving = false;
                TestData.Call(control, "tvKeywords_NodeMouseClick", tree, new TreeNodeMouseClickEventArgs(Node(tree, "Relatives"), MouseButtons.Left, 1, 0, 0));
                // Answers the delete confirmation; without it the delete handler would wait on the
                // message box.
                TestData.OnMessageBox();
                TestData.Call(control, "msDeleteElement_Click", control, System.EventArgs.Empty);
                Assert.Null(hkw.RootNode.FindNode("Alice Smith"));
                Assert.Null(Node(tree, "Eve"));
                Assert.True(control.NeedSaving);
                // the names no longer in the tree are offered again
                Assert.Equal(3, names.Items.Count);

                // the root selected with other nodes stays, the others go
                tree.SelectedNodes = new[] { tree.Nodes[0], Node(tree, "People") };
                // The root and People are both selected while People is clicked; the delete
                // removes People but keeps the root node, leaving a single root with an empty
                // model.
                TestData.Call(control, "tvKeywords_NodeMouseClick", tree, new TreeNodeMouseClickEventArgs(Node(tree, "People"), MouseButtons.Left, 1, 0, 0));
                TestData.OnMessageBox();
                TestData.Call(control, "msDeleteElement_Click", control, System.EventArgs.Empty);
                Assert.Single(tree.Nodes);
                Assert.Empty(hkw.RootNode.Children);
            }
        }

        [Fact]
        public void APicasaNameDraggedFromTheListOntoAKeyword()
        {
            string folder = TestData.PicasaFolder();
            HkwManager hkw = new HkwManager();
            HkwManagerControl control;
            using (Form form = HostKeywords(folder, hkw, out control))
            {
                TreeViewMS tree = TestData.Find<TreeViewMS>(control, "tvKeywords");
                ListView names = TestData.Find<ListView>(control, "lvPicasaNames");
                // Scrolls Family into view so its Bounds describe a point that really lies over
                // the node.
                Node(tree, "Family").EnsureVisible();
                Rectangle family = Node(tree, "Family").Bounds;
                // Two pixels inside the node's left edge, at half its height. The point is
                // converted to screen coordinates because DragEventArgs carries screen positions.
                Point over = tree.PointToScreen(new Point(family.X + 2, family.Y + family.Height / 2));
                // the drag that lvPicasaNames_ItemDrag starts: its data, and Move as the only allowed effect
                string format = (string)typeof(HkwManagerControl).GetField("DataObjectFromListView", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
                DataObject data = new DataObject(format, new[] { "Dave Brown" });
                // No keys or buttons are held, Move is the only allowed effect, and the effect
                // starts at None for the tree to set.
                DragEventArgs drag = new DragEventArgs(data, 0, over.X, over.Y, DragDropEffects.Move, DragDropEffects.None);
                // Enter and then Over, in the order a real drag raises them. The effect chosen
                // during Over is masked with AllowedEffect to show the tree accepts a move.
                TestData.Call(tree, "OnDragEnter", drag);
                TestData.Call(tree, "OnDragOver", drag);
                Assert.Equal(DragDropEffects.Move, drag.Effect & drag.AllowedEffect);

                // The drop adds the name under Family in the model and takes it off the list of
                // unassigned names.
                TestData.Call(tree, "OnDragDrop", drag);
                Assert.Equal(new[] { "People", "Family", "Dave Brown" }, hkw.RootNode.FindNode("Dave Brown").Path(true));
                Assert.Empty(names.Items);
                Assert.True(control.NeedSaving);
            }
        }

        [Fact]
        public void KeywordFormRefusesAnEmptyNameAndSynonymsWithChildren()
        {
            HkwManager hkw = new HkwManager();
            // Parent has a child, so the synonym choice is disabled for it.
            HkwNode parent = hkw.RootNode.Add("Parent", HkwNodeType.Keyword);
            parent.Add("Child", HkwNodeType.Keyword);
            using (KeywordForm form = new KeywordForm(hkw, parent))
            {
                form.Show();
                Assert.False(TestData.Find<RadioButton>(form, "rbSynonym").Enabled);
                // A name of spaces only counts as empty: OK leaves Keyword null and the form stays
                // open.
                TestData.Find<TextBox>(form, "tbName").Text = "  ";
                TestData.Find<Button>(form, "btnOK").PerformClick();
                Assert.Null(form.Keyword);
                Assert.True(form.Visible);
                // Both existing names are offered for autocompletion. Child comes first although
                // Parent was added first.
                Assert.Equal(new[] { "Child", "Parent" }, TestData.Find<TextBox>(form, "tbName").AutoCompleteCustomSource.Cast<string>());
            }
        }

        [Fact]
        public void TreeViewMSShowsSelectedNodesHighlighted()
        {
            TreeViewMS tree = new TreeViewMS();
            using (Form form = Host(tree))
            {
                TreeNode a = tree.Nodes.Add("a"), b = tree.Nodes.Add("b");
                // Records blue on white for a; while a is selected, the highlight colours are
                // shown instead.
                tree.UpdateNodeColors(a, Color.Blue, Color.White);
                tree.SelectedNodes = new[] { a, b };
                Assert.Equal(SystemColors.Highlight, a.BackColor);
                // colours recorded while selected show once the node is no longer selected
                tree.UpdateNodeColors(b, Color.Green, Color.White);
                Assert.Equal(SystemColors.HighlightText, b.ForeColor);
                // Assigning SelectedNode replaces the whole multi-selection, and b falls back to
                // the green recorded for it while it was selected.
                tree.SelectedNode = a;
                Assert.Equal(new[] { a }, tree.SelectedNodes);
                Assert.Equal(Color.Green, b.ForeColor);
                // Removing a node from the tree also drops it from SelectedNodes.
                a.Remove();
                Assert.DoesNotContain(a, tree.SelectedNodes);

                // Ctrl+click on SelectedNode removes it and adds it back; Mono's second select on mouse up keeps a Ctrl+clicked node
                TreeNode c = tree.Nodes.Add("c");
                // b is both the only selected node and the tree's SelectedNode, which is the case
                // the Ctrl+click toggling has to handle.
                tree.SelectedNodes = new[] { b };
                tree.SelectedNode = b;
                // A point two pixels inside b, so the mouse-down hits it.
                MouseEventArgs onB = new MouseEventArgs(MouseButtons.Left, 1, b.Bounds.X + 2, b.Bounds.Y + 2, 0);
                TestData.Ctrl(true);
                try
                {
                    // The first Ctrl+click removes b, the second adds it back.
                    TestData.Call(tree, "OnMouseDown", onB);
                    Assert.Empty(tree.SelectedNodes);
                    TestData.Call(tree, "OnMouseDown", onB);
                    Assert.Equal(new[] { b }, tree.SelectedNodes);
                    tree.SelectedNode = c;
                    // The tree's own select moves to c and the by-mouse BeforeSelect follows while
                    // Ctrl is held; b stays in the selection and c is added.
                    TestData.Call(tree, "OnBeforeSelect", new TreeViewCancelEventArgs(c, false, TreeViewAction.ByMouse));
                    Assert.Equal(new[] { b, c }, tree.SelectedNodes);
                }
                finally
                {
                    // Released in finally so a failed assertion does not leave Ctrl held for other
                    // tests.
                    TestData.Ctrl(false);
                }
            }
        }

        [Fact]
        public void KeywordCloudWindowOnlyHidesWhenClosed()
        {
            HkwManager hkw = new HkwManager();
            // Add returns the new node, so the chain nests Annie as a synonym under Ann under the
            // Family category.
            hkw.RootNode.Add("Family", HkwNodeType.Category).Add("Ann", HkwNodeType.Keyword).Add("Annie", HkwNodeType.Synonym);
            HkwManagerControl control = new HkwManagerControl();
            using (Form form = Host(control))
            {
                control.KeywordManager = hkw;
                TreeViewMS tree = TestData.Find<TreeViewMS>(control, "tvKeywords");
                tree.SelectedNode = Node(tree, "Ann");
                CheckBox show = TestData.Find<CheckBox>(control, "cbShowKeywordCloud");
                // Checking the box opens the cloud window as a separate open form.
                show.Checked = true;
                HkwCloudForm cloud = null;
                // The last open HkwCloudForm in Application.OpenForms is the one used.
                foreach (Form open in Application.OpenForms)
                    cloud = open as HkwCloudForm ?? cloud;
                ListView list = TestData.Find<ListView>(cloud, "lvCloud");
                // For the selected Ann, the synonym is listed before the keyword itself, and the
                // second column names the element type.
                Assert.Equal(new[] { "Annie", "Ann" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Equal("Synonym", list.Items[0].SubItems[1].Text);

                // Close only hides the window, which stays usable, and the show box is unchecked
                // to match.
                cloud.Close();
                Assert.False(cloud.Visible);
                Assert.False(cloud.IsDisposed);
                Assert.False(show.Checked);
            }
        }

        [Fact]
        public void MarkingAFaceOnThePicture()
        {
            PicBox picBox = new PicBox();
            using (Form form = Host(picBox))
            using (Bitmap image = new Bitmap(320, 240))
            {
                picBox.Image = image;
                // Face boxes are fractions of the picture size: this one starts at the picture's
                // centre and is a tenth as wide and tall.
                picBox.ExistingFaces = new List<PicBoxFace> { new PicBoxFace(new RectangleF(0.5f, 0.5f, 0.1f, 0.1f), "Alice", false) };
                picBox.AllFaces = picBox.ExistingFaces.ToArray();
                List<PicBoxFace> added = new List<PicBoxFace>();
                picBox.userDefinedFaceAdded += face => added.Add(face);

                FaceUserForm faceUserForm = TestData.Mark(picBox, new Rectangle(101, 61, 100, 90), "Bob");
                PicBoxFace bob = Assert.Single(added);
                Assert.Equal("Bob", bob.Name);
                Assert.True(bob.UserDefined);
                // These match the marked rectangle divided by the 400x300 client size, to two
                // decimals: 101/400 ≈ 0.25, 61/300 ≈ 0.20, 100/400 = 0.25 and 90/300 = 0.3. The
                // 320x240 picture has the same 4:3 shape, scaled by 1.25.
                Assert.Equal(0.25f, bob.Box.X, 2);
                Assert.Equal(0.2f, bob.Box.Y, 2);
                Assert.Equal(0.25f, bob.Box.Width, 2);
                Assert.Equal(0.3f, bob.Box.Height, 2);
                // The new face is added to AllFaces next to the existing Alice.
                Assert.Equal(2, picBox.AllFaces.Length);
                Assert.False(faceUserForm.Visible);

                // a name that exists already is refused, an empty name cancels
                TestData.OnMessageBox();
                TestData.Mark(picBox, new Rectangle(20, 20, 50, 50), "Alice");
                Assert.True(faceUserForm.Visible);
                // A name of a single space counts as empty, so OK here cancels: the form hides and
                // no face is added.
                faceUserForm.PersonName = " ";
                TestData.Find<Button>(faceUserForm, "btnOK").PerformClick();
                Assert.False(faceUserForm.Visible);
                Assert.Single(added);

                // closing the box is a cancel: it is hidden, not disposed
                TestData.Mark(picBox, new Rectangle(20, 20, 50, 50), "");
                // The face form survives Close, so the same instance can be shown again for the
                // next mark.
                faceUserForm.Close();
                Assert.False(faceUserForm.IsDisposed);
                // Of the marks so far, only Bob was kept as a user-defined face.
                Assert.Single(picBox.UserDefinedFaces);

                // a face marked on a picture with no faces set; Image stays the picture given, also after a resize
                picBox.AllFaces = null;
                // With AllFaces null, marking a face creates a one-element AllFaces array.
                TestData.Mark(picBox, new Rectangle(20, 20, 50, 50), "Carl");
                Assert.Equal("Carl", Assert.Single(picBox.AllFaces).Name);
                form.ClientSize = new Size(300, 200);
                Assert.Same(image, picBox.Image);

                // a picture given to the shown control is painted
                bool invalidated = false;
                // Assigning Image raises Invalidated on the shown control even when it is the same
                // bitmap as before.
                picBox.Invalidated += delegate { invalidated = true; };
                picBox.Image = image;
                Assert.True(invalidated);
            }
        }

        [Fact]
        public void AFileTypeEntryAddedInTheOptions()
        {
            using (OptionsForm options = new OptionsForm())
            {
                // Starts from the default file options of a new Options object.
                options.FileOptions = new Options().OptionsForFile;
                options.Show();
                // The second tab holds the file-type list and its add button.
                TestData.Find<TabControl>(options, "tabControl1").SelectedIndex = 1;
                // Registered before the add button is clicked, since that click opens the
                // FileOptionForm.
                TestData.OnDialog<FileOptionForm>(form =>
                {
                    form.EntryName = " Raw files ";
                    // Extensions may be separated by semicolons or commas. Spaces, leading dots
                    // and empty entries are dropped, so " .orf; cr3,,x3f " becomes orf, cr3 and
                    // x3f, and the entry name is trimmed too.
                    TestData.Find<TextBox>(form, "tbExtensions").Text = " .orf; cr3,,x3f ";
                    TestData.Find<Button>(form, "btnOK").PerformClick();
                });
                TestData.Find<Button>(options, "btnAddFileExt").PerformClick();
                OptionsForFile raw = System.Array.Find(options.FileOptions, o => o.name == "Raw files");
                Assert.Equal(new[] { "orf", "cr3", "x3f" }, raw.extensions);
                // The list shows each entry as its name followed by its extensions as wildcard
                // patterns.
                Assert.Contains(TestData.Find<ListView>(options, "lvFileExt").Items.Cast<ListViewItem>(), i => i.Text == "Raw files (*.orf, *.cr3, *.x3f)");
            }
        }
    }
}
