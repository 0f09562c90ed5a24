using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.IO.Compression;
using System.Globalization;
using System.Reflection;



namespace ObroTor.PicasaLib
{
  #region NormBox
  public struct NormBox
  {
    #region member variables

    private float x1;
    private float y1;
    private float x2;
    private float y2;
    #endregion

    #region constructors

    /// <summary>
    /// creates a NormBox from the given hex string
    /// </summary>
    /// <param name="picasaHexStr">16 hex characters, two bypte per number, top-left-x,y,bottom-right-x,y</param>
    public NormBox(string picasaHexStr)
    {
      // No rect64 gives an all-zero box, so Width and Height are 0.
      if (string.IsNullOrEmpty(picasaHexStr))
      {
        x1 = y1 = x2 = y2 = 0;
        return;
      }
      // A shorter string is padded with zeros on the left, so "1" reads as x1=y1=x2=0 and
      // y2=1/65535. Only the first 16 characters are used if it is longer. A non-hex digit throws
      // FormatException.
      string sHex = picasaHexStr.PadLeft(16, '0');
      // Scales each 16-bit value into 0..1 of the image size; "8000" gives 32768/65535, about
      // 0.50001, and "FFFF" gives exactly 1.
      const float fConst = 0xFFFF;
      x1 = UInt16.Parse(sHex.Substring(0,4), System.Globalization.NumberStyles.HexNumber)/fConst;
      y1 = UInt16.Parse(sHex.Substring(4,4), System.Globalization.NumberStyles.HexNumber)/fConst;
      x2 = UInt16.Parse(sHex.Substring(8,4), System.Globalization.NumberStyles.HexNumber)/fConst;
      y2 = UInt16.Parse(sHex.Substring(12,4), System.Globalization.NumberStyles.HexNumber)/fConst;
    }
    #endregion

    #region properties

    /// <summary>
    /// gets or sets a value indicating the x position
    /// </summary>
    public float X1
    {
      get
      {
        return x1;
      }
      set
      {
        this.x1 = value;
      }
    }
    /// <summary>
    /// gets or sets a value indicating the y position
    /// </summary>
    public float Y1
    {
      get
      {
        return y1;
      }
      set
      {
        this.y1 = value;
      }
    }
    /// <summary>
    /// gets or sets a value indicating the x position
    /// </summary>
    public float X2
    {
      get
      {
        return x2;
      }
      set
      {
        this.x2 = value;
      }
    }
    /// <summary>
    /// gets or sets a value indicating the y position
    /// </summary>
    public float Y2
    {
      get
      {
        return y2;
      }
      set
      {
        this.y2 = value;
      }
    }
    /// <summary>
    /// gets the x position calculated with respect to the underlying image
    /// </summary>
    public float X
    {
      get
      {
        return x1;
      }
    }
    /// <summary>
    /// gets the y position calculated with respect to the underlying image
    /// </summary>
    public float Y
    {
      get
      {
        return y1;
      }
    }
    /// <summary>
    /// gets the width calculated with respect to the underlying image
    /// </summary>
    public float Width
    {
      // Negative if x2 is less than x1; the value is not ordered or clamped.
      get
      {
        return x2-x1;
      }
    }
    /// <summary>
    /// gets the height calculated with respect to the underlying image
    /// </summary>
    public float Height
    {
      get
      {
        return y2-y1;
      }
    }
    #endregion
  }
  #endregion

  #region PicasaFaces class
  public class PicasaFace
  {
    #region private members
    private string rect64;
    private string id;
    private int percentage;
    #endregion

    #region public constructors
    /// <summary>
    /// default constructor
    /// </summary>
    public PicasaFace()
    {
      this.rect64    = null;
      this.id        = null;
      this.percentage = 0;
    }
    #endregion

    #region properties

    /// <summary>
    /// the picasa rect64 string
    /// </summary>
    public string Rect64
    {
      get
      {
        return rect64;
      }
      set
      {
        this.rect64 = value;
      }
    }

