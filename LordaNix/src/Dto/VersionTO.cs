/*
 * Describes a version by name, location, file name, version text, updater and update type. It
 * converts to and from a dictionary keyed by the uppercase letters N, L, F, V, U and T.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using LordaNix.Communication;

namespace LordaNix.Dto {
  public class VersionTO : ICrySerializable {
    public String Name { get; set; }
    public String Location { get; set; }
    public String FileName { get; set; }
    public String Version { get; set; }
    public String Updater { get; set; }
    public UpdateVersionTypes UpdateVersionType { get; set; }

    #region Serialize/ Deserialize

    public void FromDictionary(IDictionary d) {
      Name = (String)d["N"];
      Location = (String)d["L"];
      FileName = (String)d["F"];
      Version = (String)d["V"];
      Updater = (String)d["U"];
      // Unlike the byte-coded enums elsewhere, T is read as a boxed Int32, matching what
      // ToDictionary writes.
      UpdateVersionType = (UpdateVersionTypes)Enum.ToObject(typeof(UpdateVersionTypes), (Int32)d["T"]);
    }

    public IDictionary ToDictionary() {
      var result = new ListDictionary();
      // Indexer assignment adds each key or replaces it, and a null string is stored as null.
      result["N"] = Name;
      result["L"] = Location;
      result["F"] = FileName;
      result["V"] = Version;
      result["U"] = Updater;
      result["T"] = (Int32)UpdateVersionType;

      return result;
    }
    #endregion

    public override string ToString() {
      return string.Format("Name: {0}, Location: {1}, FileName: {2}, Version: {3}, Updater: {4}, UpdateVersionType: {5}", Name, Location, FileName, Version, Updater, UpdateVersionType);
    }
  }
}
