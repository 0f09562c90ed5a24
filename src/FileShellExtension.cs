using Microsoft.Win32;

namespace ZenroNo
{
    /// <summary>
    /// Summary description for File Management extersion for SCI extensions.
    /// </summary>
    public static class FileShellExtension
    {
        /// <summary>
        /// Register an association to a command for a given file type.
        /// </summary>
        public static void Register(string fileType,
            string shellKeyName, string menuText, string menuCommand)
        {

            // create path to registry location
            string regPath = string.Format(@"{0}\shell\{1}",
                fileType, shellKeyName);
            // add context menu to the registry
            try
            {
                // CreateSubKey also creates any missing parent keys and opens the key if it
                // already exists, so registering twice just overwrites the values.
                using (RegistryKey key =
                    Registry.ClassesRoot.CreateSubKey(regPath))
                {
                    // A null name sets the key's default value, which the shell shows as the menu
                    // text.
                    key.SetValue(null, menuText);
                }

                // add command that is invoked to the registry
                string cmd = string.Format(@"{0}\command", regPath);
                // If the first block throws, this is never reached, and the empty catch hides the
                // failure.
                using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(cmd))
                {
                    key.SetValue(null, menuCommand);
                }
            }
            catch	// may be more user friendly if an
            // exception was throw in caller
            {
            }
        }
        /// <summary>
        /// Unregister the association between the file type and the command.
        /// </summary>
        public static void Unregister(string fileType, string shellKeyName)
        {
            try
            {
                // DeleteSubKeyTree throws when the key is absent, so unregistering twice ends in
                // the empty catch.
                string regpath = string.Format(@"{0}\shell\{1}",
                    fileType, shellKeyName);
                // without changing the subkey's permissions you cannot
                // delete it, therefore we have to delete all subkeys first.
                Registry.ClassesRoot.DeleteSubKeyTree(regpath);
            }
            catch	// may not have permission, but probably was removed
            // when the user ended the application
            {
            }
        }
        /// <summary>
        /// Determine whether the association has been created in the Registry.
        /// </summary>
        /// <returns>True if created, and false otherwise.</returns>
        public static bool IsRegistered(string fileType, string shellKeyName)
        {
            try
            {
                string regpath = string.Format(@"{0}\shell\{1}",
                    fileType, shellKeyName);
                // This only checks the verb key; a missing command subkey still counts as
                // registered.
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(regpath))
                {
                    return key != null;
                }
            }
            catch			// Key does not exist
            {
                // Errors such as denied access also report false.
                return false;
            }
        }
    }
}
