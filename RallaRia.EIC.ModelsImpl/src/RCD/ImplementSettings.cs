/*
 * Holds an implement's width, track spacing, offsets and physical width for XML serialization, and
 * checks values against fixed representation tags. Each width and spacing can be a plain distance
 * or a number of rows plus a row width, and each form has its own tag. The property setters run
 * assertions before storing a value. After loading, ValidateReferences collects messages into an
 * error list. SetReferences passes the call on to the nested objects and the physical width value
 * once they are filled.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Tools.UI.Converters;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    [
        Serializable,
        TypeConverter( typeof( ExpandableObjectWithoutDisplayConverter ) ),
        XmlType( Namespace = "urn:schemas-rallaria-com:RCD:Setup" ),
        GeneratedCode( "xsd", "2.0.50727.42" ),
        DesignerCategory( "code" )
    ]
    public class ImplementSettings : IImplementSettings, ITargetStreamProcessor
    {
        /// <summary>
        /// Width and TrackSpacing each use three of these tags: one for a plain distance, one for
        /// the number of rows and one for the row width. PhysicalWidth uses one tag.
        /// </summary>
        private const int _equipmentWidthRepTag = 20;
        private const int _equipmentWidthRowsRepTag = 97;
        private const int _rowWidthRepTag = 88;
        private const int _trackSpacingRepTag = 21;
        private const int _trackSpacingRowsRepTag = 96;
        private const int _trackRowWidthRepTag = 144;
        private const int _physicalWidthRepTag = 163;

        /// <summary>
        /// XmlSerializer fills these public fields directly and never runs the property setters, so
        /// values loaded from XML are checked only by ValidateReferences.
        /// </summary>
        [ XmlElement( "ImplementWidth" ) ]
        public DistanceChoice _ImplementWidth;

        [ XmlElement( "TrackSpacing" ) ]
        public DistanceChoice _TrackSpacing;

        [ XmlElement( "Offsets" ) ]
        public ImplementOffsets _Offsets;

        /// <summary>
        /// Stored in representation-value form. The PhysicalWidth property converts it to and from
        /// VariableNumber.
        /// </summary>
        [ XmlElement ]
        public VariableRepresentationValueType vrPhysicalImplementWidth;

        [
            XmlIgnore,
            TypeConverter( typeof( ExpandableObjectWithoutDisplayConverter ) )
        ]
        public IDistanceChoice Width
        {
            // Returns the stored field, which is null until it is assigned or deserialized.
            get { return _ImplementWidth; }
            set
            {
                ModelUtil.AssertNotNull( value, "Width" );

                // UseRowDistance decides which half of the choice is checked. For example, a
                // row-based width checks NumberOfRows against tag 97 and RowWidth against tag 88,
                // and Distance is not looked at.
                if( value.UseRowDistance )
                {
                    ModelUtil.AssertNotNull( value.RowDistance, "Width.RowDistance" );
                    ModelUtil.AssertValidRepresentationValueType( value.RowDistance.NumberOfRows, _equipmentWidthRowsRepTag, "Width.RowDistance.NumberOfRows" );
                    ModelUtil.AssertValidRepresentationValueType( value.RowDistance.RowWidth, _rowWidthRepTag, "Width.RowDistance.RowWidth" );
                }
                else
                {
                    ModelUtil.AssertNotNull( value.Distance, "Width.Distance" );
                    ModelUtil.AssertValidRepresentationValueType( value.Distance, _equipmentWidthRepTag, "Width" );
                }

                _ImplementWidth = DistanceChoice.FromModel( value );
            }
        }

        [
            XmlIgnore,
            DisplayName( "Physical Implement Width" ),
            TypeConverter( typeof( ExpandableObjectWithoutDisplayConverter ) )
        ]
        public VariableNumber PhysicalWidth
        {
            get
            {
                // Converts the stored representation value into the VariableNumber model form.
                return ModelUtil.AsModel( vrPhysicalImplementWidth );
            }
            set
            {
                ModelUtil.AssertNotNull( value, "PhysicalImplementWidth" );
                ModelUtil.AssertValidRepresentationValueType( value, _physicalWidthRepTag, "PhysicalImplementWidth" );

                // Stores through the cache helper; after deserialization SetReferences restores the
                // representation of the value the serializer set.
                ModelUtil.SetCached( ref vrPhysicalImplementWidth, value );
            }
        }

        [
            XmlIgnore,
            DisplayName( "Track Spacing" ),
            TypeConverter( typeof( ExpandableObjectWithoutDisplayConverter ) )
        ]
        public IDistanceChoice TrackSpacing
        {
            get { return _TrackSpacing; }
            set
            {
                ModelUtil.AssertNotNull( value, "TrackSpacing" );

                // Uses the same branching as Width, but with the track tags: 96 and 144 for the
                // row form and 21 for a plain distance.
                if( value.UseRowDistance )
                {
                    ModelUtil.AssertNotNull( value.RowDistance, "Width.RowDistance" );
                    ModelUtil.AssertValidRepresentationValueType( value.RowDistance.NumberOfRows, _trackSpacingRowsRepTag, "Width.RowDistance.NumberOfRows" );
                    ModelUtil.AssertValidRepresentationValueType( value.RowDistance.RowWidth, _trackRowWidthRepTag, "Width.RowDistance.RowWidth" );
                }
                else
                {
                    ModelUtil.AssertNotNull( value.Distance, "Width.Distance" );
                    ModelUtil.AssertValidRepresentationValueType( value.Distance, _trackSpacingRepTag, "Width" );
                }

                _TrackSpacing = DistanceChoice.FromModel( value );
            }
        }

        [
            XmlIgnore,
            DisplayName( "Offsets" ),
            TypeConverter( typeof( ExpandableObjectWithoutDisplayConverter ) )
        ]
        public IImplementOffsets Offsets
        {
            get { return _Offsets; }
            set
            {
                // Offsets are checked only for null here, with no representation tag test.
                ModelUtil.AssertNotNull( value, "ImplementOffsets" );
                _Offsets = ImplementOffsets.FromModel( value );
            }
        }

        /// <summary>
        /// Copies the four field values one by one. The nested objects are not cloned here.
        /// </summary>
        internal static void Set( ImplementSettings toSet, ImplementSettings toCopy )
        {
            toSet._ImplementWidth = toCopy._ImplementWidth;
            toSet._Offsets = toCopy._Offsets;
            toSet._TrackSpacing = toCopy._TrackSpacing;
            toSet.vrPhysicalImplementWidth = toCopy.vrPhysicalImplementWidth;
        }

        /// <summary>
        /// The argument is cast to ImplementSettings, so another IImplementSettings implementation
        /// fails the cast. A null argument passes the cast but fails when Set reads its fields.
        /// </summary>
        internal static ImplementSettings FromModel( IImplementSettings iModel )
        {
            var iConcrete = new ImplementSettings();
            Set( iConcrete, (ImplementSettings)iModel );

            return iConcrete;
        }

        /// <summary>
        /// Each distance or offset part that is still null is skipped. The physical width value
        /// goes to ModelUtil.SetReferences without a null check.
        /// </summary>
        public void SetReferences()
        {
            if( _ImplementWidth != null )
                _ImplementWidth.SetReferences();

            if( _Offsets != null )
                _Offsets.SetReferences();

            if( _TrackSpacing != null )
                _TrackSpacing.SetReferences();

            ModelUtil.SetReferences( vrPhysicalImplementWidth );
        }

       /// <summary>
       /// For all representations, ensures that the domain matches.
       /// Ensures that physical width has been specified
      /// </summary>
       /// <param name="errors"> All errors that are encountered will be accumulated here. </param>
       /// <returns> True if there were no errors, false otherwise. </returns>
        public bool ValidateReferences( ICollection< string > errors )
        {
            // The three null checks all run before any return, so each missing part adds its own
            // message. For example, if Width and PhysicalWidth are both null, two messages are
            // added and the method returns false.
            if( Width == null )
            {
                errors.Add( ModelUtil.ErrorDesc( "IImplementSettings",
                                                 String.Format( ModelsImpl.ParamIsNullErrorFmt, "Width" ) ) );
            }

            if( TrackSpacing == null )
            {
                errors.Add( ModelUtil.ErrorDesc( "IImplementSettings",
                                                 String.Format( ModelsImpl.ParamIsNullErrorFmt, "TrackSpacing" ) ) );
            }

            if( vrPhysicalImplementWidth == null )
            {
                errors.Add( ModelUtil.ErrorDesc( "IImplementSettings",
                                                 String.Format( ModelsImpl.ParamIsNullErrorFmt, "PhysicalWidth" ) ) );
            }

            // A missing physical width alone does not stop validation here, so the distance checks
            // still run after its message is recorded.
            if( Width == null || TrackSpacing == null )
            {
                return false;
            }

            // The later checks stop at the first failure, so an invalid Width means no
            // TrackSpacing or PhysicalWidth problems are reported.
            if( !DistanceValid( "Width",  Width, _equipmentWidthRepTag, _equipmentWidthRowsRepTag, _rowWidthRepTag, errors ) )
            {
                return false;
            }

            if( !DistanceValid( "TrackSpacing", TrackSpacing, _trackSpacingRepTag, _trackSpacingRowsRepTag, _trackRowWidthRepTag, errors ) )
            {
                return false;
            }

            // The message shows the current value and the tag it should carry.
            if( !ModelUtil.RepresentationValueTypeValid( PhysicalWidth, _physicalWidthRepTag ) )
            {
                errors.Add( ModelUtil.ErrorDesc( "IImplementSettings.PhysicalWidth",
                                                 String.Format( ModelsImpl.InvalidRepDomainIdErrorFmt,
                                                                ModelUtil.AsModel( PhysicalWidth ),
                                                                ModelUtil.RepTagToString( _physicalWidthRepTag ) ) ) );
                return false;
            }

            return true;
        }

        private bool DistanceValid( string name, IDistanceChoice distanceChoice, int distanceRepTag, int rowsRepTag, int rowWidthRepTag, ICollection< string > errors )
        {
            // Checks only the form that the flag selects. In the row form, NumberOfRows is tested
            // before RowWidth, and only the first failing one is reported.
            if( distanceChoice.UseRowDistance )
            {
                if( distanceChoice.RowDistance == null )
                {
                    errors.Add( ModelUtil.ErrorDesc( "IImplementSettings",
                                                     String.Format( ModelsImpl.ParamIsNullErrorFmt, name + ".RowDistance" ) ) );
                    return false;
                }

                if( !ModelUtil.RepresentationValueTypeValid( distanceChoice.RowDistance.NumberOfRows, rowsRepTag ) )
                {
                    errors.Add( ModelUtil.ErrorDesc( name + ".RowDistance.NumberOfRows",
                                                     String.Format( ModelsImpl.InvalidRepDomainIdErrorFmt,
                                                                    ModelUtil.AsModel( distanceChoice.RowDistance.NumberOfRows ),
                                                                    ModelUtil.RepTagToString( rowsRepTag ) ) ) );
                    return false;
                }
                else if( !ModelUtil.RepresentationValueTypeValid( distanceChoice.RowDistance.RowWidth, rowWidthRepTag ) )
                {
                    errors.Add( ModelUtil.ErrorDesc( name + ".RowDistance.RowWidth",
                                                     String.Format( ModelsImpl.InvalidRepDomainIdErrorFmt,
                                                                    ModelUtil.AsModel( distanceChoice.RowDistance.RowWidth ),
                                                                    ModelUtil.RepTagToString( rowWidthRepTag ) ) ) );
                    return false;
                }
            }
            else
            {
                // The name parameter prefixes every message, so Width and TrackSpacing errors can
                // be told apart.
                if( distanceChoice.Distance == null )
                {
                    errors.Add( ModelUtil.ErrorDesc( "IImplementSettings",
                                                     String.Format( ModelsImpl.ParamIsNullErrorFmt, name + ".Distance" ) ) );
                    return false;
                }

                if( !ModelUtil.RepresentationValueTypeValid( distanceChoice.Distance, distanceRepTag ) )
                {
                    errors.Add( ModelUtil.ErrorDesc( name + ".Distance",
                                                     String.Format( ModelsImpl.InvalidRepDomainIdErrorFmt,
                                                                    ModelUtil.AsModel( distanceChoice.Distance ),
                                                                    ModelUtil.RepTagToString(distanceRepTag ) ) ) );
                    return false;
                }
            }

            return true;
        }
	}
}
