/*
 * Defines the Contact Information category with fourteen fields: three name parts, three phone
 * numbers, a postal address, one Email field and family names. The constructor builds a fresh
 * field list, adds the fields in list order, and sets the icon, name and description.
 */
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    public class ContactInformation : Category
    {
        public ContactInformation()
        {
            _fields = new BindingList<Field>();

            _fields.Add(new Field("First Name", FieldType.Plaintext));
            _fields.Add(new Field("Last Name", FieldType.Plaintext));
            _fields.Add(new Field("Middle Name", FieldType.Plaintext));
            _fields.Add(new Field("Work Phone", FieldType.Plaintext));
            _fields.Add(new Field("Home Phone", FieldType.Plaintext));
            _fields.Add(new Field("Mobile Phone", FieldType.Plaintext));
            _fields.Add(new Field("Address 1", FieldType.Plaintext));
            _fields.Add(new Field("Address 2", FieldType.Plaintext));
            _fields.Add(new Field("City", FieldType.Plaintext));
            _fields.Add(new Field("State", FieldType.Plaintext));
            _fields.Add(new Field("Zip Code", FieldType.Plaintext));
            // Email is the only field here that is not Plaintext. Category.Equals treats a type
            // change as a different field, so changing this type breaks equality with categories
            // that still use the old type.
            _fields.Add(new Field("Email", FieldType.Email));
            _fields.Add(new Field("Spouse's Name", FieldType.Plaintext));
            _fields.Add(new Field("Children's Names", FieldType.Plaintext));

            _iconName = "ico.Contacts.ico";
            _name = "Contact Information";
            _description = "Store information about contact information";
        }
    }
}