    /// <summary>
    /// the picasa facename / id
    /// </summary>
    public string Id
    {
      get
      {
        return id;
      }
      set
      {
        this.id = value;
      }
    }
    
    /// <summary>
    /// the picasa mismatch percentage
    /// </summary>
    public int Percentage
    {
      get
      {
        return percentage;
      }
      set
      {
        percentage = value;
      }
    }

    /// <summary>
    /// gets the face box as NormBox
    /// </summary>
    public NormBox Box
    {
      get
      {
        // Parsed again on each access, so BoxStr parses rect64 four times.
        return new NormBox(this.rect64);
      }
    }
    /// <summary>
    /// comma separated x, y, width and height in that order
    /// </summary>
    public string BoxStr
    {
      get
      {
        // Invariant culture keeps '.' as the decimal point, so the commas only separate values.
        return string.Format(
          CultureInfo.InvariantCulture,
          "{0}, {1}, {2}, {3}",
          this.Box.X,
          this.Box.Y,
          this.Box.Width,
          this.Box.Height);
      }
    }
    #endregion
    
    #region resource functions
    private static string percentFormatString = "{0} ({1:0}%)";
    /// <summary>
    /// Reverses percentFormatString: "Anna (42%)" becomes "Anna". Every such suffix is removed, not
    /// only the last.
    /// </summary>
    private static string percentFormatPattern = " \\([0-9]+\\%\\)";
    
    /// <summary>
    /// calls GetFaceNameFormatted without format
    /// </summary>
    /// <param name="faceName"></param>
    /// <returns></returns>
    public string GetFaceNameFormatted(string faceName)
    {
      return GetFaceNameFormatted(faceName, "{0}");
    }
    
    /// <summary>
    /// Return the given faceName without the percentage string (if any)
    /// </summary>
    /// <param name="facename"></param>
    /// <returns></returns>
    public static string FaceNameWithoutPercent(string facename)
    {
      return Regex.Replace(facename, percentFormatPattern, "");
    }
    
    /// <summary>
    /// Do a format of the resource/id string for the face
    /// </summary>
    /// <param name="faceName">the face Id string</param>
    /// <param name="format">the face format string</param>
    /// <returns>the formatted resource/id string</returns>
    public string GetFaceNameFormatted(string faceName, string format)
    {
      string fixedFacename = null;
      try
      {
        if (!string.IsNullOrEmpty(format))
        {
          
          if (format.Contains("{0}"))
          {
            // A format without "{0}", one that throws, or one that yields an empty string falls
            // back to the bare faceName.
            fixedFacename = string.Format(format, faceName);
          }
          
        }
      }
      catch
      {
        fixedFacename = null;
      }
      
      if(string.IsNullOrEmpty(fixedFacename))
      {
        fixedFacename = faceName;
      }
      
      if (this.percentage > 0)
      {
        // The shown value is clamped to 0..100, so 150 shows as "Name (100%)". A percentage of 0
        // or less adds no suffix.
        fixedFacename = string.Format(percentFormatString, fixedFacename, Math.Max(0, Math.Min(100, this.percentage)));
      }
      
      return fixedFacename;
    }
    #endregion
  }
  #endregion

  #region PicasaIniEntry class
  public class PicasaIniEntry
  {
    #region private members

    private string filename;
    private List<PicasaFace> faces;
    private List<PicasaContactAlias> aliases;
    private StringBuilder sbContent;
    #endregion

    #region public methods

    /// <summary>
    /// public constructor
    /// </summary>
    public PicasaIniEntry()
    {
      this.filename = "";
      this.faces    = new List<PicasaFace>();
      this.aliases = new List<PicasaContactAlias>();
      this.sbContent = new StringBuilder();
    }

    /// <summary>
    /// Gets or sets the filename of this .picasa.ini section
    /// </summary>
    public string Filename
    {
      get
      {
        return filename;
      }
      set
      {
        this.filename = value;
      }
    }

