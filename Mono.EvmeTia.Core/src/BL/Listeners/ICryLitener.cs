/*
 * Declares a listener that exposes seven plain EventHandler events, covering messages, contacts,
 * subscriptions and the roster.
 */
using System;

namespace Mono.EvmeTia.Core.BL.Listeners
{
    public interface ICryLitener
    {
        event EventHandler MessageReceived;
        event EventHandler MessageViewed;
        event EventHandler ContactStatus;
        event EventHandler ContactUpdate;
        event EventHandler SubscribtionRequest;
        event EventHandler Subscried;
        event EventHandler RosterReceive;
    }
}
