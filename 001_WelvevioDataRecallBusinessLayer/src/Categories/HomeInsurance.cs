/*
 * Defines the Home Insurance category. Its constructor builds a fresh list of thirteen named,
 * typed fields, then sets the icon name, display name and description held by the base Category.
 */
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    /// <summary>
    /// Represents a category containing Home Insurance
    /// </summary>
    public class HomeInsurance : Category
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the Home Insurance category
        /// </summary>
        public HomeInsurance()
        {
            // Each instance owns its own list, and the fields keep the order of the Add calls.
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Insurance Company", FieldType.Plaintext));
            _fields.Add(new Field("Agent Name", FieldType.Plaintext));
            _fields.Add(new Field("Policy Number", FieldType.Plaintext));
            // Coverage Amount and Annual Premium are Plaintext, so these amounts are stored as
            // text.
            _fields.Add(new Field("Coverage Amount", FieldType.Plaintext));
            _fields.Add(new Field("Annual Premium", FieldType.Plaintext));
            // Renewal Date is the only Date field in this category.
            _fields.Add(new Field("Renewal Date", FieldType.Date));
            // The address and contact block from here to Website repeats the layout of the loan
            // and insurance categories.
            _fields.Add(new Field("Address 1", FieldType.Plaintext));
            _fields.Add(new Field("Address 2", FieldType.Plaintext));
            _fields.Add(new Field("City", FieldType.Plaintext));
            _fields.Add(new Field("State", FieldType.Plaintext));
            _fields.Add(new Field("Zip Code", FieldType.Plaintext));
            _fields.Add(new Field("Phone Number", FieldType.Plaintext));
            _fields.Add(new Field("Website", FieldType.Url));

            _iconName = "ico.folder_home.ico";
            _name = "Home Insurance";
            _description = "Store information about home insurance";
        }
        #endregion
    }
}
