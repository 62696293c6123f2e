/*
 * Subject-grade records are read and written through one SubjectGradeDA created from the
 * constructor's string. Each method forwards its arguments unchanged and returns the DA's result.
 */
using System.Collections.Generic;
using BusinessObject.Base;
using DataAccess;
using DataObject;

namespace BusinessObject
{
    public class SubjectGradeBO : BusinessObjectBase
    {
        SubjectGradeDA objSubjectGradeDA;

        public SubjectGradeBO(string sActive)
        {
            this.objSubjectGradeDA = new SubjectGradeDA(sActive);
        }

        public SubjectGradeDO SelectByID(SubjectGradeDO objSubjectGradeDO)
        {
            return objSubjectGradeDA.SelectByID(objSubjectGradeDO);
        }

        public SubjectGradeDO SelectBySubjectIDCourseIDMap(SubjectGradeDO objSubjectGradeDO)
        {
            return objSubjectGradeDA.SelectBySubjectIDCourseIDMap(objSubjectGradeDO);
        }

        /// <summary>
        /// lstMap is a single string and is passed unchanged along with the course ID.
        /// </summary>
        public List<SubjectGradeDO> SelectByMapsCourses(string lstMap, string sCourseID)
        {
            return objSubjectGradeDA.SelectByMapsCourses(lstMap, sCourseID);
        }

        /// <summary>
        /// bTopOne defaults to false and is forwarded as given; the returned list type is the same
        /// either way.
        /// </summary>
        public List<SubjectGradeDO> SelectBySubjectIDCourseID(SubjectGradeDO objSubjectGradeDO, bool bTopOne = false)
        {
            return objSubjectGradeDA.SelectBySubjectIDCourseID(objSubjectGradeDO, bTopOne);
        }

        public List<SubjectGradeDO> SelectAllActive()
        {
            return objSubjectGradeDA.SelectAllActive();
        }

        /// <summary>
        /// The ID comes from its own DA call and is not kept here for a following Insert.
        /// </summary>
        public string GetNextID()
        {
            return objSubjectGradeDA.GetNextID();
        }

        public int Insert(SubjectGradeDO objSubjectGradeDO)
        {
            return objSubjectGradeDA.Insert(objSubjectGradeDO);
        }

        public int Update(SubjectGradeDO objSubjectGradeDO)
        {
            return objSubjectGradeDA.Update(objSubjectGradeDO);
        }

        public int Delete(SubjectGradeDO objSubjectGradeDO)
        {
            return objSubjectGradeDA.Delete(objSubjectGradeDO);
        }

        /// <summary>
        /// Takes no argument, so which rows it removes is decided in the DA.
        /// </summary>
        public int DeleteAllActive()
        {
            return objSubjectGradeDA.DeleteAllActive();
        }
    }
}
