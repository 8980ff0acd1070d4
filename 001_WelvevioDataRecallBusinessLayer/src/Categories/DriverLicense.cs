/*
 * Defines the Driver's License category. Its constructor builds a fresh list of twenty-one named,
 * typed fields describing one license holder and the card itself, then sets the icon name, display
 * name and description held by the base Category.
 */
using System;
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    /// <summary>
    /// Represents a category containing your Driver's License
    /// </summary>
    public class DriverLicense : Category
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the Driver's License category
        /// </summary>
        public DriverLicense()
        {
            // A new list per instance keeps one category's fields apart from another's.
            _fields = new BindingList<Field>();

            _fields.Add(new Field("First Name", FieldType.Plaintext));
            _fields.Add(new Field("Last Name", FieldType.Plaintext));
            _fields.Add(new Field("Middle Name", FieldType.Plaintext));
            // Here the address is a single Address field rather than the Address 1 and Address 2
            // pair used by the other categories in this folder.
            _fields.Add(new Field("Address", FieldType.Plaintext));
            _fields.Add(new Field("City", FieldType.Plaintext));
            _fields.Add(new Field("State", FieldType.Plaintext));
            _fields.Add(new Field("Zip Code", FieldType.Plaintext));
            _fields.Add(new Field("County", FieldType.Plaintext));
            // Date of Birth, Date Issued and Date Expires are the three Date fields; this category
            // has no Url or Email field.
            _fields.Add(new Field("Date of Birth", FieldType.Date));
            _fields.Add(new Field("Gender", FieldType.Plaintext));
            _fields.Add(new Field("License Number", FieldType.Plaintext));
            _fields.Add(new Field("License Type", FieldType.Plaintext));
            _fields.Add(new Field("Class", FieldType.Plaintext));
            _fields.Add(new Field("Eyes", FieldType.Plaintext));
            _fields.Add(new Field("Restrictions", FieldType.Plaintext));
            // Height and Weight are free Plaintext, so no unit or format is imposed on them.
            _fields.Add(new Field("Height", FieldType.Plaintext));
            _fields.Add(new Field("Weight", FieldType.Plaintext));
            _fields.Add(new Field("Date Issued", FieldType.Date));
            _fields.Add(new Field("Date Expires", FieldType.Date));
            // I-Type is kept under that exact name.
            _fields.Add(new Field("I-Type", FieldType.Plaintext));
            _fields.Add(new Field("Organ Donor", FieldType.Plaintext));

            _iconName = "ico.driverLicense.ico";
            _name = "Driver's Licenses";
            _description = "Store information about driver's licenses";
        }
        #endregion
    }
}
