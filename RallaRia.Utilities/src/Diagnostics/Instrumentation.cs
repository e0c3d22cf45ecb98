using System;
using System.Diagnostics;

namespace RallaRia.Diagnostics
{
	#region Instrumentation class

	/// <summary>
	/// Utility class for logging exceptions and messages plus StackTraces to TraceListeners.
	/// </summary>
	public sealed class Instrumentation
	{
		# region Class variables
		/// <summary>
		/// Change the Trace.Switch section of your configuration file to match the enumerated
		/// values in System.Diagnostics.TraceLevel to filter messages.
		/// 
		/// Every listener that is added will be logged to.
		/// </summary>
		private static TraceSwitch _traceSwitch = new TraceSwitch("Instrumentation Level", "Instrumentation Level");
		#endregion
		# region Constructors

		/// <summary>
		/// Private constructor so the class cannot be instantiated; every member is static.
		/// </summary>
		private Instrumentation()
		{
		}

		# endregion

		# region Private Methods

		private static bool IsValidTraceLevel(TraceLevel level)
		{
			// Enum.IsDefined rejects values cast into TraceLevel that name no member, such as
			// (TraceLevel)7.
			if (!Enum.IsDefined(typeof(TraceLevel), level))
			{
				// Log(TraceLevel, string) does not call IsValidTraceLevel, so this report cannot
				// recurse back into this method.
				Log(TraceLevel.Error, "Invalid trace level received...");

				return false;
			}

			return true;
		}

		private static void WriteLine(TraceLevel level, string message)
		{
			DateTime now = DateTime.Now;

			// Example: "3/14/2024 2:05:09 PM - (Warning) Disk low" with the "G" format of the
			// current culture.
			string traceMessage = string.Format("{0} - ({1}) {2}", now.ToString("G"), level, message);

			// Every registered listener receives the line; the switch level is checked by the
			// callers, not here.
			foreach (TraceListener listener in Trace.Listeners)
			{
				if (listener is EventLogTraceListener)
				{
					EventLogTraceListener eventLogTraceListener = (EventLogTraceListener)listener;

					//The EventLogTraceListener class does not have the ability to use a specified message
					//or set the entry type to a "Informational" level event
					//We first parse the message to determine if the event should be written as an Error
					//Warning, or Information.
					switch (level)
					{
						// The event log entry type follows the trace level: Error and Warning map
						// directly, and Info, Verbose and anything else become Information.
						case TraceLevel.Error:
							eventLogTraceListener.EventLog.WriteEntry(traceMessage,EventLogEntryType.Error);
							break;
						case TraceLevel.Warning:
							eventLogTraceListener.EventLog.WriteEntry(traceMessage,EventLogEntryType.Warning);
							break;
						default:
							eventLogTraceListener.EventLog.WriteEntry(traceMessage,EventLogEntryType.Information);
							break;
					}
				}
				else
				{
					listener.WriteLine(traceMessage);
				}
			}
		}

		/// <summary>
		/// Stack traces skip the event log listener, so an exception makes only one event log
		/// entry, which holds the type and message line.
		/// </summary>
		private static void WriteStackTraceLine(string stackTrace)
		{
			foreach (TraceListener listener in Trace.Listeners)
			{
				if (!(listener is EventLogTraceListener))
				{
					listener.WriteLine(stackTrace);
				}
			}
		}

		# endregion // Private Methods

		# region Public Methods

