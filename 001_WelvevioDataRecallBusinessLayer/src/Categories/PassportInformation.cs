/*
 * Defines the Passport Information category with twelve fields: document type, issuing code and
 * number, the holder's names, birth details, nationality and validity dates. The three dates are
 * Date fields and the rest are Plaintext.
 */
using System;
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    public class PassportInformation : Category
    {
        public PassportInformation()
        {
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Type", FieldType.Plaintext));
            _fields.Add(new Field("Code of Issuing State", FieldType.Plaintext));
            _fields.Add(new Field("Passport Number", FieldType.Plaintext));
            // Surname and Given Name are separated by Birth Date and Gender; list order is the
            // only ordering the category keeps.
            _fields.Add(new Field("Surname", FieldType.Plaintext));
            _fields.Add(new Field("Birth Date", FieldType.Date));
            _fields.Add(new Field("Gender", FieldType.Plaintext));
            _fields.Add(new Field("Given Name", FieldType.Plaintext));
            _fields.Add(new Field("Place of Birth", FieldType.Plaintext));
            _fields.Add(new Field("Nationality", FieldType.Plaintext));
            _fields.Add(new Field("Issue Date", FieldType.Date));
            _fields.Add(new Field("Expiration Date", FieldType.Date));
            _fields.Add(new Field("Authority", FieldType.Plaintext));

            _iconName = "ico.log.ico";
            _name = "Passport Information";
            _description = "Store information about passport information";
        }
    }
}
