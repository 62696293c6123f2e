/*
 * Holds one grade row as plain properties: its own id, links to course, sg_id, subject and
 * student, the grade and its map code as text, an active flag and two timestamps. No logic runs on
 * get or set, so callers must supply consistent values themselves.
 */
using System;
using DataObject.Base;

namespace DataObject
{
	/// <summary>
	/// Summary description for dsGrade
	/// </summary>	
	[Serializable()]
	public class GradeDO : DataObjectBase
	{
		#region Member Variables

		private string _gr_id;
        private string _co_id;
        private string _sg_id;
        private string _su_id;
        private string _st_id;
        /// <summary>
        /// Kept as text, so any value the caller stores is accepted; CertificateDO.ToString shows
        /// how a digit text of this kind is turned into words.
        /// </summary>
        private string _grGrade;
        private string _grMap;
        private string _grActive;
        private DateTime _grDate;
        private DateTime _grChanged;
		#endregion

        #region Default ( Empty ) Class Constructor

        public GradeDO()
		{
		}

		#endregion // End of Default ( Empty ) Class Constructor

		#region Constructor with ID , This may be primary key [If Available]

		// constructor
		public GradeDO( string ID )
		{
			// Only gr_id is set here; grDate and grChanged hold DateTime.MinValue until assigned.
			this._gr_id = ID;
		}
		#endregion

		#region Public Properties

		public string gr_id
		{
			get{ return _gr_id; }
			set{ _gr_id = value; }
		}		
		public string co_id
		{
            get { return _co_id; }
            set { _co_id = value; }
        }
        public string sg_id
        {
            get { return _sg_id; }
            set { _sg_id = value; }
        }
        public string st_id
        {
            get { return _st_id; }
            set { _st_id = value; }
        }
        public string su_id
        {
            get { return _su_id; }
            set { _su_id = value; }
        }
        public string grGrade
        {
            get { return _grGrade; }
            set { _grGrade = value; }
        }
        public string grMap
        {
            get { return _grMap; }
            set { _grMap = value; }
        }
        public string grActive
        {
            get { return _grActive; }
            set { _grActive = value; }
        }
        public DateTime grDate
		{
			get{ return _grDate; }
			set{ _grDate = value; }
		}		
		public DateTime grChanged
		{
			get{ return _grChanged; }
			set{ _grChanged = value; }
		}		
		#endregion // End of Public Properties
	}
}
