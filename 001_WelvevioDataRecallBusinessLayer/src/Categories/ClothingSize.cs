/*
 * Defines the Clothing Sizes category: a first and last name followed by eleven size fields. All
 * of them are Plaintext, so any size notation is stored as typed.
 */
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    public class ClothingSize : Category
    {
        public ClothingSize()
        {
            _fields = new BindingList<Field>();

            _fields.Add(new Field("First Name", FieldType.Plaintext));
            _fields.Add(new Field("Last Name", FieldType.Plaintext));
            // Shirt and Shirts are distinct names. DeleteField and ChangeFieldType match entry
            // values by exact name, so one never affects the other's values.
            _fields.Add(new Field("Shirt", FieldType.Plaintext));
            _fields.Add(new Field("Neck", FieldType.Plaintext));
            _fields.Add(new Field("Waist", FieldType.Plaintext));
            _fields.Add(new Field("Inseam", FieldType.Plaintext));
            _fields.Add(new Field("Shoes", FieldType.Plaintext));
            _fields.Add(new Field("Pants", FieldType.Plaintext));
            _fields.Add(new Field("Shirts", FieldType.Plaintext));
            _fields.Add(new Field("Sweaters", FieldType.Plaintext));
            _fields.Add(new Field("Underwear", FieldType.Plaintext));
            _fields.Add(new Field("Bra", FieldType.Plaintext));
            _fields.Add(new Field("Hats", FieldType.Plaintext));

            _iconName = "ico.clothingsizes.ico";
            _name = "Clothing Sizes";
            _description = "Store information about clothing sizes";
        }
    }
}
