/*
 * Forwards each method call to one TeacherDA, built from the constructor's string, and passes back
 * its result unchanged. GetTeacherCoursesSubjects is the only method that makes two data-access
 * calls.
 */
using System.Collections.Generic;
using BusinessObject.Base;
using DataAccess;
using DataObject;

namespace BusinessObject
{
    public class TeacherBO : BusinessObjectBase
    {
        /// <summary>
        /// Assigned once in the constructor and shared by every method; it is never replaced.
        /// </summary>
        private TeacherDA objTeacherDA;

        public TeacherBO(string sActive)
        {
            objTeacherDA = new TeacherDA(sActive);
        }

        public string GetNextID()
        {
            return objTeacherDA.GetNextID();
        }

        public int Insert(TeacherDO objTeacherDO)
        {
            return objTeacherDA.Insert(objTeacherDO);
        }

        public int Update(TeacherDO objTeacherDO)
        {
            return objTeacherDA.Update(objTeacherDO);
        }

        public bool IsUsed(string te_id)
        {
            return objTeacherDA.IsUsed(te_id);
        }

        public int DeleteByID(TeacherDO objTeacherDO)
        {
            return objTeacherDA.DeleteByID(objTeacherDO);
        }

        public void UpdateAll()
        {
            objTeacherDA.UpdateAll();  
        }   

        public TeacherDO SelectByID(TeacherDO objTeacherDO)
        {
            return objTeacherDA.SelectByID(objTeacherDO);
        }

        public void GetTeacherCoursesSubjects(TeacherDO objTeacherDO)
        {
            // Both calls get the same object and nothing is returned, so the caller reads any
            // loaded data from objTeacherDO; courses are requested before subjects.
            objTeacherDA.GetTeacherCourses(objTeacherDO);
            objTeacherDA.GetTeacherSubjects(objTeacherDO);
        }

        public List<TeacherDO> SelectByCourseIDSubjectID(string co_id, string su_id)
        {
            return objTeacherDA.SelectByCourseIDSubjectID(co_id, su_id);
        }

        /// <summary>
        /// An omitted flag means false, and the value is passed on unchanged.
        /// </summary>
        public List<TeacherDO> SelectAllShort(bool bTeacherActive = false)
        {
            return objTeacherDA.SelectAllShort(bTeacherActive);
        }

    }
}
