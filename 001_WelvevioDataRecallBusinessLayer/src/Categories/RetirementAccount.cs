/*
 * Defines the Retirement Accounts category with ten fields: account number, account type and
 * holder name, a postal address, a phone number and a Url website. The constructor also sets the
 * icon, name and description.
 */
using System;
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    public class RetirementAccount : Category
    {
        public RetirementAccount()
        {
            _fields = new BindingList<Field>();

            // Investment Accounts also has ten fields, but its names differ (Account Type, Name
            // versus Type of Account, Name on Account), so Category.Equals tells the two
            // categories apart.
            _fields.Add(new Field("Account Number", FieldType.Plaintext));
            _fields.Add(new Field("Type of Account", FieldType.Plaintext));
            _fields.Add(new Field("Name on Account", FieldType.Plaintext));
            _fields.Add(new Field("Address 1", FieldType.Plaintext));
            _fields.Add(new Field("Address 2", FieldType.Plaintext));
            _fields.Add(new Field("City", FieldType.Plaintext));
            _fields.Add(new Field("State", FieldType.Plaintext));
            _fields.Add(new Field("Zip Code", FieldType.Plaintext));
            _fields.Add(new Field("Phone Number", FieldType.Plaintext));
            _fields.Add(new Field("Website", FieldType.Url));


            _iconName = "ico.taxes.ico";
            _name = "Retirement Accounts";
            _description = "Store information about retirement accounts";
        }
    }
}
