// Part of the stand-in of EvmeTia's servers: the login server that AccountManager
// (Mono.EvmeTia.Core/src/BL/Managers/AccountManager.cs) calls over the connections of
// Mono.EvmeTia.Core/src/SAL, protocol in LordaNix/src/Dto/Login/LoginDto.cs. Plain TCP on
// 127.0.0.1 only ("Simple" connections): the TLS mode would need a server certificate issued by
// the fixed root LordaNix.CACertificateProvider.CA, whose key is not here. Accounts live in
// memory; each user's public key is certified by a CA key made at start, and each sign-in gets
// a NodeConfig pointing at the server node. The PIN "by e-mail" is written to the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Brunet;
using Brunet.Applications;
using Brunet.Util;
using BrunetDroid.CryId.Leaf;
using LordaNix;
using LordaNix.Cry;
using LordaNix.Dto;
using LordaNix.Dto.ListenerDto;
using LordaNix.Dto.Login;

namespace EvmeTia.Server.Login
{
	/// <summary>An account as the login server keeps it.</summary>
	public class LoginAccount
	{
		public long UserId { get; internal set; }
		public string Name { get; set; }
		public string Email { get; set; }
		public string Phone { get; set; }
		public string PhoneCountryCode { get; set; }
		public bool PhoneConfirmed { get; set; }
		public string ImageId { get; set; }
		public string Hint { get; set; }
		public int Pin { get; set; }
		internal string PasswordHash { get; set; }
		internal readonly HashSet<string> Devices = new HashSet<string>();
	}

	/// <summary>
	/// Answers sign-up, sign-in (asking for the PIN on a new device), hint, PIN by e-mail,
	/// password change and version check, one request per connection.
	/// </summary>
	public class LoginServer
	{
		private const int ReadTimeoutMs = 10000;
		private const int MaxAnswer = 8191;

		private readonly object _sync = new object();
		private readonly Dictionary<long, LoginAccount> _accounts = new Dictionary<long, LoginAccount>();
		private readonly TextWriter _log;
		private long _lastUserId = 1000;
		private TcpListener _listener;
		private Thread _acceptThread;
		private X509Certificate2 _ca;
		private string _serverNodeAddress;
		private string[] _remoteTAs;
		private string _brunetNamespace;

		/// <summary>Clients older than this are told to update; "0.0" accepts every version.</summary>
		public Version MinClientVersion { get; set; }

		/// <summary>The port listened on (useful when started on port 0).</summary>
		public int Port { get; private set; }

		public LoginServer(TextWriter log = null)
		{
			_log = log ?? Console.Out;
			MinClientVersion = new Version(0, 0);
		}

		/// <summary>
		/// Listens on 127.0.0.1:port. The node configurations handed out join the overlay at
		/// remoteTAs (e.g. "brunet.tcp://127.0.0.1:PORT") in the realm brunetNamespace, with
		/// serverNodeAddress as the server node.
		/// </summary>
		public void Start(int port, string serverNodeAddress, string[] remoteTAs, string brunetNamespace)
		{
			_serverNodeAddress = serverNodeAddress;
			_remoteTAs = remoteTAs;
			_brunetNamespace = brunetNamespace;

			var caRequest = new CertificateRequest("CN=EvmeTia CA, OU=Login server stand-in, O=EvmeTia",
				RSA.Create(2048), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
			caRequest.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
			_ca = caRequest.CreateSelfSigned(DateTimeOffset.UtcNow.AddMinutes(-5), DateTimeOffset.UtcNow.AddYears(10));

			_listener = new TcpListener(IPAddress.Loopback, port);
			_listener.Start();
			Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
			_acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "LoginServer" };
			_acceptThread.Start();
			Log("login server listening on 127.0.0.1:{0}", Port);
		}

		public void Stop()
		{
			var listener = _listener;
			_listener = null;
			if (listener != null)
				listener.Stop();
		}

		/// <summary>Whether sign-up has made an account with this id.</summary>
		public bool IsKnownUser(long userId)
		{
			lock (_sync)
			{
				return _accounts.ContainsKey(userId);
			}
		}

		/// <summary>The account with this id, or null; its profile fields may be changed.</summary>
		public LoginAccount FindUser(long userId)
		{
			lock (_sync)
			{
				LoginAccount account;
				return _accounts.TryGetValue(userId, out account) ? account : null;
			}
		}

		private void Log(string format, params object[] args)
		{
			lock (_log)
			{
				_log.WriteLine("[login] " + format, args);
				_log.Flush();
			}
		}

