using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using EvmeTia.Server;
using EvmeTia.Server.Login;
using Xunit;

namespace EvmeTia.Tests.App
{
	/// <summary>
	/// Sign-up and sign-in as a person does them: the app started by examples/Start (the Android
	/// stand-in host) in its own process and driven through its console, against the server
	/// stand-in on free loopback ports.
	/// </summary>
	[Collection("App")]
	public sealed class AuthorizationTests
	{
		internal const string Password = "Secret-1";

		private readonly AppStand _stand;

		public AuthorizationTests(AppStand stand)
		{
			_stand = stand;
		}

		[Fact]
		public void SignUpThroughTheRegistrationFormLandsOnFirstLaunch()
		{
			using (var app = new AppProcess(_stand.NewDataFolder(), _stand.AppFolder))
			{
				SignUp(app);
				app.WaitFor("activity: FirstLaunchActivity");
			}
		}

		[Fact]
		public void ARestartStaysSignedIn()
		{
			string data = _stand.NewDataFolder(), pin;
			SignedUp(_stand, data, out pin);

			using (var app = new AppProcess(data, _stand.AppFolder))
			{
				app.WaitFor("activity: ChatsActivity");
				app.WaitFor("Connect: user");
				Assert.DoesNotContain("activity: AuthorizationActivity", app.Output);
			}
		}

		[Fact]
		public void SignInOnANewDeviceChecksThePasswordAndThePin()
		{
			string pin;
			string name = SignedUp(_stand, _stand.NewDataFolder(), out pin);

			using (var app = new AppProcess(_stand.NewDataFolder(), _stand.AppFolder))
			{
				app.Run("type login_field ");
				app.Run("tap sign_in_btn");
				app.WaitForScreen("Please enter your login and password.");
				app.Run("tap btn_ok");
				app.Run("type login_field " + name);
				app.Run("type password_field wrong-password");
				app.Run("tap sign_in_btn");
				TypePin(app, pin);
				app.WaitForScreen("Wrong password.");
				app.Run("tap btn_ok");
				app.Run("type password_field " + Password);
				app.Run("tap sign_in_btn");
				TypePin(app, pin);
				app.WaitFor("activity: FirstLaunchActivity");
			}
		}

		[Fact]
		public void AnAppTooOldMustUpgradeAndItsExitClosesTheSignInForm()
		{
			string data = _stand.NewDataFolder();
			_stand.Login.MinClientVersion = new Version(99, 0);
			try
			{
				using (var app = new AppProcess(data, _stand.AppFolder))
				{
					SignUp(app);
					app.WaitFor("activity: MustUpgradeActivity");
					app.Quit();
				}

				using (var app = new AppProcess(data, _stand.AppFolder))
				{
					app.WaitFor("activity: MustUpgradeActivity");
					app.Run("tap btn_cancel");
					app.WaitFor("activity: (none)");
				}
			}
			finally
			{
				_stand.Login.MinClientVersion = new Version(0, 0);
			}
		}

		/// <summary>A user signed up in a data folder of their own, on the recent chats after a
		/// restart.</summary>
		internal static AppProcess SignedIn(AppStand stand, out string name, out string pin)
		{
			string data = stand.NewDataFolder();
			name = SignedUp(stand, data, out pin);
			var signedIn = new AppProcess(data, stand.AppFolder);
			signedIn.WaitFor("activity: ChatsActivity");
			return signedIn;
		}

		/// <summary>A new user signed up in the data folder, the app quit on the first-launch screen;
		/// returns the name, and the PIN that the review showed.</summary>
		internal static string SignedUp(AppStand stand, string data, out string pin)
		{
			using (var app = new AppProcess(data, stand.AppFolder))
			{
				string name = SignUp(app);
				pin = app.Read("confirm_pin_value_registered");
				app.WaitFor("activity: FirstLaunchActivity");
				app.Quit();
				return name;
			}
		}

		/// <summary>The user signed in by user name and PIN in a new data folder, past the
		/// first-launch screens.</summary>
		internal static AppProcess SignedInOnANewDevice(AppStand stand, string name, string pin)
		{
			var app = new AppProcess(stand.NewDataFolder(), stand.AppFolder);
			app.Run("type login_field " + name);
			app.Run("type password_field " + Password);
			app.Run("tap sign_in_btn");
			TypePin(app, pin);
			app.WaitFor("activity: FirstLaunchActivity");
			app.Run("wait 2000");
			app.Run("tap window_first_launch_sms_next");
			app.Run("tap window_first_launch_sms_next:2");
			app.Run("tap window_first_launch_navigation_next");
			return app;
		}

		internal static void TypePin(AppProcess app, string pin)
		{
			app.WaitForScreen("[pin1_editText]");
			for (int i = 0; i < pin.Length; i++)
				app.Run("type pin" + (i + 1) + "_editText " + pin[i]);
		}

		/// <summary>Fills the sign-up form and finishes on its review.</summary>
		internal static string SignUp(AppProcess app)
		{
			string name = "user" + Guid.NewGuid().ToString("N").Substring(0, 8);
			app.Run("tap join_btn");
			app.Run("type username_field " + name);
			app.Run("type password_field " + Password);
			app.Run("type confirm_password_field " + Password);
			app.Run("type email_field " + name + "@example.com");
			app.Run("type hint_field a hint");
			app.Run("tap register_btn");
			app.WaitForScreen("[finish]");
			app.Run("tap finish");
			return name;
		}
	}

	/// <summary>One run of the app: examples/Start in a child process, its console on our pipes.</summary>
	internal sealed class AppProcess : IDisposable
	{
		private readonly Process _process;
		private readonly StringBuilder _output = new StringBuilder();

