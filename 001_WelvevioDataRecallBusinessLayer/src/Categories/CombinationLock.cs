/*
 * Defines the Combination Locks category: a description, a location and the combination, which is
 * the one Password field.
 */
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    public class CombinationLock : Category
    {
        public CombinationLock()
        {
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Description", FieldType.Plaintext));
            _fields.Add(new Field("Location", FieldType.Plaintext));
            // ChangeFieldType can later switch this field to another type, and the matching value
            // in each existing entry of this category is retyped with it.
            _fields.Add(new Field("Combination", FieldType.Password));

            _iconName = "ico.Locker.ico";
            _name = "Combination Locks";
            _description = "Store information about combination locks";
        }
    }
}
