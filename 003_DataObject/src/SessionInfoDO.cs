/*
 * Records one session: an id, the user and IP address as text, start and end times and a free-text
 * log, all as unchecked get/set properties.
 */
using System;
using DataObject.Base;

namespace DataObject
{
	/// <summary>
	/// Summary description for dsSessionInfo
	/// </summary>	
	[Serializable()]
	public class SessionInfoDO : DataObjectBase
	{
        #region Member Variables
        private string _se_id;
        private string _seUser;
        private string _seIp;
        private DateTime _seStart;
        /// <summary>
        /// seEnd is a non-nullable DateTime, so an unset end reads as DateTime.MinValue rather than
        /// as an absent value.
        /// </summary>
        private DateTime _seEnd;
        private string _seLog;
        #endregion

        #region Default ( Empty ) Class Constructor

        public SessionInfoDO()
		{
		}

		#endregion // End of Default ( Empty ) Class Constructor

		#region Constructor with ID , This may be primary key [If Available]

		// constructor
		public SessionInfoDO( string ID )
		{
			// Only se_id is set; seLog and the other text fields stay null.
			this._se_id = ID;
		}
		#endregion

		#region Public Properties

		public string se_id
		{
			get{ return _se_id; }
			set{ _se_id = value; }
		}		
		public string seUser
		{
			get{ return _seUser; }
			set{ _seUser = value; }
		}		
		public string seIp
		{
			get{ return _seIp; }
			set{ _seIp = value; }
		}		
		public DateTime seStart
		{
			get{ return _seStart; }
			set{ _seStart = value; }
		}		
		public DateTime seEnd
		{
			get{ return _seEnd; }
			set{ _seEnd = value; }
		}		
		public string seLog
		{
			get{ return _seLog; }
			set{ _seLog = value; }
		}		
		#endregion // End of Public Properties
	}
}
