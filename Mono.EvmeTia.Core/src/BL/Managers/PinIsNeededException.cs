/*
 * Exception with no added members, so callers can tell it apart only by its type.
 */
using System;

namespace Mono.EvmeTia.Core.BL.Managers
{
    public class PinIsNeededException : Exception
    { 
    }
}
