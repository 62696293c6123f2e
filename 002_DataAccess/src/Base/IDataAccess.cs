/*
 * Declares an empty interface, so implementing it adds no members or behavior.
 */
namespace DataAccess.Base
{
    public interface IDataAccess
    {
    }
}
