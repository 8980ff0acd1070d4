/*
 * Defines the Merchant Accounts category with eleven Plaintext fields: account, routing and
 * deposit numbers, two rates, and a postal address with phone. The constructor also sets the icon,
 * name and description.
 */
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    public class MerchantAccount : Category
    {
        public MerchantAccount()
        {
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Account Number", FieldType.Plaintext));
            _fields.Add(new Field("Routing Number", FieldType.Plaintext));
            _fields.Add(new Field("Deposit A/C Number", FieldType.Plaintext));
            _fields.Add(new Field("Discount Rate", FieldType.Plaintext));
            // DeleteField, ChangeFieldType and Equals match field names by exact string equality,
            // so the % sign is part of the name and must be kept exactly as written.
            _fields.Add(new Field("Non-Magnetic %", FieldType.Plaintext));
            _fields.Add(new Field("Address 1", FieldType.Plaintext));
            _fields.Add(new Field("Address 2", FieldType.Plaintext));
            _fields.Add(new Field("City", FieldType.Plaintext));
            _fields.Add(new Field("State", FieldType.Plaintext));
            _fields.Add(new Field("Zip Code", FieldType.Plaintext));
            _fields.Add(new Field("Phone Number", FieldType.Plaintext));

            _iconName = "ico.shoppingcart.ico";
            _name = "Merchant Accounts";
            _description = "Store information about merchant accounts";
        }
    }
}
