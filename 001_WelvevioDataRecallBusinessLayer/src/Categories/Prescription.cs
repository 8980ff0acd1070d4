/*
 * Defines the Prescription category. Its constructor builds a fresh list of seventeen named, typed
 * fields describing one medication, the prescriber and the pharmacy, then sets the icon name,
 * display name and description held by the base Category.
 */
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    /// <summary>
    /// Represents a category containing a Prescription Entry.
    /// </summary>
    public class Prescription : Category
    {
        #region Constructors


        /// <summary>
        /// Creates a new instance of the Prescription category.
        /// </summary>
        public Prescription()
        {
            // Initialize the fields we will use for this category
            _fields = new BindingList<Field>();

            #region Add Fields
            // Apart from the two Date fields, all of these are Plaintext; dosage, frequency and
            // refill count are stored as text.
            _fields.Add(new Field("Prescription Owner", FieldType.Plaintext));
            _fields.Add(new Field("Prescription Name", FieldType.Plaintext));
            _fields.Add(new Field("Prescription Number", FieldType.Plaintext));
            _fields.Add(new Field("Prescription Dosage", FieldType.Plaintext));
            _fields.Add(new Field("Prescription Frequency", FieldType.Plaintext));
            // Date Filled and Expiration Date are the only Date fields in this category.
            _fields.Add(new Field("Date Filled", FieldType.Date));
            _fields.Add(new Field("Number of Refills", FieldType.Plaintext));
            _fields.Add(new Field("Expiration Date", FieldType.Date));
            _fields.Add(new Field("Doctor's Name", FieldType.Plaintext));
            _fields.Add(new Field("Purpose of Medication", FieldType.Plaintext));
            _fields.Add(new Field("Name of Pharmacy", FieldType.Plaintext));
            // The address block describes the pharmacy named just above it.
            _fields.Add(new Field("Address 1", FieldType.Plaintext));
            _fields.Add(new Field("Address 2", FieldType.Plaintext));
            _fields.Add(new Field("City", FieldType.Plaintext));
            _fields.Add(new Field("State", FieldType.Plaintext));
            _fields.Add(new Field("Zip Code", FieldType.Plaintext));
            // Phone Number is the last field; unlike most categories in this folder, there is no
            // Website or Email field.
            _fields.Add(new Field("Phone Number", FieldType.Plaintext));
            #endregion

            // Initialize variables to be used
            _iconName = "ico.pharmacy.ico";
            // The display name is plural, matching the other categories.
            _name = "Prescriptions";
            _description = "Store information about prescriptions";
        }
        #endregion
    }
}
