/*
 * Defines the Calling Cards category: five Plaintext fields, so Minutes and Rate are kept as text
 * rather than numbers. The constructor also sets the icon, name and description.
 */
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    public class CallingCard : Category
    {
        public CallingCard()
        {
            // Category.Equals compares field names and types, so renaming a field here changes
            // which categories compare equal.
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Card Number", FieldType.Plaintext));
            _fields.Add(new Field("Phone Number", FieldType.Plaintext));
            _fields.Add(new Field("Company", FieldType.Plaintext));
            _fields.Add(new Field("Minutes", FieldType.Plaintext));
            _fields.Add(new Field("Rate", FieldType.Plaintext));

            _iconName = "ico.callingcard.ico";
            _name = "Calling Cards";
            _description = "Store information about calling cards";
        }
    }
}
