/*
 * Models a fertilizer product as the base product data plus a FertilizerType. Serialize writes a
 * Fertilizer element that holds the base content and the type's erid as a braced Guid reference.
 * DeSerialize resolves that reference first from the parent schema's reference data. If it is not
 * there, DeSerialize finds the matching element in the document, deserializes it and registers it
 * with the schema, so later fertilizers reuse the same object. Validate warns when no type is set.
 */
namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	using System;
	using System.Collections;
	using System.Xml.XPath;
	using System.Globalization;
	using System.Xml;
	using RallaRia.Utilities;

	[Serializable()]
	public class Fertilizer : Product, ICustomSerializable, IValidate
	{
		#region Member Variables

		private FertilizerType _fertilizerType;
		
		#endregion

		#region Properties

		public FertilizerType FertilizerType
		{
			get { return _fertilizerType; }
			// Each constructor assigns through this setter, so the null audit also covers
			// construction.
			set
			{
				ParamUtils.AuditObjectNull("FertilizerType", value);
				_fertilizerType = value;
			}
		}
		
		#endregion

		#region Constructors

		public Fertilizer() : base()
		{	
		}

		public Fertilizer(
			String epaRegistrationNumber,
			RallaRia.EquipmentInterface.RCD.Common.MaterialClassification materialClassification,
			int referenceId,
			FertilizerType fertilizerType)
			: base(epaRegistrationNumber, materialClassification, referenceId)
		{
			FertilizerType = fertilizerType;
		}

		public Fertilizer(
			String name,
			DateTime lastModified,
			Guid sourceNode,
			bool active,
			Brand brand,
			String epaRegistrationNumber,
			RallaRia.EquipmentInterface.RCD.Common.MaterialClassification materialClassification,
			int referenceId,
			FertilizerType fertilizerType)
			: base(name, lastModified, sourceNode, active, brand, epaRegistrationNumber, materialClassification, referenceId)
		{
			FertilizerType = fertilizerType;
		}

		public Fertilizer(
			String name,
			Guid erid,
			DateTime lastModified,
			Guid sourceNode,
			bool active,
			Brand brand,
			String epaRegistrationNumber,
			RallaRia.EquipmentInterface.RCD.Common.MaterialClassification materialClassification,
			int referenceId, 
			FertilizerType fertilizerType)
			: base(name, erid, lastModified, sourceNode, active, brand, epaRegistrationNumber, materialClassification, referenceId)
		{
			FertilizerType = fertilizerType;
		}
		
		#endregion

		/// <summary>
		/// Declared with new, so calls through a Product reference run the base method; listing
		/// ICustomSerializable again on this class maps interface calls here.
		/// </summary>
		public new void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			xmlWriter.WriteStartElement("Fertilizer",
				"urn:schemas-rallaria-com:RCD:Setup");
			base.Serialize(xmlWriter, versionInfo);
			RallaRia.EquipmentInterface.RCD.Common.RcdSerialize.WriteAttribute(xmlWriter,
				"fertilizerTypeRef", _fertilizerType.Erid.ToString("B"));
			xmlWriter.WriteEndElement();
		}

		public new void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			base.DeSerialize(xpathNavigator, versionInfo);

			// A missing attribute gives an empty string, and the Guid constructor throws a
			// FormatException for that or any other unparsable text.
			String fertilizerTypeIdRef = xpathNavigator.GetAttribute("fertilizerTypeRef", String.Empty);
			Guid fertilizerTypeErid = new Guid(fertilizerTypeIdRef);

			object fertilizerTypeObject;
			// Reuses a type already registered under this erid; the as cast yields null if that
			// object is not a FertilizerType.
			if(SchemaParent.ContainsReferenceData(fertilizerTypeErid, out fertilizerTypeObject, typeof(FertilizerType)))
			{
				_fertilizerType = fertilizerTypeObject as FertilizerType;
				return;
			}

			XPathNodeIterator fertilizerTypeNodeIterator
				= RallaRia.EquipmentInterface.RCD.Common.RcdSerialize.NavigateTo(xpathNavigator,
				string.Format(CultureInfo.CurrentCulture, Strings.EridXPathQuery, fertilizerTypeIdRef));
				
			if (null != fertilizerTypeNodeIterator)
			{
				fertilizerTypeNodeIterator.MoveNext();
				// The comparison ignores case, so upper- and lower-case hex digits match; on a
				// mismatch _fertilizerType is left unchanged.
				if (0 == string.Compare(fertilizerTypeNodeIterator.Current.GetAttribute("erid",
					string.Empty), fertilizerTypeIdRef, true, CultureInfo.InvariantCulture))
				{
					FertilizerType dataModelfertilizerType = new FertilizerType();
					dataModelfertilizerType.DeSerialize(fertilizerTypeNodeIterator.Current, versionInfo);
					_fertilizerType = dataModelfertilizerType;
					if(false == SchemaParent.FertilizerTypes.Contains(dataModelfertilizerType))
					{
						SchemaParent.FertilizerTypes.Add(dataModelfertilizerType);
					}
					// Registering the erid lets the lookup above succeed for the next fertilizer
					// that names this type.
					SchemaParent.AddReferenceData(dataModelfertilizerType.Erid, dataModelfertilizerType);
				}
			}
		}

		/// <summary>
		/// Returns a new list: empty when a type is set, otherwise holding one warning.
		/// </summary>
		public new ArrayList Validate()
		{
			ArrayList messages = new ArrayList();
			string cls = GetType().Name;
			String assemblyQualified = GetType().AssemblyQualifiedName;

			if (_fertilizerType == null)
				messages.Add(new ValidationMessage(Severity.Warning, cls, 
					assemblyQualified, Strings.FertilizerTypeNull));

			return messages;
		}

		public new void Validate(ArrayList validationMessages)
		{
			validationMessages.AddRange(Validate());
		}
	}
}
