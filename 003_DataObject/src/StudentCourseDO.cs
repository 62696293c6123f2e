/*
 * Links a student to a course through st_id and co_id. For that enrolment it stores the active
 * flag, average and added subject as text, scRepeat and scDropped as integers, and a change time.
 * It is a plain property bag with no checks.
 */
using System;
using DataObject.Base;

namespace DataObject
{
	/// <summary>
	/// Summary description for dsStudentCourse
	/// </summary>	
	[Serializable()]
	public class StudentCourseDO : DataObjectBase
	{
        #region Member Variables
        /// <summary>
        /// scDropped and scRepeat are plain ints, so an unset object reads 0 for both rather than
        /// an absent value.
        /// </summary>
        private int _scDropped;

        private string _sc_id;
        private string _st_id;
        private string _co_id;
        private string _scActive;
        private string _scAverage;
        private string _scAddSubject;
        private int _scRepeat;
        private DateTime _scChanged;
        #endregion

        #region Default ( Empty ) Class Constructor

        public StudentCourseDO()
		{
		}

		#endregion // End of Default ( Empty ) Class Constructor

		#region Constructor with ID , This may be primary key [If Available]

		// constructor
		public StudentCourseDO( string ID )
		{
			// Only sc_id is set here; the other fields keep their defaults.
			this._sc_id = ID;
		}
		#endregion

		#region Public Properties

		public string sc_id
		{
			get{ return _sc_id; }
			set{ _sc_id = value; }
		}		
		public string st_id
		{
			get{ return _st_id; }
			set{ _st_id = value; }
		}		
		public string co_id
		{
			get{ return _co_id; }
			set{ _co_id = value; }
		}		
		public string scActive
		{
			get{ return _scActive; }
			set{ _scActive = value; }
		}		
		public string scAverage
		{
			get{ return _scAverage; }
			set{ _scAverage = value; }
		}		
		public string scAddSubject
		{
			get{ return _scAddSubject; }
			set{ _scAddSubject = value; }
		}		
		public int scRepeat
		{
			get{ return _scRepeat; }
			set{ _scRepeat = value; }
		}		
        public int scDropped
        {
            get { return _scDropped; }
            set { _scDropped = value; }
        }
        public DateTime scChanged
		{
			get{ return _scChanged; }
			set{ _scChanged = value; }
		}		
		#endregion // End of Public Properties
	}
}
