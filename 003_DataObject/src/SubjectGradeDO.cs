/*
 * Describes one graded item for a subject in a course: period, grade, weight, description, a map
 * code, an active flag and a change time. Two helpers test the map code against fixed values.
 * CompareTo orders items by that same code, so sorting a list of these groups them by map.
 */
using System;
using DataObject.Base;

namespace DataObject
{
	/// <summary>
	/// Summary description for dsSubjectGrade
	/// </summary>	
	[Serializable()]
	public class SubjectGradeDO : DataObjectBase,IComparable<SubjectGradeDO>
    {
        #region Member Variables
        private string _sg_id;
        private string _su_id;
        private string _co_id;
        private string _sgPeriod;
        private string _sgGrade;
        private string _sgWeight;
        private string _sgDescription;
        private string _sgMap;
        private string _sgActive;
        private DateTime _sgChanged;
        #endregion

        public bool IsJahreszeugnis()
        {
            // Exact, case-sensitive match; "jn", " JN" and null all give false.
            if (_sgMap == "JN")
                return true;
            return false;
        }
        public bool IsHalbjahreszeugnis()
        {
            // Same exact match against "HJ"; the two tests never both return true for one value.
            if (_sgMap == "HJ")
                return true;
            return false;
        }

        #region Default ( Empty ) Class Constructor

        public SubjectGradeDO()
		{
		}

		#endregion // End of Default ( Empty ) Class Constructor

		#region Constructor with ID , This may be primary key [If Available]

		// constructor
		public SubjectGradeDO( string ID )
		{
			this._sg_id = ID;
		}
		#endregion

		#region Public Properties

		public string sg_id
		{
			get{ return _sg_id; }
			set{ _sg_id = value; }
		}		
		public string su_id
		{
			get{ return _su_id; }
			set{ _su_id = value; }
		}		
		public string co_id
		{
			get{ return _co_id; }
			set{ _co_id = value; }
		}		
		public string sgPeriod
		{
			get{ return _sgPeriod; }
			set{ _sgPeriod = value; }
		}		
		public string sgGrade
		{
			get{ return _sgGrade; }
			set{ _sgGrade = value; }
		}		
		public string sgWeight
		{
			get{ return _sgWeight; }
			set{ _sgWeight = value; }
		}		
		public string sgDescription
		{
			get{ return _sgDescription; }
			set{ _sgDescription = value; }
		}		
		public string sgMap
		{
			get{ return _sgMap; }
			set{ _sgMap = value; }
		}		
		public string sgActive
		{
			get{ return _sgActive; }
			set{ _sgActive = value; }
		}		
		public DateTime sgChanged
		{
            get { return _sgChanged; }
            set { _sgChanged = value; }
        }
        /// <summary>
        /// string.Compare here is culture-sensitive and treats null as less than any string. Items
        /// with no sgMap therefore sort first, two null maps compare equal, and "HJ" sorts before
        /// "JN".
        /// </summary>
        public int CompareTo(SubjectGradeDO compare)
        {
            // A null value means that this object is greater.
            if (compare == null)
                return 1;

            else
                return string.Compare(this.sgMap, compare.sgMap);
            
        }

        #endregion // End of Public Properties
    }
}
