using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using EvmeTia.Server;
using EvmeTia.Server.Login;
using LordaNix.Communication;
using LordaNix.Dto;
using Mono.EvmeTia.Core.BL.Bean;
using Mono.EvmeTia.Core.BL.Transport;
using Xunit;
using CoreObject = Mono.EvmeTia.Core.Core;

namespace EvmeTia.Tests.Core
{
	/// <summary>
	/// The servers the core talks to, started once for the Core tests on free loopback ports, and
	/// the devices (one Core each, as the app drives it) made by the tests, in a temp folder.
	/// </summary>
	public sealed class CoreStand : IDisposable
	{
		public const string Password = "Secret-1";
		public const int Pin = 4321;

		private readonly List<Device> _devices = new List<Device>();
		private int _count;

		public ServerNode Node { get; private set; }
		public LoginServer Login { get; private set; }
		public string Root { get; private set; }
		public Dictionary<string, string> Settings { get; private set; }
		public SyncWriter LoginLog { get; private set; }

		public CoreStand()
		{
			Root = Path.Combine(Path.GetTempPath(), "evmetia-core-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Root);

			Node = new ServerNode { Namespace = "evmetia-test" };
			Node.Start(0);
			LoginLog = new SyncWriter();
			Login = new LoginServer(LoginLog);
			Node.Login = Login;
			Login.Start(0, Node.Address, new[] { "brunet.tcp://127.0.0.1:" + Node.Port }, Node.Namespace);

			Settings = new Dictionary<string, string>
			{
				{ "Config.SignInAddress", "127.0.0.1" },
				{ "Config.SignInPort", Login.Port.ToString() },
				{ "Config.SignUpAddress", "127.0.0.1" },
				{ "Config.SignUpPort", Login.Port.ToString() },
				{ "Config.LoginConnectionType", "Simple" }
			};
		}

		/// <summary>A new device: its own Core, data folder and device id; nobody signed in.</summary>
		public Device NewDevice()
		{
			var n = Interlocked.Increment(ref _count);
			var dir = Path.Combine(Root, "device" + n);
			Directory.CreateDirectory(dir);
			var device = new Device
			{
				Core = new CoreObject(Settings),
				Dir = dir,
				Container = new FileInfo(Path.Combine(dir, "container.bin")),
				Info = new Dictionary<string, string> { { "DeviceId", "device-" + n + "-" + Guid.NewGuid().ToString("N") } }
			};
			lock (_devices)
			{
				_devices.Add(device);
			}
			return device;
		}

		/// <summary>Signs a new user up on a new device; the name is made unique.</summary>
		public Device SignUp(string name)
		{
			var device = NewDevice();
			device.Login = name + Guid.NewGuid().ToString("N").Substring(0, 8);
			device.Email = device.Login + "@example.com";
			device.User = device.Core.Account.SignUp(device.Login, Password, Pin, device.Email, "hint of " + device.Login,
				device.Info, device.CreateDatabase, device.Container);
			return device;
		}

		/// <summary>The same user on a new device, signed in with the PIN.</summary>
		public Device SecondDevice(Device first)
		{
			var device = NewDevice();
			device.Login = first.Login;
			device.Email = first.Email;
			device.User = device.Core.Account.SignInOnNewDevice(first.Login, Password, Pin, device.Info, device.CreateDatabase,
				device.Container);
			return device;
		}

		/// <summary>
		/// What the app's service does once signed in: the stored user, a CryTransport,
		/// RegisterTransport, Connect; then waits until the node is connected.
		/// </summary>
		public Device Connect(Device device)
		{
			var user = device.Core.Account.GetStoredCryUser(ShowTypes.Online);
			device.Transport = new CryTransport(user);
			device.Core.RegisterTransport(device.Transport);
			device.Transport.Connect();
			Assert.True(WaitFor(device.Transport.IsConnected), "device " + device.Login + " did not connect");
			return device;
		}

		/// <summary>
		/// a finds b on the server and asks to subscribe; b accepts the invite. Waits until each
		/// has the other as a contact with a two-way subscription.
		/// </summary>
		public static void MakeContacts(Device a, Device b)
		{
			var found = a.Core.Contact.FindContactsRemote(b.UserId.ToString(), true).SingleOrDefault(c => c.UserId == b.UserId);
			Assert.NotNull(found);
			a.Core.Contact.AddContactFromGlobal(found);
			Assert.True(WaitFor(() => Is(b, a, SubscriptionType.Invite)), "no invite from " + a.Login);

			b.Core.Contact.AddContact(a.UserId);

			Assert.True(WaitFor(() => Is(a, b, SubscriptionType.Both) && !Is(b, a, SubscriptionType.Invite)),
				"subscription between " + a.Login + " and " + b.Login + " not accepted: " + State(a, b) + "/" + State(b, a));
		}

		/// <summary>Two new users, connected, each the other's contact.</summary>
		public Tuple<Device, Device> Friends()
		{
			var ann = Connect(SignUp("ann"));
			var bob = Connect(SignUp("bob"));
			MakeContacts(ann, bob);
			return Tuple.Create(ann, bob);
		}

		public static string State(Device owner, Device contact)
		{
			var c = owner.Core.Contact.GetContactByUserId(contact.UserId);
			return c == null ? "none" : ((SubscriptionType)c.Subscription).ToString();
		}

		private static bool Is(Device owner, Device contact, SubscriptionType subscription)
		{
			var c = owner.Core.Contact.GetContactByUserId(contact.UserId);
			return c != null && c.Subscription == (int)subscription;
		}

		public void Dispose()
		{
			lock (_devices)
			{
				foreach (var device in _devices)
				{
					try
					{
						device.Core.UnregisterTransport();
					}
					catch (Exception)
					{
					}
				}
			}
			Login.Stop();
			Node.Stop();
			try
			{
				Directory.Delete(Root, true);
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
		}

		/// <summary>Polls until the condition holds; false after the timeout.</summary>
		public static bool WaitFor(Func<bool> condition, int timeoutMs = 15000)
		{
			var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
			while (DateTime.UtcNow < end)
			{
				if (condition())
					return true;
				Thread.Sleep(50);
			}
			return condition();
		}
	}

	/// <summary>One app installation: a Core, its data folder, container file and device info.</summary>
	public sealed class Device
	{
		public CoreObject Core;
		public string Dir;
		public FileInfo Container;
		public Dictionary<string, string> Info;
		public string Login;
		public string Email;
		public UserInfo User;
		public CryTransport Transport;

		public long UserId { get { return User.Profile.UserId; } }

		/// <summary>What the app's CreateDatabase(name, pass) does.</summary>
		public void CreateDatabase(string name, string pass)
		{
			Core.CreateDatabase(Path.Combine(Dir, "data"), name, pass);
		}

		public string DatabaseFile(string name)
		{
			return Path.Combine(Dir, "data", name, "Databases", "EvmeTia2.db3");
		}
	}

	/// <summary>A text log several threads may write to.</summary>
	public sealed class SyncWriter : StringWriter
	{
		public override void WriteLine(string value)
		{
			lock (this)
			{
				base.WriteLine(value);
			}
		}

		public override string ToString()
		{
			lock (this)
			{
				return base.ToString();
			}
		}
	}

	[CollectionDefinition("Core")]
	public class CoreCollection : ICollectionFixture<CoreStand>
	{
	}
}
