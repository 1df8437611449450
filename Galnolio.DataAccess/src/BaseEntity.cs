/*
 * Base for stored entities, each exposing a key used for lookups and deletes.
 */
namespace Galnolio.DataAccess
{
    public abstract class BaseEntity
    {
        public abstract object PrimaryKey { get; }
    }
}
