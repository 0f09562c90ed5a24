/*
 * Adds, checks and removes a context-menu entry for folders under
 * HKEY_LOCAL_MACHINE\SOFTWARE\Classes\Folder\shell. Each entry is a subkey named menuName: its
 * default value is the label, and the default value of its command subkey is the command line.
 * Register and Unregister swallow every exception, so a caller learns the outcome only by calling
 * IsRegistered afterwards. IsRegistered also requires that the quoted program in the command
 * exists on disk.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace ZenroNo
{
    public static class FolderShellExtension
    {
        public static bool IsRegistered(string menuName)
        {
            try
            {
                RegistryKey RegKeyClasses = Registry.LocalMachine;
                // A missing command subkey means there is no entry. A missing default value makes
                // command null, and its Length then throws, which the catch turns into false.
                RegistryKey RegKeyCmd = RegKeyClasses.OpenSubKey (@"SOFTWARE\Classes\Folder\shell\" + menuName + @"\command");
                if (RegKeyCmd == null)
                {
                    return false;
                }
                string command = (string)RegKeyCmd.GetValue("");
                RegKeyCmd.Close();
                if (command.Length <= 0)
                {
                    return false;
                }
                // The program is the text between the first pair of double quotes. For example,
                // "C:\app.exe" "%1" splits into "", C:\app.exe, " ", %1, "", so parts[1] is the
                // path. A command with no quotes gives one part, so parts[1] throws and the result
                // is also false.
                string[] parts = command.Split('"');
                if (parts.Length <= 0)
                {
                    return false;
                }
                string application = parts[1].Trim('"');
                if (!File.Exists (application))
                {
                    return false;
                }
                return true;
            }
            catch
            {
            }
            return false;
        }

        public static void Register(string menuName, string menuLabel, string command)
        {
            try
            {
                RegistryKey RegKeyClasses = Registry.LocalMachine;
                RegistryKey RegKeyShell = RegKeyClasses.OpenSubKey(@"SOFTWARE\Classes\Folder\shell", true);
                // If the Folder\shell key is absent, nothing is created. Opening it writable
                // without write access throws, and the outer catch hides that.
                if (RegKeyShell == null) return;
                // An existing entry is opened and overwritten, so repeated calls update the label
                // and command rather than failing.
                RegistryKey RegKeyMenu = RegKeyShell.OpenSubKey(menuName, true);
                if (RegKeyMenu == null) RegKeyMenu = RegKeyShell.CreateSubKey(menuName);
                if (RegKeyMenu == null) return;
                RegKeyMenu.SetValue("", menuLabel);	// menu label
                RegistryKey RegKeyCmd = RegKeyMenu.OpenSubKey("command", true);
                if (RegKeyCmd == null) RegKeyCmd = RegKeyMenu.CreateSubKey("command");
                if (RegKeyCmd != null) RegKeyCmd.SetValue("", command);	// what to run
                if (RegKeyCmd != null) RegKeyCmd.Close();
                RegKeyMenu.Close();
                RegKeyShell.Close();
                RegKeyClasses.Close();
            }
            catch
            {
            }
        }

        public static void Unregister(string menuName)
        {
            try
            {
                RegistryKey RegKeyClasses = Registry.LocalMachine;
                RegistryKey RegKeyShell = RegKeyClasses.OpenSubKey(@"SOFTWARE\Classes\Folder\shell", true);
                if (RegKeyShell != null)
                {
                    // try and fail silently
                    try
                    {
                        RegKeyShell.DeleteSubKeyTree(menuName);
                    }
                    catch (Exception)
                    {
                    }
                    RegKeyShell.Close();
                }
                RegKeyClasses.Close();
            }
            catch
            {
            }
        }
    }
}
