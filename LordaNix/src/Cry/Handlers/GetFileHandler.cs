/*
 * Delivers a file request to subscribers; if they throw, it logs the failure and raises an Error
 * completion for the requested value, then rethrows.
 */
using System;
using LordaNix.Cry.Events;
using Brunet.Util;
using LordaNix.Communication;

namespace LordaNix.Cry.Handlers
{
	class GetFileHandler : GeneralEventHandler<int> 
	{
        protected override void PostHandler(GeneralEvent<int> curEvent, TransMsg<int> trans)
        {
            try
            {
                base.PostHandler(curEvent, trans);
            }
            catch(Exception ex)
            {
                ProtocolLog.WriteIf(CryLog.ExceptionLog, String.Format("Failed to execute GetFile handler with parameters [file hash = {0}, requestor  = {1}] : {2}", trans.WrapMessage, trans.UserId, ex.Message));
                curEvent.Client.HandlerMgr.GetEvent<FileEvent>().OnHandleCompleteEvent(new FileEventArgs(trans.WrapMessage, 0, 0L, FileStatusType.Error, 0L));
                // Rethrown with its stack intact; the interface Handle in GeneralEventHandler then
                // logs it again.
                throw;
            }
        }
	}
}
