/*
 * Defines the Automobile category. Its constructor builds a fresh list of sixteen named, typed
 * fields for one vehicle, then sets the icon name, display name and description held by the base
 * Category.
 */
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    /// <summary>
    /// Represents a category containing an Automobile
    /// </summary>
    public class Automobile : Category
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the Automobile category
        /// </summary>
        public Automobile()
        {
            // Each instance owns its own list, and the fields keep the order in which they are
            // added.
            _fields = new BindingList<Field>();

            // Year is typed as Date, like Plate Expiration; Website is the only Url field, and the
            // rest are Plaintext.
            _fields.Add(new Field("Year", FieldType.Date));
            _fields.Add(new Field("Make", FieldType.Plaintext));
            _fields.Add(new Field("Model", FieldType.Plaintext));
            _fields.Add(new Field("Cylinders", FieldType.Plaintext));
            _fields.Add(new Field("License Plate Number", FieldType.Plaintext));
            _fields.Add(new Field("Plate Expiration", FieldType.Date));
            _fields.Add(new Field("VIN", FieldType.Plaintext));
            // The insurer and policy number are plain text fields here; nothing in this
            // constructor links them to an Auto Insurance category entry.
            _fields.Add(new Field("Insurance Company", FieldType.Plaintext));
            _fields.Add(new Field("Insurance Policy Number", FieldType.Plaintext));
            _fields.Add(new Field("Address 1", FieldType.Plaintext));
            _fields.Add(new Field("Address 2", FieldType.Plaintext));
            _fields.Add(new Field("City", FieldType.Plaintext));
            _fields.Add(new Field("State", FieldType.Plaintext));
            _fields.Add(new Field("Zip Code", FieldType.Plaintext));
            _fields.Add(new Field("Phone Number", FieldType.Plaintext));
            _fields.Add(new Field("Website", FieldType.Url));

            // Auto Insurance uses this same icon name.
            _iconName = "ico.jeep.ico";
            _name = "Automobiles";
            _description = "Store information about automobiles";
        }
        #endregion
    }
}
