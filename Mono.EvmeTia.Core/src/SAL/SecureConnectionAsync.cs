/*
 * TLS client over the base socket connection, with every wait capped at TIMEOUT_IN_SECOND. Connect
 * lets the base open the socket, then Handshake wraps it in an SslStream and authenticates as a
 * TLS 1.2 client, with the server certificate judged by SecureConnection.VerifyWithCA. State moves
 * from Disconnect through Connecting and Handshake to Connected, and IsActive needs both an open
 * socket and Connected. Send and Receive override the base socket I/O to go through the SslStream,
 * and Receive fills the shared Buff that the base SendAndReceive then parses through
 * ParseReceivedDataToObject. Stop closes the stream before the base drops the socket.
 */
using System;
using Brunet.Util;
using LordaNix;
using LordaNix.Cry;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using static LordaNix.CryLog;

namespace Mono.EvmeTia.Core.SAL
{
	/// <summary>
	/// Same TLS setup as SecureConnection, but every handshake, write and read waits at most
	/// TIMEOUT_IN_SECOND and errors are wrapped as AdrException.
	/// </summary>
	public class SecureConnectionAsync : SimpleConnectionAsync
	{
		public enum ConState { Disconnect, Connecting, Handshake, Connected, ERROR  }
		public ConState State { get; private set; }
		/// <summary>
		/// Holds the certificate given to the constructor when it is not null.
		/// </summary>
		public Mono.Security.X509.X509CertificateCollection clientCertCollection;

        /// <summary>
        /// Name sent in the TLS handshake for the server, not the address that Connect dials.
        /// </summary>
        private const string SERVER_HOST = "SNode1";
        private SslStream stream;

		public SecureConnectionAsync(int port, string address, Mono.Security.X509.X509Certificate certificate) : base(port, address)
		{
            // Turns on the shared login log for the whole process, not only for this instance.
            LordaNix.CryLog.LoginConnectionLog.Enabled = true;
			State = ConState.Disconnect;
            clientCertCollection = new Mono.Security.X509.X509CertificateCollection();
            if (certificate != null) clientCertCollection.Add(certificate);
              
		}

		public override bool IsActive()
		{
			return base.IsActive() && State == ConState.Connected;
		}

		public override void Connect()
		{
            State = ConState.Connecting;
			base.Connect();
			if (LoginConnectionLog.Enabled)
				ProtocolLog.Write(LoginConnectionLog, String.Format("Connected to {0}", _socket.RemoteEndPoint));
			State = ConState.Handshake;
			// Exceptions from Handshake reach the caller directly, leaving State at Handshake.
			Handshake();
		}

		private void PrintStatus(SslStream stream)
		{
			if (!LoginConnectionLog.Enabled)
				return;
			ProtocolLog.Write(LoginConnectionLog, String.Format("IsAuthenticated : {0}", stream.IsAuthenticated));
			ProtocolLog.Write(LoginConnectionLog, String.Format("IsEncrypted : {0} !!!!!!!", stream.IsEncrypted));
			ProtocolLog.Write(LoginConnectionLog, String.Format("IsSigned : {0} ", stream.IsSigned));
		}

		public void Handshake()
		{
			// From .NET: BeginAuthenticateAsClient / EndAuthenticateAsClient 
			// http://msdn.microsoft.com/pt-br/library/system.net.security.sslstream(VS.80).aspx

            NetworkStream tcp_stream = new NetworkStream(_socket);
            // With leaveInnerStreamOpen set to false, closing the SslStream also closes
            // tcp_stream, which in turn does not own the socket; base.Stop closes the socket
            // itself.
            stream = new SslStream(tcp_stream, false, ValidateCert);
            
            ProtocolLog.WriteIf(LoginConnectionLog, "Begin handshake ...");

            // The arguments are: no client certificates, TLS 1.2 only, no revocation check, and no
            // callback or state object, since completion is awaited through the wait handle below.
            IAsyncResult handshake = stream.BeginAuthenticateAsClient(SERVER_HOST, 
            	                                                      null, 
            	                                                      SslProtocols.Tls12,
            	                                                      false, 
            	                                                       null, null);

			// On timeout the pending handshake is not cancelled; the caller gets
			// HandshakeException and State stays at Handshake.
			bool handshakeComplete = handshake.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(TIMEOUT_IN_SECOND));
			ProtocolLog.WriteIf(LoginConnectionLog, "Handshake result wait: " + handshakeComplete);

