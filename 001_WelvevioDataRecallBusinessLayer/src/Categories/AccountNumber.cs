using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    /// <summary>
    /// Represents a category containing an account number
    /// </summary>
    public class AccountNumber : Category
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the Account Number category
        /// </summary>
        public AccountNumber()
        {
            // Each instance builds its own two-field schema.
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Description", FieldType.Plaintext));
            // The account number is plain text, not password-typed.
            _fields.Add(new Field("Account Number", FieldType.Plaintext));

            _iconName = "ico.accountnumbers.ico";
            // Document.Combine matches categories on this exact name.
            _name = "Account Numbers";
            _description = "Store information about account numbers";
        }
        #endregion
    }
}
