/*
 * Validates XML from a file path or a string against XML schemas, collecting schema errors in
 * Errors and a pass/fail flag in IsValid. Each ValidateXml or ValidateXmlString call clears the
 * previous results and reads the document through a schema-validating XmlReader.
 * ValidationEventHandler records each reported problem along the way. Any other exception goes to
 * HandleError, which records its message and then shows or rethrows it, depending on ShowError.
 * Results are kept in instance state, so they describe the latest call.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace RallaRia.Utilities
{
	public class XmlValidator
	{
		public XmlValidator()
		{
			_errors = new StringCollection();
		}

		#region Public Properties

		/// <summary>
		/// When true, unexpected exceptions are shown and the method returns false. When false,
		/// they propagate to the caller after being recorded in Errors.
		/// </summary>
		public bool ShowError
		{
			get { return (_showError); }
			set { _showError = value; }
		}

		/// <summary>
		/// The same collection instance is returned every time, and it is cleared at the start of
		/// each validation call.
		/// </summary>
		public StringCollection Errors
		{
			get { return (_errors); }
		}

		public bool IsValid
		{
			get { return (_isValid); }
		}
		#endregion

		#region Validate Methods

		public bool ValidateXml(string xmlPath)
		{
			try
			{
				// Resetting first means a successful run reports true even if an earlier call
				// failed.
				_isValid = true;
				_errors.Clear();

				var xmlReaderSettings = new XmlReaderSettings
				                        	{
				                        		ValidationType = ValidationType.Schema
				                        	};

				// With a handler attached, schema errors are reported to it instead of thrown; it
				// collects them in Errors and sets IsValid to false.
				xmlReaderSettings.ValidationEventHandler += ValidationEventHandler;

				// No schemas are added to the settings in this overload.
				XmlReader xmlReader = XmlReader.Create(xmlPath, xmlReaderSettings);

				// The loop body is empty because reading every node is what drives validation;
				// errors surface through the handler during Read.
				while (xmlReader.Read())
				{
				}
				xmlReader.Close();
			}
			catch (Exception ex)
			{

				HandleError(ex);
			}

			return (_isValid);
		}

		public bool ValidateXml(string xmlPath, XmlSchemaSet schemas)
		{
			try
			{
				_isValid = true;
				_errors.Clear();

				var xmlReaderSettings = new XmlReaderSettings
				                        	{
				                        		ValidationType = ValidationType.Schema
				                        	};

				xmlReaderSettings.ValidationEventHandler += ValidationEventHandler;

				xmlReaderSettings.Schemas.Add(schemas);

				XmlReader xmlReader = XmlReader.Create(xmlPath, xmlReaderSettings);

				while (xmlReader.Read())
				{
				}
				xmlReader.Close();
			}
			catch (Exception ex)
			{

				HandleError(ex);
			}

			return (_isValid);
		}

		public bool ValidateXml(string xmlPath, string schemaPath, string targetNamespace)
		{
			try
			{
				_isValid = true;
				_errors.Clear();

				var xmlReaderSettings = new XmlReaderSettings
				                        	{
				                        		ValidationType = ValidationType.Schema
				                        	};

				xmlReaderSettings.ValidationEventHandler += ValidationEventHandler;

				var schemas = new XmlSchemaSet();
				// Loading the schema can itself throw, for example when schemaPath cannot be read.
				// HandleError deals with that like any other exception.
				schemas.Add(targetNamespace, schemaPath);

				xmlReaderSettings.Schemas.Add(schemas);

				XmlReader xmlReader = XmlReader.Create(xmlPath, xmlReaderSettings);

				while (xmlReader.Read())
				{
				}
				xmlReader.Close();
			}
			catch (Exception ex)
			{

				HandleError(ex);
			}

			return (_isValid);
			
		}


		public bool ValidateXmlString(string xmlString, string schemaPath, string targetNamespace)
		{
			try
			{
				_isValid = true;
				_errors.Clear();
				// The document is read from the string itself rather than from a path; schema
				// loading works as in the path overloads.
				var stringReader = new StringReader(xmlString);

				var xmlReaderSettings = new XmlReaderSettings
				                        	{
				                        		ValidationType = ValidationType.Schema
				                        	};

				xmlReaderSettings.ValidationEventHandler += ValidationEventHandler;

				var schemas = new XmlSchemaSet();
				schemas.Add(targetNamespace, schemaPath);

				xmlReaderSettings.Schemas.Add(schemas);


				XmlReader xmlReader = XmlReader.Create(stringReader, xmlReaderSettings);

				while (xmlReader.Read())
				{
				}
				xmlReader.Close();
			}
			catch (Exception ex)
			{

				HandleError(ex);
			}

			return (_isValid);
		}

		public bool ValidateXmlString(string xmlString, XmlSchemaSet schemas)
		{
			try
			{
				_isValid = true;
				_errors.Clear();
				var stringReader = new StringReader(xmlString);

				var xmlReaderSettings = new XmlReaderSettings
				                        	{
				                        		ValidationType = ValidationType.Schema
				                        	};

				xmlReaderSettings.ValidationEventHandler += ValidationEventHandler;

				xmlReaderSettings.Schemas.Add(schemas);


				XmlReader xmlReader = XmlReader.Create(stringReader, xmlReaderSettings);

				while (xmlReader.Read())
				{
				}
				xmlReader.Close();
			}
			catch (Exception ex)
			{
				HandleError(ex);
			}

			return (_isValid);
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Records the message of each validation event and marks the run invalid. Reading
		/// continues afterwards, so one run can collect several errors.
		/// </summary>
		private void ValidationEventHandler(object sender, ValidationEventArgs args)
		{
			_errors.Add(args.Message);
			_isValid = false;
		}

		/// <summary>
		/// The message is recorded before showing or rethrowing, so Errors and IsValid reflect the
		/// failure either way.
		/// </summary>
		private void HandleError(Exception ex)
		{
			_isValid = false;
			_errors.Add(ex.Message);

			if (_showError)
				Exceptions.ExceptionManager.Show(ex);
			else
				throw ex;
		}

		#endregion

		#region Private Properties
		private bool _showError;
		/// <summary>
		/// Created in the constructor and never replaced.
		/// </summary>
		private readonly StringCollection _errors = null;
		private bool _isValid = true;

		#endregion

	}
}
