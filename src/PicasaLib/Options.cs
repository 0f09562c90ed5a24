using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;

namespace ObroTor.PicasaLib
{
    public class OptionsForFile
    {
        /// <summary>
        /// Display name of the entry. FileOptionsForName and ReadFromFile match it exactly, case
        /// included.
        /// </summary>
        public string   name;
        /// <summary>
        /// Extensions without the leading dot, compared case-insensitively. An empty array marks
        /// the fallback entry. It must not be null, as IsDefault reads its Length.
        /// </summary>
        public string[] extensions;

        public bool UseXmpSidecar;
        public bool IgnoreFilesMissingXMP;
        public bool CreateBackupFile;
        public bool UpdateFileModTime;
        public bool CopyExifGpsToXmp;
        public bool IgnoreMinorErrors;
        public bool IptcUseUTF8;

        /// <summary>
        /// Everything starts off except IgnoreMinorErrors and IptcUseUTF8, which start on.
        /// ReadFromFile keeps these values for any child element the file lacks.
        /// </summary>
        public OptionsForFile()
        {
            UseXmpSidecar = false;
            IgnoreFilesMissingXMP = false;
            CreateBackupFile = false;
            UpdateFileModTime = false;
            CopyExifGpsToXmp = false;
            IgnoreMinorErrors = true;
            IptcUseUTF8 = true;
        }

        public OptionsForFile(string name, string[] extensions) : this()
        {
            this.name = name;
            this.extensions = extensions;
        }

        /// <summary>
        /// The first entry without extensions is what FileOptionsForExtension falls back to.
        /// </summary>
        public bool IsDefault { get { return extensions.Length == 0; } }
    }

    public class Options
    {
        /// <summary>
        /// Option values keyed by the names below, all stored as strings, with booleans as "true"
        /// or "false".
        /// </summary>
        private Dictionary<string,  string>            options;
        private List<OptionsForFile>                   fileOptionsList;
        private bool                                   needSaving;

        public delegate void NeedSavingChangedHandler(object     sender, EventArgs e);
        public event         NeedSavingChangedHandler            needSavingChanged;

        public Options()
        {
            options = new Dictionary<string,  string>();
            fileOptionsList = new List<OptionsForFile>();
            SetDefaults();
            // No event here: needSaving is already false, and no handler can be attached yet.
            SetNeedSaving(false, false);
        }

        /// <summary>
        /// FindIniFile looks for this name in the working directory first, then in the user's
        /// Personal folder.
        /// </summary>
        public static readonly string IniFilename = @"ZenroNo.ini";

        public static readonly string ExifToolPath = @"ExifToolPath";
        public static readonly string PicasaContactsFile = @"PicasaContactsFile";
        public static readonly string DefaultKeywordFile = @"DefaultKeywordFile";
        public static readonly string IncludeSubdirs = @"IncludeSubDirs";
        public static readonly string FaceAreaOverlapPercent = @"FaceAreaOverlapPercent";
        
        public static readonly string CopyExifGPSToXMP = @"CopyExifGPSToXMP";
        
        public static readonly string PictureRating = @"PictureRating";
        public static readonly string ExifRating = @"ExifRating";
        public static readonly string IptcRating = @"IptcRating";
        public static readonly string XmpRating = @"XmpRating";
        
        public static readonly string XmpMpDeleteAll = @"XmpMpDeleteAll";
        public static readonly string XmpMpDeleteFace = @"XmpMpDeleteFace";
        public static readonly string XmpMpDeleteObroTorPicasa = @"XmpMpDeleteObroTorPicasa";
        public static readonly string XmpMpDeleteObroTorFaceInfo = @"XmpMpDeleteObroTorFaceInfo";
        public static readonly string XmpMpAddFace = @"XmpMpAddFace";
        public static readonly string XmpMpAddObroTorPicasa = @"XmpMpAddObroTorPicasa";
        public static readonly string XmpMpAddObroTorFaceInfo = @"XmpMpAddObroTorFaceInfo";
        
        public static readonly string IptcKeywordDeleteAll = @"IptcKeywordDeleteAll";
        public static readonly string IptcKeywordDeleteFace = @"IptcKeywordDeleteFace";
        public static readonly string IptcKeywordAddFace = @"IptcKeywordAddFace";
        public static readonly string IptcKeywordAddFacePath = @"IptcKeywordAddFacePath";
        public static readonly string IptcKeywordAddFaceCloud = @"IptcKeywordAddFaceCloud";
        public static readonly string IptcKeywordFacePathSep = @"IptcKeywordFacePathSep";
        
