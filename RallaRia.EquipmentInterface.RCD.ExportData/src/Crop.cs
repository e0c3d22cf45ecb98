using System;
using System.Collections;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;

using RallaRia.EquipmentInterface.RCD.Common;
using System.Xml.Schema;
using RallaRia.Utilities;
using RallaRia.RepresentationSystem;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	/// <summary>
	/// This defines an individual crop (such as corn, soybeans, pears).
	/// It references its parent organization, and has a collection of all the CropVarieties
	/// under that crop. Only the fixed properties defined for the crop are used.
	/// </summary>
	[Serializable]
	public class Crop : StateNamedDefinedEntity, ICustomSerializable, IValidate
	{
		#region Private Fields
		private int _legacyCropTag;
		private VariableNumber _maximumYield;
		private VariableNumber _minimumYield;
		private VariableNumber _maximumMoisture;
		private VariableNumber _minimumMoisture;
		private VariableNumber _cropWeight;
		private VariableNumber _standardPayableMoisture;
		private CropVarietyCollection _cropVarieties = new CropVarietyCollection();
        private Setup _schemaParent;
		#endregion Private Fields

		#region Public Properties
		/// <summary>
		/// Defines a reference to the Legacy (RCD 1.0) code for the crop tag. It is written as the
		/// legacyId attribute when it is not zero, for compatibility with the earlier schemas.
		/// </summary>
		public int LegacyCropTag
		{
			get { return _legacyCropTag; }
			set { _legacyCropTag = value; }
		}

		/// <summary>
		/// The average maximum yield for a given crop.
		/// </summary>
		public VariableNumber MaximumYield
		{
			get { return _maximumYield; }
			set { _maximumYield = value; }
		}

		/// <summary>
		/// The average minimum yield for a given crop.
		/// </summary>
		public VariableNumber MinimumYield
		{
			get { return _minimumYield; }
			set { _minimumYield = value; }
		}

		/// <summary>
		/// The average maximum moisture for a given crop.
		/// </summary>
		public VariableNumber MaximumMoisture
		{
			get { return _maximumMoisture; }
			set { _maximumMoisture = value; }
		}

		/// <summary>
		/// The average minimum moisture for a given crop.
		/// </summary>
		public VariableNumber MinimumMoisture
		{
			get { return _minimumMoisture; }
			set { _minimumMoisture = value; }
		}

		/// <summary>
		/// The average weight of the crop.
		/// </summary>
		public VariableNumber CropWeight
		{
			get { return _cropWeight; }
			set { _cropWeight = value; }
		}

		/// <summary>
		/// The average value for moisture for when it is sold.
		/// </summary>
		public VariableNumber StandardPayableMoisture
		{
			get { return _standardPayableMoisture; }
			set { _standardPayableMoisture = value; }
		}

		/// <summary>
		/// A collection of all the CropVarieties under this crop.
		/// </summary>
		public CropVarietyCollection CropVarieties
		{
			get { return _cropVarieties; }
		}

		/// <summary>
		/// Required before DeSerialize reads any CropVariety child, because each variety is also
		/// added to this parent's CropVarieties list; a null value is rejected by the setter.
		/// </summary>
		public Setup SchemaParent
		{
			get { return _schemaParent; }
			set
			{
				ParamUtils.AuditObjectNull("SchemaParent", value);
				_schemaParent = value;
			}
		}
		#endregion Public Properties

		#region Constructors
		public Crop() : base() {}
		public Crop(string name, bool active,
				VariableNumber maximumYield, VariableNumber minimumYield, 
				VariableNumber maximumMoisture, VariableNumber minimumMoisture,
				VariableNumber cropWeight, VariableNumber standardPayableMoisture) 
			: base(name, active)
		{
			MaximumYield = maximumYield;
			MinimumYield = minimumYield;
			MaximumMoisture = maximumMoisture;
			MinimumMoisture = minimumMoisture;
			CropWeight = cropWeight;
			StandardPayableMoisture = standardPayableMoisture;
		}
		public Crop(int id, string name, bool active,
			VariableNumber maximumYield, VariableNumber minimumYield, 
			VariableNumber maximumMoisture, VariableNumber minimumMoisture,
			VariableNumber cropWeight, VariableNumber standardPayableMoisture) 
			: base(id, name, active)
		{
			MaximumYield = maximumYield;
			MinimumYield = minimumYield;
			MaximumMoisture = maximumMoisture;
			MinimumMoisture = minimumMoisture;
			CropWeight = cropWeight;
			StandardPayableMoisture = standardPayableMoisture;
		}
		public Crop(int id, DateTime lastModified, Guid sourceNode, string name, bool active,
			VariableNumber maximumYield, VariableNumber minimumYield, 
			VariableNumber maximumMoisture, VariableNumber minimumMoisture,
			VariableNumber cropWeight, VariableNumber standardPayableMoisture) 
			: base(id, lastModified, sourceNode, name, active)
		{
			MaximumYield = maximumYield;
			MinimumYield = minimumYield;
			MaximumMoisture = maximumMoisture;
			MinimumMoisture = minimumMoisture;
			CropWeight = cropWeight;
			StandardPayableMoisture = standardPayableMoisture;
		}
		#endregion Constructors
		#region ICustomSerializable Members

        /// <summary>
        /// Writes one Crop element in the Setup namespace. The order is CropWeight,
        /// StandardPayableMoisture, the varieties, then the moisture and yield ranges; any null
        /// value is left out rather than written empty.
        /// </summary>
        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			xmlWriter.WriteStartElement("Crop", "urn:schemas-rallaria-com:RCD:Setup");
            // Runs right after the start element so that the base attributes are written before
            // any child element opens.
            base.Serialize(xmlWriter, versionInfo);
			
			// Serialize the attributes
            if (_legacyCropTag != 0)
                RcdSerialize.WriteAttribute(xmlWriter, "legacyId", _legacyCropTag.ToString(CultureInfo.InvariantCulture.NumberFormat));

			//Serialize the elements
            if (_cropWeight != null)
                RcdSerialize.WriteVRElement(xmlWriter, "CropWeight", _cropWeight);

            if (_standardPayableMoisture != null)
                RcdSerialize.WriteVRElement(xmlWriter, "StandardPayableMoisture", _standardPayableMoisture);

            foreach (CropVariety cropVariety in _cropVarieties)
                cropVariety.Serialize(xmlWriter, versionInfo);

            if (_minimumMoisture != null)
                RcdSerialize.WriteVRElement(xmlWriter, "MinimumMoisture", _minimumMoisture);

            if (_maximumMoisture != null)
                RcdSerialize.WriteVRElement(xmlWriter, "MaximumMoisture", _maximumMoisture);

            if (MinimumYield != null)
                RcdSerialize.WriteVRElement(xmlWriter, "MinimumYield", _minimumYield);

            if (MaximumYield != null)
                RcdSerialize.WriteVRElement(xmlWriter, "MaximumYield", _maximumYield);

			xmlWriter.WriteEndElement();
		}

        /// <summary>
        /// Reads the attributes first, then walks the children in any order; unknown element names
        /// are ignored.
        /// </summary>
        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
			base.DeSerialize(xpathNavigator, versionInfo);
            // An absent attribute returns an empty string and leaves the tag at its current value;
            // a non-integer value makes XmlConvert throw.
            string value = xpathNavigator.GetAttribute("legacyId", string.Empty);
            if (value != string.Empty)
                _legacyCropTag = XmlConvert.ToInt32(value);

			//Node-child scoping
			if (xpathNavigator.MoveToFirstChild()) 
			{
				do 
				{
					switch (xpathNavigator.LocalName) 
					{
						//  CHILD ELEMENTS
						case "MaximumYield":
							_maximumYield = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
							break;
						case "MinimumYield":
							_minimumYield = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
							break;
						case "MaximumMoisture":
							_maximumMoisture = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
							break;
						case "MinimumMoisture":
							_minimumMoisture = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
							break;
						case "CropVariety":
							// Parent and owning crop are set before the variety deserializes
							// itself, so it can see them while reading.
							CropVariety cropVariety = new CropVariety();
                            cropVariety.SchemaParent = SchemaParent;
							cropVariety.Crop = this;
                            cropVariety.DeSerialize(xpathNavigator, versionInfo);
							_cropVarieties.Add(cropVariety);

							// The same variety ends up in two lists, this crop's and the
							// setup-wide one, and a null SchemaParent throws here.
							SchemaParent.CropVarieties.Add(cropVariety);
							
							break;
						case "CropWeight":
							_cropWeight = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
							break;
						case "StandardPayableMoisture":
							_standardPayableMoisture = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
							break;
					}
				} while (xpathNavigator.MoveToNext());
				// Returns the caller's navigator to the Crop element. With no children the
				// position never changed.
				xpathNavigator.MoveToParent();
			}
        }
		#endregion

		#region Validation Methods

		/// <summary>
		/// This method is used to validate that a crop is complete.
		/// </summary>
		/// <returns>If the crop is valid an empty array will be returned. Otherwise the ArrayList will contain ValidationMessages.</returns>
		public ArrayList Validate()
		{
			ArrayList vMessages = new ArrayList();
			string className = GetType().Name;
			string fullName = GetType().AssemblyQualifiedName;
			base.Validate(vMessages);
			if(null == CropWeight)
				vMessages.Add(new ValidationMessage(Severity.Warning, className, fullName, Strings.CropWeightNull));
			return vMessages;
		}

		/// <summary>
		/// This method is used to validate that a crop is complete.
		/// </summary>
		/// <param name="validationMessages">This is an ArrayList of ValidationMessages that will be filled if the crop is not valid.</param>
		public void Validate(ArrayList validationMessages)
		{
			validationMessages.AddRange(Validate());
		}
		#endregion
	}
}
