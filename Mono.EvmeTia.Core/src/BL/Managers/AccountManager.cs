/*
 * Every sign-up or sign-in creates a key pair, sends the public half and a hashed password to the
 * login server, and writes the password-encrypted container. OpenAccount then has the caller's
 * action open the database and saves the account state into it through Dao. Most later calls read
 * that stored state, so they need a completed sign-in first. Each login-server call uses its own
 * short connection through SendToLoginServer. Overlay calls are either queued on the core's
 * SecureTransportQueue or, for UpdateHint, made directly on the transport set by
 * RegisterTransport.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Brunet.Applications;
using Brunet.Util;
using LordaNix;
using LordaNix.Communication;
using LordaNix.Cry;
using LordaNix.Dto;
using LordaNix.Dto.ListenerDto;
using LordaNix.Dto.Login;
using LordaNix.Providers;
using Mono.EvmeTia.Core.BL.Bean;
using Mono.EvmeTia.Core.BL.Events;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.BL.Transport;
using Mono.EvmeTia.Core.DAL;
using Mono.EvmeTia.Core.SAL;
using Mono.EvmeTia.Core.Utilities;

namespace Mono.EvmeTia.Core.BL.Managers
{
    /// <summary>
    /// The account: sign-up and sign-in against the login server (protocol in
    /// LordaNix/src/Dto/Login/LoginDto.cs), the encrypted container with the database password
    /// and the PIN, the local database opened through the caller's action, the profile, keys and
    /// node configuration kept in it, and the account calls that go over the P2P transport.
    /// </summary>
    internal class AccountManager : IAccountCore, IAccountPublicCore, ITransportCore, IDisposable
    {
        /// <summary>
        /// Key-value entry holding the comma-joined phone hashes sent last by SendContactsBook; the
        /// next call sends only the difference to it.
        /// </summary>
        private const string PhoneBookKey = "phoneBook";
        private const string PhoneBookSeparator = ",";

        private static readonly Regex EmailRegex =
            new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$", RegexOptions.Compiled);

        /// <summary>
        /// System.Random is not thread-safe, so GeneratePin locks on it.
        /// </summary>
        private readonly Random _random = new Random();
        private readonly SecurityManager _securityManager = new SecurityManager();
        private readonly CountryCodesUtils _countryCodes = new CountryCodesUtils();
        private ICore _core;
        private Dao _dao;
        private CryTransport _transport;

        public AccountManager(ICore core, Dao dao)
        {
            _core = core;
            _dao = dao;
        }

        #region Implementation of ITransportCore

        /// <summary>
        /// Only UpdateHint uses this reference; the other overlay calls go through
        /// SecureTransportQueue.
        /// </summary>
        public void RegisterTransport(CryTransport transport)
        {
            _transport = transport;
        }

        public void UnregisterTransport()
        {
            _transport = null;
        }

        #endregion

        #region Sign-in and sign-up

        /// <summary>
        /// Sign-in on a device that has the container: the password opens it, the server checks
        /// the account and certifies a new key. The flag tells whether the container had to be
        /// rewritten because the server holds another PIN (changed on another device).
        /// </summary>
        public Tuple<UserInfo, bool> SignInWithContainer(string login, string password, FileInfo containerLocation,
                                              Dictionary<string, string> deviceInfo, Action<string, string> openDbAction)
        {
            // Nothing here catches what OpenCryptoContainer throws on a wrong password or broken
            // file. Unlike OpenContainer, the failure reaches the caller before any key is made or
            // request sent.
            var container = _securityManager.OpenCryptoContainer(System.IO.File.ReadAllBytes(containerLocation.FullName), password);

            // Item1, the public half, goes to the server; Item2, the private half, is stored
            // locally by OpenAccount.
            var keys = _securityManager.GenerateKeyPair();
            // No PIN is sent, so a device the server does not know ends in PinIsNeededException.
            var response = SignIn(login, password, null, keys.Item1, deviceInfo);

            var containerUpdated = false;
            // A server PIN of 0 counts as none and leaves the container alone. Example: the server
            // has 4321 and the container 1234, so the container is rewritten with 4321 and the
            // flag is true. OpenAccount then takes the PIN from the container, so the server value
            // wins.
            if (response.Profile.Pin != 0 && response.Profile.Pin != container.Pin2)
            {
                container.Pin2 = response.Profile.Pin;
                container.Version = DateTime.UtcNow;
                WriteContainer(password, containerLocation, container);
                containerUpdated = true;
            }

            var userInfo = OpenAccount(response, keys.Item2, container, openDbAction);
            return Tuple.Create(userInfo, containerUpdated);
        }

        /// <summary>
        /// Sign-in on a new device: the PIN registers the device with the server and a new
        /// container is written at containerLocation.
        /// </summary>
        public UserInfo SignInOnNewDevice(string login, string password, int pin, Dictionary<string, string> deviceInfo,
                                 Action<string, string> openDbAction, FileInfo containerLocation)
        {
            var keys = _securityManager.GenerateKeyPair();
            var response = SignIn(login, password, pin, keys.Item1, deviceInfo);

            // A new device gets a fresh database password; its database is keyed with it, not with
            // the one on other devices.
            var container = new Container
            {
                DbPassword = SecurityManager.GenerateDbPassword(),
                Pin2 = pin,
                Version = DateTime.UtcNow
            };
            // The container, which replaces any file already there, is written before the database
            // is opened. If openDbAction fails, the file already exists.
            WriteContainer(password, containerLocation, container);

            return OpenAccount(response, keys.Item2, container, openDbAction);
        }

        public UserInfo SignUp(string username, string pass, int pin, string email, string hint,
                                Dictionary<string, string> deviceInfo, Action<string, string> createDbAction,
                                FileInfo containerLocation)
        {
            var keys = _securityManager.GenerateKeyPair();
            var request = new SignUpRequest
            {
                Name = username,
                Email = email,
                Password = LoginProtocol.HashPassword(pass),
                Pin = pin,
                Hint = hint,
                PublicKey = keys.Item1,
                DeviceInfo = deviceInfo
            };
            // Server errors are thrown here, before any container is written, so a failed sign-up
            // leaves no file.
            var response = new SignUpResponse(SendToLoginServer(CryConf.SIGN_UP_ADDRESS, CryConf.SIGN_UP_PORT, request));

            var container = new Container
            {
                DbPassword = SecurityManager.GenerateDbPassword(),
                Pin2 = pin,
                Version = DateTime.UtcNow
            };
            WriteContainer(pass, containerLocation, container);

            // Built from the caller's input rather than from the server; Phone and the other
            // fields keep their defaults.
            var profile = new Profile
            {
                UserId = response.UserId,
                Name = username,
                Email = email,
                Pin = pin,
                Hint = hint
            };
            return OpenAccount(profile, response.Certificate, response.NodeConfig, keys.Item2, container, createDbAction);
        }

        /// <summary>
        /// Throws PinIsNeededException when the server does not know the device and no PIN was
        /// given.
        /// </summary>
        private SignInResponse SignIn(string login, string password, int? pin, byte[] publicKey,
                                      Dictionary<string, string> deviceInfo)
        {
            var request = new SignInRequest
            {
                Login = login,
                Password = LoginProtocol.HashPassword(password),
                Pin = pin,
                PublicKey = publicKey,
                DeviceInfo = deviceInfo
            };
            var response = new SignInResponse(SendToLoginServer(CryConf.SIGN_IN_ADDRESS, CryConf.SIGN_IN_PORT, request));
            if (response.Result == SignInResult.PinIsNeeded)
                throw new PinIsNeededException();
            return response;
        }

        private UserInfo OpenAccount(SignInResponse response, byte[] privateKey, Container container,
                                     Action<string, string> openDbAction)
        {
            // Everything except the PIN comes from the server profile. The PIN comes from the
            // container, which the caller may have just updated.
            var p = response.Profile;
            var profile = new Profile
            {
                UserId = response.UserId,
                Name = p.Name,
                Email = p.Email,
                Phone = p.Phone,
                PhoneCountryCode = p.PhoneCountryCode,
                ImageId = p.ImageId,
                Pin = container.Pin2,
                Hint = p.Hint,
                PhoneConfirmed = p.PhoneConfirmed
            };
            return OpenAccount(profile, response.Certificate, response.NodeConfig, privateKey, container, openDbAction);
        }

        /// <summary>
        /// The database of the user is named after the user id and keyed with the container's
        /// password; the profile, the key pair's private part, the certificate, the PIN and the
        /// node configuration are then stored in it.
        /// </summary>
        private UserInfo OpenAccount(Profile profile, byte[] certificate, string nodeConfigXml, byte[] privateKey,
                                     Container container, Action<string, string> openDbAction)
        {
            // Must open or create the user's database before the saves below, which all go to it;
            // the arguments are the user id as text and the container's database password.
            openDbAction(profile.UserId.ToString(), container.DbPassword);

            _dao.KeyValue.Save(profile);
            _dao.KeyValue.SavePrivateKey(privateKey);
            _dao.KeyValue.SaveCertificate(certificate);
            _dao.KeyValue.SavePin2(container.Pin2);
            // Stored as base64 of the UTF-8 XML; GetStoredCryUser reverses this. The XML is stored
            // without the local overrides, so CreateNodeConfig applies them again on every later
            // read.
            _dao.KeyValue.SaveConfigXml(Convert.ToBase64String(Encoding.UTF8.GetBytes(nodeConfigXml)));

            return new UserInfo
            {
                Profile = profile,
                Certificate = certificate,
                ShowType = ShowTypes.Online,
                Container = container,
                Config = CreateNodeConfig(nodeConfigXml)
            };
        }

        #endregion

        #region Container

        public bool IsPasswordValid(string password, FileInfo cryptoContainerConfigFile)
        {
            // Also false when the file does not exist.
            return OpenContainer(password, cryptoContainerConfigFile) != null;
        }

        /// <summary>
        /// Null when the file is missing or the password does not open it.
        /// </summary>
        public string GetContainerPasswordByConfig(string password, FileInfo cryptoContainerConfigFile)
        {
            var container = OpenContainer(password, cryptoContainerConfigFile);
            return container == null ? null : container.DbPassword;
        }

        public void EncryptContainerAndWriteByConfig(string password, FileInfo cryptoContainerConfigFile, Container container)
        {
            // Overwrites the file as given and does not touch Version.
            WriteContainer(password, cryptoContainerConfigFile, container);
        }

        /// <summary>
        /// The server changes the password first; only then is the container encrypted again with
        /// the new one. False when the old password does not open the container or the server
        /// refuses.
        /// </summary>
        public bool ChangePassword(string oldPass, string newPass, FileInfo encryptedContainerInfo)
        {
            // The old password is checked against the local container first, so a wrong one never
            // reaches the server.
            var container = OpenContainer(oldPass, encryptedContainerInfo);
            if (container == null)
                return false;

            // The user id comes from the stored profile, so this needs an opened account database.
            var request = new ChangePasswordRequest
            {
                UserId = _dao.KeyValue.GetProfile().UserId,
                OldPassword = LoginProtocol.HashPassword(oldPass),
                NewPassword = LoginProtocol.HashPassword(newPass)
            };
            var response = new ChangePasswordResponse(SendToLoginServer(CryConf.SIGN_IN_ADDRESS, CryConf.SIGN_IN_PORT, request));
            if (!response.Success)
                return false;

            container.Version = DateTime.UtcNow;
            // The same container, database password unchanged, is encrypted with the new password,
            // so the database key stays the same.
            WriteContainer(newPass, encryptedContainerInfo, container);
            return true;
        }

        private Container OpenContainer(string password, FileInfo file)
        {
            // FileInfo caches its state; Refresh makes Exists reflect the disk now.
            file.Refresh();
            if (!file.Exists)
                return null;
            try
            {
                return _securityManager.OpenCryptoContainer(System.IO.File.ReadAllBytes(file.FullName), password);
            }
            catch (AdrException)
            {
                return null;
            }
        }

        private void WriteContainer(string password, FileInfo file, Container container)
        {
            // Creates a missing parent folder; Directory is null for a root path.
            if (file.Directory != null && !file.Directory.Exists)
                file.Directory.Create();
            System.IO.File.WriteAllBytes(file.FullName, _securityManager.EncryptContainer(password, container));
            // Lets later Exists or Length reads on the same FileInfo see the written file.
            file.Refresh();
        }

        #endregion

        #region PIN and hint

        public int GeneratePin()
        {
            lock (_random)
            {
                // The upper bound is exclusive, so the result is 1000 to 9999 and always has four
                // digits.
                return _random.Next(1000, 10000);
            }
        }

        public int GetPin()
        {
            return _dao.KeyValue.GetPin2();
        }

        public void UpdatePin(int newPin)
        {
            // Both the PIN entry and the profile are updated locally before the change is queued
            // for the server.
            _dao.KeyValue.SavePin2(newPin);
            var profile = _dao.KeyValue.GetProfile();
            profile.Pin = newPin;
            _dao.KeyValue.Save(profile);

            _core.SecureTransportQueue.QueueP2PAction(tr => tr.UpdatePin(newPin), "UpdatePin", true);
        }

        /// <summary>
        /// Blocks until the server answers; false without a transport.
        /// </summary>
        public bool UpdateHint(string hint)
        {
            // Read once into a local, so a concurrent UnregisterTransport cannot null it between
            // the check and the call.
            var transport = _transport;
            if (transport == null)
                return false;

            // The server must accept first; the local profile changes only afterwards. The PIN
            // sent is the stored one.
            if (!transport.UpdateHint(_dao.KeyValue.GetPin2(), hint))
                return false;

            var profile = _dao.KeyValue.GetProfile();
            profile.Hint = hint;
            _dao.KeyValue.Save(profile);
            return true;
        }

        public string GetHint(string email, int pin)
        {
            var request = new GetHintRequest { Email = email, Pin = pin };
            // Uses no local state, so it works before any sign-in.
            return new GetHintResponse(SendToLoginServer(CryConf.SIGN_IN_ADDRESS, CryConf.SIGN_IN_PORT, request)).Hint;
        }

        public bool SendPinOnEmail(string email)
        {
            var request = new SendPinRequest { Email = email };
            return new SendPinResponse(SendToLoginServer(CryConf.SIGN_IN_ADDRESS, CryConf.SIGN_IN_PORT, request)).Success;
        }

        #endregion

        #region Profile

        public Profile GetProfile()
        {
            return _dao.KeyValue.GetProfile();
        }

        public void SaveProfile(Profile newProfile)
        {
            _dao.KeyValue.Save(newProfile);
        }

        public void UpdateProfile(string name, string email, string phone, string countryCode = null)
        {
            // Stored locally at once; the server update is queued no matter how it ends later.
            StoreProfile(name, email, phone, countryCode);
            _core.SecureTransportQueue.QueueP2PAction(tr => tr.Client.UpdateUserInfo(name, email, phone, countryCode),
                                                      "UpdateProfile", true);
        }

        /// <summary>
        /// The local profile changes only once the server has accepted the new one.
        /// </summary>
        public void UpdateProfile(string name, string email, string phone, Action<bool> onSuccess,
                                  Action<Exception> onError, string countryCode = null)
        {
            var queued = _core.SecureTransportQueue.QueueP2PAction(
                tr => tr.Client.UpdateUserInfo(name, email, phone, countryCode,
                                               ok =>
                                               {
                                                   if (ok)
                                                       StoreProfile(name, email, phone, countryCode);
                                                   if (onSuccess != null)
                                                       onSuccess(ok);
                                               },
                                               onError),
                "UpdateProfile");

            // Queueing failure is reported through onError with a plain Exception, and nothing is
            // stored locally.
            if (!queued && onError != null)
                onError(new Exception("Transport not available."));
        }

        /// <summary>
        /// A new phone number has to be confirmed again; a null country code keeps the old one.
        /// </summary>
        private void StoreProfile(string name, string email, string phone, string countryCode)
        {
            var profile = _dao.KeyValue.GetProfile();
            // An ordinal string compare: any change, even "+100" to "100", resets PhoneConfirmed.
            if (profile.Phone != phone)
                profile.PhoneConfirmed = false;
            profile.Name = name;
            profile.Email = email;
            profile.Phone = phone;
            if (countryCode != null)
                profile.PhoneCountryCode = countryCode;
            _dao.KeyValue.Save(profile);
        }

        public void SendConfirmationCodeToMe()
        {
            // The phone is read now and captured; the queued action sends this value even if the
            // profile changes before it runs.
            var phone = _dao.KeyValue.GetProfile().Phone;
            _core.SecureTransportQueue.QueueP2PAction(tr => tr.SendConfirmationPhoneCodeToMe(phone),
                                                      "SendConfirmationCodeToMe", true);
        }

        public void SendConfirmationCode(string confirmationCode)
        {
            var phone = _dao.KeyValue.GetProfile().Phone;
            _core.SecureTransportQueue.QueueP2PAction(tr => tr.SendConfirmationPhoneCode(phone, confirmationCode),
                                                      "SendConfirmationCode", true);
        }

        /// <summary>
        /// Only the difference to the book sent last time goes out, as hashes of the normalised
        /// numbers; an empty book takes back everything sent before.
        /// </summary>
        public void SendContactsBook(IList<string> dirtyPhoneBook)
        {
            var hashProvider = new HashProvider();
            // Numbers that cannot be normalised, giving null, are dropped. The rest are hashed and
            // deduplicated, so two spellings of one number count once.
            var current = dirtyPhoneBook
                .Select(hashProvider.NormalizePhoneNumber)
                .Where(phone => phone != null)
                .Select(hashProvider.ComputeHashOfPhone)
                .Distinct()
                .ToList();

            var stored = _dao.KeyValue.Get(kv => kv.Key == PhoneBookKey);
            var previous = stored == null || string.IsNullOrEmpty(stored.Value)
                ? new List<string>()
                : stored.Value.Split(new[] { PhoneBookSeparator }, StringSplitOptions.RemoveEmptyEntries).ToList();

            // Example: previous {h1, h2} and current {h2, h3} give toAdd {h3} and toRemove {h1}.
            var toAdd = current.Except(previous).ToList();
            var toRemove = previous.Except(current).ToList();
            // Without any change, nothing is queued or saved.
            if (!toAdd.Any() && !toRemove.Any())
                return;

            var queued = _core.SecureTransportQueue.QueueP2PAction(tr => tr.SendPhoneBook(toAdd, toRemove),
                                                                   "SendContactsBook", true);
            // The new book is stored only when queueing succeeded; otherwise the whole difference
            // is computed again next time.
            if (queued)
                _dao.KeyValue.Save(new KeyValueModel { Key = PhoneBookKey, Value = string.Join(PhoneBookSeparator, current) });
        }

        #endregion

        #region Status, countries, version, e-mail

        public void SetStatus(ShowTypes type)
        {
            _core.SecureTransportQueue.QueueP2PAction(tr => tr.ChangeStatus(type), "SetStatus", true);
            // The event is published right away, whether or not the status was queued.
            EventBus.Publish<UserStatusEvent, UserStatusEventArgs>(new UserStatusEventArgs { Status = type });
        }

        public string GetDialCountryCodeForUser(string shortName, string countryName)
        {
            return _countryCodes.GetCountryCode(shortName, countryName);
        }

        public List<Tuple<string, string>> GetCountries()
        {
            return _countryCodes.GetCountries();
        }

        public List<Tuple<string, string, string>> GetCountriesFull()
        {
            return _countryCodes.GetCountriesFull();
        }

        /// <summary>
        /// Asks the login server; a version it no longer supports is announced with a
        /// VersionUpdateEvent. Network errors are thrown to the caller.
        /// </summary>
        public bool CheckClientVersion(string clientVersion)
        {
            var request = new VersionCheckRequest
            {
                ClientVersion = clientVersion,
                DeviceType = CryCoreConfig.Instanse.GetInt(CryConf.DEVICY_TYPE)
            };
            var response = new VersionCheckResponse(SendToLoginServer(CryConf.SIGN_IN_ADDRESS, CryConf.SIGN_IN_PORT, request));
            // An unsupported version raises an ImmediateInstall update event and returns false.
            if (!response.Success)
            {
                _core.EventCore.VersionUpdate(new UpdateVersionInfo
                {
                    UpdateVersionType = UpdateVersionInfo.UpdateVersionTypes.ImmediateInstall
                });
            }
            return response.Success;
        }

        public bool ValidateEmail(string email)
        {
            // Null or empty input is false without running the regex.
            return !string.IsNullOrEmpty(email) && EmailRegex.IsMatch(email);
        }

        #endregion

        #region User and node configuration

        public CryUser CreateUser(ShowTypes status, int rosterVersion, string nodeConfig)
        {
            // User id, private key and certificate are read from the database, so an opened
            // account is needed; nodeConfig is the XML text.
            var user = new CryUser(_dao.KeyValue.GetProfile().UserId,
                                   _dao.KeyValue.GetPrivateKey(),
                                   _dao.KeyValue.GetCertificate(),
                                   CreateNodeConfig(nodeConfig))
            {
                Status = status,
                RosterVersion = rosterVersion,
                DeviceType = CryCoreConfig.Instanse.GetInt(CryConf.DEVICY_TYPE)
            };
            return user;
        }

        /// <summary>
        /// Built from what the last sign-in stored in the database; null when nothing is stored.
        /// </summary>
        public CryUser GetStoredCryUser(ShowTypes status, int rosterVersion = 0)
        {
            var configXml = _dao.KeyValue.GetConfigXml();
            if (string.IsNullOrEmpty(configXml))
                return null;
            // Reverses the base64 encoding written by OpenAccount.
            return CreateUser(status, rosterVersion, Encoding.UTF8.GetString(Convert.FromBase64String(configXml)));
        }

        /// <summary>
        /// The configuration the login server handed out; the settings may set the node type
        /// (Config.NodeType) and the overlay's transport addresses (Config.RemoteTAs, separated by
        /// commas).
        /// </summary>
        private static NodeConfig CreateNodeConfig(string nodeConfigXml)
        {
            var config = SharedUtils.StringXmlToObject<NodeConfig>(nodeConfigXml);

            NodeType nodeType;
            // Local settings override the server's node type and transport addresses.
            if (CryCoreConfig.Instanse.TryGetValue(CryConf.NODE_TYPE, out nodeType))
                config.Type = nodeType;

            string remoteTAs;
            // Example: " a , b,," splits to " a " and " b", which are trimmed to "a" and "b".
            if (CryCoreConfig.Instanse.TryGetValue(CryConf.REMOTE_TAS, out remoteTAs) && !string.IsNullOrEmpty(remoteTAs))
                config.RemoteTAs = remoteTAs.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                                            .Select(ta => ta.Trim())
                                            .ToArray();
            return config;
        }

        #endregion

        #region Login server

        /// <summary>
        /// One request and its answer on a new connection. An error the server answers with comes
        /// back as AdrException; an unreachable server as NetworkUnreachable.
        /// </summary>
        private static IDictionary SendToLoginServer(string addressKey, string portKey, BaseTO request)
        {
            var address = CryCoreConfig.Instanse[addressKey];
            var port = CryCoreConfig.Instanse.GetInt(portKey);
            CryConf.ConnectionType connectionType;
            // When the setting is absent, connectionType keeps its default value; anything other
            // than Secure uses SimpleConnectionAsync.
            CryCoreConfig.Instanse.TryGetValue(CryConf.CONNECTION_TYPE, out connectionType);

            var connection = connectionType == CryConf.ConnectionType.Secure
                ? new SecureConnectionAsync(port, address, null)
                : new SimpleConnectionAsync(port, address);
            try
            {
                connection.Connect();
                var response = connection.SendAndReceive(request.ToDictionary()) as IDictionary;
                // A null answer or one that is not a dictionary is turned into an
                // IncorrectIncomingData error.
                if (response == null)
                    throw new AdrException(ServiceException.ErrorCodes.IncorrectIncomingData, "Unexpected answer of the login server.");
                return response;
            }
            catch (SocketException e)
            {
                // Only socket failures become NetworkUnreachable; other exceptions propagate
                // unchanged.
                throw new AdrException(ServiceException.ErrorCodes.NetworkUnreachable, e);
            }
            finally
            {
                // Runs on every path, including errors, so each call closes its own connection.
                connection.Stop();
            }
        }

        #endregion

        public void Dispose()
        {
        }
    }
}
