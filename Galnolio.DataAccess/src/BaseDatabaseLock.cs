/*
 * One static lock object, shared by every derived repository of any entity type.
 */
namespace Galnolio.DataAccess
{
    public class BaseDatabaseLock
    {
        protected static object DatabaseLock = new object();
    }
}
