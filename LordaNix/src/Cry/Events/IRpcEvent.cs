using Brunet.Messaging;
using LordaNix.Cry.Handlers;
using LordaNix.Cry.Senders.Converters;
using LordaNix.Dto;
using System;

namespace LordaNix.Cry.Events
{
    /// <summary>
    /// Rpc события
    /// </summary>
    public interface IRpcEvent : ICEvent
    {
        /// <summary>
        /// Название метода
        /// </summary>
        String MethodName { get; }

        /// <summary>
        /// Для обработки
        /// </summary>
        ICRpcHandler Handler { get; set; }

        /// <summary>
        /// Событие до отправки
        /// </summary>
        Boolean PreSend(AddressInfo addrInfo);
    }

}
