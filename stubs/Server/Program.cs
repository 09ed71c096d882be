// Stand-in of EvmeTia's servers, run as one console program: the EvmeTia server node (ServerNode)
// and the login server (LoginServer) on loopback ports; it prints their console lines (start,
// SMS codes, mails, pushes) and runs until standard input closes or Ctrl+C.
using System;
using System.Threading;

namespace EvmeTia.Server
{
	public static class Program
	{
		private const string Usage = "usage: EvmeTiaServer [--node-port PORT] [--login-port PORT] [--node-address brunet:node:...] [--namespace NAME] [--latest-version VERSION]";

		public static int Main(string[] args)
		{
			var server = new ServerNode();
			int port = 9002;
			int loginPort = 9001;
			string address = null;
			try
			{
				for (int i = 0; i < args.Length; i++)
				{
					string value = i + 1 < args.Length ? args[i + 1] : null;
					switch (args[i])
					{
						case "--node-port": port = int.Parse(value); i++; break;
						case "--login-port": loginPort = int.Parse(value); i++; break;
						case "--node-address": address = value; i++; break;
						case "--namespace": server.Namespace = value; i++; break;
						case "--latest-version": server.LatestVersion = value; i++; break;
						default: throw new ArgumentException("unknown option " + args[i]);
					}
				}
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e.Message);
				Console.Error.WriteLine(Usage);
				return 2;
			}
			server.Output += Console.WriteLine;
			var login = new Login.LoginServer();
			server.Login = login;
			if (server.LatestVersion != null)
				login.MinClientVersion = new Version(server.LatestVersion);
			server.Start(port, address);
			login.Start(loginPort, server.Address, new[] { "brunet.tcp://127.0.0.1:" + server.Port }, server.Namespace);
			var done = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
			new Thread(() => { while (Console.In.ReadLine() != null) { } done.Set(); }) { IsBackground = true }.Start();
			done.WaitOne();
			login.Stop();
			server.Stop();
			return 0;
		}
	}
}
