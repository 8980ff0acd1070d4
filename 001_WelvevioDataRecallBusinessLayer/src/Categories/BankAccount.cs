/*
 * Defines the Bank Account category. Its constructor builds a fresh list of thirteen named, typed
 * fields, then sets the icon name, display name and description held by the base Category.
 */
using System;
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    /// <summary>
    /// Represents a category containing Bank Accounts
    /// </summary>
    public class BankAccount : Category
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the Bank Account category
        /// </summary>
        public BankAccount()
        {
            // A new list per instance keeps one category's fields apart from another's.
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Bank Name", FieldType.Plaintext));
            _fields.Add(new Field("Account Number", FieldType.Plaintext));
            _fields.Add(new Field("Account Type", FieldType.Plaintext));
            // PIN is the only Password-typed field here. Value, which pairs a name with a
            // FieldType, encrypts every FieldValue whatever its type, so the type is what sets
            // this field apart.
            _fields.Add(new Field("PIN", FieldType.Password));
            // Sort Code and SWIFT Code sit next to the account details, ahead of the shared
            // address block.
            _fields.Add(new Field("Sort Code", FieldType.Plaintext));
            _fields.Add(new Field("SWIFT Code", FieldType.Plaintext));
            _fields.Add(new Field("Address 1", FieldType.Plaintext));
            _fields.Add(new Field("Address 2", FieldType.Plaintext));
            _fields.Add(new Field("City", FieldType.Plaintext));
            _fields.Add(new Field("State", FieldType.Plaintext));
            _fields.Add(new Field("Zip Code", FieldType.Plaintext));
            _fields.Add(new Field("Phone Number", FieldType.Plaintext));
            _fields.Add(new Field("Website", FieldType.Url));

            _iconName = "ico.check.ico";
            _name = "Bank Accounts";
            _description = "Store information about bank accounts";
        }
        #endregion
    }
}
