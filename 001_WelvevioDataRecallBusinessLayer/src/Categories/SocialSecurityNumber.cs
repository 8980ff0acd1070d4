using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    /// <summary>
    /// Represents a category containing Social Security Number
    /// </summary>
    public class SocialSecurityNumber : Category
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the Social Security Number category
        /// </summary>
        public SocialSecurityNumber()
        {
            // A fresh field list per instance; the order here is the order the fields are listed
            // in.
            _fields = new BindingList<Field>();

            _fields.Add(new Field("First Name", FieldType.Plaintext));
            _fields.Add(new Field("Last Name", FieldType.Plaintext));
            _fields.Add(new Field("Middle Name", FieldType.Plaintext));
            _fields.Add(new Field("Birth Date", FieldType.Date));
            // The number is kept as plain text, with no formatting or check applied here.
            _fields.Add(new Field("Social Security Number", FieldType.Plaintext));

            _iconName = "ico.geriatrics.ico";
            // Document.Combine matches categories on this exact name, so renaming it splits merged
            // data.
            _name = "Social Security Numbers";
            _description = "Store information about social security numbers";
        }
        #endregion
    }
}
