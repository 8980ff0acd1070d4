/*
 * Defines the Warranty Information category with seventeen fields: product identity, purchase and
 * warranty terms, expiration, and the manufacturer's address, phone and website. Purchase Date and
 * Expiration Date are Date, Website is Url, and the rest are Plaintext.
 */
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    public class WarrantyInformation : Category
    {
        public WarrantyInformation()
        {
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Manufacturer", FieldType.Plaintext));
            _fields.Add(new Field("Product Name", FieldType.Plaintext));
            _fields.Add(new Field("Model", FieldType.Plaintext));
            _fields.Add(new Field("Serial Number", FieldType.Plaintext));
            _fields.Add(new Field("Purchase Date", FieldType.Date));
            _fields.Add(new Field("Purchase Price", FieldType.Plaintext));
            _fields.Add(new Field("Purchase Location", FieldType.Plaintext));
            _fields.Add(new Field("Warranty Price", FieldType.Plaintext));
            // Length of Warranty is free text and Expiration Date is stored separately; nothing in
            // this class derives one from the other or from Purchase Date.
            _fields.Add(new Field("Length of Warranty", FieldType.Plaintext));
            _fields.Add(new Field("Expiration Date", FieldType.Date));
            _fields.Add(new Field("Address 1", FieldType.Plaintext));
            _fields.Add(new Field("Address 2", FieldType.Plaintext));
            _fields.Add(new Field("City", FieldType.Plaintext));
            _fields.Add(new Field("State", FieldType.Plaintext));
            _fields.Add(new Field("Zip Code", FieldType.Plaintext));
            _fields.Add(new Field("Phone Number", FieldType.Plaintext));
            _fields.Add(new Field("Website", FieldType.Url));

            // A non-empty icon name keeps IconName from falling back to the default category icon.
            _iconName = "ico.warrantyinformation.ico";
            _name = "Warranty Information";
            _description = "Store information about warranty information";
        }
    }
}