        public static readonly string XmpSubjectDeleteAll = @"XmpSubjectDeleteAll";
        public static readonly string XmpSubjectDeleteFace = @"XmpSubjectDeleteFace";
        public static readonly string XmpSubjectAddFace = @"XmpSubjectAddFace";
        public static readonly string XmpSubjectAddFacePath = @"XmpSubjectAddFacePath";
        public static readonly string XmpSubjectAddFaceCloud = @"XmpSubjectAddFaceCloud";
        public static readonly string XmpSubjectFacePathSep = @"XmpSubjectFacePathSep";

        public static readonly string XmpLrSubjectDeleteAll = @"XmpLrSubjectDeleteAll";
        public static readonly string XmpLrSubjectDeleteFace = @"XmpLrSubjectDeleteFace";
        public static readonly string XmpLrSubjectAddFace = @"XmpLrSubjectAddFace";
        public static readonly string XmpLrSubjectAddFacePath = @"XmpLrSubjectAddFacePath";
        public static readonly string XmpLrSubjectAddFaceCloud = @"XmpLrSubjectAddFaceCloud";
        public static readonly string XmpLrSubjectFacePathSep = @"XmpLrSubjectFacePathSep";
        
        /// <summary>
        /// Only these names are read from and written to the file, and writing follows this order.
        /// CopyExifGPSToXMP is not among them, so it is neither loaded nor saved.
        /// </summary>
        static readonly string[] AllOptionNames =
        {
            Options.ExifToolPath,
            Options.PicasaContactsFile, Options.DefaultKeywordFile, Options.IncludeSubdirs, Options.FaceAreaOverlapPercent,
            Options.PictureRating, Options.ExifRating, Options.IptcRating, Options.XmpRating,
            Options.XmpMpDeleteAll, Options.XmpMpDeleteFace, Options.XmpMpDeleteObroTorPicasa, Options.XmpMpDeleteObroTorFaceInfo, Options.XmpMpAddFace, Options.XmpMpAddObroTorPicasa, Options.XmpMpAddObroTorFaceInfo,
            Options.IptcKeywordDeleteAll, Options.IptcKeywordDeleteFace, Options.IptcKeywordAddFace, Options.IptcKeywordAddFacePath, Options.IptcKeywordAddFaceCloud, Options.IptcKeywordFacePathSep,
            Options.XmpSubjectDeleteAll, Options.XmpSubjectDeleteFace, Options.XmpSubjectAddFace, Options.XmpSubjectAddFacePath, Options.XmpSubjectAddFaceCloud, Options.XmpSubjectFacePathSep,
            Options.XmpLrSubjectDeleteAll, Options.XmpLrSubjectDeleteFace, Options.XmpLrSubjectAddFace, Options.XmpLrSubjectAddFacePath, Options.XmpLrSubjectAddFaceCloud, Options.XmpLrSubjectFacePathSep
        };

