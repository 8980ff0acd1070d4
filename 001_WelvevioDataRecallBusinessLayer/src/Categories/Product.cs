/*
 * Defines the Products category: brand, serial and model numbers, and purchase details. It has
 * seven fields, and only Purchase Date is typed as Date.
 */
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    public class Product : Category
    {
        public Product()
        {
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Brand", FieldType.Plaintext));
            _fields.Add(new Field("Serial Number", FieldType.Plaintext));
            _fields.Add(new Field("Model Number", FieldType.Plaintext));
            _fields.Add(new Field("Purchased From", FieldType.Plaintext));
            _fields.Add(new Field("Purchase Date", FieldType.Date));
            _fields.Add(new Field("Purchase Location", FieldType.Plaintext));
            // Purchase Amount is Plaintext, so this class does no numeric parsing on it.
            _fields.Add(new Field("Purchase Amount", FieldType.Plaintext));

            _iconName = "ico.products.ico";
            _name = "Products";
            _description = "Store information about products";
        }
    }
}
