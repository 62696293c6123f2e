/*
 * Active-year records are read and written through one ActiveYearDA that the constructor creates.
 * Every method hands its argument to the same-named method on that instance and returns the result
 * unchanged. No checks, caching or conversion happen here.
 */
using System.Collections.Generic;
using BusinessObject.Base;
using DataAccess;
using DataObject;

namespace BusinessObject
{
    public class ActiveYearBO : BusinessObjectBase
    {
        /// <summary>
        /// Created once in the constructor and used by every method; no other line assigns it.
        /// </summary>
        ActiveYearDA objActiveYearDA;
        public ActiveYearBO()
        {
            this.objActiveYearDA = new ActiveYearDA();
        }
        public ActiveYearDO SelectByName(ActiveYearDO objActiveYearDO)
        {
            return objActiveYearDA.SelectByName(objActiveYearDO);
        }
        public ActiveYearDO SelectByID(ActiveYearDO objActiveYearDO)
        {
            return objActiveYearDA.SelectByID(objActiveYearDO);
        }
        public List<ActiveYearDO> SelectAll()
        {
            return objActiveYearDA.SelectAll();
        }
        /// <summary>
        /// The ID comes back from its own call, and this class does not keep it for a later Insert.
        /// </summary>
        public string GetNextID()
        {
            return objActiveYearDA.GetNextID();
        }
        public int Insert(ActiveYearDO objActiveYearDO)
        {
            return objActiveYearDA.Insert(objActiveYearDO);
        }
        public int UpdateByID(ActiveYearDO objActiveYearDO)
        {
            return objActiveYearDA.UpdateByID(objActiveYearDO);
        }
        public int DeleteByID(ActiveYearDO objActiveYearDO)
        {
            return objActiveYearDA.DeleteByID(objActiveYearDO);
        }
        public int DeleteAll()
        {
            return objActiveYearDA.DeleteAll();
        }
    }
}
