using System;
using System.Windows.Forms;

namespace ZenroNo
{
	static class Program
	{
		/// <summary>
		/// Starts ZenroNo, optionally on a folder or a picture (as the shell menu entries do).
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// Only the first argument is used, as the folder or picture to open.
			Application.Run(new MainForm(args.Length > 0 ? args[0] : null));
		}
	}
}
