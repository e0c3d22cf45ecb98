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
	/// Holds information about a product mix.
	/// </summary>
	[Serializable]
	public class ProductMix : CropInput, ICustomSerializable, IValidate {

		/// <summary>
		/// Holds a shared instance that is resolved by erid through the Setup reference table, not
		/// a copy owned by this mix.
		/// </summary>
		private ProductMix _productMixTemplate = null;
		private Carrier _carrier;
		private ProductMixComponentCollection _productMixComponents = new ProductMixComponentCollection();
		private MaterialClassification _materialClass;
		private VariableNumber _solutionRate;
		private bool _locked;

		private Setup _schemaParent;

		/// <summary>
		/// Gets or sets the locked status for the product mix.
		/// </summary>
		public bool Locked {
			get { return _locked; }
			set { _locked = value; }
		}

		/// <summary>
		/// Get references to the product mixes carrier.
		/// </summary>
		public Carrier Carrier {
			get { return _carrier; }
			set { _carrier = value; }
		}

		/// <summary>
		/// Get a reference to the product mixes components.
		/// </summary>
		public ProductMixComponentCollection ProductMixComponents {
			get { return _productMixComponents; }
		}

		/// <summary>
		/// get/set the product mix's material class.
		/// </summary>
		public MaterialClassification MaterialClass {
			get { return _materialClass; }
			set { _materialClass = value; }
		}

		/// <summary>
		/// get/set the product mix's solution rate.
		/// </summary>
		public VariableNumber SolutionRate {
			get { return _solutionRate; }
			// Setting null here is refused, although the fields read from XML may still be left
			// null; Validate reports a null solution rate.
			set { ParamUtils.AuditObjectNull("SolutionRate", value); _solutionRate = value; }
		}

		/// <summary>
		/// Get/set the reference to the SchemaParent instance.
		/// </summary>
		public Setup SchemaParent {
			get { return _schemaParent; }
			// Must be set before DeSerialize, because resolving a template reference reads its
			// reference table and product mix list.
			set { ParamUtils.AuditObjectNull("SchemaParent", value); _schemaParent = value; }
		}

		/// <summary>
		/// Gets the much used ProductMix template used for serialization.
		/// </summary>
		public ProductMix ProductMixTemplate {
			get { return _productMixTemplate; }
			set { _productMixTemplate = value; }
		}

		/* ProductMix */
		#region Public Members
		/// <summary>
		/// Default (no argument) ctor.
		/// </summary>
		public ProductMix() { }

		/// <summary>
		/// Create a new ProductMix using the specified properties.
		/// </summary>
		/// <param name="name">The name for the product mix.</param>
		/// <param name="lastModified">A DateTime for the last modified date.</param>
		/// <param name="sourceNode">Id of the node that initialized the product mix.</param>
		/// <param name="active">The active flag.</param>
		/// <param name="carrier">A new carrier instance for the mix.</param>
		/// <param name="materialClass">An enumeration of type MaterialClassification.</param>
		/// <param name="solutionRate">a measure of units.</param>
		public ProductMix(string name, DateTime lastModified, Guid sourceNode, bool active, Carrier carrier, MaterialClassification materialClass, VariableNumber solutionRate)
			: base(name, lastModified, sourceNode, active) {
			this.Carrier = carrier;
			this.MaterialClass = materialClass;
			this.SolutionRate = solutionRate;
		}

		/// <summary>
		/// Create a new ProductMix using the specified properties.
		/// </summary>
		/// <param name="name">The name for the product mix.</param>
		/// <param name="erid">A Guid for the entity replication id.</param>
		/// <param name="lastModified">A DateTime for the last modified date.</param>
		/// <param name="sourceNode">Id of the node that initialized the product mix.</param>
		/// <param name="active">The active flag.</param>
		/// <param name="carrier">A new carrier instance for the mix.</param>
		/// <param name="materialClass">An enumeration of type MaterialClassification.</param>
		/// <param name="solutionRate">a measure of units.</param>
		public ProductMix(string name, Guid erid, DateTime lastModified, Guid sourceNode, bool active, Carrier carrier, MaterialClassification materialClass, VariableNumber solutionRate)
			: base(name, erid, lastModified, sourceNode, active) {
			this.Carrier = carrier;
			this.MaterialClass = materialClass;
			this.SolutionRate = solutionRate;
		}

		/// <summary>
		/// serialization method for the xml schema.
		/// </summary>
		/// <param name="xmlWriter">An instance of an XmlWriter.</param>
		/// <param name="versionInfo">An instance of VersionInfo.</param>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo) {
			// Any version other than 1.0 or 1.1 writes nothing at all, not even an empty element.
			switch (versionInfo.ToString()) {
				case "1.0":
					xmlWriter.WriteStartElement("ProductMix", "urn:schemas-rallaria-com:RCD:Setup");

					if (_productMixTemplate != null) {
						// The template is written as a braced erid reference, not as a nested
						// element, so the reader has to resolve it through the Setup.
						RcdSerialize.WriteAttribute(xmlWriter, "productMixTemplateRef", _productMixTemplate.Erid.ToString("B"));
					}

					if (_carrier != null) {
						_carrier.Serialize(xmlWriter, versionInfo);
					}

					foreach (ProductMixComponent productMixComponent in this.ProductMixComponents)
						productMixComponent.Serialize(xmlWriter, versionInfo);

					// Written with no null check, unlike the other optional parts.
					RcdSerialize.WriteVRElement(xmlWriter, "SolutionRate", _solutionRate);

					xmlWriter.WriteEndElement();

					break;
				case "1.1":
					xmlWriter.WriteStartElement("ProductMix", "urn:schemas-rallaria-com:RCD:Setup");

					// The base attributes are written first because attributes must come before
					// any child element is written.
					base.Serialize(xmlWriter, versionInfo);

					if (_materialClass != MaterialClassification.NotSet)
						RcdSerialize.WriteAttribute(xmlWriter, "materialClassification", _materialClass.ToString());

					// Written in lower case because XmlConvert.ToBoolean on read accepts "true" or
					// "false" but not "True".
					RcdSerialize.WriteAttribute(xmlWriter, "locked", _locked.ToString().ToLower());

					if (_carrier != null) {
						_carrier.Serialize(xmlWriter, versionInfo);
					}

					foreach (ProductMixComponent productMixComponent in this.ProductMixComponents)
						productMixComponent.Serialize(xmlWriter, versionInfo);

					RcdSerialize.WriteVRElement(xmlWriter, "SolutionRate", _solutionRate);

					xmlWriter.WriteEndElement();
					break;
			}
		}

		/// <summary>
		/// deserialization method for the xml schema.
		/// </summary>
		/// <param name="xpathNavigator">An instance of type XPathNavigator.</param>
		/// <param name="versionInfo">An instance of type VersionInfo.</param>
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo) {
			switch (versionInfo.ToString()) {
				case "1.0":
					// Version 1.0 files resolve the template, but the template itself is read as
					// 1.1, so the base attributes and material class are taken from it.
					this.ProductMixTemplate = this.FindProductMix(xpathNavigator, new VersionInfo(1, 1)) as ProductMix;

					if (xpathNavigator.MoveToFirstChild()) {
						do {
							switch (xpathNavigator.LocalName) {
								case "Carrier":
									_carrier = new Carrier();
									_carrier.SchemaParent = this;
									_carrier.DeSerialize(xpathNavigator, versionInfo);
									break;

								case "ProductMixComponent": {
										ProductMixComponent mixComponent = new ProductMixComponent();
										mixComponent.SchemaParent = this;
										mixComponent.DeSerialize(xpathNavigator, versionInfo);
										this.ProductMixComponents.Add(mixComponent);
									}
									break;

								case "SolutionRate":
									_solutionRate = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
									break;
							}
						} while (xpathNavigator.MoveToNext());
						xpathNavigator.MoveToParent();
					}
					break;
				case "1.1":
					base.DeSerialize(xpathNavigator, versionInfo);

					string materialClassAtt = xpathNavigator.GetAttribute("materialClassification", string.Empty);
					// A missing attribute is read as NotSet, which matches the writer leaving
					// NotSet out.
					if (materialClassAtt == string.Empty) {
						_materialClass = MaterialClassification.NotSet;
					} else {
						// Parsing ignores case; an unknown name throws.
						_materialClass = (MaterialClassification)Enum.Parse(typeof(MaterialClassification), materialClassAtt, true);
					}
					// If "locked" is absent, GetAttribute returns an empty string and
					// XmlConvert.ToBoolean throws, so in version 1.1 this attribute is required.
					this.Locked = XmlConvert.ToBoolean(xpathNavigator.GetAttribute("locked", string.Empty));

					if (xpathNavigator.MoveToFirstChild()) {
						do {
							switch (xpathNavigator.LocalName) {
								case "Carrier":
									_carrier = new Carrier();
									_carrier.SchemaParent = this;
									_carrier.DeSerialize(xpathNavigator, versionInfo);
									break;

								case "ProductMixComponent": {
										ProductMixComponent mixComponent = new ProductMixComponent();
										mixComponent.SchemaParent = this;
										mixComponent.DeSerialize(xpathNavigator, versionInfo);
										this.ProductMixComponents.Add(mixComponent);
									}
									break;

								case "SolutionRate":
									_solutionRate = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
									break;
							}
						} while (xpathNavigator.MoveToNext());
						xpathNavigator.MoveToParent();
					}

					break;
			}
		}

		private CropInput FindProductMix(XPathNavigator xpathNavigator, VersionInfo versionInfo) {
			/* First, look in the mix schema parent for the object reference, then perform the full blown MoveTo as
			 * the last resort.
			 */
			CropInput mix = null;
			// Returns null when the attribute is absent or when no element with that erid is
			// found.
			string eridRef = xpathNavigator.GetAttribute("productMixTemplateRef", string.Empty);

			if (eridRef != string.Empty) {
				// A malformed erid throws here.
				Guid eridRefGuid = new Guid(eridRef);
				object refData;
				// Checking the reference table first means a template shared by many mixes is
				// deserialized only once.
				if (this.SchemaParent.ContainsReferenceData(eridRefGuid, out refData, typeof(CropInput))) {
					mix = (CropInput)refData;
				} else {
					// The fallback searches the whole document by erid for an element not yet
					// loaded.
					XPathNodeIterator seeds = RcdSerialize.NavigateTo(xpathNavigator, string.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.EridXPathQuery, eridRef));
					if (seeds != null) {
						seeds.MoveNext();

						// Guards against the search returning some other node; the comparison
						// ignores case because Guid text may be written in either case.
						if (string.Compare(seeds.Current.GetAttribute("erid", string.Empty), eridRef, true, System.Globalization.CultureInfo.InvariantCulture) == 0) {
							switch (seeds.Current.LocalName) {
								case "ProductMix":
									ProductMix mixTemplate = new ProductMix();
									mixTemplate.DeSerialize(seeds.Current, versionInfo);
									// The template is added to the Setup's product mix list and
									// registered by erid, so later references resolve to this same
									// instance.
									if (!this.SchemaParent.ProductMixes.Contains(mixTemplate)) {
										this.SchemaParent.ProductMixes.Add(mixTemplate);
									}

									this.SchemaParent.AddReferenceData(mixTemplate.Erid, mixTemplate);
									mix = mixTemplate;

									break;
							}
						}
					}
				}
			}
			return mix;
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

			if (_solutionRate == null) {
				validationMessages.Add(new ValidationMessage(Severity.Error, className, classType, Strings.SolutionRateNull));
			}

			if (_carrier != null) {
				_carrier.Validate(validationMessages);
			}

			// Without a carrier a mix needs at least two components; with a carrier it needs at
			// least one.
			if (_carrier == null && ProductMixComponents.Count < 2) {
				validationMessages.Add(new ValidationMessage(Severity.Error, className, classType, Strings.MixComponentsMissing1));
			}
			if (_carrier != null && ProductMixComponents.Count < 1) {
				validationMessages.Add(new ValidationMessage(Severity.Error, className, classType, Strings.MixComponentsMissing2));
			}

			foreach (ProductMixComponent component in ProductMixComponents) {
				component.Validate(validationMessages);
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
