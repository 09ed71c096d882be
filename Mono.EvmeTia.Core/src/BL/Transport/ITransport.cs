/*
 * Describes a messaging channel tagged with one of four TransportType values and a string Id. It
 * sends messages and files, takes incoming messages through OnMessage, and exposes its underlying
 * P2PClient.
 */
using LordaNix.Cry;
using Mono.EvmeTia.Core.BL.Models;
using System.IO;
using Mono.EvmeTia.Core.DAL;

namespace Mono.EvmeTia.Core.BL.Transport
{
    public enum TransportType
    {
        P2P, XMPP, SMS, EMAIL
    }

    public interface ITransport
    {
        TransportType                           Type    { get; }
        string                                  Id      { get; }
        void                                    SendMessage (Message msg, Chat chat);
        void                                    OnMessage(Message msg, Contact from, Chat chat);
        void                                    SendFile(FileStream stream, long requestor, string address, 
                                                        int fileHash, int uniqueId, long offset = 0);
        P2PClient                               Client  { get; }
    }
}
