using System;
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer
{
    /// <summary>
    /// This class represents a recorder within the DataRecall application. 
    /// </summary>
    public class Entry
    {
        #region Fields

        private string _title = "";
        private DateTime _dateAdded = DateTime.Now;

        private DateTime _dateLastModified = DateTime.Now;

        private string _note = "";
        /// <summary>
        /// The handler is attached in the constructor and moves to a list assigned through Values.
        /// </summary>
        private BindingList<Value> _values = new BindingList<Value>();

        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance of the <see cref="Entry"/> class.
        /// </summary>
        public Entry()
        {
            _values.ListChanged += new ListChangedEventHandler(_values_ListChanged);
        }

        /// <summary>
        /// Event fired then the values change.
        /// </summary>
        void _values_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Each change to the list stamps the modification time and raises EntryChanged.
            _dateLastModified = DateTime.Now;
            OnEntryChanged();

            //attach to the value changed events, once for each value
            foreach (Value v in _values)
            {
                v.ValueChanged -= new EventHandler(value_ValueChanged);
                v.ValueChanged += new EventHandler(value_ValueChanged);
            }
        }

        /// <summary>
        /// A single value's change counts as a change to the entry.
        /// </summary>
        void value_ValueChanged(object sender, EventArgs e)
        {
            _dateLastModified = DateTime.Now;
            OnEntryChanged();
        }
        /// <summary>
        /// Creates a new instance of the <see cref="Entry"/> class.
        /// </summary>
        /// <param name="title">The title of the recorder.</param>
        public Entry(string title)
            : this()
        {
            _title = title;
        }

        #endregion

        #region Properties
        public string Title
        {
            get { return _title; }
            set
            {
                // Setting the same title is a no-op: no timestamp and no event.
                if (value != _title)
                {
                    _title = value;
                    _dateLastModified = DateTime.Now;
                    OnEntryChanged();
                }
            }
        }
        public string Note
        {
            get { return _note; }
            set
            {
                if (value != _note)
                {
                    _note = value;
                    _dateLastModified = DateTime.Now;
                    OnEntryChanged();
                }
            }
        }

        /// <summary>
        /// Changing this updates neither the modification time nor raises EntryChanged.
        /// </summary>
        public DateTime DateAdded
        {
            get { return _dateAdded; }
            set
            {
                if (value != _dateAdded)
                {
                    _dateAdded = value;
                }
            }
        }

        /// <summary>
        /// Read-only. It changes only through the members in this class.
        /// </summary>
        public DateTime DateLastModified
        {
            get { return _dateLastModified; }
        }

        public BindingList<Value> Values
        {
            get { return _values; }
            set
            {
                // Replacing the list updates the timestamp but raises no EntryChanged. The handler
                // moves to the new list.
                _values.ListChanged -= new ListChangedEventHandler(_values_ListChanged);
                _values = value;
                _values.ListChanged += new ListChangedEventHandler(_values_ListChanged);
                _dateLastModified = DateTime.Now;
            }
        }
        #endregion

        #region ToString
        public override string ToString()
        {
            return _title;
        }
        #endregion

        #region Events
        /// <summary>
        /// Fired when the entry has changed.
        /// </summary>
        public event EventHandler EntryChanged;

        private void OnEntryChanged()
        {
            if (EntryChanged != null)
                EntryChanged(this, EventArgs.Empty);
        }
        #endregion

    }
}
