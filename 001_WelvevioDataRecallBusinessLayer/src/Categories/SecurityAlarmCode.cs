using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    /// <summary>
    /// Represents a category containing a Security Alarm Code
    /// </summary>
    public class SecurityAlarmCode : Category
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the Security Alarm Code category
        /// </summary>
        public SecurityAlarmCode()
        {
            // Each instance builds its own two-field schema.
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Description", FieldType.Plaintext));
            // The code is typed as a password rather than plain text.
            _fields.Add(new Field("Code", FieldType.Password));

            _iconName = "ico.Security_Reader2.ico";
            // Document.Combine matches categories on this exact name.
            _name = "Security Alarm Codes";
            _description = "Store information about security alarm codes";
        }
        #endregion
    }
}