		public static void LogException(Exception exception, TraceLevel level)
		{
			try 
			{
				// A level of Off stops everything before any formatting or validation is done.
				if (_traceSwitch.Level == TraceLevel.Off || !IsValidTraceLevel(level))
				{
					return;
				}

				// TraceLevel values rise from Off(0) to Verbose(4), so a message passes when its
				// level is at or below the switch. With the switch at Warning, Error and Warning
				// are written and Info is dropped.
				if (level <= _traceSwitch.Level)
				{
					WriteLine(level, string.Format("{0} : {1}", exception.GetType(), exception.Message));

					if (exception.StackTrace != null) WriteStackTraceLine(exception.StackTrace.ToString());

					// Walks the whole inner exception chain, outermost first, writing each one at
					// the same level as the outer exception.
					if (exception.InnerException != null)
					{
						Exception ex = exception.InnerException;

						while (ex != null)
						{
							WriteLine(level, string.Format("{0} : {1}", ex.GetType(), ex.Message));
							if (ex.StackTrace != null) WriteStackTraceLine(ex.StackTrace.ToString());

							ex = ex.InnerException;
						}
					}
				}
			}
			catch (Exception)
			{
				// If there is a problem with instrumentation, we don't want to be trapping
				// the instrumentation exception. Instead we just fail to trace.
				// If not caught, then the appliction will fail and bring any other
				// functional troubles to the surface.
			}
		}
		
		/// <summary>
		/// This overload skips IsValidTraceLevel; an undefined level is still compared numerically
		/// against the switch.
		/// </summary>
		public static void Log(TraceLevel level, string message)
		{
			try 
			{
				if (_traceSwitch.Level == TraceLevel.Off)
				{
					return;
				}

				if (level <= _traceSwitch.Level)
				{
					WriteLine(level, message);
				}
			}
			catch (Exception)
			{
				// If there is a problem with instrumentation, we don't want to be trapping
				// the instrumentation exception. Instead we just fail to trace.
				// If not caught, then the appliction will fail and bring any other
				// functional troubles to the surface.
			}
		}
		
		public static void Log(TraceLevel level, string message, object object1)
		{
			try 
			{
				if (_traceSwitch.Level == TraceLevel.Off || !IsValidTraceLevel(level))
				{
					return;
				}

				if (level <= _traceSwitch.Level)
				{
					// string.Format throws on a malformed format string; the catch below swallows
					// that and nothing is written.
					WriteLine(level, string.Format(message, object1));
				}
			}
			catch (Exception)
			{
				// If there is a problem with instrumentation, we don't want to be trapping
				// the instrumentation exception. Instead we just fail to trace.
				// If not caught, then the appliction will fail and bring any other
				// functional troubles to the surface.
			}			
		}
		
		public static void Log(TraceLevel level, string message, object object1, object object2)
		{
			try 
			{
				if (_traceSwitch.Level == TraceLevel.Off || !IsValidTraceLevel(level))
				{
					return;
				}

				if (level <= _traceSwitch.Level)
				{
					WriteLine(level, string.Format(message, object1, object2));
				}
			}
			catch (Exception)
			{
				// If there is a problem with instrumentation, we don't want to be trapping
				// the instrumentation exception. Instead we just fail to trace.
				// If not caught, then the appliction will fail and bring any other
				// functional troubles to the surface.
			}
		}
		
		public static void Log(TraceLevel level, string message, object object1, object object2, object object3)
		{
			try 
			{
				if (_traceSwitch.Level == TraceLevel.Off || !IsValidTraceLevel(level))
				{
					return;
				}

				if (level <= _traceSwitch.Level)
				{
					WriteLine(level, string.Format(message, object1, object2, object3));
				}
			}
			catch (Exception)
			{
				// If there is a problem with instrumentation, we don't want to be trapping
				// the instrumentation exception. Instead we just fail to trace.
				// If not caught, then the appliction will fail and bring any other
				// functional troubles to the surface.
			}		
		}
		
		/// <summary>
		/// Passing a single object[] here spreads its elements over the placeholders rather than
		/// treating the array as one argument.
		/// </summary>
		public static void Log(TraceLevel level, string message, params object[] object1)
		{
			try 
			{
				if (_traceSwitch.Level == TraceLevel.Off || !IsValidTraceLevel(level))
				{
					return;
				}

				if (level <= _traceSwitch.Level)
				{
					WriteLine(level, string.Format(message, object1));
				}
			}
			catch (Exception)
			{
				// If there is a problem with instrumentation, we don't want to be trapping
				// the instrumentation exception. Instead we just fail to trace.
				// If not caught, then the appliction will fail and bring any other
				// functional troubles to the surface.
			}
		}

		#endregion // Public Methods
	}

	#endregion // Instrumentation class
}
