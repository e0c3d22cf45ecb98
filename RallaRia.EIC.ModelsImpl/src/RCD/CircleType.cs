using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.SpatialTools.Common;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    // ╔═════════════════════════════════════════════════════════════════════╗
    // ║ BEGIN WARNING                                                       ║
    // ║                                                                     ║
    // ║ THE FOLLOWING DEFINITION REQUIRES MANUAL CHANGES                    ║
    // ║                                                                     ║
    // ╚═════════════════════════════════════════════════════════════════════╝

    /// <remarks/>
    [GeneratedCode("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:Base")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class CircleType : EntityReplicationNamedStateType, ICircleTrack {

        #region Fields not serialized

        private const int _saveMethodRepTag = 1017;
        private const int _radiusOffsetRepTag = 138;
        private const int _radialHeadingRepTag = 139;
        private const int _radiusShiftRepTag = 140;

        #endregion

        #region Serialized Fields

        /// <remarks/>
        [XmlElement]
        public DefinedTypeRepresentationValue dtCircleSaveMethod;
        /// <remarks/>
        [XmlElement("CenterPoint")]
        public CircleTypeCenterPoint _CenterPoint;

        /// <remarks/>
        [XmlElement]
        public VariableRepresentationValueType vrRadiusOffset;

        /// <remarks/>
        [XmlElement]
        public VariableRepresentationValueType vrRadialHeading;

        /// <remarks/>
        [XmlElement]
        public VariableRepresentationValueType vrRadialShift;

        #endregion

        #region Constructors

        /// <summary>
        /// Construct a new <c>CircleType</c> instance.
        /// </summary>
        public CircleType()
        {
        }

        /// <summary>
        /// Construct a new <c>CircleType</c> instance with the specified host ID.
        /// </summary>
        public CircleType(Guid hostID) : base(hostID)
        {
        }

        #endregion

        #region Additional Properties

        /// <summary>The center of the <see cref="ICircleTrack"/>. Required.</summary>
        [XmlIgnore]
        public IPoint CenterPoint
        {
            get
            {
                if (_CenterPoint != null)
                {
                    return new Point(_CenterPoint.longitude, _CenterPoint.latitude);
                }
                return null;
            }
            set
            {
                ModelUtil.CheckForNull(value, "CenterPoint");
                _CenterPoint = new CircleTypeCenterPoint();
                _CenterPoint.latitude = value.Latitude;
                _CenterPoint.longitude = value.Longitude;
                SignalChange();
            }
        }

        /// <summary>The save method of the <see cref="ICircleTrack"/>. Required.</summary>
        [XmlIgnore]
        public DefinedTypeValue SaveMethod
        {
            get { return ModelUtil.AsDefinedTypeValue(dtCircleSaveMethod); }
            set
            {
                ModelUtil.CheckForNull(value, "SaveMethod");
                ModelUtil.DomainCheck(value, _saveMethodRepTag, "SaveMethod");
                ModelUtil.Assign(ref dtCircleSaveMethod, value);
                SignalChange();
            }
        }

        /// <summary>
        /// Radius Offset. This is an optional driving characteristic for use while creating a 
        /// <see cref="ICircleTrack"/>. Required.
        /// </summary>
        [XmlIgnore]
        public VariableNumber RadiusOffset
        {
            get { return ModelUtil.AsVariableNumber(vrRadiusOffset); }
            set
            {
                ModelUtil.CheckForNull(value, "RadiusOffset");
                ModelUtil.DomainCheck(value, _radiusOffsetRepTag, "RadiusOffset");
                ModelUtil.Assign(ref vrRadiusOffset, value);
                SignalChange();
            }
        }

        /// <summary>
        /// Radial Heading. This is an optional driving characteristic for use while creating a 
        /// <see cref="ICircleTrack"/>. Required.
        /// </summary>
        [XmlIgnore]
        public VariableNumber RadialHeading
        {
            get { return ModelUtil.AsVariableNumber(vrRadialHeading); }
            set
            {
                ModelUtil.CheckForNull(value, "RadialHeading");
                ModelUtil.DomainCheck(value, _radialHeadingRepTag, "RadialHeading");
                ModelUtil.Assign(ref vrRadialHeading, value);
                SignalChange();
            }
        }

        /// <summary>
        /// Radial Shift. This is an optional driving characteristic for use while creating a 
        /// <see cref="ICircleTrack"/>. Required.
        /// </summary>
        [XmlIgnore]
        public VariableNumber RadialShift
        {
            get { return ModelUtil.AsVariableNumber(vrRadialShift); }
            set
            {
                ModelUtil.CheckForNull(value, "RadialShift");
                ModelUtil.DomainCheck(value, _radiusShiftRepTag, "RadialShift");
                ModelUtil.Assign(ref vrRadialShift, value);
                SignalChange();
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Insert the data in the specified source into the specified destination
        /// </summary>
        internal static void Set(CircleType destination, CircleType source)
        {
            EntityReplicationNamedStateType.Set(destination, source);
            destination._CenterPoint = source._CenterPoint;
            destination.dtCircleSaveMethod = source.dtCircleSaveMethod;
            destination.vrRadialHeading = source.vrRadialHeading;
            destination.vrRadialShift = source.vrRadialShift;
            destination.vrRadiusOffset = source.vrRadiusOffset;
        }

        /// <summary>
        /// Create a copy of the specified <see cref="ICircleTrack"/>.
        /// </summary>
        internal static CircleType From(ICircleTrack o)
        {
            var result = new CircleType();
            Set(result, (CircleType) o);
            return result;
        }

        #endregion

        #region Overrides

        /// <overrides/>
        public override void SetReferences()
        {
            base.SetReferences();
            ModelUtil.Safe(dtCircleSaveMethod);
            ModelUtil.Safe(vrRadialHeading);
            ModelUtil.Safe(vrRadialShift);
            ModelUtil.Safe(vrRadiusOffset);
        }

        /// <overrides/>
        public override bool ValidateReferences(ICollection<string> errors)
        {
            if (!base.ValidateReferences(errors)) {
                return false;
            }
            if (dtCircleSaveMethod == null)
            {
                errors.Add(ModelUtil.Qualify("ICircleTrack",
                               string.Format(ModelsImpl.ParamIsNullErrorFmt, "SaveMethod")));
                return false;
            }
            if (vrRadiusOffset == null)
            {
                errors.Add(ModelUtil.Qualify("ICircleTrack",
                               string.Format(ModelsImpl.ParamIsNullErrorFmt, "RadiusOffset")));
                return false;
            }
            if (vrRadialHeading == null)
            {
                errors.Add(ModelUtil.Qualify("ICircleTrack",
                               string.Format(ModelsImpl.ParamIsNullErrorFmt, "RadialHeading")));
                return false;
            }
            if (vrRadialShift == null)
            {
                errors.Add(ModelUtil.Qualify("ICircleTrack",
                               string.Format(ModelsImpl.ParamIsNullErrorFmt, "RadialShift")));
                return false;
            }
            if (!ModelUtil.IsFromDomain(SaveMethod, _saveMethodRepTag))
            {
                errors.Add(ModelUtil.Qualify("ICircleTrack.SaveMethod",
                               string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt,
                                             ModelUtil.Describe(SaveMethod),
                                             ModelUtil.DescribeDomain(_saveMethodRepTag))));
                return false;
            }
            if (!ModelUtil.IsFromDomain(RadiusOffset, _radiusOffsetRepTag))
            {
                errors.Add(ModelUtil.Qualify("ICircleTrack.RadiusOffset",
                               string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt,
                                             ModelUtil.Describe(RadiusOffset),
                                             ModelUtil.DescribeDomain(_radiusOffsetRepTag))));
                return false;
            }
            if (!ModelUtil.IsFromDomain(RadialHeading, _radialHeadingRepTag))
            {
                errors.Add(ModelUtil.Qualify("ICircleTrack.RadialHeading",
                               string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt,
                                             ModelUtil.Describe(RadialHeading),
                                             ModelUtil.DescribeDomain(_radialHeadingRepTag))));
                return false;
            }
            if (!ModelUtil.IsFromDomain(RadialShift, _radiusShiftRepTag))
            {
                errors.Add(ModelUtil.Qualify("ICircleTrack.RadialShift",
                               string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt,
                                             ModelUtil.Describe(RadialShift),
                                             ModelUtil.DescribeDomain(_radiusShiftRepTag))));
                return false;
            }
            return true;
        }

        #endregion
    }
}
