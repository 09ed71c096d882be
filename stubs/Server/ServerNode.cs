// Stand-in of the EvmeTia server node (the "DhtServer" every client's NodeConfig.SNodeAddress
// names), written from the calls LordaNix makes and the pushes it handles: a node of the
// Brunet stand-in listening on 127.0.0.1 that answers the "CryDht.*" calls and pushes "Cryid.*"
// messages (presence, roster, phone confirmation) to the clients concerned. Users, their devices
// (node address, push mode), presence, rosters and subscriptions, profiles, photos, phone books
// and push registrations live in memory. With a login server joined (Login), only the user ids
// of its accounts are accepted.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using Brunet;
using Brunet.Messaging;
using Brunet.Symphony;
using Brunet.Transport;
using Brunet.Util;
using LordaNix.Communication;
using LordaNix.Dto;

namespace EvmeTia.Server
{
	/// <summary>The EvmeTia server node: Start it on a port, Stop it; its console lines go to Output.</summary>
	public class ServerNode : IRpcHandler
	{
		private class User
		{
			public long Id;
			public string Name, Email, Phone, CountryCode, Hint, PhotoId, SmsPhone, SmsCode;
			public bool PhoneConfirmed;
			public int Pin, Pin2;
			public byte[] Photo;
			public ShowTypes Show = ShowTypes.Chat;
			public readonly Dictionary<string, bool> Devices = new Dictionary<string, bool>(); // address -> push mode
			public readonly Dictionary<long, SubscriptionType> Roster = new Dictionary<long, SubscriptionType>();
			public int RosterVersion;
			public readonly Dictionary<long, Presence> PendingIn = new Dictionary<long, Presence>(); // subscription requests
			public readonly HashSet<string> PhoneBook = new HashSet<string>();
			public readonly Dictionary<string, int> PushRegIds = new Dictionary<string, int>(); // reg id -> device type
		}

		private readonly object _sync = new object();
		private readonly Dictionary<long, User> _users = new Dictionary<long, User>();
		private StructuredNode _node;
		private Thread _runner;

		/// <summary>The console lines of the server (start, SMS codes, pushes, devices coming and going).</summary>
		public event Action<string> Output;

		/// <summary>The overlay (Brunet namespace) the node belongs to; clients must use the same.</summary>
		public string Namespace { get; set; }

		/// <summary>The newest client version; a Version call with another one gets an update answer.</summary>
		public string LatestVersion { get; set; }

		/// <summary>The node's address (what clients put in NodeConfig.SNodeAddress).</summary>
		public string Address { get; private set; }

		/// <summary>The loopback port the node listens on.</summary>
		public int Port { get; private set; }

		/// <summary>The login server whose accounts may use the node; null accepts any user id.</summary>
		public Login.LoginServer Login { get; set; }

		public ServerNode()
		{
			Namespace = "evmetia";
		}

		/// <summary>Listens on 127.0.0.1:port (0: a free port, see Port) with the given node address or a new one.</summary>
		public void Start(int port, string nodeAddress = null)
		{
			var address = string.IsNullOrEmpty(nodeAddress) ? new AHAddress(RandomNumberGenerator.Create()) : AddressParser.Parse(nodeAddress);
			_node = new StructuredNode(address, Namespace);
			var listener = new TcpEdgeListener(port);
			_node.AddEdgeListener(listener);
			listener.Start(_node);
			_node.Rpc.AddHandler("CryDht", this);
			_runner = new Thread(_node.Connect) { IsBackground = true, Name = "EvmeTia server node" };
			_runner.Start();
			Address = address.ToString();
			Port = listener.Port;
			Write("EvmeTia server node {0} (namespace {1}) listening on 127.0.0.1:{2}", Address, Namespace, Port);
		}

		public void Stop()
		{
			if (_node == null)
				return;
			_node.Disconnect();
			_runner.Join(5000);
			_node = null;
			Write("EvmeTia server node stopped");
		}

		private void Write(string format, params object[] args)
		{
			var output = Output;
			if (output != null)
				output(string.Format(format, args));
		}

		public void HandleRpc(ISender caller, string method, IList args, object request_state)
		{
			object result;
			lock (_sync)
			{
				result = Handle(method, args, GetAddress(caller));
			}
			_node.Rpc.SendResult(request_state, result);
		}

		private static string GetAddress(ISender sender)
		{
			while (sender is IWrappingSender)
				sender = ((IWrappingSender)sender).WrappedSender;
			var ah = sender as AHSender;
			return ah != null ? ah.Destination.ToString() : null;
		}

