/*
 * Grade reads and writes go through one GradeDA created from the constructor's string. Each method
 * forwards its arguments unchanged and returns the DA's result. Most methods take a GradeDO
 * carrying the keys; the rest take plain strings or nothing. Insert, update and delete return the
 * DA's int, and nothing is cached here between calls.
 */
using System;
using System.Collections.Generic;
using BusinessObject.Base;
using DataAccess;
using DataObject;

namespace BusinessObject
{
    public class GradeBO : BusinessObjectBase
    {
        /// <summary>
        /// Set once in the constructor and shared by all methods.
        /// </summary>
        GradeDA objGradeDA;
        public GradeBO(string sActive)
        {
            this.objGradeDA = new GradeDA(sActive);
        }
        /// <summary>
        /// Both last-inserted getters return a DateTime from the DA; the second one also takes a
        /// course ID string.
        /// </summary>
        public DateTime GetLastInserted()
        {
            return objGradeDA.GetLastInserted();
        }
        public DateTime GetLastInsertedByCourseID(string coid)
        {
            return objGradeDA.GetLastInsertedByCourseID(coid);
        }
        public GradeDO SelectByID(GradeDO objGradeDO)
        {
            return objGradeDA.SelectByID(objGradeDO);
        }

        /// <summary>
        /// CheckForExam returns a bool while CheckCourseForExam returns an int, so neither can
        /// stand in for the other.
        /// </summary>
        public bool CheckForExam(GradeDO objGradeDO)
        {
            return objGradeDA.CheckForExam(objGradeDO);
        }

        public int CheckCourseForExam(GradeDO objGradeDO)
        {
            return objGradeDA.CheckCourseForExam(objGradeDO);
        }

        /// <summary>
        /// bSubjectName is required here and in SelectCertificateGrades, but in
        /// SelectByCourseIDSubjectIDMap it is optional with a false default.
        /// </summary>
        public List<GradeDO> SelectCertificateGradesWithExam(GradeDO objGradeDO, bool bSubjectName)
        {
            return objGradeDA.SelectCertificateGradesWithExam(objGradeDO, bSubjectName);
        }
        public List<GradeDO> SelectCertificateGrades(GradeDO objGradeDO, bool bSubjectName)
        {
            return objGradeDA.SelectCertificateGrades(objGradeDO, bSubjectName);
        }
        public List<GradeDO> SelectZeugnisGradesByCourseID(GradeDO objGradeDO)
        {
            return objGradeDA.SelectZeugnisGradesByCourseID(objGradeDO);
        }
        public List<GradeDO> SelectZeugnisGradesBySubjectIDCourseID(GradeDO objGradeDO)
        {
            return objGradeDA.SelectZeugnisGradesBySubjectIDCourseID(objGradeDO);
        }

        public List<GradeDO> SelectJNGradesOfSubjectInCourse(GradeDO objGradeDO)
        {
            return objGradeDA.SelectJNGradesOfSubjectInCourse(objGradeDO);
        }
        public List<GradeDO> SelectHJGradesOfSubjectInCourse(GradeDO objGradeDO)
        {
            return objGradeDA.SelectHJGradesOfSubjectInCourse(objGradeDO);
        }
        public List<GradeDO> SelectByCourseIDMap(GradeDO objGradeDO)
        {
            return objGradeDA.SelectByCourseIDMap(objGradeDO);
        }
        public List<GradeDO> SelectByCourseIDSubjectIDMap(GradeDO objGradeDO, bool bSubjectName = false)
        {
            return objGradeDA.SelectByCourseIDSubjectIDMap(objGradeDO, bSubjectName);
        }
        public List<GradeDO> SelectByCourseIDSubjectID(GradeDO objGradeDO)
        {
            return objGradeDA.SelectByCourseIDSubjectID(objGradeDO);
        }
        public List<GradeDO> SelectByCourseIDSubjectIDStudentID(GradeDO objGradeDO)
        {
            return objGradeDA.SelectByCourseIDSubjectIDStudentID(objGradeDO);
        }
        public GradeDO SelectByObjectIDs(GradeDO objGradeDO)
        {
            return objGradeDA.SelectByObjectIDs(objGradeDO);
        }
        public List<GradeDO> SelectByCertificateMap(string sMap)
        {
            return objGradeDA.SelectByCertificateMap(sMap);
        }
        /// <summary>
        /// The three strings go to the DA in the order given: student ID, year, map. Because all
        /// three are strings, a swap compiles silently.
        /// </summary>
        public List<GradeDO> SelectByStudentIDYearMap(string st_id, string sYear, string sMap)
        {
            return objGradeDA.SelectByStudentIDYearMap(st_id, sYear, sMap);
        }
        public List<GradeDO> SelectByStudentIDYear(string sStudentID, string sYear)
        {
            return objGradeDA.SelectByStudentIDYear(sStudentID, sYear);
        }
        public List<GradeDO> SelectByStudentID(string sStudentID)
        {
            return objGradeDA.SelectByStudentID(sStudentID);
        }
        public List<GradeDO> SelectBySubjectGradeID(GradeDO objGradeDO)
        {
            return objGradeDA.SelectBySubjectGradeID(objGradeDO);
        }
        public List<GradeDO> SelectByActiveYear(string sActiveYear)
        {
            return objGradeDA.SelectByActiveYear(sActiveYear);
        }
        /// <summary>
        /// lstMap and lstCourse are single strings, not lists; they are forwarded unchanged, and
        /// whatever they contain is read by the DA.
        /// </summary>
        public List<GradeDO> SelectByMapsCourses(string lstMap, string lstCourse)
        {
            return objGradeDA.SelectByMapsCourses(lstMap, lstCourse);
        }
        public int Insert(GradeDO objGradeDO)
        {
            return objGradeDA.Insert(objGradeDO);
        }
        /// <summary>
        /// The two update paths use one GradeDO and differ only in the DA method called: one
        /// updates by object IDs, the other by grade ID.
        /// </summary>
        public int UpdateByObjectIDs(GradeDO objGradeDO)
        {
            return objGradeDA.UpdateByObjectIDs(objGradeDO);
        }
        public int UpdateByGradeID(GradeDO objGradeDO)
        {
            return objGradeDA.UpdateByGradeID(objGradeDO);
        }
        /// <summary>
        /// DeleteByGradeID and DeleteBySubjectGradeID both take a GradeDO and return the DA's int;
        /// which field each one reads is set in the DA.
        /// </summary>
        public int DeleteByGradeID(GradeDO objGradeDO)
        {
            return objGradeDA.DeleteByGradeID(objGradeDO);
        }
        public int DeleteBySubjectGradeID(GradeDO objGradeDO)
        {
            return objGradeDA.DeleteBySubjectGradeID(objGradeDO);
        }
    }
}
