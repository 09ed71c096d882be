/*
 * Implements ICryLitener by declaring seven EventHandler events covering messages, contacts,
 * subscriptions and the roster. It holds no other state or logic.
 */
using System;

namespace Mono.EvmeTia.Core.BL.Listeners
{
    public class CryListener : ICryLitener
    {

        public event EventHandler MessageReceived;
        public event EventHandler MessageViewed;
        public event EventHandler ContactStatus;
        public event EventHandler ContactUpdate;
        public event EventHandler SubscribtionRequest;
        public event EventHandler Subscried;
        public event EventHandler RosterReceive;
    }
}