		private object Handle(string method, IList args, string caller)
		{
			User user = args.Count > 0 && args[0] is long ? GetUser((long)args[0]) : null;
			switch (method)
			{
				case "Ping":
					return user.Devices.ContainsKey(caller);
				case "Presence":
					OnPresence(new Presence((IDictionary)args[0]), caller);
					return null;
				case "Map":
					var devices = new ArrayList();
					foreach (long id in (IList)args[0])
						foreach (var device in GetUser(id).Devices)
							devices.Add(new Hashtable { { "U", id }, { "A", device.Key }, { "P", device.Value } });
					return devices;
				case "HelpAddr":
					return Address;
				case "Roster":
					var request = new RosterRequest((IDictionary)args[0]);
					var roster = GetRoster(GetUser(request.UserId), request.Version);
					if (args.Count > 1)
						return roster;
					Push(caller, "Roster", roster);
					return null;
				case "RPresences":
					foreach (var contact in user.Roster.Where(c => c.Value == SubscriptionType.Both).Select(c => GetUser(c.Key)))
						foreach (var device in contact.Devices)
							Push(caller, "Presence", contact.Id, Available(contact, device.Key, device.Value).ToDictionary());
					return null;
				case "SubscriptionR":
					foreach (var pending in user.PendingIn.Values)
						Push(caller, "Presence", pending.From, pending.ToDictionary());
					return null;
				case "Version":
					return !IsNewer(LatestVersion, (string)args[1]) ? null : new VersionTO
					{
						Name = "EvmeTia", Version = LatestVersion, FileName = "EvmeTia-" + LatestVersion + ".apk",
						UpdateVersionType = UpdateVersionTypes.AskForDownload
					}.ToDictionary();
				case "Find":
					var find = new FindRequest();
					find.FromDictionary((IDictionary)args[1]);
					var query = find.Query ?? "";
					var found = new FindResponse();
					foreach (var other in _users.Values.Where(u => u != user && Matches(u, query)))
						found.Items.Add(RosterItem(user, other));
					return found.ToDictionary();
				case "Photo":
					return OnPhoto((IDictionary)args[0]);
				case "Profile":
					var profile = new ProfileTO((IDictionary)args[1]);
					user.Name = profile.Name ?? user.Name;
					user.Email = profile.Email ?? user.Email;
					user.Phone = profile.Phone ?? user.Phone;
					user.CountryCode = profile.PhoneCountryCode ?? user.CountryCode;
					ChangeRosters(_users.Values.Where(u => u.Roster.ContainsKey(user.Id)).ToArray());
					return true;
				case "PhoneConfirm":
					OnPhoneConfirm(user, new PhoneVerificationTO((IDictionary)args[1]), caller);
					return null;
				case "Phonebook":
					var phonebook = new PhonebookRequest((IDictionary)args[1]);
					user.PhoneBook.UnionWith(phonebook.PhonesToAdd ?? new List<string>());
					user.PhoneBook.ExceptWith(phonebook.PhonesToRemove ?? new List<string>());
					Write("User {0} phone book: {1} numbers", user.Id, user.PhoneBook.Count);
					return null;
				case "Pin":
					user.Pin = (int)args[1];
					if (Login != null)
						Login.FindUser(user.Id).Pin = user.Pin;
					Write("User {0} pin changed", user.Id);
					return null;
				case "Hint":
					var hint = new HintEventArgs();
					hint.FromDictionary((IDictionary)args[1]);
					user.Pin2 = hint.Pin2;
					user.Hint = hint.Hint;
					if (Login != null)
						Login.FindUser(user.Id).Hint = user.Hint;
					return true;
				case "PushAddRegId":
					var registration = (IList)args[1];
					user.PushRegIds[(string)registration[0]] = (int)registration[1];
					Write("User {0} push registration {1}", user.Id, registration[0]);
					return true;
				case "PushToSleep":
					var sleep = new PushToSleepRequest();
					sleep.FromDictionary((IDictionary)args[1]);
					user.PushRegIds[sleep.RegId] = sleep.DeviceType;
					Write("User {0} asleep, woken by a push to {1}", user.Id, sleep.RegId);
					return true;
				case "PushAwake":
					var target = GetUser((long)args[1]);
					Write("Push wake-up for user {0} from user {1} to {2}", target.Id, user.Id,
						target.PushRegIds.Count == 0 ? "no registered device" : string.Join(", ", target.PushRegIds.Keys));
					return null;
				case "Time":
					return DateTime.UtcNow.Ticks;
				default:
					throw new AdrException(RpcManager.ErrorNoHandler, "No server method " + method);
			}
		}

