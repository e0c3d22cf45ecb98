namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using RallaRia.EIC.Models.RCD;
	using RallaRia.EIC.Models.RCD.Enums;
	using RallaRia.EIC.Models.RCD.Spatial;
	using RallaRia.EIC.SpatialTools.ImportExport.RCD;
	using RallaRia.EIC.ModelsImpl.DataModels;
	using RallaRia.GISGeneral.Interfaces;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExport")]
    public class SpatialCatalogSpatialItemsBoundary : SpatialItem, IBoundary
    {
        #region Column IDs
        
        private const string _boundaryTypeColID = "BoundaryType";
        
        private const string _boundaryNameIDColID = "BoundaryNameID";
        
        private const string _boundaryParentIDColID = "ParentBoundaryID";
        
        private const string _boundaryHeadlandLookupIDColID = "HeadlandLookupID";
        
        private const string _boundarySignalTypeColID = "SignalType";

        #endregion

        #region Fields

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NameIDPair", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SpatialCatalogSpatialItemsBoundaryNameIDPair[] _NameIDPair;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("HeadlandLookup", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SpatialCatalogSpatialItemsBoundaryHeadlandLookup[] _HeadlandLookup;
        
        private Guid _fieldID;
        
        private BoundaryType _type;

        private int _spatialColumnCount = Enum.GetValues(typeof(BoundaryColumnType)).Length;
        
        private Dictionary<int, IHeadlandGroup> _headlandMap = new Dictionary<int, IHeadlandGroup>();
        
        private Dictionary<BoundaryColumnType, ISpatialValueInt32> _spatialColumns = new Dictionary<BoundaryColumnType, ISpatialValueInt32>();
        
        #endregion        

        public SpatialCatalogSpatialItemsBoundary()
        {
            // Intentionally left blank
        }

        public SpatialCatalogSpatialItemsBoundary(String cardPath, Guid id,
            Guid hostID, BoundaryType type, Guid fieldID, IMBR mbr)
            : base(cardPath, null, id, hostID, GetDirPath(fieldID), mbr, Licensing.LicensedFeatures.CreateDefaultFeatureSet())
        {                 
            _type = type;
            _fieldID = fieldID;
        }

        [DisplayName("Boundary Type")]
        [System.Xml.Serialization.XmlIgnore()]
        public BoundaryType Type
        {
            get
            {
                return _type;
            }

            set
            {
                _type = value;

                SignalChange();
            }
        }
        /// <summary>
        /// List of attributes of type <see cref="IBoundary"/> that fall inside this boundary.
        /// </summary>
        /// <exception cref="ArgumentNullException">Value is null.</exception>
        [DisplayName("Boundary Attributes")]
        [System.Xml.Serialization.XmlIgnore()]
        [TypeConverter(typeof(CollectionConverter<IBoundaryAttribute>))]
        public IList<IBoundaryAttribute> InteriorBoundaryAttributes
        {
            get 
            {
                return ModelUtil.CreateList<IBoundaryAttribute>(_NameIDPair);
            }
            
            set
            {
                ModelUtil.VerifyNotNull(value, "InteriorBoundaryAttributes");               

                ModelUtil.CopyToArray<SpatialCatalogSpatialItemsBoundaryNameIDPair, IBoundaryAttribute>(ref _NameIDPair, 
                    value, SpatialCatalogSpatialItemsBoundaryNameIDPair.From);

                SignalChange();
            }
        }

        /// <summary>
        /// Headland Group look up table where the key is the unique identifier for the headland group used in
        /// the spatial files.
        /// </summary>
        /// <exception cref="ArgumentNullException">Value is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Value's number of Headland Groups exceeds 254.</exception>
        [System.Xml.Serialization.XmlIgnore()]
        [TypeConverter(typeof(CollectionConverter<IHeadlandGroup>))]
        [DisplayName("Headland Lookups")]
        public IDictionary<int, IHeadlandGroup> DrivenHeadlandGroupLookups
        {
            get
            {
                return new Dictionary<int, IHeadlandGroup>(_headlandMap);
            }

            set
            {
            	ModelUtil.VerifyNotNull(value, "DrivenHeadlandGroupLookups");

                if (value.Count > 254)
                {
                    throw new ArgumentOutOfRangeException("DrivenHeadlandGroupLookups");
                }

                _headlandMap = new Dictionary<int, IHeadlandGroup>(value);
                _HeadlandLookup = new SpatialCatalogSpatialItemsBoundaryHeadlandLookup[value.Count];
                int i = 0;
                foreach (int key in _headlandMap.Keys)
                {
                    _HeadlandLookup[i] = new SpatialCatalogSpatialItemsBoundaryHeadlandLookup();
                    _HeadlandLookup[i]._ID = (byte)key;
                    _HeadlandLookup[i].Headland = _headlandMap[key];
                    _HeadlandLookup[i].eridRef = ModelUtil.ConvertGuid(_headlandMap[key].ID);
                    i++;
                }

                SignalChange();
            }
        }

        /// <summary>
        /// If this boundary has been imported into the system, this is a reference to the
        ///  <see cref="ISpatialShapeLayer"/> where the shapefile data resides.
        /// </summary>
        /// <seealso cref="BoundaryConstraints"/>
        /// <exception cref="ArgumentNullException">Value is null.</exception>
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("Shape Layer")]
        [System.Xml.Serialization.XmlIgnore()]
        public ISpatialShapeLayer ShapeLayer
        {
            get
            {
                return SpatialLayer as ISpatialShapeLayer;
            }

            set
            {
            	ModelUtil.VerifyNotNull(value, "ShapeLayer");

                SpatialLayer = value;
            }
        }

        /// <summary>
        /// Mapping of the different orders of each column of data in the <see cref="ISpatialShapeLayer"/> and the <see cref="ISpatialValue"/> containing the data.
        /// </summary>
        /// <seealso cref="BoundaryConstraints"/>
        /// <exception cref="ArgumentNullException">Value is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Count differs from the expected number of columns.</exception>
        [DisplayName("Spatial Columns")]
        [System.Xml.Serialization.XmlIgnore()]
        public IDictionary<BoundaryColumnType, ISpatialValueInt32> SpatialColumns
        {
            get
            {
                return _spatialColumns;
            }
            set
            {
            	ModelUtil.VerifyNotNull(value, "SpatialColumns");

                if (value.Count != _spatialColumnCount)
                {
                    throw new ArgumentOutOfRangeException("SpatialColumns");
                }

                _spatialColumns = new Dictionary<BoundaryColumnType, ISpatialValueInt32>(value);

                SignalChange();
            }
        }

        /// <summary>
        /// Value-type comparison get function.
        /// </summary>
        /// <param name="id">Integer value to compare to ID values.</param>
        /// <returns>A read-only boundary attribute that matches the ID field, null if not found.</returns>
        /// <exception cref="ArgumentOutOfRangeException">ID is greater than 127 or less than -128.</exception>
        public IBoundaryAttribute GetInteriorBoundaryAttribute(int id)
        {
            if (id < SByte.MinValue || id > SByte.MaxValue)
                throw new ArgumentOutOfRangeException("id");

            if (_NameIDPair == null)
            {
                return null;
            }

            foreach (SpatialCatalogSpatialItemsBoundaryNameIDPair entry in _NameIDPair)
            {
                if (entry._ID == (SByte)id)
                {
                    return entry;
                }
            }

            return null;
        }

        /// <summary>
        /// Value-type comparison get function.
        /// </summary>
        /// <param name="id">Integer value to compare to the headand group look up ID.</param>
        /// <returns>A read-only headland group match to the ID value. Will return null if not found.</returns>
        public IHeadlandGroup GetHeadlandLookup(int id)
        {
            if (_headlandMap.ContainsKey(id))
            {
                return _headlandMap[id];
            }

            return null;
        }   

        /// <summary>
        /// Import the associated data from the persistant data storage and set the ShapeLayer property.
        /// </summary>
        /// <summary>
        /// Takes the land bridges out of the boundary's rings: where a ring comes back to a point it
        /// passed before, the loop between the two visits is a ring of its own (an island or a hole
        /// that the bridge joined) when it encloses an area, and a bridge (out and back along the
        /// same line) when it does not. The ring keeps the point once; the loops become new parts.
        /// The part's own points are rewritten in place, the ones left over repeat its closing point.
        /// </summary>
        public void RemoveLandBridges()
        {
            ISpatialShapeLayer layer = ShapeLayer;
            if (layer == null)
            {
                return;
            }

            layer.BeginUpdate();
            try
            {
                layer.ResetShapeCursor();
                while (layer.MoveToNextShape())
                {
                    IShape shape = layer.CurrentShape;
                    List<IPart> parts = new List<IPart>();
                    shape.ResetPartCursor();
                    while (shape.MoveToNextPart())
                    {
                        parts.Add(shape.CurrentPart);
                    }

                    foreach (IPart part in parts)
                    {
                        List<IPoint> points = new List<IPoint>();
                        part.ResetPointCursor();
                        while (part.MoveToNextPoint())
                        {
                            points.Add(part.CurrentPoint);
                        }

                        List<List<double[]>> loops;
                        List<double[]> ring = SplitLandBridges(points, out loops);
                        if (loops.Count == 0 && ring.Count == points.Count)
                        {
                            continue;
                        }

                        for (int i = 0; i < points.Count; i++)
                        {
                            double[] xy = ring[Math.Min(i, ring.Count - 1)];
                            points[i].SetXY(xy[0], xy[1]);
                        }

                        foreach (List<double[]> loop in loops)
                        {
                            IPart newPart = shape.NewPart();
                            foreach (double[] xy in loop)
                            {
                                newPart.NewPoint().SetXY(xy[0], xy[1]);
                            }
                        }
                    }
                }
            }
            finally
            {
                layer.EndUpdate();
            }

            SignalChange();
        }

        private static List<double[]> SplitLandBridges(IList<IPoint> points, out List<List<double[]>> loops)
        {
            loops = new List<List<double[]>>();
            List<double[]> stack = new List<double[]>();
            int count = points.Count;
            bool closed = count > 1 && SamePoint(Xy(points[0]), Xy(points[count - 1]));
            if (closed)
            {
                count--;
            }

            for (int i = 0; i < count; i++)
            {
                double[] xy = Xy(points[i]);
                int j = stack.FindIndex(delegate(double[] p) { return SamePoint(p, xy); });
                if (j < 0)
                {
                    stack.Add(xy);
                    continue;
                }

                List<double[]> loop = stack.GetRange(j, stack.Count - j);
                stack.RemoveRange(j + 1, stack.Count - j - 1);
                if (loop.Count >= 3)
                {
                    loop.Add(loop[0]);
                    loops.Add(loop);
                }
            }

            if (closed && stack.Count > 0)
            {
                stack.Add(stack[0]);
            }
            return stack;
        }

        private static double[] Xy(IPoint point)
        {
            return new double[] { point.X.SourceValue, point.Y.SourceValue };
        }

        private static bool SamePoint(double[] a, double[] b)
        {
            return a[0] == b[0] && a[1] == b[1];
        }

        public override void ImportSpatialLayer()
        {                        
            string fileNoExt = GetSpatialFilePath();
            string path = fileNoExt + DataFileExtension;

            if (!IsValidSpatialFile(path))
            {
                return;
            }

            ISpatialValueDouble origin = null;

            DataPlaneDefinition[] dataDefs = CreateDataPlaneDefs();

            ShapeLayer = RCDSpatialLayerImporter.ImportShapeLayer(fileNoExt, dataDefs, 
            	SpatialShapeLayerType.Polygon, false, ref origin);
                
             GetData(dataDefs);
        }        

        /// <summary>
        /// Export the ShapeLayer associated with this object to a file.
        /// </summary>
        /// <seealso cref="BoundaryConstraints"/>
        public override void ExportSpatialLayer()
        {
            ISpatialValueDouble origin = null;

            DataPlaneDefinition[] dataDefs = CreateDataPlaneDefs();
            SetData(dataDefs);
            RCDSpatialLayerExporter.ExportShapeLayer(GetSpatialFilePath(), ShapeLayer,
                dataDefs, SpatialShapeLayerType.Polygon, false, ref origin);
        }
        
        /// <summary>
        /// Sets references this instance has into the field's nomenclature using the maps provided.
        /// </summary>
        /// <param name="version">The version of the open card.</param>
        /// <param name="stream">The object stream for the FieldImportExport spatial data.</param>
        public void SetReferences(IVersionInfo version, IFieldImportExportStream stream)
        {
            base.SetReferences(stream as TargetStream);
                        
            if (version.Major == 1)
            {                
                if (version.Minor < 4)
                {
                    _spatialColumnCount = 2;
                }
            }

            if (stream.Field != null)
            {
                _fieldID = stream.Field.ID;
            }
            
            if (_HeadlandLookup != null)
            {
                // Set headland references
                foreach (SpatialCatalogSpatialItemsBoundaryHeadlandLookup lookupEntry in _HeadlandLookup)
                {
                    lookupEntry.SetReferences(stream.HeadlandGroups);

                    if (!_headlandMap.ContainsKey(lookupEntry._ID))
                    {
                        _headlandMap.Add(lookupEntry._ID, lookupEntry.GetHeadland());
                    }
                }
            }
        }
        
        public override bool ValidateReferences(ICollection<String> errors)
        {
        	if (!base.ValidateReferences(errors))
        	{
        		return false;
        	}
        	
            if (_fieldID == Guid.Empty)
            {
                errors.Add(ModelUtil.FormValidationError("IBoundary", "Missing field ID."));
                return false;
            }

            if (ShapeLayer == null)
            {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "IBoundary",
                    String.Format(ModelsImpl.ParamIsNullErrorFmt, "ShapeLayer")));
                return false;
            }

            if (_HeadlandLookup != null)
            {
                foreach (SpatialCatalogSpatialItemsBoundaryHeadlandLookup lookupEntry in _HeadlandLookup)
                {
                    if (!lookupEntry.ValidateReferences(errors))
                    {
                        return false;
                    }
                }
            }                
            
            return true;
        }

        internal static void Set(SpatialCatalogSpatialItemsBoundary thisBoundary, SpatialCatalogSpatialItemsBoundary other)
        {
            ModelUtil.CopyFields<SpatialItem>(thisBoundary, other);
            
            thisBoundary._fieldID = other._fieldID;
            thisBoundary._HeadlandLookup = other._HeadlandLookup;
            thisBoundary._headlandMap = other._headlandMap;
            thisBoundary._NameIDPair = other._NameIDPair;
            thisBoundary._spatialColumns = other._spatialColumns;
            thisBoundary._type = other._type;
        }

        internal static SpatialCatalogSpatialItemsBoundary Create(IBoundary other)
        {
            SpatialCatalogSpatialItemsBoundary thisBoundary = new SpatialCatalogSpatialItemsBoundary();
            Set(thisBoundary, (SpatialCatalogSpatialItemsBoundary)other);

            return thisBoundary;
        }

        private static String GetDirPath(Guid id)
        {
            return String.Format("Boundary{0}", ModelUtil.ConvertGuid(id));
        }

        #region Overrides

        protected override String GetSpatialFilePath()
        {
        	return System.IO.Path.Combine(CardPath, System.IO.Path.Combine(ModelUtil.ConvertGuid(_fieldID, true), FileName));
        }
            
        #endregion
                
        #region Import/Export Helper Functions
        
        /// <summary>
        /// Create the definitions of the data for this object instance to help
        /// import and export of spatial data.
        /// </summary>
        /// <returns>Array of <see cref="DataPlaneDefinition"/>.</returns>
        /// <remarks>Current supported version containers:
		/// <para>V1.0 <see cref="Container_v_1_0.SpatialCatalog"/></para>
		/// </remarks>
        private DataPlaneDefinition[] CreateDataPlaneDefs()
        {
            List<DataPlaneDefinition> dataDefs = new List<DataPlaneDefinition>();
            dataDefs.Add(new DataPlaneDefinitionInt32(_boundaryTypeColID));
            dataDefs.Add(new DataPlaneDefinitionInt32(_boundaryNameIDColID));
            if (_spatialColumnCount > 2)
            {
                dataDefs.Add(new DataPlaneDefinitionInt32(_boundaryParentIDColID));
                dataDefs.Add(new DataPlaneDefinitionInt32(_boundaryHeadlandLookupIDColID));
                dataDefs.Add(new DataPlaneDefinitionInt64(_boundarySignalTypeColID));
            }

            return dataDefs.ToArray();
        }
        
        /// <summary>
        /// Sets the data in the array provided.
        /// </summary>
        /// <param name="data">Array of <see cref="DataPlaneDefinition"/> created with <see cref="SpatialCatalogSpatialItemsBoundary.CreateDataPlaneDefs"/>"/></param>
        /// <remarks>Current supported version containers:
		/// <para>V1.0 <see cref="Container_v_1_0.SpatialCatalog"/></para>
		/// </remarks>
        private void SetData(DataPlaneDefinition[] data)
        {
            data[0].SpatialValue = _spatialColumns[BoundaryColumnType.Type];
            data[1].SpatialValue = _spatialColumns[BoundaryColumnType.NameID];
            if (_spatialColumnCount > 2)
            {
                data[2].SpatialValue = _spatialColumns[BoundaryColumnType.ParentNameID];
                data[3].SpatialValue = _spatialColumns[BoundaryColumnType.HeadlandLookupID];
                data[4].SpatialValue = _spatialColumns[BoundaryColumnType.SignalType];
            }
        }

        /// <summary>
        /// Read the data provided and set the container's field.        
        /// </summary>
        /// <param name="data">Array of <see cref="DataPlaneDefinition"/> created with <see cref="SpatialCatalogSpatialItemsBoundary.CreateDataPlaneDefs"/>"/>.</param>
        /// <remarks>Current supported version containers:
		/// <para>V1.0 <see cref="Container_v_1_0.SpatialCatalog"/></para>
		/// </remarks>
        private void GetData(DataPlaneDefinition[] data)
        {               
            foreach (DataPlaneDefinition datum in data)
            {
                String columnID = datum.ColumnID;

                if (columnID == _boundaryTypeColID)
                {
                    _spatialColumns[BoundaryColumnType.Type] = (ISpatialValueInt32)datum.SpatialValue;
                    continue;
                }
     
                if (columnID == _boundaryNameIDColID)
                {
                    _spatialColumns[BoundaryColumnType.NameID] = (ISpatialValueInt32)datum.SpatialValue;
                    continue;
                }

                if (columnID == _boundaryParentIDColID)
                {
                    _spatialColumns[BoundaryColumnType.ParentNameID] = (ISpatialValueInt32)datum.SpatialValue;
                    continue;
                }

                if (columnID == _boundaryHeadlandLookupIDColID)
                {
                    _spatialColumns[BoundaryColumnType.HeadlandLookupID] = (ISpatialValueInt32)datum.SpatialValue;
                    continue;
                }

                if (columnID == _boundarySignalTypeColID)
                {
                    _spatialColumns[BoundaryColumnType.SignalType] = (ISpatialValueInt32)datum.SpatialValue;
                    continue;
                }
            }
        }
        #endregion
    }

#if OLDER_COPY // older copy of FieldFlagCatalogConverter (newer: DataModels/RCD/XmlConverter/XmlConverter.cs); kept out of the build
    /// <summary>
	/// Xml Schema <c>SpatialCatalog.xsd</c> version <c>1.0</c> converter.
	/// </summary>
    public class FieldFlagCatalogConverter : XmlConverter
    {
        #region Constants

        private const String _ourNamespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldFlags";

        #endregion
        
        #region Fields
        
        private static readonly List<String> _forSetupDisambiguation = new List<String>();
        
        #endregion

        #region Constructor/Destructor

        static FieldFlagCatalogConverter()
        {
            // Setup converter array
            _forSetupDisambiguation.Add("Setup");
            _forSetupDisambiguation.Add("FlagSessionLayer");
        }

        public FieldFlagCatalogConverter(String filePath)
            : base(filePath)
        { }

        #endregion
        
        protected override object DoConversion(System.Xml.XmlDocument doc)
        {   
            ChangeElementsNamespace(doc, _forSetupDisambiguation, Container.RCD, _ourNamespace);
            
            return null;
        }
    }
#endif
}
