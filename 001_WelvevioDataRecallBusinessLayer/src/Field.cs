namespace Welvevio.DataRecall.BusinessLayer
{
    /// <summary>
    /// Represents a Value Type within the DataRecall application. 
    /// </summary>
	public class Field
	{
        #region Fields

        /// <summary>
        /// Defaults to the first FieldType member when the parameterless constructor is used.
        /// </summary>
        private FieldType _type;

        /// <summary>
        /// The name is the key that links this field to the Value objects in each entry, so
        /// renaming one without the other breaks that link.
        /// </summary>
        private string _name = "";

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="Field"/> class.
        /// </summary>
        public Field()
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="Field"/> class.
        /// </summary>
        public Field(string name, FieldType type)
        {
            _name = name;
            _type = type;
        }

        #endregion

        #region Properties
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public FieldType Type
        {
            get { return _type; }
            set { _type = value; }
        }
        #endregion
	}
}