			if (handshakeComplete) {
				// EndAuthenticateAsClient rethrows any handshake failure, including a certificate
				// the callback rejected.
				stream.EndAuthenticateAsClient(handshake);
				ProtocolLog.WriteIf(LoginConnectionLog, "End handshake success!");
				PrintStatus(stream);
                Console.WriteLine("Secure connection handshake success.");
				State = ConState.Connected;
			} else {
				throw new HandshakeException("Failed to handshake!");
			}
		}

		public class HandshakeException : Exception
		{
			public HandshakeException(string message) : base(message) {}
			public HandshakeException(string message, Exception innerException) : base(message, innerException) { }
		}
		
		/// <summary>
		/// Ignores the chain and policy errors supplied by SslStream; the verdict rests only on
		/// VerifyWithCA, so host name mismatches are not rejected here.
		/// </summary>
		private bool ValidateCert (object sender, X509Certificate cert, X509Chain x509Chain, SslPolicyErrors errors) {
			ProtocolLog.WriteIf (LoginConnectionLog, "--------------- Validate cert");
			var result = SecureConnection.VerifyWithCA(cert);
			if (result == X509ChainStatusFlags.NoError)
				return true;
			else
			{
				ProtocolLog.WriteIf (LoginConnectionLog, String.Format ("--------------- Certificate error : {0}", result));
				return false;				
			}
		}
		
		protected override void Send (object data)
		{
			//state is connected!
			ProtocolLog.WriteIf (LoginConnectionLog, "Begin secure sending ...");
			byte[] bytes = ConvertData(data);

			try {
				IAsyncResult rSend = stream.BeginWrite(bytes, 0, bytes.Length, null, null);
				bool complete = rSend.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(TIMEOUT_IN_SECOND));

				ProtocolLog.WriteIf(LoginConnectionLog, "Send result wait: " + complete);
				if (complete) {
					stream.EndWrite(rSend);
					ProtocolLog.WriteIf(LoginConnectionLog, "End secure sending.");
                } else {
					throw new Exception("Failed to send data!");
				}
			} catch (Exception e) {
				// Timeouts and stream errors alike surface as NetworkProblem, with the original
				// kept as the inner exception.
				throw new AdrException((int)ServiceException.ErrorCodes.NetworkProblem, e);
			}
		}


        protected override object ParseReceivedDataToObject() {
            // No length prefix here: Receive gathers reads until Buff holds the whole value.
            return ConvertData(Buff, 0, ReceivedBytes);
		}

		/// <summary>
		/// Unlike the base Receive, ResponseLength is not used; completion is judged by parsing.
		/// </summary>
		protected override void Receive ()
		{
			// state must be connected!
			ProtocolLog.WriteIf(LoginConnectionLog, "Begin secure receiving ...");
			ReceivedBytes = 0;
			try {
				// Reads go on until Buff holds a whole value, the stream ends or Buff is full.
				int bytes;
				do {
					// Each read appends after the bytes already held and may fill at most the
					// space left up to BuffLength.
					IAsyncResult rReceive = stream.BeginRead(Buff, ReceivedBytes, BuffLength - ReceivedBytes, null, null);
					bool complete = rReceive.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(TIMEOUT_IN_SECOND));

					ProtocolLog.WriteIf(LoginConnectionLog, "Receive result wait: " + complete);

					if (complete) {
						// A result of 0 means the stream has ended, which stops the loop with
						// whatever has arrived so far.
						bytes = stream.EndRead(rReceive);
						ReceivedBytes += bytes;
						ProtocolLog.WriteIf(LoginConnectionLog, String.Format ("End receiving secure {0} bytes", ReceivedBytes));
					} else {
						throw new Exception("Failed to receive secure data from server!");
					}
				} while (bytes > 0 && ReceivedBytes < BuffLength && !HoldsWholeValue());
			} catch (Exception e) {
				throw new AdrException((int)ServiceException.ErrorCodes.NetworkProblem, e);
			}
		}

		/// <summary>
		/// Parses Buff speculatively: EndOfStreamException means more bytes are needed, while any
		/// other parse error leaves Receive and is wrapped as AdrException. Example: a 3000-byte
		/// value arriving as 1400 then 1600 bytes fails to parse after the first read, returns
		/// false, and parses after the second, ending the loop; SendAndReceive then parses it
		/// again.
		/// </summary>
		private bool HoldsWholeValue()
		{
			try {
				ParseReceivedDataToObject();
				return true;
			} catch (System.IO.EndOfStreamException) {
				return false;
			}
		}

		/// <summary>
		/// Closes the TLS stream first, then the base shuts down the socket and sets it to null, so
		/// this object cannot connect again.
		/// </summary>
		public override void Stop()
		{
			ProtocolLog.WriteIf(LoginConnectionLog, "Close secure stream!");
			if (stream != null)
				stream.Close();
            base.Stop();
		}
	}
}
