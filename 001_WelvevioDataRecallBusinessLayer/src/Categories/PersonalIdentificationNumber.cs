using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    /// <summary>
    /// Represents a category containing your Personal Identification Number
    /// </summary>
    public class PersonalIdentificationNumber : Category
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the Personal Identification Number category
        /// </summary>
        public PersonalIdentificationNumber()
        {
            // Each instance builds its own field list.
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Name", FieldType.Plaintext));
            _fields.Add(new Field("Description", FieldType.Plaintext));
            // The PIN uses FieldType.Password so it can be treated differently from plain text.
            _fields.Add(new Field("PIN", FieldType.Password));

            _iconName = "ico.atm.ico";
            // Document.Combine matches categories on this exact name.
            _name = "Personal Identification Numbers";
            _description = "Store information about personal identification numbers";
        }
        #endregion
    }
}
