using System;
using System.ComponentModel;
using System.Xml.Serialization;

using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models;


namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	/// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:BasicTypes")]
	public class FileSchemaContentVersionInfoType : IFileSchemaVersion
	{
		#region field members
		/// <remarks/>
		[XmlElement("FileSchemaContentVersion")]
		public BasicVersionInfoType _FileSchemaContentVersion;

		/// <remarks/>
		[XmlElement("UnitOfMeasureVersion")]
		public BasicVersionInfoType _UnitOfMeasureVersion;

		/// <remarks/>
		[XmlElement("RepresentationSystemVersion")]
		public BasicVersionInfoType _RepresentationSystemVersion;

		/// <remarks/>
		[XmlAttribute]
		public int nonProductionCode;
		#endregion

		#region constructors
		public FileSchemaContentVersionInfoType() { }
		public FileSchemaContentVersionInfoType(
			BasicVersionInfoType fileSchemaVersionInfo,
			BasicVersionInfoType repSystemVersonInfo,
			BasicVersionInfoType unitOfMeasureVersionInfo)
		{
			ModelUtil.VerifyNotNull(fileSchemaVersionInfo, "fileSchemaVersionInfo");
			ModelUtil.VerifyNotNull(repSystemVersonInfo, "repSystemVersonInfo");
			ModelUtil.VerifyNotNull(unitOfMeasureVersionInfo, "unitOfMeasureVersionInfo");
			_FileSchemaContentVersion = fileSchemaVersionInfo;
			_RepresentationSystemVersion = repSystemVersonInfo;
			_UnitOfMeasureVersion = unitOfMeasureVersionInfo;
		}
		#endregion

		#region public properties
		/// <remarks/>
		[XmlIgnore]
		[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public IVersionInfo ContentVersion { get { return _FileSchemaContentVersion; } }

		/// <remarks/>
		[XmlIgnore]
		[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public IVersionInfo RepresentationSystemVersion { get { return _RepresentationSystemVersion; } }

		/// <remarks/>
		[XmlIgnore]
		[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public IVersionInfo UnitOfMeasureVersion { get { return _UnitOfMeasureVersion; } }
		#endregion
	}

}
