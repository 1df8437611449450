/*
 * Exposes directory paths for database files and temporary files.
 */
namespace Galnolio.DataAccess
{
    public interface IPathHelper
    {
        string DatabaseDirectory { get; }
        string TemporaryDirectory { get; }
    }
}
