/*
 * Defines the Emergency Numbers category as nine Plaintext fields, each holding the number for one
 * service. The constructor also sets the icon, name and description.
 */
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    public class EmergencyNumber : Category
    {
        public EmergencyNumber()
        {
            // The entry list is still empty when the constructor runs, so no values need adding
            // here. AddField is what adds a matching value to each entry that already exists.
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Police", FieldType.Plaintext));
            _fields.Add(new Field("Fire", FieldType.Plaintext));
            _fields.Add(new Field("Humane Society", FieldType.Plaintext));
            _fields.Add(new Field("Hazardous Materials", FieldType.Plaintext));
            _fields.Add(new Field("Ambulance", FieldType.Plaintext));
            _fields.Add(new Field("Wildlife", FieldType.Plaintext));
            _fields.Add(new Field("Church", FieldType.Plaintext));
            _fields.Add(new Field("Auto Insurance", FieldType.Plaintext));
            _fields.Add(new Field("Attorney", FieldType.Plaintext));


            _iconName = "ico.emergency.ico";
            _name = "Emergency Numbers";
            _description = "Store information about emergency numbers";
        }
    }
}
