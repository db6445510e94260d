/*
 * Wraps one TCP client socket. tryToConnect resolves the host and connects asynchronously.
 * onConnect starts a receive loop on a single 256 KB buffer, and received bytes are handed to a
 * Token, which parses them once the socket reports nothing more available. Sends are synchronous:
 * sendCommand prepends a header from HeaderProcessor. The is_dead flag is one-way. Once set by
 * makeDead or CloseSocket, pending callbacks return early and sends are dropped. Outcomes are
 * reported through SockBaseHandlers, and parse errors from the Token are sent back to the server
 * as a command.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Timers;

namespace ServerLib
{
	internal class SocketBase
	{
		private Socket sock;
		/// <summary>
		/// Nothing in this class clears it, so a dead instance stays dead: a later tryToConnect
		/// would reach onConnect and return without receiving.
		/// </summary>
		private bool is_dead = false;
		private readonly Token token;
		private readonly SockBaseHandlers handlers;
		
		public SocketBase(Token.CommandProcessorDelegate command_processor, SockBaseHandlers handlers, 
				ushort max_command, byte qsock_id)
		{
			this.token = new Token(command_processor, onErrorFromToken, max_command, qsock_id);
			this.handlers = handlers;
		}

		/// <summary>
		/// Also marks the Token dead so it stops handling data.
		/// </summary>
		public void makeDead()
		{
			this.is_dead = true;
			this.token.makeDead();
		}

		public void tryToConnect(string host_ip, int host_port)
		{
			Dbg.logFormat("SocketBase.tryToConnect()   qsock_id {0}  connecting to {1}:{2}", 
				token.qsock_id, host_ip, host_port);
			try {
				// created new sock
				IPAddress ipaddr;
				// A hostname is resolved through DNS and the first address is used. An empty
				// address list throws, and the catch below reports that as a connection error.
				if (!IPAddress.TryParse(host_ip, out ipaddr)) {
					var hostEntry = Dns.GetHostEntry(host_ip);
				
					ipaddr = hostEntry.AddressList[0];
				}
				
				System.Net.IPEndPoint hostPoint = new System.Net.IPEndPoint(ipaddr, host_port);
				sock = new Socket(ipaddr.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
				sock.Blocking = true; // default value, but for sure	
				sock.ExclusiveAddressUse = true;
				sock.NoDelay = true; // comment it for testing delay emulation

				SocketAsyncEventArgs connectArgs = new SocketAsyncEventArgs();
				connectArgs.RemoteEndPoint = hostPoint;
				connectArgs.Completed += onConnect;
				
				var res = sock.ConnectAsync(connectArgs);
				Dbg.logFormat("    ConnectAsync returned {0}    (sock {1})", res, sock.Handle);
				// A false return means the connect finished synchronously and Completed will not
				// be raised, so the handler is called directly.
				if (!res)
					onConnect(sock, connectArgs);
			}
			catch (Exception ex) {
				Dbg.log(ex.Message, true);
				
				handlers.OnConnectionError(ex.Message);
			}
		}
		
		private void onConnect(object sender, SocketAsyncEventArgs e)
		{
			Dbg.logFormat("SocketBase.onConnect()   qsock_id {0}  sock.connected {1}  is_dead {2}", 
				token.qsock_id, sock.Connected, this.is_dead);

			// A connect that completes after makeDead is ignored without notifying handlers.
			if (this.is_dead) {
				return;
			}

			if (e.SocketError == SocketError.Success)
			{
				startReceiving();
				handlers.OnConnected();
			}
			else
				// ERROR
			{
				Dbg.logWarning("SocketBase.onConnect()   qsock_id {0}  Connection failed {1}", 
					token.qsock_id, e.SocketError);
				handlers.OnConnectionError(e.SocketError.ToString());
			}
		}
		
		private void startReceiving()
		{
			if (this.is_dead) {
				return;
			}
			
			Dbg.logFormat("SocketBase.startReceiving()   qsock_id {0}  sock.connected {1}", 
				token.qsock_id, sock.Connected);

			try
			{
				SocketAsyncEventArgs readEventArgs = new SocketAsyncEventArgs();
				readEventArgs.Completed += new EventHandler<SocketAsyncEventArgs>(onIOCompleted);
				// only one fuggen buffer
				// expected main data size: 128k
				// overhead is supposed for all command (binary log version 2) and 32k
				readEventArgs.SetBuffer(new byte[256 * 1024], 0, 256 * 1024); 	
				if( !sock.ReceiveAsync(readEventArgs) )
				{
					Dbg.logFormat("SocketBase.startReceiving()   qsock_id {0}  ReceiveAsync returned false", 
						token.qsock_id);
					processReceive(readEventArgs);
				}
			}
			catch(SocketException ex)
			{
				Dbg.logErr("SocketBase.startReceiving()   qsock_id {0}  Error when processing data received\n{1}", 
					token.qsock_id, ex.ToString());
				handlers.OnSocketError(ex.Message);
			}
			catch (Exception ex) 
			{
				Dbg.logErr(ex.ToString());
				handlers.OnSocketError(ex.Message);
			}
		}
		
		/// <summary>
		/// Called on an I/O thread whenever a ReceiveAsync completes asynchronously.
		/// </summary>
		private void onIOCompleted(object sender, SocketAsyncEventArgs e)
		{
			// determine which type of operation just completed and call the associated handler
			if (e.LastOperation == SocketAsyncOperation.Receive)
				processReceive(e);
			else
				Dbg.logErr("SocketBase.onIOCompleted()   qsock_id {0}  The last operation completed on the socket was not a Receive", 
					token.qsock_id);
		}
		
		// This method is invoked by the IO Complete Method when a receive operation has completed.
		private void processReceive(SocketAsyncEventArgs e)
		{
			Dbg.logFormat("SocketBase.processReceive()   qsock_id {0}  e.BytesTransferred {1}   res {2}   is_dead {3}", 
				token.qsock_id, e.BytesTransferred, e.SocketError, this.is_dead);

			if (this.is_dead) {
				return;
			}
			
			// check if the remote host closed the connection
			if (e.BytesTransferred == 0)
			{
				CloseSocket();
				return;
			}
			
			// check for errors 
			if (e.SocketError != SocketError.Success)
			{
				processError(e);
				return;
			}

			if (e.BytesTransferred > 0)
			{
				token.addData(e.Buffer, e.Offset, e.BytesTransferred);
			}

			// Parsing waits until the socket reports no buffered bytes, so data arriving over
			// several reads is parsed in one pass.
			if (sock.Available == 0) // smth could be lost
			{
				bool bad_token;
				token.processData(out bad_token);
				if (bad_token) {
					this.handlers.OnTokenError();
				}
			}
			
			try
			{
				if (this.is_dead) {
					return;
				}
				// Reuses the same args and buffer. A synchronous completion is handled by
				// recursing into this method.
				if( !sock.ReceiveAsync(e) )
				{
					processReceive(e);
				}
			}
			catch (Exception ex)
			{
				Dbg.logFormat("SocketBase.processReceive()   qsock_id {0}  Error: {1}", 
					token.qsock_id, ex.Message);
			}
		}
		
		/// <summary>
		/// Reports the error only while alive, then closes, which also raises OnCloseSocket.
		/// </summary>
		private void processError(SocketAsyncEventArgs e)
		{
			Dbg.logFormat("SocketBase.processError()   qsock_id {0}   err {1}", 
				token.qsock_id, e.SocketError);
			if (!this.is_dead) {
				handlers.OnSocketError(e.SocketError.ToString());
			}
			CloseSocket();
		}
		
		private bool connectionReady()
		{
			return sock != null && sock.Connected;
		}
		
		public void sendCommand(ushort command, MemoryStream stream)
		{
			// Sends are silently dropped while not connected or after the socket is dead.
			if (!connectionReady()) {
				return;
			}
			if (this.is_dead) {
				return;
			}
			
			Dbg.logFormat("********************** SocketBase.sendCommand()   qsock_id {0}  command {1}", 
				token.qsock_id, command);
			
			stream.Position = 0;
			// ToArray copies the whole stream whatever its Position.
			byte[] raw_data = stream.ToArray();
			
			try {
				byte[] tosend = null;
				int header_length = HeaderProcessor.generateHeader(out tosend, command, (uint)raw_data.Length);
				raw_data.CopyTo(tosend, header_length);
				
				// Blocking send on the caller's thread.
				int bytes_sent = sock.Send(tosend);
				if (bytes_sent != tosend.Length) {
					Dbg.logErr("SocketBase.sendCommand()   qsock_id {0}  ERROR: bytes_sent {1}  !=  tosend.Length {2}",
						token.qsock_id, bytes_sent, tosend.Length);					
				}          
			}
			catch (ObjectDisposedException) {
				return;
			}
			catch (Exception ex) {
				Dbg.logWarning("SocketBase.sendCommand()   qsock_id {0}  error: {1}",
					token.qsock_id, ex.Message);
				handlers.OnSocketError(ex.Message);
				return;
			}
			
			Dbg.logFormat("---- msg sent: {0},  len {1}\n", 
				command, raw_data.Length);
		}
		
		public void sendCommandNoData(ushort command)
		{
			sendCommand(command, new MemoryStream());
		}
		
		public void CloseSocket() 
		{
			if (sock == null || this.is_dead) {
				return;
			}
			
			Dbg.logFormat("SocketBase.CloseSocket()   qsock_id {0}  sock {1}", 
				token.qsock_id, sock.Handle);
			
			// Marked dead before shutting down, so a receive completion triggered by Shutdown or
			// Close returns early instead of re-entering this method.
			this.makeDead();

			// Each step runs separately, so Close still runs if Shutdown throws.
			doThisAnyway(() => sock.Shutdown(SocketShutdown.Both));
			doThisAnyway(() => sock.Close());
			handlers.OnCloseSocket();
			
		}
		
		/// <summary>
		/// Logs and swallows any exception from act.
		/// </summary>
		private static void doThisAnyway(System.Action act)
		{
			try {
				act();
			}
			catch (Exception ex) {
				Dbg.logFormat("SocketBase.doThisAnyway()   Exception: {0}\nStack:\n {1}", 
					ex.Message, ex.StackTrace);
			}			
		}
		
		private void onErrorFromToken(string s)
		{
			Dbg.logFormat("onErrorFromToken( {0} )\n\n", s);

			ByteArray byte_arr = new ByteArray();
			byte_arr.writeString(s);

			// Sends the error text as command 1500. It is dropped like any send if the socket is
			// not connected or is dead.
			sendCommand(1500, byte_arr.memoryStream());
		}
	}
}
