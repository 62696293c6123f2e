/*
 * Session records are read and written through one SessionInfoDA. The constructor takes no string,
 * so every instance builds its DA the same way. Each method forwards its arguments and returns the
 * DA's result unchanged.
 */
using System.Collections;
using System.Data;
using BusinessObject.Base;
using DataAccess;
using DataObject;

namespace BusinessObject
{
    public class SessionInfoBO : BusinessObjectBase
    {
        SessionInfoDA objSessionInfoDA;

        public SessionInfoBO()
        {
            this.objSessionInfoDA = new SessionInfoDA();
        }

        /// <summary>
        /// GetLastID and GetNextID are separate calls, and neither value is stored here.
        /// </summary>
        public string GetLastID()
        {
            return objSessionInfoDA.GetLastID();
        }

        public string GetNextID()
        {
            return objSessionInfoDA.GetNextID();
        }

        public int Insert(SessionInfoDO objSessionInfoDO)
        {
            return objSessionInfoDA.Insert(objSessionInfoDO);
        }

        public int Update(SessionInfoDO objSessionInfoDO)
        {
            return objSessionInfoDA.Update(objSessionInfoDO);
        }

        public int Delete(SessionInfoDO objSessionInfoDO)
        {
            return objSessionInfoDA.Delete(objSessionInfoDO);
        }
        public int DeleteAll()
        {
            return objSessionInfoDA.DeleteAll();
        }
        public SessionInfoDO Select(SessionInfoDO objSessionInfoDO)
        {
            return objSessionInfoDA.Select(objSessionInfoDO);
        }

        /// <summary>
        /// sWhere defaults to empty and is passed on unchanged. This method returns a non-generic
        /// ArrayList, so callers must cast its items, while SelectAll returns a DataTable from the
        /// same kind of argument.
        /// </summary>
        public ArrayList SelectAll2List(string sWhere = "")
        {
            return objSessionInfoDA.SelectAll2List(sWhere);
        }
        
        public DataTable SelectAll(string sWhere = "")
        {
            return objSessionInfoDA.SelectAll(sWhere);
        }
        public bool SelectLoggedIn(string sUser)
        {
            return objSessionInfoDA.SelectLoggedIn(sUser);
        }
    }
}
