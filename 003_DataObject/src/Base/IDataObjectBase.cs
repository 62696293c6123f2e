/*
 * Declares an empty interface, so implementing it adds no members or behavior.
 */
namespace DataObject.Base
{
    public interface IDataObjectBase
    {
    }
}
