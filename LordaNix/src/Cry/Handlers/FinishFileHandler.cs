/*
 * Tells the file manager that a transfer part has finished, after the base handler has stripped
 * the sender id.
 */
using LordaNix.Cry.Events;

using System.Collections;
using LordaNix.Communication;

namespace LordaNix.Cry.Handlers
{
	class FinishFileHandler : GeneralEventHandler<ArrayList> 
	{
        protected override void PostHandler(GeneralEvent<ArrayList> curEvent, TransMsg<ArrayList> trans)
		{
            // The converted list holds an int and then a ushort; subscribers are not notified.
            var hash = (int) trans.WrapMessage[0];
            var index = (ushort) trans.WrapMessage[1];

            curEvent.Client.FileManager.ProcessFinishPack(hash, index);
		}
	}
}
