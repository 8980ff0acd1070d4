/*
 * Defines the Email - Client Based category: the user's name and return address, login
 * credentials, and the incoming and outgoing mail servers. The constructor sets these fields along
 * with the icon, name and description.
 */
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    public class EmailClientBased : Category
    {
        public EmailClientBased()
        {
            _fields = new BindingList<Field>();

            _fields.Add(new Field("User's Real Name", FieldType.Plaintext));
            _fields.Add(new Field("User's Return Email Address", FieldType.Email));
            _fields.Add(new Field("Login Name", FieldType.Plaintext));
            // This is the only Password-typed field; the login name and server names are
            // Plaintext.
            _fields.Add(new Field("Password", FieldType.Password));
            _fields.Add(new Field("Incoming Mail Server (POP3)", FieldType.Plaintext));
            _fields.Add(new Field("Outgoing Mail Server (SMTP)", FieldType.Plaintext));

            _iconName = "ico.form.ico";
            _name = "Email - Client Based";
            _description = "Store information about Client Based Email";
        }
    }
}
