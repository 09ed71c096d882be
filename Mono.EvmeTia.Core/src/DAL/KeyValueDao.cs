/*
 * Stores settings as rows of one key/value table, one string per key, using the Db connection
 * inherited from BaseDao. Every write goes through the Save override, which updates the row that
 * already holds a key or inserts a new one. Byte arrays such as the private key and the
 * certificate are kept as Base64 text. Scalar settings use fixed keys. Whole objects are flattened
 * by reflection into one row per public property under the key TypeName_PropertyName, and Get<T>
 * rebuilds them by reading back exactly those keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mono.EvmeTia.Core.BL.Bean;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.DAL;
using Mono.EvmeTia.Core.DL;

namespace Mono.EvmeTia.Core.DAL
{
  public class KeyValueDao : BaseDao<KeyValueModel>, IKeyValueDao
  {
    private const string Privatekey = "privateKey";
    private const string ColumnNameSeparator = "_";
    private const string CertificateFieldName = "certificate";
    private const string ConfigXml = "ConfigXml";
    private const string Pin2 = "pin2";
    private const string HistoryPeriod = "historyPeriod";

    public KeyValueDao(Dao dao)
      : base(dao)
    {
    }

    /// <summary>
    /// Each public property becomes its own row, and a null property is written as an empty string;
    /// for T = Profile, a property P is stored under Profile_P. The prefix comes from typeof(T)
    /// rather than the runtime type, so Get&lt;T&gt; must be called with the same T to find these
    /// rows.
    /// </summary>
    private void SaveInternal<T>(T obj) where T : class
    {
      var kvPairs = ObjectToDictionary(obj);
      var prefix = typeof(T).Name + ColumnNameSeparator;
      var models = kvPairs.Select(kv => new KeyValueModel { Key = prefix + kv.Key, Value = kv.Value });
      foreach (var model in models)
      {
        Save(model);
      }
    }




    /// <summary>
    /// Removes at most the first row whose key matches; a missing key does nothing.
    /// </summary>
    public void Delete(string key)
    {
      var model = Db.Find<KeyValueModel>(kv => kv.Key == key);
      if(model != null)
        Db.Delete(model);
    }

    /// <summary>
    /// Upserts by key: an existing row keeps its ID and only its Value changes, so saving one key
    /// again does not add a row.
    /// </summary>
    public override void Save(KeyValueModel model)
    {
      var item = Db.Find<KeyValueModel>(kv => kv.Key == model.Key);
      if (item == null)
        Db.Save(model);
      else
      {
        item.Value = model.Value;
        Db.Update(item);
      }
    }

    public Profile GetProfile()
    {
      return Get<Profile>();
    }

    public void Save(Profile profile)
    {
      SaveInternal(profile);
    }

    
    public byte[] GetPrivateKey()
    {
      return GetBytes(Privatekey);
    }

    public void SavePrivateKey(byte[] value)
    {
      SaveBytes(Privatekey, value);
    }

    public void DeletePrivateKey()
    {
      Delete(Privatekey);
    }

    public byte[] GetCertificate()
    {
      return GetBytes(CertificateFieldName);
    }

    public void SaveCertificate(byte[] data)
    {
      SaveBytes(CertificateFieldName, data);
    }

    public void DeleteCertificate()
    {
      Delete(CertificateFieldName);
    }

    public void SavePin2(int pin2)
    {
      var model = new KeyValueModel { Key = Pin2, Value = pin2.ToString() };
      Save(model);
    }

    public int GetPin2()
    {
      // A missing row and a value that int.TryParse rejects both leave pin2 at 0, so 0 means unset
      // or unreadable.
      var model = Db.Get<KeyValueModel>(k => k.Key == Pin2);
      int pin2;
      int.TryParse(model == null ? null : model.Value, out pin2);
      return pin2;
    }

    public void SaveHistoyPeriod(string historyPeriod)
    {
      var model = new KeyValueModel { Key = HistoryPeriod, Value = historyPeriod };
      Save(model);
    }

    public string GetHistoyPeriod()
    {
      var model = Db.Get<KeyValueModel>(k => k.Key == HistoryPeriod);

      // A missing row and an empty value both give the default "always".
      return (model == null || string.IsNullOrEmpty(model.Value)) ? "always" : model.Value;
    }

    public void SaveConfigXml(string configXmlBase64)
    {
      Save(new KeyValueModel { Key = ConfigXml, Value = configXmlBase64 });
    }

    public string GetConfigXml()
    {
      return GetValueOrNull(ConfigXml);
    }

    private string GetValueOrNull(string key)
    {
      var model = Db.Get<KeyValueModel>(k => k.Key == key);
      return model == null ? null : model.Value;
    }

    private byte[] GetBytes(string key)
    {
      var model = Db.Get<KeyValueModel>(kv => kv.Key == key);

      // Returns null when the key is absent; a stored value that is not valid Base64 makes
      // FromBase64String throw.
      return model == null ? null : Convert.FromBase64String(model.Value);
    }

    private void SaveBytes(string key, byte[] data)
    {
      var model = new KeyValueModel { Key = key, Value = Convert.ToBase64String(data) };
      Save(model);
    }

    /// <summary>
    /// Builds the keys TypeName_Property for every public property of T and loads the rows whose
    /// key is among them. It strips the prefix to get back each property name and fills a fresh T;
    /// properties with no stored row keep their defaults.
    /// </summary>
    private T Get<T>() where T : class
    {
      var type = typeof(T);
      var properties = type.GetProperties();
      var names = properties.Select(pi => pi.Name);
      var prefix = type.Name + ColumnNameSeparator;

      var fields = names.Select(item => prefix + item).ToList();
      var models = Db.FindAll<KeyValueModel>(field => fields.Contains(field.Key));
      return ObjectFromDictionary<T>(
        models.Select(kv => new KeyValuePair<string, string>(kv.Key.Substring(prefix.Length), kv.Value))
        );
    }

    private static T ObjectFromDictionary<T>(IEnumerable<KeyValuePair<string, string>> dict) where T : class
    {
      Type type = typeof(T);
      var obj = (T)Activator.CreateInstance(type);
      foreach (KeyValuePair<string, string> kv in dict)
      {
        var pi = type.GetProperty(kv.Key);
        // Nullable properties are converted to their underlying type, so "5" can fill an int?
        // property as 5.
        Type t = Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType;
        object safeValue = Convert.ChangeType(kv.Value, t);
        pi.SetValue(obj, safeValue, null);
        
      }
      return obj;
    }

    private static IEnumerable<KeyValuePair<string, string>> ObjectToDictionary<T>(T item) where T : class
    {
      Type str = item.GetType();
      var results = new Dictionary<string, string>();
      var list = new object[0];

      var propetries = str.GetProperties();
      foreach (var property in propetries)
      {
        var value = property.GetValue(item, list);
        results.Add(property.Name, (value == null) ? string.Empty : value.ToString());
      }
      return results;
    }
  }
}
