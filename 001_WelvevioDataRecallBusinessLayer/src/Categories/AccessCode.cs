using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    /// <summary>
    /// Represents a category containing your Access Codes
    /// </summary>
    public class AccessCode : Category
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the Access Code category
        /// </summary>
        public AccessCode()
        {
            // Each instance builds its own two-field schema.
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Description", FieldType.Plaintext));
            // The code is typed as a password.
            _fields.Add(new Field("Code", FieldType.Password));

            _iconName = "ico.accountcodes.ico";
            // Document.Combine matches categories on this exact name.
            _name = "Access Codes";
            _description = "Store information about access codes";
        }
        #endregion
    }
}
