/*
 * Defines the Meetings category. It has the same shape as Appointments, but its fields are named
 * Begin Date and Begin Time, and because Category.Equals compares names, the two categories never
 * compare equal.
 */
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    public class Meeting : Category
    {
        public Meeting()
        {
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Description", FieldType.Plaintext));
            _fields.Add(new Field("Begin Date", FieldType.Date));
            _fields.Add(new Field("End Date", FieldType.Date));
            _fields.Add(new Field("Begin Time", FieldType.Time));
            _fields.Add(new Field("End Time", FieldType.Time));
            _fields.Add(new Field("Location", FieldType.Plaintext));

            _iconName = "ico.group.ico";
            _name = "Meetings";
            _description = "Store information about meetings";
        }
    }
}
