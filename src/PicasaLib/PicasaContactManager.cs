using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.IO;

using System.Xml;


namespace ObroTor.PicasaLib
{
  #region PicasaContactManager
  public class PicasaContactManager
  {
    #region contacts
    private Dictionary<string, PicasaContact> contacts = new Dictionary<string, PicasaContact>();
    private Dictionary<string, PicasaContact> aliases  = new Dictionary<string, PicasaContact>();
    #endregion

    #region methods
    /// <summary>
    /// constructs a default uninitialized PicasaContactManager instance
    /// </summary>
    public PicasaContactManager()
    {
    }

    private string filename;
    public string Filename
    {
      get
      {
        return filename;
      }
      set
      {
        filename = value;
      }
    }

    /// <summary>
    /// tries to detect the windows agent for Picasa contacts file
    /// 
    /// Where does google store information about pictures contacts (faces)?
    /// 
    ///   Windows vista/Windows 7: C:\Users\<your name>\AppData\Local\Google\Picasa2\contacts\contacts.xml 
    ///   Windows2003 Server       C:\Documents and Settings\All Users\Application Data\Google\Picasa2\contacts\contacts.xml
    ///   Windows XP               C:\Documents and Settings\<your name>\Local Settings\Application Data\Google\Picasa2\contacts\contacts.xml
    /// </summary>
    public string DefContactsPath
    {
      get
      {
        string[] apps = new string[]{Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)};
        foreach( string tapp in apps)
        {
          // For example, this yields <LocalApplicationData>\Google\Picasa2\contacts\contacts.xml.
          string filename = Path.Combine(tapp, Path.Combine("Google", Path.Combine("Picasa2", Path.Combine("contacts", "contacts.xml"))));
          if(File.Exists(filename))
          {
            return filename;
          }
        }
        // just return
        return null;
      }
    }

    /// <summary>
    /// returns all contacts
    /// </summary>
    public PicasaContact[] Contacts
    {
      get
      {
        // Returns a fresh array, so callers cannot change the stored contacts; the order follows
        // dictionary enumeration.
        return new List<PicasaContact>(this.contacts.Values).ToArray();
      }
    }

