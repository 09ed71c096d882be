/*
 * Supplies a DateTime through one method, and IPublicCore exposes it as Time.
 */
using System;

namespace Mono.EvmeTia.Core
{
    public interface ITimePublicCore
    {
        DateTime GetDateTime();
    }
}
