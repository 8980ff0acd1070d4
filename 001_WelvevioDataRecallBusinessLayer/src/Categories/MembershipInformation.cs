/*
 * Defines the Membership Information category. Its constructor builds a fresh list of twelve
 * named, typed fields, then sets the icon name, display name and description held by the base
 * Category.
 */
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    /// <summary>
    /// Represents a category containing Membership Information
    /// </summary>
    public class MembershipInformation : Category
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the Membership Information category
        /// </summary>
        public MembershipInformation()
        {
            // A new list per instance keeps one category's fields apart from another's.
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Company Number", FieldType.Plaintext));
            _fields.Add(new Field("ID Number", FieldType.Plaintext));
            // Password is the only Password-typed field here; Expiration Date is the only Date
            // field.
            _fields.Add(new Field("Password", FieldType.Password));
            _fields.Add(new Field("Expiration Date", FieldType.Date));
            _fields.Add(new Field("Address 1", FieldType.Plaintext));
            _fields.Add(new Field("Address 2", FieldType.Plaintext));
            _fields.Add(new Field("City", FieldType.Plaintext));
            _fields.Add(new Field("State", FieldType.Plaintext));
            _fields.Add(new Field("Zip Code", FieldType.Plaintext));
            _fields.Add(new Field("Phone Number", FieldType.Plaintext));
            // This category pairs a Url field and an Email field at the end of its contact block.
            _fields.Add(new Field("Website", FieldType.Url));
            _fields.Add(new Field("Email", FieldType.Email));

            _iconName = "ico.members.ico";
            _name = "Membership Information";
            _description = "Store information about membership information";
        }
        #endregion
    }
}