    /// <summary>
    /// reads and interprets the contacts file that is stored in the windows agent
    /// </summary>
    /// <returns></returns>
    public bool ReadContactsFile()
    {
      return ReadContactsFile("");
    }
    /// <summary>
    /// reads and interprets the contacts file that is stored in the windows agent
    /// </summary>
    /// <returns></returns>
    public bool ReadContactsFile(string filePath)
    {
      // if no explicit file is given
      if(string.IsNullOrEmpty(filePath))
      {
        // DefContactsPath gives null when no file exists, which the check below turns into a false
        // result.
        filePath = this.DefContactsPath;
      }

      // if both defaults fails, cancel the reading proccess
      if(string.IsNullOrEmpty(filePath))
      {
        return false;
      }

      XmlDocument oXmlDoc = new XmlDocument();
      try
      {
        oXmlDoc.Load(filePath);
      }
      catch
      {
        // couldn't read xml file
        return false;
      }

      // The maps are replaced only after the XML has loaded, so a missing or unreadable file
      // leaves the earlier contacts in place.
      contacts = new Dictionary<string, PicasaContact>();
      aliases  = new Dictionary<string, PicasaContact>();
      foreach(XmlNode node in oXmlDoc.SelectNodes("/contacts/contact"))
      {
        // Contacts lacking an id or a name are skipped.
        if ((node.Attributes["id"] != null)&&(node.Attributes["name"] != null))
        {
          PicasaContact entry = new PicasaContact();
          entry.Id            = node.Attributes["id"].Value;
          entry.Name          = node.Attributes["name"].Value;
          if (node.Attributes["display"] != null)
          {
            entry.DisplayName = node.Attributes["display"].Value;
          }
          else
          {
            entry.DisplayName = "";
          }
          if (node.Attributes["modified_time"] != null)
          {
            // A malformed value throws FormatException out of this method, which by then has
            // already cleared both maps.
            entry.ModifiedTime = XmlConvert.ToDateTime(node.Attributes["modified_time"].Value, XmlDateTimeSerializationMode.Local);
          }
          else
          {
            // DateTime.MinValue marks a missing modification time.
            entry.ModifiedTime = DateTime.MinValue;
          }
          if (node.Attributes["sync_enabled"] != null)
          {
            entry.SyncEnabled = XmlConvert.ToBoolean(node.Attributes["sync_enabled"].Value);
          }
          else
          {
            entry.SyncEnabled = false;
          }
          int nMailCount = 0;
          // Reads email0, email1, … and stops at the first missing index, so email2 is ignored
          // when email1 is absent.
          for(;;)
          {
            if (node.Attributes["email"+nMailCount.ToString()] != null)
            {
              entry.EmailAdresses.Add(node.Attributes["email"+nMailCount.ToString()].Value);
            }
            else
            {
              break;
            }
            nMailCount++;
          }

          foreach(XmlNode snode in node.SelectNodes("subject"))
          {
            if ((snode.Attributes["user"]!=null)&&(snode.Attributes["id"]!=null))
            {
              PicasaContactAlias alias = new PicasaContactAlias();
              alias.Name               = snode.Attributes["user"].Value;
              alias.AliasId            = snode.Attributes["id"].Value;
              entry.Aliases.Add(alias);
              // Every user/id pair must be unique across the whole file, because Dictionary.Add
              // throws ArgumentException on a repeated key and nothing here catches it.
              aliases.Add(alias.Name + "||" + alias.AliasId, entry);
            }
          }
          // When ids repeat, the first contact wins and later ones are not stored.
          if(!contacts.ContainsKey(entry.Id))
          {
            contacts.Add(entry.Id, entry);
          }
        }
      }
      // Filename is only updated once the whole file has been parsed.
      this.filename = filePath;
      return true;
    }

    /// <summary>
    /// returns the amount of read contacts
    /// </summary>
    /// <returns>int : amount of contacts</returns>
    public int Count
    {
      get
      {
        return contacts.Count;
      }
    }
    /// <summary>
    /// returns the picasa contact stored behind the given id
    /// </summary>
    /// <param name="id">picasa id</param>
    /// <returns>found PicasaContact or null</returns>
    public PicasaContact ContactById(string id)
    {
      // A null id makes ContainsKey throw ArgumentNullException.
      if (contacts.ContainsKey(id))
      {
        return contacts[id];
      }
      // no contact found
      return null;
    }
    /// <summary>
    /// returns the picasa contact stored behind the given alias
    /// </summary>
    /// <param name="name">name of alias</param>
    /// <param name="id">id</param>
    /// <returns>found PicasaContact or null</returns>
    public PicasaContact ContactByAlias(string name, string id)
    {
      // The key must be built the same way as in ReadContactsFile ("user||id") or lookups never
      // match.
      string alias = name + "||" + id;
      if (aliases.ContainsKey(alias))
      {
        return aliases[alias];
      }
      // no alias found
      return null;
    }

    /// <summary>
    ///   Searches for contact information for the given face in the PicasaContact file.
    ///   It first looks for a picasa face id in the contact file. If it doesn't find
    ///   the contact like this, it looks for an alias id (named filepath).
    /// </summary>
    /// <param name="entry">the .picasa.ini entry where the images where "tagged"</param>
    /// <param name="face">the face to search for the contact information for</param>
    /// <returns>the found contact or null if no contact was found</returns>
    public PicasaContact ContactForFace(PicasaIniEntry entry, PicasaFace face)
    {
      // A direct face id match takes priority; the alias from the .picasa.ini entry is only the
      // fallback.
      PicasaContact contact = ContactById(face.Id);
      if (contact == null)
      {
        PicasaContactAlias alias = entry.GetAlias(face.Id);
        if (alias != null)
        {
          contact = this.ContactByAlias(alias.Name, alias.AliasId);
        }
      }
      return contact;
    }
    #endregion
  }
  #endregion
}
