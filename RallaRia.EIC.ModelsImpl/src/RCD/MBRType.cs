using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.DataModels;
namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:SpatialTypes")]
	[System.Xml.Serialization.XmlRootAttribute("MBR", Namespace="urn:schemas-rallaria-com:SpatialTypes", IsNullable=false)]
	[System.ComponentModel.DesignerCategory("code")]	  
    public class MBRType : IMBR, ITargetStreamProcessor
    {
		internal const string ArcDegUnit = "arcdeg";
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string variableRepresentation;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string uomSource;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string uomTarget;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double north;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double south;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double east;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double west;

		public MBRType() {}

		public MBRType(string sourceUOM, string targetUOM, double n, double s, double e, double w)
		{
			uomSource = sourceUOM;
			uomTarget = targetUOM;
			north = n;
			south = s;
			east = e;
			west = w;
		}
		
		[XmlIgnore]
		public string SourceUOM
		{
			get
			{
				return uomSource;
			}
		}
		
		[XmlIgnore]
		public string TargetUOM
		{
			get
			{
				return uomTarget;
			}
		}

		[XmlIgnore]
		public double North
		{
			get
			{
				return this.north;
			}
			set
			{
				this.north = value;
			}
		}

		[XmlIgnore]
		public double East
		{
			get
			{
				return this.east;
			}
			set
			{
				this.east = value;
			}
		}

		[XmlIgnore]
		public double South
		{
			get
			{
				return this.south;
			}
			set
			{
				this.south = value;
			}
		}

		[XmlIgnore]
		public double West
		{
			get
			{
				return this.west;
			}
			set
			{
				this.west = value;
			}
		}

		public static bool IsValid(IMBR mbr)
		{
      if(mbr == null) return false;
			if(mbr.North == 0) 
				return false;
			if(mbr.South == 0) 
				return false;
			if(mbr.East == 0) 
				return false;
			if(mbr.West == 0) 
				return false;
			return true;
		}

		internal static void ToSchema(MBRType _obj, MBRType obj)
		{
			_obj.east = obj.east;
			_obj.north = obj.north;
			_obj.south = obj.south;
    _obj.uomSource = obj.uomSource;
    _obj.uomTarget = obj.uomTarget;
    _obj.variableRepresentation = obj.variableRepresentation;
			_obj.west = obj.west;
		}
		internal static MBRType Create(IMBR obj)
		{
			MBRType _obj = new MBRType();
			ToSchema(_obj, (MBRType)obj);
			return _obj;
		}

        public void SetReferences()
        {
            ModelUtil.ClearNamespace(ref variableRepresentation);
        }

        public bool ValidateReferences(ICollection<string> errors)
        {
            if (uomSource != ArcDegUnit)
            {
                errors.Add(ModelUtil.FormValidationError("IMBR", string.Format(ModelsImpl.InvalidUnitErrorFmt, uomSource, ArcDegUnit)));
                return false;
            }
            if (!string.IsNullOrEmpty(uomTarget) && uomTarget != ArcDegUnit)
            {
                errors.Add(ModelUtil.FormValidationError("IMBR", string.Format(ModelsImpl.InvalidUnitErrorFmt, uomTarget, ArcDegUnit)));
                return false;
            }
            return true;
        }
    }
}
