/*
 * Certificate-related queries pass through to a CertificateDA built from the string given to the
 * constructor. Each method forwards its arguments as they are and returns what the DA returns. The
 * class holds no state beyond that one DA instance, so two CertificateBO objects built with
 * different strings work through separate DA instances.
 */
using System.Collections.Generic;
using BusinessObject.Base;
using DataAccess;
using DataObject;

namespace BusinessObject
{
    public class CertificateBO : BusinessObjectBase
    {
        CertificateDA objCertificateDA;

        /// <summary>
        /// sActive is read only here, where it is handed to the CertificateDA constructor; this
        /// class never looks at it again.
        /// </summary>
        public CertificateBO(string sActive)
        {
            this.objCertificateDA = new CertificateDA(sActive);
        }
        /// <summary>
        /// The two overloads differ only in the type of the average, a double or a string. Overload
        /// resolution picks one by the argument's static type, and each reaches the matching DA
        /// overload.
        /// </summary>
        public string GetGradeNotation(double sAverage)
        {
            return objCertificateDA.GetGradeNotation(sAverage);
        }
        public string GetGradeNotation(string sAverage)
        {
            return objCertificateDA.GetGradeNotation(sAverage);
        }
        public double SelectDrillAverageByStudentID(string st_id)
        {
            return objCertificateDA.SelectDrillAverageByStudentID(st_id);
        }
        public string SelectElectiveAverageByStudentIDCourseID(CertificateDO objCertificateDO)
        {
            return objCertificateDA.SelectElectiveAverageByStudentIDCourseID(objCertificateDO);
        }
        /// <summary>
        /// bAddElective is forwarded unchanged to the DA, as is the same flag in
        /// SelectSumCountByStudentIDCourseID below; this class applies no default to it.
        /// </summary>
        public double SelectAverageByStudentIDCourseID(CertificateDO objCertificateDO, bool bAddElective)
        {
            return objCertificateDA.SelectAverageByStudentIDCourseID(objCertificateDO, bAddElective);
        }
        public string SelectSumCountByStudentIDCourseID(CertificateDO objCertificateDO, bool bAddElective)
        {
            return objCertificateDA.SelectSumCountByStudentIDCourseID(objCertificateDO, bAddElective);
        }
        public CertificateDO SelectSubjectByCourseIDSubjectID(CertificateDO objCertificateDO)
        {
            return objCertificateDA.SelectSubjectByCourseIDSubjectID(objCertificateDO);
        }
        public List<CertificateDO> SelectSubjectsByCourseID(CertificateDO objCertificateDO)
        {
            return objCertificateDA.SelectSubjectsByCourseID(objCertificateDO);
        }
        public CertificateDO SelectAEGradesByStudentIDCourseIDSubjectAlias(CertificateDO objCertificateDO)
        {
            return objCertificateDA.SelectAEGradesByStudentIDCourseIDSubjectAlias(objCertificateDO);
        }
        public List<CertificateDO> SelectByStudentIDMap(CertificateDO objCertificateDO)
        {
            return objCertificateDA.SelectByStudentIDMap(objCertificateDO);
        }
        public List<CertificateDO> SelectByMap(CertificateDO objCertificateDO)
        {
            return objCertificateDA.SelectByMap(objCertificateDO);
        }
        public List<CertificateDO> SelectAll()
        {
            return objCertificateDA.SelectAll();
        }
    }
}
