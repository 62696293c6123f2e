/*
 * Course-subject links are handled by forwarding every request to one CourseSubjectDA created from
 * the constructor's string. Each method passes its arguments unchanged and returns the DA's
 * result. The DA alone decides which rows match and what the int results of the update and delete
 * methods mean. Depending on the method, lookups take either a CourseSubjectDO carrying the keys
 * or plain ID strings.
 */
using System.Collections.Generic;
using BusinessObject.Base;
using DataAccess;
using DataObject;
using System.Data;

namespace BusinessObject
{
    public class CourseSubjectBO : BusinessObjectBase
    {
        /// <summary>
        /// Assigned only in the constructor; every method goes through this one instance.
        /// </summary>
        CourseSubjectDA objCourseSubjectDA;
        public CourseSubjectBO(string sActive)
        {
            this.objCourseSubjectDA = new CourseSubjectDA(sActive);
        }
        /// <summary>
        /// There are two kinds of ID getter: GetLastSubjectID and GetNextSubjectID for subject IDs,
        /// and GetNextID below for the record's own ID. Each is a separate DA call, and nothing is
        /// cached.
        /// </summary>
        public string GetLastSubjectID()
        {
            return objCourseSubjectDA.GetLastSubjectID();
        }

        public string GetNextSubjectID()
        {
            return objCourseSubjectDA.GetNextSubjectID();
        }

        public string GetNextID()
        {
            return objCourseSubjectDA.GetNextID();
        }

        public int Insert(CourseSubjectDO objCourseSubjectDO)
        {
            return objCourseSubjectDA.Insert(objCourseSubjectDO);
        }

        /// <summary>
        /// The three update variants take the same DO type and differ only in the DA method they
        /// reach. The fields each one uses as its key are therefore set in the DA, and the caller
        /// picks a key by choosing the method.
        /// </summary>
        public int UpdateByID(CourseSubjectDO objCourseSubjectDO)
        {
            return objCourseSubjectDA.UpdateByID(objCourseSubjectDO);
        }
        public int UpdateBySubjectID(CourseSubjectDO objCourseSubjectDO)
        {
            return objCourseSubjectDA.UpdateBySubjectID(objCourseSubjectDO);
        }
        public int UpdateByCourseIDSubjectID(CourseSubjectDO objCourseSubjectDO)
        {
            return objCourseSubjectDA.UpdateByCourseIDSubjectID(objCourseSubjectDO);
        }

        /// <summary>
        /// DeleteByCourseID takes a raw course ID string, while DeleteByCourseSubjectID takes a DO;
        /// both return the DA's int unchanged.
        /// </summary>
        public int DeleteByCourseID(string coid)
        {
            return objCourseSubjectDA.DeleteByCourseID(coid);
        }
        public int DeleteByCourseSubjectID(CourseSubjectDO objCourseSubjectDO)
        {
            return objCourseSubjectDA.DeleteByCourseSubjectID(objCourseSubjectDO);
        }
        public int DeleteAllActive()
        {
            return objCourseSubjectDA.DeleteAllActive();
        }

        public CourseSubjectDO SelectByID(CourseSubjectDO objCourseSubjectDO)
        {
            return objCourseSubjectDA.SelectByID(objCourseSubjectDO);
        }

        public List<CourseSubjectDO> SelectBySubjectID(string sSubjectID)
        {
            return objCourseSubjectDA.SelectBySubjectID(sSubjectID);
        }

        public CourseSubjectDO SelectByCourseIDSubjectAlias(CourseSubjectDO objCourseSubjectDO)
        {
            return objCourseSubjectDA.SelectByCourseIDSubjectAlias(objCourseSubjectDO);
        }

        public CourseSubjectDO SelectByCourseIDSubjectID(CourseSubjectDO objCourseSubjectDO)
        {
            return objCourseSubjectDA.SelectByCourseIDSubjectID(objCourseSubjectDO);
        }

        public List<CourseSubjectDO> SelectDrillsByCourseID(string sCourseID)
        {
            return objCourseSubjectDA.SelectDrillsByCourseID(sCourseID);
        }

        /// <summary>
        /// Takes the same argument type as SelectByCourseIDSubjectID above but reaches a different
        /// DA method. The two are not interchangeable without checking what each DA method fills
        /// in.
        /// </summary>
        public CourseSubjectDO SelectByCourseIDSubjectID4Tree(CourseSubjectDO objCourseSubjectDO)
        {
            return objCourseSubjectDA.SelectByCourseIDSubjectID4Tree(objCourseSubjectDO);
        }

        public List<CourseSubjectDO> SelectReportByCourseID(string sCourseID)
        {
            return objCourseSubjectDA.SelectReportByCourseID(sCourseID);
        }
        public List<CourseSubjectDO> SelectByCourseID(string sCourseID)
        {
            return objCourseSubjectDA.SelectByCourseID(sCourseID);
        }

        public List<CourseSubjectDO> SelectByTeacherID(string sTeacherID)
        {
            return objCourseSubjectDA.SelectByTeacherID(sTeacherID);
        }

        public List<CourseSubjectDO> SelectByElective(string sElective)
        {
            return objCourseSubjectDA.SelectByElective(sElective);
        }

        /// <summary>
        /// Both strings are forwarded in order, sElective first; swapping them would still compile
        /// but would query with the wrong values.
        /// </summary>
        public List<CourseSubjectDO> SelectByElectiveSubjectAlias(string sElective, string sSubjectALias)
        {
            return objCourseSubjectDA.SelectByElectiveSubjectAlias(sElective, sSubjectALias);
        }

        public List<CourseSubjectDO> SelectByMaID(string sMAID)
        {
            return objCourseSubjectDA.SelectByMaID(sMAID);
        }
        public List<CourseSubjectDO> SelectAllActive()
        {
            return objCourseSubjectDA.SelectAllActive();
        }
        /// <summary>
        /// Unlike SelectAllActive, which returns typed objects, this method returns a DataTable, so
        /// callers read its columns by name.
        /// </summary>
        public DataTable SelectAll()
        {
            return objCourseSubjectDA.SelectAll();
        }
    }
}
