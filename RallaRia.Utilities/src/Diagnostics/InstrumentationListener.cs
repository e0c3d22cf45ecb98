using System;
using System.Diagnostics;
using System.Text;

namespace RallaRia.Diagnostics
{
	/// <summary>
	/// InstrumentationListener is a custom trace listener that collects the trace or debug output and contains several members
	/// that allow the application to handle a modal form displaying the trace information. The event of interest is
	/// MessageReceived: on MessageReceived, the new information content should be appended to the display.
	/// Derived from TraceListener and overrides all write methods, so child output will be handled properly.
	/// </summary>
	public class InstrumentationListener : TraceListener
	{
		# region Events

		/// <summary>
		/// Handler for a message received event.
		/// </summary>
		public delegate void MessageReceivedEventHandler(object sender, EventArgs eventArgs);
		#endregion

		# region Class member variables
		/// <summary>
		/// Gathers every write for the life of the listener and is never trimmed; 10000 is only the
		/// starting capacity.
		/// </summary>
		private StringBuilder _log				= new StringBuilder(10000);
		private string _currentMessage			= string.Empty;

		private readonly string _logFormat		= "{0}: {1}";
		private readonly string _logFormatNewLine = "{0}: {1}\r\n";

		#endregion

		# region Constructors
		/// <summary>
		/// The listener adds itself to Trace.Listeners on construction; every instance keeps
		/// receiving output until it is removed.
		/// </summary>
		public InstrumentationListener() : base ("InstrumentationListener")
		{
			Trace.Listeners.Add(this);
		}
		# endregion
		
		# region Properties
		public string Log
		{
			get
			{
				return _log.ToString();
			}
		}

		/// <summary>
		/// The latest information that was logged.
		/// </summary>
		public string CurrentMessage
		{
			get
			{
				return _currentMessage;
			}
		}

		# endregion

		# region Events
		/// <summary>
		/// Raised when a new message is received by the listener.
		/// </summary>
		public event MessageReceivedEventHandler MessageReceived;

		/// <summary>
		/// Method that will call the MessageReceivedEventHandler if it is set to a method pointer.
		/// </summary>
		protected virtual void OnMessageReceived(EventArgs eventArgs)
		{
			// The delegate is copied first, so a handler removed on another thread cannot null it
			// between the check and the call.
			MessageReceivedEventHandler handler = MessageReceived;
			if (handler != null)
			{
				handler(this, eventArgs);
			}
		}

		#endregion
		
		#region Public Methods
		public override void Write(object o, string category)
		{
			// A null o throws NullReferenceException here, before anything is logged.
			_currentMessage = string.Format(_logFormat, category, o.ToString());
			
			_log.Append(_currentMessage);

			// The base overloads are not called: they would route the output through Write(string)
			// or WriteLine(string) again, which would append it twice and raise a second event.
			OnMessageReceived(new EventArgs());
		}

		public override void Write(string message, string category)
		{
			_currentMessage = string.Format(_logFormat, category, message);

			_log.Append(_currentMessage);

			OnMessageReceived(new EventArgs());
		}

		public override void Write(object o)
		{
			_currentMessage = o.ToString();
			
			_log.Append(_currentMessage);

			OnMessageReceived(new EventArgs());
		}

		/// <summary>
		/// Does not call base. The base class routes its formatted output into this method, so
		/// calling base from here would loop.
		/// </summary>
		public override void Write(string message)
		{
			_currentMessage = message;
			
			_log.Append(_currentMessage);

			OnMessageReceived(new EventArgs());
		}

		public override void WriteLine(object o, string category)
		{
			_currentMessage = string.Format(_logFormatNewLine, category, o.ToString());

			// Example: category "IO" and message "done" give "IO: done\r\n", with a hard-coded
			// CRLF in place of Environment.NewLine.
			_log.Append(_currentMessage);

			OnMessageReceived(new EventArgs());
		}

		public override void WriteLine(string message, string category)
		{
			_currentMessage = string.Format(_logFormatNewLine, category, message);

			_log.Append(_currentMessage);

			OnMessageReceived(new EventArgs());
		}

		public override void WriteLine(object o)
		{
			_currentMessage = o.ToString() + Environment.NewLine;

			_log.Append(_currentMessage);

			OnMessageReceived(new EventArgs());
		}

		/// <summary>
		/// Like Write(string), it does not call base, so output routed here from the base overloads
		/// stops here.
		/// </summary>
		public override void WriteLine(string message)
		{
			_currentMessage = message + Environment.NewLine;

			_log.Append(_currentMessage);

			OnMessageReceived(new EventArgs());
		}

		# endregion
	}
}
