using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    /// <summary>
    /// Represents a category containing Web Based Email Accounts
    /// </summary>
    public class EmailWebBased : Category
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the Web Based Email category
        /// </summary>
        public EmailWebBased()
        {
            // Each instance builds its own three-field schema.
            _fields = new BindingList<Field>();

            _fields.Add(new Field("User ID", FieldType.Plaintext));
            // Typed as a password rather than plain text.
            _fields.Add(new Field("Password", FieldType.Password));
            _fields.Add(new Field("URL", FieldType.Url));

            _iconName = "ico.web_mail.ico";
            // Document.Combine matches categories on this exact name.
            _name = "Email - Web Based";
            _description = "Store information about Web Based Email";
        }
        #endregion
    }
}
