using System;
using System.Collections;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.ExportData {
	/// <summary>
	/// A class that holds machine type information.
	/// </summary>
	[Serializable]
	public class MachineType : StateNamedEntityReplication, ICustomSerializable, IValidate {

		private ImplementTypeCollection _compatibleImplementTypes = new ImplementTypeCollection();
		/// <summary>
		/// -1 means not set, and in that case no refID attribute is written.
		/// </summary>
		private int _referenceId = -1;

		private Setup _schemaParent;

		/// <summary>
		/// Get reference to the machine's compatible implement types.
		/// </summary>
		public ImplementTypeCollection CompatibleImplementTypes {
			get { return _compatibleImplementTypes; }
		}

		/// <summary>
		/// Get/set ReferenceId number.
		/// </summary>
		public int ReferenceId {
			get { return _referenceId; }
			set { _referenceId = value; }
		}

		/// <summary>
		/// Get/set the reference to the SchemaParent instance.
		/// </summary>
		public Setup SchemaParent {
			get { return _schemaParent; }
			set { ParamUtils.AuditObjectNull("SchemaParent", value); _schemaParent = value; }
		}

		/* MachineType */
		#region Public Members
		/// <summary>
		/// Default (no argument) ctor.
		/// </summary>
		public MachineType() {
		}

		/// <summary>
		/// Create a new machine type using the specified machine type property.
		/// </summary>
		/// <param name="name">The name for the machine type.</param>
		/// <param name="lastModified">A DateTime for the last modified date.</param>
		/// <param name="sourceNode">Id of the node that initialized the machine type.</param>
		/// <param name="active">The active flag.</param>
		/// <param name="referenceId">The reference id for the machine.</param>
		public MachineType(string name, DateTime lastModified, Guid sourceNode, bool active, int referenceId) : base(name, lastModified, sourceNode, active) {
			this.ReferenceId = referenceId;
		}

		/// <summary>
		/// Create a new machine type using the specified machine type property.
		/// </summary>
		/// <param name="name">The name for the machine type.</param>
		/// <param name="erid">A Guid for the entity replication id.</param>
		/// <param name="lastModified">A DateTime for the last modified date.</param>
		/// <param name="sourceNode">Id of the node that initialized the machine type.</param>
		/// <param name="active">The active flag.</param>
		/// <param name="referenceId">The reference id for the machine.</param>
		public MachineType(string name, Guid erid, DateTime lastModified, Guid sourceNode, bool active, int referenceId) : base(name, erid, lastModified, sourceNode, active) {
			this.ReferenceId = referenceId;
		}

		/// <summary>
		/// serialization method for the xml schema.
		/// </summary>
		/// <param name="xmlWriter">An instance of an XmlWriter.</param>
		/// <param name="versionInfo">An instance of VersionInfo.</param>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo) {
			xmlWriter.WriteStartElement("MachineType", "urn:schemas-rallaria-com:RCD:Setup");

			base.Serialize(xmlWriter, versionInfo);

			if (_referenceId != -1) {
				// Written with the invariant number format so the output does not depend on the
				// current culture.
				RcdSerialize.WriteAttribute(xmlWriter, "refID", _referenceId.ToString(CultureInfo.InvariantCulture.NumberFormat));
			}

			foreach (ImplementType implementType in CompatibleImplementTypes) {
				xmlWriter.WriteStartElement("ImplementTypeRef");
				// Only erid references are written here; the implement types themselves are
				// expected to be written elsewhere in the Setup.
				RcdSerialize.WriteAttribute(xmlWriter, "eridRef", ((EntityReplication)implementType).Erid.ToString("B"));
				xmlWriter.WriteEndElement();
			}

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// deserialization method for the xml schema.
		/// </summary>
		/// <param name="xpathNavigator">An instance of type XPathNavigator.</param>
		/// <param name="versionInfo">An instance of type VersionInfo.</param>
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo) {
			base.DeSerialize(xpathNavigator, versionInfo);

			string refID = xpathNavigator.GetAttribute("refID", string.Empty);
			if (refID != string.Empty) {
				// Convert.ToInt32 uses the current culture and throws on text that is not a
				// number.
				this._referenceId = Convert.ToInt32(refID);
			}

			if (xpathNavigator.MoveToFirstChild()) {
				do {
					switch (xpathNavigator.LocalName) {
						case "ImplementTypeRef":
							string eridRef = xpathNavigator.GetAttribute("eridRef", string.Empty);
							// A missing or malformed eridRef throws here.
							Guid eridRefGuid = new Guid(eridRef);
							object refData;
							// Needs SchemaParent to be set before this point. An instance found in
							// the reference table is shared rather than deserialized again.
							if (!this.SchemaParent.ContainsReferenceData(eridRefGuid, out refData, typeof(ImplementType))) {
								// The reference has not been found, lets find it.
								XPathNodeIterator seeds = RcdSerialize.NavigateTo(xpathNavigator, string.Format(CultureInfo.CurrentCulture, Strings.EridXPathQuery, eridRef));
								if (seeds != null) {
									seeds.MoveNext();

									// If the erid does not match, the reference is dropped without
									// a message, so the compatible list can end up shorter than
									// the file.
									if (string.Compare(seeds.Current.GetAttribute("erid", string.Empty), eridRef, true, CultureInfo.InvariantCulture) == 0) {
										// Now that we have located the implementType, lets deserialize that 
										// there bits.
										ImplementType implementType = new ImplementType();
										implementType.DeSerialize(seeds.Current, versionInfo);
										this.CompatibleImplementTypes.Add(implementType);
										if (!this.SchemaParent.ImplementTypes.Contains(implementType)) {
											this.SchemaParent.ImplementTypes.Add(implementType);
										}
										// Registered so that later machine types pointing to the
										// same implement type get this same instance.
										this.SchemaParent.AddReferenceData(((EntityReplication)implementType).Erid, implementType);
									}
								}
							} else {
								// If the stored object is not an ImplementType, the "as" cast adds
								// a null entry.
								CompatibleImplementTypes.Add(refData as ImplementType);
							}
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
			base.Validate(validationMessages);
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
