/*
 * Defines the Auto Loan category. Its constructor builds a fresh list of thirteen named, typed
 * fields, then sets the icon name, display name and description on the base Category.
 */
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    /// <summary>
    /// Represents a category containing Auto Loan information
    /// </summary>
    public class AutoLoan : Category
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the Auto Loan category
        /// </summary>
        public AutoLoan()
        {
            // A new list per instance keeps field edits from leaking between categories.
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Description", FieldType.Plaintext));
            _fields.Add(new Field("Loan Number", FieldType.Plaintext));
            _fields.Add(new Field("Loan Provider", FieldType.Plaintext));
            // Money amounts are Plaintext like the loan number; none of the field types used by
            // these categories is numeric, so amounts are kept as text.
            _fields.Add(new Field("Original Loan Amount", FieldType.Plaintext));
            _fields.Add(new Field("Monthly Payment", FieldType.Plaintext));
            // Payoff Date is the only Date field in this category.
            _fields.Add(new Field("Payoff Date", FieldType.Date));
            // The address, phone and website block from here on matches the one in the other
            // financial categories.
            _fields.Add(new Field("Address 1", FieldType.Plaintext));
            _fields.Add(new Field("Address 2", FieldType.Plaintext));
            _fields.Add(new Field("City", FieldType.Plaintext));
            _fields.Add(new Field("State", FieldType.Plaintext));
            _fields.Add(new Field("Zip Code", FieldType.Plaintext));
            _fields.Add(new Field("Phone Number", FieldType.Plaintext));
            _fields.Add(new Field("Website", FieldType.Url));

            _iconName = "ico.auto_business.ico";
            _name = "Auto Loans";
            _description = "Store information about auto loans";
        }
        #endregion
    }
}
