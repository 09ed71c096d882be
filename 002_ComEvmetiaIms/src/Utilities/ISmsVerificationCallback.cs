/*
 * Exposes an SmsReceived event that carries a string to its subscribers.
 */
using System;


namespace Com.Evmetia.Ims.Utilities
{
    public interface ISmsVerificationCallback
    {
        event Action<string> SmsReceived;
    }
}
