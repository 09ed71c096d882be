/*
 * Reports a send outcome as a success flag, result object and exception.
 */
using System;

namespace LordaNix.Cry
{
    public delegate void SendCallback(bool success, object result, Exception ex);

}
