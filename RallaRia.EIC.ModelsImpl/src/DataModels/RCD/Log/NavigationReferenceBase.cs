/*
 * Holds a log's navigation reference in two forms. One is the columns and navigation type read
 * from the serialized log, which SetReferences converts into representation-system objects. The
 * other is the spatial values (Latitude, Heading, DeltaTime and so on), which callers assign
 * separately. The column getters return what SetReferences stored, and each Representation
 * property looks its representation up from the matching column on every read. Until SetReferences
 * runs, every column and representation is null, and SetReferences never touches the spatial value
 * properties.
 */
namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Log
{
    using System;
    using System.ComponentModel;
    using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;
    using RallaRia.GISGeneral.Interfaces;
    using RallaRia.RepresentationSystem;
    using VariableRepresentationColumn = RallaRia.RepresentationSystem.VariableRepresentationColumn;
    using XsdVariableColumn = RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common.VariableRepresentationColumn;

    /// <summary>
    /// The navigation columns of a log's navigation reference (latitude, longitude, heading,
    /// distance, elevation, signal type, GPS accuracies), as read from the log file, and the
    /// spatial values they are read into.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class NavigationReferenceBase : ICloneable
    {
        /// <summary>
        /// Each field stays null when SetReferences got null for it. The Representation properties
        /// and the Col, Vr and Dr helpers pass that null through rather than calling ModelUtil with
        /// it.
        /// </summary>
        private DefinedTypeValue _navigationType;
        private DefinedTypeColumn _signalTypeColumn;
        private VariableRepresentationColumn _latitudeColumn;
        private VariableRepresentationColumn _longitudeColumn;
        private VariableRepresentationColumn _headingColumn;
        private VariableRepresentationColumn _deltaDistanceColumn;
        private VariableRepresentationColumn _elevationColumn;
        private VariableRepresentationColumn _gpsAccuracyColumn;
        private VariableRepresentationColumn _gpsVerticalAccuracyColumn;

        public DefinedTypeValue NavigationType { get { return _navigationType; } }

        public DefinedTypeColumn SignalTypeColumn { get { return _signalTypeColumn; } }
        public VariableRepresentationColumn LatitudeColumn { get { return _latitudeColumn; } }
        public VariableRepresentationColumn LongitudeColumn { get { return _longitudeColumn; } }
        public VariableRepresentationColumn HeadingColumn { get { return _headingColumn; } }
        public VariableRepresentationColumn DeltaDistanceColumn { get { return _deltaDistanceColumn; } }
        public VariableRepresentationColumn ElevationColumn { get { return _elevationColumn; } }
        public VariableRepresentationColumn GPSAccuracyColumn { get { return _gpsAccuracyColumn; } }
        public VariableRepresentationColumn GPSVerticalAccuracyColumn { get { return _gpsVerticalAccuracyColumn; } }

        /// <summary>
        /// Not stored: each read calls ModelUtil.GetDr or GetVr on the current column, so after
        /// another SetReferences call these follow the new columns.
        /// </summary>
        public DefinedRepresentation SignalTypeRepresentation { get { return Dr(_signalTypeColumn); } }
        public VariableRepresentation LatitudeRepresentation { get { return Vr(_latitudeColumn); } }
        public VariableRepresentation LongitudeRepresentation { get { return Vr(_longitudeColumn); } }
        public VariableRepresentation HeadingRepresentation { get { return Vr(_headingColumn); } }
        public VariableRepresentation DeltaDistanceRepresentation { get { return Vr(_deltaDistanceColumn); } }
        public VariableRepresentation ElevationRepresentation { get { return Vr(_elevationColumn); } }
        public VariableRepresentation GPSAccuracyRepresentation { get { return Vr(_gpsAccuracyColumn); } }
        public VariableRepresentation GPSVerticalAccuracyRepresentation { get { return Vr(_gpsVerticalAccuracyColumn); } }

        /// <summary>
        /// Plain auto-properties, independent of the columns above and of SetReferences. DeltaTime
        /// is the only value with no matching column, and it is a plain number rather than a
        /// representation number.
        /// </summary>
        public ISpatialValueDefinedType SignalType { get; set; }
        public ISpatialValueRepresentationNumber Latitude { get; set; }
        public ISpatialValueRepresentationNumber Longitude { get; set; }
        public ISpatialValueRepresentationNumber Heading { get; set; }
        public ISpatialValueRepresentationNumber DeltaDistance { get; set; }
        public ISpatialValueNumber DeltaTime { get; set; }
        public ISpatialValueRepresentationNumber Elevation { get; set; }
        public ISpatialValueRepresentationNumber GPSAccuracy { get; set; }
        public ISpatialValueRepresentationNumber GPSVerticalAccuracy { get; set; }

        /// <summary>
        /// Reads the columns as the serializer left them.
        /// </summary>
        public void SetReferences(XsdVariableColumn vrLatitude, XsdVariableColumn vrLongitude, XsdVariableColumn vrHeading,
            XsdVariableColumn vrDeltaDistance, XsdVariableColumn vrElevation, DefinedTypeRepresentationValue dtNavigationType,
            DefinedTypeRepresentationColumn dtSignalType, XsdVariableColumn vrGPSAccuracy, XsdVariableColumn vrGPSVerticalAccuracy)
        {
            // Each argument is converted only when present, so an element missing from the log
            // leaves its field null instead of reaching ModelUtil.
            _navigationType = dtNavigationType == null ? null : ModelUtil.CreateDefinedTypeVal(dtNavigationType);
            _signalTypeColumn = dtSignalType == null ? null : ModelUtil.CreateDefinedTypeCol(dtSignalType);
            _latitudeColumn = Col(vrLatitude);
            _longitudeColumn = Col(vrLongitude);
            _headingColumn = Col(vrHeading);
            _deltaDistanceColumn = Col(vrDeltaDistance);
            _elevationColumn = Col(vrElevation);
            _gpsAccuracyColumn = Col(vrGPSAccuracy);
            _gpsVerticalAccuracyColumn = Col(vrGPSVerticalAccuracy);
            // ClearNamespace runs on the serialized objects only after the representation objects
            // have been built from them, the same order Col keeps for each variable column.
            if (dtNavigationType != null)
            {
                ModelUtil.ClearNamespace(dtNavigationType);
            }
            if (dtSignalType != null)
            {
                ModelUtil.ClearNamespace(dtSignalType);
            }
        }

        public object Clone()
        {
            // Shallow: the clone shares the column objects, the navigation type and the spatial
            // values with the original, so a change made inside one of those objects is seen
            // through both.
            return MemberwiseClone();
        }

        /// <summary>
        /// Null in, null out. Otherwise the representation column is built from the serialized
        /// column first, and only then is ModelUtil.ClearNamespace run on the source.
        /// </summary>
        private static VariableRepresentationColumn Col(XsdVariableColumn col)
        {
            if (col == null)
            {
                return null;
            }
            VariableRepresentationColumn column = ModelUtil.CreateVariableCol(col);
            ModelUtil.ClearNamespace(col);
            return column;
        }

        /// <summary>
        /// Vr and Dr back the Representation properties, so an absent column gives a null
        /// representation instead of a call into ModelUtil.
        /// </summary>
        private static VariableRepresentation Vr(VariableRepresentationColumn col)
        {
            return col == null ? null : ModelUtil.GetVr(col);
        }

        private static DefinedRepresentation Dr(DefinedTypeColumn col)
        {
            return col == null ? null : ModelUtil.GetDr(col);
        }
    }
}
