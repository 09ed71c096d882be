/*
 * Drives a Core's account calls through the CoreStand that xunit injects. Each test signs up its
 * own user or creates its own device. It then calls sign-in, hint, PIN, container or email-check
 * methods and asserts on the result. The checked state is the login server's view, the device's
 * profile, or the device's files. Tests in the "Core" collection do not run in parallel with each
 * other, so the server and the login log are not shared with concurrent work.
 */
using System;
using System.IO;
using System.Text;
using Brunet.Util;
using LordaNix.Communication;
using LordaNix.Cry;
using Mono.EvmeTia.Core.BL.Bean;
using Mono.EvmeTia.Core.BL.Managers;
using Xunit;

namespace EvmeTia.Tests.Core
{
	/// <summary>Sign-up and sign-in against the login server, as the app's login screens call them.</summary>
	[Collection("Core")]
	public class AccountTests
	{
		/// <summary>
		/// Users and devices come from this fixture; no test here builds a Core on its own.
		/// </summary>
		private readonly CoreStand _stand;

		public AccountTests(CoreStand stand)
		{
			_stand = stand;
		}

		[Fact]
		public void SignUpThenSignInOnSecondDeviceWithPin()
		{
			var first = _stand.SignUp("ann");

			Assert.True(_stand.Login.IsKnownUser(first.UserId));
			Assert.True(first.Core.IsDatabaseCreated);
			Assert.Equal(first.Login, first.Core.Account.GetProfile().Name);
			Assert.NotNull(first.Core.Account.GetStoredCryUser(ShowTypes.Online));
			// The database is keyed with the container's password: no plain SQLite file on disk.
			var header = new byte[16];
			using (var file = File.OpenRead(first.DatabaseFile(first.UserId.ToString())))
				file.Read(header, 0, header.Length);
			Assert.NotEqual("SQLite format 3", Encoding.ASCII.GetString(header, 0, 15));

			// The equal UserId and profile email show that the existing account was opened on the
			// new device, not a fresh one created.
			var second = _stand.SecondDevice(first);

			Assert.Equal(first.UserId, second.UserId);
			Assert.Equal(first.Email, second.Core.Account.GetProfile().Email);
			// The password is checked against the second device's own container, so the container
			// must have been written during that sign-in.
			Assert.True(second.Core.Account.IsPasswordValid(CoreStand.Password, second.Container));
		}

		[Fact]
		public void WrongPasswordIsRefused()
		{
			var user = _stand.SignUp("bob");
			var device = _stand.NewDevice();

			// ThrowsAny also accepts subclasses of AdrException, so the next assert pins the exact
			// error code.
			var e = Assert.ThrowsAny<AdrException>(() => device.Core.Account.SignInOnNewDevice(user.Login, "wrong", CoreStand.Pin,
				device.Info, device.CreateDatabase, device.Container));

			Assert.Equal(ServiceException.ErrorCodes.IncorrectPassword, e.Code);
			// A refused sign-in must leave no database on the new device.
			Assert.False(device.Core.IsDatabaseCreated);
		}

		[Fact]
		public void SignInWithContainerOnUnknownDeviceNeedsPin()
		{
			var user = _stand.SignUp("cid");
			var other = _stand.NewDevice();

			// The other device has no PIN, so a container-only sign-in is refused. The same call
			// on the signing-up device succeeds and returns the profile in Item1.
			Assert.Throws<PinIsNeededException>(() => other.Core.Account.SignInWithContainer(user.Login, CoreStand.Password,
				user.Container, other.Info, other.CreateDatabase));
			var again = user.Core.Account.SignInWithContainer(user.Login, CoreStand.Password, user.Container, user.Info, user.CreateDatabase);
			Assert.Equal(user.UserId, again.Item1.Profile.UserId);
		}

		[Fact]
		public void HintAndPinCalls()
		{
			var user = _stand.Connect(_stand.SignUp("dan"));
			var account = user.Core.Account;

			// The expected hint is the one the stand sets at sign-up.
			Assert.Equal("hint of " + user.Login, account.GetHint(user.Email, CoreStand.Pin));
			// A PIN off by one must give IncorrectPin, not some other hint or error.
			Assert.Equal(ServiceException.ErrorCodes.IncorrectPin,
				Assert.ThrowsAny<AdrException>(() => account.GetHint(user.Email, CoreStand.Pin + 1)).Code);

			Assert.True(account.UpdateHint("new hint"));
			Assert.Equal("new hint", account.GetProfile().Hint);
			Assert.Equal("new hint", account.GetHint(user.Email, CoreStand.Pin));

			var pin = account.GeneratePin();
			account.UpdatePin(pin);
			Assert.Equal(pin, account.GetPin());
			// Polls until the new PIN is accepted. Hint turns the refusal of a not-yet-updated PIN
			// into null, so the poll keeps going instead of failing.
			Assert.True(CoreStand.WaitFor(() => Hint(account, user.Email, pin) == "new hint"), "the server kept the old PIN");

			Assert.True(account.SendPinOnEmail(user.Email));
			// The stand's login log records the mail text, so both the recipient and the PIN can
			// be checked in it.
			Assert.Contains("mail to " + user.Email, _stand.LoginLog.ToString());
			Assert.Contains("your PIN is " + pin, _stand.LoginLog.ToString());
			// An email with no account gives false rather than throwing.
			Assert.False(account.SendPinOnEmail("nobody@example.com"));
		}

		/// <summary>
		/// Returns null instead of throwing when the PIN is refused, so the call can sit inside a
		/// WaitFor condition.
		/// </summary>
		private static string Hint(Mono.EvmeTia.Core.IAccountPublicCore account, string email, int pin)
		{
			try
			{
				return account.GetHint(email, pin);
			}
			catch (AdrException)
			{
				return null;
			}
		}

		[Fact]
		public void ContainerOpensWithItsPasswordOnly()
		{
			var device = _stand.NewDevice();
			// The container is written under the password "right" into the path the device uses
			// for its container.
			var container = new Container { DbPassword = "db-password", Pin2 = 1234, Version = DateTime.UtcNow };

			device.Core.Account.EncryptContainerAndWriteByConfig("right", device.Container, container);

			Assert.Equal("db-password", device.Core.Account.GetContainerPasswordByConfig("right", device.Container));
			// A wrong password yields null rather than an exception.
			Assert.Null(device.Core.Account.GetContainerPasswordByConfig("wrong", device.Container));
			Assert.True(device.Core.Account.IsPasswordValid("right", device.Container));
			Assert.False(device.Core.Account.IsPasswordValid("wrong", device.Container));
		}

		[Fact]
		public void EmailValidation()
		{
			var account = _stand.NewDevice().Core.Account;

			// The cases cover a missing at sign, a domain without a dot, empty and null; each must
			// return false without throwing.
			Assert.True(account.ValidateEmail("ann@example.com"));
			Assert.False(account.ValidateEmail("ann.example.com"));
			Assert.False(account.ValidateEmail("ann@example"));
			Assert.False(account.ValidateEmail(""));
			Assert.False(account.ValidateEmail(null));
		}
	}
}
