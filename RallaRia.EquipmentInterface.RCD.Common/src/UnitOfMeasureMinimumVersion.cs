using System.Collections;
using System.Xml;
using System.Xml.XPath;

using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.Common
{
	/// <summary>
	/// Container class for the UnitSystem VersionInfo information. 
	/// </summary>
    public class UnitOfMeasureMinimumVersion : VersionInfo, ICustomSerializable, IValidate
	{
        /// <summary>
        /// Default Constructor
        /// </summary>
        public UnitOfMeasureMinimumVersion() : base() {}
        /// <summary>
        /// Create a new UnitOfMeasureMinimumVersion with the specified version
        /// </summary>
        /// <param name="major"></param>
        /// <param name="minor"></param>
        public UnitOfMeasureMinimumVersion(int major, int minor) : base(major, minor) {}

		
		/// <summary>
		/// Serializes the UnitOfMeasureMinimumVersion object.
		/// </summary>
		/// <param name="xmlWriter">The xml is serialized to this writer.</param>
		/// <param name="versionInfo">The current version of the market place exchange.</param>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			// The base class writes the version inside this bt:UnitOfMeasureVersion element, so
			// its call must sit between the start and end tags.
			xmlWriter.WriteStartElement("bt","UnitOfMeasureVersion", "urn:schemas-rallaria-com:BasicTypes");
			base.Serialize(xmlWriter, versionInfo);	
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// De-Serializes the UnitOfMeasureMinimumVersion object.
		/// </summary>
		/// <param name="xpathNavigator">The element containing the VersionInfo segment.</param>
		/// <param name="versionInfo">The VersionInfo to use.</param>
        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// No step into a child element is taken, so the navigator is read exactly where the
			// caller left it.
			base.DeSerialize(xpathNavigator, versionInfo);	
		}

		/// <summary>
		/// Verify the state of this object.  This method should be called whenever
		///	using this object and its contents to ensure that the object
		/// is in a valid state.
		/// </summary>
		/// <returns>Returns an ArrayList containing validation errors.</returns>
		public ArrayList Validate()
		{
			// This class adds no checks of its own, so only the base class's messages come back.
			// An empty list means valid.
			ArrayList messages = new ArrayList();

			// "base." must stay here: unqualified, this call would bind to this class's
			// Validate(ArrayList), which calls Validate() again and recurses without end.
			base.Validate(messages);

			return	messages;
		}

		/// <summary>
		/// Verify the state of this object.  This method should be called whenever
		///	using this object and its contents to ensure that the object
		/// is in a valid state.
		/// </summary>
		/// <param name="validationMessages">Arraylist where validation messages
		/// will be recorded.</param>
		public void Validate(ArrayList validationMessages)
		{
			// Pass the work on.
			validationMessages.AddRange(Validate());
		}
	}
}
