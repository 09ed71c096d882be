using System.Collections.Generic;
using Brunet;
using Brunet.Concurrent;
using LordaNix.Dto;

namespace LordaNix {
  /// <summary>
  /// Maps numeric ids to network addresses, either synchronously or by way of a channel.
  /// </summary>
  public interface IAddressResolver {
    event MappingDelegate MissingMapping;

    /// <summary>
    /// Tries to resolve Phone number to CryId number
    /// </summary>
    /// <returns>
    /// List of possible resolved addresses
    /// </returns>
    IEnumerable<AddressInfo> Resolve(long id);

    bool Check(long id, Address addr);
    void ResolveAsync(long id, Channel c);
    /// <summary>
    /// inPushMode must match between Add and Remove for the same mapping.
    /// </summary>
    void Add(long from, Address addr, bool inPushMode);
    void Remove(long from, Address parse, bool inPushMode);
  }

  /// <summary>
  /// Invoked when a new mapping was added
  /// </summary>
  /// <param name="id">resolved HashedPhoneNumber</param>
  /// <param name="addr">resolved Address by HashedPhoneNumber</param>
  public delegate void MappingDelegate(long id, Address addr);
}