    /// <summary>
    /// Gets or sets the faces inside of this .picasa.ini section (tagged faces)
    /// </summary>
    public List<PicasaFace> Faces
    {
      get
      {
        return faces;
      }
      set
      {
        this.faces = value;
      }
    }

    /// <summary>
    /// Gets or sets the aliases (untagged faces)
    /// </summary>
    public List<PicasaContactAlias> Aliases
    {
      get
      {
        return aliases;
      }
      set
      {
        this.aliases = value;
      }
    }

    /// <summary>
    /// returns the contact alias for the given id (if any)
    /// </summary>
    /// <param name="id">the id as stored in the faces string</param>
    public PicasaContactAlias GetAlias(string id)
    {
      foreach(PicasaContactAlias alias in aliases)
      {
        // Ordinal, case-sensitive comparison; the first match wins.
        if (alias.ContactId.Equals(id))
        {
          return alias;
        }
      }
      return null;
    }
    
    public void ContentAddLine(string line)
    {
      this.sbContent.AppendLine(line);
    }
    
    public string Content()
    {
      return this.sbContent.ToString();
    }
    #endregion
    
    private static List<string> ValidExtensions()
    {
      return(new List<string>(new string[] {"jpg", "jpeg", "dng", "cr2", "nef", "crw", "ciff", "cs1", "dcp", "erf", "exif", "gif", "hdp", "wdp", "jp2", "jpx", "mef", "mie", "mrw", "nrw", "org", "pef", "raf", "raw", "rw2", "rwl", "thm", "tiff", "tif", "xmp"}));   
    }

    /// <summary>
    /// get an entry for a specific file or folder
    /// </summary>
    /// <param name="filename">is file or directory. If this is not a media file, null is returned</param>
    /// <param name="pi">a PicasaIniFile or null to indicate that the a new one should be created</param>
    /// <returns>an entry for the given file or null if filename is not a media file</returns>
    private static PicasaIniEntry GetEntry(string filename, PicasaIniFile pi)
    {
      // Without a given file, the ini of the file's own folder is read.
      if (pi == null)
      {
        pi = new PicasaIniFile();
        pi.Read(Path.GetDirectoryName(filename));
      }
      string fileExt = Path.GetExtension(filename);
      // Matches the extension with its dot and ignores case, so "IMG.JPG" counts as a media file.
      List<string> validext = ValidExtensions().FindAll( delegate(string ext) {return("."+ext).Equals(fileExt, StringComparison.InvariantCultureIgnoreCase);});
      if (validext != null && validext.Count > 0)
      {
        PicasaIniEntry entry = pi.GetEntry(filename);
        // A media file with no section still gets an empty entry with no faces, so every media
        // file in a folder is returned.
        if (entry == null)
        {
          entry = new PicasaIniEntry();
          entry.Filename = filename;
          return entry;
        }
        else
        {
          return entry;
        }
        
      }
      return null; 
    }

    public static List<PicasaIniEntry> GetEntries(string fileOrDir, bool recursive)
    {
      List<PicasaIniEntry> entries = new List<PicasaIniEntry>();
      // A path that is not an existing directory is handled as a file. Files of a folder come
      // first, then subfolders depth first, each with its own PicasaIniFile.
      if (Directory.Exists(fileOrDir))
      {
        // One read per folder, shared by all of that folder's files.
        PicasaIniFile pi = new PicasaIniFile();
        pi.Read(fileOrDir);
        
        //add media files
        foreach (string file in Directory.GetFiles(fileOrDir))
        {
          PicasaIniEntry entry = PicasaIniEntry.GetEntry(file, pi);
          if (entry != null)
          {
            entries.Add(entry);
          }
        }

        //add folders
        if (recursive)
        {
          foreach (string folder in Directory.GetDirectories(fileOrDir))
          {
            List<PicasaIniEntry> children = PicasaIniEntry.GetEntries(folder, recursive);
            entries.AddRange(children);
          }
        }
      }
      else //if a file
      {
        PicasaIniFile pi = new PicasaIniFile();
        pi.Read(Path.GetDirectoryName(fileOrDir));
        PicasaIniEntry entry = PicasaIniEntry.GetEntry(fileOrDir, pi);
        if (entry != null)
        {
          entries.Add(entry);
        }
      }
      return entries;
    }
    
    
  }
  #endregion

