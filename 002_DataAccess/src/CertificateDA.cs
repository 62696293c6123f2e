/*
 * Reads certificate data by pairing CourseSubject rows with Grade rows and computes grade averages
 * for students. Queries are literal SQL with values passed through SqlValue, run through
 * GetRecordSet and mapped to CertificateDO by the filler methods. Fillers that take a template
 * object copy st_id, co_id and grMap from it and fetch each grade through GradeDA, which costs one
 * extra query per row. The filler without a template reads the grade straight from the joined row.
 * The average methods sum and count grGrade over subjects with csReport 'Z' and grMap 'Zeugnis'.
 */
using System;
using System.Data;
using System.Data.OleDb;

using System.Collections.Generic;

using DataObject;
using DataAccess.Base;

namespace DataAccess
{
	/// <summary>
	/// Summary description for CertificateDA.
	/// </summary>
	public class CertificateDA: DataAccessBase
	{

		/// <summary>
		/// Passed unchanged to every GradeDA that FillGrade creates.
		/// </summary>
		private string strActive;

		public CertificateDA(string sActive)
		{
			this.strActive = sActive;
		}

		private static string SqlValue(string sValue)
		{
			return (sValue == null) ? string.Empty : sValue.Replace("'", "''");
		}

#region fillers

		/// <summary>
		/// Makes one object per row. Subject fields come from the row and student, course and map
		/// from doce. su_id must be set before FillGrade runs, because FillGrade uses it to find
		/// the grade.
		/// </summary>
		private List<CertificateDO> FillListCertificateDO(string sQuery, CertificateDO doce)
		{
			OleDbCommand myOleDbCommand = new OleDbCommand();

			myOleDbCommand.CommandType = CommandType.Text;
			myOleDbCommand.CommandText = sQuery;

			List<CertificateDO> listCertificateDO = new List<CertificateDO>();

			OleDbDataReader objReader = GetRecordSet(myOleDbCommand);

			while (objReader.Read())
			{
				CertificateDO objCertificateDO = new CertificateDO();

				objCertificateDO.st_id = doce.st_id;
				objCertificateDO.co_id = doce.co_id;
				objCertificateDO.su_id = Convert.ToString(objReader["su_id"]);
				objCertificateDO.csSubjectAlias = Convert.ToString(objReader["csSubjectAlias"]);
				objCertificateDO.csSubjectKey = Convert.ToString(objReader["csSubjectKey"]);
				objCertificateDO.csElective = Convert.ToString(objReader["csElective"]);
				objCertificateDO.csReport = Convert.ToString(objReader["csReport"]);
				objCertificateDO.csExam = Convert.ToString(objReader["csExam"]);
				objCertificateDO.csPlace = Convert.ToString(objReader["csPlace"]);
				objCertificateDO.grMap = doce.grMap;
				objCertificateDO.grGrade = FillGrade(objCertificateDO);

				listCertificateDO.Add(objCertificateDO);
			}

			objReader.Close();

			return listCertificateDO;
		}

		/// <summary>
		/// Takes every value, including grGrade and grMap, from the joined row, and leaves su_id
		/// empty.
		/// </summary>
		private List<CertificateDO> FillListCertificateDO(string sQuery)
		{
			OleDbCommand myOleDbCommand = new OleDbCommand();

			myOleDbCommand.CommandType = CommandType.Text;
			myOleDbCommand.CommandText = sQuery;

			List<CertificateDO> listCertificateDO = new List<CertificateDO>();

			OleDbDataReader objReader = GetRecordSet(myOleDbCommand);

			while (objReader.Read())
			{
				CertificateDO objCertificateDO = new CertificateDO();

				objCertificateDO.st_id = Convert.ToString(objReader["st_id"]);
				objCertificateDO.co_id = Convert.ToString(objReader["co_id"]);				
				objCertificateDO.su_id = "";
				objCertificateDO.csSubjectAlias = Convert.ToString(objReader["csSubjectAlias"]);
				objCertificateDO.csSubjectKey = Convert.ToString(objReader["csSubjectKey"]);
				objCertificateDO.csElective = Convert.ToString(objReader["csElective"]);
				objCertificateDO.csReport = Convert.ToString(objReader["csReport"]);
				objCertificateDO.csExam = Convert.ToString(objReader["csExam"]);
				objCertificateDO.csPlace = Convert.ToString(objReader["csPlace"]);
				objCertificateDO.grGrade = Convert.ToString(objReader["grGrade"]);
				objCertificateDO.grMap = Convert.ToString(objReader["grMap"]);

				listCertificateDO.Add(objCertificateDO);
			}

			objReader.Close();

			return listCertificateDO;
		}

