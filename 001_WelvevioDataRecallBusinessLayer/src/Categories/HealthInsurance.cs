/*
 * Defines the Health Insurance category with thirteen fields: policy details, the insurer's
 * address and phone, and a Url-typed website. The constructor also sets the icon, name and
 * description.
 */
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    public class HealthInsurance : Category
    {
        public HealthInsurance()
        {
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Company", FieldType.Plaintext));
            _fields.Add(new Field("Policy Number", FieldType.Plaintext));
            _fields.Add(new Field("Group", FieldType.Plaintext));
            _fields.Add(new Field("Plan", FieldType.Plaintext));
            // Co-Pay is Plaintext, so this class applies no numeric check to amounts.
            _fields.Add(new Field("Co-Pay", FieldType.Plaintext));
            _fields.Add(new Field("RX Code", FieldType.Plaintext));
            _fields.Add(new Field("Address 1", FieldType.Plaintext));
            _fields.Add(new Field("Address 2", FieldType.Plaintext));
            _fields.Add(new Field("City", FieldType.Plaintext));
            _fields.Add(new Field("State", FieldType.Plaintext));
            _fields.Add(new Field("Zip Code", FieldType.Plaintext));
            _fields.Add(new Field("Phone Number", FieldType.Plaintext));
            // Website is the single Url field. ChangeFieldType on it would also retype the Website
            // value in every existing entry of this category.
            _fields.Add(new Field("Website", FieldType.Url));

            _iconName = "ico.insurance_billing.ico";
            _name = "Health Insurance";
            _description = "Store information about health insurance";
        }
    }
}
