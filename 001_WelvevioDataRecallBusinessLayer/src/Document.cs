using System;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.ComponentModel;
using Welvevio.DataRecall.BusinessLayer.Security;

namespace Welvevio.DataRecall.BusinessLayer
{
    /// <summary>
    /// Represents a sigle data recall file
    /// </summary>
    public class Document
    {
        #region Variable Definitions
        /// <summary>
        /// This will be used as a backup for the undo functionality
        /// </summary>
        [XmlIgnore()]
        private BindingList<Category> _lastDocumentState;

        /// <summary>
        /// An in-memory list of all categories
        /// </summary>
        private BindingList<Category> _categories = new BindingList<Category>();

        /// <summary>
        /// Path to the file
        /// </summary>
        private string _fileName = "";

        /// <summary>
        /// Description of data file contents
        /// </summary>
        private string _fileDescription;

        /// <summary>
        /// Password used to encrypt and decrypt file
        /// </summary>
        private string _password;

        /// <summary>
        /// Defines whether the file is password protected
        /// </summary>
        private bool _isPasswordRequired;

        /// <summary>
        /// Set true by every change notification and cleared after a save or open; callers read it
        /// through IsDitry.
        /// </summary>
        private bool _isDitry = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public Document()
        {
            _categories.ListChanged += new ListChangedEventHandler(_categories_ListChanged);
        }

        /// <summary>
        /// Handles the CategoryChanged event of the Document control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Document_CategoryChanged(object sender, EventArgs e)
        {
            OnDocumentChanged();
        }

        /// <summary>
        /// Handles the ListChanged event of the _categories control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.ListChangedEventArgs"/> instance containing the event data.</param>
        private void _categories_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Every list change, including the Clear and re-adds in Undo, marks the document
            // dirty.
            OnDocumentChanged();

            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                // Each added category is subscribed so that edits inside it also mark the document
                // as changed. Removed categories are not unsubscribed.
                _categories[e.NewIndex].CategoryChanged += new EventHandler(Document_CategoryChanged);
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the categories bound to a BindingList object.
        /// </summary>
        /// <value>BindingList</value>
        public BindingList<Category> Categories
        {
            get
            {
                return _categories;
            }
            set
            {
                // The handlers move to the new list and its categories, so later changes to them
                // still mark the document changed.
                _categories.ListChanged -= new ListChangedEventHandler(_categories_ListChanged);
                _categories = value;
                _categories.ListChanged += new ListChangedEventHandler(_categories_ListChanged);
                foreach (Category category in _categories)
                    category.CategoryChanged += new EventHandler(Document_CategoryChanged);
            }
        }

        /// <summary>
        /// File name and path to the data recall file
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;

