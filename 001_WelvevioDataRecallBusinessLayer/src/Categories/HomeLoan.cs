/*
 * Defines the Home Loan category, the largest field set in this folder. Its constructor builds a
 * fresh list of twenty-four named, typed fields covering the lender, the payment breakdown, the
 * valuation and the contact details, then sets the icon name, display name and description held by
 * the base Category.
 */
using System;
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    /// <summary>
    /// Represents a category containing Home Loan information
    /// </summary>
    public class HomeLoan : Category
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the Home Loan category
        /// </summary>
        public HomeLoan()
        {
            // A new list per instance keeps field edits from reaching other categories.
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Lending Institution", FieldType.Plaintext));
            _fields.Add(new Field("Loan Number", FieldType.Plaintext));
            _fields.Add(new Field("Property Location", FieldType.Plaintext));
            _fields.Add(new Field("Loan Type", FieldType.Plaintext));
            // The interest rate is Plaintext, so a value such as "4.5%" is kept exactly as typed.
            _fields.Add(new Field("Interest Rate", FieldType.Plaintext));
            // The monthly payment is split across five separate Plaintext fields; nothing here
            // adds them up into a total.
            _fields.Add(new Field("Monthly Principal Payment", FieldType.Plaintext));
            _fields.Add(new Field("Monthly Interest Payment", FieldType.Plaintext));
            _fields.Add(new Field("Monthly Hazard Insurance", FieldType.Plaintext));
            _fields.Add(new Field("Monthly Taxes", FieldType.Plaintext));
            _fields.Add(new Field("Monthly Mortgage Insurance", FieldType.Plaintext));
            // Origination Date and Maturity Date are the only Date fields.
            _fields.Add(new Field("Origination Date", FieldType.Date));
            _fields.Add(new Field("Original Loan Amount", FieldType.Plaintext));
            _fields.Add(new Field("Original Appraised Value", FieldType.Plaintext));
            _fields.Add(new Field("Current Appraised Value", FieldType.Plaintext));
            _fields.Add(new Field("Assumable", FieldType.Plaintext));
            _fields.Add(new Field("Maturity Date", FieldType.Date));
            // The loan-to-value ratio is a stored field of its own and is not worked out from
            // Original Loan Amount and Current Appraised Value. For example, a loan of 150000
            // against an appraisal of 200000 shows 75% only if that value was entered in this
            // field.
            _fields.Add(new Field("Current Loan-to-Value Ratio", FieldType.Plaintext));
            _fields.Add(new Field("Address 1", FieldType.Plaintext));
            _fields.Add(new Field("Address 2", FieldType.Plaintext));
            _fields.Add(new Field("City", FieldType.Plaintext));
            _fields.Add(new Field("State", FieldType.Plaintext));
            _fields.Add(new Field("Zip Code", FieldType.Plaintext));
            _fields.Add(new Field("Phone Number", FieldType.Plaintext));
            _fields.Add(new Field("Website", FieldType.Url));

            _iconName = "ico.house.ico";
            _name = "Home Loans";
            _description = "Store information about home loans";
        }
        #endregion
    }
}
