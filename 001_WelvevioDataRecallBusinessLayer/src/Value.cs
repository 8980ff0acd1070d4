using System;
using Welvevio.DataRecall.BusinessLayer.Security;

namespace Welvevio.DataRecall.BusinessLayer
{
    /// <summary>
    /// Represents a field value
    /// 
    /// The constructors are used for data instantiation from the database
    /// because the database will store these cryptographed
    /// </summary>
    public class Value
    {
        #region Variable Definitions

        /// <summary>
        /// Starts empty rather than null so Name is a string even after the parameterless
        /// constructor.
        /// </summary>
        private string _name = "";

        private FieldType _type;

        /// <summary>
        /// Holds the encrypted form; only the FieldValue property decrypts it.
        /// </summary>
        private string _fieldValue;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of the Value class
        /// </summary>
        public Value()
            : base()
        {

        }

        /// <summary>
        /// Creates a new instance of the Value class
        /// </summary>
        /// <param name="name">Name of the field for this value</param>
        /// <param name="type">The field type (password, date, etc)</param>
        public Value(string name, FieldType type)
        {
            // These constructors do not raise ValueChanged, so loading a value does not mark
            // anything as changed.
            _name = name;
            _type = type;
        }

        /// <summary>
        /// Creates a new instance of the Value class
        /// </summary>
        /// <param name="name">Name of the field for this value</param>
        /// <param name="type">The field type (password, date, etc)</param>
        /// <param name="fieldValue">The value of the field we are storing</param>
        public Value(string name, FieldType type, string fieldValue)
        {
            _name = name;
            _type = type;
            // The value is stored as given with no encryption, so callers must pass text that is
            // already encrypted.
            _fieldValue = fieldValue;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnValueChanged();
            }
        }

        /// <summary>
        /// Gets or sets the type of the field.
        /// </summary>
        /// <value>The type of the field</value>
        public FieldType Type
        {
            get { return _type; }
            set
            {
                _type = value;
                OnValueChanged();
            }
        }

        /// <summary>
        /// Gets or sets the field value.
        /// </summary>
        /// <value>The actual value of this field.</value>
        public string FieldValue
        {
            // Decrypts on every read, so each access runs CryptoHelper.
            get { return CryptoHelper.Decrypt(_fieldValue); }
            set
            {
                // Compares against the decrypted text so that setting the same value again neither
                // re-encrypts nor raises ValueChanged.
                string tmp = CryptoHelper.Decrypt(_fieldValue);

                if (value != tmp)
                {
                    // Only the encrypted text is kept in memory.
                    _fieldValue = CryptoHelper.Encrypt(value);

                    OnValueChanged();
                }
            }
        }
        #endregion

        #region Value Changed

        /// <summary>
        /// Occurs when [value changed].
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// Called when [value changed].
        /// </summary>
        private void OnValueChanged()
        {
            // Listeners are optional; with none attached the change simply isn't reported.
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }
        #endregion
    }
}