		/// <summary>
		/// Returns null when no row matches. With several rows each one replaces the last, so the
		/// final row wins.
		/// </summary>
		private CertificateDO FillObjectCertificateDO(string sQuery, CertificateDO doce)
		{
			CertificateDO objCertificateDO = null;

			OleDbCommand myOleDbCommand = new OleDbCommand();

			myOleDbCommand.CommandType = CommandType.Text;
			myOleDbCommand.CommandText = sQuery;

			OleDbDataReader objReader = GetRecordSet(myOleDbCommand);

			while (objReader.Read())
			{
				objCertificateDO = new CertificateDO();

				objCertificateDO.st_id = doce.st_id;
				objCertificateDO.co_id = doce.co_id;
				objCertificateDO.su_id = Convert.ToString(objReader["su_id"]);
				objCertificateDO.csSubjectAlias = Convert.ToString(objReader["csSubjectAlias"]);
				objCertificateDO.csSubjectKey = Convert.ToString(objReader["csSubjectKey"]);
				objCertificateDO.csElective = Convert.ToString(objReader["csElective"]);
				objCertificateDO.csReport = Convert.ToString(objReader["csReport"]);
				objCertificateDO.csExam = Convert.ToString(objReader["csExam"]);
				objCertificateDO.csPlace = Convert.ToString(objReader["csPlace"]);
				objCertificateDO.grMap = doce.grMap;
				objCertificateDO.grGrade = FillGrade(objCertificateDO);
			}

			objReader.Close();

			return objCertificateDO;
		}

		/// <summary>
		/// Builds a GradeDO key from the four identifying fields, asks a new GradeDA for the
		/// matching record, and returns its grGrade.
		/// </summary>
		private string FillGrade(CertificateDO cedo)
		{
			GradeDA objGradeDA = new GradeDA(strActive);
			GradeDO gdo = new GradeDO();
			
			gdo.st_id = cedo.st_id;
			gdo.co_id = cedo.co_id;
			gdo.su_id = cedo.su_id;
			gdo.grMap = cedo.grMap;
						
			gdo = objGradeDA.SelectByObjectIDs(gdo);

			return gdo.grGrade;
		}
#endregion

	// SQL - Query - basics
	private string sqlSelect = "select su_id, csSubjectAlias, csSubjectKey, csPlace, csElective,csReport,csExam from CourseSubject" ;
	/// <summary>
	/// Names both tables without a join condition, so every caller must append
	/// Grade.co_id=CourseSubject.co_id and Grade.su_id=CourseSubject.su_id to pair the rows.
	/// </summary>
	private string sqlJoinSelect = "select Grade.su_id, csSubjectAlias, csSubjectKey, csPlace, csElective,csReport,csExam, Grade.co_id,st_id, grGrade, grMap from Grade, CourseSubject";
		
	// grade notation for an average
	public string GetGradeNotation(double dAverage)
	{
		// The branches are tested in order, so each upper bound is inclusive. For example 1.5
		// gives "sehr gut", 2.5 gives "gut" and 2.51 gives "befriedigend". Anything up to 0.9,
		// including 0 for "no grades", gives "nicht vorhanden", and anything above 4.5 gives
		// "nicht ausreichend".
		if (dAverage <= 0.9)
		{
			return "nicht vorhanden";
		}
		else if (dAverage <= 1.5)
		{
			return "sehr gut";
		}
		else if (dAverage > 1.5 && dAverage <= 2.5)
		{
			return "gut";
		}
		else if (dAverage > 2.5 && dAverage <= 3.5)
		{
			return "befriedigend";
		}
		else if (dAverage > 3.5 && dAverage <= 4.5)
		{
			return "ausreichend";
		}
		else
		{
			return "nicht ausreichend";
		}
	}

