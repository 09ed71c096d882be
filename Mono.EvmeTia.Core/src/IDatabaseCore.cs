/*
 * Creates a database from a path, a name and a password, and reports whether one has been created.
 */
namespace Mono.EvmeTia.Core
{
    public interface IDatabaseCore
    {
        void CreateDatabase   (string path, string name, string pass);
        bool IsDatabaseCreated{ get; }
    }
}
