/*
 * Course operations go through one CourseDA created from the constructor's string, and each method
 * forwards its arguments and returns the DA's result as is. The queries return CourseDO objects or
 * lists, with two exceptions: SelectAll returns a DataTable, so its callers read columns rather
 * than properties, and SelectIDByAlias returns a list of strings.
 */
using System.Collections.Generic;
using System.Data;
using BusinessObject.Base;
using DataAccess;
using DataObject;

namespace BusinessObject
{
    public class CourseBO : BusinessObjectBase
    {
        CourseDA objCourseDA;

        public CourseBO(string sActive)
        {
            this.objCourseDA = new CourseDA(sActive);
        }
        /// <summary>
        /// Both ID getters return strings straight from the DA, and nothing here stores them
        /// between calls.
        /// </summary>
        public string GetLastID()
        {
            return objCourseDA.GetLastID();
        }

        public string GetNextID()
        {
            return objCourseDA.GetNextID();
        }

        public int Insert(CourseDO objCourseDO)
        {
            return objCourseDA.Insert(objCourseDO);
        }

        public int Update(CourseDO objCourseDO)
        {
            return objCourseDA.Update(objCourseDO);
        }

        public int Delete(CourseDO objCourseDO)
        {
            return objCourseDA.Delete(objCourseDO);
        }

        /// <summary>
        /// Takes no argument, so which rows it touches is decided inside the DA.
        /// </summary>
        public int DeleteAllActive()
        {
            return objCourseDA.DeleteAllActive();
        }

        public CourseDO SelectByName(CourseDO objCourseDO)
        {
            return objCourseDA.SelectByName(objCourseDO);
        }

        public List<CourseDO> GetCoursesOfActiveYear(CourseDO objCourseDO)
        {
            return objCourseDA.GetCoursesOfActiveYear(objCourseDO);
        }
        public List<CourseDO> GetStudentCourses(string StudentID, string sEducation)
        {
            return objCourseDA.GetStudentCourses(StudentID, sEducation);
        }
        
        public CourseDO GetLastStudentCourse(string StudentID)
        {
            return objCourseDA.GetLastStudentCourse(StudentID);
        }

        /// <summary>
        /// sEducation is optional; when it is omitted, the empty default is passed on to the DA
        /// like any other value.
        /// </summary>
        public CourseDO GetNextCourse(CourseDO objCourseDO, string sEducation = "")
        {
            return objCourseDA.GetNextCourse(objCourseDO, sEducation);
        }
        public CourseDO SelectByAlias(CourseDO objCourseDO)
        {
            return objCourseDA.SelectByAlias(objCourseDO);
        }
        public CourseDO SelectByID(CourseDO objCourseDO)
        {
            return objCourseDA.SelectByID(objCourseDO);
        }

        public List<CourseDO> SelectByTeacherID(CourseDO objCourseDO)
        {
            return objCourseDA.SelectByTeacherID(objCourseDO);
        }
        public List<CourseDO> SelectAllActive()
        {
            return objCourseDA.SelectAllActive();
        }
        public DataTable SelectAll()
        {
            return objCourseDA.SelectAll();
        }


        /// <summary>
        /// Returns a list of ID strings rather than CourseDO objects, so a single alias can yield
        /// several entries.
        /// </summary>
        public List<string> SelectIDByAlias(string sAlias)
        {
            return objCourseDA.SelectIDByAlias(sAlias);
        }
    }
}
