using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenroNo.Tests
{
    /// <summary>
    /// Files as Picasa and the user leave them: pictures, a .picasa.ini, contacts.xml, a keyword file.
    /// </summary>
    static class TestData
    {
        // Alice by her contact id, Carol through the [Contacts] alias of the folder
        public const string AliceId = "8e62398ebda8c1a5";
        public const string CarolFaceId = "6c4b1c6e2f7c3b9e";

        /// <summary>
        /// A fresh root for every run, so folders left by other runs cannot collide with this one.
        /// </summary>
        private static readonly string root = Path.Combine(Path.GetTempPath(), "zenrono-tests-" + Guid.NewGuid().ToString("N"));

        static TestData()
        {
            AppDomain.CurrentDomain.DomainUnload += delegate { Directory.Delete(root, true); };
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static void Jpeg(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // 320 by 240, which MDExtractorTests reads back as "320 pixels".
            using (Bitmap bmp = new Bitmap(320, 240))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.LightYellow);
                    g.FillEllipse(Brushes.Tan, 80, 50, 70, 80);
                }
                bmp.Save(path, ImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// A folder with family.jpg (two faces), other.jpg, a sub-folder with beach.jpg, notes.txt,
        /// .picasa.ini, contacts.xml and keywords.txt.
        /// </summary>
        public static string PicasaFolder()
        {
            string folder = NewFolder();
            Jpeg(Path.Combine(folder, "family.jpg"));
            Jpeg(Path.Combine(folder, "other.jpg"));
            Jpeg(Path.Combine(folder, "sub", "beach.jpg"));
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not a picture");
            // The [Contacts] line maps Carol's face id to a name and an alias id. backuphash is an
            // extra key the reader must pass over.
            File.WriteAllText(Path.Combine(folder, ".picasa.ini"),
                "[family.jpg]\n" +
                "faces=rect64(4000333373338000)," + AliceId + ";rect64(a0003333c8008000)," + CarolFaceId + "\n" +
                "backuphash=1234\n" +
                "[Contacts]\n" +
                CarolFaceId + "=Carol,abcdef0123456789\n");
            File.WriteAllText(Path.Combine(folder, "contacts.xml"),
                "<contacts>\n" +
                " <contact id=\"" + AliceId + "\" name=\"Alice Smith\" display=\"Alice\" modified_time=\"2010-01-01T10:00:00\" sync_enabled=\"0\" email0=\"alice@example.org\"/>\n" +
                " <contact id=\"ffff000011112222\" name=\"Carol Jones\"><subject user=\"Carol\" id=\"abcdef0123456789\"/></contact>\n" +
                " <contact id=\"1111222233334444\" name=\"Dave Brown\"/>\n" +
                "</contacts>\n");
            File.WriteAllText(Path.Combine(folder, "keywords.txt"),
                "[People]\n\tFamily\n\t\tAlice Smith\n\t\tCarol Jones\n\t\t\t{Caro}\n");
            return folder;
        }

        public static string Run(string exe, string args)
        {
            ProcessStartInfo info = new ProcessStartInfo(exe, args);
            // Output can only be redirected without shell execute.
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (Process p = Process.Start(info))
            {
                // Reading to the end before WaitForExit keeps a full output pipe from blocking
                // both processes.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        /// <summary>
        /// The exiftool tests need exiftool at this path.
        /// </summary>
        public const string Exiftool = "/usr/bin/exiftool";

        /// <summary>
        /// Runs action on the first open dialog of type T once it is shown (from inside its ShowDialog).
        /// </summary>
        public static void OnDialog<T>(Action<T> action, string typeName = null) where T : Form
        {
            // This is the Windows Forms timer: it ticks on the UI thread, also inside the modal
            // loop of ShowDialog. It must therefore be started before the call that shows the
            // dialog.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    // Forms created but not yet shown are skipped. typeName picks a form by the
                    // name of its own type.
                    if (form is T && form.Visible && (typeName == null || form.GetType().Name == typeName))
                    {
                        // The timer is stopped before the action, so a long action or a nested
                        // dialog cannot run it twice.
                        timer.Stop();
                        timer.Dispose();
                        action((T)form);
                        return;
                    }
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Answers the next message box with OK.
        /// </summary>
        public static void OnMessageBox()
        {
            // The message box is matched by its type name only.
            OnDialog<Form>(box => box.DialogResult = DialogResult.OK, "MessageBoxForm");
        }

        /// <summary>
        /// Calls a method that is not public (an event handler of a window, a protected mouse handler).
        /// </summary>
        public static object Call(object target, string method, params object[] args)
        {
            // Parameter types are taken from the runtime types of args. No argument may be null,
            // and each must match its parameter type exactly.
            return target.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null,
                Array.ConvertAll(args, a => a.GetType()), null).Invoke(target, args);
        }

        /// <summary>
        /// Marks a face on the PicBox with the mouse and gives it a name in the FaceUserForm.
        /// </summary>
        public static FaceUserForm Mark(PicBox picBox, Rectangle rect, string name)
        {
            // The mouse goes down at the top left and moves and goes up at the bottom right. The
            // PicBox is expected to open a FaceUserForm on mouse up.
            Call(picBox, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, rect.X, rect.Y, 0));
            Call(picBox, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, rect.Right, rect.Bottom, 0));
            Call(picBox, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, rect.Right, rect.Bottom, 0));
            FaceUserForm faceUserForm = null;
            foreach (Form form in Application.OpenForms)
            {
                // Keeps the last FaceUserForm among the open forms.
                faceUserForm = form as FaceUserForm ?? faceUserForm;
            }
            Assert.True(faceUserForm.Visible);
            faceUserForm.PersonName = name;
            Find<Button>(faceUserForm, "btnOK").PerformClick();
            return faceUserForm;
        }

        /// <summary>
        /// Holds Ctrl down, or lets it go, as Mono's X11 keyboard tells it to Control.ModifierKeys.
        /// </summary>
        public static void Ctrl(bool down)
        {
            System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public;
            // This reads a field of Mono's X11 back end, so it works only there.
            object keyboard = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", flags).GetValue(null);
            byte[] keys = (byte[])keyboard.GetType().GetField("key_state_table", flags).GetValue(keyboard);
            // 0x80 marks the key as down, 0 as up.
            keys[(int)Keys.ControlKey] = (byte)(down ? 0x80 : 0);
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            // Searches all descendants, and throws if no control has the name.
            return (T)root.Controls.Find(name, true)[0];
        }
    }
}
