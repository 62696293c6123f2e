/*
 * Links a student to a subject within a course through st_id, su_id and co_id, with its own ss_id,
 * an active flag as text and a change time.
 */
using System;
using DataObject.Base;

namespace DataObject
{
	/// <summary>
	/// Summary description for dsStudentSubject
	/// </summary>	
	[Serializable()]
	public class StudentSubjectDO : DataObjectBase
	{
        #region Member Variables
        private string _ss_id;
        private string _st_id;
        private string _su_id;
        private string _co_id;
        /// <summary>
        /// Stored as text, so whatever flag values the caller uses are kept without checking.
        /// </summary>
        private string _ssActive;
        private DateTime _ssChanged;
        #endregion

        #region Default ( Empty ) Class Constructor

        public StudentSubjectDO()
		{
		}

		#endregion // End of Default ( Empty ) Class Constructor

		#region Constructor with ID , This may be primary key [If Available]

		// constructor
		public StudentSubjectDO( string ID )
		{
			// Only ss_id is set, so the three link ids stay null until assigned.
			this._ss_id = ID;
		}
		#endregion

		#region Public Properties

		public string ss_id
		{
			get{ return _ss_id; }
			set{ _ss_id = value; }
		}		
		public string st_id
		{
			get{ return _st_id; }
			set{ _st_id = value; }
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
		public string ssActive
		{
			get{ return _ssActive; }
			set{ _ssActive = value; }
		}		
		public DateTime ssChanged
		{
			get{ return _ssChanged; }
			set{ _ssChanged = value; }
		}		
		#endregion // End of Public Properties
	}
}
