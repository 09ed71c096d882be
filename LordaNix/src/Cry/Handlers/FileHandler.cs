/*
 * Stores an incoming file block from a peer in the file manager.
 */
using System;
using LordaNix.Cry.Events;

using System.Collections;
using Brunet.Messaging;
using Brunet.Util;

namespace LordaNix.Cry.Handlers
{
	class FileHandler : GeneralEventHandler<ArrayList> 
	{
        /// <summary>
        /// Replaces the base flow: the list holds the block fields directly with no leading user
        /// id, and no reply or receive callback follows.
        /// </summary>
        public override void Handle(GeneralEvent<ArrayList> curEvent, ISender caller, IList args)
        {
            // Expected order is int, ushort, ushort, then byte array; a wrong type throws before
            // the try and is logged by the base Handle.
            var hash = (int)args[0];
            var index = (ushort) args[1];
            var part = (ushort)args[2];
            var data = (byte[])args[3];
            try
            {
                curEvent.Client.FileManager.WriteData(hash, index, part, data, caller);
            }
            catch (Exception ex)
            {
                // Storage failures are logged and swallowed.
                Console.WriteLine("Failed to store block of file [Hash:{0}, order:{1}, block:{2}] : {3}", hash, index, part, ex);
            }
        }
	}
}
