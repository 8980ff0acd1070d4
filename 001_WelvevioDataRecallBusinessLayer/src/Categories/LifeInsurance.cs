/*
 * Defines the Life Insurance category. Its constructor builds a fresh list of nineteen named,
 * typed fields covering the policy, its premium and its beneficiaries, then sets the icon name,
 * display name and description held by the base Category.
 */
using System;
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    /// <summary>
    /// Represents a category containing Life Insurance
    /// </summary>
    public class LifeInsurance : Category
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the Life Insurance category
        /// </summary>
        public LifeInsurance()
        {
            // Each instance owns its own list, and the fields keep the order of the Add calls.
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Policy Description", FieldType.Plaintext));
            _fields.Add(new Field("Policy Number", FieldType.Plaintext));
            _fields.Add(new Field("Person Insured", FieldType.Plaintext));
            // Date Issued and Premiums Payable Date are the only Date fields here.
            _fields.Add(new Field("Date Issued", FieldType.Date));
            _fields.Add(new Field("Policy Type", FieldType.Plaintext));
            // Plan Amount and Annual Premium are Plaintext, so these amounts are kept as text.
            _fields.Add(new Field("Plan Amount", FieldType.Plaintext));
            _fields.Add(new Field("Annual Premium", FieldType.Plaintext));
            _fields.Add(new Field("Premiums Payable Date", FieldType.Date));
            // The beneficiaries come as two name and relationship pairs, primary first and then
            // successor, each pair kept together by the order of the Add calls.
            _fields.Add(new Field("Primary Benefeciary", FieldType.Plaintext));
            _fields.Add(new Field("Relationship to Primary Beneficiary", FieldType.Plaintext));
            _fields.Add(new Field("Successor Beneficiary", FieldType.Plaintext));
            _fields.Add(new Field("Relationship to Successor Beneficiary", FieldType.Plaintext));
            // The shared address, phone and website block follows the policy fields.
            _fields.Add(new Field("Address 1", FieldType.Plaintext));
            _fields.Add(new Field("Address 2", FieldType.Plaintext));
            _fields.Add(new Field("City", FieldType.Plaintext));
            _fields.Add(new Field("State", FieldType.Plaintext));
            _fields.Add(new Field("Zip Code", FieldType.Plaintext));
            _fields.Add(new Field("Phone Number", FieldType.Plaintext));
            _fields.Add(new Field("Website", FieldType.Url));

            _iconName = "ico.role_write.ico";
            _name = "Life Insurance";
            _description = "Store information about life insurance";
        }
        #endregion
    }
}