  #region PicasaIniFile class
  public class PicasaIniFile
  {
    #region private member variables

    // regular expressions as statics; compiles faster
    private static Regex regexFilename = new Regex(@"^\[([^\]]+)\]", RegexOptions.Compiled | RegexOptions.IgnoreCase);
    private static Regex regexContacts = new Regex(@"^\[Contacts\]", RegexOptions.Compiled | RegexOptions.IgnoreCase);
    /// <summary>
    /// Matches "id=name,aliasId" at the end of a line; the name cannot contain a comma.
    /// </summary>
    private static Regex regexAlias    = new Regex(@"([a-zA-Z0-9]+)=([^,]+),([a-zA-Z0-9]+)$", RegexOptions.Compiled | RegexOptions.IgnoreCase);
    private static Regex regexFaces    = new Regex(@"faces=(.*)$",RegexOptions.Compiled | RegexOptions.IgnoreCase);
    /// <summary>
    /// Group 1 is the rect64 hex and group 2 the face id; faces within a faces= value are separated
    /// by ';'.
    /// </summary>
    private static Regex regexFace     = new Regex(@"rect64\(([a-zA-Z0-9]*)\),([a-zA-Z0-9]*)$",RegexOptions.Compiled | RegexOptions.IgnoreCase);

    //object fields
    private string picasaIniFilePath;
    private List<PicasaIniEntry> entries;
    private List<PicasaContactAlias> aliases;
    private StringBuilder aliasContents;
    #endregion
    
    #region public methods
    
    /// <summary>
    ///   Initializes a new instance of the PicasaIniFile class
    /// </summary>
    public PicasaIniFile()
    {
      this.entries = new List<PicasaIniEntry>();
      this.aliases = new List<PicasaContactAlias>();
      this.aliasContents = new StringBuilder();
      this.picasaIniFilePath = null;
    }

    /// <summary>
    /// Gets the list of the complete tagged files
    /// </summary>
    public List<PicasaIniEntry> Entries
    {
      get
      {
        return entries;
      }
    }

    /// <summary>
    /// get the entry for the given file if any (assumes the file exists in current image list, but not in the database)
    /// <returns>null if no face information is stored for that file</returns>
    /// </summary>
    public PicasaIniEntry GetEntry(string filename)
    {
      foreach(PicasaIniEntry entry in entries)
      {
        //while testing associated directories had different pathing
        if (Path.GetFileName(entry.Filename).Equals(Path.GetFileName(filename)))
        {
          return entry;
        }
      }
      return null;
    }

    /// <summary>
    /// returns the alias matching the given string
    /// </summary>
    /// <param name="id">id of the alias</param>
    /// <returns>found alias or null</returns>
    public PicasaContactAlias GetAlias(string id)
    {
      foreach(PicasaContactAlias alias in aliases)
      {
        // Ordinal, case-sensitive comparison; the first match wins.
        if (alias.ContactId.Equals(id))
        {
          return alias;
        }
      }
      return null;
    }

    /// <summary>
    /// returns the content for the aliases session as string
    /// </summary>
    /// <returns>the complete alias section as string</returns>
    public string AliasContents()
    {
      return this.aliasContents.ToString();
    }
    #endregion

    #region read and write of files