		public AppProcess(string dataFolder, string appFolder)
		{
			var start = new ProcessStartInfo("dotnet")
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				UseShellExecute = false
			};
			start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "EvmeTiaStart.dll"));
			start.ArgumentList.Add(dataFolder);
			start.ArgumentList.Add(appFolder);
			_process = Process.Start(start);
			_process.OutputDataReceived += (sender, e) => { lock (_output) _output.AppendLine(e.Data); };
			_process.ErrorDataReceived += (sender, e) => { lock (_output) _output.AppendLine(e.Data); };
			_process.BeginOutputReadLine();
			_process.BeginErrorReadLine();
			WaitFor("activity: ");
		}

		public void Run(string command)
		{
			_process.StandardInput.WriteLine(command);
		}

		/// <summary>Waits until the app has printed text since it started.</summary>
		public void WaitFor(string text)
		{
			for (int i = 0; i < 300 && !Output.Contains(text); i++)
				Thread.Sleep(100);
			Assert.True(Output.Contains(text), "the app did not print \"" + text + "\":\n" + Output);
		}

		/// <summary>Waits until the screen (or what another command prints) shows text; returns it.</summary>
		public string WaitForScreen(string text, string command = "screen")
		{
			for (int i = 0; i < 100; i++)
			{
				int mark = Output.Length;
				Run(command);
				Run("wait 200");
				Thread.Sleep(300);
				if (Output.Substring(mark).Contains(text))
					return Output.Substring(mark);
			}
			Assert.Fail("the screen did not show \"" + text + "\":\n" + Output);
			return null;
		}

		/// <summary>The text the screen last showed in the view named id.</summary>
		public string Read(string id)
		{
			var shown = Regex.Matches(Output, Regex.Escape("[" + id + "] ") + "\\w+ \"([^\"]*)\"");
			Assert.NotEmpty(shown);
			return shown[shown.Count - 1].Groups[1].Value;
		}

		public void Quit()
		{
			Run("quit");
			Assert.True(_process.WaitForExit(30000), "the app did not quit");
		}

		public void Dispose()
		{
			if (!_process.HasExited)
				_process.Kill(true);
			_process.Dispose();
		}

		/// <summary>All the app has printed, standard error included.</summary>
		public string Output
		{
			get { lock (_output) return _output.ToString(); }
		}
	}

	/// <summary>The server stand-in on free loopback ports and the app's folder pointing at it,
	/// for the App tests; each run of the app has its own data folder.</summary>
	public sealed class AppStand : IDisposable
	{
		private readonly ServerNode _node = new ServerNode { Namespace = "evmetia" };
		private readonly LoginServer _login = new LoginServer(TextWriter.Null);
		private readonly string _root = Path.Combine(Path.GetTempPath(), "evmetia-app-" + Guid.NewGuid().ToString("N"));
		private readonly StringBuilder _serverOutput = new StringBuilder();

		public string AppFolder { get; }

		public LoginServer Login
		{
			get { return _login; }
		}

		public AppStand()
		{
			_node.Login = _login;
			_node.Output += line => { lock (_serverOutput) _serverOutput.AppendLine(line); };
			_node.Start(0);
			_login.Start(0, _node.Address, new[] { "brunet.tcp://127.0.0.1:" + _node.Port }, _node.Namespace);
			AppFolder = MakeAppFolder();
		}

		public string NewDataFolder()
		{
			return Path.Combine(_root, "data" + Guid.NewGuid().ToString("N"));
		}

		/// <summary>Waits (up to three minutes) until the server node prints a line matching the pattern
		/// after position from of its output; returns the match, whose end is the next search's from.</summary>
		public Match WaitForServer(string pattern, int from = 0)
		{
			for (int i = 0; i < 1800; i++)
			{
				string output;
				lock (_serverOutput)
					output = _serverOutput.ToString();
				var match = new Regex(pattern, RegexOptions.Multiline).Match(output, from);
				if (match.Success)
					return match;
				Thread.Sleep(100);
			}
			lock (_serverOutput)
				Assert.Fail("the server did not print /" + pattern + "/:\n" + _serverOutput);
			return null;
		}

		public void Dispose()
		{
			_login.Stop();
			_node.Stop();
		}

		/// <summary>The app's folder as shipped (Resources, Properties), with its settings file pointing
		/// at this test's servers.</summary>
		private string MakeAppFolder()
		{
			var repository = new DirectoryInfo(AppContext.BaseDirectory);
			while (!Directory.Exists(Path.Combine(repository.FullName, "002_ComEvmetiaIms")))
				repository = repository.Parent;
			string shipped = Path.Combine(repository.FullName, "002_ComEvmetiaIms");
			string folder = Path.Combine(_root, "app");
			Directory.CreateDirectory(Path.Combine(folder, "Assets"));
			Directory.CreateSymbolicLink(Path.Combine(folder, "Resources"), Path.Combine(shipped, "Resources"));
			Directory.CreateSymbolicLink(Path.Combine(folder, "Properties"), Path.Combine(shipped, "Properties"));
			var settings = XDocument.Load(Path.Combine(shipped, "Assets", "settings.xml"));
			foreach (var setting in settings.Root.Elements("setting"))
			{
				switch ((string)setting.Attribute("key"))
				{
					case "Config.SignInPort":
					case "Config.SignUpPort":
						setting.SetAttributeValue("value", _login.Port);
						break;
					case "Config.RemoteTAs":
						setting.SetAttributeValue("value", "brunet.tcp://127.0.0.1:" + _node.Port);
						break;
				}
			}
			settings.Save(Path.Combine(folder, "Assets", "settings.xml"));
			return folder;
		}
	}

	[CollectionDefinition("App")]
	public class AppCollection : ICollectionFixture<AppStand>
	{
	}
}
