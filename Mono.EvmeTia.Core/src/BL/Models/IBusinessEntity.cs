/*
 * Gives every stored model an integer ID, which IBaseDao requires of its type parameter.
 */
namespace Mono.EvmeTia.Core.BL.Models
{
    public interface IBusinessEntity
    {
        int ID { get; set; }
    }
}