                // Setting the file name also marks the document dirty, so Open clears IsDitry only
                // after setting it.
                OnDocumentChanged();
            }
        }

        /// <summary>
        /// Description of document
        /// </summary>
        public string FileDescription
        {
            get { return _fileDescription; }
            set
            {
                _fileDescription = value;

                OnDocumentChanged();
            }
        }

        /// <summary>
        /// Encryption/decryption password
        /// </summary>
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;

                OnDocumentChanged();
            }
        }

        /// <summary>
        /// The password is written into the file only when the file is encrypted with it, never
        /// under the default key.
        /// </summary>
        public bool ShouldSerializePassword()
        {
            return _isPasswordRequired;
        }

        /// <summary>
        /// Indicates whether or not password is required
        /// </summary>
        public bool IsPasswordRequired
        {
            get { return _isPasswordRequired; }
            set
            {
                _isPasswordRequired = value;

                OnDocumentChanged();
            }
        }

        /// <summary>
        /// Plain property: setting it raises no DocumentChanged.
        /// </summary>
        public bool IsDitry
        {
            get { return _isDitry; }
            set { _isDitry = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Saves the document to the identifed file name using the XMLSerializer
        /// </summary>
        /// <param name="fileName">The full path and file name of where to save the document</param>
        /// <remarks>
        /// Serializes the document to a string.
        /// The string is then encrypted with the document password when one
        /// is required, otherwise with the default key.
        /// The encrypted string is then written to 
        /// the file identified by the parameter fileName.
        /// </remarks>
        public void Save(string fileName)
        {
            // Serialize document
            StringWriter buffer = new StringWriter();
            // Serialization covers the public read/write properties, including IsDitry, and
            // Password when the document requires it, so these are written into the file body.
            XmlSerializer serializer = new XmlSerializer(typeof(Document));
            serializer.Serialize(buffer, this);

            // The file is truncated, so a failure part way through writing leaves it incomplete.
            using (StreamWriter writer = new StreamWriter(fileName, false, Encoding.UTF8))
            {
                // Password-protected documents are encrypted with the document password; all
                // others with the default key, so a file must be reopened through the matching
                // Open overload.
                if (_isPasswordRequired)
                {
                    writer.Write(CryptoHelper.Encrypt(buffer.ToString(), this.Password));
                }
                else
                {
                    writer.Write(CryptoHelper.Encrypt(buffer.ToString()));
                }
            }

            // Change the IsDirty property to false because we just saved!
            IsDitry = false;
        }

        /// <summary>
        /// Opens the specified file name.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>Document</returns>
        public static Document Open(string fileName)
        {
            // Reading, decrypting and deserializing follow the reverse of the order used by Save.
            string sresult = "";

            // Read encrypted file and place result into buffer
            using (StreamReader r = new StreamReader(fileName, Encoding.UTF8))
            {
                sresult = r.ReadToEnd();
            }

            // Decrypt result
            sresult = CryptoHelper.Decrypt(sresult);

            // Deserialize into document
            StringReader buffer = new StringReader(sresult);
            Document result = null;

            XmlSerializer serializer = new XmlSerializer(typeof(Document));

            // Only deserialization is guarded; an unreadable file or a decryption failure still
            // throws out of this method.
            try
            {
                // Only return a result if the document was deseriazable.  
                // Otherwise we will get a bad format exception eventhough
                // we properly entered the password
                result = (Document)serializer.Deserialize(buffer);
                // FileName is reset to where the file was actually opened from, which also marks
                // it dirty, so IsDitry is cleared afterwards.
                result.FileName = fileName;
                result.IsDitry = false;

                return result;
            }
            catch
            {
                // Any deserialization failure returns null, so callers must check for null instead
                // of catching an exception.
                return null;
            }
        }

        /// <summary>
        /// Opens a secure data recall file
        /// </summary>
        /// <param name="fileName">Name of the file to be opened</param>
        /// <param name="password">Password used to decrypt the file</param>
        /// <returns></returns>
        public static Document Open(string fileName, string password)
        {
            // Same as the other Open overload, except the content is decrypted with the supplied
            // password.
            string sresult = "";

            // Read encrypted file and place result into buffer
            using (StreamReader r = new StreamReader(fileName, Encoding.UTF8))
            {
                sresult = r.ReadToEnd();
            }

            // Decrypt result with password
            sresult = CryptoHelper.Decrypt(sresult, password);

            // Deserialize into document
            StringReader buffer = new StringReader(sresult);
            Document result = null;

            XmlSerializer serializer = new XmlSerializer(typeof(Document));

            // Only return a result if the document was 
            // deseriazable.  
            // Otherwise we will get a bad format exception eventhough
            // we properly entered the password
            try
            {
                result = (Document)serializer.Deserialize(buffer);
                // Set before clearing IsDitry, because setting FileName marks the document dirty.
                result.FileName = fileName;
                result.IsDitry = false;
                return result;
            }
            catch
            {
                // Returns null, not an exception, when the decrypted text is not a valid document,
                // as with a wrong password.
                return null;
            }
        }


        /// <summary>
        /// Opens a dara recall document from a string.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <returns>Document object or null or exception if there was an error</returns>
        public static Document OpenFromString(string content)
        {


            // Unlike Open, nothing is caught here, so decryption or deserialization errors reach
            // the caller.
            content = CryptoHelper.Decrypt(content);

            StringReader buffer = new StringReader(content);

            Document result = null;

            XmlSerializer serializer = new XmlSerializer(typeof(Document));

            result = (Document)serializer.Deserialize(buffer);

            // FileName keeps whatever value was serialized, because no file is involved here.
            result.IsDitry = false;

            return result;
        }

        /// <summary>
        /// Opens a data recall document from a string.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="password">The password.</param>
        /// <returns>Document object or null or exception if there was an error</returns>
        public static Document OpenFromString(string content, string password)
        {
            // Decrypts with the given password and is not wrapped in a try, so failures throw.
            content = CryptoHelper.Decrypt(content, password);

            // Deserialize into document
            StringReader buffer = new StringReader(content);

            Document result = null;

            XmlSerializer serializer = new XmlSerializer(typeof(Document));

            result = (Document)serializer.Deserialize(buffer);

            result.IsDitry = false;
            return result;
        }

        /// <summary>
        /// Saves the document to string.
        /// </summary>
        /// <returns>Serialized string</returns>
        public string SaveToString()
        {
            // Serialize document
            StringWriter buffer = new StringWriter();
            XmlSerializer serializer = new XmlSerializer(typeof(Document));
            serializer.Serialize(buffer, this);

            // Always uses _password, even when IsPasswordRequired is false, so the result must be
            // read with the password overload of OpenFromString.
            return CryptoHelper.Encrypt(buffer.ToString(), _password);
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // With the default empty file name this returns an empty string.
            return System.IO.Path.GetFileNameWithoutExtension(_fileName);
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        public void Save()
        {
            // Serialize document
            StringWriter buffer = new StringWriter();
            XmlSerializer serializer = new XmlSerializer(typeof(Document));
            serializer.Serialize(buffer, this);

            // Writes to the stored _fileName, so it needs a file name set by Open or FileName
            // first.
            using (StreamWriter writer = new StreamWriter(_fileName, false, Encoding.UTF8))
            {
                if (_isPasswordRequired)
                {
                    writer.Write(CryptoHelper.Encrypt(buffer.ToString(), this.Password));
                }
                else
                {
                    writer.Write(CryptoHelper.Encrypt(buffer.ToString()));
                }
            }

            // Change the IsDirty property to false because we just saved!
            IsDitry = false;
        }
        #endregion

        #region Document Changed

        /// <summary>
        /// Defines an event handler that is triggered when documents are changed
        /// </summary>
        public event EventHandler DocumentChanged;

        /// <summary>
        /// Called when [document changed].
        /// </summary>
        private void OnDocumentChanged()
        {
            // The document changed so mark it as dirty

            IsDitry = true;

            // The dirty flag is set before listeners are told, so handlers already see IsDitry as
            // true.
            if (DocumentChanged != null)
                DocumentChanged(this, EventArgs.Empty);
        }
        #endregion

        #region Combine
        /// <summary>
        /// Combines the specified document.
        /// This will check every document category and each corresponding 
        /// entry in the active document and add that entry if space is
        /// available.
        /// </summary>
        /// <param name="document"> The document object to combine together</param>
        public void Combine(Document document)
        {
            // Lets loop through the categories of the document to combine
            // to see if they exist in this instance of the database
            foreach (Category c in document.Categories)
            {
                // Lets reset found so we know if we need to add it or not
                bool found = false;

                // Lets loop through our categories and see if we found it
                foreach (Category myc in _categories)
                {
                    // If we found a category it has to match the name exactly
                    if (myc.Name == c.Name)
                    {
                        // We found the category!
                        if (myc.Equals(c))
                        {
                            // Since the categories are the same we should see
                            // if the entries for the category we found is different
                            foreach (Entry ce in c.Entries)
                            {

                                // Entries match on Title only, so an entry is skipped whenever a
                                // same-titled one exists, even if its other values differ.
                                bool entryFound = false;

                                foreach (Entry mye in myc.Entries)
                                {
                                    // The loop keeps going after a match; it only needs to know
                                    // whether any title matched.
                                    if (ce.Title == mye.Title)
                                    {
                                        entryFound = true;
                                    }
                                }

                                // We weren't able to find the description so lets add it.
                                if (!entryFound)
                                {
                                    // The incoming entry object itself is added, not a copy, so it
                                    // is then shared by both documents.
                                    myc.Entries.Add(ce);
                                }
                            }
                        }

                        // A category with the same name counts as found even when Equals fails;
                        // then it is neither merged nor added, so its entries are dropped.
                        found = true;
                    }
                }

                // We weren't able to find the category so lets just add it in.
                if (!found)
                {
                    // The incoming Category instance is added by reference; the added handler then
                    // marks this document dirty.
                    Categories.Add(c);
                }
            }
        }

        #endregion

        #region Undo
        /// <summary>
        /// Saves the state of this document.  Used for undo.
        /// </summary>
        public void SaveState()
        {
            // Using a MemoryStream lets us save off a clone of the Categories object, 
            // not just a reference to it.
            System.IO.MemoryStream ms = new MemoryStream();
            
            // A round trip through XML gives a copy that shares no objects with the live list.
            // Example: after SaveState, edits to an entry leave the saved copy unchanged.
            XmlSerializer serializer = new XmlSerializer(typeof(BindingList<Category>));
            
            serializer.Serialize(ms, _categories);
            // The stream must be rewound to the start before reading back what was just written.
            ms.Position = 0;
            // Only one state is kept; each call overwrites the previous snapshot.
            _lastDocumentState = (BindingList<Category>) serializer.Deserialize(ms);
        }
        
        /// <summary>
        /// Undoes some work in the document.
        /// </summary>
        public void Undo()
        {
            // Nothing to go back to until SaveState has run: the document stays as it is.
            if (_lastDocumentState == null)
                return;

            // Clear all of the categories
            _categories.Clear();

            // Now add in the saved document state
            foreach(Category c in _lastDocumentState)
            {
                // The snapshot objects themselves go into the live list; the snapshot is then
                // copied again below, so a second Undo still gives back the saved state.
                _categories.Add(c);
            }
            SaveState();
        }
        #endregion
    }
}
