/*
 * Trace listener that copies log output into a list supplied and owned by the caller. Write and
 * WriteLine append raw text without filtering. Every TraceEvent overload passes through Trace,
 * which keeps only Warning, Error and Critical events, adds a local timestamp, and limits the
 * list's length. Every path swallows exceptions, so logging cannot throw into the code being
 * traced.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Server.Model
{
	public sealed class ListTraceListener : TraceListener
	{
		private readonly List<string> _list;

		public ListTraceListener(List<string> list)
		{
			Name = "EltaZo";
			_list = list;
		}

		public override void Write(string message)
		{
			try
			{
				_list.Add(message);
			}
			catch (Exception) { /* ok no excaption */ }
		}

		public override void WriteLine(string message)
		{
			try
			{
				_list.Add(message + "\n");
			}
			catch (Exception) { /* ok no excaption */ }
		}

		public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id)
		{
			try
			{
				// This overload has no message text, so the numeric event id is logged in its
				// place.
				Trace(id.ToString(), eventType);
			}
			catch (Exception) { /* ok no excaption */ }
		}

		public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
		{
			try
			{
				Trace(message, eventType);
			}
			catch (Exception) { /* ok no excaption */ }
		}

		public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
		{
			try
			{
				var message = string.Format(format, args);
				Trace(message, eventType);
			}
			catch (Exception) { /* ok no excaption */ }
		}

		private void Trace(string message, TraceEventType eventType)
		{
			try
			{
				if (eventType == TraceEventType.Warning || eventType == TraceEventType.Error || eventType == TraceEventType.Critical)
				{
					message = DateTime.Now + ": " + message;
					_list.Add(message);

					// Only one oldest entry is removed per add. At the 21st entry Count is 21,
					// index 0 is dropped, and 20 remain.
					if (_list.Count > 20)
					{
						_list.RemoveAt(0);
					}
				}
			}
			catch (Exception) { /* ok no excaption */ }
		}
	}
}
