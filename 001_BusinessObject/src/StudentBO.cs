/*
 * Student operations go through one StudentDA created from the constructor's string. Most methods
 * forward their arguments unchanged and return the DA's result. Update is the exception, because
 * it adds a fixed false argument. UpdateAll and NormalizeStudents return nothing, so callers get
 * no result back from them.
 */
using System.Collections.Generic;
using BusinessObject.Base;
using DataAccess;
using DataObject;

namespace BusinessObject
{
    public class StudentBO : BusinessObjectBase
    {
        /// <summary>
        /// Set once in the constructor and used by every method.
        /// </summary>
        StudentDA objStudentDA;

        public StudentBO(string sActive)
        {
            this.objStudentDA = new StudentDA(sActive);
        }

        public string GetNextID()
        {
            return objStudentDA.GetNextID();
        }

        public int Insert(StudentDO objStudentDO)
        {
            return objStudentDA.Insert(objStudentDO);
        }

        /// <summary>
        /// Always passes false as the DA's second argument, so callers of this class cannot reach
        /// the other setting of that flag.
        /// </summary>
        public int Update(StudentDO objStudentDO)
        {
            return objStudentDA.Update(objStudentDO, false);
        }
        
        public int Delete(StudentDO objStudentDO)
        {
            return objStudentDA.Delete(objStudentDO);
        }

        public int DeleteAllOnEntering(StudentDO objStudentDO)
        {
            return objStudentDA.DeleteAllOnEntering(objStudentDO);
        }
        public StudentDO SelectByID(StudentDO objStudentDO)
        {
            return objStudentDA.SelectByID(objStudentDO);
        }
        public List<StudentDO> SelectByEgrees(string sEgress)
        {
            return objStudentDA.SelectByEgrees(sEgress);
        }
        public List<StudentDO> SelectByEntering(string sEntering)
        {
            return objStudentDA.SelectByEntering(sEntering);
        }

        public List<StudentDO> SelectByCourseID(string sCourseID)
        {
            return objStudentDA.SelectByCourseID(sCourseID);
        }
    
        /// <summary>
        /// The defaults, iDropped 0 and iRepeat -1, are forwarded as given; this class gives them
        /// no meaning of its own.
        /// </summary>
        public List<StudentDO> SelectByCourseIDShort(string sCourseID, int iDropped = 0, int iRepeat = -1)
        {
            return objStudentDA.SelectByCourseIDShort(sCourseID, iDropped, iRepeat);
        }

        public List<StudentDO> SelectShortByCourseID(string sCourseID)
        {
            return objStudentDA.SelectShortByCourseID(sCourseID);
        }

        public List<StudentDO> SelectShortBySubjectID(string sSubjectID)
        {
            return objStudentDA.SelectShortBySubjectID(sSubjectID);
        }

        public List<StudentDO> SelectShort()
        {
            return objStudentDA.SelectShort();
        }

        /// <summary>
        /// No result is returned, so success is not reported here; the same holds for
        /// NormalizeStudents below.
        /// </summary>
        public void UpdateAll()
        {
            objStudentDA.UpdateAll();
        }
        
        public void NormalizeStudents()
        {
            objStudentDA.NormalizeStudents();
        }
    }
}
