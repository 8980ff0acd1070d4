/*
 * Defines the Software category. Its constructor builds a fresh list of eleven named, typed fields
 * for one software purchase and its registration, then sets the icon name, display name and
 * description held by the base Category.
 */
using System;
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    /// <summary>
    /// Represents a category containing a software
    /// </summary>
    public class Software : Category
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the Software category
        /// </summary>
        public Software()
        {
            // Each instance owns its own list, and the fields keep the order of the Add calls.
            _fields = new BindingList<Field>();

            #region Add Fields

            // The list starts with Version and has no separate product-name field.
            _fields.Add(new Field("Version", FieldType.Plaintext));
            _fields.Add(new Field("Manufacturer", FieldType.Plaintext));
            _fields.Add(new Field("Purchased From", FieldType.Plaintext));
            _fields.Add(new Field("Purchase Date", FieldType.Date));
            _fields.Add(new Field("Purchase Amount", FieldType.Plaintext));
            _fields.Add(new Field("Serial Number", FieldType.Plaintext));
            _fields.Add(new Field("Registered To", FieldType.Plaintext));
            // Registration Key is typed as Plaintext, not Password.
            _fields.Add(new Field("Registration Key", FieldType.Plaintext));
            // Web Page is the Url field and Support Email the Email field; Purchase Date is the
            // only Date field.
            _fields.Add(new Field("Web Page", FieldType.Url));
            _fields.Add(new Field("Support Phone", FieldType.Plaintext));
            _fields.Add(new Field("Support Email", FieldType.Email));

            #endregion

            _iconName = "ico.Install2.ico";
            _name = "Software";
            _description = "Store information about software";
        }
        #endregion
    }
}
