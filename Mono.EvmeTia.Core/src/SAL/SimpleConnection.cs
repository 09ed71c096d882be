using System;
using Brunet.Util;

using System.Net;
using System.Net.Sockets;
using LordaNix;

namespace Mono.EvmeTia.Core.SAL
{
	/// <summary>
	/// A blocking TCP request/response channel; both send and receive time out after 15 seconds.
	/// </summary>
	public class SimpleConnection
	{
		protected int Port;
		protected string Address;
		protected Socket _socket;
    protected const int BuffLength = 4096;
    protected byte[] Buff = new byte[BuffLength];
		
		
		public SimpleConnection (int port, string address)
		{    
			Port = port;
			Address = address;
			_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			_socket.ReceiveTimeout = 15*1000; //15 seconds
			_socket.SendTimeout = 15*1000; //15 seconds
		}
		
		/**
		 * Used to verify if the connection is stil active
		 */
		public virtual bool IsActive()
		{
			return _socket.Connected;
		}
		
		/**
		 * This sends the data, and assumes that there
		 * will then be return data that we will send back
		 */
		public virtual object SendAndReceive(object data)
		{
			Send( data );
			object return_value = Receive( );
			if( return_value is Exception ) {
				// The peer can return an exception object, which is rethrown here as if it had
				// happened locally.
				throw (Exception)return_value;
			}
			return return_value;
		}
		
		/* 
		 * Convert the data to the form we send on the
		 * network
		 */
		protected byte[] ConvertData(object data)
		{
      var mb = new AdrCopyable(data);
      byte[] ret = new byte[mb.Length];
			mb.CopyTo(ret, 0);
			return ret;
		}


    protected object ConvertData(byte[] data, int from, int size)
		{
			// Reads from Buff, not from the data argument.
			return AdrConverter.Deserialize(MemBlock.Copy(Buff, from, size));
		}
		
		/**
		 * Should send the data over TCP
		 */
		protected virtual void Send(Object data)
		{
			ProtocolLog.WriteIf(CryLog.LoginConnectionLog, "Begin sending ...");
			_socket.Send(ConvertData(data));
		}

    /**
		 * Should receive the response that we expect
		 * most likely that we will process the data that
		 * was received.
		 */
		protected virtual Object Receive()
		{
			ProtocolLog.WriteIf(CryLog.LoginConnectionLog, "Begin receiving ...");
			// Reads exactly one value, however many segments it comes in; a connection closed
			// before its end throws.
			object response = AdrConverter.Deserialize(new NetworkStream(_socket));
			return response;
		}
		
		public virtual void Connect()
		{
			// Address must be a literal IPv4 address; host names make IPAddress.Parse throw.
			IPEndPoint ep = new IPEndPoint( IPAddress.Parse( Address ), Port );
			_socket.Connect( ep );
		}
		
		public virtual void Stop()
		{
			// Throws if the socket was never connected.
			_socket.Shutdown(SocketShutdown.Both);
			_socket.Close();
		}
	}
}
