using System;
using System.Collections;
using System.Xml;
using System.Xml.XPath;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.ExportData {
	/// <summary>
	/// Holds the land unit information.
	/// </summary>
	[Serializable]
	public class LandUnit : NamedEntityReplication, ICustomSerializable, IValidate {
		private Setup _schemaParent;
		private VariableNumber _area;

		/// <summary>
		/// Get/set the land unit's surface area.
		/// </summary>
		public VariableNumber Area {
			get { return _area; }
			set { _area = value; }
		}

		/// <summary>
		/// Get/set the reference to the SchemaParent instance.
		/// </summary>
		public Setup SchemaParent {
			get { return _schemaParent; }
			set { ParamUtils.AuditObjectNull("SchemaParent", value); _schemaParent = value; }
		}

		/* LandUnit */
		#region Public Members
		/// <summary>
		/// Default (no argument) Ctor.
		/// </summary>
		public LandUnit() {
			// Defaults to zero acres, using the domain that Validate requires.
			this._area = new VariableNumber("vrReportedFieldArea", new BaseNumber(0d, UnitSystemManager.Instance.UnitOfMeasures["ac"]));
		}

		/// <summary>
		/// Ctor.
		/// </summary>
		/// <param name="area">an instance of type VariableNumber</param>
		public LandUnit(VariableNumber area) {
			this.Area = area;
		}

		/// <summary>
		/// Create a new LandUnit using the specified machine land unit property.
		/// </summary>
		/// <param name="name">The name for the land unit.</param>
		/// <param name="lastModified">A DateTime for the last modified date.</param>
		/// <param name="sourceNode">Id of the node that initialized the land unit.</param>
		/// <param name="area">The surface area for the land unit.</param>
		public LandUnit(string name, DateTime lastModified, Guid sourceNode, VariableNumber area) : base(name, lastModified, sourceNode) {
			this.Area = area;
		}

		/// <summary>
		/// Create a new LandUnit using the specified machine land unit property.
		/// </summary>
		/// <param name="name">The name for the land unit.</param>
		/// <param name="erid">A Guid for the entity replication id.</param>
		/// <param name="lastModified">A DateTime for the last modified date.</param>
		/// <param name="sourceNode">Id of the node that initialized the land unit.</param>
		/// <param name="area">The surface area for the land unit.</param>
		public LandUnit(string name, Guid erid, DateTime lastModified, Guid sourceNode, VariableNumber area) : base(name, erid, lastModified, sourceNode) {
			this.Area = area;
		}
		/// <summary>
		/// serialize method for the xml schema.
		/// </summary>
		/// <param name="xmlWriter">An instance of an XmlWriter.</param>
		/// <param name="versionInfo">An instance of VersionInfo.</param>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo) {
			// No element of its own is opened here; the caller must write the enclosing element.
			base.Serialize(xmlWriter, versionInfo);

			if (_area != null) {
				// The area is always written under the element name "Area", whatever
				// representation it carries.
				RcdSerialize.WriteVRElement(xmlWriter, "Area", _area);
			}
		}

		/// <summary>
		/// deserialize method for the xml schema.
		/// </summary>
		/// <param name="xpathNavigator">An instance of type XPathNavigator.</param>
		/// <param name="versionInfo">An instance of type VersionInfo.</param>
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo) {
			base.DeSerialize(xpathNavigator, versionInfo);

			if (xpathNavigator.MoveToFirstChild()) {
				do {
					switch (xpathNavigator.LocalName) {
						case "Area":
							this._area = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
							break;
					}
				} while (xpathNavigator.MoveToNext());
				xpathNavigator.MoveToParent();
			}
		}

		/// <summary>
		/// validation method to see if the class contains the correct xml schema.
		/// </summary>
		/// <returns> An arraylist of validation messages (if any). </returns>
		public ArrayList Validate() {
			ArrayList validationMessages = new ArrayList();
			string className = this.GetType().Name;
			string classType = this.GetType().AssemblyQualifiedName;

			base.Validate(validationMessages);

			// A null area passes; only an area with a representation other than reported field
			// area is an error.
			if (this.Area != null && this.Area.Representation.DomainID != "vrReportedFieldArea") {
				validationMessages.Add(new ValidationMessage(Severity.Error, className, classType, string.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.AreaPropertyInvalid, this.Area.Representation.DomainID)));
			}

			return validationMessages;
		}
		/// <summary>
		///  validation method to see if the class contains the correct xml schema.
		/// </summary>
		/// <param name="validationMessages"> ArrayList of validation messages.</param>
		public void Validate(ArrayList validationMessages) {
			validationMessages.AddRange(Validate());
		}
		#endregion
	}
}
