/*
 * Holds one equipment element of a log file after XML deserialization. The element is either a
 * variable-representation column or a defined-type column, plus a latency. Subclasses implement
 * SetReferences() by passing their deserialized item and latency to the protected overload, which
 * builds the model column. The spatial column is assigned from outside through SpatialColumn.
 * ApplyLatency then writes the latency onto that column's value as a negative time shift. IsMatch
 * compares two elements by the representation domain of their columns.
 */
namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using RallaRia.EIC.Models.RCD.Log;
    using RallaRia.EIC.Models.RCD.Spatial;
    using RallaRia.EIC.SpatialTools.Dynamics;
    using RallaRia.RepresentationSystem;
    using RSVariableRepresentationColumn = RallaRia.RepresentationSystem.VariableRepresentationColumn;

    /// <summary>
    /// Base of the log file's equipment elements (<see cref="EquipmentElement"/>,
    /// <see cref="EquipmentElement1"/>): the column of the element (a variable representation or a
    /// defined type), its latency, and the spatial column it is read into.
    /// </summary>
    [DesignerCategory("code")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public abstract class EquipmentElementBase : IEquipmentElement, IEntityProcessor
    {
        /// <summary>
        /// Set only through the SpatialColumn setter; SetReferences never touches it, so it
        /// survives repeated reference setting.
        /// </summary>
        private ISpatialColumn _spatialColumn;
        private DefinedTypeColumn _dtColumn;
        private RSVariableRepresentationColumn _vrColumn;
        private VariableRepresentationValueType _latency;

        public abstract void SetReferences();

        public abstract bool ValidateReferences(ICollection<string> errors);

        /// <summary>
        /// Reads the element's column and latency as the serializer left them.
        /// </summary>
        protected void SetReferences(object item, VariableRepresentationValueType latency)
        {
            // Both columns are cleared first so a repeated call leaves at most one of them set. If
            // item is neither column type, both stay null and IsValid is false.
            _latency = latency;
            _vrColumn = null;
            _dtColumn = null;
            VariableRepresentationColumn vrColumn = item as VariableRepresentationColumn;
            DefinedTypeRepresentationColumn dtColumn = item as DefinedTypeRepresentationColumn;
            if (vrColumn != null)
            {
                _vrColumn = ModelUtil.CreateVariableCol(vrColumn);
                ModelUtil.ClearNamespace(vrColumn);
            }
            else if (dtColumn != null)
            {
                _dtColumn = ModelUtil.CreateDefinedTypeCol(dtColumn);
                ModelUtil.ClearNamespace(dtColumn);
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber Latency
        {
            get { return ModelUtil.CreateVariableNum(_latency); }
        }

        [DisplayName("VR Column?")]
        [XmlIgnore]
        public bool IsVRColumn
        {
            get { return _vrColumn != null; }
        }

        [DisplayName("DT Column?")]
        [XmlIgnore]
        public bool IsDTColumn
        {
            get { return _dtColumn != null; }
        }

        /// <summary>
        /// True when the element names a column.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public bool IsValid
        {
            get { return IsVRColumn || IsDTColumn; }
        }

        [DisplayName("Spatial Column")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public ISpatialColumn SpatialColumn
        {
            get { return _spatialColumn; }
            set { _spatialColumn = value; }
        }

        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        [DisplayName("VR Column")]
        public RSVariableRepresentationColumn VRColumn
        {
            get { return _vrColumn; }
        }

        [DisplayName("DT Column")]
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public DefinedTypeColumn DTColumn
        {
            get { return _dtColumn; }
        }

        [XmlIgnore]
        [DisplayName("VR Spatial Column")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableRepresentationSpatialColumn VRSpatialColumn
        {
            get { return _spatialColumn as VariableRepresentationSpatialColumn; }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("DT Spatial Column")]
        public DefinedTypeSpatialColumn DTSpatialColumn
        {
            get { return _spatialColumn as DefinedTypeSpatialColumn; }
        }

        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public Representation Representation
        {
            get
            {
                // Only one column can be set after SetReferences, so the order of these checks
                // never decides between two. With no column at all the result is null.
                if (IsVRColumn)
                {
                    return ModelUtil.GetVr(_vrColumn);
                }
                if (IsDTColumn)
                {
                    return ModelUtil.GetDr(_dtColumn);
                }
                return null;
            }
        }

        /// <summary>
        /// Shifts the element's spatial value back in time by the element's latency.
        /// </summary>
        public void ApplyLatency()
        {
            // Returns without effect when no spatial column has been assigned yet, so calling this
            // before SpatialColumn is set does nothing.
            if (_spatialColumn == null)
            {
                return;
            }
            WrapperSpatialValueDataBase value = _spatialColumn.Value as WrapperSpatialValueDataBase;
            VariableNumber n = Latency;
            // Nothing changes when the latency is null or the spatial value is some other kind of
            // value than WrapperSpatialValueDataBase.
            if (n != null && value != null)
            {
                // The sign is flipped but the source unit is kept, and milliseconds is set as the
                // target unit. A latency of 250 in milliseconds therefore becomes a shift of -250,
                // moving readings back by the latency.
                n.SetSource(n.SourceUnitOfMeasure, -n.SourceValue);
                n.TargetUnitOfMeasure = WrapperSpatialValueDataBase.UomMilliseconds;
                value.TimeShift = n;
            }
        }

        /// <summary>
        /// Two elements match when both are missing, or both name a column of the same
        /// representation.
        /// </summary>
        public static bool IsMatch(EquipmentElementBase one, EquipmentElementBase two)
        {
            // Reference equality covers two nulls and the same instance. Two distinct elements
            // that both lack a column fall through every check below and return false.
            if (one == two)
            {
                return true;
            }
            if (one == null || two == null)
            {
                return false;
            }
            // A defined-type element never matches a variable-representation element. Only the
            // domain ids of the columns' representations are compared, not the columns themselves.
            if (one.IsDTColumn && two.IsDTColumn)
            {
                return ModelUtil.AreEqual(one._dtColumn.RepresentationDomainId, two._dtColumn.RepresentationDomainId, true);
            }
            if (one.IsVRColumn && two.IsVRColumn)
            {
                return ModelUtil.AreEqual(one._vrColumn.RepresentationDomainId, two._vrColumn.RepresentationDomainId, true);
            }
            return false;
        }
    }
}