        public void SetDefaults()
        {
            fileOptionsList.Clear();
            // Order matters: lookups return the first matching entry. The Default entry, with no
            // extensions, is what unknown extensions get.
            fileOptionsList.Add(new OptionsForFile("Default", new string[] {}));
            fileOptionsList.Add(new OptionsForFile("JPEG", new string[] { "jpg", "jpeg", "jpe", "thm" }));
            fileOptionsList.Add(new OptionsForFile("TIFF", new string[] { "tif", "tiff" }));
            fileOptionsList.Add(new OptionsForFile("Adobe DNG", new string[] { "dng" }));
            fileOptionsList.Add(new OptionsForFile("Canon", new string[] { "cr2", "crw" }));
            fileOptionsList.Add(new OptionsForFile("Pentax", new string[] { "pef" }));
            fileOptionsList.Add(new OptionsForFile("Fujifilm", new string[] { "raf" }));
            fileOptionsList.Add(new OptionsForFile("Leica", new string[] { "rwl" }));
            fileOptionsList.Add(new OptionsForFile("Olympus", new string[] { "orf" }));
            fileOptionsList.Add(new OptionsForFile("Konica/Minolta", new string[] { "mrw" }));
            fileOptionsList.Add(new OptionsForFile("Nikon", new string[] { "nef", "nrw" }));
            fileOptionsList.Add(new OptionsForFile("Sony", new string[] { "arw", "sr2", "srf" }));
            fileOptionsList.Add(new OptionsForFile("Panasonic", new string[] { "raw", "rw2" }));

            // The dictionary is cleared before refilling, so names added later through
            // ReadFromFile are dropped. The dirty flag is not touched here.
            options.Clear();
            SetOption(Options.ExifToolPath, "<internal>");
            SetOption(Options.PicasaContactsFile, "");
            SetOption(Options.DefaultKeywordFile, "");
            SetOption(Options.IncludeSubdirs, "true");
            SetOption(Options.FaceAreaOverlapPercent, "0");
            
            SetOption(Options.PictureRating, "1");
            SetOption(Options.ExifRating, "");
            SetOption(Options.IptcRating, "");
            SetOption(Options.XmpRating, "");
            
            SetOption(Options.XmpMpDeleteAll, "false");
            SetOption(Options.XmpMpDeleteFace, "false");
            SetOption(Options.XmpMpDeleteObroTorPicasa, "false");
            SetOption(Options.XmpMpDeleteObroTorFaceInfo, "false");
            SetOption(Options.XmpMpAddFace, "true");
            SetOption(Options.XmpMpAddObroTorPicasa, "true");
            SetOption(Options.XmpMpAddObroTorFaceInfo, "true");

            SetOption(Options.IptcKeywordDeleteAll, "false");
            SetOption(Options.IptcKeywordDeleteFace, "false");
            SetOption(Options.IptcKeywordAddFace, "true");
            SetOption(Options.IptcKeywordAddFacePath, "true");
            SetOption(Options.IptcKeywordAddFaceCloud, "true");
            SetOption(Options.IptcKeywordFacePathSep, "/");

            SetOption(Options.XmpSubjectDeleteAll, "false");
            SetOption(Options.XmpSubjectDeleteFace, "false");
            SetOption(Options.XmpSubjectAddFace, "true");
            SetOption(Options.XmpSubjectAddFacePath, "true");
            SetOption(Options.XmpSubjectAddFaceCloud, "true");
            SetOption(Options.XmpSubjectFacePathSep, "/");

            SetOption(Options.XmpLrSubjectDeleteAll, "false");
            SetOption(Options.XmpLrSubjectDeleteFace, "false");
            SetOption(Options.XmpLrSubjectAddFace, "false");
            SetOption(Options.XmpLrSubjectAddFacePath, "false");
            SetOption(Options.XmpLrSubjectAddFaceCloud, "false");
            SetOption(Options.XmpLrSubjectFacePathSep, "/");
        }

        private void SetNeedSaving(bool value, bool raiseEvent)
        {
            // The event fires only on an actual change and only when raiseEvent is set.
            if (needSaving != value)
            {
                needSaving = value;
                if (raiseEvent && needSavingChanged != null)
                {
                    needSavingChanged(this, new EventArgs());
                }
            }
        }

        public bool NeedSaving
        {
            get { return needSaving; }
            set { SetNeedSaving(value, true); }
        }

        public static string FindIniFile ()
        {
            // "." is the process's working directory, not the program's folder. The first existing
            // file wins. Null means none was found, and ReadFromFile(null) then falls back to
            // defaults.
            string[] apszPath = new string[] { ".", Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) };
            foreach (string szDir in apszPath)
            {
				string szIni;
				if (File.Exists(szIni = Path.Combine(szDir, Options.IniFilename)))
				{
					return szIni;
				}
            }
            return null;
        }

        private void SetOption(string optionName, string optionValue)
        {
            // Adds or overwrites without touching the dirty flag; this is used while loading and
            // resetting.
            if (options.ContainsKey(optionName))
                options[optionName] = optionValue;
            else
                options.Add(optionName, optionValue);
        }

        public string this[string optionName]
        {
            get
            {
                // Unknown names give null rather than throwing.
                if (!options.ContainsKey(optionName))
                    return null;
                return options[optionName];
            }
            set
            {
                // The name must already exist, because Equals is called on the current value,
                // which is null for an unknown name. Setting the same value again, compared
                // ordinally, changes nothing and does not mark the options dirty.
                if (!this[optionName].Equals (value))
                {
                    SetOption(optionName, value);
                    if (!needSaving)
                        SetNeedSaving(true, true);
                }
            }
        }

        public string[] OptionNames
        {
            get
            {
                // A copy of the keys, so callers may change options while iterating over it.
                return new List<string>(options.Keys).ToArray();
            }
        }

