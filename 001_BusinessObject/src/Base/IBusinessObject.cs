/*
 * Declares an empty interface, so implementing it adds no members or behavior.
 */
namespace BusinessObject.Base
{
    public interface IBusinessObject
    {
    }
}
