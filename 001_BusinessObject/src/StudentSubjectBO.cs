/*
 * Student-subject records are read and written through one StudentSubjectDA created from the
 * constructor's string. Every method forwards its arguments unchanged and returns the DA's result,
 * and nothing is validated or cached here. Single-record lookups and most writes take a
 * StudentSubjectDO carrying the keys, while list lookups take plain ID strings or nothing.
 */
using System.Collections.Generic;
using System.Data;
using BusinessObject.Base;
using DataAccess;
using DataObject;

namespace BusinessObject
{
    public class StudentSubjectBO : BusinessObjectBase
    {
        StudentSubjectDA objStudentSubjectDA;

        public StudentSubjectBO(string sActive)
        {
            this.objStudentSubjectDA = new StudentSubjectDA(sActive);
        }
        /// <summary>
        /// The next ID is fetched by its own call, and this class does not keep it for Insert.
        /// </summary>
        public string GetNextID()
        {
            return objStudentSubjectDA.GetNextID();
        }

        public int Insert(StudentSubjectDO objStudentSubjectDO)
        {
            return objStudentSubjectDA.Insert(objStudentSubjectDO);
        }

        /// <summary>
        /// UpdateByObjectID and UpdateByID take the same DO and differ only in the DA method they
        /// reach.
        /// </summary>
        public int UpdateByObjectID(StudentSubjectDO objStudentSubjectDO)
        {
            return objStudentSubjectDA.UpdateByObjectID(objStudentSubjectDO);
        }
        
        public int UpdateByID(StudentSubjectDO objStudentSubjectDO)
        {
            return objStudentSubjectDA.UpdateByID(objStudentSubjectDO);
        }
        
        /// <summary>
        /// Three delete variants take a DO and DeleteAll takes none; each returns the DA's int
        /// unchanged.
        /// </summary>
        public int DeleteByStudentID(StudentSubjectDO objStudentSubjectDO)
        {
            return objStudentSubjectDA.DeleteByStudentID(objStudentSubjectDO);
        }
        public int DeleteByStudentIDCourseIDSubjectID(StudentSubjectDO objStudentSubjectDO)
        {
            return objStudentSubjectDA.DeleteByStudentIDCourseIDSubjectID(objStudentSubjectDO);
        }
        public int DeleteByID(StudentSubjectDO objStudentSubjectDO)
        {
            return objStudentSubjectDA.DeleteByID(objStudentSubjectDO);
        }
        public int DeleteAll()
        {
            return objStudentSubjectDA.DeleteAll();
        }

        public StudentSubjectDO SelectByID(StudentSubjectDO objStudentSubjectDO)
        {
            return objStudentSubjectDA.SelectByID(objStudentSubjectDO);
        }

        public List<StudentSubjectDO> SelectBySubjectID(string su_id)
        {
            return objStudentSubjectDA.SelectBySubjectID(su_id);
        }

        public List<StudentSubjectDO> SelectByStudentID(string st_id)
        {
            return objStudentSubjectDA.SelectByStudentID(st_id);
        }

        public StudentSubjectDO SelectByStudentIDCourseIDSubjectID(StudentSubjectDO objStudentSubjectDO)
        {
            return objStudentSubjectDA.SelectByStudentIDCourseIDSubjectID(objStudentSubjectDO);
        }

        public StudentSubjectDO SelectByStudentIDSubjectID(StudentSubjectDO objStudentSubjectDO)
        {
            return objStudentSubjectDA.SelectByStudentIDSubjectID(objStudentSubjectDO);
        }
        /// <summary>
        /// SelectStudentDrillSubjects returns a list of strings and SelectCountStudentDrillSubjects
        /// returns an int. Each comes from its own DA call, so the two are not read from one shared
        /// result.
        /// </summary>
        public List<string> SelectStudentDrillSubjects(string StudentID)
        {
            return objStudentSubjectDA.SelectStudentDrillSubjects(StudentID);
        }
        public int SelectCountStudentDrillSubjects(string StudentID)
        {
            return objStudentSubjectDA.SelectCountStudentDrillSubjects(StudentID);
        }
        public List<StudentSubjectDO> SelectAllActive()
        {
            return objStudentSubjectDA.SelectAllActive();
        }
        /// <summary>
        /// Returns a DataTable, unlike the typed list from SelectAllActive above.
        /// </summary>
        public DataTable SelectAll()
        {
            return objStudentSubjectDA.SelectAll();
        }
    }
}
