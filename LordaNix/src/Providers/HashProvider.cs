/*
 * Cleans a phone number down to a plus sign followed by digits, and hashes such a number with MD5
 * into lowercase hex.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

namespace LordaNix.Providers {
  public class HashProvider {
    readonly Regex _phoneRegex = new Regex(@"^[+]\d{7,17}\z");
    readonly Regex _invalidPhoneSymbolsRegex = new Regex(@"[^+0-9]");

    readonly MD5 _md5Hash = MD5.Create();

    public string NormalizePhoneNumber(string dirtyPhone) {
      if (dirtyPhone == null) return null;

      string phone = _invalidPhoneSymbolsRegex.Replace(dirtyPhone, "");
      // After stripping everything but + and digits, the result is kept only if it is one + and 7
      // to 17 digits. So "+1 (555) 123-4567" becomes "+15551234567", while "5551234" has no + and
      // gives null.
      phone = _phoneRegex.Match(phone).Value;
      if(!string.IsNullOrEmpty(phone)) {
        return phone;
      }
      return null;
    }


    public string ComputeHashOfPhone(string normalizedPhoneNumber) {
      if (normalizedPhoneNumber == null) return null;

      var data = _md5Hash.ComputeHash(Encoding.ASCII.GetBytes(normalizedPhoneNumber));

      return data.Select(b => b.ToString("x2")).Aggregate(new StringBuilder(), (builder, b) => builder.Append(b), sb => sb.ToString());
    }
  }
}
