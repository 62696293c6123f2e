/*
 * Holds one student's personal data and, in a second group of fields, values such as the course
 * name, dropped and repeat counts, average and added subject. Each instance also owns a dictionary
 * of CourseSubjectDO entries keyed by string, exposed as stSubjects. ToString and stFullName both
 * build "last first" from the name fields. Clone from DataObjectBase is shallow, so a cloned
 * student shares the same dictionary with the original.
 */
using System;
using System.Collections.Generic;
using DataObject.Base;

namespace DataObject
{
	/// <summary>
	/// Summary description for dsStudent
	/// </summary>	
	[Serializable()]
	public class StudentDO : DataObjectBase
	{
        #region Member Variables
        private string _st_id;
        private string _stGender;
        private string _stFirstName;
        private string _stLastName;
        private string _stStreet;
        private string _stCity;
        private string _stZipCode;
        private string _stMobile;
        private string _stPhone;
        private string _stEmail;
        private string _stContract;
        private string _stBirthPlace;
        private string _stEntering;
        private string _stEgress;
        private DateTime _stBirth;
        private DateTime _stChanged;
        #endregion

        /// <summary>
        /// stDropped and stRepeat are given 0 explicitly, the same value an int would have anyway.
        /// </summary>
        private string _stCourse;
        private int _stDropped = 0;
        private int _stRepeat = 0;
        private string _stAverage;
        private string _stAddSubject;

        public override string ToString()
        {
            // String concatenation treats null as empty, so with no names set this returns a
            // single space rather than null.
            return stLastName+" "+stFirstName;
        }
        #region Default ( Empty ) Class Constructor

        public StudentDO()
		{
		}

		#endregion // End of Default ( Empty ) Class Constructor

		#region Constructor with ID , This may be primary key [If Available]

		// constructor
		public StudentDO( string ID )
		{
			// Only st_id is set; stBirth and stChanged stay DateTime.MinValue, while the subject
			// dictionary is already present and empty.
			this._st_id = ID;
		}
		#endregion

		#region Public Properties
        /// <summary>
        /// Created with each instance, so stSubjects is not null until a caller assigns null
        /// through the setter; adding to it after a shallow Clone also changes the clone.
        /// </summary>
        private Dictionary<string, CourseSubjectDO> _stDrillSubjects = new Dictionary<string, CourseSubjectDO>();
        public Dictionary<string, CourseSubjectDO> stSubjects
        {
            get { return _stDrillSubjects; }
            // Replaces the whole dictionary by storing the caller's reference, so later changes
            // made through that reference show here.
            set { _stDrillSubjects = value; }
        }

        public string st_id
		{
			get{ return _st_id; }
			set{ _st_id = value; }
		}		
		public string stGender
		{
			get{ return _stGender; }
			set{ _stGender = value; }
		}		
		public string stFirstName
		{
			get{ return _stFirstName; }
			set{ _stFirstName = value; }
		}		
		public string stLastName
		{
			get{ return _stLastName; }
			set{ _stLastName = value; }
		}
        public string stFullName
        {
            // Read-only and computed on each get, so it always matches ToString; there is no
            // setter to split a full name back into parts.
            get { return _stLastName + " " + _stFirstName; }
        }
        public string stStreet
		{
			get{ return _stStreet; }
			set{ _stStreet = value; }
		}		
		public string stCity
		{
			get{ return _stCity; }
			set{ _stCity = value; }
		}		
		public string stZipCode
		{
			get{ return _stZipCode; }
			set{ _stZipCode = value; }
		}		
		public string stMobile
		{
			get{ return _stMobile; }
			set{ _stMobile = value; }
		}		
		public string stPhone
		{
			get{ return _stPhone; }
			set{ _stPhone = value; }
		}		
		public string stEmail
		{
			get{ return _stEmail; }
			set{ _stEmail = value; }
		}		
		public string stContract
		{
			get{ return _stContract; }
			set{ _stContract = value; }
		}		
		public string stBirthPlace
		{
			get{ return _stBirthPlace; }
			set{ _stBirthPlace = value; }
		}		
		public string stEntering
		{
			get{ return _stEntering; }
			set{ _stEntering = value; }
		}		
		public string stEgress
		{
			get{ return _stEgress; }
			set{ _stEgress = value; }
		}		
		public DateTime stBirth
		{
			get{ return _stBirth; }
			set{ _stBirth = value; }
		}		
		public DateTime stChanged
		{
			get{ return _stChanged; }
			set{ _stChanged = value; }
		}		

        public int stDropped
        {
            get { return _stDropped; }
            set { _stDropped = value; }
        }
        public int stRepeat
        {
            get { return _stRepeat; }
            set { _stRepeat = value; }
        }
        public string stAverage
        {
            get { return _stAverage; }
            set { _stAverage = value; }
        }
        public string stAddSubject
        {
            get { return _stAddSubject; }
            set { _stAddSubject = value; }
        }
        public string stCourse
        {
            get { return _stCourse; }
            set { _stCourse = value; }
        }
        #endregion // End of Public Properties
    }
}
