/*
 * Static helpers: a simple string hash, MD5 hex digests of strings or bytes, whole-file read and
 * write, and XmlSerializer conversions between objects and XML strings or byte arrays.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace LordaNix {
  public static class SharedUtils {
    public static int StringHashCode(string text) {
      const int initValue = 29;
      // Starts at 29, then for each char multiplies by 13 and adds the char code: "ab" gives
      // 29*13+97=474, then 474*13+98=6260. Null or empty gives 29.
      return string.IsNullOrEmpty(text) ? initValue : text.Aggregate(initValue, (current, c) => current * 13 + c);
    }

    /// <summary>
    /// Encodes the input as UTF-8, so for non-ASCII input the result differs from HashProvider,
    /// which hashes ASCII bytes.
    /// </summary>
    public static string GetMD5HashString(string input) {
      // Convert the input string to a byte array and compute the hash.
      byte[] data = Encoding.UTF8.GetBytes(input);
      return GetMD5HashString(data);
    }

    public static string GetMD5HashString(byte[] data) {
      var md5 = new MD5CryptoServiceProvider();
      // BitConverter gives uppercase byte pairs joined by dashes; removing the dashes and
      // lowercasing yields 32 lowercase hex chars.
      string hash = BitConverter.ToString(md5.ComputeHash(data));
      hash = hash.Replace("-", "");
      return hash.ToLower();
    }

    /// <summary>
    /// Opens file, and returns its content as byte array
    /// </summary>
    public static Byte[] ReadFileBytes(String path) {
      var fs = File.Open(path, FileMode.Open);
      var data = new Byte[fs.Length];
      fs.Read(data, 0, (int)fs.Length);
      fs.Close();
      return data;
    }

    /// <summary>
    /// Closes stream in the end
    /// </summary>
    public static void WriteToFile(Byte[] data, String path) {
      // FileMode.Create overwrites an existing file or creates a new one.
      var fs = File.Open(path, FileMode.Create);
      fs.Write(data, 0, data.Length);
      fs.Close();
    }

    #region Serialization
    public static string ObjectToStringXml<T>(T obj) {
      var xmlSerializer = new XmlSerializer(typeof (T));
      using (var sw = new StringWriter()) {
        xmlSerializer.Serialize(sw,obj);
        return sw.ToString();
      }
    }

    public static T StringXmlToObject<T>(string xml) {
      var reader = new XmlSerializer(typeof(T));
      using (var tr = new StringReader(xml)) {
        return (T)reader.Deserialize(tr);
      }
    }

    public static byte[] ObjectToByteArray<T>(T obj) {
      using (var ms = new MemoryStream()) {
        var xmlSerializer = new XmlSerializer(typeof (T));
        xmlSerializer.Serialize(ms, obj);
        return ms.ToArray();
      }
    }

    public static T ByteArrayToObject<T>(byte[] data) {
      using (var ms = new MemoryStream(data)) {
        var xmlSerializer = new XmlSerializer(typeof (T));
        return (T)xmlSerializer.Deserialize(ms);
      }
    }

    #endregion
  }
}
