/*
 * Turns the faces and contacts of one Picasa ini entry, together with the caller's TaggingOptions,
 * into ExifTool arguments, and runs ExifTool once per image to write face regions, keywords,
 * ratings and extra metadata. ExecuteFileTagging creates a fresh TaggerState. A chain of private
 * Add* helpers then appends arguments to its lists through SetArg, SetTag, AddTag and DelTag,
 * using the state's per-tag lists so that the same value is not emitted twice. The collected
 * arguments go into one or two temporary argument files, a "pre" pass and a "post" pass chained
 * with -execute, and results are reported through the static Logging event. A static placeholder
 * counter is shared by all calls and is reset at the start of each ExecuteFileTagging.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Diagnostics;


namespace ObroTor.PicasaLib
{
    /// <summary>
    /// All members are static, so the only state that outlives a call is the Logging event and the
    /// placeholder counter.
    /// </summary>
    public class FileTagger
    {
        //--------------------------------------------------------------
        // Logging
        //
        public delegate void LoggerHandler(LoggerEventArg e);
        public delegate void LoggerFunc(string format, params object[] args);

        /// <summary>
        /// Raised by Log for each message; if nothing is subscribed, messages are dropped without
        /// formatting.
        /// </summary>
        public static event LoggerHandler Logging;

        /// <summary>
        /// Cmd marks the equivalent ExifTool command line that ExecuteFileTagging logs before it
        /// starts the real run.
        /// </summary>
        public enum LoggerEventReason
        {
            Error,
            Warning,
            Cmd,
            Verbose,
            Debug,
        }
        
        /// <summary>
        /// Carries one log message; Log always uses the format-based constructor, so its events
        /// have Verbosity 0.
        /// </summary>
        public struct LoggerEventArg
        {
            private int verbosity;
            public int Verbosity
            {
                get { return verbosity; }
                set { verbosity = value; }
            }

            private LoggerEventReason reason;
            public LoggerEventReason Reason
            {
                get { return reason; }
                set { reason = value; }
            }

            private string message;
            public string Message
            {
                get { return message; }
                set { message = value; }
            }

            public LoggerEventArg(LoggerEventReason reason, string message, int verbosity)
            {
                this.reason = reason;
                this.message = message;
                this.verbosity = verbosity;
            }
            /// <summary>
            /// Formats the message at once with string.Format, so a malformed format string throws
            /// FormatException here rather than in a subscriber.
            /// </summary>
            public LoggerEventArg(LoggerEventReason reason, string format, params object[] args) 
                : this(reason, string.Format(format, args), 0)
            {
            }
        }
        
        /// <summary>
        /// Starts the process directly, with no shell and no window, and captures both streams. It
        /// reads stdout to the end, then stderr, and only then waits up to timeout milliseconds.
        /// Any exception, for example an executable that cannot start, returns -1, with the out
        /// strings holding whatever was read before the failure.
        /// </summary>
        private static int ExecuteCommand(string command, string args, int timeout, out string stdout, out string stderr)
        {
            int exitCode = -1;
            stdout = "";
            stderr = "";
            try
            {
                var processInfo = new ProcessStartInfo(command, args);
                processInfo.CreateNoWindow = true;
                processInfo.UseShellExecute = false;
                processInfo.RedirectStandardOutput = true;
                processInfo.RedirectStandardError = true;
                using (var process = Process.Start(processInfo))
                {
                    stdout = process.StandardOutput.ReadToEnd();
                    stderr = process.StandardError.ReadToEnd();
                    process.WaitForExit(timeout);
                    exitCode = process.ExitCode;
                }
            }
            catch
            {
                return -1;
            }
            return exitCode;
        }
        /// <summary>
        /// For callers that only need stderr; stdout is still fully read, and then discarded.
        /// </summary>
        private static int ExecuteCommand(string command, string args, int timeout, out string stderr)
        {
            string stdout;
            return ExecuteCommand(command, args, timeout, out stdout, out stderr);
        }

        /// <summary>
        /// Source of placeholder values for empty tag values; within one tagging call they run
        /// __DummyString_0, __DummyString_1 and so on.
        /// </summary>
        private static int dummyStrCounter = 0;
        private static void InitDummyCounter()
        {
            dummyStrCounter = 0;
        }
        /// <summary>
        /// Post-increment: the first call after InitDummyCounter returns "__DummyString_0".
        /// </summary>
        private static string GetDummyString()
        {
            return string.Format("__DummyString_{0}", dummyStrCounter++);
        }

        /// <summary>
        /// Loads the faces already stored in the image's XMP and returns those that no Picasa face
        /// replaces. An existing face is dropped when some Picasa face overlaps it by at least
        /// faceAreaOverlapPercent and resolves to the same name. The name is the contact name, or
        /// the face Id when there is no contact name. As a side effect, when the overlap is at or
        /// above the threshold but the names differ, the Picasa face's Percentage is raised to at
        /// least that overlap.
        /// </summary>
        private static List<XmpFace> GetExistingFacesKeepList(PicasaIniEntry picasaEntry, PicasaContactManager contactManager, int faceAreaOverlapPercent)
        {
            var xmp = new XMP();
            xmp.LoadFile(picasaEntry.Filename);
            var existList = new List<XmpFace>();

            foreach (var existFace in xmp.Faces)
            {
                bool keepThis = true;

                foreach (var newFace in picasaEntry.Faces)
                {
                    var newContact = contactManager.ContactForFace(picasaEntry, newFace);
                    // This fallback must stay the same as the one used for the comparison below,
                    // since existing names are compared after their percent suffix is removed.
                    string newContactName = (newContact != null && !string.IsNullOrEmpty(newContact.Name)) ? newContact.Name : newFace.Id;
                    var newRect = new System.Drawing.RectangleF(newFace.Box.X, newFace.Box.Y, newFace.Box.Width, newFace.Box.Height);
                    var existRect = existFace.Rect;
                    int overlap;
                    // Containment counts as a full match: a small box that lies wholly inside a
                    // much larger one scores 100 whatever the size ratio.
                    if (newRect.Equals(existRect) || newRect.Contains(existRect) || existRect.Contains(newRect))
                    {
                        overlap = 100;
                    }
                    else if (!newRect.IntersectsWith(existRect) && !existRect.IntersectsWith(newRect))
                    {
                        overlap = 0;
                    }
                    else
                    {
                        // Partial overlap: the intersection area is divided by each rectangle's
                        // area, and the larger ratio wins. Example: new 10x10 at (0,0), existing
                        // 20x20 at (5,5); the intersection is 5x5 = 25, which is 25% of new and
                        // 6.25% of existing, so overlap = 25.
                        var intersectRect = existRect;
                        intersectRect.Intersect(newRect);


                        var areaNew = newRect.Width * newRect.Height;
                        var areaExist = existRect.Width * existRect.Height;
                        var areaIntersect = intersectRect.Width * intersectRect.Height;

                        float overlapA = Math.Min(100f, areaIntersect * 100f / areaNew);
                        float overlapB = Math.Min(100f, areaIntersect * 100f / areaExist);
                        overlap = (int)Math.Round(Math.Max(overlapA, overlapB), 0);
                    }
                    if (overlap >= faceAreaOverlapPercent)
                    {
                        // Remove percent sign to get name only
                        string existContactName = PicasaFace.FaceNameWithoutPercent(existFace.Name);
                        if (existContactName.Equals(newContactName))
                        {
                            // Will override with new data, so don't keep this face
                            keepThis = false;
                            // Leaving the inner loop here means later Picasa faces are not
                            // compared with this existing face, so their Percentage is not raised
                            // by it.
                            break;
                        }
                        // Update percentage in case we use named facefinder maintag
                        newFace.Percentage = Math.Max(newFace.Percentage, overlap);
                    }
                }

                // Contains relies on XmpFace equality, so faces that compare equal are returned
                // only once.
                if (keepThis && !existList.Contains(existFace))
                {
                    existList.Add(existFace);
                }
            }

            return existList;
        }

        /// <summary>
        /// Adds a bare argument, wrapping it in double quotes when it contains a shell-special
        /// character. For example, "-XMP:all&lt;GPS:all" contains '&lt;' and is stored quoted. The
        /// quotes only show in the logged command line, because CreateExiftoolArgFile strips them.
        /// A null or empty key adds nothing.
        /// </summary>
        private static void SetArg(List<string> addList, string key)
        {
            if (!string.IsNullOrEmpty(key))
            {
                var index = key.IndexOfAny(new char[] { '$', '<', '>', '~', '!', '/', '\\', '?', '&', '*' });
                var needQuotes = index >= 0;
                addList.Add(string.Format("{0}{1}{0}", needQuotes ? "\"" : "", key));
            }
        }
        /// <summary>
        /// Writes key=value into the pre pass. When the value is empty, it writes a placeholder
        /// instead and adds a matching "-key-=placeholder" to the post pass. For example, a null
        /// alias name with the counter at 3 gives -key="__DummyString_3" in pre and
        /// -key-="__DummyString_3" in post. Because post runs as a separate -execute step, the
        /// placeholder already exists when it is removed.
        /// </summary>
        private static void SetTag(List<string> addList, List<string> remList, string key, string keyValue)
        {
            if (!string.IsNullOrEmpty(key))
            {
                if (string.IsNullOrEmpty(keyValue))
                {
                    // No value, in this case ExifTool would delete the tag so we set it to an dummystr and then delete it afterwards instead
                    keyValue = GetDummyString();
                    remList.Add(string.Format("-{0}-=\"{1}\"", key, keyValue));
                }
                addList.Add(string.Format("-{0}=\"{1}\"", key, keyValue));
            }
        }
        /// <summary>
        /// Variant with no placeholder: an empty key or value adds nothing at all.
        /// </summary>
        private static void SetTag(List<string> addList, string key, string keyValue)
        {
            if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(keyValue))
            {
                addList.Add(string.Format("-{0}=\"{1}\"", key, keyValue));
            }
        }
        private static void AddTag(List<string> addList, string key, string keyValue, bool deleteExisting)
        {
            AddTag(addList, key, keyValue, deleteExisting, null);
        }
        /// <summary>
        /// With deleteExisting, the "=" form is used; otherwise "+=", which appends to a list tag.
        /// dupList records each value emitted, so a value is added at most once per list, even when
        /// several faces share it.
        /// </summary>
        private static void AddTag(List<string> addList, string key, string keyValue, bool deleteExisting, List<string> dupList)
        {
            if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(keyValue))
            {
                if (dupList == null || !dupList.Contains(keyValue))
                {
                    if (deleteExisting)
                    {
                        addList.Add(string.Format("-{0}=\"{1}\"", key, keyValue));
                    }
                    else
                    {
                        addList.Add(string.Format("-{0}+=\"{1}\"", key, keyValue));
                    }
                    if (dupList != null)
                    {
                        dupList.Add(keyValue);
                    }
                }
            }
        }
        private static void DelTag(List<string> addList, string key, string keyValue, bool deleteExisting)
        {
            DelTag(addList, key, keyValue, deleteExisting, null);
        }
        /// <summary>
        /// Emits "-key-=value", which removes one value from the tag. Nothing is emitted when
        /// deleteExisting is true; callers pass true when they have already cleared the whole tag.
        /// Deletions use their own dupList, separate from the one for additions.
        /// </summary>
        private static void DelTag(List<string> addList, string key, string keyValue, bool deleteExisting, List<string> dupList)
        {
            if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(keyValue) && !deleteExisting)
            {
                if (dupList == null || !dupList.Contains(keyValue))
                {
                    addList.Add(string.Format("-{0}-=\"{1}\"", key, keyValue));
                    if (dupList != null)
                    {
                        dupList.Add(keyValue);
                    }
                }
            }
        }
        /// <summary>
        /// "-key=" with no value clears the whole tag; used for the delete-all options and for
        /// neutral ratings.
        /// </summary>
        private static void DelTag(List<string> addList, string key)
        {
            if (!string.IsNullOrEmpty(key))
            {
                addList.Add(string.Format("-{0}=", key));
            }
        }

        /// <summary>
        /// Writes the common arguments, followed by argsList, one per line in UTF-8, to a new
        /// temporary file and returns its path. It returns null when argsList is empty or when
        /// writing fails; a partly written file is deleted first. The caller owns the returned file
        /// and must delete it.
        /// </summary>
        private static string CreateExiftoolArgFile(List<string> argsCommon, List<string> argsList)
        {
            string exifFilename = null;
            if (argsList.Count > 0)
            {
                try
                {
                    exifFilename = Path.GetTempFileName();
                    using (TextWriter exifArgs = new StreamWriter(exifFilename, false, Encoding.UTF8))
                    {
                        foreach (string arg in argsCommon)
                        {
                            // Quotes are needed on the command line but not in the argument file, so we remove them here
                            exifArgs.WriteLine(arg.Replace("\"", "").Replace("\r", " ").Replace("\n", " "));
                        }
                        // Write the exiftool args to file
                        foreach (string arg in argsList)
                        {
                            // Quotes are needed on the command line but not in the argument file, so we remove them here
                            exifArgs.WriteLine(arg.Replace("\"", "").Replace("\r", " ").Replace("\n", " "));
                        }
                    }
                }
                catch
                {
                    if (!string.IsNullOrEmpty(exifFilename) && File.Exists(exifFilename))
                    {
                        try
                        {
                            File.Delete(exifFilename);
                        }
                        catch
                        {
                        }
                    }
                    exifFilename = null;
                }
            }
            return exifFilename;
        }

        private class TaggerState
        {
            public List<string> cmdArgsCommon = new List<string>();
            public List<string> cmdArgsPre = new List<string>();
            public List<string> cmdArgsPost = new List<string>();
            public List<string> iptcKeywordDelList = new List<string>();
            public List<string> iptcKeywordAddList = new List<string>();
            public List<string> xmpSubjectDelList = new List<string>();
            public List<string> xmpSubjectAddList = new List<string>();
            public List<string> xmpLrSubjectDelList = new List<string>();
            public List<string> xmpLrSubjectAddList = new List<string>();
            public List<string> faceNameList = new List<string>();
            public List<string> facePathList = new List<string>();
            public List<string> faceKeywords = new List<string>();
        }

        /// <summary>
        /// Writes the face name, its keyword paths and its keyword cloud into three ObroTorFaceInfo
        /// list tags, each value once per file. It is called both for restored XMP faces and for
        /// Picasa faces, so a name present in both is written only once. Without a KeywordManager,
        /// the paths and the cloud are just the face name itself.
        /// </summary>
        private static void AddObroTorFaceInfo(TaggerState taggerState, TaggingOptions tagOpts, string faceName)
        {
            // Only register if we really want them
            if (!tagOpts.XmpFaceAddObroTorFaceInfo || string.IsNullOrEmpty(faceName))
            {
                return;
            }

            if (!taggerState.faceNameList.Contains(faceName))
            {
                SetTag(taggerState.cmdArgsPre, taggerState.cmdArgsPost, "xmp-ObroTorFaceInfo:FaceNames", faceName);
                taggerState.faceNameList.Add(faceName);
            }
            // The separator is fixed at "/" here, while the keyword tag helpers take their
            // separators from the options.
            string[] faceKeywordPaths = (tagOpts.KeywordManager == null) ? new string[] { faceName } : tagOpts.KeywordManager.KeywordPathsStrings(faceName, false, "/");
            foreach (string faceKeywordPath in faceKeywordPaths)
            {
                if (!taggerState.facePathList.Contains(faceKeywordPath))
                {
                    SetTag(taggerState.cmdArgsPre, taggerState.cmdArgsPost, "xmp-ObroTorFaceInfo:HierarchicalFaceNames", faceKeywordPath);
                    taggerState.facePathList.Add(faceKeywordPath);
                }
            }
            {
                string[] faceKeywordCloud = (tagOpts.KeywordManager == null) ? new string[] { faceName } : tagOpts.KeywordManager.KeywordCloudStrings(faceName, false);
                foreach (string faceKeyword in faceKeywordCloud)
                {
                    if (!taggerState.faceKeywords.Contains(faceKeyword))
                    {
                        SetTag(taggerState.cmdArgsPre, taggerState.cmdArgsPost, "xmp-ObroTorFaceInfo:FaceKeywords", faceKeyword);
                        taggerState.faceKeywords.Add(faceKeyword);
                    }
                }
            }
        }

        /// <summary>
        /// Records the raw Picasa face and contact details for one face, but only for contacts that
        /// have both an Id and a Name. Missing alias data or an empty display name goes through
        /// SetTag's placeholder path.
        /// </summary>
        private static void AddObroTorPicasa(TaggerState taggerState, TaggingOptions tagOpts, PicasaIniEntry picasaEntry, PicasaFace picasaFace, PicasaContact picasaContact)
        {
            // Only register if we really want them
            if (!tagOpts.XmpFaceAddObroTorPicasa || picasaContact == null || string.IsNullOrEmpty(picasaContact.Id) || string.IsNullOrEmpty(picasaContact.Name))
            {
                return;
            }
            PicasaContactAlias picasaAlias = picasaEntry.GetAlias(picasaFace.Id); // Check if face has a alias
            string aliasName = (picasaAlias == null ? null : picasaAlias.Name);
            string aliasId = (picasaAlias == null ? null : picasaAlias.AliasId);
            SetTag(taggerState.cmdArgsPre, taggerState.cmdArgsPost, "xmp-ObroTorPicasa:PicasaFaceId", picasaFace.Id);
            SetTag(taggerState.cmdArgsPre, taggerState.cmdArgsPost, "xmp-ObroTorPicasa:PicasaFaceRectangle", picasaFace.BoxStr);
            SetTag(taggerState.cmdArgsPre, taggerState.cmdArgsPost, "xmp-ObroTorPicasa:PicasaFaceAliasName", aliasName);
            SetTag(taggerState.cmdArgsPre, taggerState.cmdArgsPost, "xmp-ObroTorPicasa:PicasaFaceAliasId", aliasId);
            SetTag(taggerState.cmdArgsPre, taggerState.cmdArgsPost, "xmp-ObroTorPicasa:PicasaContactId", picasaContact.Id);
            SetTag(taggerState.cmdArgsPre, taggerState.cmdArgsPost, "xmp-ObroTorPicasa:PicasaContactName", picasaContact.Name);
            SetTag(taggerState.cmdArgsPre, taggerState.cmdArgsPost, "xmp-ObroTorPicasa:PicasaContactDisplayName", picasaContact.DisplayName);
            // Converted to UTC and formatted with the "u" pattern, which gives a sortable
            // date-time ending in Z.
            SetTag(taggerState.cmdArgsPre, taggerState.cmdArgsPost, "xmp-ObroTorPicasa:PicasaContactModifiedTime", picasaContact.ModifiedTime.ToUniversalTime().ToString("u"));
            SetTag(taggerState.cmdArgsPre, taggerState.cmdArgsPost, "xmp-ObroTorPicasa:PicasaContactSyncEnabled", picasaContact.SyncEnabled ? "true" : "false");
            StringBuilder sb = new StringBuilder();
            foreach (var contactEmail in picasaContact.EmailAdresses)
            {
                // Joins all addresses into one comma-separated string with no spaces; a contact
                // with no addresses yields an empty value, and so a placeholder.
                sb.AppendFormat("{0}{1}", sb.Length == 0 ? "" : ",", contactEmail);
            }
            SetTag(taggerState.cmdArgsPre, taggerState.cmdArgsPost, "xmp-ObroTorPicasa:PicasaContactEmailAdresses", sb.ToString());
        }

        /// <summary>
        /// For a named contact, removes the older forms (name, Id and path entries) and then adds
        /// the name and/or path entries that the options select. Cloud keywords are removed and
        /// re-added regardless of the name. When IptcKeywordDeleteAll is set, the per-value
        /// removals are skipped and additions use "=". The shared dupLists mean each value is
        /// emitted at most once per file across all faces.
        /// </summary>
        private static void AddIptcKeywordTags(TaggerState taggerState, TaggingOptions tagOpts, string contactName, string contactId, string[] faceCloud)
        {
            // We cannot write IPTC tags to XMP sidecar files, so exit
            if (tagOpts.UseXmpSidecarFile)
            {
                return;
            }
            if (!string.IsNullOrEmpty(contactName))
            {
                if (tagOpts.IptcKeywordDeleteFace || tagOpts.IptcKeywordAddFace || tagOpts.IptcKeywordAddFacePath)
                {
                    // Unknown contacts have no ID
                    string name = contactId;
                    string nameAlt = contactName;
                    string[] faceParents = (tagOpts.KeywordManager == null) ? new string[] { contactName } : tagOpts.KeywordManager.KeywordPathsStrings(contactName, false, tagOpts.IptcKeywordPathSep);

                    if (tagOpts.IptcKeywordDeleteFace || tagOpts.IptcKeywordAddFace)
                    {
                        DelTag(taggerState.cmdArgsPre, "iptc:Keywords", nameAlt, tagOpts.IptcKeywordDeleteAll, taggerState.iptcKeywordDelList);
                        // User-defined faces pass a null Id, so only the name is removed for them.
                        if (!string.IsNullOrEmpty(name))
                        {
                            DelTag(taggerState.cmdArgsPre, "iptc:Keywords", name, tagOpts.IptcKeywordDeleteAll, taggerState.iptcKeywordDelList);
                        }
                    }
                    // DeleteFace without AddFacePath removes the path entries and adds nothing
                    // back.
                    if (tagOpts.IptcKeywordDeleteFace || tagOpts.IptcKeywordAddFacePath)
                    {
                        foreach (var parent in faceParents)
                        {
                            DelTag(taggerState.cmdArgsPre, "iptc:Keywords", parent, tagOpts.IptcKeywordDeleteAll, taggerState.iptcKeywordDelList);
                        }
                    }
                    if (tagOpts.IptcKeywordAddFace)
                    {
                        AddTag(taggerState.cmdArgsPre, "iptc:Keywords", nameAlt, tagOpts.IptcKeywordDeleteAll, taggerState.iptcKeywordAddList);
                    }
                    if (tagOpts.IptcKeywordAddFacePath)
                    {
                        foreach (var parent in faceParents)
                        {
                            AddTag(taggerState.cmdArgsPre, "iptc:Keywords", parent, tagOpts.IptcKeywordDeleteAll, taggerState.iptcKeywordAddList);
                        }
                    }
                }
            }
            // faceCloud must not be null; callers pass an empty array when there is no
            // KeywordManager, so nothing happens then.
            if (tagOpts.IptcKeywordAddFaceCloud)
            {
                foreach (var cloud in faceCloud)
                {
                    DelTag(taggerState.cmdArgsPre, "iptc:Keywords", cloud, tagOpts.IptcKeywordDeleteAll, taggerState.iptcKeywordDelList);
                    AddTag(taggerState.cmdArgsPre, "iptc:Keywords", cloud, tagOpts.IptcKeywordDeleteAll, taggerState.iptcKeywordAddList);
                }
            }
        }

        /// <summary>
        /// Same scheme as AddIptcKeywordTags, applied to xmp-dc:Subject with XmpSubjectPathSep. It
        /// is not skipped for sidecar files.
        /// </summary>
        private static void AddXmpSubjectTags(TaggerState taggerState, TaggingOptions tagOpts, string contactName, string contactId, string[] faceCloud)
        {
            if (!string.IsNullOrEmpty(contactName))
            {
                if (tagOpts.XmpSubjectDeleteFace || tagOpts.XmpSubjectAddFace || tagOpts.XmpSubjectAddFacePath)
                {
                    // Unknown contacts have no ID
                    string name = contactId;
                    string nameAlt = contactName;
                    string[] faceParents = (tagOpts.KeywordManager == null) ? new string[] { contactName } : tagOpts.KeywordManager.KeywordPathsStrings(contactName, false, tagOpts.XmpSubjectPathSep);
                    if (tagOpts.XmpSubjectDeleteFace || tagOpts.XmpSubjectAddFace)
                    {
                        DelTag(taggerState.cmdArgsPre, "xmp-dc:Subject", nameAlt, tagOpts.XmpSubjectDeleteAll, taggerState.xmpSubjectDelList);
                        if (!string.IsNullOrEmpty(name))
                        {
                            DelTag(taggerState.cmdArgsPre, "xmp-dc:Subject", name, tagOpts.XmpSubjectDeleteAll, taggerState.xmpSubjectDelList);
                        }
                    }
                    if (tagOpts.XmpSubjectDeleteFace || tagOpts.XmpSubjectAddFacePath)
                    {
                        foreach (var parent in faceParents)
                        {
                            DelTag(taggerState.cmdArgsPre, "xmp-dc:Subject", parent, tagOpts.XmpSubjectDeleteAll, taggerState.xmpSubjectDelList);
                        }
                    }
                    if (tagOpts.XmpSubjectAddFace)
                    {
                        AddTag(taggerState.cmdArgsPre, "xmp-dc:Subject", nameAlt, tagOpts.XmpSubjectDeleteAll, taggerState.xmpSubjectAddList);
                    }
                    if (tagOpts.XmpSubjectAddFacePath)
                    {
                        foreach (var parent in faceParents)
                        {
                            AddTag(taggerState.cmdArgsPre, "xmp-dc:Subject", parent, tagOpts.XmpSubjectDeleteAll, taggerState.xmpSubjectAddList);
                        }
                    }
                }
            }
            if (tagOpts.XmpSubjectAddFaceCloud)
            {
                foreach (var cloud in faceCloud)
                {
                    DelTag(taggerState.cmdArgsPre, "xmp-dc:Subject", cloud, tagOpts.XmpSubjectDeleteAll, taggerState.xmpSubjectDelList);
                    AddTag(taggerState.cmdArgsPre, "xmp-dc:Subject", cloud, tagOpts.XmpSubjectDeleteAll, taggerState.xmpSubjectAddList);
                }
            }
        }

        /// <summary>
        /// Same scheme again for xmp-lr:HierarchicalSubject, with paths joined by
        /// XmpLrSubjectPathSep.
        /// </summary>
        private static void AddXmpLrSubjectTags(TaggerState taggerState, TaggingOptions tagOpts, string contactName, string contactId, string[] faceCloud)
        {
            if (!string.IsNullOrEmpty(contactName))
            {
                if (tagOpts.XmpLrSubjectDeleteFace || tagOpts.XmpLrSubjectAddFace || tagOpts.XmpLrSubjectAddFacePath)
                {
                    // Unknown contacts have no ID
                    string name = contactId;
                    string nameAlt = contactName;
                    string[] faceParents = (tagOpts.KeywordManager == null) ? new string[] { contactName } : tagOpts.KeywordManager.KeywordPathsStrings(contactName, false, tagOpts.XmpLrSubjectPathSep);
                    if (tagOpts.XmpLrSubjectDeleteFace || tagOpts.XmpLrSubjectAddFace)
                    {
                        DelTag(taggerState.cmdArgsPre, "xmp-lr:HierarchicalSubject", nameAlt, tagOpts.XmpLrSubjectDeleteAll, taggerState.xmpLrSubjectDelList);
                        if (!string.IsNullOrEmpty(name))
                        {
                            DelTag(taggerState.cmdArgsPre, "xmp-lr:HierarchicalSubject", name, tagOpts.XmpLrSubjectDeleteAll, taggerState.xmpLrSubjectDelList);
                        }
                    }
                    if (tagOpts.XmpLrSubjectDeleteFace || tagOpts.XmpLrSubjectAddFacePath)
                    {
                        foreach (var parent in faceParents)
                        {
                            DelTag(taggerState.cmdArgsPre, "xmp-lr:HierarchicalSubject", parent, tagOpts.XmpLrSubjectDeleteAll, taggerState.xmpLrSubjectDelList);
                        }
                    }
                    if (tagOpts.XmpLrSubjectAddFace)
                    {
                        AddTag(taggerState.cmdArgsPre, "xmp-lr:HierarchicalSubject", nameAlt, tagOpts.XmpLrSubjectDeleteAll, taggerState.xmpLrSubjectAddList);
                    }
                    if (tagOpts.XmpLrSubjectAddFacePath)
                    {
                        foreach (var parent in faceParents)
                        {
                            AddTag(taggerState.cmdArgsPre, "xmp-lr:HierarchicalSubject", parent, tagOpts.XmpLrSubjectDeleteAll, taggerState.xmpLrSubjectAddList);
                        }
                    }
                }
            }
            if (tagOpts.XmpLrSubjectAddFaceCloud)
            {
                foreach (var cloud in faceCloud)
                {
                    DelTag(taggerState.cmdArgsPre, "xmp-lr:HierarchicalSubject", cloud, tagOpts.XmpLrSubjectDeleteAll, taggerState.xmpLrSubjectDelList);
                    AddTag(taggerState.cmdArgsPre, "xmp-lr:HierarchicalSubject", cloud, tagOpts.XmpLrSubjectDeleteAll, taggerState.xmpLrSubjectAddList);
                }
            }
        }

        /// <summary>
        /// A rating of 0 clears Urgency. A negative rating writes nothing. A positive rating is
        /// capped at 5 and inverted, so that 5 maps to 1 and 1 maps to 5.
        /// </summary>
        private static void AddIptcRatingTags(TaggerState taggerState, TaggingOptions tagOpts)
        {
            // We cannot write IPTC tags to XMP sidecar files, so exit
            if (tagOpts.UseXmpSidecarFile)
            {
                return;
            }
            if (tagOpts.IptcRating == 0)
            {
                // Neutral / Remove rating
                DelTag(taggerState.cmdArgsPre, "iptc:Urgency");
                return;
            }
            if (tagOpts.IptcRating > 0)
            {
                //	0: Defined by Photoshop
                //	1: FORCE URGENT
                //	2: URGENT
                //	3: NORMAL
                //	4: NON URGENT
                //	5: FORCE LOW URGENT
                //	6: USER DEFINED
                //	7: OTHER

                int rating = Math.Min(5, tagOpts.IptcRating); // 1..5
                // Example: IptcRating 4 gives Urgency 6 - 4 = 2; IptcRating 9 is capped to 5 and
                // gives 1.
                SetTag(taggerState.cmdArgsPre, "iptc:Urgency", (6 - rating).ToString());
            }
        }

        /// <summary>
        /// Writes both a percentage and a 1..5 rating; 0 clears both tags, and a negative rating
        /// leaves them untouched.
        /// </summary>
        private static void AddXmpRatingTags(TaggerState taggerState, TaggingOptions tagOpts)
        {
            if (tagOpts.XmpRating == 0)
            {
                // Neutral / Remove rating
                DelTag(taggerState.cmdArgsPre, "xmp-microsoft:RatingPercent");
                DelTag(taggerState.cmdArgsPre, "xmp-xmp:Rating");
                return;
            }
            if (tagOpts.XmpRating > 0)
            {
                int rating = Math.Min(5, tagOpts.XmpRating); // 1..5
                // Example: rating 3 gives (3-1)*25 = 50; rating 5 gives 100, which is capped to
                // 99.
                int ratingPct = Math.Min(99, (rating - 1) * 25); // x*25: 0, 25, 50, 75, 99 (microsoft)
                SetTag(taggerState.cmdArgsPre, "xmp-microsoft:RatingPercent", ratingPct.ToString());
                SetTag(taggerState.cmdArgsPre, "xmp-xmp:Rating", rating.ToString());
            }
        }

        /// <summary>
        /// Uses the same 1..5 and percentage mapping as AddXmpRatingTags, applied to the EXIF tags.
        /// </summary>
        private static void AddExifRatingTags(TaggerState taggerState, TaggingOptions tagOpts)
        {
            // Exif tags of sidecar files are ignored by lightroom 6
            if (tagOpts.UseXmpSidecarFile)
            {
                return;
            }
            if (tagOpts.ExifRating == 0)
            {
                // Neutral / Remove rating
                DelTag(taggerState.cmdArgsPre, "exif:RatingPercent");
                DelTag(taggerState.cmdArgsPre, "exif:Rating");
                return;
            }
            if (tagOpts.ExifRating > 0)
            {
                int rating = Math.Min(5, tagOpts.ExifRating); // 1..5
                int ratingPct = Math.Min(99, (rating - 1) * 25); // x*25: 0, 25, 50, 75, 99 (microsoft)
                SetTag(taggerState.cmdArgsPre, "exif:RatingPercent", ratingPct.ToString());
                SetTag(taggerState.cmdArgsPre, "exif:Rating", rating.ToString());
            }
        }

        /// <summary>
        /// These use ExifTool's "&lt;" copy syntax, so SetArg quotes them for the logged command
        /// line.
        /// </summary>
        private static void AddCopyExifGPSToXMP(TaggerState taggerState, TaggingOptions tagOpts)
        {
            if (tagOpts.CopyExifGPSToXMP)
            {
                SetArg(taggerState.cmdArgsPre, "-XMP:all<GPS:all");
                SetArg(taggerState.cmdArgsPre, "-XMP:GPSLatitude<Composite:GPSLatitude");
                SetArg(taggerState.cmdArgsPre, "-XMP:GPSLongitude<Composite:GPSLongitude");
                SetArg(taggerState.cmdArgsPre, "-XMP:GPSDateTime<Composite:GPSDateTime");
            }
        }

        /// <summary>
        /// Returns true on success, and also when there is nothing to do or the file is skipped. It
        /// returns false only when the ExifTool executable or its config file is missing, an
        /// argument file cannot be written, or ExifTool exits non-zero or writes to stderr.
        /// Arguments are appended in order: whole-tag deletes, restored faces, ini text, user
        /// faces, Picasa faces, ratings, GPS. This puts every delete ahead of the writes in the pre
        /// pass.
        /// </summary>
        public static bool ExecuteFileTagging(PicasaIniEntry picasaEntry, PicasaContactManager contactManager, TaggingOptions tagOpts)
        {
            if (!tagOpts.SomethingToDo(picasaEntry.Faces))
            {
                Log(LoggerEventReason.Warning, "Nothing to be done for {0}", picasaEntry.Filename);
                return true;
            }
            if (!File.Exists(tagOpts.ExiftoolExePath))
            {
                Log(LoggerEventReason.Error, "Exiftool executable {0} doesn't exist!", tagOpts.ExiftoolExePath);
                return false;
            }

            // With a sidecar, for example photo.jpg becomes photo.xmp, and the existing-XMP check
            // below uses that file.
            var filename = tagOpts.UseXmpSidecarFile ? Path.ChangeExtension(picasaEntry.Filename, ".xmp") : picasaEntry.Filename;
            if (tagOpts.IgnoreFilesMissingXMP && !XMP.HasXmpData(filename))
            {
                Log(LoggerEventReason.Warning, "Skipping file {0}: no existing XMP data and IgnoreFilesMissingXMP flag is set!", filename);
                return true;
            }

            TaggerState taggerState = new TaggerState();

            // Restarts placeholder names at __DummyString_0 for each file.
            InitDummyCounter();

            // Common ExifTool arguments that are needed for every call
            if (!tagOpts.UpdateFileModificationTime)
            {
                // Common arguments are written into each argument file, so they apply to both
                // passes.
                SetArg(taggerState.cmdArgsCommon, "-preserve");
            }
            if (tagOpts.IgnoreMinorErrors)
            {
                SetArg(taggerState.cmdArgsCommon, "-ignoreMinorErrors");
            }
            if (tagOpts.IptcUseUTF8)
            {
                SetArg(taggerState.cmdArgsCommon, "-charset");
                SetArg(taggerState.cmdArgsCommon, "iptc=UTF8");
            }
            if (!tagOpts.CreateBackups)
            {
                SetArg(taggerState.cmdArgsCommon, "-overwrite_original");
            }

            // Delete existing tags?
            if (tagOpts.IptcKeywordDeleteAll && !tagOpts.UseXmpSidecarFile)
            {
                DelTag(taggerState.cmdArgsPre, "iptc:Keywords");
            }
            if (tagOpts.XmpSubjectDeleteAll)
            {
                DelTag(taggerState.cmdArgsPre, "xmp-dc:Subject");
            }
            if (tagOpts.XmpLrSubjectDeleteAll)
            {
                DelTag(taggerState.cmdArgsPre, "xmp-lr:HierarchicalSubject");
            }
            if (tagOpts.XmpFaceDeleteObroTorPicasa || tagOpts.XmpFaceAddObroTorPicasa)
            {
                // Clearing the whole group before adding means values from an earlier run cannot
                // linger; FaceInfo below works the same way.
                DelTag(taggerState.cmdArgsPre, "xmp-ObroTorPicasa:ALL");
            }
            if (tagOpts.XmpFaceDeleteObroTorFaceInfo || tagOpts.XmpFaceAddObroTorFaceInfo)
            {
                DelTag(taggerState.cmdArgsPre, "xmp-ObroTorFaceInfo:ALL");
            }

            // Set once xmp-mp:ALL is cleared and later passed to DelTag, so per-value removals for
            // user-defined faces are skipped as unnecessary.
            bool deleteExisting = false;
            if (tagOpts.XmpFaceDeleteAll)
            {
                DelTag(taggerState.cmdArgsPre, "xmp-mp:ALL");
                deleteExisting = true;
            }
            else if (tagOpts.XmpFaceDeleteFace || tagOpts.XmpFaceAddFace)
            {
                // When faces are replaced rather than all deleted, the region tags are cleared
                // too, and the existing faces that no Picasa face replaces are written back ahead
                // of the new ones.
                DelTag(taggerState.cmdArgsPre, "xmp-mp:ALL");
                deleteExisting = true;

                // Get the existing XMP faces and only keep everything that is not new
                List<XmpFace> xmpFaceList = GetExistingFacesKeepList(picasaEntry, contactManager, tagOpts.FaceAreaOverlapPercent);
                foreach (var xmpFace in xmpFaceList)
                {
                    // A face with neither a name nor a rectangle is dropped. If only one of them
                    // is missing, it is written as a placeholder and removed in the post pass.
                    if (!string.IsNullOrEmpty(xmpFace.Name) || !string.IsNullOrEmpty(xmpFace.RectStr))
                    {
                        // Restore original XMP face
                        SetTag(taggerState.cmdArgsPre, taggerState.cmdArgsPost, "xmp-mp:RegionPersonDisplayName", xmpFace.Name);
                        SetTag(taggerState.cmdArgsPre, taggerState.cmdArgsPost, "xmp-mp:RegionRectangle", xmpFace.RectStr);

                        // Register face info
                        AddObroTorFaceInfo(taggerState, tagOpts, xmpFace.Name);
                    }
                }
            }

            // Add raw Picasa3.ini data to XMP to keep as much info as possible
            if (tagOpts.XmpFaceAddObroTorPicasa)
            {
                // CRLF is turned into a literal \r\n so that the whole ini text stays on one
                // argument-file line, instead of being flattened into spaces.
                SetTag(taggerState.cmdArgsPre, taggerState.cmdArgsPost, "xmp-ObroTorPicasa:PictureIniSettings", picasaEntry.Content().Replace("\r\n", "\\r\\n"));
            }

            // User-defined face marks
            if (tagOpts.UserDefinedFaces != null)
            {
                // For each user-defined face: remove any existing region with the same name and
                // rectangle (unless already cleared), write the region, then update the keywords
                // with no contact Id.
                foreach (var user in tagOpts.UserDefinedFaces)
                {
                    DelTag(taggerState.cmdArgsPre, "xmp-mp:RegionPersonDisplayName", user.Name, deleteExisting);
                    DelTag(taggerState.cmdArgsPre, "xmp-mp:RegionRectangle", user.RectStr(), deleteExisting);

                    SetTag(taggerState.cmdArgsPre, taggerState.cmdArgsPost, "xmp-mp:RegionPersonDisplayName", user.Name);
                    SetTag(taggerState.cmdArgsPre, taggerState.cmdArgsPost, "xmp-mp:RegionRectangle", user.RectStr());

                    // Without a KeywordManager the cloud is empty; it does not fall back to the
                    // name.
                    string[] faceCloud = (tagOpts.KeywordManager == null) ? new string[] { } : tagOpts.KeywordManager.KeywordCloudStrings(user.Name, false);
                    AddIptcKeywordTags(taggerState, tagOpts, user.Name, null, faceCloud);
                    AddXmpSubjectTags(taggerState, tagOpts, user.Name, null, faceCloud);
                    AddXmpLrSubjectTags(taggerState, tagOpts, user.Name, null, faceCloud);
                }
            }

            // Add Picasa face details
            foreach (var faceArea in picasaEntry.Faces)
            {
                // Faces without an Id are ignored completely: no region, no keywords, no extra
                // info.
                if (!string.IsNullOrEmpty(faceArea.Id))
                {
                    var contact = contactManager.ContactForFace(picasaEntry, faceArea);
                    // Fallbacks: the Id falls back to the face Id, and the name falls back to that
                    // Id. An unknown contact on face X therefore uses X for both.
                    string contactId = (contact != null && !string.IsNullOrEmpty(contact.Id)) ? contact.Id : faceArea.Id;
                    string contactName = (contact != null && !string.IsNullOrEmpty(contact.Name)) ? contact.Name : contactId;
                    string[] faceCloud = (tagOpts.KeywordManager == null) ? new string[] { } : tagOpts.KeywordManager.KeywordCloudStrings(contactName, false);
                    if (tagOpts.XmpFaceAddFace)
                    {
                        // The formatted name is written only as the region name; the keyword and
                        // info helpers below use the plain contactName.
                        string faceName = faceArea.GetFaceNameFormatted(contactName);
                        SetTag(taggerState.cmdArgsPre, taggerState.cmdArgsPost, "xmp-mp:RegionPersonDisplayName", faceName);
                        SetTag(taggerState.cmdArgsPre, taggerState.cmdArgsPost, "xmp-mp:RegionRectangle", faceArea.BoxStr);
                    }

                    // Synology Photo Station:
                    //    http://forum.synology.com/enu/viewtopic.php?f=221&t=112654
                    // Adobe MWG Regions Specification:
                    //    https://help.adobe.com/en_US/XMP/1.1/Specification/litdetail/region.htm?hl=mwg

                    // Register face names for face info registration
                    AddObroTorFaceInfo(taggerState, tagOpts, contactName);
                    // Register info for face area and contact
                    AddObroTorPicasa(taggerState, tagOpts, picasaEntry, faceArea, contact);
                    AddIptcKeywordTags(taggerState, tagOpts, contactName, contactId, faceCloud);
                    AddXmpSubjectTags(taggerState, tagOpts, contactName, contactId, faceCloud);
                    AddXmpLrSubjectTags(taggerState, tagOpts, contactName, contactId, faceCloud);
                }
            }

            // Add rating tags
            // 1) IPTC Urgency: only works with JPG and TIFF files
            // 2) XMP Rating: works with a lot of different file types
            AddIptcRatingTags(taggerState, tagOpts);
            AddXmpRatingTags(taggerState, tagOpts);
            AddExifRatingTags(taggerState, tagOpts);

            AddCopyExifGPSToXMP(taggerState, tagOpts);

            // Nothing to do?
            if ((taggerState.cmdArgsPre.Count == 0) && (taggerState.cmdArgsPost.Count == 0))
            {
                return true;
            }

            // Prepare exiftool execution
            string exifConfigFileArg = "";
            // The config file is checked only when ObroTorPicasa tags are deleted or added.
            if (tagOpts.XmpFaceDeleteObroTorPicasa || tagOpts.XmpFaceAddObroTorPicasa)
            {
                if (!File.Exists(tagOpts.ExiftoolConfigFile))
                {
                    Log(LoggerEventReason.Error, "Exiftool config file {0} doesn't exist!", tagOpts.ExiftoolConfigFile);
                    return false;
                }
                exifConfigFileArg = string.Format("-config \"{0}\" ", tagOpts.ExiftoolConfigFile);
            }
            // Only for the log. It shows the single-pass form, or the form with pre, -execute,
            // post and -common_args; the real run uses the argument files.
            if (taggerState.cmdArgsPre.Count > 0 && taggerState.cmdArgsPost.Count <= 0)
            {
                Log(LoggerEventReason.Cmd, "\"{0}\" {1}{3} {4} \"{2}\"", tagOpts.ExiftoolExePath, exifConfigFileArg, filename, string.Join(" ", taggerState.cmdArgsCommon.ToArray()), string.Join(" ", taggerState.cmdArgsPre.ToArray()));
            }
            else if (taggerState.cmdArgsPre.Count <= 0 && taggerState.cmdArgsPost.Count > 0)
            {
                Log(LoggerEventReason.Cmd, "\"{0}\" {1}{3} {4} \"{2}\"", tagOpts.ExiftoolExePath, exifConfigFileArg, filename, string.Join(" ", taggerState.cmdArgsCommon.ToArray()), string.Join(" ", taggerState.cmdArgsPost.ToArray()));
            }
            else
            {
                Log(LoggerEventReason.Cmd, "\"{0}\" {1}{4} -execute {5} -common_args {3} \"{2}\"", tagOpts.ExiftoolExePath, exifConfigFileArg, filename, string.Join(" ", taggerState.cmdArgsCommon.ToArray()), string.Join(" ", taggerState.cmdArgsPre.ToArray()), string.Join(" ", taggerState.cmdArgsPost.ToArray()));
            }

            // Execute ExifTool
            {
                string exifFilename = null, exifFilename2 = null;
                try
                {
                    // Either call returns null for an empty list. Only a null for a non-empty list
                    // is treated as an error.
                    exifFilename = CreateExiftoolArgFile(taggerState.cmdArgsCommon, taggerState.cmdArgsPre);
                    exifFilename2 = CreateExiftoolArgFile(taggerState.cmdArgsCommon, taggerState.cmdArgsPost);
                    if ((taggerState.cmdArgsPre.Count > 0 && string.IsNullOrEmpty(exifFilename)) || (taggerState.cmdArgsPost.Count > 0 && string.IsNullOrEmpty(exifFilename2)))
                    {
                        Log(LoggerEventReason.Error, "Can't write the exiftool argument file for {0}", filename);
                        return false;
                    }

                    string parameters;
                    // With only one pass, its file already contains the common arguments, so the
                    // image filename can follow directly.
                    if (string.IsNullOrEmpty(exifFilename))
                    {
                        // Override Common Args so there is no need to use "exiftool -execute"
                        parameters = string.Format("{1}-@ \"{2}\" \"{0}\"", filename, exifConfigFileArg, exifFilename2);
                    }
                    else if (string.IsNullOrEmpty(exifFilename2))
                    {
                        // Override Common Args so there is no need to use "exiftool -execute"
                        parameters = string.Format("{1}-@ \"{2}\" \"{0}\"", filename, exifConfigFileArg, exifFilename);
                    }
                    else
                    {
                        // -execute separates the two passes, and -common_args makes the filename
                        // apply to both; the common options are already inside each file.
                        parameters = string.Format("{1}-@ \"{2}\" -execute -@ \"{3}\" -common_args \"{0}\"", filename, exifConfigFileArg, exifFilename, exifFilename2);
                    }

                    string stderr;
                    // Waits up to 10000 ms.
                    int exitCode = FileTagger.ExecuteCommand(tagOpts.ExiftoolExePath, parameters, 10000, out stderr);
                    // Any text on stderr counts as failure, even when the exit code is 0.
                    if (exitCode != 0 || !stderr.Equals(string.Empty))
                    {
                        Log(LoggerEventReason.Error, "{0}ERROR: exiftool command:{0}{1}", System.Environment.NewLine, stderr);
                        return false;
                    }
                }
                finally
                {
                    // Runs on every exit path, including the early return above; a failed delete
                    // is ignored.
                    if (!string.IsNullOrEmpty(exifFilename))
                    {
                        try
                        {
                            File.Delete(exifFilename);
                        }
                        catch
                        {
                        }
                    }
                    if (!string.IsNullOrEmpty(exifFilename2))
                    {
                        try
                        {
                            File.Delete(exifFilename2);
                        }
                        catch
                        {
                        }
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Builds the event argument, and so formats the message, only when there is a subscriber.
        /// </summary>
        private static void Log(LoggerEventReason reason, string format, params object[] args)
        {
            if (Logging != null)
            {
                Logging(new LoggerEventArg(reason, format, args));
            }
        }
    }
}