    /// <summary>
    /// reads and parses the given file or directory and its content
    /// If the file is a directory, the function tries to find a .picasa.ini file insight of it.
    /// If no such directory exists, the function assumes a picasa.ini file instead
    /// </summary>
    public bool Read(string fileOrDir)
    {
      fileOrDir = Path.GetFullPath(fileOrDir);

      // retrieve picasa.ini filepath
      string iniFilePath = null;
      if (Directory.Exists(fileOrDir))
      {
        // directory given, lets look if we have a picasa.ini file
        string[] possiblePicasaIniNames = new string[] { ".picasa.ini", "Picasa.ini", "picasa.ini" };
        foreach (string ininame in possiblePicasaIniNames)
        {
          if (File.Exists(Path.Combine(fileOrDir, ininame)))
          {
            // we found a valid picasa.ini
            iniFilePath = Path.Combine(fileOrDir, ininame);
            break;
          }
        }
      }
      else if (File.Exists(fileOrDir))
      {
        // lets assume it is a .picasa.ini file
        iniFilePath = fileOrDir;
      }

      // if there is no picasa.ini file in the current directory, return
      // Don't check for extension, since official picasa.ini has no extension
      if (string.IsNullOrEmpty(iniFilePath) || !File.Exists(iniFilePath))
      {
        return false;
      }

      // if this ini file has already been read, keep its content
      if (!string.IsNullOrEmpty(this.picasaIniFilePath) && this.picasaIniFilePath.Equals(iniFilePath))
      {
        return true;
      }

      this.picasaIniFilePath = iniFilePath;
      // Fresh lists each time, so entries handed out by an earlier Read keep the old lists and are
      // not changed by this one.
      this.entries = new List<PicasaIniEntry>();
      this.aliases = new List<PicasaContactAlias>();
      this.aliasContents = new StringBuilder();
      using (TextReader rd = new StreamReader(this.picasaIniFilePath))
      {
        // we are goind to begin a new section now
        PicasaIniEntry entry = null;
        bool inAliasesSection = false;             
        // get the directory name, because the entries in the picasa.ini are relative paths
        string dir = Path.GetDirectoryName(this.picasaIniFilePath);
        string line;
        while ((line = rd.ReadLine()) != null)
        {
          // Only truly empty lines are skipped; whitespace-only lines fall through and are kept as
          // content or alias text.
          if (line.Equals(string.Empty))
          {
            // saw an empty line
            continue;
          }
          
          Match m;
          // This must be tested before regexFilename, which also matches "[Contacts]" and would
          // otherwise treat it as a file section.
          if ((m = regexContacts.Match(line)).Success)
          {
            // start of contacts section
            inAliasesSection = true;
            
            //entry is the aliases for this folder now
            if (entry != null)
            {
              this.entries.Add(entry);
              entry = null;
            }
            
            continue;
          }
          
          // if perhaps another [] section

          if ((m = regexFilename.Match(line)).Success )
          {
            // before we start a new section save the old one
            inAliasesSection = false;
            // The finished section is stored before the new header is handled; without this, every
            // section except the last would be lost.
            if (entry != null)
            {
              this.entries.Add(entry);
              entry = null;
            }
            //exists?
            if (File.Exists(Path.Combine(dir, m.Groups[1].Value)))
            {
              // init a new section
              entry = new PicasaIniEntry();
              
              // this is relative to picasa. ini. We make it complete here
              entry.Filename = Path.Combine(dir, m.Groups[1].Value);
              // Every entry shares this one list object rather than a copy, so aliases from a
              // [Contacts] section that comes later in the file still show up through entries
              // created before it.
              entry.Aliases = this.aliases;
            }
            continue;
          }
          if (inAliasesSection)
          {
            // Every line of the contacts section is kept, including lines regexAlias does not
            // match.
            aliasContents.AppendLine(line);
            // adding contacts to the list while they are reading
            if ((m = regexAlias.Match(line)).Success)
            {
              PicasaContactAlias alias = new PicasaContactAlias();
              alias.ContactId          = m.Groups[1].Value;
              alias.Name               = m.Groups[2].Value;
              alias.AliasId            = m.Groups[3].Value;
              aliases.Add(alias);
              continue;
            }
            continue;
          }
          
          // ok not a new faces section -> read
          if (entry != null)
          {
            entry.ContentAddLine(line);
            if ((m = regexFaces.Match(line)).Success)
            {
              // we are in a face entry now, lets split the faces
              string faces_without_prefix = m.Groups[1].Value;
              foreach (string instance in faces_without_prefix.Split(';'))
              {
                if ((m = regexFace.Match(instance)).Success)
                {
                  PicasaFace face = new PicasaFace();
                  face.Rect64 = m.Groups[1].Value;
                  face.Id     = m.Groups[2].Value;
                  entry.Faces.Add(face);
                }
              }
            }
          }
        }// while()
        // The last section has no following header to flush it, so it is added here.
        if (entry != null)
        {
          this.entries.Add(entry);
          entry = null;
        }
      }
      return true;
    }
    #endregion
  }
  #endregion

