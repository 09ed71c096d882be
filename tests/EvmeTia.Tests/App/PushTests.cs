using System;
using System.Threading;
using Xunit;

namespace EvmeTia.Tests.App
{
	/// <summary>
	/// PushManager's jobs through the app as examples/Start runs it: the registration id handed over
	/// by Google's push service (a console broadcast) reaches the server, the app out of sight goes to
	/// sleep with it two minutes later (the service stops), and a push message or the wake-up alarm
	/// brings the service back. Two users run at once, so that both wait for their sleep together.
	/// </summary>
	[Collection("App")]
	public sealed class PushTests
	{
		private readonly AppStand _stand;

		public PushTests(AppStand stand)
		{
			_stand = stand;
		}

		[Fact]
		public void AppInTheBackgroundSleepsAndWakesByAPushOrTheAlarm()
		{
			using (var pushed = new AppProcess(_stand.NewDataFolder(), _stand.AppFolder))
			using (var alarmed = new AppProcess(_stand.NewDataFolder(), _stand.AppFolder))
			{
				string pushedUser = RegisterAndLeave(pushed);
				string alarmedUser = RegisterAndLeave(alarmed);
				int pushedAsleep = Asleep(pushedUser);
				int alarmedAsleep = Asleep(alarmedUser);

				pushed.Run("broadcast -a com.google.android.c2dm.intent.RECEIVE -e CMD message");
				_stand.WaitForServer("^User " + pushedUser + @" device \S+ available$", pushedAsleep);
				alarmed.Run("broadcast -a ActionAlarm");
				_stand.WaitForServer("^User " + alarmedUser + @" device \S+ available$", alarmedAsleep);
			}
		}

		/// <summary>After a restart that stays signed in, Exit from the sliding menu of a second screen
		/// leaves the device unavailable: with no screen shown the app neither wakes nor connects.</summary>
		[Fact]
		public void ExitAfterARestartLeavesTheDeviceUnavailable()
		{
			string name, pin;
			using (var app = AuthorizationTests.SignedIn(_stand, out name, out pin))
			{
				// Connected (the spinner of the chats' menu gone), then Exit from the contacts' menu.
				app.Run("menu home");
				app.WaitForScreen("[sliding_connection_spinner] ProgressBar (gone)");
				string device = "^User " + app.Read("user_id") + @" device \S+ ";
				app.Run("tap nav_contacts_holder");
				app.WaitFor("activity: ContactsActivity");
				app.Run("menu home");
				int server = _stand.WaitForServer(@"\z").Index;
				int exit = app.Output.Length;
				app.Run("tap nav_exit_holder");
				_stand.WaitForServer(device + "unavailable$", server);
				app.WaitFor("activity: (none)");
				Thread.Sleep(2000);
				Assert.DoesNotContain("Push.Wakeup", app.Output.Substring(exit));
				Assert.DoesNotContain("Connect: user", app.Output.Substring(exit));
			}
		}

		/// <summary>Signs up, gets a registration id which the server must receive, and leaves the app
		/// (back from its only screen); returns the user id.</summary>
		private string RegisterAndLeave(AppProcess app)
		{
			AuthorizationTests.SignUp(app);
			app.WaitFor("activity: FirstLaunchActivity");
			string registrationId = "registration-" + Guid.NewGuid().ToString("N");
			app.Run("broadcast -a com.google.android.c2dm.intent.REGISTRATION -e registration_id " + registrationId);
			string user = _stand.WaitForServer(@"^User (\d+) push registration " + registrationId + "$").Groups[1].Value;
			app.Run("back");
			app.WaitFor("activity: (none)");
			return user;
		}

		/// <summary>Waits until the user sleeps with the registration id and its device is in push mode
		/// (the service stopped); returns the place in the server's output after that.</summary>
		private int Asleep(string user)
		{
			int from = _stand.WaitForServer("^User " + user + " asleep, woken by a push to registration-").Index;
			var pushMode = _stand.WaitForServer("^User " + user + @" device \S+ available \(push mode\)$", from);
			return pushMode.Index + pushMode.Length;
		}
	}
}
