/*
 * Adds two methods to the public message contract: sending a delivered status, and checking
 * undelivered messages. The check has the same parameters as IFileRestoreCore's transfer check.
 */
using Mono.EvmeTia.Core.BL.Models;
using LordaNix.Communication;
using Mono.EvmeTia.Core.BL.Transport;

namespace Mono.EvmeTia.Core
{
	public interface IMessagesCore : IMessagesPublicCore, ITransportCore, System.IDisposable
	{
	    void SendDeliveredStatus            (Message msg);
        void CheckUndeliveredMessages       (ShowTypes oldSt, Contact contact);
	}
}
