/*
 * Exposes one check for uncompleted file transfers, given a contact and its previous ShowTypes
 * status.
 */
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.BL.Transport;
using LordaNix.Communication;

namespace Mono.EvmeTia.Core
{
    public interface IFileRestoreCore : ITransportCore, System.IDisposable
    {
        void CheckUncompletedFileTransfer       (ShowTypes oldSt, Contact contact);
    }
}
