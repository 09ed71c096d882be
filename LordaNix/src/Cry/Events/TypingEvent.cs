/*
 * Sends typing notifications to a user through the base class's not-guaranteed send, with the
 * per-message success and failure logging turned off.
 */
using LordaNix.Dto;
using System;

namespace LordaNix.Cry.Events
{
	class TypingEvent : GeneralEvent<TypingMessage>
	{
	    public TypingEvent(ClientNode client, String methodName) : base(client, methodName)
	    {
	    }

        public void SendTypingEvent(long userId, TypingMessage msg)
		{
            SendNotGuaranteed(userId, msg);
		}

        /// <summary>
        /// Empty overrides keep the frequent typing messages out of the log, on both failure and
        /// success.
        /// </summary>
        protected override void PringLogFailed(long userId, TypingMessage objToSend, Exception ex)
        {
            //do not write log
        }

        protected override void PringLogSuccess(long userId, TypingMessage objToSend, string address)
        {
            //do not write log
        }
	}
}
