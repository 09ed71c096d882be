/*
 * Contract for types that round-trip themselves through a non-generic IDictionary.
 */
using System.Collections;

namespace LordaNix.Communication {
  public interface ICrySerializable {
    void FromDictionary(IDictionary d);
    IDictionary ToDictionary();
  }
}
