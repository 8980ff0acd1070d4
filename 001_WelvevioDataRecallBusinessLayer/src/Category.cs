using System.ComponentModel;
using System;

namespace Welvevio.DataRecall.BusinessLayer
{
    /// <summary>
    /// This class represents a Category within the DataRecall application. 
    /// </summary>
	public class Category
	{
        #region Fields

        /// <summary>
        /// Shown as the category's text through ToString and exported to CSV and HTML as the first
        /// column.
        /// </summary>
        protected string _name = "";

        protected string _description = "";

        /// <summary>
        /// Set once when the instance is built; no member shown here changes it afterwards.
        /// </summary>
        protected DateTime _dateAdded = DateTime.Now;

        protected DateTime _lastUpdateDate = DateTime.Now;

        /// <summary>
        /// Every Field added here should have a Value with the same Name in each entry. AddField
        /// and DeleteField keep that in step, but editing this list directly does not.
        /// </summary>
        protected BindingList<Field> _fields = new BindingList<Field>();

        protected BindingList<Entry> _entries = new BindingList<Entry>();

        protected string _iconName = "";
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new instance of the <see cref="Category"/> class.
        /// </summary>
        public Category()
		{
            //attach the category changes
            _entries.ListChanged += new ListChangedEventHandler(_entries_ListChanged);
            _fields.ListChanged += new ListChangedEventHandler(_fields_ListChanged);
		}

        /// <summary>
        /// Event fired when the category changes.
        /// </summary>
        void _fields_ListChanged(object sender, ListChangedEventArgs e)
        {
            OnCategoryChanged();
        }

        /// <summary>
        /// Event fired when the category changes.
        /// </summary>
        void _entries_ListChanged(object sender, ListChangedEventArgs e)
        {
            OnCategoryChanged();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Setting this always raises CategoryChanged, even when the value is the same.
        /// </summary>
        public string Name
		{
			get{ return _name;}
            set
            {
                _name = value;
                OnCategoryChanged();
            }
		}

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                OnCategoryChanged();
            }
        }

        /// <summary>
        /// Replacing the list moves the ListChanged handler to the new list and raises no
        /// CategoryChanged.
        /// </summary>
        public BindingList<Field> Fields
        {
            get { return _fields; }
            set
            {
                _fields.ListChanged -= new ListChangedEventHandler(_fields_ListChanged);
                _fields = value;
                _fields.ListChanged += new ListChangedEventHandler(_fields_ListChanged);
            }
        }

        public BindingList<Entry> Entries
        {
            get { return _entries; }
            set
            {
                _entries.ListChanged -= new ListChangedEventHandler(_entries_ListChanged);
                _entries = value;
                _entries.ListChanged += new ListChangedEventHandler(_entries_ListChanged);
            }
        }

        /// <summary>
        /// An empty name falls back to the default icon resource, so readers never see an empty
        /// icon name.
        /// </summary>
        public string IconName
        {
            get 
            {
                if (_iconName == "")
                    return "ico.defaultcategory.ico";

                return _iconName;
            }
            set
            {
                _iconName = value;
                OnCategoryChanged();
            }
        }
        #endregion

        #region ToString
        public override string ToString()
        {
            return this.Name;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Deletes the specified field from the category. If there are any entries that use the same value type they are also deleted from the entry.
        /// If that value type already exists in the category it will be deleted from the other entries.
        /// </summary>
        /// <param name="field">The field to delete.</param>
        public void DeleteField(Field field)
        {
            // Removes the field first, then strips the matching values from entries. If the field
            // was not in the list, matching values are still removed.
            _fields.Remove(field);

            //remove any values with this name from any existing entries
            foreach (Entry entry in _entries)
            {
                // Matching is by Name only. Only the first matching value per entry is removed,
                // and the break is also required because removing from a list while enumerating it
                // throws.
                foreach (Value value in entry.Values)
                {
                    if (value.Name == field.Name)//found a match so remove from the entry.
                    {
                        entry.Values.Remove(value);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Changes the type of field in the category. The existing value is preserved.  The value type in all existing entries that use a value type of this name will be changed to match the new type.
        /// </summary>
        /// <param name="field">The field.</param>
        /// <param name="fieldType">Type of the field.</param>
        public void ChangeFieldType(Field field, FieldType fieldType)
        {
            //update the category
            field.Type = fieldType;

            //update any existing values
            foreach (Entry entry in _entries)
            {
                // Every value with the field's name is retyped, not just the first. The stored
                // FieldValue is left as it was.
                foreach (Value value in entry.Values)
                {
                    if (value.Name == field.Name)//found a match so update the type
                    {
                        value.Type = fieldType;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a new field to the category. If any existing entries exist new value types are added to those existing entries.
        /// </summary>
        /// <param name="name">The name of the field to add.</param>
        /// <param name="fieldType">Type of the field to add.</param>
        /// <returns>The new field</returns>
        public Field AddField(string name, FieldType fieldType)
        {
            // No check for an existing field with the same name, so duplicate names are possible.
            Field newField = new Field(name, fieldType);
            _fields.Add(newField);

            //add it to any existing entries
            foreach (Entry entry in _entries)
            {
                // Each entry gets its own new Value, so entries never share a Value instance.
                Value value = new Value(name, fieldType);
                entry.Values.Add(value);
            }
            return newField;
        }
        #endregion

        #region Events
        /// <summary>
        /// Fired when the category has changed.
        /// </summary>
        public event EventHandler CategoryChanged;

        /// <summary>
        /// Fires the <see cref="CategoryChanged"/> event.
        /// </summary>
        private void OnCategoryChanged()
        {
            if (CategoryChanged != null)
                CategoryChanged(this, EventArgs.Empty);
        }
        #endregion


        /// <summary>
        /// Checks if the all the fields contained in another category match those in a current category.
        /// </summary>
        /// <param name="category"></param>
        /// <returns>True if the two categories have all of the same fields</returns>
        public bool Equals(Category category)
        {
            // Every field in the argument must exist here with the same name and type, and both
            // must have as many fields. This is an overload, not an override of object.Equals.
            bool result = category.Fields.Count == _fields.Count;
            bool match;

            foreach (Field field in category.Fields)
            {
                match = false;
                foreach (Field currentField in _fields)
                {
                    // The inner loop does not stop at the first match; the result is the same
                    // either way.
                    if (field.Name == currentField.Name &&
                        field.Type == currentField.Type)
                        match = true;
                }
                if (match == false)
                    result = false;
            }
            return result;
        }
	}
}
