/*
 * Represents one connected player and detects missing heartbeats. HeartBeat restarts a 10-second
 * System.Timers.Timer. If the next heartbeat does not arrive in time, the Elapsed handler logs the
 * event, calls the connectionLost delegate supplied by the owner, and sets ConnectionLost.
 * NetworkGame checks that flag before sending callbacks.
 */
using System;
using System.Diagnostics;
using System.Timers;
using EltaZo.Libraries.Data.Interfaces;

namespace Server.Model
{
	public class NetworkPlayer : IDisposable
	{
		private readonly Timer _timeoutTimer;
		private readonly TraceSource _traceSource;
		private readonly Action<NetworkPlayer> _connectionLost;

		public NetworkPlayer(TraceSource traceSource, Action<NetworkPlayer> connectionLost, string nickname, ICallbackService callback, string connectionId)
		{
			_traceSource = traceSource;
			_connectionLost = connectionLost;
			Callback = callback;
			ConnectionId = connectionId;
			Nickname = nickname;
			// The timer is not started here, so timeout checking begins only with the first
			// HeartBeat.
			_timeoutTimer = new Timer(10000);
			_timeoutTimer.Elapsed += _timeoutTimer_Elapsed;
		}

		public int Number { get; set; }
		public NetworkGame Game { get; set; }
		public ICallbackService Callback { get; }
		public Exception CommunicationException { get; set; }
		public bool ConnectionLost { get; set; }
		public string Nickname { get; set; }
		public int Team { get; set; }
		public string ConnectionId { get; set; }

		public void HeartBeat()
		{
			// Stopping and then starting resets the countdown to a full 10 seconds from this
			// heartbeat.
			_timeoutTimer.Stop();
			_timeoutTimer.Start();
		}

		public void Dispose()
		{
			_timeoutTimer.Dispose();
		}

		private void _timeoutTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			_traceSource.TraceEvent(TraceEventType.Information, 0, "HeartBeat missing.");
			// This runs on a timer thread, and the delegate is called before ConnectionLost is
			// set, so during the delegate the flag still has its old value.
			_connectionLost?.Invoke(this);
			ConnectionLost = true;
		}
	}
}
