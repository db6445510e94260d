/*
 * Runs a 50 ms repeating timer that triggers disconnect_request in two cases. The first is when no
 * incoming command has reset ping_sw for more than 65 s. The second, only when
 * check_for_enable_gui is set, is when sent commands stay unacknowledged for 30 s. commandSent
 * pushes command ids onto a FIFO queue, and each commandProcessedOnServer removes the oldest
 * entry. The constructor only configures the timer, and resetAll is the one place that starts it.
 * Elapsed fires on thread-pool threads, so queue changes are guarded by a lock.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Timers;

namespace ServerLib
{
	internal class QSockTimers
	{
		private const int PING_MAX_DELAY = 65000; // ms no activity server line
		private const int DISCONNECT_DELAY = 30000; // ms reaction time disconnect process
		
		private readonly byte qsock_id;
		private readonly bool check_for_enable_gui;
		
		public delegate void DisconnectRequest();
		/// <summary>
		/// The empty handler lets the event be invoked without a null check even when nothing has
		/// subscribed.
		/// </summary>
		public event DisconnectRequest disconnect_request = () => {}; 
		
		///// global timer
		
		private readonly System.Timers.Timer global_timer = new System.Timers.Timer();
		private readonly Stopwatch unprocessed_command_sw = new Stopwatch();
		private readonly Stopwatch ping_sw = new Stopwatch();
		/// <summary>
		/// Static, so every QSockTimers instance contends on the same lock.
		/// </summary>
		private static readonly object lock_sent_commands = new object();
		private readonly Queue<ushort> sent_commands = new Queue<ushort>();
		
		////////////////////////////
		
		public QSockTimers(byte qsock_id, bool check_for_enable_gui)
		{
			this.qsock_id = qsock_id;
			this.check_for_enable_gui = check_for_enable_gui;
				
			initTimers();
		}
		
		///////////////////////////////////////////////// properties
		
		public int unprocessedCommandCount { get { return sent_commands.Count; } }
		
		///////////////////////////////////////////// methods
		
		public void stopAllTimers()
		{
			Dbg.logFormat("QSockTimers.stopAllTimers()   qsock_id {0}", qsock_id);
			
			global_timer.Stop();
		}

		/// <summary>
		/// Clears pending commands and restarts the ping stopwatch before starting the timer, so a
		/// restart does not trip the 65 s check on its first tick.
		/// </summary>
		public void resetAll()
		{
			Dbg.logFormat("QSockTimers.resetAll()   qsock_id {0}", qsock_id);
			
			stopAllTimers();
			lock (lock_sent_commands) { 
				sent_commands.Clear();
			}
			
			ping_sw.Reset();
			ping_sw.Start();
			
			unprocessed_command_sw.Reset();
			global_timer.Start();
		}

		public void commandSent(ushort command)
		{
			Dbg.logFormat("QSockTimers.commandSent( {0} )", command);
			lock (lock_sent_commands) { 
				sent_commands.Enqueue(command);
			}
		}
		
		public void commandProcessedOnServer()
		{
			Dbg.logFormat("QSockTimers.commandProcessedOnServer()");
			
			lock (lock_sent_commands) {
				// An acknowledgement arriving while the queue is empty is ignored. The oldest
				// entry is removed whatever its id.
				if (sent_commands.Count > 0) {
					sent_commands.Dequeue();	
				}
			}
		}
		
		/// <summary>
		/// Any incoming command counts as activity for the 65 s check.
		/// </summary>
		public void onAnyCommand()
		{
			ping_sw.Reset();
			ping_sw.Start();
		}
		
		////////////////////////////////////

		private void initTimers()
		{
			global_timer.AutoReset = true;
			// No SynchronizingObject is set, so globalTimerTick runs on a thread-pool thread.
			global_timer.Interval = 50; // ms
			global_timer.Elapsed += globalTimerTick;
		}
		
		private void globalTimerTick(object sender, System.Timers.ElapsedEventArgs elapsed_event_args)
		{
			if (ping_sw.Elapsed.TotalMilliseconds > PING_MAX_DELAY) {
				stopAllTimers();
				Dbg.logWarning("QSockTimers.globalTimerTick()   qsock {0}   ping don't received, disconnect initiated!", qsock_id);
				disconnect_request();
				return;
			}
			
			if (!check_for_enable_gui) {
				return; // not to CommandSender and not in battle (EnableGui)
			}
			
			// Once the queue empties, the stopwatch is reset so the next batch of commands gets a
			// fresh 30 s window.
			if (sent_commands.Count == 0) {
				if (!unprocessed_command_sw.IsRunning) {
					return;	
				}
				Dbg.logFormat("QSockTimers.globalTimerTick()   qsock {0}   unprocessed commands count {1},  Reset() is called.", qsock_id, sent_commands.Count);
				unprocessed_command_sw.Reset();
				return;
			}
			
			// The first tick that sees pending commands only starts the stopwatch, so the 30 s
			// deadline is measured from that tick, which can be up to about 50 ms after the send.
			if (!unprocessed_command_sw.IsRunning) {
				unprocessed_command_sw.Reset();
				unprocessed_command_sw.Start();
				return;		
			}
			
			// Example: with commands pending, a tick at 29 950 ms returns here and one at 30 000
			// ms falls through to disconnect.
			if (unprocessed_command_sw.Elapsed.TotalMilliseconds < DISCONNECT_DELAY) {
				return;		
			}
			
			stopAllTimers();
			Dbg.logWarning("QSockTimers.globalTimerTick()   qsock {0}   commands not processed, disconnect initiated!", qsock_id);

			Dbg.logWarning("QSockTimers.globalTimerTick()   qsock {0}   unprocessed commands list:", qsock_id);
			lock (lock_sent_commands) { 
				foreach (ushort unprocessed_cmd in this.sent_commands) {
					Dbg.logWarning("   command {0}", unprocessed_cmd);
				}				
			}
			
			// Runs on the timer thread. The queue is not cleared here; resetAll clears it.
			disconnect_request();
			
			unprocessed_command_sw.Reset();
		}		
	}
}
