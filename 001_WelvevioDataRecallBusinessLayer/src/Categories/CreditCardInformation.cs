/*
 * Defines the Credit Cards category with nineteen fields covering the card, its rates, and the
 * issuer's address and contact details. PIN is Password, the expiration and introductory-rate
 * expiration are Date, Website is Url, and the rest are Plaintext.
 */
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    public class CreditCardInformation : Category
    {
        public CreditCardInformation()
        {
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Name on Card", FieldType.Plaintext));
            // Card Number and CVC Number are Plaintext, not Password; PIN is the only Password
            // field in this category.
            _fields.Add(new Field("Card Number", FieldType.Plaintext));
            _fields.Add(new Field("PIN", FieldType.Password));
            _fields.Add(new Field("Expiration Date", FieldType.Date));
            _fields.Add(new Field("CVC Number", FieldType.Plaintext));
            _fields.Add(new Field("Issuing Bank", FieldType.Plaintext));
            _fields.Add(new Field("Amount of Credit", FieldType.Plaintext));
            _fields.Add(new Field("APR for Purchases", FieldType.Plaintext));
            _fields.Add(new Field("APR for Balance Transfers", FieldType.Plaintext));
            _fields.Add(new Field("APR for Cash Advances", FieldType.Plaintext));
            _fields.Add(new Field("Introductory Rate", FieldType.Plaintext));
            _fields.Add(new Field("Introductory Rate Expiration", FieldType.Date));
            // These address names recur in other categories. DeleteField and ChangeFieldType scan
            // only this category's own entries, though, so a name match never reaches values in
            // another category.
            _fields.Add(new Field("Address 1", FieldType.Plaintext));
            _fields.Add(new Field("Address 2", FieldType.Plaintext));
            _fields.Add(new Field("City", FieldType.Plaintext));
            _fields.Add(new Field("State", FieldType.Plaintext));
            _fields.Add(new Field("Zip Code", FieldType.Plaintext));
            _fields.Add(new Field("Phone Number", FieldType.Plaintext));
            _fields.Add(new Field("Website", FieldType.Url));

            _iconName = "ico.credit_cards.ico";
            _name = "Credit Cards";
            _description = "Store information about credit cards";
        }
    }
}
