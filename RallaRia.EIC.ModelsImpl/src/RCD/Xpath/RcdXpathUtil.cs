using System.IO;
using System.Xml;
using System.Xml.XPath;
using RallaRia.EIC.Models;
using RallaRia.EIC.Tools.Util;

namespace RallaRia.EIC.ModelsImpl.RCD.Xpath
{
	/// <summary>
	/// Class for navigating the xml tree of a RCD xml block and providing name and id values along with checking for if a RCD xml 
	/// block is valid based upon its content.
	/// </summary>
	public abstract class RcdXpathUtil : XpathUtil
	{
		/// <summary>
		/// Built once in the constructor and shared by every query of this instance.
		/// </summary>
		private XmlNamespaceManager _namespaceManager;

		#region Abstract Members
		/// <summary>
		/// Derived class must implement the way of retrieving the field id.  If not available, just
		/// return an empty string.
		/// </summary>
		public abstract string FieldID
		{
			get;
		}

		protected abstract string ClientNameQuery
		{
			get;
		}

		protected abstract string FarmNameQuery
		{
			get;
		}

		protected abstract string FieldNameQuery
		{
			get;
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Passes XML to the base class to create the navigator for use by this class.  Also uses the passed in 
		/// qualified names to create a namespace manager for use by this class.
		/// </summary>
		public RcdXpathUtil(string xml, XmlQualifiedName[] names)
			: base(xml)
		{
			this.CreateNamespaceManager(names);
		}

		/// <summary>
		/// Passes stream to the base class to create the navigator for use by this class.  Also uses the passed in 
		/// qualified names to create a namespace manager for use by this class.
		/// </summary>
		public RcdXpathUtil(Stream stream, bool resetStream, XmlQualifiedName[] names)
			: base(stream, resetStream)
		{
			this.CreateNamespaceManager(names);
		}

		#endregion

		/// <summary>
		/// Helper property to determine if the RCD block is valid based upon empty or null values for the 
		/// client and farm name keyword values.  Includes the keyword properties for the field id and the 
		/// field name, in the case of the RCD Load block, which could possibly not contain a field definition.
		/// </summary>
		/// <returns>True if valid, false if not.</returns>
		public virtual bool IsValid
		{
			get 
			{ 
				// Checks FieldID first, so a derived class that throws from FieldID makes IsValid
				// throw before any name is queried.
				return ( !string.IsNullOrEmpty( FieldID ) &&
						  !string.IsNullOrEmpty( ClientName ) && 
						  !string.IsNullOrEmpty( FarmName ) &&
						  !string.IsNullOrEmpty( FieldName )); 
			}
		}

		/// <summary>
		/// Gets the empbedded value for the client information from the RCD xml block whose base class was passed in 
		/// inside the Load or Log class portion of the RCD xml.
		/// </summary>
		public string ClientName
		{
			get
			{
				return base.GetFirstName(ClientNameQuery);
			}
		}

		/// <summary>
		/// Gets the emebded value for the farm information from the RCD xml block whose base class was passed in inside 
		/// the Load or Log class portion of the RCD xml.
		/// </summary>
		public string FarmName
		{
			get
			{
				return base.GetFirstName(FarmNameQuery);
			}
		}

		/// <summary>
		/// Gets the emebded value for the field information from the RCD xml block whose base class was passed in inside 
		/// the Load or Log class portion of the RCD xml.
		/// </summary>
		public string FieldName
		{
			get
			{
				return base.GetFirstName(FieldNameQuery);
			}
		}

		/// <summary>
		/// Gets the emebded value for the task information from the RCD xml block whose base class was passed in inside 
		/// the Load or Log class portion of the RCD xml.  If the xpath query could not be run, then the return value 
		/// will be "{none}.  If there is no such field, then an empty string should be returned by the derived class.
		/// </summary>
		public string TaskName
		{
			get
			{
				// An empty query string means the task is not supported and returns "{none}"; a
				// query that finds nothing is left to GetFirstName.
				if (string.IsNullOrEmpty(TaskNameQuery))
				{
					return "{none}";
				}
				else
				{
					return GetFirstName(TaskNameQuery);
				}
			}
		}

		/// <summary>
		/// Derived class must implement the way of retrieving the task name.  If not available, just
		/// return an empty string.
		/// </summary>
		protected virtual string TaskNameQuery
		{
			get
			{
				return "";
			}
		}

		/// <summary>
		/// Gets the namepace manager instance that is created during construction of this class by taking in an list of
		/// qualified names and appending each of them to the namepace manager where the other methods will use this namespace
		/// structure in order to run query commands without having to change the namespace structure every time.
		/// </summary>
		protected override XmlNamespaceManager NamespaceManager
		{
			get
			{
				return _namespaceManager;
			}
		}

		/// <summary>
		/// Constructs an xml namespace manger using the qualified names supplied to the constructor as arguments.
		/// </summary>
		private void CreateNamespaceManager(XmlQualifiedName[] names)
		{
			// Uses the navigator's own name table, so the base constructor must have created
			// Navigator before this is called.
			_namespaceManager = new XmlNamespaceManager(this.Navigator.NameTable);
			
			// Every prefix used in the query strings must be among these names, or the queries
			// cannot resolve their prefixes.
			foreach (XmlQualifiedName qualifiedName in names)
			{
				_namespaceManager.AddNamespace(qualifiedName.Name, qualifiedName.Namespace);
			}
		}

	}
}
