/*
 * Holds a country's name, short name and code as read-only fields set once by the constructor.
 */
using System;

namespace Mono.EvmeTia.Core.Utilities
{
    class CountryCode
    {
        public readonly String Name;
        public readonly String ShortName;
        public readonly String Code;

        public CountryCode(String name, String shortName, String code)
        {
            Name = name;
            ShortName = shortName;
            Code = code;
        }
    }
}
