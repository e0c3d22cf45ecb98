using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

namespace RallaRia.Utilities
{
	/// <summary>
	/// Summary description for HelpManager.
	/// </summary>
	public sealed class HelpManager
	{ 	
		#region Member variables

		/// <summary>
		/// Stays empty until InitializeHelpManager runs, so help calls made before that get an
		/// empty namespace.
		/// </summary>
		private static string _helpNamespace = string.Empty;
		/// <summary>
		/// Relative path, resolved against the process's current directory rather than the assembly
		/// location.
		/// </summary>
		private static string _helpXmlFilePath = @"..\Common\ApexHelp.xml";

		#endregion

		#region Constructors
		/// <summary>
		/// Public constructor, but all the useful members are static.
		/// </summary>
		public HelpManager()
		{
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Initializes the application, setting the help namespace to its appropriate value based
		/// on the current culture of the thread.
		/// </summary>		
		public static void InitializeHelpManager()
		{
			//get the current language selected via the culture
			string language = System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
		
			//check the language and select the appropriate .chm file to use
			switch (language)
			{
				case "en":
				{
					_helpNamespace = @"..\Common\Apex.chm";
					break;
				}
				case "es":
				{
					_helpNamespace = @"..\Apex\es\Apex_es.chm";
					break;
				}
				case "fr":
				{
					_helpNamespace = @"..\Apex\fr\Apex_fr.chm";
					break;
				}
				case "pt":
				{
					_helpNamespace = @"..\Apex\pt\Apex_pt.chm";
					break;
				}
				case "ru":
				{
					_helpNamespace = @"..\Apex\ru\Apex_ru.chm";
					break;
				}
				default:
				{					
					// Any other language falls back to a per-language path under Common. For "de"
					// this gives ..\Common\de\Apex_de.chm, and nothing checks that the file
					// exists.
					_helpNamespace = "..\\Common\\" + language + @"\Apex_" + language + ".chm";
					break;
				}
			}
		}

		/// <summary>
		/// Initializes the HelpProvider with the correct namespace, navigator, and topic based on the current culture.
		/// </summary>
		/// <param name="sender">The control that is associated with this HelpProvider</param>
		/// <param name="helpProvider">The HelpProvider class used by the specified control</param>		
		public static void InitializeHelpProvider(Control sender, HelpProvider helpProvider)
		{
			// Uses whatever namespace InitializeHelpManager last set for the culture current at
			// that time.
			helpProvider.HelpNamespace = _helpNamespace;			
			helpProvider.SetHelpNavigator(sender, HelpNavigator.Topic);
			// The lookup key is "<calling assembly name>.<control Name>", so renaming either the
			// assembly or the control breaks the help mapping.
			helpProvider.SetHelpKeyword(sender, GetHelpUrl(Assembly.GetCallingAssembly().GetName().Name + "." + sender.Name));
		}	

		public static void SetHelpProviderKey(Control sender, HelpProvider helpProvider, string key)
		{
			helpProvider.SetHelpKeyword(sender, GetHelpUrl(key));
		}		
		
		/// <summary>
		/// Shows the help associated with the specified control that has raised the event. Places the key value in the help window.
		/// </summary>
		public static void ShowHelp(Control sender, string key)
		{
			try
			{
				// GetHelpUrl can rethrow FileNotFoundException, and the catch here swallows it
				// along with any failure from Help.ShowHelp.
				Help.ShowHelp(sender, _helpNamespace, HelpNavigator.Topic, GetHelpUrl(key));		
			}
			catch (Exception)
			{
				// If for some reason the help file is not loaded and we attempt to show help
				// then this will fail if not caught.
			}
		}

		/// <summary>
		/// Shows the help associated with the specified control. Uses the senders name property as the help key.
		/// </summary>
		public static void ShowHelp(Control sender)
		{
			try
			{
				// GetCallingAssembly is evaluated inside this method, so it names the assembly
				// that called ShowHelp.
				Help.ShowHelp(sender, _helpNamespace, HelpNavigator.Topic, GetHelpUrl(Assembly.GetCallingAssembly().GetName().Name + "." + sender.Name));		
			}
			catch (Exception)
			{
				// If for some reason the help file is not loaded and we attempt to show help
				// then this will fail if not caught.
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Gets Help Url from the ApexHelp.xml config file.
		/// </summary>
		/// <param name="key">A string value specifying the xml node key.</param>
		/// <returns>String value specifying the help url associated in the config file with the specified key.</returns>
		private static string GetHelpUrl(string key)
		{			
			try 
			{				
				//open the ApexHelp.xml file
				XmlReaderSettings settings = new XmlReaderSettings();
				// DTDs are ignored and external resolution is turned off, so the help XML cannot
				// pull in external entities.
				settings.DtdProcessing = DtdProcessing.Ignore;
				settings.XmlResolver = null;

				XPathDocument xpDoc;
				// The file is reopened and parsed on every lookup; nothing is cached.
				using (XmlReader reader = XmlReader.Create(HelpManager._helpXmlFilePath, settings))
				{
					xpDoc = new XPathDocument(reader);
				}

				//create an XPath Navigator
				XPathNavigator	xpNavigator = xpDoc.CreateNavigator();

				//create an XPath expression
				string strXPath = string.Format(@"/ApexHelp/HelpMappings[@ControlName={0}]", ToXPathLiteral(key));
				
				//create an XPath iterator and select the returned nodeset based on our XPath expression
				XPathNodeIterator iterator = xpNavigator.Select(strXPath);
						
				//position the iterator to the first node in the nodeset returned (should only be one node)
				iterator.MoveNext();
			
				//return the URL attribute node
				iterator = iterator.Current.Select("./@HelpUrl");
			
				//position the iterator to the first node in the nodeset returned (should only be one node)
				iterator.MoveNext();

				//return the string data fromthe node
				return iterator.Current.Value.ToString();			
			}			
			catch (System.IO.FileNotFoundException)
			{
				//if the file cannot be found then we're in trouble
				throw;
			}
			catch (Exception)
			{
				//any other exceptions are being swallowed up since
				//we don't want the application to through error just because there is
				//no help file for the current specified control
			}								
			
			return String.Empty;
		}

		/// <summary>
		/// Builds an XPath string literal that holds the key exactly, so quotes in a control name
		/// cannot alter the query.
		/// </summary>
		private static string ToXPathLiteral(string value)
		{
			if (value == null) return "''";
			// With no single quote present, wrap the value in single quotes.
			if (value.IndexOf('\'') < 0) return "'" + value + "'";
			// With single quotes but no double quote, wrap it in double quotes.
			if (value.IndexOf('"') < 0) return "\"" + value + "\"";
			// With both kinds of quote, split at each single quote. Example: a'b"c becomes
			// concat('a',"'",'b"c').
			return "concat('" + value.Replace("'", "',\"'\",'") + "')";
		}
						
		#endregion		
	}
}
