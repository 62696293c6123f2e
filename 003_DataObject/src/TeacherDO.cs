/*
 * Holds one teacher's personal and contract data, a password field, start and stop values as
 * integers, and two timestamps. It also owns two dictionaries created per instance: teSubjects
 * maps a key to a nested string-to-string dictionary, and teCourses maps one string to another.
 * IsAdmin returns true on either of two field values, and the two name helpers put first and last
 * name in opposite orders. Clone from DataObjectBase is shallow, so a cloned teacher shares both
 * dictionaries with the original.
 */
using System;
using System.Collections.Generic;
using DataObject.Base;

namespace DataObject
{
	/// <summary>
	/// Summary description for dsTeacher
	/// </summary>	
	[Serializable()]
	public class TeacherDO : DataObjectBase
	{
        #region Member Variables
        private string _te_id;
        private string _teAlias;
        private string _teFirstName;
        private string _teLastName;
        private string _teGender;
        private string _teTitle;
        private string _teStreet;
        private string _teCity;
        private string _teZipCode;
        private string _teMobile;
        private string _tePhone;
        private string _teEmail;
        private string _teContract;
        private string _teActive;
        private string _tePassword;
        private int _teStarting;
        private int _teStopping;
        private DateTime _teBirth;
        private DateTime _teChanged;
        #endregion

        #region Default ( Empty ) Class Constructor

        public override string ToString()
        {
            // Gives "last first"; Trim removes the stray space when one part is null or empty, so
            // a teacher with no names yields "" rather than " ".
            return (teLastName + " " + teFirstName).Trim();
        }
        
        public bool IsAdmin()
        {
            // Either test alone is enough: te_id equal to "99999" or teContract exactly "admin".
            // The comparison is case-sensitive, so "Admin" does not count.
            if (te_id == "99999" || teContract=="admin")
                return true;
			return false;
        }
		/// <summary>
		/// Inner dictionaries are not created here, so reading an absent outer key with the indexer
		/// throws KeyNotFoundException.
		/// </summary>
		private Dictionary<string, Dictionary<string, string>> _teSubjects = new Dictionary<string, Dictionary<string, string>>();
        public Dictionary<string, Dictionary<string, string>> teSubjects
        {
            get { return _teSubjects; }
            // Assignment stores the caller's dictionary reference, so later changes by that caller
            // show here too; null is accepted as well.
            set { _teSubjects = value; }
        }
		private Dictionary<string, string> _teCourses = new Dictionary<string, string>();
        public Dictionary<string, string> teCourses
        {
            get { return _teCourses; }
            set { _teCourses = value; }
        }
        public TeacherDO()
		{
		}

		#endregion // End of Default ( Empty ) Class Constructor

		#region Constructor with ID , This may be primary key [If Available]

		// constructor
		public TeacherDO( string ID )
		{
			this._te_id = ID;
		}
		#endregion

		#region Public Properties

        public string teFullName
        {
            // Unlike ToString, this is "first last" and is not trimmed, so with no names set it
            // returns a single space.
            get { return teFirstName + " " + teLastName ; }
        }
		public string te_id
		{
			get{ return _te_id; }
			set{ _te_id = value; }
		}		
		public string teAlias
		{
			get{ return _teAlias; }
			set{ _teAlias = value; }
		}		
		public string teFirstName
		{
			get{ return _teFirstName; }
			set{ _teFirstName = value; }
		}		
		public string teLastName
		{
			get{ return _teLastName; }
			set{ _teLastName = value; }
		}		
		public string teGender
		{
			get{ return _teGender; }
			set{ _teGender = value; }
		}		
		public string teTitle
		{
			get{ return _teTitle; }
			set{ _teTitle = value; }
		}		
		public string teStreet
		{
			get{ return _teStreet; }
			set{ _teStreet = value; }
		}		
		public string teCity
		{
			get{ return _teCity; }
			set{ _teCity = value; }
		}		
		public string teZipCode
		{
			get{ return _teZipCode; }
			set{ _teZipCode = value; }
		}		
		public string teMobile
		{
			get{ return _teMobile; }
			set{ _teMobile = value; }
		}		
		public string tePhone
		{
			get{ return _tePhone; }
			set{ _tePhone = value; }
		}		
		public string teEmail
		{
			get{ return _teEmail; }
			set{ _teEmail = value; }
		}		
		public string teContract
		{
			get{ return _teContract; }
			set{ _teContract = value; }
		}		
		public string teActive
		{
			get{ return _teActive; }
			set{ _teActive = value; }
		}		
		public string tePassword
		{
			get{ return _tePassword; }
			set{ _tePassword = value; }
		}		
		public int teStarting
		{
			get{ return _teStarting; }
			set{ _teStarting = value; }
		}		
		public int teStopping
		{
			get{ return _teStopping; }
			set{ _teStopping = value; }
		}		
		public DateTime teBirth
		{
			get{ return _teBirth; }
			set{ _teBirth = value; }
		}		
		public DateTime teChanged
		{
			get{ return _teChanged; }
			set{ _teChanged = value; }
		}		
		#endregion // End of Public Properties
	}
}
