using System;
using System.Collections.Generic;

namespace ObroTor.PicasaLib
{
    /// <summary>
    /// Alias for a contact
    /// </summary>
    public class PicasaContactAlias
    {
        /// <summary>
        /// Gets or sets the name of the alias.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Gets or sets the alias id
        /// </summary>
        public string AliasId
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets or sets the contact id
        /// </summary>
        public string ContactId
        {
            get { return contactId; }
            set { contactId = value; }
        }

        private string name;
        private string id;
        private string contactId;
    }

    /// <summary>
    /// Contact info
    /// </summary>
    public class PicasaContact
    {
        /// <summary>
        /// Initializes a new instance of the PicasaContacts class.
        /// </summary>
        public PicasaContact()
        {
            // Both lists start empty so a new contact never exposes null collections; code that
            // adds entries can rely on that until a setter replaces them.
            aliases = new List<PicasaContactAlias>();
            emailAdresses = new List<string>();
        }


        /// <summary>
        /// Gets or sets the contact id
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }


        /// <summary>
        /// Gets or sets the name of the contact
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }


        /// <summary>
        /// Gets or sets the display name of the contact
        /// </summary>
        public string DisplayName
        {
            get { return display; }
            set { display = value; }
        }


        /// <summary>
        /// Gets or sets the last modified time
        /// </summary>
        public DateTime ModifiedTime
        {
            get { return modifiedTime; }
            set { modifiedTime = value; }
        }


        /// <summary>
        /// Gets or sets the sync enabled flag
        /// </summary>
        public bool SyncEnabled
        {
            get { return syncEnabled; }
            set { syncEnabled = value; }
        }


        /// <summary>
        /// Gets or sets the email adress
        /// </summary>
        public List<string> EmailAdresses
        {
            get { return emailAdresses; }
            // The setter stores the caller's list itself, not a copy, so later changes through
            // either reference are shared. Null is accepted and would replace the empty list.
            set { emailAdresses = value; }
        }


        /// <summary>
        /// Gets or sets the aliases of the contact
        /// </summary>
        public List<PicasaContactAlias> Aliases
        {
            get { return aliases; }
            // The same applies here: the given list is kept by reference, and assigning null
            // removes the non-null guarantee.
            set { aliases = value; }
        }


        private string id;
        private string name;
        private string display;
        /// <summary>
        /// This stays DateTime.MinValue and syncEnabled stays false until they are set.
        /// </summary>
        private DateTime modifiedTime;
        private bool syncEnabled;
        private List<string> emailAdresses;
        private List<PicasaContactAlias> aliases;
    }
}
