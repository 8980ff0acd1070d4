/*
 * Defines the Bill category. Its constructor builds a fresh list of eleven named, typed fields,
 * then sets the icon name, display name and description on the base Category.
 */
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    /// <summary>
    /// Represents a category containing Bill information
    /// </summary>
    public class Bill : Category
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the Bill category
        /// </summary>
        public Bill()
        {
            // Each instance owns its list, and the fields keep the order of the Add calls.
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Name on Bill", FieldType.Plaintext));
            _fields.Add(new Field("Account Number", FieldType.Plaintext));
            _fields.Add(new Field("Address 1", FieldType.Plaintext));
            _fields.Add(new Field("Address 2", FieldType.Plaintext));
            _fields.Add(new Field("City", FieldType.Plaintext));
            _fields.Add(new Field("State", FieldType.Plaintext));
            _fields.Add(new Field("Zip Code", FieldType.Plaintext));
            _fields.Add(new Field("Phone Number", FieldType.Plaintext));
            _fields.Add(new Field("Website", FieldType.Url));
            // Bill is one of the categories here that pairs a Url field with an Email field.
            _fields.Add(new Field("Email", FieldType.Email));
            // Installation Date is the only Date field in this category, and it comes after the
            // contact block.
            _fields.Add(new Field("Installation Date", FieldType.Date));

            _iconName = "ico.bills.ico";
            _name = "Bills";
            _description = "Store information about bills";
        }
        #endregion
    }
}
