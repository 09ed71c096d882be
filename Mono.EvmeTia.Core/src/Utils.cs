/*
 * Declares Utils, a public class with only an empty constructor.
 */
namespace Mono.EvmeTia.Core
{
    public class Utils
    {
        public Utils()
        {
        }
    }
}