  #region utility classes
  public class InternalResources
  {
    private static string SearchExifToolExeFile()
    {
      // search ressource
      Assembly asm        = Assembly.GetExecutingAssembly();
      string[] resources = asm.GetManifestResourceNames();
      foreach ( string res in resources )
      {
        // The first resource whose name contains "exiftool_" is used.
        if (res.Contains("exiftool_"))
        {
          return res;
        }
      }
      return null;
    }

    /// <summary>
    /// Retrieves version of built in version of eiftool; Returns empty string if not found
    /// </summary>
    public static string ExifToolVersion()
    {
      string resName      = SearchExifToolExeFile();
      if (resName != null)
      {
        resName             = Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(resName));
        // Two extensions are stripped, then the text after the first '_' is taken;
        // "Res.exiftool_9.99.exe.gz" gives "9.99".
        return resName.Split('_')[1];
      }
      return "";
    }

    /// <summary>
    /// returns the contents of the package exiftool's config file
    /// </summary>
    public static string ExifToolConfigStr()
    {
      try
      {
        using ( Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("ObroTor.PicasaLib.Resources.exiftool.cfg") )
        using (TextReader rd = new StreamReader(s, System.Text.UTF8Encoding.UTF8))
        {
          // Tabs become four spaces; a missing resource or read error returns null.
          return rd.ReadToEnd().Replace("\t", "    ");
        }
      }
      catch
      {
      }
      return null;

    }
    /// <summary>
    /// unpacks exiftool.cfg built into the assembly and returns the full path of the created file or null on failure
    /// </summary>
    public static string UnpackExiftoolConfig()
    {
      try
      {
        using ( Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("ObroTor.PicasaLib.Resources.exiftool.cfg") )
        {
          // non gz file
          string fileNameOut         = "exiftool.cfg";
          string resultAppPath      = null;
          
          string search = Path.GetTempPath();
          foreach ( string tempPath in new string[]{search} )
          {
            try
            {      
              resultAppPath            = Path.Combine( Path.GetFullPath(tempPath), fileNameOut );
              // FileMode.Create overwrites any earlier copy; the resource is copied as is, without
              // decompressing.
              using(FileStream fs = File.Open(resultAppPath, FileMode.Create, FileAccess.Write) )
              {
                // Copies in 256 KiB (0x40000 byte) blocks.
                const int bufsize = 0x40000;
                byte[] buf = new byte[bufsize];
                int read;
                while ( (read = s.Read(buf, 0, buf.Length)) > 0 )
                {
                    fs.Write(buf, 0, read);
                }
                return resultAppPath;
              }
            }
            catch
            {
            }
          }
        }
      }
      catch
      {
      }
      return null;
    }

