/*
 * Tells a peer that a file has finished sending, giving the file hash and the last block number.
 * ResponedToRequest is set, so passing a callback does not print the warning.
 */
using System.Collections;
using LordaNix.Dto;

namespace LordaNix.Cry.Events
{
    class FinishFileEvent : GeneralEvent<ArrayList>
    {
        public FinishFileEvent(ClientNode client, string methodName)
            : base(client, methodName)
        {
            // Without this, each SendFileFinish call with a callback would print the
            // missing-response warning.
            ResponedToRequest = true;
        }

        public void SendFileFinish(string toAddress, int fileHash, ushort lastBlock, SendCallback sc)
        {
            SendRPC(toAddress, new ArrayList { fileHash, lastBlock }, sc); 
        }
    }
}
