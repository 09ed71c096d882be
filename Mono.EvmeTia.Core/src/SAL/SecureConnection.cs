/*
 * Adds a TLS 1.2 layer over a base socket connection and tracks its progress in State. Connect
 * opens the socket, then Handshake wraps it in an SslStream that accepts the server certificate
 * only if VerifyWithCA reports NoError. Success sets Connected, while an authentication failure is
 * printed and the connection is stopped. Afterwards Send and Receive go through the SslStream, and
 * IsActive requires both the base check and the Connected state.
 */
using System.Net.Sockets;
using System;
using Brunet.Util;
using LordaNix;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using static LordaNix.CryLog;

namespace Mono.EvmeTia.Core.SAL
{
	public class SecureConnection : SimpleConnection
	{
		/// <summary>
		/// Connect moves State from Disconnect through Connecting and Handshake to Connected once
		/// TLS authentication succeeds.
		/// </summary>
		public enum ConState { Disconnect, Connecting, Handshake, Connected, ERROR  }
		public ConState State { get; private set; }
	    /// <summary>
	    /// Holds the constructor's certificate when one is given and is empty otherwise.
	    /// </summary>
	    public Mono.Security.X509.X509CertificateCollection clientCertCollection;

		private const string SERVER_HOST = "SNode1";
		private SslStream stream;
		public SecureConnection (int port, string address, Mono.Security.X509.X509Certificate certificate) : base(port, address)
		{
			State = ConState.Disconnect;
            clientCertCollection = new Mono.Security.X509.X509CertificateCollection();
            if (certificate != null) clientCertCollection.Add(certificate);
              
		}

		public override bool IsActive ()
		{
			// A socket that is open but still in, or stopped by, the handshake does not count as
			// active.
			return base.IsActive() && State == ConState.Connected;
		}

		public override void Connect ()
		{
			State = ConState.Connecting;
			base.Connect();
			if (LoginConnectionLog.Enabled)
				ProtocolLog.Write(LoginConnectionLog, String.Format ("Connected to {0}", _socket.RemoteEndPoint));
			State = ConState.Handshake;
			Handshake ();
		}
		private void PrintStatus(SslStream stream)
		{
			if (!LoginConnectionLog.Enabled)
				return;
			ProtocolLog.Write (LoginConnectionLog, String.Format ("IsAuthenticated : {0}", stream.IsAuthenticated));
			ProtocolLog.Write (LoginConnectionLog, String.Format ("IsEncrypted : {0} !!!!!!!", stream.IsEncrypted));
			ProtocolLog.Write (LoginConnectionLog, String.Format ("IsSigned : {0} ", stream.IsSigned));
			ProtocolLog.WriteIf (LoginConnectionLog, String.Format ("IsMutuallyAuthenticated : {0} ", stream.IsMutuallyAuthenticated));
		}

		public void Handshake()
		{
            // The SslStream is created over this NetworkStream with leaveInnerStreamOpen false, so
            // closing the SslStream also closes this stream.
            NetworkStream tcp_stream = new NetworkStream(_socket);
			try {
				// The callback checks the server chain against the built-in CA, the only trust
				// anchor, so a server chain that does not lead to it fails.
				stream = new SslStream (tcp_stream, false, ValidateCert);
            // SERVER_HOST is the name sent to the server, not the address dialled; the
            // client certificate list is passed as null here.
            stream.AuthenticateAsClient(SERVER_HOST, null, SslProtocols.Tls12, false);
				PrintStatus(stream);
				// Connected is set only after AuthenticateAsClient returns, so IsActive stays
				// false throughout the handshake.
				State = ConState.Connected;
			}
			catch (System.Security.Authentication.AuthenticationException e) {
				Console.WriteLine ("Exception: {0}", e.Message);
				if (e.InnerException != null)
				{
					Console.WriteLine ("Inner exception: {0}", e.InnerException.Message);
				}
				Console.WriteLine ("Authentication failed - closing the connection.");
				Stop ();
			}
		}
		
		/// <summary>
		/// The framework's own policy errors are not consulted; acceptance depends only on the
		/// result from VerifyWithCA.
		/// </summary>
		private bool ValidateCert (object sender, X509Certificate cert, X509Chain x509Chain, SslPolicyErrors errors) {
			ProtocolLog.WriteIf (LoginConnectionLog, "--------------- Validate cert");
			var result = VerifyWithCA(cert);
			if (result == X509ChainStatusFlags.NoError)
				return true;
			else
			{
				ProtocolLog.WriteIf (LoginConnectionLog, String.Format ("--------------- Certificate error : {0}", result));
				return false;				
			}
		}

		/// <summary>
		/// Builds the server chain with LordaNix.CACertificateProvider.CA as the only root; the
		/// host name is not checked.
		/// </summary>
		internal static X509ChainStatusFlags VerifyWithCA (X509Certificate cert) {
			if (cert == null)
				return X509ChainStatusFlags.PartialChain;
			using (var chain = new X509Chain ()) {
				chain.ChainPolicy.TrustMode = X509ChainTrustMode.CustomRootTrust;
				chain.ChainPolicy.CustomTrustStore.Add (new X509Certificate2 (LordaNix.CACertificateProvider.CA));
				chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
				if (chain.Build (new X509Certificate2 (cert)))
					return X509ChainStatusFlags.NoError;
				// When the build fails, the per-element statuses are OR-ed together. If none are
				// reported, the result is forced to PartialChain, so a failed build never returns
				// NoError.
				var status = X509ChainStatusFlags.NoError;
				foreach (var s in chain.ChainStatus)
					status |= s.Status;
				return status == X509ChainStatusFlags.NoError ? X509ChainStatusFlags.PartialChain : status;
			}
		}
		
		protected override void Send (object data)
		{
			//state is connected!
			ProtocolLog.WriteIf (LoginConnectionLog, "Begin secure sending ...");
			// stream is assigned only in Handshake, so Send and Receive need a completed Connect.
			byte[] bytes = ConvertData(data);
			stream.Write (bytes, 0, bytes.Length);
			stream.Flush();
		}
		
		protected override object Receive ()
		{
			// state must be connected!
			ProtocolLog.WriteIf (LoginConnectionLog, "Begin secure receiving ...");
			
			// Reads exactly one value, however many TLS records it spans.
			return AdrConverter.Deserialize(stream);
		}
		public override void Stop ()
		{
			// stream is null if Handshake never ran; otherwise the TLS stream is closed before the
			// base class stops the socket.
			if (stream != null)
				stream.Close();
			base.Stop();
		}
	}
}
