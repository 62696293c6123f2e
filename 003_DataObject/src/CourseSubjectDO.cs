/*
 * Holds one subject entry within a course and classifies it by the value in ma_id. The value
 * "99999" marks a parent and an empty string marks a simple subject. Everything else counts as a
 * child, including null and the drill value "88888". IsDrillSubject is a separate check that
 * overlaps the child group. The remaining fields are ids, flags stored as text, alias, shortcut,
 * key, an integer place and a change time.
 */
using System;
using DataObject.Base;

namespace DataObject
{
	/// <summary>
	/// Summary description for dsCourseSubject
	/// </summary>	
	[Serializable()]
	public class CourseSubjectDO : DataObjectBase
	{
        #region Member Variables
        private string _cs_id;
        private string _co_id;
        private string _su_id;
        private string _ma_id;
        private string _te_id;
        private string _csExam;
        private string _csReport;
        private string _csElective;
        private string _csActive;
        private string _csSubjectAlias;
        private string _csSubjectShortCut;
        private string _csSubjectKey;
        private int _csPlace;
        private DateTime _csChanged;
        #endregion

        public bool IsDrillSubject()
        {
            // Exact, ordinal string match; leading spaces, zeros or any other text give false.
            if (_ma_id == "88888")
                return true;
            return false;
        }
        public bool IsParentSubject()
        {
            if (_ma_id == "99999")
                return true;
            return false;
        }
        public bool IsChildSubject()
        {
            // Defined as the remainder of the other two tests, so it also returns true for a null
            // ma_id, because null equals neither "99999" nor "".
            if (!IsParentSubject() && !IsSimpleSubject())
                return true;
            return false;
        }
        public bool IsSimpleSubject()
        {
            // Only the empty string qualifies; null does not, so an unset ma_id falls into the
            // child group.
            if (_ma_id == "")
                return true;
            return false;
        }

        #region Default ( Empty ) Class Constructor

        public CourseSubjectDO()
		{
		}
		#endregion // End of Default ( Empty ) Class Constructor

		#region Constructor with ID , This may be primary key [If Available]

		// constructor
		public CourseSubjectDO( string ID )
		{
			// Only cs_id is set; csPlace starts at 0 and every string field at null.
			this._cs_id = ID;
		}
		#endregion

        #region Public Properties

        public string cs_id
        {
            get { return _cs_id; }
            set { _cs_id = value; }
        }		
		public string co_id
		{
			get{ return _co_id; }
			set{ _co_id = value; }
		}		
		public string su_id
		{
			get{ return _su_id; }
			set{ _su_id = value; }
		}
        public string ma_id
        {
            get { return _ma_id; }
            set { _ma_id = value; }
        }		
        public string te_id
		{
			get{ return _te_id; }
			set{ _te_id = value; }
		}		
		public string csExam
		{
			get{ return _csExam; }
			set{ _csExam = value; }
		}		
		public string csReport
		{
			get{ return _csReport; }
			set{ _csReport = value; }
		}		
		public string csElective
		{
			get{ return _csElective; }
			set{ _csElective = value; }
		}		

        public string csActive
        {
            get { return _csActive; }
            set { _csActive = value; }
        }
        public string csSubjectAlias
        {
            get { return _csSubjectAlias; }
            set { _csSubjectAlias = value; }
        }
        public string csSubjectShortCut
        {
            get { return _csSubjectShortCut; }
            set { _csSubjectShortCut = value; }
        }
        public string csSubjectKey
        {
            get { return _csSubjectKey; }
            set { _csSubjectKey = value; }
        }
        public int csPlace
        {
            get { return _csPlace; }
            set { _csPlace = value; }
        }		
		public DateTime csChanged
		{
			get{ return _csChanged; }
			set{ _csChanged = value; }
		}		
		#endregion // End of Public Properties
	}
}