		private void AcceptLoop()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					var listener = _listener;
					if (listener == null)
						return;
					client = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => Serve(client));
			}
		}

		private void Serve(TcpClient client)
		{
			using (client)
			{
				try
				{
					var stream = client.GetStream();
					stream.ReadTimeout = ReadTimeoutMs;
					var request = ReadRequest(stream) as IDictionary;
					object answer;
					try
					{
						if (request == null || !request.Contains("T"))
							throw new ServiceException(ServiceException.ErrorCodes.IncorrectIncomingData, "Not a request.");
						answer = Handle(request).ToDictionary();
					}
					catch (AdrException e)
					{
						answer = e;
					}
					catch (Exception e)
					{
						Log("bad request: {0}", e.Message);
						answer = new ServiceException(ServiceException.ErrorCodes.IncorrectIncomingData, e.Message);
					}
					var bytes = AdrConverter.Serialize(answer);
					if (bytes.Length + 4 > MaxAnswer)
						bytes = AdrConverter.Serialize(new ServiceException(ServiceException.ErrorCodes.IncorrectIncomingData, "Answer too long."));
					var frame = new byte[bytes.Length + 4];
					BitConverter.GetBytes(frame.Length).CopyTo(frame, 0);
					bytes.CopyTo(frame, 4);
					stream.Write(frame, 0, frame.Length);
					stream.Flush();
					// The client closes once it has read the answer.
					stream.Read(new byte[1], 0, 1);
				}
				catch (Exception e)
				{
					Log("connection dropped: {0}", e.Message);
				}
			}
		}

		/// <summary>The request is one Adr value with no length in front: read until it is whole.</summary>
		private static object ReadRequest(NetworkStream stream)
		{
			var received = new MemoryStream();
			var buffer = new byte[8192];
			while (true)
			{
				int n = stream.Read(buffer, 0, buffer.Length);
				if (n <= 0)
					throw new IOException("Connection closed before the request was complete.");
				received.Write(buffer, 0, n);
				try
				{
					return AdrConverter.Deserialize(MemBlock.Reference(received.ToArray()));
				}
				catch (EndOfStreamException)
				{
				}
			}
		}

		private BaseTO Handle(IDictionary request)
		{
			var type = (BaseTO.Types)Enum.ToObject(typeof(BaseTO.Types), request["T"]);
			switch (type)
			{
				case BaseTO.Types.SIGN_UP_REQUEST:
					return SignUp(new SignUpRequest(request));
				case BaseTO.Types.SIGN_IN_REQUEST:
					return SignIn(new SignInRequest(request));
				case BaseTO.Types.HINT_REQUEST:
					return GetHint(new GetHintRequest(request));
				case BaseTO.Types.PIN_ON_EMAIL_REQUEST:
					return SendPin(new SendPinRequest(request));
				case BaseTO.Types.CHANGE_PASSWORD_REQUEST:
					return ChangePassword(new ChangePasswordRequest(request));
				case BaseTO.Types.VERSION_CHECK_REQUEST:
					return CheckVersion(new VersionCheckRequest(request));
			}
			throw new ServiceException(ServiceException.ErrorCodes.IncorrectIncomingData, "Unknown request " + type);
		}

		private SignUpResponse SignUp(SignUpRequest request)
		{
			if (string.IsNullOrEmpty(request.Name) || string.IsNullOrEmpty(request.Email)
				|| string.IsNullOrEmpty(request.Password) || request.PublicKey == null)
				throw new ServiceException(ServiceException.ErrorCodes.IncorrectIncomingData, "Name, e-mail, password and key are needed.");

			LoginAccount account;
			lock (_sync)
			{
				if (_accounts.Values.Any(a => Same(a.Email, request.Email) || Same(a.Name, request.Name)))
					throw new ServiceException(ServiceException.ErrorCodes.EmailAlreadyExist, "The name or e-mail is taken.");
				account = new LoginAccount
				{
					UserId = ++_lastUserId,
					Name = request.Name,
					Email = request.Email,
					PasswordHash = request.Password,
					Pin = request.Pin,
					Hint = request.Hint
				};
				account.Devices.Add(DeviceId(request.DeviceInfo));
				_accounts[account.UserId] = account;
			}
			Log("signed up {0} ({1}) as user {2}", account.Name, account.Email, account.UserId);

			var nodeAddress = NewNodeAddress();
			return new SignUpResponse
			{
				UserId = account.UserId,
				Certificate = Certify(request.PublicKey, account, nodeAddress),
				NodeConfig = NodeConfigXml(nodeAddress)
			};
		}

		private SignInResponse SignIn(SignInRequest request)
		{
			var account = FindByLogin(request.Login);
			if (account == null)
				throw new ServiceException(ServiceException.ErrorCodes.AccountNotFound, "No such account.");
			if (account.PasswordHash != request.Password)
				throw new ServiceException(ServiceException.ErrorCodes.IncorrectPassword, "Incorrect password.");
			if (request.PublicKey == null)
				throw new ServiceException(ServiceException.ErrorCodes.IncorrectIncomingData, "A key is needed.");

			var deviceId = DeviceId(request.DeviceInfo);
			lock (_sync)
			{
				if (!account.Devices.Contains(deviceId))
				{
					if (!request.Pin.HasValue)
						return new SignInResponse { Result = SignInResult.PinIsNeeded };
					if (request.Pin.Value != account.Pin)
						throw new ServiceException(ServiceException.ErrorCodes.IncorrectPin, "Incorrect PIN.");
					account.Devices.Add(deviceId);
				}
			}
			Log("signed in user {0} on device {1}", account.UserId, deviceId);

			var nodeAddress = NewNodeAddress();
			var profile = new ProfileTO(account.UserId)
			{
				Name = account.Name,
				Email = account.Email,
				Phone = account.Phone,
				PhoneCountryCode = account.PhoneCountryCode,
				PhoneConfirmed = account.PhoneConfirmed,
				ImageId = account.ImageId,
				Pin = account.Pin,
				Hint = account.Hint
			};
			return new SignInResponse
			{
				Result = SignInResult.Ok,
				UserId = account.UserId,
				Certificate = Certify(request.PublicKey, account, nodeAddress),
				NodeConfig = NodeConfigXml(nodeAddress),
				Profile = profile
			};
		}

		private GetHintResponse GetHint(GetHintRequest request)
		{
			var account = FindByLogin(request.Email);
			if (account == null)
				throw new ServiceException(ServiceException.ErrorCodes.AccountNotFound, "No such account.");
			if (account.Pin != request.Pin)
				throw new ServiceException(ServiceException.ErrorCodes.IncorrectPin, "Incorrect PIN.");
			return new GetHintResponse { Hint = account.Hint };
		}

		private SendPinResponse SendPin(SendPinRequest request)
		{
			var account = FindByLogin(request.Email);
			if (account == null || !Same(account.Email, request.Email))
				return new SendPinResponse { Success = false };
			Log("mail to {0}: Subject: Your EvmeTia PIN | Hello {1}, your PIN is {2}.", account.Email, account.Name, account.Pin);
			return new SendPinResponse { Success = true };
		}

		private ChangePasswordResponse ChangePassword(ChangePasswordRequest request)
		{
			var account = FindUser(request.UserId);
			if (account == null || account.PasswordHash != request.OldPassword || string.IsNullOrEmpty(request.NewPassword))
				return new ChangePasswordResponse { Success = false };
			account.PasswordHash = request.NewPassword;
			Log("password of user {0} changed", account.UserId);
			return new ChangePasswordResponse { Success = true };
		}

		private VersionCheckResponse CheckVersion(VersionCheckRequest request)
		{
			Version version;
			var supported = Version.TryParse(request.ClientVersion, out version) && version >= MinClientVersion;
			return new VersionCheckResponse { Success = supported };
		}

		private LoginAccount FindByLogin(string login)
		{
			lock (_sync)
			{
				return _accounts.Values.FirstOrDefault(a => Same(a.Email, login) || Same(a.Name, login));
			}
		}

		private static bool Same(string a, string b)
		{
			return a != null && b != null && string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
		}

		private static string DeviceId(IDictionary<string, string> deviceInfo)
		{
			string id;
			if (deviceInfo == null || !deviceInfo.TryGetValue(LoginProtocol.DeviceIdKey, out id) || string.IsNullOrEmpty(id))
				throw new ServiceException(ServiceException.ErrorCodes.IncorrectIncomingData, "The device info names no DeviceId.");
			return id;
		}

		/// <summary>
		/// A new address for a mobile node (NodeType.Limited, what the node configurations say):
		/// random, of the leaf address class.
		/// </summary>
		private static string NewNodeAddress()
		{
			var bytes = new byte[Address.MemSize];
			RandomNumberGenerator.Fill(bytes);
			bytes[bytes.Length - 1] = (byte)((bytes[bytes.Length - 1] & 0xF0) | LeafAddress.ClassValue);
			return new LeafAddress(MemBlock.Reference(bytes)).ToString();
		}

		/// <summary>
		/// The user's public key (RSA CSP blob) signed by the CA for a year, with the node's
		/// address as subject alternative name.
		/// </summary>
		private byte[] Certify(byte[] publicKey, LoginAccount account, string nodeAddress)
		{
			var key = new RSACryptoServiceProvider();
			try
			{
				key.ImportCspBlob(publicKey);
			}
			catch (CryptographicException)
			{
				throw new ServiceException(ServiceException.ErrorCodes.IncorrectIncomingData, "The key is not an RSA key blob.");
			}
			var request = new CertificateRequest("CN=" + account.UserId + ", O=EvmeTia", key,
				HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
			var altNames = new SubjectAlternativeNameBuilder();
			altNames.AddUri(new Uri(nodeAddress));
			request.CertificateExtensions.Add(altNames.Build());
			var serial = Guid.NewGuid().ToByteArray();
			serial[0] &= 0x7f;
			using (var certificate = request.Create(_ca, DateTimeOffset.UtcNow.AddMinutes(-5), DateTimeOffset.UtcNow.AddYears(1), serial))
			{
				return certificate.RawData;
			}
		}

		private string NodeConfigXml(string nodeAddress)
		{
			var config = new NodeConfig
			{
				BrunetNamespace = _brunetNamespace,
				NodeAddress = nodeAddress,
				SNodeAddress = _serverNodeAddress,
				Type = NodeType.Limited,
				RemoteTAs = _remoteTAs,
				EdgeListeners = new[] { new NodeConfig.EdgeListener { Type = "tcp", Port = 0 } }
			};
			// The node loads the user's key and certificate; links stay as the overlay makes them.
			config.Security.Enabled = true;
			return SharedUtils.ObjectToStringXml(config);
		}
	}
}
