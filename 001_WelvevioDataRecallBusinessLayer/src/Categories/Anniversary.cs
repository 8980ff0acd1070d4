/*
 * Defines the Anniversary category. Its constructor fills the inherited field list with five
 * fields and sets the icon resource name, display name and description that Category exposes.
 */
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    public class Anniversary : Category
    {
        public Anniversary()
        {
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Husband's Name", FieldType.Plaintext));
            _fields.Add(new Field("Wife's Name", FieldType.Plaintext));
            _fields.Add(new Field("Marriage Date", FieldType.Date));
            _fields.Add(new Field("Last Gift Given", FieldType.Plaintext));
            _fields.Add(new Field("Likes / Dislikes", FieldType.Plaintext));

            // A non-empty icon name stops IconName from falling back to the default category icon.
            _iconName = "ico.anniversary.ico";
            _name = "Anniversary";
            _description = "Store information about anniversary";
        }
    }
}
