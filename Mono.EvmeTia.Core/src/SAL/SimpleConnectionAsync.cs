/*
 * Provides a blocking IPv4 TCP request/response client built on the Begin/End socket calls, each
 * waited on for at most 10 seconds. SendAndReceive serializes an object and sends it. It then
 * fills the shared Buff until the length announced in the reply's first four bytes has arrived,
 * and deserializes the rest. A deserialized Exception is thrown rather than returned. Buff,
 * ReceivedBytes and ResponseLength are shared by the receive and parse steps, so one exchange must
 * finish before the next begins.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Brunet.Util;
using static LordaNix.CryLog;

namespace Mono.EvmeTia.Core.SAL
{
	public class SimpleConnectionAsync
	{
		protected const int BuffLength = 8192 - 1;
		protected const int TIMEOUT_IN_SECOND = 30;
		protected int Port;
		protected string Address;
		protected Socket _socket;
		protected int ReceivedBytes;
		protected int ResponseLength;
		protected byte[] Buff = new byte[8192];
		
		public SimpleConnectionAsync (int port, string address)
		{
			Port = port;
			Address = address;
			
			_socket = new Socket (AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			// socket shutdown or close don't let immediate reuse of socket!!
		
			_socket.ExclusiveAddressUse = true;
			// NoDelay turns off Nagle batching so short requests leave at once; both socket
			// buffers are sized to 8192 bytes to match Buff.
			_socket.NoDelay = true;
			_socket.ReceiveBufferSize = BuffLength + 1;
			_socket.SendBufferSize = BuffLength + 1;
		}

		public virtual bool IsActive() {
            return _socket.Connected;
		}

		public virtual object SendAndReceive(object data) {
				Send(data);
				Receive();
				object dataResponse = ParseReceivedDataToObject();
				Exception ex = dataResponse as Exception;
				if (ex != null) {
					if (ex is AdrException)
						throw (AdrException)dataResponse;
					else
						throw ex;
				}
				return dataResponse;
		}

        protected virtual object ParseReceivedDataToObject() {
			// The announced length includes its own four-byte prefix, so a ResponseLength of 100
			// yields the 96 bytes at offsets 4 to 99.
			return ConvertData(Buff, 4, ResponseLength - 4);
		}

        protected byte[] ConvertData(object data) {
			AdrCopyable a = new AdrCopyable(data);
			byte[] ret = new byte[a.Length];
			a.CopyTo(ret, 0);
			return ret;
		}

        protected object ConvertData(byte[] data, int from, int size) {
            return AdrConverter.Deserialize(MemBlock.Copy(data, from, size));
		}

		protected virtual void Send(object data) {
			
			ProtocolLog.WriteIf( LoginConnectionLog,"Begin sending ...");
			byte[] bytes = ConvertData(data);
			IAsyncResult rSend = _socket.BeginSend(bytes, 0, bytes.Length, SocketFlags.None, null, null);
			
			// Waits at most 10 seconds; on timeout it throws instead of calling EndSend.
			bool complete = rSend.AsyncWaitHandle.WaitOne(10000, false);
			ProtocolLog.WriteIf (LoginConnectionLog, "Send result wait 10sec: " + complete);
			if (complete) {
				int sent = _socket.EndSend(rSend);
				ProtocolLog.WriteIf( LoginConnectionLog, String.Format ("End sending of {0} bytes", sent));
			} else {
				if (LoginConnectionLog.Enabled)
					ProtocolLog.Write(LoginConnectionLog, String.Format ("Failed to send data to {0} : {1}", _socket.RemoteEndPoint, "Timeout."));
				throw new Exception ("Failed to send!");
			}
		}

		protected virtual void Receive ()
		{
			// The counters reset per exchange so each reply is written from the start of Buff.
			ReceivedBytes = 0;
			ResponseLength = 0;
			ProtocolLog.WriteIf( LoginConnectionLog,"Begin receiving ...");
			ReceiveInner();
		}

		private void ReceiveInner() {
			// Each read appends at offset ReceivedBytes and asks only for the space left below
			// BuffLength, so one reply can fill at most 8191 bytes.
			IAsyncResult rReceive = _socket.BeginReceive(Buff, ReceivedBytes, BuffLength - ReceivedBytes, SocketFlags.None, null, null);
			bool complete = rReceive.AsyncWaitHandle.WaitOne(10000, false);
			ProtocolLog.WriteIf (LoginConnectionLog, "Receive result wait 10sec: " + complete);
			if (complete) {
				int readBytes = _socket.EndReceive(rReceive);
				if (readBytes == 0) {
					throw new Exception("Failed to receive data from server! May be connection is closed.");
				} else {
					// The length is taken from the first read only, and only if that read returned
					// at least four bytes. BitConverter reads it in the machine's byte order.
					if (ReceivedBytes == 0 && readBytes >= 4) {
						ResponseLength = BitConverter.ToInt32(Buff, 0);
					}
					ReceivedBytes += readBytes;
					if (ReceivedBytes < ResponseLength) {
						ProtocolLog.WriteIf(LoginConnectionLog, String.Format("Bad connection! Received {0} of {1} bytes. Procceeding data receive...", ReceivedBytes, ResponseLength));
						// Recurses until the total reaches the announced length. For example, a
						// 3000-byte reply arriving as 1460 + 1460 + 80 takes three calls.
						ReceiveInner();
					}
					else
						ProtocolLog.WriteIf(LoginConnectionLog, String.Format ("End receiving {0} bytes", ReceivedBytes));
				}
			} else {
				if (LoginConnectionLog.Enabled)
					ProtocolLog.Write(LoginConnectionLog, String.Format ("Failed to send data to {0} : {1}", _socket.RemoteEndPoint, "Timeout."));
				throw new Exception ("Failed to receive data from server!");
			}
		}

		public virtual void Connect() {
			if(IsActive()) {
				return;
			}
			ProtocolLog.WriteIf( LoginConnectionLog,"Begin connecting to " + Address + ":" + Port + " ...");
			// IPAddress.Parse accepts only a literal address, so Address cannot be a host name.
			var connector = new IPEndPoint(IPAddress.Parse(Address), Port);
			
			IAsyncResult rConnect = _socket.BeginConnect(connector, null, null);
			bool complete = rConnect.AsyncWaitHandle.WaitOne(10000, false);
			ProtocolLog.WriteIf (LoginConnectionLog, "Connect result wait: " + complete);
			if (complete) {
				_socket.EndConnect(rConnect);
				if (LoginConnectionLog.Enabled)
					ProtocolLog.Write(LoginConnectionLog, String.Format ("Socket connected to {0}", connector));
			} else {
				// A connect that does not finish within 10 seconds is reported as a
				// SocketException.
				throw new SocketException(10060);
			}
		}

		public virtual void Stop () {
			// Errors from Shutdown or Close are discarded, and the field is then cleared.
			try
            {
				_socket.Shutdown(SocketShutdown.Both);
				_socket.Close ();
			}
            catch { }

            _socket = null;
        }
	}
}
