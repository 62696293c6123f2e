/*
 * Links between students and courses are read and written through one StudentCourseDA created from
 * the constructor's string. Every method forwards its arguments unchanged and returns the DA's
 * result. Writes return an int, the last-inserted getters a DateTime, AverageExist a bool, and the
 * queries return StudentCourseDO objects, lists of them, or course ID strings.
 */
using System;
using System.Collections.Generic;
using BusinessObject.Base;
using DataAccess;
using DataObject;

namespace BusinessObject
{
    public class StudentCourseBO : BusinessObjectBase
    {
        StudentCourseDA objStudentCourseDA;
        public StudentCourseBO(string sActive)
        {
            this.objStudentCourseDA = new StudentCourseDA(sActive);
        }

        public int Update(StudentCourseDO objStudentCourseDO)
        {
            return objStudentCourseDA.Update(objStudentCourseDO);
        }
        public int Insert(StudentCourseDO objStudentCourseDO)
        {
            return objStudentCourseDA.Insert(objStudentCourseDO);
        }
        /// <summary>
        /// Both delete variants take a whole StudentCourseDO, and which of its fields selects rows
        /// is up to the DA.
        /// </summary>
        public int DeleteByID(StudentCourseDO objStudentCourseDO)
        {
            return objStudentCourseDA.DeleteByID(objStudentCourseDO);
        }
        public int DeleteByStudentID(StudentCourseDO objStudentCourseDO)
        {
            return objStudentCourseDA.DeleteByStudentID(objStudentCourseDO);
        }

        public int DeleteAll()
        {
            return objStudentCourseDA.DeleteAll();
        }

        public DateTime GetLastInserted()
        {
            return objStudentCourseDA.GetLastInserted();
        }

        public DateTime GetLastInsertedByCourseID(string coid)
        {
            return objStudentCourseDA.GetLastInsertedByCourseID(coid);
        }
        /// <summary>
        /// Takes the student ID first and the course ID second, both as strings; swapping them
        /// compiles but queries with the wrong values.
        /// </summary>
        public StudentCourseDO SelectByStudentIDCourseID(string sStudentID, string sCourseID)
        {
            return objStudentCourseDA.SelectByStudentIDCourseID(sStudentID, sCourseID);
        }

        /// <summary>
        /// Returns one StudentCourseDO for a student ID, while SelectCoursesByStudentID below
        /// returns a list of strings for the same argument.
        /// </summary>
        public StudentCourseDO SelectByStudentID(string sStudentID)
        {
            return objStudentCourseDA.SelectByStudentID(sStudentID);
        }

        public List<StudentCourseDO> SelectByCourseID(string sCourseID)
        {
            return objStudentCourseDA.SelectByCourseID(sCourseID);
        }

        public bool AverageExist(string sCourseID)
        {
            return objStudentCourseDA.AverageExist(sCourseID);
        }
        public List<string> SelectCoursesByStudentID(string sStudentID)
        {
            return objStudentCourseDA.SelectCoursesByStudentID(sStudentID);
        }
        public List<StudentCourseDO> SelectAllActive()
        {
            return objStudentCourseDA.SelectAllActive();
        }
    }
}
