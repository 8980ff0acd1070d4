/*
 * Defines the Voice Mail System category with thirteen fields: a user, a Password-typed password
 * and a phone number, then one Plaintext field per playback command and a free-text instructions
 * field.
 */
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    public class VoiceMailSystem : Category
    {
        public VoiceMailSystem()
        {
            _fields = new BindingList<Field>();

            _fields.Add(new Field("User", FieldType.Plaintext));
            _fields.Add(new Field("Password", FieldType.Password));
            _fields.Add(new Field("Phone Number", FieldType.Plaintext));
            _fields.Add(new Field("Play", FieldType.Plaintext));
            // Delete is just a field name here. Calling DeleteField with this field would remove
            // the Delete value from every entry of this category.
            _fields.Add(new Field("Delete", FieldType.Plaintext));
            _fields.Add(new Field("Save", FieldType.Plaintext));
            _fields.Add(new Field("Record", FieldType.Plaintext));
            _fields.Add(new Field("Next", FieldType.Plaintext));
            _fields.Add(new Field("Previous", FieldType.Plaintext));
            _fields.Add(new Field("Rewind", FieldType.Plaintext));
            _fields.Add(new Field("Fast Forward", FieldType.Plaintext));
            _fields.Add(new Field("Help", FieldType.Plaintext));
            _fields.Add(new Field("Instructions", FieldType.Plaintext));

            _iconName = "ico.commutator.ico";
            _name = "Voice Mail System";
            _description = "Store information about voice mail system";
        }
    }
}
