/*
 * Holds one course row and derives year facts from coActive, a text of the form "first-second"
 * such as "20-21". LastActiveYear, isDiplom and isFirst all split that text on '-' and parse one
 * part with Convert.ToInt16. A non-numeric part throws FormatException, and a value above 32767
 * throws OverflowException. A null coActive is the only case they handle without parsing.
 */
using System;
using DataObject.Base;

namespace DataObject
{
	/// <summary>
	/// Summary description for dsCourse
	/// </summary>	
	[Serializable()]
	public class CourseDO : DataObjectBase
	{
        #region Member Variables
        private string _co_id;
        private string _te_id;
        private string _coEducation;
        private short _coEduStart;
        private string _coEduDescription;
        private short _coEduDuration;
        private string _coActive;
        private string _coName;
        private string _coAlias;
        private string _coRoom;
        private DateTime _coChanged;
        #endregion

        public string LastActiveYear()
        {
            if (coActive == null)
                return string.Empty;
            // With "20-21", y is 20 and the result is "19-20", the span just before the active
            // one.
            int y = System.Convert.ToInt16(coActive.Split('-')[0]);
            return (y-1).ToString()+"-"+y.ToString();
        }
        public bool isDiplom()
        {
            if (coActive == null)
                return false;
            // Index 1 requires a '-' in coActive; text without one throws
            // IndexOutOfRangeException. The short fields are widened to int for the sum, so start
            // 18 and duration 3 give 21 and match "20-21".
            int y = System.Convert.ToInt16(coActive.Split('-')[1]);
            if (coEduStart + coEduDuration == y)
                return true;
            else
                return false;
        }
        public bool isFirst()
        {
            if (coActive == null)
                return false;
            // True when the first part equals coEduStart, for example start 18 with "18-19".
            int y = System.Convert.ToInt16(coActive.Split('-')[0]);
            if (coEduStart == y)
                return true;
            else
                return false;
        }
        
        public override string ToString()
        {
            return coName;
        }

		#region Default ( Empty ) Class Constructor

		public CourseDO()
		{
		}

		#endregion // End of Default ( Empty ) Class Constructor

		#region Constructor with ID , This may be primary key [If Available]

		// constructor
		public CourseDO( string ID )
		{
			// Only co_id is set; the short fields start at 0, so isFirst and isDiplom compare
			// against 0 until they are filled.
			this._co_id = ID;
		}
		#endregion

		#region Public Methods

		#region Method
		public bool IsDrill()
        {
            // Exact, case-sensitive match on "UB"; null or any other code gives false.
            return _coEducation == "UB" ? true : false; 
            }
		#endregion
		#endregion

		#region Public Properties

		public string co_id
		{
			get{ return _co_id; }
			set{ _co_id = value; }
		}		
		public string te_id
		{
			get{ return _te_id; }
			set{ _te_id = value; }
		}		
        public string coEducation
        {
            get { return _coEducation; }
            set { _coEducation = value; }
        }
        
        public short coEduStart
        {
            get { return _coEduStart; }
            set { _coEduStart = value; }
        }
        public string coEduDescription
        {
            get { return _coEduDescription; }
            set { _coEduDescription = value; }
        }

        public short coEduDuration
        {
            get { return _coEduDuration; }
            set { _coEduDuration = value; }
        }
        public string coActive
        {
            get { return _coActive; }
            set { _coActive = value; }
        }
        public string coName
        {
            get { return _coName; }
            set { _coName = value; }
        }		
		public string coAlias
		{
			get{ return _coAlias; }
			set{ _coAlias = value; }
		}		
		public string coRoom
		{
			get{ return _coRoom; }
			set{ _coRoom = value; }
		}		
		public DateTime coChanged
		{
			get{ return _coChanged; }
			set{ _coChanged = value; }
		}		
		#endregion // End of Public Properties
	}
}