        public OptionsForFile FileOptionsDefault()
        {
            foreach (OptionsForFile o in fileOptionsList)
            {
                if (o.IsDefault)
                {
                    return o;
                }
            }
            return null;
        }

        public OptionsForFile FileOptionsForName(string name)
        {
            foreach (OptionsForFile o in fileOptionsList)
            {
                // o.name must not be null.
                if (o.name.Equals(name))
                {
                    return o;
                }
            }
            return null;
        }

        public OptionsForFile FileOptionsForExtension(string extension)
        {
            // Whitespace and leading dots are removed, so " .JPG" becomes "JPG" and matches the
            // JPEG entry case-insensitively. With no match the Default entry is returned, or null
            // if the list has none.
            extension = extension.Trim().TrimStart ('.');
            foreach (OptionsForFile o in fileOptionsList)
            {
                foreach (string s in o.extensions)
                {
                    if (s.Equals(extension, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return o;
                    }
                }
            }
            return FileOptionsDefault();
        }

        public OptionsForFile[] OptionsForFile
        {
            set
            {
				// The array is copied, but the entries are shared, so changing a field of an entry
				// later does not mark the options dirty. Assigning always marks them dirty, even
				// when the content is unchanged.
				fileOptionsList = new List<OptionsForFile>(value);
                SetNeedSaving(true, true);
            }
            // A new array over the same entry objects.
            get { return fileOptionsList.ToArray(); }
        }

        public bool ReadFromFile(string filePath)
        {
            // A missing path resets everything to defaults and counts as not loaded.
            if (String.IsNullOrEmpty(filePath))
            {
                SetDefaults();
                SetNeedSaving(false, true);
                return false;
            }
            try
            {
                // get a TextReader for the ZenroNo.ini
                XmlDocument oXmlDoc = new XmlDocument();
                // With no resolver, DTDs and external entities referenced by the file are not
                // fetched.
                oXmlDoc.XmlResolver = null;
                oXmlDoc.Load(filePath);
                // Values are laid over the current ones, so names absent from the file keep their
                // values, and unknown names are ignored. A missing Name or Value attribute throws
                // and ends in the reset below.
                foreach (XmlNode o in oXmlDoc.SelectNodes(@"/options/option"))
                {
                    string optName = o.Attributes["Name"].Value;
                    if (Array.Find(Options.AllOptionNames, delegate(string elem) { return elem.Equals(optName); }) != null)
                    {
                        string optValue = o.Attributes["Value"].Value;
                        SetOption(optName, optValue);
                    }
                }
                XmlNodeList fileOptionNodes = oXmlDoc.SelectNodes(@"/options/FileOption");
                // The current list is replaced only when the file has at least one FileOption;
                // otherwise it is kept as is.
                if (fileOptionNodes.Count > 0)
                {
                    // clear contents
                    fileOptionsList.Clear();
                }
                foreach (XmlNode o in fileOptionNodes)
                {
                    string name = o.Attributes["Name"].Value;
                    string extensions = o.Attributes["Extensions"].Value;
                    OptionsForFile ofile = new OptionsForFile(name, new string[] {});
                    List<string> extList = new List<string>();
                    // Extensions may be split by commas or semicolons. Empty entries are dropped,
                    // each one is trimmed, and exact duplicates are kept once, so "jpg; jpeg,,jpg"
                    // gives jpg, jpeg.
                    foreach (string s in extensions.Split(new char[] {',', ';'}, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string s2 = s.Trim ();
                        if (!extList.Contains(s2))
                        {
                            extList.Add(s2);
                        }
                    }
                    ofile.extensions = extList.ToArray ();
                    foreach (XmlNode n in o.ChildNodes)
                    {
                        // Only the exact text "true" counts as true. Each child node must carry a
                        // value attribute; one without it, such as an XML comment, throws and
                        // resets all options. Child names not listed below are ignored.
                        bool boolValue = n.Attributes["value"].Value.Equals("true");
                        if (n.Name.Equals("CreateBackupFile"))
                        {
                            ofile.CreateBackupFile = boolValue;
                        }
                        if (n.Name.Equals("IgnoreMinorErrors"))
                        {
                            ofile.IgnoreMinorErrors = boolValue;
                        }
                        if (n.Name.Equals("UpdateFileModTime"))
                        {
                            ofile.UpdateFileModTime = boolValue;
                        }
                        if (n.Name.Equals("UseXmpSidecar"))
                        {
                            ofile.UseXmpSidecar = boolValue;
                        }
                        if (n.Name.Equals("IgnoreFilesMissingXMP"))
                        {
                            ofile.IgnoreFilesMissingXMP = boolValue;
                        }
                        if (n.Name.Equals("CopyExifGpsToXmp"))
                        {
                            ofile.CopyExifGpsToXmp = boolValue;
                        }
                        if (n.Name.Equals("IptcUseUTF8"))
                        {
                            ofile.IptcUseUTF8 = boolValue;
                        }
                    }
                    // When two entries share a name, the first one in the file wins.
                    if (FileOptionsForName(name) == null)
                    {
                        fileOptionsList.Add(ofile);
                    }
                }
                // A Default entry is always ensured, so lookups by extension have a fallback.
                if (FileOptionsDefault() == null)
                {
                    fileOptionsList.Add(new OptionsForFile("Default", new string[] { }));
                }
            }
            catch
            {
                // Any failure discards everything read so far and restores all defaults, not only
                // the part that failed.
                SetDefaults();
                SetNeedSaving(false, true);
                return false;
            }
            // A successful load leaves the options clean.
            SetNeedSaving(false, true);
            return true;
        }

        public bool WriteToFile(string filePath)
        {
            // sanity check
            if (String.IsNullOrEmpty(filePath))
            {
                // Nothing is written and the dirty flag stays as it was.
                return false;
            }
            XmlTextWriter writer = null;
            try
            {
                // get a TextWriter for the ZenroNo.ini
                writer = new XmlTextWriter(filePath, Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                writer.Indentation = 4;
                // true writes standalone="yes" in the XML declaration.
                writer.WriteStartDocument(true);
                writer.WriteStartElement("options");
                // Written in AllOptionNames order; names missing from the dictionary are left out.
                foreach (string s in Options.AllOptionNames)
                {
                    if (options.ContainsKey(s))
                    {
                        writer.WriteStartElement("option");
                        writer.WriteAttributeString("Name", s);
                        writer.WriteAttributeString("Value", this[s]);
                        writer.WriteEndElement();
                    }
                }
                foreach (OptionsForFile o in fileOptionsList)
                {
                    writer.WriteStartElement("FileOption");
                    writer.WriteAttributeString("Name", o.name);
                    // Joined with semicolons, one of the separators ReadFromFile splits on, so the
                    // list reads back unchanged.
                    writer.WriteAttributeString("Extensions", String.Join(";", o.extensions));
                    // Element names, and the lowercase value attribute, must match what
                    // ReadFromFile looks for.
                    writer.WriteStartElement("CopyExifGpsToXmp");
                    writer.WriteAttributeString("value", o.CopyExifGpsToXmp ? "true" : "false");
                    writer.WriteEndElement();
                    writer.WriteStartElement("CreateBackupFile");
                    writer.WriteAttributeString("value", o.CreateBackupFile ? "true" : "false");
                    writer.WriteEndElement();
                    writer.WriteStartElement("IgnoreMinorErrors");
                    writer.WriteAttributeString("value", o.IgnoreMinorErrors ? "true" : "false");
                    writer.WriteEndElement();
                    writer.WriteStartElement("UpdateFileModTime");
                    writer.WriteAttributeString("value", o.UpdateFileModTime ? "true" : "false");
                    writer.WriteEndElement();
                    writer.WriteStartElement("UseXmpSidecar");
                    writer.WriteAttributeString("value", o.UseXmpSidecar ? "true" : "false");
                    writer.WriteEndElement();
                    writer.WriteStartElement("IgnoreFilesMissingXMP");
                    writer.WriteAttributeString("value", o.IgnoreFilesMissingXMP ? "true" : "false");
                    writer.WriteEndElement();
                    writer.WriteStartElement("IptcUseUTF8");
                    writer.WriteAttributeString("value", o.IptcUseUTF8 ? "true" : "false");
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Close();
            }
            catch
            {
                // Once open, the writer has created or truncated the file, so a failure may leave
                // it partly written. The options stay dirty and false is returned.
                if (writer != null)
                {
                    try
                    {
                        writer.Close();
                    }
                    catch
                    {
                    }
                }
                return false;
            }
            // Only a complete write marks the options clean.
            SetNeedSaving(false, true);
            return true;
        }
    }
}
