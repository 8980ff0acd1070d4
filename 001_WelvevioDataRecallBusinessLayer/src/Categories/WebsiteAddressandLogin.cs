using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    /// <summary>
    /// Represents a category containing a Website address and login information.
    /// </summary>
    public class WebsiteAddressandLogin : Category
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the Website Address and Login category
        /// </summary>
        public WebsiteAddressandLogin()
        {
            // Each instance builds its own field list.
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Description", FieldType.Plaintext));
            _fields.Add(new Field("URL", FieldType.Url));
            _fields.Add(new Field("User Name", FieldType.Plaintext));
            // The login password is typed as a password rather than plain text.
            _fields.Add(new Field("Password", FieldType.Password));
            _fields.Add(new Field("Account Created", FieldType.Date));
            _fields.Add(new Field("Account Expires", FieldType.Date));
            _fields.Add(new Field("Support Email", FieldType.Email));

            _iconName = "ico.password.ico";
            // Document.Combine matches categories on this exact name, including its
            // capitalization.
            _name = "Website Addresses And Logins";
            _description = "Store information about website addresses and logins";
        }
        #endregion
    }
}
