/*
 * Reusable event args that carry a single payload of type T in Obj.
 */
namespace Mono.EvmeTia.Core.BL.Events
{
    public class GenericCryEventArgs<T> : ICryEventArgs
    {
        #region Properties

        public T Obj { get; set; }

        #endregion
    }
}