		private User GetUser(long id)
		{
			User user;
			if (!_users.TryGetValue(id, out user))
			{
				var account = Login == null ? null : Login.FindUser(id);
				if (Login != null && account == null)
					throw new AdrException(LordaNix.Cry.ServiceException.ErrorCodes.AccountNotFound, "Unknown user " + id);
				_users[id] = user = new User { Id = id };
				if (account != null)
				{
					user.Name = account.Name;
					user.Email = account.Email;
				}
			}
			return user;
		}

		#region Presence and subscriptions

		private void OnPresence(Presence p, string caller)
		{
			var user = GetUser(p.From);
			var address = p.Address ?? caller;
			if (p.Type == Presence.Types.Available)
			{
				user.Devices[address] = p.InPushMode;
				user.Show = p.Show;
				Write("User {0} device {1} available{2}", user.Id, address, p.InPushMode ? " (push mode)" : "");
				SendPresence(user, p, address);
				return;
			}
			if (p.Type == Presence.Types.Unavailable)
			{
				if (!user.Devices.Remove(address))
					return;
				// Off: only this device went away; the others keep the user's status.
				p.Show = user.Devices.Count > 0 ? ShowTypes.Off : ShowTypes.Unavailable;
				Write("User {0} device {1} unavailable", user.Id, address);
				SendPresence(user, p, address);
				return;
			}
			// A subscription links two users both ways: a request (the asker's roster says To,
			// the other's Invite) becomes Both when accepted; either side's Unsubscribe, or
			// Unsubscribed (a refusal), ends the link for both.
			var contact = GetUser(p.To);
			SubscriptionType was;
			user.Roster.TryGetValue(contact.Id, out was);
			switch (p.Type)
			{
				case Presence.Types.Subscribe:
					if (string.IsNullOrWhiteSpace(p.Username))
						p.Username = user.Name;
					if (was == SubscriptionType.Both)
						break;
					contact.PendingIn[user.Id] = p;
					user.Roster[contact.Id] = SubscriptionType.To;
					contact.Roster[user.Id] = SubscriptionType.Invite;
					break;
				case Presence.Types.Subscribed:
					user.PendingIn.Remove(contact.Id);
					user.Roster[contact.Id] = contact.Roster[user.Id] = SubscriptionType.Both;
					break;
				case Presence.Types.Unsubscribe:
				case Presence.Types.Unsubscribed:
					user.PendingIn.Remove(contact.Id);
					contact.PendingIn.Remove(user.Id);
					user.Roster[contact.Id] = contact.Roster[user.Id] = SubscriptionType.None;
					break;
				default:
					return;
			}
			ChangeRosters(new[] { user, contact });
			foreach (var device in contact.Devices.Keys)
				Push(device, "Presence", user.Id, p.ToDictionary());
			// Linked users see each other's devices come; unlinked ones see them go.
			if (p.Type == Presence.Types.Subscribed)
			{
				ShowDevices(user, contact);
				ShowDevices(contact, user);
			}
			else if (was == SubscriptionType.Both && p.Type != Presence.Types.Subscribe)
			{
				HideDevices(user, contact);
				HideDevices(contact, user);
			}
		}

		private void ShowDevices(User user, User to)
		{
			foreach (var device in user.Devices)
				SendTo(to, "Presence", user.Id, Available(user, device.Key, device.Value).ToDictionary());
		}

		private void HideDevices(User user, User to)
		{
			foreach (var device in user.Devices.Keys)
				SendTo(to, "Presence", user.Id, new Presence(user.Id) { Type = Presence.Types.Unavailable, Address = device, Show = ShowTypes.Unavailable }.ToDictionary());
		}

		/// <summary>Sends a presence of user to the contacts who see it and to the user's other devices.</summary>
		private void SendPresence(User user, Presence p, string from)
		{
			var dictionary = p.ToDictionary();
			foreach (var device in user.Devices.Keys.Where(a => a != from))
				Push(device, "Presence", user.Id, dictionary);
			foreach (var contact in user.Roster.Where(c => c.Value == SubscriptionType.Both))
				SendTo(GetUser(contact.Key), "Presence", user.Id, dictionary);
		}

		private static Presence Available(User user, string address, bool push)
		{
			return new Presence(user.Id) { Type = Presence.Types.Available, Show = user.Show, Address = address, InPushMode = push };
		}

		#endregion

		#region Roster, directory and services

