/*
 * Manages named locks: acquiring and releasing take a name and return a bool, while IsLocked takes
 * no name.
 */
namespace Mono.EvmeTia.Core
{
    public interface ILockPublicCore
    {
        bool AcquireLock(string name);
        bool ReleaseLock(string name);
        bool IsLocked();
    }
}
