/*
 * Defines the Appointments category: six fields, with dates and times kept as separate Date and
 * Time fields. The constructor also sets the icon, display name and description.
 */
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    public class Appointment : Category
    {
        public Appointment()
        {
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Description", FieldType.Plaintext));
            _fields.Add(new Field("Start Date", FieldType.Date));
            _fields.Add(new Field("End Date", FieldType.Date));
            _fields.Add(new Field("Start Time", FieldType.Time));
            _fields.Add(new Field("End Time", FieldType.Time));
            _fields.Add(new Field("Location", FieldType.Plaintext));

            _iconName = "ico.calendar.ico";
            // Category.ToString returns this name, so "Appointments" is the text a list of
            // categories shows.
            _name = "Appointments";
            _description = "Store information about appointments";
        }
    }
}
