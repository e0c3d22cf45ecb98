/*
 * Holds one validation result: a severity, the names of the object and assembly it concerns, a
 * message text and the local time it was created. Every property is a plain read-write field with
 * no checks, so null strings pass through.
 */
using System;

namespace RallaRia.Utilities
{	
	public class ValidationMessage
	{
		private Severity	_severity		= Severity.None;
		private string		_objectName		= string.Empty;
		private string		_assemblyName	= string.Empty;
		private string		_message		= string.Empty;
		/// <summary>
		/// The year 1 value equals DateTime.MinValue, and the only constructor replaces it.
		/// </summary>
		private DateTime	_timeStamp		= new DateTime(1,1,1);

		public Severity Severity
		{
			set
			{
				_severity = value;
			}
			get
			{
				return _severity;
			}
		}

		public string ObjectName
		{
			set
			{
				_objectName = value;
			}
			get
			{
				return _objectName;
			}
		}

		public string AssemblyName
		{
			set
			{
				_assemblyName = value;
			}
			get
			{
				return _assemblyName;
			}
		}
		
		public string Message
		{
			set
			{
				_message = value;
			}
			get
			{
				return _message;
			}
		}

		public DateTime TimeStamp
		{
			set
			{
				_timeStamp = value;
			}
			get
			{
				return _timeStamp;
			}
		}
	
		public ValidationMessage(Severity severity, string objectName, string assemblyName, string message)
		{
			this.Severity = severity;
			this.ObjectName = objectName;
			this.AssemblyName = assemblyName;
			this.Message = message;
			// Uses local time, not UTC, taken when the message is constructed.
			this.TimeStamp = DateTime.Now;
		}
	}
}
