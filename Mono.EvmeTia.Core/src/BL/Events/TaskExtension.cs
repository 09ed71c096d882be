/*
 * Shared finished task that CryEvent.Publish returns when nothing is subscribed.
 */
using System.Threading.Tasks;

namespace Mono.EvmeTia.Core.BL.Events
{
    internal static class TaskExtension
    {
        public static readonly Task CompletedTask = Task.FromResult(false);
    }
}
