/*
 * Holds one active-year record as plain fields behind get/set properties: an id, a te_id link, a
 * name, a completion flag stored as text, and start, end and change timestamps. It inherits Tag,
 * Text and a shallow Clone from DataObjectBase. Because it is marked serializable, every field,
 * private ones included, travels with it.
 */
using System;
using DataObject.Base;

namespace DataObject
{
	/// <summary>
	/// Summary description for dsActivYear
	/// </summary>	
	[Serializable()]
	public class ActiveYearDO : DataObjectBase
	{
        #region Member Variables
        private string _ay_id;
        private string _te_id;
        private string _ayName;
        private string _ayComplete;
        private DateTime _ayStart;
        private DateTime _ayEnd;
        private DateTime _ayChanged;
        #endregion
        #region Default ( Empty ) Class Constructor

        /// <summary>
        /// Returns ayName directly, so a list or combo box shows the year name; it returns null
        /// when no name has been set.
        /// </summary>
        public override string ToString()
        {
            return ayName;
        }
        public ActiveYearDO()
		{
		}

		#endregion // End of Default ( Empty ) Class Constructor

		#region Constructor with ID , This may be primary key [If Available]

		// constructor
		public ActiveYearDO( string ID )
		{
            // Only the id is set here; the DateTime fields remain DateTime.MinValue until
            // assigned.
            this._ay_id = ID;
        }
		#endregion
        #region Public Properties

        public string ay_id
        {
            get { return _ay_id; }
            set { _ay_id = value; }
        }
        public string te_id
        {
            get { return _te_id; }
            set { _te_id = value; }
        }
        public string ayName
        {
            get { return _ayName; }
            set { _ayName = value; }
        }

        public string ayComplete
        {
            get { return _ayComplete; }
            set { _ayComplete = value; }
        }
        public DateTime ayStart
        {
            get { return _ayStart; }
            set { _ayStart = value; }
        }
        public DateTime ayEnd
        {
            get { return _ayEnd; }
            set { _ayEnd = value; }
        }
        public DateTime ayChanged
        {
            get { return _ayChanged; }
            set { _ayChanged = value; }
        }
        #endregion // End of Public Properties
	}
}
