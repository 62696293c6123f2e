/*
 * Empty base class implementing IBusinessObject, with only a parameterless constructor.
 */
namespace BusinessObject.Base
{
    public class BusinessObjectBase : IBusinessObject
    {
        public BusinessObjectBase()
        {
        }
    }
}