	public string GetGradeNotation(string sAverage)
	{
		if (string.IsNullOrEmpty(sAverage))
		{
			return "nicht vorhanden";
		}
		else
		{
			return GetGradeNotation(Convert.ToDouble(sAverage));
		}
	}

#region certificate - drillgrades

	/// <summary>
	/// The student id fills both {0} slots, so only Zeugnis grades for subjects listed for that
	/// same student in StudentSubject count. For example, grades 2 and 3 give S=5 and A=2, so the
	/// result is 2.5.
	/// </summary>
	public double SelectDrillAverageByStudentID(string st_id)
	{
		double dGradesSum = 0;
		double dGradesCount = 0;

		string sSQL = "select Sum(grGrade) AS S, Count(grGrade) AS A from Grade where st_id='{0}' and grMap='Zeugnis' and su_id in (select su_id from StudentSubject where st_id='{0}')";
		OleDbCommand myOleDbCommand = new OleDbCommand();

		myOleDbCommand.CommandType = CommandType.Text;
		myOleDbCommand.CommandText = string.Format(sSQL, SqlValue(st_id));

		OleDbDataReader objReader = GetRecordSet(myOleDbCommand);

		// An aggregate without GROUP BY yields one row, and Sum is null when no grade matches,
		// which is why each value is checked for DBNull.
		if (objReader.HasRows)
		{
			objReader.Read();
			
			dGradesSum = Convert.IsDBNull(objReader["S"]) ? 0 : Convert.ToDouble(objReader["S"]);
			dGradesCount = Convert.IsDBNull(objReader["A"]) ? 0 : Convert.ToDouble(objReader["A"]);
		}

		objReader.Close();

		// A zero sum or count returns 0, which GetGradeNotation reports as "nicht vorhanden"; this
		// also keeps the division from dividing by zero.
		if (dGradesSum > 0 && dGradesCount > 0)
		{
			return dGradesSum / dGradesCount;
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// Covers only the elective group named by cedo.csElective. It returns "sum#count" rather than
	/// a quotient so the caller can combine groups, e.g. grades 2 and 3 give "5#2". With no grades
	/// it returns an empty string.
	/// </summary>
	public string SelectElectiveAverageByStudentIDCourseID(CertificateDO cedo)
	{
		double dGradesSum = 0;
		double dGradesCount = 0;

		string sSQL1 = "select su_id from CourseSubject where co_id ='" + SqlValue(cedo.co_id) + "' and csReport ='Z' and csElective ='" + SqlValue(cedo.csElective) + "'";

		string sSQL2 = "select Sum(grGrade) as S, Count(grGrade) as A from Grade where grMap='Zeugnis' and st_id='" + SqlValue(cedo.st_id) + "' and su_id in ({0})";

		OleDbCommand myOleDbCommand = new OleDbCommand();

		myOleDbCommand.CommandType = CommandType.Text;
		// The subject query becomes the IN list of the grade query, so both run as one statement.
		myOleDbCommand.CommandText = string.Format(sSQL2, sSQL1);

		OleDbDataReader objReader = GetRecordSet(myOleDbCommand);

		if (objReader.HasRows)
		{
			objReader.Read();
			dGradesSum = Convert.IsDBNull(objReader["S"]) ? 0 : Convert.ToDouble(objReader["S"]);
			dGradesCount = Convert.IsDBNull(objReader["A"]) ? 0 : Convert.ToDouble(objReader["A"]);
		}

		objReader.Close();

		if (dGradesSum > 0 && dGradesCount > 0)
		{
			return string.Format("{0}#{1}", dGradesSum, dGradesCount);
		}
		else
		{
			return "";
		}
	}

	/// <summary>
	/// First sums the subjects with an empty csElective. When bAddElective is set and
	/// cedo.csElective is not empty, it adds the sum and count of that elective group before
	/// dividing. For example, S=10, A=4 plus elective S=3, A=1 gives 13/5 = 2.6.
	/// </summary>
	public double SelectAverageByStudentIDCourseID(CertificateDO cedo, bool bAddElective)
	{
		double dGradesSum = 0;
		double dGradesCount = 0;

		string sSQL1 = "select su_id from CourseSubject where co_id ='" + SqlValue(cedo.co_id) + "' and csReport ='Z' and csElective =''";

		string sSQL2 = "select Sum(grGrade) as S, Count(grGrade) as A from Grade where grMap='Zeugnis' and st_id='" + SqlValue(cedo.st_id) + "' and su_id in ({0})";

		OleDbCommand myOleDbCommand = new OleDbCommand();

		myOleDbCommand.CommandType = CommandType.Text;
		myOleDbCommand.CommandText = string.Format(sSQL2, sSQL1);

		OleDbDataReader objReader = GetRecordSet(myOleDbCommand);

		if (objReader.HasRows)
		{
			objReader.Read();

			dGradesSum = Convert.IsDBNull(objReader["S"]) ? 0 : Convert.ToDouble(objReader["S"]);
			dGradesCount = Convert.IsDBNull(objReader["A"]) ? 0 : Convert.ToDouble(objReader["A"]);
		}

		objReader.Close();

		// add elective:

		if (bAddElective && cedo.csElective != "")
		{
			string sSQL1e = "select su_id from CourseSubject where co_id ='" + SqlValue(cedo.co_id) + "' and csReport ='Z' and csElective ='" + SqlValue(cedo.csElective) + "'";

			// Reuses the same command with new text; the first reader is already closed at this
			// point.
			myOleDbCommand.CommandText = string.Format(sSQL2, sSQL1e);

			objReader = GetRecordSet(myOleDbCommand);

			if (objReader.HasRows)
			{
				objReader.Read();

				dGradesSum += Convert.IsDBNull(objReader["S"]) ? 0 : Convert.ToDouble(objReader["S"]);
				dGradesCount += Convert.IsDBNull(objReader["A"]) ? 0 : Convert.ToDouble(objReader["A"]);
			}

			objReader.Close();
		}

		if (dGradesSum > 0 && dGradesCount > 0)
		{
			return dGradesSum / dGradesCount;
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// Like SelectAverageByStudentIDCourseID but returns "sum#count", and its base set covers both
	/// the empty and the 'B' elective groups.
	/// </summary>
	public string SelectSumCountByStudentIDCourseID(CertificateDO cedo, bool bAddElective)
	{
		double dGradesSum = 0;
		double dGradesCount = 0;

		string sSQL1 = "select su_id from CourseSubject where co_id ='" + SqlValue(cedo.co_id) + "' and csReport ='Z' and (csElective ='' or csElective ='B')";

		string sSQL2 = "select Sum(grGrade) as S, Count(grGrade) as A from Grade where grMap='Zeugnis' and st_id='" + SqlValue(cedo.st_id) + "' and su_id in ({0})";

		OleDbCommand myOleDbCommand = new OleDbCommand();

		myOleDbCommand.CommandType = CommandType.Text;
		myOleDbCommand.CommandText = string.Format(sSQL2, sSQL1);

		OleDbDataReader objReader = GetRecordSet(myOleDbCommand);

		if (objReader.HasRows)
		{
			objReader.Read();

			dGradesSum = Convert.IsDBNull(objReader["S"]) ? 0 : Convert.ToDouble(objReader["S"]);
			dGradesCount = Convert.IsDBNull(objReader["A"]) ? 1 : Convert.ToDouble(objReader["A"]);
		}

		objReader.Close();

		// add elective:

		if (bAddElective && cedo.csElective != "")
		{
			string sSQL1e = "select su_id from CourseSubject where co_id ='" + SqlValue(cedo.co_id) + "' and csReport ='Z' and csElective ='" + SqlValue(cedo.csElective) + "'";

			string sSQL2e = "select Sum(grGrade) as S, Count(grGrade) as A from Grade where grMap='Zeugnis' and st_id='" + SqlValue(cedo.st_id) + "' and su_id in ({0})";

			myOleDbCommand.CommandText = string.Format(sSQL2e, sSQL1e);

			objReader = GetRecordSet(myOleDbCommand);

			if (objReader.HasRows)
			{
				objReader.Read();

				double dGradesSumEl = Convert.IsDBNull(objReader["S"]) ? 0 : Convert.ToDouble(objReader["S"]);

				// The elective count is added only when its sum is positive, so a group without
				// grades adds nothing. For example, base "10#4" plus elective S=3, A=1 gives
				// "13#5".
				if (dGradesSumEl > 0)
				{
					dGradesSum += dGradesSumEl;
					dGradesCount += Convert.IsDBNull(objReader["A"]) ? 0 : Convert.ToDouble(objReader["A"]);
				}
			}

			objReader.Close();
		}

		if (dGradesSum > 0 && dGradesCount > 0)
		{
			return string.Format("{0}#{1}", dGradesSum, dGradesCount);
		}
		else
		{
			return "";
		}
	}

#endregion

#region certificate - selects
    
	// Course-Subject
	public CertificateDO SelectSubjectByCourseIDSubjectID(CertificateDO objCeDo)
	{
		// Returns null when the course has no reported subject with this su_id.
		string sSQL = sqlSelect + 
						" where co_id='" + SqlValue(objCeDo.co_id) + "'" +
						" and su_id='" + SqlValue(objCeDo.su_id) + "'" +
						" and csReport='Z' order by csPlace";
		
		return FillObjectCertificateDO(sSQL, objCeDo);
	}

	// Course-Subjects
	public List<CertificateDO> SelectSubjectsByCourseID(CertificateDO objCeDo)
	{

		string sSQL;

		// Without a subject key it returns every reported subject of the course in csPlace order.
		// With a key it keeps only that key's subjects and orders them by csSubjectShortCut.
		if (string.IsNullOrEmpty(objCeDo.csSubjectKey))
		{
			sSQL = sqlSelect + " where co_id='" + SqlValue(objCeDo.co_id) + "' and csReport='Z' order by csPlace";
		}
		else
		{
			sSQL = sqlSelect + " where co_id='" + SqlValue(objCeDo.co_id) + "' and csSubjectKey='" + SqlValue(objCeDo.csSubjectKey) + "' and csReport='Z' order by csSubjectShortCut";
		}

		return FillListCertificateDO(sSQL, objCeDo);
	}

	// Grade - Joined CourseSubject
	public CertificateDO SelectAEGradesByStudentIDCourseIDSubjectAlias(CertificateDO cedo)
	{
		// Fetches the 'AE' grade row for one subject alias. Because the single-object filler is
		// used, the grade is looked up again through FillGrade with cedo.grMap rather than read
		// from the joined row.
		string sSQL = sqlJoinSelect + " where Grade.co_id=CourseSubject.co_id and Grade.su_id=CourseSubject.su_id and Grade.co_id='" + SqlValue(cedo.co_id) + "' and csReport = 'Z'"; 
																
		sSQL += " and st_id ='" + SqlValue(cedo.st_id) +	"' and grMap='AE' and csSubjectAlias='" + SqlValue(cedo.csSubjectAlias) + "'";

		return FillObjectCertificateDO(sSQL, cedo);
	}

	// Joined CourseSubject - with filter for specific map
	public List<CertificateDO> SelectByStudentIDMap(CertificateDO objCertificateDO)
	{
		// Returns all reported subjects of one student for the given map, with grades taken from
		// the joined rows.
		string sSQL = sqlJoinSelect + " where Grade.co_id=CourseSubject.co_id and Grade.su_id=CourseSubject.su_id";

		sSQL += " and csReport='Z' and st_id ='" + SqlValue(objCertificateDO.st_id) + "' and grMap='" + SqlValue(objCertificateDO.grMap) + "'";
		
		return FillListCertificateDO(sSQL);
	}

	// Joined CourseSubject - with filter for map
	public List<CertificateDO> SelectByMap(CertificateDO objCertificateDO)
	{
		// Same join filtered only by map, so it spans all students and courses.
		string sSQL = sqlJoinSelect + " where Grade.co_id=CourseSubject.co_id and Grade.su_id=CourseSubject.su_id and grMap='" + SqlValue(objCertificateDO.grMap) + "'";
		sSQL += " and CourseSubject.csReport='Z'";			

		return FillListCertificateDO(sSQL);
	}

	public List<CertificateDO> SelectAll()
	{
		// The unfiltered join of every reported subject with its grades.
		string sSQL = sqlJoinSelect + " where Grade.co_id=CourseSubject.co_id and Grade.su_id=CourseSubject.su_id and CourseSubject.csReport='Z'";

		return FillListCertificateDO(sSQL);
	}
#endregion
	}
}
