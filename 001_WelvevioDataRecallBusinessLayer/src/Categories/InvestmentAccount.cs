/*
 * Defines the Investment Accounts category with ten fields: account name, number and type, a
 * postal address, a phone number and a Url website. The constructor also sets the icon, name and
 * description.
 */
using System;
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    public class InvestmentAccount : Category
    {
        public InvestmentAccount()
        {
            // Assigning _fields here replaces the empty list created by Category's field
            // initializer, so the fields added below are what Fields returns.
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Name", FieldType.Plaintext));
            _fields.Add(new Field("Account Number", FieldType.Plaintext));
            _fields.Add(new Field("Account Type", FieldType.Plaintext));
            _fields.Add(new Field("Address 1", FieldType.Plaintext));
            _fields.Add(new Field("Address 2", FieldType.Plaintext));
            _fields.Add(new Field("City", FieldType.Plaintext));
            _fields.Add(new Field("State", FieldType.Plaintext));
            _fields.Add(new Field("Zip Code", FieldType.Plaintext));
            _fields.Add(new Field("Phone Number", FieldType.Plaintext));
            _fields.Add(new Field("Website", FieldType.Url));

            // A non-empty icon name stops IconName from returning the default category icon.
            _iconName = "ico.statistic.ico";
            _name = "Investment Accounts";
            _description = "Store information about investment accounts";
        }
    }
}
