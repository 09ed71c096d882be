// Login protocol between AccountManager (Mono.EvmeTia.Core/src/BL/Managers/AccountManager.cs)
// and the login server, over the connections of Mono.EvmeTia.Core/src/SAL.
//
// Transport: one TCP connection per call to the address and port from the Core settings
// (Config.SignUpAddress/Config.SignUpPort for sign-up, Config.SignInAddress/Config.SignInPort for
// every other call). Config.LoginConnectionType picks plain TCP ("Simple", SimpleConnectionAsync)
// or TLS ("Secure", SecureConnectionAsync; the server certificate must chain to
// LordaNix.CACertificateProvider.CA). The client writes one Adr value (AdrConverter), the request
// dictionary, without any prefix, and reads one answer:
//   Simple: a 4-byte little-endian length that counts itself, then the Adr value (8191 bytes at
//           most in all);
//   Secure: the Adr value alone, in one TLS write.
// Then the client closes the connection.
//
// Every request and response is a dictionary with "T" = (int) type (BaseTO) plus the keys below.
// A failed call is answered with an exception value instead of the dictionary: its code is one of
// LordaNix.Cry.ServiceException.ErrorCodes (AccountNotFound 1, IncorrectIncomingData 2,
// EmailAlreadyExist 3, IncorrectPin 4, ClientVersionNotSupported 6, IncorrectPassword 31).
// Passwords travel as LoginProtocol.HashPassword(password). Dates do not travel.
//
//  call             T   request keys                          T   response keys
//  sign-up          6   N name, E email, P password hash,     7   U user id (long), C certificate
//                       pi PIN (int), H hint, K public key        (DER, byte[]) for K, X node
//                       (RSA CSP blob, byte[]), D device info     configuration (NodeConfig XML)
//                       (string -> string; D["DeviceId"]
//                       names the device, which sign-up
//                       registers)
//  sign-in          4   L login (name or e-mail), P password  5   R result (int, SignInResult);
//                       hash, K public key, D device info,        when Ok also U, C (for K), X and
//                       pi PIN (int, only when the user gave      pr profile (ProfileTO keys: U, N,
//                       one)                                      E, P phone, D country code, C
//                                                                 phone confirmed 1/0, I image id,
//                                                                 pi PIN, H hint).
//                                                                 PinIsNeeded when the device in
//                                                                 D["DeviceId"] is new and no pi
//                                                                 was sent; a pi registers it.
//  password hint    8   E e-mail, pi PIN                      9   H hint
//  PIN by e-mail   10   E e-mail                             11   S sent (bool)
//  change password 12   U user id (long), O old password     13   S changed (bool)
//                       hash, N new password hash
//  version check    0   V client version, D device type (int) 1   S supported (bool)
//                       (ListenerDto.VersionCheckRequest)         (ListenerDto.VersionCheckResponse)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace LordaNix.Dto.Login
{
    /// <summary>
    /// The device info key and the password form the login calls share.
    /// </summary>
    public static class LoginProtocol
    {
        /// <summary>
        /// The device info entry that names the device.
        /// </summary>
        public const string DeviceIdKey = "DeviceId";

        /// <summary>
        /// Base64 of the SHA-256 of the UTF-8 password.
        /// </summary>
        public static string HashPassword(string password)
        {
            using (var sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? string.Empty)));
            }
        }

        internal static IDictionary<string, string> ReadStrings(object value)
        {
            var result = new Dictionary<string, string>();
            var dic = value as IDictionary;
            if (dic == null)
                return result;
            foreach (DictionaryEntry entry in dic)
            {
                result[(string)entry.Key] = (string)entry.Value;
            }
            return result;
        }

        internal static IDictionary WriteStrings(IDictionary<string, string> value)
        {
            var result = new Dictionary<string, object>();
            if (value == null)
                return result;
            foreach (var pair in value)
            {
                result[pair.Key] = pair.Value;
            }
            return result;
        }
    }

    public enum SignInResult
    {
        Ok = 0,
        PinIsNeeded = 1
    }

    public class SignUpRequest : BaseTO
    {
        #region Public properties.

        public string Name { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public int Pin { get; set; }
        public string Hint { get; set; }
        public byte[] PublicKey { get; set; }
        public IDictionary<string, string> DeviceInfo { get; set; }

        #endregion Public properties.

        public SignUpRequest()
            : base(BaseTO.Types.SIGN_UP_REQUEST)
        {
        }

        public SignUpRequest(IDictionary dic)
            : base(dic)
        {
            Name = (string)dic["N"];
            Email = (string)dic["E"];
            Password = (string)dic["P"];
            Pin = (int)dic["pi"];
            Hint = (string)dic["H"];
            PublicKey = (byte[])dic["K"];
            DeviceInfo = LoginProtocol.ReadStrings(dic["D"]);
        }

        public override IDictionary ToDictionary()
        {
            var dic = base.ToDictionary();
            dic["N"] = Name;
            dic["E"] = Email;
            dic["P"] = Password;
            dic["pi"] = Pin;
            dic["H"] = Hint;
            dic["K"] = PublicKey;
            dic["D"] = LoginProtocol.WriteStrings(DeviceInfo);

            return dic;
        }
    }

    public class SignUpResponse : BaseTO
    {
        #region Public properties.

        public long UserId { get; set; }
        public byte[] Certificate { get; set; }
        public string NodeConfig { get; set; }

        #endregion Public properties.

        public SignUpResponse()
            : base(BaseTO.Types.SIGN_UP_RESPONSE)
        {
        }

        public SignUpResponse(IDictionary dic)
            : base(dic)
        {
            UserId = (long)dic["U"];
            Certificate = (byte[])dic["C"];
            NodeConfig = (string)dic["X"];
        }

        public override IDictionary ToDictionary()
        {
            var dic = base.ToDictionary();
            dic["U"] = UserId;
            dic["C"] = Certificate;
            dic["X"] = NodeConfig;

            return dic;
        }
    }

    public class SignInRequest : BaseTO
    {
        #region Public properties.

        public string Login { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Null when the user gave no PIN; then "pi" is not written.
        /// </summary>
        public int? Pin { get; set; }
        public byte[] PublicKey { get; set; }
        public IDictionary<string, string> DeviceInfo { get; set; }

        #endregion Public properties.

        public SignInRequest()
            : base(BaseTO.Types.SIGN_IN_REQUEST)
        {
        }

        public SignInRequest(IDictionary dic)
            : base(dic)
        {
            Login = (string)dic["L"];
            Password = (string)dic["P"];
            if (dic.Contains("pi"))
                Pin = (int)dic["pi"];
            PublicKey = (byte[])dic["K"];
            DeviceInfo = LoginProtocol.ReadStrings(dic["D"]);
        }

        public override IDictionary ToDictionary()
        {
            var dic = base.ToDictionary();
            dic["L"] = Login;
            dic["P"] = Password;
            if (Pin.HasValue)
                dic["pi"] = Pin.Value;
            dic["K"] = PublicKey;
            dic["D"] = LoginProtocol.WriteStrings(DeviceInfo);

            return dic;
        }
    }

    public class SignInResponse : BaseTO
    {
        #region Public properties.

        public SignInResult Result { get; set; }
        public long UserId { get; set; }
        public byte[] Certificate { get; set; }
        public string NodeConfig { get; set; }
        public ProfileTO Profile { get; set; }

        #endregion Public properties.

        public SignInResponse()
            : base(BaseTO.Types.SIGN_IN_RESPONSE)
        {
        }

        public SignInResponse(IDictionary dic)
            : base(dic)
        {
            Result = (SignInResult)(int)dic["R"];
            if (Result != SignInResult.Ok)
                return;
            UserId = (long)dic["U"];
            Certificate = (byte[])dic["C"];
            NodeConfig = (string)dic["X"];
            Profile = new ProfileTO((IDictionary)dic["pr"]);
        }

        public override IDictionary ToDictionary()
        {
            var dic = base.ToDictionary();
            dic["R"] = (int)Result;
            if (Result != SignInResult.Ok)
                return dic;
            dic["U"] = UserId;
            dic["C"] = Certificate;
            dic["X"] = NodeConfig;
            dic["pr"] = Profile.ToDictionary();

            return dic;
        }
    }

    public class GetHintRequest : BaseTO
    {
        #region Public properties.

        public string Email { get; set; }
        public int Pin { get; set; }

        #endregion Public properties.

        public GetHintRequest()
            : base(BaseTO.Types.HINT_REQUEST)
        {
        }

        public GetHintRequest(IDictionary dic)
            : base(dic)
        {
            Email = (string)dic["E"];
            Pin = (int)dic["pi"];
        }

        public override IDictionary ToDictionary()
        {
            var dic = base.ToDictionary();
            dic["E"] = Email;
            dic["pi"] = Pin;

            return dic;
        }
    }

    public class GetHintResponse : BaseTO
    {
        #region Public properties.

        public string Hint { get; set; }

        #endregion Public properties.

        public GetHintResponse()
            : base(BaseTO.Types.HINT_RESPONSE)
        {
        }

        public GetHintResponse(IDictionary dic)
            : base(dic)
        {
            Hint = (string)dic["H"];
        }

        public override IDictionary ToDictionary()
        {
            var dic = base.ToDictionary();
            dic["H"] = Hint;

            return dic;
        }
    }

    public class SendPinRequest : BaseTO
    {
        #region Public properties.

        public string Email { get; set; }

        #endregion Public properties.

        public SendPinRequest()
            : base(BaseTO.Types.PIN_ON_EMAIL_REQUEST)
        {
        }

        public SendPinRequest(IDictionary dic)
            : base(dic)
        {
            Email = (string)dic["E"];
        }

        public override IDictionary ToDictionary()
        {
            var dic = base.ToDictionary();
            dic["E"] = Email;

            return dic;
        }
    }

    public class SendPinResponse : BaseTO
    {
        #region Public properties.

        public bool Success { get; set; }

        #endregion Public properties.

        public SendPinResponse()
            : base(BaseTO.Types.PIN_ON_EMAIL_RESPONSE)
        {
        }

        public SendPinResponse(IDictionary dic)
            : base(dic)
        {
            Success = (bool)dic["S"];
        }

        public override IDictionary ToDictionary()
        {
            var dic = base.ToDictionary();
            dic["S"] = Success;

            return dic;
        }
    }

    public class ChangePasswordRequest : BaseTO
    {
        #region Public properties.

        public long UserId { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }

        #endregion Public properties.

        public ChangePasswordRequest()
            : base(BaseTO.Types.CHANGE_PASSWORD_REQUEST)
        {
        }

        public ChangePasswordRequest(IDictionary dic)
            : base(dic)
        {
            UserId = (long)dic["U"];
            OldPassword = (string)dic["O"];
            NewPassword = (string)dic["N"];
        }

        public override IDictionary ToDictionary()
        {
            var dic = base.ToDictionary();
            dic["U"] = UserId;
            dic["O"] = OldPassword;
            dic["N"] = NewPassword;

            return dic;
        }
    }

    public class ChangePasswordResponse : BaseTO
    {
        #region Public properties.

        public bool Success { get; set; }

        #endregion Public properties.

        public ChangePasswordResponse()
            : base(BaseTO.Types.CHANGE_PASSWORD_RESPONSE)
        {
        }

        public ChangePasswordResponse(IDictionary dic)
            : base(dic)
        {
            Success = (bool)dic["S"];
        }

        public override IDictionary ToDictionary()
        {
            var dic = base.ToDictionary();
            dic["S"] = Success;

            return dic;
        }
    }
}
