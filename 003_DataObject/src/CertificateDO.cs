/*
 * Carries one row of certificate data for a student in a course subject: ids, the subject alias
 * and key, elective, exam, report and place flags held as text, and the grade with its map code.
 * ToString turns a numeric grade into its word text. The two string arrays are fixed lists of
 * certificate type and case names. No property checks its value, and each one accepts any string,
 * including null.
 */
using System;
using DataObject.Base;

namespace DataObject
{
	/// <summary>
	/// Summary description for dsCertificates
	/// </summary>	
	[Serializable()]
	public class CertificateDO : DataObjectBase
	{
        #region Member Variables
        private string _st_id;
        private string _co_id;
        private string _su_id;
        private string _csSubjectAlias;
        private string _csSubjectKey;
        private string _csElective;
        private string _csExam;
        private string _csReport;
        private string _csPlace;
        private string _grGrade;
        private string _grMap;
        #endregion

        public override string ToString()
        {
            // Null becomes an empty string and surrounding spaces are dropped before comparing, so
            // a stored " 3 " still matches "3".
            string grGrade = (this.grGrade ?? string.Empty).Trim(); // the stored grade stays as it is
            if (grGrade == "1")
                return "sehr gut";
            else if (grGrade == "2")
                return "gut";
            else if (grGrade == "3")
                return "befriedigend";
            else if (grGrade == "4")
                return "ausreichend";
            else if (grGrade == "5")
                return "mangelhaft";
            else if (grGrade == "6")
                return "ungenügend";
            // Any other value, such as "2.5" or "", comes back trimmed rather than translated into
            // words.
            return grGrade;
        }
        /// <summary>
        /// Each instance builds its own copies of these arrays, but a Clone made by MemberwiseClone
        /// shares them with the source, so changing an element through one object shows in the
        /// other.
        /// </summary>
        public string[] CerType = { "Exam", "Year", "HalfYear", "Repeat", "Cover", "Official", "Highschool", "None" };
        public string[] CerTypeCase={"Englisch","Mathematk","","None"};

        #region Default ( Empty ) Class Constructor

        public CertificateDO()
    {
        }

        #endregion // End of Default ( Empty ) Class Constructor

        #region Public Properties

        public string st_id
        {
            get { return _st_id; }
            set { _st_id = value; }
        }
        public string co_id
        {
            get { return _co_id; }
            set { _co_id = value; }
        }
        public string su_id
        {
            get { return _su_id; }
            set { _su_id = value; }
        }
        public string csSubjectAlias
        {
            get { return _csSubjectAlias; }
            set { _csSubjectAlias = value; }
        }
        public string csSubjectKey
        {
            get { return _csSubjectKey; }
            set { _csSubjectKey = value; }
        }
        public string csElective
        {
            get { return _csElective; }
            set { _csElective = value; }
        }
        public string csExam
        {
            get { return _csExam; }
            set { _csExam = value; }
        }
        public string csReport
        {
            get { return _csReport; }
            set { _csReport = value; }
        }
        public string csPlace
        {
            get { return _csPlace; }
            set { _csPlace = value; }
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
        #endregion // End of Public Properties
    }
}
