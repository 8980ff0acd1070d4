/*
 * Defines the Auto Insurance category. Its constructor fills the inherited field list with
 * seventeen named, typed fields, then sets the icon resource name, the display name and the
 * description held by the base Category.
 */
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    /// <summary>
    /// Represents a category containing Auto Insurance
    /// </summary>
    public class AutoInsurance : Category
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the Auto Insurance category
        /// </summary>
        public AutoInsurance()
        {
            // Each instance gets a new list, so editing one category's fields never touches
            // another's; the order of the Add calls below is the order the fields keep in the
            // list.
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Name of Insured Members", FieldType.Plaintext));
            _fields.Add(new Field("Policy Number", FieldType.Plaintext));
            // Auto Year is typed as Date, as are Valid From and Valid To; Website is the only Url
            // field, and every other field here is Plaintext.
            _fields.Add(new Field("Auto Year", FieldType.Date));
            _fields.Add(new Field("Auto Make", FieldType.Plaintext));
            _fields.Add(new Field("Auto Model", FieldType.Plaintext));
            _fields.Add(new Field("Vehicle Identification Number", FieldType.Plaintext));
            _fields.Add(new Field("Agent Name", FieldType.Plaintext));
            _fields.Add(new Field("Coverage Codes", FieldType.Plaintext));
            _fields.Add(new Field("Valid From", FieldType.Date));
            _fields.Add(new Field("Valid To", FieldType.Date));
            _fields.Add(new Field("Address 1", FieldType.Plaintext));
            _fields.Add(new Field("Address 2", FieldType.Plaintext));
            _fields.Add(new Field("City", FieldType.Plaintext));
            _fields.Add(new Field("State", FieldType.Plaintext));
            _fields.Add(new Field("Zip Code", FieldType.Plaintext));
            _fields.Add(new Field("Phone Number", FieldType.Plaintext));
            _fields.Add(new Field("Website", FieldType.Url));

            // Automobile sets this same icon name, so both categories carry one icon.
            _iconName = "ico.jeep.ico";
            _name = "Auto Insurance";
            _description = "Store information about auto insurance";
        }
        #endregion
    }
}