    /// <summary>
    /// unpacks exiftool built into the current assembly and returns the full path of the created file or null on failure
    /// </summary>
    public static string UnpackExiftoolExe()
    {
      Assembly asm        = Assembly.GetExecutingAssembly();
      
      string resName;
      resName             = SearchExifToolExeFile();  
      try
      {
        // A missing resource gives a null name or stream, which throws and is caught, so null is
        // returned.
        using ( Stream s = asm.GetManifestResourceStream(resName) )
        using (GZipStream gz = new GZipStream(s, CompressionMode.Decompress))
        {
          // non gz file
          string fileNameOut         = Path.GetFileNameWithoutExtension(resName);
          string resultAppPath      = null;
          
          string search = Path.GetTempPath();
          foreach ( string tempPath in new string[]{search} )
          {
            try
            {      
              resultAppPath            = Path.Combine( Path.GetFullPath(tempPath), fileNameOut );
              // FileMode.Create overwrites any file of that name left in the temp folder.
              using(FileStream fs = File.Open(resultAppPath, FileMode.Create, FileAccess.Write) )
              {
                const int bufsize = 0x40000;
                byte[] buf = new byte[bufsize];
                int read;
                while ( (read = gz.Read(buf, 0, buf.Length)) > 0 )
                {
                    fs.Write(buf, 0, read);
                }
                return resultAppPath;
              }
            }
            catch
            {
            }
          }
        }
      }
      catch
      {
      }
      return null;
    }
  }

  public class TaggingFace
  {
    private float x;
    private float y;
    private float width;
    private float height;
    private string name;
    
    public TaggingFace(string name, float x, float y, float width, float height)
    {
      this.name   = name;
      this.x      = x;
      this.y      = y;
      this.width  = width;
      this.height = height;
    }

    public float X
    {
      get
      {
        return x;
      }
      set
      {
        x = value;
      }
    }
    public float Y
    {
      get
      {
        return y;
      }
      set
      {
        y = value;
      }
    }
    public float Width
    {
      get
      {
        return width;
      }
      set
      {
        width = value;
      }
    }
    public float Height
    {
      get
      {
        return height;
      }
      set
      {
        height = value;
      }
    }
    public string Name
    {
      get
      {
        return name;
      }
      set
      {
        name = value;
      }
    }
    
    public string RectStr()
    {
      return string.Format(
        CultureInfo.InvariantCulture,
        "{0}, {1}, {2}, {3}",
        this.X,
        this.Y,
        this.Width,
        this.Height);
    }
    public override string ToString()
    {
      // The rectangle part is already invariant-formatted by RectStr.
      return string.Format("{0}: {1}", Name, RectStr());
    }
  }
  
  public class TaggingOptions
  {
    public TaggingFace[] UserDefinedFaces;
    public string ExiftoolExePath;
    public string ExiftoolConfigFile;
    
    public bool IncludeSubdirs;
    public bool CreateBackups;
    public bool UseXmpSidecarFile;
    public bool IgnoreFilesMissingXMP;
    public bool IgnoreMinorErrors;
    public bool UpdateFileModificationTime;
    public bool CopyExifGPSToXMP;
    public bool IptcUseUTF8;
    public int FaceAreaOverlapPercent;
    public HkwManager KeywordManager;
    public int ExifRating;
    public int IptcRating;
    public int XmpRating;
    
    public bool XmpFaceDeleteAll;
    public bool XmpFaceDeleteFace;
    public bool XmpFaceDeleteObroTorPicasa;
    public bool XmpFaceDeleteObroTorFaceInfo;
    public bool XmpFaceAddFace;
    public bool XmpFaceAddObroTorPicasa;
    public bool XmpFaceAddObroTorFaceInfo;
    public bool IptcKeywordDeleteAll;
    public bool IptcKeywordDeleteFace;
    public bool IptcKeywordAddFace;
    public bool IptcKeywordAddFacePath;
    public string IptcKeywordPathSep;
    public bool IptcKeywordAddFaceCloud;
    public bool XmpSubjectDeleteAll;
    public bool XmpSubjectDeleteFace;
    public bool XmpSubjectAddFace;
    public bool XmpSubjectAddFacePath;
    public string XmpSubjectPathSep;
    public bool XmpSubjectAddFaceCloud;
    public bool XmpLrSubjectDeleteAll;
    public bool XmpLrSubjectDeleteFace;
    public bool XmpLrSubjectAddFace;
    public bool XmpLrSubjectAddFacePath;
    public string XmpLrSubjectPathSep;
    public bool XmpLrSubjectAddFaceCloud;

    public TaggingOptions()
    {
      KeywordManager                  = null;
      this.UserDefinedFaces             = new TaggingFace[]{ };
      this.UseXmpSidecarFile            = false;
      this.IgnoreFilesMissingXMP        = false;
      this.UpdateFileModificationTime   = false;
      this.CopyExifGPSToXMP             = false;
      // Default is 100 percent.
      this.FaceAreaOverlapPercent       = 100;
      this.IgnoreMinorErrors            = false;
      // A rating below 0 means "don't write"; SomethingToDo counts only values of 0 or more.
      this.ExifRating                   = -1;
      this.IptcRating                   = -1;
      this.XmpRating                    = -1;
      this.IptcKeywordPathSep             = "/";
      this.XmpSubjectPathSep              = "/";
      this.XmpLrSubjectPathSep              = "/";
    }
    
    public bool SomethingToDo()
    {
      return SomethingToDo(null);//like old function behavior
    }
    
    public bool SomethingToDo(List<PicasaFace> picasaFaces)
    {
      // UserDefinedFaces must not be null; the constructor sets an empty array.
      bool hasUserDefinedFaces = this.UserDefinedFaces.Length > 0;
      // A null list means "faces unknown" and counts as having faces, so SomethingToDo() counts
      // every face-dependent flag; an empty list counts only the flags that don't need faces.
      bool hasPicasaFaces = picasaFaces == null || picasaFaces.Count > 0 ;
      
      if (
        this.XmpFaceDeleteAll                                   ||
        ( this.XmpFaceDeleteFace && hasPicasaFaces)             ||
        this.XmpFaceDeleteObroTorPicasa                          ||
        this.XmpFaceDeleteObroTorFaceInfo                        ||
        ( this.XmpFaceAddFace && hasPicasaFaces)                ||
        ( this.XmpFaceAddObroTorPicasa && hasPicasaFaces)        ||
        ( this.XmpFaceAddObroTorFaceInfo && hasPicasaFaces)      ||
        
        this.XmpSubjectDeleteAll                                ||
        ( this.XmpSubjectDeleteFace && hasPicasaFaces)          ||
        ( this.XmpSubjectAddFace && hasPicasaFaces)             ||
        ( this.XmpSubjectAddFacePath && hasPicasaFaces)         ||
        ( this.XmpSubjectAddFaceCloud && hasPicasaFaces)        ||
        
        this.XmpLrSubjectDeleteAll                              ||
        ( this.XmpLrSubjectDeleteFace && hasPicasaFaces )       ||
        ( this.XmpLrSubjectAddFace && hasPicasaFaces )          ||
        ( this.XmpLrSubjectAddFacePath && hasPicasaFaces)       ||
        ( this.XmpLrSubjectAddFaceCloud && hasPicasaFaces)      ||

        this.XmpRating >= 0                                     ||
        hasUserDefinedFaces                                     ||
        !this.UseXmpSidecarFile && 
        (
          this.IptcKeywordDeleteAll                             ||
          (this.IptcKeywordDeleteFace && hasPicasaFaces)        ||
          (this.IptcKeywordAddFace && hasPicasaFaces)           ||
          (this.IptcKeywordAddFacePath && hasPicasaFaces)       ||
          (this.IptcKeywordAddFaceCloud && hasPicasaFaces)      ||
          this.IptcRating >= 0                                  ||
          this.ExifRating >= 0
        ) ||
        this.CopyExifGPSToXMP
      )
      {
        return true;
      }
      //else
      return false;
    }
  }
  #endregion
}
