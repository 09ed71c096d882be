/*
 * Drives each job of the P2PClient API end to end between clients joined to a local test network.
 * Each test opens a LordaNixNet in a using block so its nodes and files are disposed, joins users,
 * and hooks client events into Inbox queues. It then waits on those queues for what the other side
 * should raise. Calls answer asynchronously, so each assertion follows a Take on an inbox rather
 * than the call itself. Befriend links two users before any step that needs presence or roster
 * state, and the net's Log inbox shows effects that raise no client event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using LordaNix.Communication;
using LordaNix.Cry;
using LordaNix.Cry.Events;
using LordaNix.Cry.Senders;
using LordaNix.Dto;
using LordaNix.Dto.Sync;
using Xunit;

namespace EvmeTia.Tests.P2P
{
	/// <summary>
	/// Each job of LordaNix through P2PClient, between clients joined to the server node stand-in:
	/// user 1 on a mobile node (SmartNode), user 2 (and a second device of user 1) on full nodes.
	/// </summary>
	[Collection("LordaNix")]
	public class P2PClientJobTests
	{
		[Fact]
		public void Connects_pings_the_server_and_reports_its_status()
		{
			using (var net = new LordaNixNet())
			{
				var a = net.Join(1);
				var b = net.Join(2, false);
				// Statuses is taken in order, so Connecting must come before Connected.
				Assert.Equal(NodeStatus.Connecting, a.Statuses.Take().NewStatus);
				Assert.Equal(NodeStatus.Connected, a.Statuses.Take().NewStatus);
				Assert.True(a.Client.IsConnected());
				// Waits for the roster sync that follows connecting to end before Befriend changes
				// the roster.
				a.RosterEnds.Take();
				net.Befriend(a, b);

				// Stopping raises Disconnected locally, and b, now a subscribed contact, is told
				// user 1 is unavailable; without the earlier Befriend that presence would not
				// reach b.
				a.Stop();
				Assert.Equal(NodeStatus.Disconnected, a.Statuses.Take().NewStatus);
				Assert.False(a.Client.IsConnected());
				b.Presences.Take(p => p.UserId == 1 && p.WrapMessage.Show == ShowTypes.Unavailable);
			}
		}

		[Fact]
		public void Subscribes_and_sends_presence_to_subscribed_contacts()
		{
			using (var net = new LordaNixNet())
			{
				var a = net.Join(1);
				var b = net.Join(2, false);
				net.Befriend(a, b);
				b.Presences.Take(p => p.UserId == 1 && p.WrapMessage.Type == Presence.Types.Available);

				// A status change keeps the presence type Available and only changes Show.
				a.Client.ChangeStatus(ShowTypes.Away);
				b.Presences.Take(p => p.UserId == 1 && p.WrapMessage.Type == Presence.Types.Available && p.WrapMessage.Show == ShowTypes.Away);

				// Unsubscribing ends the link both ways: b gets Unsubscribe, both roster items
				// fall to None, and b then sees user 1 as unavailable.
				a.Client.SendUnsubscribeRequestSync(2);
				b.Presences.Take(p => p.UserId == 1 && p.WrapMessage.Type == Presence.Types.Unsubscribe);
				a.RosterItems.Take(i => i.UserId == 2 && i.Subscription == SubscriptionType.None);
				b.RosterItems.Take(i => i.UserId == 1 && i.Subscription == SubscriptionType.None);
				b.Presences.Take(p => p.UserId == 1 && p.WrapMessage.Show == ShowTypes.Unavailable);

				// b asks again and a refuses with Unsubscribed, so b's item for user 1 stays at
				// None.
				b.Client.SendSubscriptionRequestSync(1, null);
				a.Presences.Take(p => p.UserId == 2 && p.WrapMessage.Type == Presence.Types.Subscribe);
				a.Client.SendUnsubscribedRequestSync(2);
				b.Presences.Take(p => p.UserId == 1 && p.WrapMessage.Type == Presence.Types.Unsubscribed);
				b.RosterItems.Take(i => i.UserId == 1 && i.Subscription == SubscriptionType.None);
			}
		}

		[Fact]
		public void Syncs_the_roster_at_start_and_finds_users()
		{
			using (var net = new LordaNixNet())
			{
				var a = net.Join(1);
				var b = net.Join(2, false);
				var done = new Inbox<bool>();
				// The error callback adds false, so a failed update fails the assertion instead of
				// leaving Take waiting.
				b.Client.UpdateUserInfo("Bob Builder", "bob@example.com", "+100200", "1", done.Add, e => done.Add(false));
				Assert.True(done.Take());
				net.Befriend(a, b);

				// A second device of user 1 joins after the friendship exists, so its start-up
				// roster sync must already carry user 2 as Both with the name set above.
				var a2 = net.Join(1, false);
				var item = a2.RosterItems.Take(i => i.UserId == 2);
				Assert.Equal(SubscriptionType.Both, item.Subscription);
				Assert.Equal("Bob Builder", item.Name);
				a2.RosterEnds.Take();
				a2.Presences.Take(p => p.UserId == 2 && p.WrapMessage.Type == Presence.Types.Available);

				// The search text matches part of the name given above, and each result carries
				// the asker's subscription to that user.
				var found = Assert.Single(a.Client.SendFindRequest("bob"));
				Assert.Equal(2, found.UserId);
				Assert.Equal("bob@example.com", found.Email);
				Assert.Equal(SubscriptionType.Both, found.Subscription);
				// No match gives an empty list, not null.
				Assert.Empty(a.Client.SendFindRequest("nobody"));
			}
		}

		[Fact]
		public void Uses_the_account_services_of_the_server()
		{
			using (var net = new LordaNixNet())
			{
				var a = net.Join(1);
				var b = net.Join(2, false);

				var done = new Inbox<bool>();
				a.Client.UpdateUserInfo("Alice", "alice@example.com", "+1555", "1", done.Add, e => done.Add(false));
				Assert.True(done.Take());
				Assert.Equal("Alice", Assert.Single(b.Client.SendFindRequest("alice")).Name);

				var images = new Inbox<Tuple<bool, string>>();
				a.Client.LocalUser.ImageChange += (ok, id, e) => images.Add(Tuple.Create(ok, id));
				// The call's return is checked to be empty; the new image id comes only through
				// the ImageChange event.
				Assert.Equal("", a.Client.UpdateImage(new byte[] { 1, 2, 3 }));
				var image = images.Take();
				Assert.True(image.Item1);
				// A null id fetches the current image with its id; passing the id the caller
				// already holds returns no bytes, so an unchanged image is not sent again.
				var got = b.Client.GetUserImage(1, null);
				Assert.Equal(image.Item2, got.Item1);
				Assert.Equal(new byte[] { 1, 2, 3 }, got.Item2);
				Assert.Null(b.Client.GetUserImage(1, image.Item2).Item2);

				Assert.True(a.Client.UpdateHint(1234, "the usual"));

				var phone = new Inbox<TransMsg<PhoneVerificationTO>>();
				a.Client.OnPhoneVerification += phone.Add;
				a.Client.SendConfirmationPhoneCodeToMe("+1555");
				Assert.Equal(PhoneVerificationTO.ResponseSmsSent, phone.Take().WrapMessage.ResponseCode);
				// The code is the last space-separated word of the server's SMS log line.
				var code = net.Log.Take(l => l.StartsWith("SMS to +1555 (user 1): code ")).Split(' ').Last();
				// Sends a code sure to differ from the real one: "1111" if the real code is
				// "0000", else "0000".
				a.Client.SendConfirmationPhoneCode("+1555", code == "0000" ? "1111" : "0000");
				Assert.Equal(PhoneVerificationTO.ResponseCodeError, phone.Take().WrapMessage.ResponseCode);
				a.Client.SendConfirmationPhoneCode("+1555", code);
				Assert.Equal(PhoneVerificationTO.ResponseOk, phone.Take().WrapMessage.ResponseCode);

				// The first list adds numbers and the second removes them: three added, then "+2"
				// removed, leaves 3 then 2.
				a.Client.SendPhoneBook(new List<string> { "+1", "+2", "+3" }, null);
				net.Log.Take(l => l == "User 1 phone book: 3 numbers");
				a.Client.SendPhoneBook(null, new List<string> { "+2" });
				net.Log.Take(l => l == "User 1 phone book: 2 numbers");
				a.Client.UpdatePin(9876);
				net.Log.Take(l => l == "User 1 pin changed");

				var versions = new Inbox<TransMsg<VersionTO>>();
				a.Client.OnNewVersion += versions.Add;
				// The server's latest version is set above the "2.0" the client reports, so
				// OnNewVersion fires with "2.1".
				net.Server.LatestVersion = "2.1";
				a.Client.SendCheckVersionRequest("2.0");
				Assert.Equal("2.1", versions.Take().WrapMessage.Version);

				var time = new Inbox<long>();
				// The error callback adds -1, which falls outside the one-minute window around the
				// local UTC clock.
				a.Client.SendGetTimeRequest(time.Add, e => time.Add(-1));
				Assert.InRange(time.Take(), DateTime.UtcNow.AddMinutes(-1).Ticks, DateTime.UtcNow.AddMinutes(1).Ticks);
			}
		}

		[Fact]
		public void Chats_with_receipts_edits_and_typing()
		{
			using (var net = new LordaNixNet())
			{
				var a = net.Join(1);
				// The second device of user 1 should get a copy of what user 1 sends.
				var a2 = net.Join(1, false);
				var b = net.Join(2, false);
				var bMessages = new Inbox<TransMsg<ChatPacket>>();
				b.Client.OnMessage += bMessages.Add;
				var a2Messages = new Inbox<TransMsg<ChatPacket>>();
				a2.Client.OnMessage += a2Messages.Add;
				var sent = new Inbox<bool>();
				var chat = Guid.NewGuid();
				var time = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc);

				a.Client.SendChatMessage(2, "hello", null, 42, chat, time, 1, (ok, r, e) => sent.Add(ok));
				Assert.True(sent.Take());
				var message = bMessages.Take();
				Assert.Equal(1, message.UserId);
				Assert.Equal("hello", message.WrapMessage.Body);
				Assert.Equal(42, message.WrapMessage.MessageId);
				Assert.Equal(chat, message.WrapMessage.ChatGuid);
				Assert.Equal(time.Ticks, message.WrapMessage.Time.Ticks);
				// The sender's other device gets the message flagged IsMyOtherNode, with To still
				// naming recipient 2.
				var copy = a2Messages.Take();
				Assert.True(copy.IsMyOtherNode);
				Assert.Equal(2, copy.WrapMessage.To);

				var delivered = new Inbox<TransMsg<int>>();
				a.Client.OnMessageDelivered += delivered.Add;
				// The argument order differs between these receipts: the delivered status takes
				// the user then the message id, the read receipt the message id then the user.
				b.Client.SendMessageDeliveredStatus(1, 42);
				Assert.Equal(42, delivered.Take(d => d.UserId == 2).WrapMessage);
				var read = new Inbox<TransMsg<int>>();
				a.Client.OnMessageRead += read.Add;
				b.Client.SendMessageRead(42, 1);
				Assert.Equal(42, read.Take(d => d.UserId == 2).WrapMessage);

				var modified = new Inbox<TransMsg<MessageModificationTo>>();
				b.Client.OnMessageModified += modified.Add;
				// The edit names message 42, which the receiver reads back as MessageHash,
				// together with the new text and text version 2.
				a.Client.SendModifiedMessage(2, 42, chat, "hello!", 2, MessageStatusType.Modified, (ok, r, e) => sent.Add(ok));
				Assert.True(sent.Take());
				var edit = modified.Take().WrapMessage;
				Assert.Equal(42, edit.MessageHash);
				Assert.Equal("hello!", edit.Text);
				Assert.Equal(2, edit.TextVersion);
				Assert.Equal(MessageStatusType.Modified, edit.ViewStatus);

				var typing = new Inbox<TransMsg<TypingMessage>>();
				a.Client.OnTypingNotification += typing.Add;
				b.Client.SendTypingNotification(1, TypingMessage.IsTypingType.Typing, chat);
				var notice = typing.Take();
				Assert.Equal(2, notice.UserId);
				Assert.Equal(TypingMessage.IsTypingType.Typing, notice.WrapMessage.Type);
				Assert.Equal(chat, notice.WrapMessage.ChatGuid);
			}
		}

		/// <summary>
		/// 300000 bytes leave a partial last block of 1000 after 23 whole blocks of 13000.
		/// </summary>
		[Theory]
		[InlineData(300000)]
		// Three whole blocks of 13000 bytes go out together, so the finish reply comes after the last one.
		[InlineData(39000)]
		public void Offers_and_transfers_a_file(int size)
		{
			using (var net = new LordaNixNet())
			{
				var a = net.Join(1);
				var b = net.Join(2, false);
				var source = net.NewFile(size);
				var target = Path.Combine(net.Root, "download");
				var bMessages = new Inbox<TransMsg<ChatPacket>>();
				b.Client.OnMessage += bMessages.Add;
				var sent = new Inbox<bool>();
				// Only the offer goes out here; the bytes move after the receiver asks for them.
				a.Client.SendFileMessage(2, "photo.jpg", size, 77, null, DateTime.UtcNow, (ok, r, e) => sent.Add(ok));
				Assert.True(sent.Take());
				var offer = bMessages.Take().WrapMessage;
				Assert.Equal("photo.jpg", offer.Body);
				Assert.Equal(size, offer.FileSize);
				Assert.Equal(ContentType.File, offer.ContentType);

				var requests = new Inbox<TransMsg<int>>();
				a.Client.OnFileStateChange += requests.Add;
				var aStatus = new Inbox<FileEventArgs>();
				a.Client.OnFileStatusChange += aStatus.Add;
				var bStatus = new Inbox<FileEventArgs>();
				b.Client.OnFileStatusChange += bStatus.Add;
				var added = new Inbox<TransmitionFileStateArgs>();
				b.Client.FileStateAdded += (s, e) => added.Add(e);
				var removed = new Inbox<TransmitionFileStateArgs>();
				b.Client.FileStateRemoved += (s, e) => removed.Add(e);
				using (var output = new FileStream(target, FileMode.Create, FileAccess.ReadWrite))
				{
					// DownloadFile records an output state, which FileStateAdded and
					// IsOutputStateExist confirm, and sends a request that reaches a through
					// OnFileStateChange with hash 77 and b's user id and node address.
					b.Client.DownloadFile(1, 77, size, output);
					Assert.Equal(77, added.Take().FileHash);
					Assert.True(b.Client.IsOutputStateExist(77));
					var request = requests.Take();
					Assert.Equal(77, request.WrapMessage);
					Assert.Equal(2, request.UserId);
					// a answers by streaming the source to the requester's address; the last
					// argument is the start offset, 0 here and 80000 in the restore test.
					a.Client.SendFile(new FileStream(source, FileMode.Open, FileAccess.Read), request.UserId, request.NodeAddress, 77, 1, 0);
					// Both sides report Finish, and b drops its output state with status Finish.
					bStatus.Take(e => e.FileHash == 77 && e.Status == FileStatusType.Finish);
					aStatus.Take(e => e.FileHash == 77 && e.Status == FileStatusType.Finish);
					Assert.Equal(FileStatusType.Finish, removed.Take(e => e.FileHash == 77).FileStatus);
					// Waits until the downloader has closed the stream it was given, since
					// CanWrite turns false once a FileStream is disposed; the using block would
					// otherwise close it first.
					Assert.True(SpinWait.SpinUntil(() => !output.CanWrite, LordaNixNet.Timeout), "the download kept its file open");
				}
				Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(target));
			}
		}

		[Fact]
		public void Restores_a_broken_file_transfer()
		{
			using (var net = new LordaNixNet())
			{
				var a = net.Join(1);
				var b = net.Join(2, false);
				var source = net.NewFile(200000);
				var bytes = File.ReadAllBytes(source);
				var target = Path.Combine(net.Root, "part");
				// Writes the first 80000 bytes of the source to act as an unfinished download.
				File.WriteAllBytes(target, bytes.Take(80000).ToArray());
				var asked = new Inbox<TransMsg<CanRestoreRequest>>();
				b.Client.OnCanRestoreRequest += asked.Add;
				var answers = new Inbox<TransMsg<CanRestoreResponse>>();
				a.Client.OnCanRestoreResponse += answers.Add;
				var crcs = new Inbox<TransMsg<CheckCrcTO>>();
				a.Client.OnCheckCRC += crcs.Add;
				var crcAnswers = new Inbox<TransMsg<CheckFileCrcResponseTO>>();
				b.Client.OnCheckCRCResponse += crcAnswers.Add;
				var restores = new Inbox<TransMsg<RestoreFileTO>>();
				a.Client.OnRestoreFileTransfer += restores.Add;
				var bStatus = new Inbox<FileEventArgs>();
				b.Client.OnFileStatusChange += bStatus.Add;

				// b reads the last argument back as IsOwner.
				a.Client.SendCanRestoreRequest(55, 2L, true);
				var ask = asked.Take();
				Assert.Equal(55, ask.WrapMessage.FileHash);
				Assert.True(ask.WrapMessage.IsOwner);
				// The reply goes to the node address that came with the request.
				b.Client.SendCanRestoreResponse(55, ask.NodeAddress, true, "partly here");
				var answer = answers.Take().WrapMessage;
				Assert.True(answer.Result);
				Assert.Equal("partly here", answer.Reason);

				// The CRC value is not computed from the file; the test only checks that it and
				// the length arrive unchanged.
				b.Client.SendCrcCheckRequest(ask.NodeAddress, 55, 123456u, 80000);
				var crc = crcs.Take();
				Assert.Equal(123456u, crc.WrapMessage.Crc);
				Assert.Equal(80000, crc.WrapMessage.Length);
				a.Client.SendCrcCheckResponse(crc.NodeAddress, 55, CheckFileCrcResponseTO.CheckCrcStatus.Success, 80000);
				Assert.Equal(CheckFileCrcResponseTO.CheckCrcStatus.Success, crcAnswers.Take().WrapMessage.CrcStatus);

				// The output starts at 80000, so resent bytes are written after the kept part.
				using (var output = new FileStream(target, FileMode.Open, FileAccess.ReadWrite) { Position = 80000 })
				{
					b.Client.SendRestoreFileTransfer(ask.NodeAddress, 1, 55, 200000, output, 80000);
					var restore = restores.Take();
					Assert.Equal(55, restore.WrapMessage.FileHash);
					Assert.Equal(80000, restore.WrapMessage.Offset);
					// The source is read from the same offset, and the UniqueId comes from the
					// restore message.
					var input = new FileStream(source, FileMode.Open, FileAccess.Read) { Position = 80000 };
					a.Client.SendFile(input, restore.UserId, restore.NodeAddress, 55, restore.WrapMessage.UniqueId, 80000);
					bStatus.Take(e => e.FileHash == 55 && e.Status == FileStatusType.Finish);
					Assert.True(SpinWait.SpinUntil(() => !output.CanWrite, LordaNixNet.Timeout), "the download kept its file open");
				}
				// The whole file matches only if the kept prefix and the resent tail join at
				// 80000.
				Assert.Equal(bytes, File.ReadAllBytes(target));
			}
		}

		[Fact]
		public void Syncs_history_between_two_devices_of_a_user()
		{
			using (var net = new LordaNixNet())
			{
				var d1 = net.Join(1);
				var d2 = net.Join(1, false);
				var chat = Guid.NewGuid();
				var start = new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc);
				var end = start.AddDays(2);

				var baseSync = new Inbox<TransMsg<SyncRequest>>();
				d2.Client.OnBaseSyncRequest += baseSync.Add;
				// Base sync is addressed by user id and reaches the user's other device, flagged
				// IsMyOtherNode.
				d1.Client.SendBaseSync(1, new List<SyncChat> { new SyncChat { ChatGuid = chat, ChatDataHash = 5, ParticipantsHash = 6 } });
				var request = baseSync.Take();
				Assert.True(request.IsMyOtherNode);
				Assert.Equal(5, Assert.Single(request.WrapMessage.ChatTimeStamps).ChatDataHash);

				var baseSyncResponse = new Inbox<TransMsg<SyncResponse>>();
				d1.Client.OnBaseSyncResponse += baseSyncResponse.Add;
				// The chat listed first comes back as ChatMissed.
				d2.Client.SendBaseSyncResponse(request.NodeAddress, new List<Guid> { chat }, new List<Guid>(), new List<Guid>());
				Assert.Equal(chat, Assert.Single(baseSyncResponse.Take().WrapMessage.ChatMissed));

				var details = new Inbox<TransMsg<List<Guid>>>();
				d2.Client.OnGetChatDetails += details.Add;
				// From here on, requests go to a device's node address rather than to a user id.
				d1.Client.GetChatDetails(d2.Address, new List<Guid> { chat });
				Assert.Equal(chat, Assert.Single(details.Take().WrapMessage));

				var fullDetails = new Inbox<TransMsg<SyncChatDetailsTO>>();
				d1.Client.OnFullChatDetails += fullDetails.Add;
				var participant = new ParticipantTO { UserId = 2, Name = "Bob", AddedDate = start, Action = ChatParticipantActionType.Added };
				d2.Client.SendChatDetails(d1.Address, new SyncChatDetailsTO
				{
					Chat = new ChatTO { Guid = chat, Name = "Team", CreatorUserId = 1, CreationTime = start, ModifiedTime = end },
					Participants = new List<ParticipantTO> { participant }
				});
				Assert.Equal("Team", fullDetails.Take().WrapMessage.Chat.Name);

				var participants = new Inbox<TransMsg<SyncParticipant>>();
				d1.Client.OnParticipantsSync += participants.Add;
				d2.Client.SendSyncParticipantsRequest(d1.Address, chat, new List<ParticipantTO> { participant });
				Assert.Equal("Bob", Assert.Single(participants.Take().WrapMessage.Participants).Name);

				var periods = new Inbox<TransMsg<DetailedPeriod>>();
				d2.Client.OnDetailedPeriod += periods.Add;
				d1.Client.SendDetailedPeriod(d2.Address, new DetailedPeriod
				{
					ChatGuid = chat, Requestor = 1, StartTime = start, EndTime = end,
					SyncMessages = new List<SyncMessageShort> { new SyncMessageShort { MessageHash = 42, DataVersion = 1 } }
				});
				Assert.Equal(42, Assert.Single(periods.Take().WrapMessage.SyncMessages).MessageHash);

				var getFullPeriods = new Inbox<TransMsg<GetFullDetailedPeriod>>();
				d2.Client.OnGetFullDetailedPeriod += getFullPeriods.Add;
				d1.Client.SendGetFullDetailedPeriod(d2.Address, new GetFullDetailedPeriod
				{
					ChatGuid = chat, Requestor = 1, StartTime = start, EndTime = end, DaysNumber = new List<byte> { 1, 2 }
				});
				Assert.Equal(new byte[] { 1, 2 }, getFullPeriods.Take().WrapMessage.DaysNumber);

				var fullPeriods = new Inbox<TransMsg<FullDetailedPeriod>>();
				d1.Client.OnFullDetailedPeriod += fullPeriods.Add;
				d2.Client.SendFullDetailedPeriod(d1.Address, new FullDetailedPeriod
				{
					ChatGuid = chat, From = 1,
					SyncMessages = new List<SyncMessageFull> { new SyncMessageFull { MessageHash = 42, Author = 2, Text = "hi", Time = start, TextVersion = 1, Type = 1 } }
				});
				Assert.Equal("hi", Assert.Single(fullPeriods.Take().WrapMessage.SyncMessages).Text);

				var fullMessages = new Inbox<TransMsg<GetFullMessagesRequest>>();
				d2.Client.OnGetFullMessages += fullMessages.Add;
				d1.Client.SendGetFullMessagesRequest(d2.Address, new GetFullMessagesRequest { Requestor = 1, ChatGuid = chat, MessageHashes = new List<int> { 42 } });
				Assert.Equal(42, Assert.Single(fullMessages.Take().WrapMessage.MessageHashes));

				var messages = new Inbox<TransMsg<SyncAllMessages>>();
				d2.Client.OnSyncMessages += messages.Add;
				// SendSyncMessages is addressed by user id again, not by node address.
				d1.Client.SendSyncMessages(1, new SyncAllMessages
				{
					ChatGuid = chat, StartDateTime = start, EndDateTime = end,
					Period = new List<SyncPeriodByDate> { new SyncPeriodByDate { Day = start, MessagesHash = 9 } }
				});
				Assert.Equal(9, Assert.Single(messages.Take().WrapMessage.Period).MessagesHash);
			}
		}

		[Fact]
		public void Registers_for_push_sleeps_and_is_woken()
		{
			using (var net = new LordaNixNet())
			{
				var a = net.Join(1);
				var b = net.Join(2, false);
				var results = new Inbox<bool>();
				// The push id is registered before the device is put to sleep with it.
				a.Client.SendPushRegId("reg-1", 1, results.Add, e => results.Add(false));
				Assert.True(results.Take());
				a.Client.SendPushToSleep("reg-1", 1, results.Add, e => results.Add(false));
				Assert.True(results.Take());
				// A wake-up is observed only through the server log naming the push id.
				b.Client.SendWakeUpNotification(1);
				net.Log.Take(l => l == "Push wake-up for user 1 from user 2 to reg-1");

				net.Befriend(a, b);
				// After Sleep and Stop, b still sees user 1 as Available but in push mode, and a
				// chat message to user 1 leads to another push wake-up.
				a.Client.Sleep();
				a.Stop();
				b.Presences.Take(p => p.UserId == 1 && p.WrapMessage.Type == Presence.Types.Available && p.WrapMessage.InPushMode);
				b.Client.SendChatMessage(1, "wake up", null, 43, null, DateTime.UtcNow, 1, null);
				net.Log.Take(l => l == "Push wake-up for user 1 from user 2 to reg-1");
			}
		}
	}
}