		/// <summary>The roster of user as an answer to a client holding version: all of it, unless that version is current.</summary>
		private IDictionary GetRoster(User user, int version)
		{
			var response = new RosterResponse { UserId = user.Id, Version = user.RosterVersion, Status = RosterResponse.Types.Success };
			if (version != user.RosterVersion)
			{
				response.Status = RosterResponse.Types.Update;
				response.Items = user.Roster.Keys.Select(id => RosterItem(user, GetUser(id))).ToList();
			}
			return response.ToDictionary();
		}

		private static RosterItemTO RosterItem(User owner, User contact)
		{
			SubscriptionType subscription;
			owner.Roster.TryGetValue(contact.Id, out subscription);
			return new RosterItemTO
			{
				UserId = contact.Id, Name = contact.Name, Email = contact.Email, Phone = contact.Phone,
				PhotoId = contact.PhotoId, Subscription = subscription
			};
		}

		/// <summary>The rosters of these users changed (or their contacts' data): push them the new version.</summary>
		private void ChangeRosters(IEnumerable<User> users)
		{
			foreach (var user in users.Distinct())
			{
				user.RosterVersion++;
				foreach (var device in user.Devices.Keys)
					Push(device, "Roster", GetRoster(user, -1));
			}
		}

		private static bool Matches(User user, string query)
		{
			return user.Id.ToString() == query
				|| new[] { user.Name, user.Email, user.Phone }.Any(s => s != null && s.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0);
		}

		private static bool IsNewer(string latest, string current)
		{
			Version a, b;
			if (latest == null)
				return false;
			return Version.TryParse(latest, out a) && Version.TryParse(current, out b) ? a > b : latest != current;
		}

		private IDictionary OnPhoto(IDictionary d)
		{
			var request = new GetResourceRequest();
			request.FromDictionary(d);
			var user = GetUser(request.UserId);
			var response = new GetResourceResponse();
			switch (request.Type)
			{
				case GetResourceRequest.Types.GET:
					response.PhotoId = user.PhotoId;
					if (user.PhotoId != request.CurrentPhotoId)
						response.ImageContent = user.Photo;
					break;
				case GetResourceRequest.Types.UPDATE:
					user.Photo = request.ImageContent;
					user.PhotoId = response.PhotoId = Guid.NewGuid().ToString("N");
					ChangeRosters(_users.Values.Where(u => u.Roster.ContainsKey(user.Id)).ToArray());
					break;
				case GetResourceRequest.Types.REMOVE:
					user.Photo = null;
					user.PhotoId = null;
					ChangeRosters(_users.Values.Where(u => u.Roster.ContainsKey(user.Id)).ToArray());
					break;
			}
			return response.ToDictionary();
		}

		/// <summary>No code: a new one goes by "SMS" (the console). With a code: it is checked.</summary>
		private void OnPhoneConfirm(User user, PhoneVerificationTO request, string caller)
		{
			var answer = new PhoneVerificationTO { PhoneNumber = request.PhoneNumber };
			if (request.ConfirmationCode == null)
			{
				user.SmsPhone = request.PhoneNumber;
				user.SmsCode = RandomNumberGenerator.GetInt32(10000).ToString("D4");
				Write("SMS to {0} (user {1}): code {2}", request.PhoneNumber, user.Id, user.SmsCode);
				answer.ResponseCode = PhoneVerificationTO.ResponseSmsSent;
			}
			else if (user.SmsCode == null || user.SmsPhone != request.PhoneNumber)
				answer.ResponseCode = PhoneVerificationTO.ResponseError;
			else if (user.SmsCode != request.ConfirmationCode)
				answer.ResponseCode = PhoneVerificationTO.ResponseCodeError;
			else
			{
				user.Phone = request.PhoneNumber;
				user.PhoneConfirmed = true;
				user.SmsCode = null;
				answer.ResponseCode = PhoneVerificationTO.ResponseOk;
			}
			Push(caller, "PhoneConfirm", answer.ToDictionary());
		}

		#endregion

		private void SendTo(User user, string method, params object[] args)
		{
			foreach (var device in user.Devices.Keys)
				Push(device, method, args);
		}

		/// <summary>Calls "Cryid.method" on the node at address, wanting no reply.</summary>
		private void Push(string address, string method, params object[] args)
		{
			if (address == null)
				return;
			try
			{
				_node.Rpc.Invoke(new AHExactSender(_node, AddressParser.Parse(address)), null, "Cryid." + method, args);
			}
			catch (Exception e)
			{
				Write("Push {0} to {1} failed: {2}", method, address, e.Message);
			}
		}
	}
}
