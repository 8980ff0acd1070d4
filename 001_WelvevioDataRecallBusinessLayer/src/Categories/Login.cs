/*
 * Defines the Logins category: a description, a user name and a Password-typed password, with the
 * icon, name and description set in the constructor.
 */
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    public class Login : Category
    {
        public Login()
        {
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Description", FieldType.Plaintext));
            _fields.Add(new Field("User Name", FieldType.Plaintext));
            _fields.Add(new Field("Password", FieldType.Password));

            _iconName = "ico.login_unlock.ico";
            _name = "Logins";
            _description = "Store information about logins";
        }
    }
}
