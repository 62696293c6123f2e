/*
 * Reads and writes student records in the Student table and keeps each student's course and
 * subject link rows in step with them. All SQL is built as text, and every quoted value passes
 * through Escape first. The full loaders map each Student row to a StudentDO and then run three
 * more lookups per student: the active StudentCourse values, the course id and alias, and a
 * subject dictionary built through StudentSubjectDA and CourseSubjectDA. Insert and Update write
 * the Student row first, and only when exactly one row was affected do they rewrite the course and
 * subject links. The strActive value passed to the constructor filters StudentCourse queries and
 * is handed to every helper data-access object this class creates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;

using DataAccess.Base;
using DataObject;
using DataObject.Base;


using log4net;

namespace DataAccess
{
  /// <summary>
  /// Each public method builds its own command and query. The shared state is limited to the
  /// strActive value and the constant column lists at the end of the class.
  /// </summary>
  public class StudentDA : DataAccessBase
  {
    // Helper

    private static string Escape(string sValue)
    {
      // Doubles every single quote so the value stays inside the surrounding '...' literal. For
      // example, O'Brien becomes O''Brien. A null input returns null, and C# concatenates null as
      // empty text, so a null property is written as ''.
      return ( sValue == null ? null : sValue.Replace("'", "''") );
    }

    /// <summary>
    /// Runs a query that must return every column in sqlSelect and turns each row into a fully
    /// enriched StudentDO. For N rows this issues N course-info queries, N course queries and N
    /// subject lookups on top of the main query.
    /// </summary>
    private List<StudentDO> FillListStudentDO(string sQuery)
    {
      List<StudentDO> lstStudentDO = new List<StudentDO>();

      OleDbCommand objDbCommand = new OleDbCommand();
      objDbCommand.CommandType = CommandType.Text;
      objDbCommand.CommandText = sQuery;

      // The helpers called inside the loop open their own readers while this reader is still open.
      // This reader is closed only after the last row has been enriched.
      OleDbDataReader objDataReader = GetRecordSet(objDbCommand);
      while ( objDataReader.Read() )
      {
        StudentDO objStudentDO = new StudentDO();

        // Unlike the other text columns, st_id is converted without a DBNull check.
        objStudentDO.st_id = Convert.ToString(objDataReader["st_id"]);
        objStudentDO.stGender = ( Convert.IsDBNull(objDataReader["stGender"]) ? String.Empty : Convert.ToString(objDataReader["stGender"]) );
        objStudentDO.stFirstName = ( Convert.IsDBNull(objDataReader["stFirstName"]) ? String.Empty : Convert.ToString(objDataReader["stFirstName"]) );
        objStudentDO.stLastName = ( Convert.IsDBNull(objDataReader["stLastName"]) ? String.Empty : Convert.ToString(objDataReader["stLastName"]) );
        objStudentDO.stStreet = ( Convert.IsDBNull(objDataReader["stStreet"]) ? String.Empty : Convert.ToString(objDataReader["stStreet"]) );
        objStudentDO.stCity = ( Convert.IsDBNull(objDataReader["stCity"]) ? String.Empty : Convert.ToString(objDataReader["stCity"]) );
        objStudentDO.stZipCode = ( Convert.IsDBNull(objDataReader["stZipCode"]) ? String.Empty : Convert.ToString(objDataReader["stZipCode"]) );
        objStudentDO.stMobile = ( Convert.IsDBNull(objDataReader["stMobile"]) ? String.Empty : Convert.ToString(objDataReader["stMobile"]) );
        objStudentDO.stPhone = ( Convert.IsDBNull(objDataReader["stPhone"]) ? String.Empty : Convert.ToString(objDataReader["stPhone"]) );
        objStudentDO.stEmail = ( Convert.IsDBNull(objDataReader["stEmail"]) ? String.Empty : Convert.ToString(objDataReader["stEmail"]) );
        objStudentDO.stContract = ( Convert.IsDBNull(objDataReader["stContract"]) ? String.Empty : Convert.ToString(objDataReader["stContract"]) );
        objStudentDO.stBirthPlace = ( Convert.IsDBNull(objDataReader["stBirthPlace"]) ? String.Empty : Convert.ToString(objDataReader["stBirthPlace"]) );
        objStudentDO.stEntering = ( Convert.IsDBNull(objDataReader["stEntering"]) ? String.Empty : Convert.ToString(objDataReader["stEntering"]) );
        objStudentDO.stEgress = ( Convert.IsDBNull(objDataReader["stEgress"]) ? String.Empty : Convert.ToString(objDataReader["stEgress"]) );
        // A null birth or change date becomes the current time, so after loading, a null date
        // cannot be told apart from a date of today.
        objStudentDO.stBirth = ( Convert.IsDBNull(objDataReader["stBirth"]) ? DateTime.Now : Convert.ToDateTime(objDataReader["stBirth"]) );
        objStudentDO.stChanged = ( Convert.IsDBNull(objDataReader["stChanged"]) ? DateTime.Now : Convert.ToDateTime(objDataReader["stChanged"]) );

        // All three enrichment calls rely on st_id having been set above. Each call only
        // overwrites the fields it finds rows for.
        GetStudentInfoFromCourse(objStudentDO);
        GetStudentCourse(objStudentDO);
        GetStudentSubjects(objStudentDO);

        lstStudentDO.Add(objStudentDO);
      }
      objDataReader.Close();

      return lstStudentDO;
    }

    /// <summary>
    /// Produces the same objects as the one-argument overload, including the three enrichment calls
    /// for each row.
    /// </summary>
    private List<StudentDO> FillListStudentDO(string sQuery, bool bSubjectName)
    {
      StudentCourseDA objDA = new StudentCourseDA(strActive);
      List<StudentDO> lstStudentDO = new List<StudentDO>();

      OleDbCommand objDbCommand = new OleDbCommand();
      objDbCommand.CommandType = CommandType.Text;
      objDbCommand.CommandText = sQuery;

      OleDbDataReader objDataReader = GetRecordSet(objDbCommand);
      while ( objDataReader.Read() )
      {
        StudentDO objStudentDO = new StudentDO();

        objStudentDO.st_id = Convert.ToString(objDataReader["st_id"]);
        objStudentDO.stGender = (Convert.IsDBNull(objDataReader["stGender"]) ? String.Empty : Convert.ToString(objDataReader["stGender"]));
        objStudentDO.stFirstName = (Convert.IsDBNull(objDataReader["stFirstName"]) ? String.Empty : Convert.ToString(objDataReader["stFirstName"]));
        objStudentDO.stLastName = (Convert.IsDBNull(objDataReader["stLastName"]) ? String.Empty : Convert.ToString(objDataReader["stLastName"]));
        objStudentDO.stStreet = (Convert.IsDBNull(objDataReader["stStreet"]) ? String.Empty : Convert.ToString(objDataReader["stStreet"]));
        objStudentDO.stCity = ( Convert.IsDBNull(objDataReader["stCity"]) ? String.Empty : Convert.ToString(objDataReader["stCity"]) );
        objStudentDO.stZipCode = ( Convert.IsDBNull(objDataReader["stZipCode"]) ? String.Empty : Convert.ToString(objDataReader["stZipCode"]) );
        objStudentDO.stMobile = (Convert.IsDBNull(objDataReader["stMobile"]) ? String.Empty : Convert.ToString(objDataReader["stMobile"]));
        objStudentDO.stPhone = ( Convert.IsDBNull(objDataReader["stPhone"]) ? String.Empty : Convert.ToString(objDataReader["stPhone"]) );
        objStudentDO.stEmail = (Convert.IsDBNull(objDataReader["stEmail"]) ? String.Empty : Convert.ToString(objDataReader["stEmail"]));
        objStudentDO.stContract = ( Convert.IsDBNull(objDataReader["stContract"]) ? String.Empty : Convert.ToString(objDataReader["stContract"]) );
        objStudentDO.stBirthPlace = (Convert.IsDBNull(objDataReader["stBirthPlace"]) ? String.Empty : Convert.ToString(objDataReader["stBirthPlace"]));
        objStudentDO.stEntering = (Convert.IsDBNull(objDataReader["stEntering"]) ? String.Empty : Convert.ToString(objDataReader["stEntering"]));
        objStudentDO.stEgress = (Convert.IsDBNull(objDataReader["stEgress"]) ? String.Empty : Convert.ToString(objDataReader["stEgress"]));
        objStudentDO.stBirth = ( Convert.IsDBNull(objDataReader["stBirth"]) ? DateTime.Now : Convert.ToDateTime(objDataReader["stBirth"]) );
        objStudentDO.stChanged = ( Convert.IsDBNull(objDataReader["stChanged"]) ? DateTime.Now : Convert.ToDateTime(objDataReader["stChanged"]) );

        GetStudentInfoFromCourse(objStudentDO);
        GetStudentCourse(objStudentDO);
        GetStudentSubjects(objStudentDO);

        lstStudentDO.Add(objStudentDO);
      }
      objDataReader.Close();

      return lstStudentDO;
    }

    /// <summary>
    /// Returns null when the query matches no row. If several rows match, each pass creates a new
    /// object, so the last row read is the one returned.
    /// </summary>
    private StudentDO FillObjectStudentDO(string sQuery, bool bSubjectName = false)
    {
      StudentDO objStudentDO = null;

      OleDbCommand objDbCommand = new OleDbCommand();
      objDbCommand.CommandType = CommandType.Text;
      objDbCommand.CommandText = sQuery;

      OleDbDataReader objDataReader = GetRecordSet(objDbCommand);
      while ( objDataReader.Read() )
      {
        objStudentDO = new StudentDO();

        // Here st_id is DBNull-checked, so a null id loads as an empty string rather than going
        // through Convert.
        objStudentDO.st_id = ( Convert.IsDBNull(objDataReader["st_id"]) ? String.Empty : Convert.ToString(objDataReader["st_id"]) );
        objStudentDO.stGender = ( Convert.IsDBNull(objDataReader["stGender"]) ? String.Empty : Convert.ToString(objDataReader["stGender"]) );
        objStudentDO.stFirstName = ( Convert.IsDBNull(objDataReader["stFirstName"]) ? String.Empty : Convert.ToString(objDataReader["stFirstName"]) );
        objStudentDO.stLastName = ( Convert.IsDBNull(objDataReader["stLastName"]) ? String.Empty : Convert.ToString(objDataReader["stLastName"]) );
        objStudentDO.stStreet = ( Convert.IsDBNull(objDataReader["stStreet"]) ? String.Empty : Convert.ToString(objDataReader["stStreet"]) );
        objStudentDO.stCity = ( Convert.IsDBNull(objDataReader["stCity"]) ? String.Empty : Convert.ToString(objDataReader["stCity"]) );
        objStudentDO.stZipCode = ( Convert.IsDBNull(objDataReader["stZipCode"]) ? String.Empty : Convert.ToString(objDataReader["stZipCode"]) );
        objStudentDO.stMobile = ( Convert.IsDBNull(objDataReader["stMobile"]) ? String.Empty : Convert.ToString(objDataReader["stMobile"]) );
        objStudentDO.stPhone = ( Convert.IsDBNull(objDataReader["stPhone"]) ? String.Empty : Convert.ToString(objDataReader["stPhone"]) );
        objStudentDO.stEmail = ( Convert.IsDBNull(objDataReader["stEmail"]) ? String.Empty : Convert.ToString(objDataReader["stEmail"]) );
        objStudentDO.stContract = ( Convert.IsDBNull(objDataReader["stContract"]) ? String.Empty : Convert.ToString(objDataReader["stContract"]) );
        objStudentDO.stBirthPlace = ( Convert.IsDBNull(objDataReader["stBirthPlace"]) ? String.Empty : Convert.ToString(objDataReader["stBirthPlace"]) );
        objStudentDO.stEntering = ( Convert.IsDBNull(objDataReader["stEntering"]) ? String.Empty : Convert.ToString(objDataReader["stEntering"]) );
        objStudentDO.stEgress = ( Convert.IsDBNull(objDataReader["stEgress"]) ? String.Empty : Convert.ToString(objDataReader["stEgress"]) );
        objStudentDO.stBirth = ( Convert.IsDBNull(objDataReader["stBirth"]) ? DateTime.Now : Convert.ToDateTime(objDataReader["stBirth"]) );
        objStudentDO.stChanged = ( Convert.IsDBNull(objDataReader["stChanged"]) ? DateTime.Now : Convert.ToDateTime(objDataReader["stChanged"]) );

        GetStudentInfoFromCourse(objStudentDO);
        GetStudentCourse(objStudentDO);
        GetStudentSubjects(objStudentDO);
      }
      objDataReader.Close();

      return objStudentDO;
    }

    /// <summary>
    /// Copies the repeat, dropped, average and add-subject values from the student's StudentCourse
    /// row under the active value. If several rows match, the last one wins. If none match, the
    /// four fields keep whatever the object already held.
    /// </summary>
    private void GetStudentInfoFromCourse(StudentDO objStudentDO)
    {
      string strQuery = "select scRepeat,scDropped,scAverage,scAddSubject from StudentCourse where st_id='" + Escape(objStudentDO.st_id) + "' and scActive='" + Escape(strActive) + "'";

      OleDbCommand objDbCommand = new OleDbCommand();
      objDbCommand.CommandType = CommandType.Text;
      objDbCommand.CommandText = strQuery;

      OleDbDataReader objDataReader = GetRecordSet(objDbCommand);
      while ( objDataReader.Read() )
      {
        // Null counters load as 0. Null average and add-subject values load as "#####", the same
        // placeholder that InsertStudentCourse and UpdateStudentCourse write back for empty
        // values.
        objStudentDO.stRepeat = ( Convert.IsDBNull(objDataReader["scRepeat"]) ? (Int16)0 : Convert.ToInt16(objDataReader["scRepeat"]) );
        objStudentDO.stDropped = ( Convert.IsDBNull(objDataReader["scDropped"]) ? (Int16)0 : Convert.ToInt16(objDataReader["scDropped"]) );
        objStudentDO.stAverage = ( Convert.IsDBNull(objDataReader["scAverage"])  ? "#####" : Convert.ToString(objDataReader["scAverage"]) );
        objStudentDO.stAddSubject = ( Convert.IsDBNull(objDataReader["scAddSubject"]) ? "#####" : Convert.ToString(objDataReader["scAddSubject"]) );
      }
      objDataReader.Close();
    }

    /// <summary>
    /// Finds the course linked to the student under the active value and stores its alias in
    /// stCourse and its id in Tag. The course insert and update methods later read Tag as the
    /// course id.
    /// </summary>
    private void GetStudentCourse(StudentDO objStudentDO)
    {
       string strQuery = "select co_id,coAlias from Course";
       strQuery += " where co_id in (select co_id from StudentCourse where scActive='" + Escape(strActive) + "' and st_id='" + Escape(objStudentDO.st_id) + "')";

       OleDbCommand objDbCommand = new OleDbCommand();
       objDbCommand.CommandType = CommandType.Text;
       objDbCommand.CommandText = strQuery;

       OleDbDataReader objDataReader = GetRecordSet(objDbCommand);
       while ( objDataReader.Read() )
       {
        // With more than one linked course, the last row read decides stCourse and Tag. With none,
        // both fields keep their previous values.
        objStudentDO.stCourse = ( Convert.IsDBNull(objDataReader["coAlias"]) ? String.Empty : Convert.ToString(objDataReader["coAlias"]) );
        objStudentDO.Tag = ( Convert.IsDBNull(objDataReader["co_id"]) ? String.Empty : Convert.ToString(objDataReader["co_id"]) );
      }
       objDataReader.Close();
    }

    /// <summary>
    /// Replaces stSubjects with a new dictionary keyed by the course-subject alias. Each
    /// StudentSubject row of the student is resolved to its CourseSubject by course id and subject
    /// id.
    /// </summary>
    private void GetStudentSubjects(StudentDO stdo)
    {
      // COURSESUBJECTS
      CourseSubjectDA objCourseSubjectDA = new CourseSubjectDA(strActive);

      // STUDENTSUBJECTS
      StudentSubjectDA objStudentSubjectDA = new StudentSubjectDA(strActive);
      // The subject rows are selected by student id only.
      List<StudentSubjectDO> lstStudentSubjectDO = objStudentSubjectDA.SelectByStudentID(stdo.st_id);

      // The dictionary is always replaced, so a student without subject rows ends up with an empty
      // dictionary rather than a null one.
      stdo.stSubjects = new Dictionary<string, CourseSubjectDO>();
      foreach ( StudentSubjectDO objStudentSubjectDO in lstStudentSubjectDO )
      {
        CourseSubjectDO objCourseSubjectDO = new CourseSubjectDO();
        objCourseSubjectDO.co_id = objStudentSubjectDO.co_id;
        objCourseSubjectDO.su_id = objStudentSubjectDO.su_id;

        // The probe object only carries the two keys and is replaced by the lookup result. A null
        // result means no matching course subject, and that entry is skipped.
        objCourseSubjectDO = objCourseSubjectDA.SelectByCourseIDSubjectID(objCourseSubjectDO);
        // Dictionary.Add throws on a null key or on a key already present, so two subjects sharing
        // an alias stop the loop with an exception.
        if ( objCourseSubjectDO != null ) stdo.stSubjects.Add(objCourseSubjectDO.csSubjectAlias, objCourseSubjectDO);
      }
    }

    /// <summary>
    /// Deletes every StudentCourse row of the student, then inserts one row for the course held in
    /// Tag under the active value. The result is the count returned by the insert.
    /// </summary>
    private int InsertStudentCourse(StudentDO objStudentDO)
    {
      StudentCourseDA objDA = new StudentCourseDA(strActive);
      StudentCourseDO objDO = new StudentCourseDO();

      // delete student from all courses

      objDO.st_id = objStudentDO.st_id;
      // Only st_id is set at this point, so the delete is keyed on the student alone.
      objDA.DeleteByStudentID(objDO);
      
      // insert student in current course

      objDO.st_id = objStudentDO.st_id;
      // Tag must hold the course id, as set by GetStudentCourse or by the caller.
      objDO.co_id = objStudentDO.Tag;
      objDO.scActive = strActive;
      // An empty or null average or add-subject value is stored as "#####", matching the
      // placeholder GetStudentInfoFromCourse loads for nulls.
      objDO.scAverage = ( String.IsNullOrEmpty(objStudentDO.stAverage) ? "#####" : objStudentDO.stAverage );
      objDO.scAddSubject = ( String.IsNullOrEmpty(objStudentDO.stAddSubject) ? "#####" : objStudentDO.stAddSubject );
      objDO.scRepeat = objStudentDO.stRepeat;
      objDO.scDropped = objStudentDO.stDropped;
      int iResult = objDA.Insert(objDO);

      return iResult;
    }

    // Construtor

    public StudentDA(string sActive)
    {
      // The value is stored for the lifetime of this object and reused by every query and helper
      // it creates.
      this.strActive = sActive;
    }

    // CRUD Methods

    public string GetNextID()
    {
      // Takes the highest st_id other than '99999' and passes it to the base helper together with
      // 1. The ordering is on the text column, so ids are compared character by character.
      return GetNextID("select top 1 st_id from Student where st_id<>'99999' order by st_id desc", 1);
    }

    public StudentDO SelectByID(StudentDO objStudentDO)
    {
      // Only st_id of the argument is used. The result is null when no student has that id.
      string strQuery = sqlSelect + " where st_id='" + Escape(objStudentDO.st_id) + "'";
      return FillObjectStudentDO(strQuery);
    }

    /// <summary>
    /// Results are sorted by last name and then first name, and each entry is fully enriched.
    /// </summary>
    public List<StudentDO> SelectByEntering(string sEntering)
    {
      string strQuery = sqlSelect + " where stEntering='" + Escape(sEntering) + "' order by stLastName, stFirstName";
      return FillListStudentDO(strQuery);
    }

    /// <summary>
    /// Matches stEgress exactly, with the same sort order and enrichment as SelectByEntering.
    /// </summary>
    public List<StudentDO> SelectByEgrees(string sEgress)
    {
      string strQuery = sqlSelect + " where stEgress='" + Escape(sEgress) + "' order by stLastName, stFirstName";
      return FillListStudentDO(strQuery);
    }

    public List<StudentDO> SelectByCourseID(string sCourseID)
    {
      // Matches every StudentCourse row for the course regardless of scActive, and the result has
      // no ORDER BY.
      string strQuery = sqlSelect + " where st_id in (select st_id from StudentCourse where co_id = '" + Escape(sCourseID) + "')";
      return FillListStudentDO(strQuery);
    }

    /// <summary>
    /// Returns id, gender and names of students in the course, filtered by the dropped flag and
    /// optionally the repeat flag. With course C1, iDropped 0 and iRepeat 1, the filter is
    /// co_id='C1' and (scDropped=0 or scRepeat=1). With iRepeat -1 it is just (scDropped=0).
    /// </summary>
    public List<StudentDO> SelectByCourseIDShort(string sCourseID, int iDropped, int iRepeat)
    {
      string sRepeat = (iRepeat == -1 ? "" : " or scRepeat={2}");
      // When sRepeat is empty, the format text has no {2}, and string.Format ignores the extra
      // argument. Only the course id needs escaping, because both flags are ints.
      string strQuery = string.Format(sqlSelectShort + " where st_id in (select st_id from StudentCourse where co_id='{0}' and (scDropped={1}" + sRepeat + ")) order by stLastName", Escape(sCourseID), iDropped, iRepeat);

      OleDbCommand objDbCommand = new OleDbCommand();
      objDbCommand.CommandType = CommandType.Text;
      objDbCommand.CommandText = strQuery;

      OleDbDataReader objDataReader = GetRecordSet(objDbCommand);

      List<StudentDO> lstStudentDO = new List<StudentDO>();
      while ( objDataReader.Read() )
      {
        StudentDO objStudentDO = new StudentDO();
        // Short objects are not enriched, so Tag, stCourse, stSubjects and the course values stay
        // at their defaults.
        objStudentDO.st_id = Convert.ToString(objDataReader["st_id"]);
        objStudentDO.stGender = ( Convert.IsDBNull(objDataReader["stGender"]) ? String.Empty : Convert.ToString(objDataReader["stGender"]) );
        objStudentDO.stFirstName = ( Convert.IsDBNull(objDataReader["stFirstName"]) ? String.Empty : Convert.ToString(objDataReader["stFirstName"]) );
        objStudentDO.stLastName = ( Convert.IsDBNull(objDataReader["stLastName"]) ? String.Empty : Convert.ToString(objDataReader["stLastName"]) );

        lstStudentDO.Add(objStudentDO);
      }
      objDataReader.Close();

      return lstStudentDO;
    }

    public List<StudentDO> SelectShortByCourseID(string sCourseID)
    {
      // Lists every student linked to the course in any StudentCourse row, sorted by last name and
      // carrying only the four short columns.
      string strQuery = sqlSelectShort + " where st_id in (select st_id from StudentCourse where co_id='" + Escape(sCourseID) + "') order by stLastName";

      OleDbCommand objDbCommand = new OleDbCommand();
      objDbCommand.CommandType = CommandType.Text;
      objDbCommand.CommandText = strQuery;

      OleDbDataReader objDataReader = GetRecordSet(objDbCommand);

      List<StudentDO> lstStudentDO = new List<StudentDO>();
      while ( objDataReader.Read() )
      {
        StudentDO objStudentDO = new StudentDO();
        objStudentDO.st_id = Convert.ToString(objDataReader["st_id"]);
        objStudentDO.stGender = ( Convert.IsDBNull(objDataReader["stGender"]) ? String.Empty : Convert.ToString(objDataReader["stGender"]) );
        objStudentDO.stFirstName = ( Convert.IsDBNull(objDataReader["stFirstName"]) ? String.Empty : Convert.ToString(objDataReader["stFirstName"]) );
        objStudentDO.stLastName = ( Convert.IsDBNull(objDataReader["stLastName"]) ? String.Empty : Convert.ToString(objDataReader["stLastName"]) );

        lstStudentDO.Add(objStudentDO);
      }
      objDataReader.Close();

      return lstStudentDO;
    }

    public List<StudentDO> SelectShortBySubjectID(string sSubjectID)
    {
      // Selects students through StudentSubject by subject id alone, with no ordering and no
      // enrichment.
      string strQuery = sqlSelectShort + " where st_id in (select st_id from StudentSubject where su_id='" + Escape(sSubjectID) + "')";

      OleDbCommand objDbCommand = new OleDbCommand();
      objDbCommand.CommandType = CommandType.Text;
      objDbCommand.CommandText = strQuery;

      OleDbDataReader objDataReader = GetRecordSet(objDbCommand);

      List<StudentDO> lstStudentDO = new List<StudentDO>();
      while ( objDataReader.Read() )
      {
        StudentDO objStudentDO = new StudentDO();
        objStudentDO.st_id = Convert.ToString(objDataReader["st_id"]);
        objStudentDO.stGender = ( Convert.IsDBNull(objDataReader["stGender"]) ? String.Empty : Convert.ToString(objDataReader["stGender"]) );
        objStudentDO.stFirstName = ( Convert.IsDBNull(objDataReader["stFirstName"]) ? String.Empty : Convert.ToString(objDataReader["stFirstName"]) );
        objStudentDO.stLastName = ( Convert.IsDBNull(objDataReader["stLastName"]) ? String.Empty : Convert.ToString(objDataReader["stLastName"]) );

        lstStudentDO.Add(objStudentDO);
      }
      objDataReader.Close();

      return lstStudentDO;
    }

    public List<StudentDO> SelectShort()
    {
      // Adds birth date, birthplace and email to the short columns. The query has no filter and no
      // ordering.
      string strQuery = "select st_id,stGender,stFirstName,stLastName,stBirth,stBirthPlace,stEmail from Student";

      OleDbCommand objDbCommand = new OleDbCommand();
      objDbCommand.CommandType = CommandType.Text;
      objDbCommand.CommandText = strQuery;

      OleDbDataReader objDataReader = GetRecordSet(objDbCommand);

      List<StudentDO> lstStudentDO = new List<StudentDO>();
      while ( objDataReader.Read() )
      {
        StudentDO objStudentDO = new StudentDO();

        objStudentDO.st_id = Convert.ToString(objDataReader["st_id"]);
        objStudentDO.stGender = ( Convert.IsDBNull(objDataReader["stGender"]) ? String.Empty : Convert.ToString(objDataReader["stGender"]) );
        objStudentDO.stFirstName = ( Convert.IsDBNull(objDataReader["stFirstName"]) ? String.Empty : Convert.ToString(objDataReader["stFirstName"]) );
        objStudentDO.stLastName = ( Convert.IsDBNull(objDataReader["stLastName"]) ? String.Empty : Convert.ToString(objDataReader["stLastName"]) );
        // A null birth date becomes the current time, as in the full loaders.
        objStudentDO.stBirth = ( Convert.IsDBNull(objDataReader["stBirth"]) ? DateTime.Now : Convert.ToDateTime(objDataReader["stBirth"]) );
        objStudentDO.stBirthPlace= ( Convert.IsDBNull(objDataReader["stBirthPlace"]) ? String.Empty : Convert.ToString(objDataReader["stBirthPlace"]) );
        objStudentDO.stEmail = ( Convert.IsDBNull(objDataReader["stEmail"]) ? String.Empty : Convert.ToString(objDataReader["stEmail"]) );

        lstStudentDO.Add(objStudentDO);
      }
      objDataReader.Close();

      return lstStudentDO;
    }

    /// <summary>
    /// Returns the first table of the dataset built from sqlSelect, or null when no dataset or no
    /// table comes back. No enrichment runs, so the table holds only Student columns.
    /// </summary>
    public DataTable SelectAll()
    {
      OleDbCommand objDbCommand = new OleDbCommand();
      objDbCommand.CommandType = CommandType.Text;
      objDbCommand.CommandText = this.sqlSelect;

      DataSet objDataSet = GetDataSet(objDbCommand);

      DataTable objDataTable = null;
      if ( objDataSet != null && objDataSet.Tables.Count > 0 )
      {
        objDataTable = objDataSet.Tables[0];
      }

      return objDataTable;
    }

    /// <summary>
    /// Brings the student's StudentCourse row in line with the object. It prefers the row for the
    /// student and the Tag course. Failing that, it takes any row of the student and moves it to
    /// the Tag course. If there is none at all, it inserts a bare row first. In every path the
    /// found or new row is then updated with the active value and the four course values.
    /// </summary>
    private int UpdateStudentCourse(StudentDO objStudentDO)
    {
      StudentCourseDA objDA = new StudentCourseDA(strActive);
      StudentCourseDO objDO = objDA.SelectByStudentIDCourseID(objStudentDO.st_id, objStudentDO.Tag.ToString());
      if ( objDO == null )
      {
        // The fallback row is found by student id only, and its co_id is rewritten below so the
        // update moves it to the new course.
        objDO = objDA.SelectByStudentID(objStudentDO.st_id);

        if ( objDO == null )
        {
          objDO = new StudentCourseDO();
          objDO.co_id = objStudentDO.Tag.ToString();
          objDO.st_id = objStudentDO.st_id;
          objDO.scActive = strActive;
          // The inserted row carries only the keys and the active value. The update that follows
          // fills the remaining columns.
          objDA.Insert(objDO);
        }

        objDO.co_id = objStudentDO.Tag.ToString();
      }
      objDO.scActive = strActive;
      objDO.scAverage = ( String.IsNullOrEmpty(objStudentDO.stAverage) ? "#####" : objStudentDO.stAverage );
      objDO.scAddSubject = ( String.IsNullOrEmpty(objStudentDO.stAddSubject) ? "#####" : objStudentDO.stAddSubject );
      objDO.scRepeat = objStudentDO.stRepeat;
      objDO.scDropped = objStudentDO.stDropped;
      // The returned count comes from this update only. The counts of any insert above are not
      // reflected.
      int iResult = objDA.Update(objDO);

      return iResult;
    }

    /// <summary>
    /// Deletes all StudentSubject rows of the student, then inserts one row per entry in stSubjects
    /// using the course and subject ids stored in each entry. The return value is 1 whatever the
    /// inserts report.
    /// </summary>
    private int InsertStudentSubjects(StudentDO objStudentDO)
    {
      StudentSubjectDA objDA = new StudentSubjectDA(strActive);
      StudentSubjectDO objDO = new StudentSubjectDO();

      // delete student subjects

      objDO.st_id = objStudentDO.st_id;
      // At this point only st_id is set on the reused object, so the delete covers all of the
      // student's subjects.
      objDA.DeleteByStudentID(objDO);

      // insert the selected subjects from the new course

      foreach ( string strKey in objStudentDO.stSubjects.Keys )
      {
        CourseSubjectDO obj = objStudentDO.stSubjects[strKey];

        // The same StudentSubjectDO is reused for every insert, with its three key fields
        // overwritten before each call.
        objDO.su_id = obj.su_id;
        objDO.co_id = obj.co_id;
        objDO.st_id = objStudentDO.st_id;
        objDA.Insert(objDO);
      }

      return 1;
    }

    /// <summary>
    /// Updating subjects uses the same delete-then-reinsert path, so the stored set always becomes
    /// exactly the current dictionary.
    /// </summary>
    private void UpdateStudentSubjects(StudentDO objStudentDO)
    {
      InsertStudentSubjects(objStudentDO);
    }

    /// <summary>
    /// Any st_id on the argument is replaced by a new one from GetNextID, and the new id stays on
    /// the object for the caller. The course and subject links are written only when the Student
    /// insert affected exactly one row.
    /// </summary>
    public int Insert(StudentDO objStudentDO)
    {
      // create nextID

      objStudentDO.st_id = GetNextID();

      string strQuery = "insert into Student (" + sFields + ") values (";
      // The 16 values follow the order of sFields. Both dates are written with
      // DateTime.ToString(), whose format follows the current culture. stChanged is always set to
      // the current time.
      strQuery += "'" + Escape(objStudentDO.st_id) + "','" + Escape(objStudentDO.stGender) + "','" + Escape(objStudentDO.stFirstName) + "','" + Escape(objStudentDO.stLastName) + "','" + Escape(objStudentDO.stStreet) + "','" + Escape(objStudentDO.stCity) + "','" + Escape(objStudentDO.stZipCode) + "','" + Escape(objStudentDO.stMobile) + "','" + Escape(objStudentDO.stPhone) + "','" + Escape(objStudentDO.stEmail) + "','" + Escape(objStudentDO.stContract) + "','" + Escape(objStudentDO.stBirthPlace) + "','" + Escape(objStudentDO.stEntering) + "','" + Escape(objStudentDO.stEgress) + "','" + objStudentDO.stBirth.ToString() + "','" + System.DateTime.Now.ToString() + "'";
      strQuery += " ) ";
      int iResult = base.Insert(strQuery);
      if ( iResult == 1 )
      {
        // Course links go first and subjects second. Both are keyed by the newly assigned st_id,
        // and their results do not change the returned count.
        InsertStudentCourse(objStudentDO);
        InsertStudentSubjects(objStudentDO);
      }

      return iResult;
    }

    /// <summary>
    /// Rewrites every Student column of the row matching st_id and stamps stChanged with the
    /// current time. DateTime.MinValue in stBirth is written as SQL null. When bUpdateOnlyStudent
    /// is true, the course and subject links are left untouched.
    /// </summary>
    public int Update(StudentDO objStudentDO, bool bUpdateOnlyStudent = false)
    {
      string strQuery = "update Student set ";
      strQuery += "st_id='" + Escape(objStudentDO.st_id) + "',stGender='" + Escape(objStudentDO.stGender) + "',stFirstName='" + Escape(objStudentDO.stFirstName) + "',stLastName='" + Escape(objStudentDO.stLastName) + "',stStreet='" + Escape(objStudentDO.stStreet) + "',stCity='" + Escape(objStudentDO.stCity) + "',stZipCode='" + Escape(objStudentDO.stZipCode) + "',stMobile='" + Escape(objStudentDO.stMobile) + "',stPhone='" + Escape(objStudentDO.stPhone) + "',stEmail='" + Escape(objStudentDO.stEmail) + "',stContract='" + Escape(objStudentDO.stContract) + "',stBirthPlace='" + Escape(objStudentDO.stBirthPlace) + "',stEntering='" + Escape(objStudentDO.stEntering) + "',stEgress='" + Escape(objStudentDO.stEgress) + "',stBirth=" + ( objStudentDO.stBirth == DateTime.MinValue ? "null" : "'" + objStudentDO.stBirth.ToString() + "'" ) + ",stChanged='" + System.DateTime.Now.ToString() + "'";
      strQuery += " where st_id='" + Escape(objStudentDO.st_id) + "'";
      int iResult = base.Update(strQuery, true);
      // The links are refreshed only if exactly one Student row was updated, so a missing student
      // leaves StudentCourse and StudentSubject as they were.
      if ( iResult == 1 && !bUpdateOnlyStudent)
      {
        UpdateStudentCourse(objStudentDO);
        UpdateStudentSubjects(objStudentDO);
      }
      return iResult;
    }

    public int Delete(StudentDO objStudentDO)
    {
      // Removes only the Student row. This method issues no statement against StudentCourse or
      // StudentSubject.
      string strQuery = "delete from Student where st_id='" + Escape(objStudentDO.st_id) + "'";
      return base.Delete(strQuery);
    }

    public int DeleteAllOnEntering(StudentDO objStudentDO)
    {
      // Deletes every student whose stEntering equals the argument's value. All other properties
      // of the argument are ignored.
      string strQuery = "delete from Student where stEntering='" + Escape(objStudentDO.stEntering) + "'";
      return base.DeleteAll(strQuery);
    }

    /// <summary>
    /// Trims text columns, lowercases email and left-pads four-character zip codes with zeros, then
    /// writes each student back without touching the course and subject links. All rows are read
    /// into a list first, and the reader is closed before any update runs.
    /// </summary>
    public void NormalizeStudents()
    {
      string strQuery = "select * from Student";

      List<StudentDO> lstStudentDO = new List<StudentDO>();

      OleDbCommand objDbCommand = new OleDbCommand();
      objDbCommand.CommandType = CommandType.Text;
      objDbCommand.CommandText = strQuery;

      OleDbDataReader objDataReader = GetRecordSet(objDbCommand);
      while ( objDataReader.Read() )
      {
        StudentDO objStudentDO = new StudentDO();

        objStudentDO.st_id = Convert.ToString(objDataReader["st_id"]);
        objStudentDO.stGender = ( Convert.IsDBNull(objDataReader["stGender"]) ? String.Empty : Convert.ToString(objDataReader["stGender"]).Trim() );
        objStudentDO.stFirstName = ( Convert.IsDBNull(objDataReader["stFirstName"]) ? String.Empty : Convert.ToString(objDataReader["stFirstName"]).Trim() );
        objStudentDO.stLastName = ( Convert.IsDBNull(objDataReader["stLastName"]) ? String.Empty : Convert.ToString(objDataReader["stLastName"]).Trim() );
        objStudentDO.stStreet = ( Convert.IsDBNull(objDataReader["stStreet"]) ? String.Empty : Convert.ToString(objDataReader["stStreet"]).Trim() );
        objStudentDO.stCity = ( Convert.IsDBNull(objDataReader["stCity"]) ? String.Empty : Convert.ToString(objDataReader["stCity"]).Trim() );
        // The zip code is not trimmed here, so the length test below sees any surrounding spaces.
        objStudentDO.stZipCode = ( Convert.IsDBNull(objDataReader["stZipCode"]) ? String.Empty : Convert.ToString(objDataReader["stZipCode"]) );
        objStudentDO.stMobile = ( Convert.IsDBNull(objDataReader["stMobile"]) ? String.Empty : Convert.ToString(objDataReader["stMobile"]).Trim() );
        objStudentDO.stPhone = ( Convert.IsDBNull(objDataReader["stPhone"]) ? String.Empty : Convert.ToString(objDataReader["stPhone"]).Trim() );
        objStudentDO.stEmail = ( Convert.IsDBNull(objDataReader["stEmail"]) ? String.Empty : Convert.ToString(objDataReader["stEmail"]).Trim().ToLower());
        objStudentDO.stContract = ( Convert.IsDBNull(objDataReader["stContract"]) ? String.Empty : Convert.ToString(objDataReader["stContract"]).Trim() );
        objStudentDO.stBirthPlace = ( Convert.IsDBNull(objDataReader["stBirthPlace"]) ? String.Empty : Convert.ToString(objDataReader["stBirthPlace"]).Trim() );
        objStudentDO.stEntering = ( Convert.IsDBNull(objDataReader["stEntering"]) ? String.Empty : Convert.ToString(objDataReader["stEntering"]).Trim() );
        objStudentDO.stEgress = ( Convert.IsDBNull(objDataReader["stEgress"]) ? String.Empty : Convert.ToString(objDataReader["stEgress"]).Trim() );
        // A null birth date becomes DateTime.MinValue, which Update writes back as null, so
        // missing dates stay missing instead of turning into today.
        objStudentDO.stBirth = ( Convert.IsDBNull(objDataReader["stBirth"]) ? DateTime.MinValue : Convert.ToDateTime(objDataReader["stBirth"]) );
        objStudentDO.stChanged = ( Convert.IsDBNull(objDataReader["stChanged"]) ? DateTime.Now : Convert.ToDateTime(objDataReader["stChanged"]) );

        lstStudentDO.Add(objStudentDO);
      }
      objDataReader.Close();
  
      foreach ( StudentDO objStudentDO in lstStudentDO )
      {
        // Only a zip code of exactly four characters is changed. For example, "1234" becomes
        // "01234", and " 123" is trimmed to "123" and then padded to "00123".
        if ( objStudentDO.stZipCode.Length == 4 )
        {

          objStudentDO.stZipCode = objStudentDO.stZipCode.Trim().PadLeft(5, '0');
        }

        // Passing true writes only the Student row. The course and subject fields were never
        // loaded, so refreshing the links here would overwrite them with empty values.
        Update(objStudentDO, true);
      }
    }

    /// <summary>
    /// Rewrites the mobile and phone numbers of every student. It removes all spaces, then puts one
    /// space on each side of every slash. For example, "0171 / 123 45" becomes "0171/12345" and
    /// then "0171 / 12345".
    /// </summary>
    public void UpdateAll()
    {
      string strQuery = "select * from Student";

      OleDbCommand objDbCommand = new OleDbCommand();
      objDbCommand.CommandType = CommandType.Text;
      objDbCommand.CommandText = strQuery;

      // The update statements are collected while the reader is open and run only after it has
      // been closed.
      List<string> lstQuery = new List<string>();

      OleDbDataReader objDataReader = GetRecordSet(objDbCommand);
      while ( objDataReader.Read() )
      {
        string st_id = Convert.ToString(objDataReader["st_id"]);
        string stMobile = (Convert.IsDBNull(objDataReader["stMobile"]) ? String.Empty : Convert.ToString(objDataReader["stMobile"]));
        stMobile = stMobile.Replace(" ", "").Replace("/", " / ");
        string stPhone = (Convert.IsDBNull(objDataReader["stPhone"]) ? String.Empty : Convert.ToString(objDataReader["stPhone"]));
        stPhone = stPhone.Replace(" ", "").Replace("/", " / ");

        // The id and both numbers are escaped, and a null column has already become an empty
        // string above.
        string strUpdate = "update Student set stMobile='"+Escape(stMobile)+"',stPhone='"+Escape(stPhone)+"' where st_id='" + Escape(st_id) + "'";
        lstQuery.Add(strUpdate);
      }
      objDataReader.Close();

      foreach ( string strUpdate in lstQuery )
      {
        this.ExecuteNoneQuery(strUpdate, true);
      }
    }

    // Fields

    private static readonly ILog log = LogManager.GetLogger("SC");
    /// <summary>
    /// Set once by the constructor. It filters StudentCourse queries and is passed to every
    /// StudentCourseDA, StudentSubjectDA and CourseSubjectDA this class creates.
    /// </summary>
    private string strActive = null;
    /// <summary>
    /// Column order for Insert. The value list built there must follow this order exactly.
    /// </summary>
    private readonly string sFields = "st_id,stGender,stFirstName,stLastName,stStreet,stCity,stZipCode,stMobile,stPhone,stEmail,stContract,stBirthPlace,stEntering,stEgress,stBirth,stChanged";
    /// <summary>
    /// Every column read by the full loaders must appear here, because they index the reader by
    /// these names.
    /// </summary>
    private readonly string sqlSelect = "select st_id,stGender,stFirstName,stLastName,stStreet,stCity,stZipCode,stMobile,stPhone,stEmail,stContract,stBirthPlace,stEntering,stEgress,stBirth,stChanged from Student";
    /// <summary>
    /// The short selectors read exactly these four columns. SelectShort builds its own wider list
    /// instead.
    /// </summary>
    private readonly string sqlSelectShort = "select st_id,stGender,stFirstName,stLastName from Student";
  }
}
