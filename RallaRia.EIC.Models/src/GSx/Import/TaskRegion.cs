/*
 * Models one imported task region: Operation and Section children keyed by id, plus a spatial
 * shape layer that records per-point values such as heading, distance, elevation, elapsed time and
 * field conditions. The nested TaskRegionSpatialLayer wraps either a null-latency wrapper or a
 * latency wrapper. At construction it registers one spatial value per field, and it keeps the data
 * filters created for harvest and moisture operations. TaskRegion forwards its field properties
 * and null methods to that layer, so a field reads as its stored value only while its spatial
 * value is valid. A region built with a cascade region links its wrapper, filter list and every
 * spatial value to the cascade's. Clone uses the source as that cascade, and both Clone and
 * CopyFrom need the source's parent to be a Task, where they register the result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.EIC.SpatialTools.Dynamics;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>
    /// Summary description for TaskRegion.
    /// </summary>
    public class TaskRegion : HeirarchicalEntity
    {
        #region internal Classes

        /// <summary>
        /// Exposes typed fields over the wrapped layer and forwards every ISpatialShapeLayer member
        /// to it. Each field is kept in a spatial value handle that can be valid or invalid.
        /// Getters report an invalid handle as null, except DeltaTime, StageGrowthID and
        /// TillageType, which report a default value instead.
        /// </summary>
        public class TaskRegionSpatialLayer : ISpatialShapeLayer
        {
            #region member variables
            /// <summary>
            /// The wrapper that every shape, value and filter call goes through. It is assigned
            /// once in the constructor and not replaced afterwards.
            /// </summary>
            ISpatialLayerLatencyWrapper _shapeLayer;

            /// <summary>
            /// Handles registered on _shapeLayer in the constructor, one per field. The typed
            /// properties read and write through them, and the Is...Null and Set...Null methods
            /// test and clear their validity.
            /// </summary>
            ISpatialValueRepresentationNumber _svHeading;
            ISpatialValueRepresentationNumber _svElevation;
            ISpatialValueRepresentationNumber _svTime;
            ISpatialValueRepresentationNumber _svDistance;
            ISpatialValueInt32     _svResidue;
            ISpatialValueRepresentationNumber _svAirTemp;
            ISpatialValueDefinedType _svWindDir;
            ISpatialValueRepresentationNumber _svWindSpeed;
            ISpatialValueDefinedType _svSky;
            ISpatialValueRepresentationNumber _svSoilTemp;
            ISpatialValueRepresentationNumber _svHumidity;
            ISpatialValueInt32 _svStageGrowthID;
            ISpatialValueDefinedType _svSoilMoisture;
            ISpatialValueInt32 _svTillageType;
            ISpatialValueDefinedType _svApplicationMethod;

            /// <summary>
            /// Filters made by the Create...Filter methods, kept so that UpdateWidth can reach
            /// them. With a cascade this is the very list object of the cascade layer. Filters
            /// added through either layer then appear in both, and a width update reaches all of
            /// them.
            /// </summary>
            System.Collections.ArrayList _filters;
            #endregion

            #region internal Constructors
            /// <summary>
            /// The cascade argument may be null. When it is present, the wrapper, the filter list
            /// and each spatial value below are tied to the cascade layer's counterparts.
            /// </summary>
            internal TaskRegionSpatialLayer(bool useNullLatencyEngine, UnitOfMeasure uomElevation, UnitOfMeasure uomDistance, TaskRegionSpatialLayer taskRegionSpatialLayerCascade)
            {
                if (useNullLatencyEngine)
                {
                    // Both unit arguments are the "arcdeg" unit. The null-latency wrapper gets no
                    // cascade link, even when a cascade layer is given.
                    _shapeLayer = new SpatialLayerNullLatencyWrapper(UnitSystemManager.Instance.UnitOfMeasures["arcdeg"], UnitSystemManager.Instance.UnitOfMeasures["arcdeg"]);
                }
                else
                {
                    // The cascade's wrapper is passed only when it is itself a
                    // SpatialLayerLatencyWrapper. If the cascade was built with the null-latency
                    // engine, the as-cast yields null and this wrapper gets no link.
                    _shapeLayer = new SpatialLayerLatencyWrapper(UnitSystemManager.Instance.UnitOfMeasures["arcdeg"], UnitSystemManager.Instance.UnitOfMeasures["arcdeg"], (taskRegionSpatialLayerCascade != null)?taskRegionSpatialLayerCascade._shapeLayer as SpatialLayerLatencyWrapper:null);
                }

                if (taskRegionSpatialLayerCascade != null)
                {
                    // Shared by reference, not copied, so both layers keep adding to and updating
                    // one list.
                    _filters = taskRegionSpatialLayerCascade._filters;
                }
                else
                {
                    // A fresh list for a region without a cascade; the capacity of 3 is only a
                    // sizing hint.
                    _filters = new System.Collections.ArrayList(3);
                }
                // Applied to the wrapper before any spatial value is registered on it below.
                _shapeLayer.SetForwardShift();

                // Looked up by key in the shared RepresentationManager. A key whose entry is not a
                // VariableRepresentation gives null through the as-cast.
                VariableRepresentation distanceRepresentation  = RepresentationManager.Instance.Representations["vrDistanceTraveled"] as VariableRepresentation;
                VariableRepresentation elevationRepresentation = RepresentationManager.Instance.Representations["vrElevation"] as VariableRepresentation;

                // Elevation and distance use the caller's unit as both source and target, so no
                // conversion is set up here. ChangeElevationSourceUOM can later change the
                // elevation source unit alone.
                _svElevation = AddSpatialValueRepresentationNumber(elevationRepresentation, uomElevation, uomElevation, (taskRegionSpatialLayerCascade != null) ? taskRegionSpatialLayerCascade._svElevation : null);
                _svDistance = AddSpatialValueRepresentationNumber(distanceRepresentation, uomDistance, uomDistance, (taskRegionSpatialLayerCascade != null) ? taskRegionSpatialLayerCascade._svDistance : null);

                // Create local reference to UnitOfMeasure for use below

                UnitOfMeasure tmpRad = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
                UnitOfMeasure tmpTime = UnitSystemManager.Instance.UnitOfMeasures["ms"];
                UnitOfMeasure tmpTemp =  UnitSystemManager.Instance.UnitOfMeasures["C"];
                UnitOfMeasure tmpWindSpeed = UnitSystemManager.Instance.UnitOfMeasures["km1hr-1"];
                // tmpWindDir holds the "prcnt" unit and is used below for humidity. Wind direction
                // itself is a defined type and takes no unit.
                UnitOfMeasure tmpWindDir = UnitSystemManager.Instance.UnitOfMeasures["prcnt"];

                // Create local references to VariableRepresentations for use below

                VariableRepresentation headingRepresentation = RepresentationManager.Instance.Representations["vrHeading"] as VariableRepresentation;
                VariableRepresentation deltaTimeRepresentation = RepresentationManager.Instance.Representations["vrDeltaTime"] as VariableRepresentation;

                // Heading is kept in "arcdeg" and delta time in "ms", each with the same source
                // and target unit.
                _svHeading = AddSpatialValueRepresentationNumber(headingRepresentation, tmpRad, tmpRad, ((taskRegionSpatialLayerCascade != null) ? taskRegionSpatialLayerCascade._svHeading : null));
                _svTime = AddSpatialValueRepresentationNumber(deltaTimeRepresentation, tmpTime, tmpTime, ((taskRegionSpatialLayerCascade != null) ? taskRegionSpatialLayerCascade._svTime : null));

                // Air and soil temperature (both "C"), wind speed ("km1hr-1") and humidity go
                // through the IC variant of the add method. Heading, time, elevation and distance
                // above do not.
                _svAirTemp = AddSpatialICValueRepresentationNumber(RepresentationManager.Instance.Representations["vrAirTemperature"] as VariableRepresentation, tmpTemp, tmpTemp, ((taskRegionSpatialLayerCascade != null) ? taskRegionSpatialLayerCascade._svAirTemp : null));
                _svSoilTemp = AddSpatialICValueRepresentationNumber(RepresentationManager.Instance.Representations["vrSoilTemperature"] as VariableRepresentation, tmpTemp, tmpTemp, ((taskRegionSpatialLayerCascade != null) ? taskRegionSpatialLayerCascade._svSoilTemp : null));
                _svWindSpeed = AddSpatialICValueRepresentationNumber(RepresentationManager.Instance.Representations["vrWindSpeed"] as VariableRepresentation, tmpWindSpeed, tmpWindSpeed, ((taskRegionSpatialLayerCascade != null) ? taskRegionSpatialLayerCascade._svWindSpeed : null));
                _svHumidity = AddSpatialICValueRepresentationNumber(RepresentationManager.Instance.Representations["vrRelativeHumidity"] as VariableRepresentation, tmpWindDir, tmpWindDir, ((taskRegionSpatialLayerCascade != null) ? taskRegionSpatialLayerCascade._svHumidity : null));


                // Each defined-type value takes its representation from the named
                // DefinedRepresentation entry and has no unit; the cascade's matching handle is
                // linked when present.
                _svWindDir = AddSpatialICValueDefinedType(RepresentationManager.Instance.Representations["dtWindDirection"] as DefinedRepresentation, ((taskRegionSpatialLayerCascade != null) ? taskRegionSpatialLayerCascade._svWindDir : null));
                _svSky = AddSpatialICValueDefinedType(RepresentationManager.Instance.Representations["dtSkyCondition"] as DefinedRepresentation, ((taskRegionSpatialLayerCascade != null) ? taskRegionSpatialLayerCascade._svSky : null));
                _svSoilMoisture = AddSpatialICValueDefinedType(RepresentationManager.Instance.Representations["dtSoilMoisture"] as DefinedRepresentation, ((taskRegionSpatialLayerCascade != null) ? taskRegionSpatialLayerCascade._svSoilMoisture : null));
                _svApplicationMethod = AddSpatialICValueDefinedType(RepresentationManager.Instance.Representations["dtSeedingApplicationMethod"] as DefinedRepresentation, ((taskRegionSpatialLayerCascade != null) ? taskRegionSpatialLayerCascade._svApplicationMethod : null));

                // Stage growth, tillage type and residue are plain Int32 handles with no
                // representation or unit.
                _svStageGrowthID = AddSpatialICValueInt32(((taskRegionSpatialLayerCascade != null) ? taskRegionSpatialLayerCascade._svStageGrowthID : null));
                _svTillageType = AddSpatialICValueInt32(((taskRegionSpatialLayerCascade != null) ? taskRegionSpatialLayerCascade._svTillageType : null));

                _svResidue = AddSpatialICValueInt32(((taskRegionSpatialLayerCascade != null) ? taskRegionSpatialLayerCascade._svResidue : null));
            }
            #endregion

            #region public exposed interfaces

            #region ISpatialTaskRegionLayer Members

            /// <summary>
            /// True when the layer holds at least one shape. Reading it resets the shape cursor and
            /// moves it onto the first shape, so reading it in the middle of an iteration restarts
            /// that iteration.
            /// </summary>
            public bool HasShapes
            {
                get
                {
                    _shapeLayer.ResetShapeCursor();
                    return _shapeLayer.MoveToNextShape();
                }
            }


            /// <summary>
            /// An invalid heading reads as null, never as a stale value. The setter treats a null
            /// reference and a VariableNumber whose IsNull is true alike: both invalidate the
            /// handle instead of storing anything.
            /// </summary>
            public VariableNumber Heading
            {
                get
                {
                    if( _svHeading.IsValid())
                        return _svHeading.Value;
                    return null;
                }
                set
                {
                    if( null == value || value.IsNull)
                        SetHeadingNull();
                    else
                        _svHeading.Value = value;
                }
            }

            public ISpatialValueRepresentationNumber SpatialValueHeading
            {
                get
                {
                    return _svHeading;
                }
            }

            /// <summary>
            /// Uses the same pattern as Heading: an invalid handle reads as null, and assigning
            /// null or an IsNull number invalidates it.
            /// </summary>
            public VariableNumber Distance
            {
                get
                {

                    if (_svDistance.IsValid())
                        return _svDistance.Value;
                    return null;
                }
                set 
                {
                    if (null == value || value.IsNull)
                        SetDistanceNull();
                    else
                        _svDistance.Value = value;
                }
            }

            public ISpatialValueRepresentationNumber SpatialValueDistance
            {
                get
                {
                    return _svDistance;
                }
            }

            /// <summary>
            /// Uses the same pattern as Heading. The value is in the unit the layer was built with,
            /// or in the unit most recently given to ChangeElevationSourceUOM for the source side.
            /// </summary>
            public VariableNumber Elevation
            {
                get
                {

                    if (_svElevation.IsValid())
                        return _svElevation.Value;
                    return null;
                }
                set
                {
                    if (null == value || value.IsNull)
                        SetElevationNull();
                    else
                        _svElevation.Value = value;
                }
            }

            public ISpatialValueRepresentationNumber SpatialValueElevation
            {
                get
                {
                    return _svElevation;
                }
            }

            /// <summary>
            /// An invalid delta time reads as a new zero-millisecond VariableNumber, so callers
            /// never receive null here. The setter has no null branch and stores whatever it is
            /// given, so invalidating the handle goes through SetDeltaTimeNull.
            /// </summary>
            public VariableNumber DeltaTime
            {
                get
                {

                    if (_svTime.IsValid())
                        return _svTime.Value;
                    return new VariableNumber("vrDeltaTime", UnitSystemManager.Instance.UnitOfMeasures["ms"], 0d);
                }
                set
                {
                    _svTime.Value = value;
                }
            }

            public ISpatialValueRepresentationNumber SpatialValueDeltaTime { get { return _svTime; } }

            /// <summary>
            /// An invalid stage growth handle reads as -1. The setter always stores, so clearing
            /// the handle goes through SetStageGrowthIDNull.
            /// </summary>
            public int StageGrowthID
            {
                get
                {
                    if (_svStageGrowthID.IsValid())
                        return _svStageGrowthID.Value;
                    else
                        return -1;
                }
                set
                {
                    _svStageGrowthID.Value = value;
                }
            }

            public ISpatialValueInt32 SpatialValueStageGrowthID
            {
                get
                {
                    return _svStageGrowthID;
                }
            }

            /// <summary>
            /// Uses the null-in, null-out pattern of Heading, applied to a DefinedTypeValue.
            /// </summary>
            public DefinedTypeValue SoilMoisture
            {
                get
                {
                    if (_svSoilMoisture.IsValid())
                        return _svSoilMoisture.Value;
                    return null;
                }
                set
                {
                    if (null == value || value.IsNull)
                        SetSoilMoistureNull();
                    else
                        _svSoilMoisture.Value = value;
                }
            }

            public ISpatialValueDefinedType SpatialValueSoilMoisture
            {
                get
                {
                    return _svSoilMoisture;
                }
            }

            /// <summary>
            /// The stored int is cast back to the enum, and an invalid handle reads as
            /// TillageType.Undefined. The setter stores the enum's int for any value, Undefined
            /// included; only SetTillageTypeNull invalidates the handle.
            /// </summary>
            public GSx.Import.TillageType TillageType
            {
                get
                {
                    if (_svTillageType.IsValid())
                        return (GSx.Import.TillageType)_svTillageType.Value;
                    return GSx.Import.TillageType.Undefined;
                }
                set
                {
                    _svTillageType.Value = (int)value;
                }
            }

            public ISpatialValueInt32 SpatialValueTillageType
            {
                get
                {
                    return _svTillageType;
                }
            }

            /// <summary>
            /// Uses the null-in, null-out pattern of Heading, applied to a DefinedTypeValue.
            /// </summary>
            public DefinedTypeValue ApplicationMethod
            {
                get
                {
                    if (_svApplicationMethod.IsValid())
                        return _svApplicationMethod.Value;
                    return null;
                }
                set
                {
                    if (null == value || value.IsNull)
                        SetApplicationMethodNull();
                    else
                        _svApplicationMethod.Value = value;
                }
            }

            public ISpatialValueDefinedType SpatialValueApplicationMethodID
            {
                get
                {
                    return _svApplicationMethod;
                }
            }

            /// <summary>
            /// Uses the same null-in, null-out pattern.
            /// </summary>
            public DefinedTypeValue Sky
            {
                get
                {
                    if (_svSky.IsValid())
                        return _svSky.Value;
                    return null;
                }
                set
                {
                    if (null == value || value.IsNull)
                        SetSkyNull();
                    else
                        _svSky.Value = value;
                }
            }

            public ISpatialValueDefinedType SpatialValueSky
            {
                get
                {
                    return _svSky;
                }
            }

            /// <summary>
            /// Uses the same null-in, null-out pattern, for the wind direction defined type.
            /// </summary>
            public DefinedTypeValue WindDir
            {
                get
                {
                    if (_svWindDir.IsValid())
                        return _svWindDir.Value;
                    return null;
                }
                set
                {
                    if (null == value || value.IsNull)
                        SetWindDirNull();
                    else
                        _svWindDir.Value = value;
                }
            }

            public ISpatialValueDefinedType SpatialValueWindDir
            {
                get
                {
                    return _svWindDir;
                }
            }

            /// <summary>
            /// Uses the same pattern for air temperature, kept in "C".
            /// </summary>
            public VariableNumber AirTemp
            {
                get
                {
                    if (_svAirTemp.IsValid())
                        return _svAirTemp.Value;
                    return null;
                }
                set
                {
                    if (null == value || value.IsNull)
                        SetAirTempNull();
                    else
                        _svAirTemp.Value = value;
                }
            }

            public ISpatialValueRepresentationNumber SpatialValueAirTemp
            {
                get
                {
                    return _svAirTemp;
                }
            }
 
            /// <summary>
            /// Uses the same pattern for humidity, kept in the "prcnt" unit.
            /// </summary>
            public VariableNumber Humidity
            {
                get
                {
                    if (_svHumidity.IsValid())
                        return _svHumidity.Value;
                    return null;
                }
                set
                {
                    if (null == value || value.IsNull)
                        SetHumidityNull();
                    else
                        _svHumidity.Value = value;
                }
            }

            public ISpatialValueRepresentationNumber SpatialValueHumidity
            {
                get
                {
                    return _svHumidity;
                }
            }

            /// <summary>
            /// Passes straight through to the wrapper's Time as a long, with no conversion here.
            /// </summary>
            public long SetPointTime
            {
                get
                {
                    return _shapeLayer.Time;
                }
                set
                {
                    _shapeLayer.Time = value;
                }
            }
            /// <summary>
            /// Uses the same pattern for soil temperature, kept in "C".
            /// </summary>
            public VariableNumber SoilTemp
            {
                get
                {
                    if (_svSoilTemp.IsValid())
                        return _svSoilTemp.Value;
                    return null;
                }
                set
                {
                    if (null == value || value.IsNull)
                        SetSoilTempNull();
                    else
                        _svSoilTemp.Value = value;
                }
            }

            public ISpatialValueRepresentationNumber SpatialValueSoilTemp
            {
                get
                {
                    return _svSoilTemp;
                }
            }

            /// <summary>
            /// Uses the same pattern for wind speed, kept in "km1hr-1".
            /// </summary>
            public VariableNumber WindSpeed
            {
                get
                {
                    if (_svWindSpeed.IsValid())
                        return _svWindSpeed.Value;
                    return null;
                }
                set
                {
                    if (null == value || value.IsNull)
                        SetWindSpeedNull();
                    else
                        _svWindSpeed.Value = value;

                }
            }

            public ISpatialValueRepresentationNumber SpatialValueWindSpeed
            {
                get
                {
                    return _svWindSpeed;
                }
            }

            #region ISpatialTaskRegionLayer Null Value Methods

            /// <summary>
            /// Each Is...Null method returns the negation of its handle's IsValid, and each
            /// Set...Null method calls SetInvalid. A value written earlier is then hidden from the
            /// getter until a non-null value is written again.
            /// </summary>
            public bool IsHeadingNull()
            {
                return !_svHeading.IsValid();
            }

            public void SetHeadingNull()
            {
                _svHeading.SetInvalid();
            }

            public bool IsDistanceNull()
            {
                return !_svDistance.IsValid();
            }

            public void SetDistanceNull()
            {
                _svDistance.SetInvalid();
            }

            public bool IsElevationNull()
            {
                return !_svElevation.IsValid();
            }

            public void SetElevationNull()
            {
                _svElevation.SetInvalid();
            }

            /// <summary>
            /// DeltaTime's getter never returns null, so this method is the only way to tell a
            /// stored zero from a missing value.
            /// </summary>
            public bool IsDeltaTimeNull()
            {
                return !_svTime.IsValid();
            }

            public void SetDeltaTimeNull()
            {
                _svTime.SetInvalid();
            }

            public bool IsStageGrowthIDNull()
            {
                return !_svStageGrowthID.IsValid();
            }

            public void SetStageGrowthIDNull()
            {
                _svStageGrowthID.SetInvalid();
            }

            public bool IsSoilMoistureNull()
            {
                return !_svSoilMoisture.IsValid();
            }

            public void SetSoilMoistureNull()
            {
                _svSoilMoisture.SetInvalid();
            }

            public bool IsTillageTypeNull()
            {
                return !_svTillageType.IsValid();
            }

            public void SetTillageTypeNull()
            {
                _svTillageType.SetInvalid();
            }

            public bool IsApplicationMethodNull()
            {
                return !_svApplicationMethod.IsValid();
            }

            public void SetApplicationMethodNull()
            {
                _svApplicationMethod.SetInvalid();
            }

            public bool IsSkyNull()
            {
                return !_svSky.IsValid();
            }

            public void SetSkyNull()
            {
                _svSky.SetInvalid();
            }

            public bool IsWindDirNull()
            {
                return !_svWindDir.IsValid();
            }

            public void SetWindDirNull()
            {
                _svWindDir.SetInvalid();
            }


            public bool IsAirTempNull()
            {
                return !_svAirTemp.IsValid();
            }

            public void SetAirTempNull()
            {
                _svAirTemp.SetInvalid();
            }

            public bool IsHumidityNull()
            {
                return !_svHumidity.IsValid();
            }

            public void SetHumidityNull()
            {
                _svHumidity.SetInvalid();
            }

            public bool IsSoilTempNull()
            {
                return !_svSoilTemp.IsValid();
            }

            public void SetSoilTempNull()
            {
                _svSoilTemp.SetInvalid();
            }

            public bool IsWindSpeedNull()
            {
                return !_svWindSpeed.IsValid();
            }

            public void SetWindSpeedNull()
            {
                _svWindSpeed.SetInvalid();
            }

            #endregion

            /// <summary>
            /// Casts the elevation handle to ISpatialValueUomNumber and changes only its source
            /// unit; the target unit set at construction stays. The cast throws
            /// InvalidCastException if the handle does not implement that interface.
            /// </summary>
            public void ChangeElevationSourceUOM(UnitOfMeasure newUOM)
            {
                ((ISpatialValueUomNumber)SpatialValueElevation).SourceUnitOfMeasure = newUOM;
            }

            #endregion
            #endregion
            #region ISpatialLayer Members
            #region value types
            /// <summary>
            /// Each Add... method forwards to the same-named wrapper method and returns the handle
            /// that the wrapper registers. The handle is tied to the cascade value when one is
            /// given.
            /// </summary>
            public ISpatialValueDefinedType AddSpatialValueDefinedType(DefinedRepresentation definedRepresentation, ISpatialValue spatialValueCascade)
            {
                return _shapeLayer.AddSpatialValueDefinedType(definedRepresentation, spatialValueCascade);
            }
            public ISpatialValueDefinedType AddSpatialICValueDefinedType(DefinedRepresentation representation, ISpatialValue spatialValueCascade)
            {
                return _shapeLayer.AddSpatialICValueDefinedType(representation, spatialValueCascade);
            }
            public ISpatialValueRepresentationNumber AddSpatialValueRepresentationNumber(VariableRepresentation variableRepresentation, UnitOfMeasure uomSource, UnitOfMeasure uomTarget, ISpatialValue spatialValueCascade)
            {
                return _shapeLayer.AddSpatialValueRepresentationNumber(variableRepresentation, uomSource, uomTarget, spatialValueCascade);
            }
            public ISpatialValueRepresentationNumber AddSpatialICValueRepresentationNumber(VariableRepresentation variableRepresentation, UnitOfMeasure uomSource, UnitOfMeasure uomTarget, ISpatialValue spatialValueCascade)
            {
                return _shapeLayer.AddSpatialICValueRepresentationNumber(variableRepresentation, uomSource, uomTarget, spatialValueCascade);
            }
            public ISpatialValueNumber AddSpatialValue(UnitOfMeasure sourceUnitOfMeasure, UnitOfMeasure targetUnitOfMeasure, ISpatialValue spatialValueCascade)
            {
                return _shapeLayer.AddSpatialValue(sourceUnitOfMeasure, targetUnitOfMeasure, spatialValueCascade);
            }
            public ISpatialValueNumber AddSpatialICValue(UnitOfMeasure sourceUnitOfMeasure, UnitOfMeasure targetUnitOfMeasure, ISpatialValue spatialValueCascade)
            {
                return _shapeLayer.AddSpatialICValue(sourceUnitOfMeasure, targetUnitOfMeasure, spatialValueCascade);
            }
            public ISpatialValueInt32 AddSpatialValueInt32(ISpatialValue spatialValueCascade)
            {
                return _shapeLayer.AddSpatialValueInt32(spatialValueCascade);
            }
            public ISpatialValueInt32 AddSpatialICValueInt32(ISpatialValue spatialValueCascade)
            {
                return _shapeLayer.AddSpatialICValueInt32(spatialValueCascade);
            }
            public ISpatialValueDouble AddSpatialValueDouble(ISpatialValue spatialValueCascade)
            {
                return _shapeLayer.AddSpatialValueDouble(spatialValueCascade);
            }
            public ISpatialValueBool AddSpatialValueBool(ISpatialValue spatialValueCascade)
            {
                return _shapeLayer.AddSpatialValueBool(spatialValueCascade);
            }
            #endregion
            /// <summary>
            /// Forwards the coordinate pair unchanged to the wrapper.
            /// </summary>
            public void AddXY(double x, double y)
            {
                _shapeLayer.AddXY(x, y);
            }

            /// <summary>
            /// For a harvest operation, this asks the wrapper for one per-area filter per
            /// SectionRate. Each filter combines that rate's log value with this layer's distance
            /// handle and gets the given width. A null from the wrapper adds nothing. For example,
            /// three rates with one null return add two filters. Any other operation type throws
            /// NotSupportedException naming the type.
            /// </summary>
            public void CreatePerAreaFilter(Operation operation, INumber width)
            {
                if (OperType.Harvest == operation.OperType)
                {
                    ComputePerAreaFilter perAreaFilter;
                    foreach (SectionRate sectionRate in operation.SectionRate)
                    {
                        perAreaFilter = _shapeLayer.CreatePerAreaFilter(sectionRate.SpatialValueLogRate, _svDistance);
                        if (null != perAreaFilter)
                        {
                            perAreaFilter.Width = width;
                            _filters.Add(perAreaFilter);
                        }
                    }
                }
                else
                {
                    throw new System.NotSupportedException(string.Format(Models.InvalidCallOfCreatePerAreaFilter, operation.OperType));
                }
            }

            /// <summary>
            /// Reads "StatusOffTransitionDelay" as an invariant-culture integer. Missing
            /// parameters, a missing entry, non-integer text, or a number outside Int32 all leave
            /// the default of 2000. For example, "1500" gives 1500, and "1.5" raises
            /// FormatException and gives 2000.
            /// </summary>
            static int GetStatusOffTransitionDelay(Parameters parameters)
            {
                int offDelayInt = 2000;
                if (null != parameters && (null != parameters["StatusOffTransitionDelay"]))
                {
                    //Don't let any unexpected participial caller block us.
                    try
                    {
                        offDelayInt = System.Convert.ToInt32(parameters["StatusOffTransitionDelay"].Value.ToString(), CultureInfo.InvariantCulture);
                    }
                    catch (FormatException)
                    { }
                    catch (OverflowException)
                    { }
                }
                return offDelayInt;
            }

            /// <summary>
            /// Follows the same rules for "StatusOnTransitionDelay". For example, "3000" gives
            /// 3000, and "99999999999" overflows Int32 and gives 2000.
            /// </summary>
            static int GetStatusOnTransitionDelay(Parameters parameters)
            {
                int onDelayInt = 2000;
                if (null != parameters && (null != parameters["StatusOnTransitionDelay"]))
                {
                    try
                    {
                        onDelayInt = System.Convert.ToInt32(parameters["StatusOnTransitionDelay"].Value.ToString(), CultureInfo.InvariantCulture);
                    }
                    catch (FormatException)
                    { }
                    catch (OverflowException)
                    { }
                }
                return onDelayInt;
            }

            /// <summary>
            /// Only harvest and moisture operations get a status transition filter, and other types
            /// return without doing anything. The "UseStatusTransitionFilter" parameter matches
            /// "true" without regard to case, and any other text that is not a non-zero integer
            /// turns the configured delays off.
            /// </summary>
            public void CreateStatusTransitionFilter(Operation operation, Parameters parameters)
            {
                if (OperType.Harvest == operation.OperType || OperType.Moisture == operation.OperType)
                {
                    // The filter is created here and added to _filters below in every harvest or
                    // moisture case; the flag only decides which delays it gets.
                    StatusTransitionFilter sFilter = _shapeLayer.CreateStatusTransitionFilter(operation.SpatialValueStatus);

                    bool useTransitionFilter = true;
                    // With no parameter the flag stays true. For example, "TRUE" gives true, "7"
                    // parses to a non-zero value and gives true, "0" gives false, and "yes" raises
                    // FormatException and gives false.
                    if (null != parameters && (null != parameters["UseStatusTransitionFilter"]))
                    {
                        if (0 == System.String.Compare(parameters["UseStatusTransitionFilter"].Value.ToString(), "true", true, CultureInfo.InvariantCulture))
                        {
                            useTransitionFilter = true;
                        }
                        else
                        {
                            try
                            {
                                int useInt = System.Convert.ToInt32(parameters["UseStatusTransitionFilter"].Value.ToString(), CultureInfo.InvariantCulture);
                                useTransitionFilter = 0 != useInt;
                            }
                            catch (FormatException)
                            {
                                useTransitionFilter = false;
                            }
                            catch (OverflowException)
                            {
                                useTransitionFilter = false;
                            }
                        }
                    }

                    // When the flag is on, each delay comes from its own parameter with 2000 as
                    // fallback. When it is off, both delays are fixed at 2000, so a configured
                    // "StatusOnTransitionDelay" of 500 is then not used.
                    if (useTransitionFilter)
                    {
                        sFilter.OnTransitionDelay = GetStatusOnTransitionDelay(parameters);
                        sFilter.OffTransitionDelay = GetStatusOffTransitionDelay(parameters);
                    }
                    else
                    {
                        sFilter.OnTransitionDelay = 2000;
                        sFilter.OffTransitionDelay = 2000;
                    }

                    _filters.Add(sFilter);
                }
            }

            /// <summary>
            /// For a harvest operation, this builds one harvest data filter per SectionRate from
            /// the rate's log value, the operation's status value, this layer's distance handle and
            /// the width. Other operation types add nothing and do not throw, unlike
            /// CreatePerAreaFilter.
            /// </summary>
            public void CreateHarvestDataFilter(Operation operation, INumber width)
            {
                if (OperType.Harvest == operation.OperType)
                {
                    HarvestDataFilter hFilter;
                    // A rate is skipped when its source unit's domain is "utVolumePerMass",
                    // "utDistance" or "utVolumePerTime", compared without regard to case.
                    foreach (SectionRate sectionRate in operation.SectionRate)
                    {
                        //Do not create filters within the volumetric domains.
                        if ((string.Compare(sectionRate.SourceUnitOfMeasure.UnitType.DomainID, "utVolumePerMass", true, CultureInfo.InvariantCulture) != 0) && 
                            (string.Compare(sectionRate.SourceUnitOfMeasure.UnitType.DomainID, "utDistance", true, CultureInfo.InvariantCulture) != 0) &&
                            (string.Compare(sectionRate.SourceUnitOfMeasure.UnitType.DomainID, "utVolumePerTime", true, CultureInfo.InvariantCulture) != 0) )
                        {
                            // The explicit cast throws InvalidCastException if the wrapper returns
                            // another filter type. A null return passes the cast and is skipped
                            // below.
                            hFilter = (HarvestDataFilter)_shapeLayer.CreateHarvestDataFilter(sectionRate.SpatialValueLogRate, operation.SpatialValueStatus, SpatialValueDistance, width);
                            if (null != hFilter)
                            {
                                _filters.Add(hFilter);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Forwards to the wrapper.
            /// </summary>
            public void DataRowComplete()
            {
                _shapeLayer.DataRowComplete();
            }

            /// <summary>
            /// Forwards to the wrapper.
            /// </summary>
            public void CompleteQueuing()
            {
                _shapeLayer.CompleteQueuing();
            }

            /// <summary>
            /// Forwards the log interval to the wrapper unchanged.
            /// </summary>
            public void SetLogInterval(INumber logInterval)
            {
                _shapeLayer.SetLogInterval(logInterval);
            }

            /// <summary>
            /// Gives the width to every filter in _filters that implements IWidthDependentFilter
            /// and leaves the others as they are. The list may be shared with a cascade layer, so
            /// filters created through that layer change too.
            /// </summary>
            internal void UpdateWidth(INumber width)
            {
                IWidthDependentFilter widthdependentFilter;
                foreach (IDataFilter anyFilter in _filters)
                {
                    widthdependentFilter = anyFilter as IWidthDependentFilter;
                    if (null != widthdependentFilter)
                    {
                        widthdependentFilter.Width = width;
                    }
                }
            }
            #endregion

            #region IShapeIterator Members

            #region properties

            /// <summary>
            /// This and the members below forward to the wrapper without adding any behaviour.
            /// </summary>
            public long ShapeCount
            {
                get
                {
                    return _shapeLayer.ShapeCount;
                }
            }
            #endregion

            #region methods

            public void ResetShapeCursor()
            {
                _shapeLayer.ResetShapeCursor();
            }

            public bool MoveToNextShape()
            {
                return _shapeLayer.MoveToNextShape();
            }
            #endregion
            #endregion


            #region ISpatialShapeLayer Members

            #region properties

            /// <summary>
            /// Returns the wrapper's current shape, which is set by ResetShapeCursor and
            /// MoveToNextShape (and by reading HasShapes).
            /// </summary>
            public IShape CurrentShape
            {
                get
                {
                    return _shapeLayer.CurrentShape;
                }
            }

            public SpatialShapeLayerType ShapeLayerType
            {
                get
                {
                    return _shapeLayer.ShapeLayerType;
                }
            }

            #endregion

            #region methods

            public IShape NewShape()
            {
                return _shapeLayer.NewShape();
            }
            #endregion
            #endregion



            #region ISpatialLayer Members

            #region properties
            public RallaRia.GISGeneral.Interfaces.SpatialLayerType SpatialLayerType
            {
                get
                {
                    return _shapeLayer.SpatialLayerType;
                }
            }

            public ISpatialExtent Extent
            {
                get
                {
                    return _shapeLayer.Extent;
                }
            }

            public UnitOfMeasure TargetUnitOfMeasure
            {
                get
                {
                    return _shapeLayer.TargetUnitOfMeasure;
                }
            }
            #endregion
            #region methods
            public void BeginUpdate()
            {
                _shapeLayer.BeginUpdate();
            }

            public void EndUpdate()
            {
                _shapeLayer.EndUpdate();
            }
            #endregion

            #endregion
        }

        #endregion
        #region property Storage
        /// <summary>
        /// Created in the TaskRegion constructor and not replaced. Every field property and null
        /// method of TaskRegion reads through it.
        /// </summary>
        TaskRegionSpatialLayer _spatialLayer;

        /// <summary>
        /// Defaults to midnight on 1 January of the year in which the region is created.
        /// StartTimeSpecified stays false until StartTime is assigned.
        /// </summary>
        DateTime _startTime = new DateTime(System.DateTime.Now.Year, 1, 1, 0, 0, 0, 0);

        /// <summary>
        /// Residue and RecordControl each have a flag that their setter raises, so an assigned
        /// value can be told apart from one never set.
        /// </summary>
        ResidueType _residue;
        bool _residueSpecified = false;
        Load _load;
        RecordControlType _recordControl;
        bool _recordControlSpecified = false;
        Operator _operator;

        Machine _machine;

        /// <summary>
        /// Only stored here; Clone and CopyFrom copy it across.
        /// </summary>
        bool _noPoints = false;

        /// <summary>
        /// Kept here and pushed to the width-dependent filters by the Width setter.
        /// </summary>
        VariableNumber _width;

        bool _startDateTimeSpecified = false;
        string _fileName = null;
        int _id;
        /// <summary>
        /// Fixed at construction. It decides which wrapper the layer uses, and Clone passes it on.
        /// </summary>
        bool _useNullLatencyEngine = false;
        #endregion
        #region private local variables
        /// <summary>
        /// Children keyed by OperId and SectionID. AddOperation and AddSection allow only one
        /// object per key. The capacity of 16 is only a sizing hint.
        /// </summary>
        Dictionary<int, Operation>    _operationHashTable = new Dictionary<int, Operation>(16);
        Dictionary<int, Section>      _sectionsHashTable  = new Dictionary<int, Section>(16);
        #endregion
        #region internal properties
        /// <summary>
        /// Internally accessible heterogeneous list of Operation blocks belonging to the Task which need to be accessed
        /// to perform cascading operations.
        /// </summary>
        internal Dictionary<int, Operation> OperationsTable { get { return _operationHashTable; } }

        /// <summary>
        /// Internally accessible heterogeneous list of Section blocks belonging to the Task which need to be accessed
        /// to perform cascading operations.
        /// </summary>
        internal Dictionary<int, Section> SectionsTable { get { return _sectionsHashTable; } }

        #endregion
        #region public properties
        /// <summary>
        /// Read-only: the engine choice cannot change after the layer has been built.
        /// </summary>
        public bool UseNullLatencyEngine { get { return _useNullLatencyEngine; } }
        public TaskRegionSpatialLayer SpatialLayer { get { return _spatialLayer; } }
        /// <summary>
        /// Assigning StartTime always raises the specified flag, including when Clone or CopyFrom
        /// copy a default that was never specified.
        /// </summary>
        public DateTime StartTime { get { return _startTime; } set { _startTime = value; _startDateTimeSpecified = true; } }
        public bool StartTimeSpecified { get { return _startDateTimeSpecified; } }
        public Load Load { get { return _load; } set { _load = value; } }
        public ResidueType Residue { get { return _residue; } set { _residue = value; _residueSpecified = true; } }
        public bool ResidueSpecified { get { return _residueSpecified; }  }
        public RecordControlType RecordControl { get { return _recordControl; } set { _recordControl = value; _recordControlSpecified = true; } }
        public bool RecordControlSpecified { get { return _recordControlSpecified; } }
        /// <summary>
        /// Assigning an Operator also makes this region its parent, because the setter calls
        /// SetParent on the value.
        /// </summary>
        public Operator Operator { get { return _operator; } set { _operator = value; _operator.SetParent(this); } }
        public Machine Machine { get { return _machine; } set { _machine = value; } }
        public bool NoPoints { get { return _noPoints; } set { _noPoints = value; } }
        /// <summary>
        /// A null width is stored but not pushed to the filters, so they keep the last non-null
        /// width they received.
        /// </summary>
        public VariableNumber Width { get { return _width; } set 
        { 
            _width = value;
            if (null != _width)
            {
                _spatialLayer.UpdateWidth(_width);
            }
        } 
        }
        /// <summary>
        /// Null throws ArgumentNullException. An empty string is accepted here, although the
        /// constructor rejects it.
        /// </summary>
        public string FileName { get { return _fileName; } set { if (null == value) throw new ArgumentNullException(Models.FileName); _fileName = value; } }
        public int ID { get { return _id; } set { _id = value; } }

        // NOTE: These methods were duplicated by TaskRegion
        public VariableNumber Heading { get { return _spatialLayer.Heading; } set { _spatialLayer.Heading = value; } }
        /// <summary>
        /// Each field member here forwards to the same-named member of _spatialLayer, so the null
        /// and default rules there apply unchanged. SpatialValueApplicationMethod maps to
        /// SpatialValueApplicationMethodID.
        /// </summary>
        public ISpatialValueRepresentationNumber SpatialValueHeading { get { return _spatialLayer.SpatialValueHeading; } }
        public VariableNumber Distance { get { return _spatialLayer.Distance; } set { _spatialLayer.Distance = value; } }
        public ISpatialValueRepresentationNumber SpatialValueDistance { get { return _spatialLayer.SpatialValueDistance; } }
        public VariableNumber Elevation { get { return _spatialLayer.Elevation; } set { _spatialLayer.Elevation = value; } }
        public ISpatialValueRepresentationNumber SpatialValueElevation { get { return _spatialLayer.SpatialValueElevation; } }
        public VariableNumber DeltaTime { get { return _spatialLayer.DeltaTime; } set { _spatialLayer.DeltaTime = value; } }
        public ISpatialValueRepresentationNumber SpatialValueDeltaTime { get { return _spatialLayer.SpatialValueDeltaTime; } }
        public int StageGrowthID { get { return _spatialLayer.StageGrowthID; } set { _spatialLayer.StageGrowthID = value; } }
        public ISpatialValueInt32 SpatialValueStageGrowthID { get { return _spatialLayer.SpatialValueStageGrowthID; } }
        public DefinedTypeValue SoilMoisture { get { return _spatialLayer.SoilMoisture; } set { _spatialLayer.SoilMoisture = value; } }
        public ISpatialValueDefinedType SpatialValueSoilMoisture { get { return _spatialLayer.SpatialValueSoilMoisture; } }
        public TillageType TillageType { get { return _spatialLayer.TillageType; } set { _spatialLayer.TillageType = value; } }
        public ISpatialValueInt32 SpatialValueTillageType { get { return _spatialLayer.SpatialValueTillageType; } }
        public DefinedTypeValue ApplicationMethod { get { return _spatialLayer.ApplicationMethod; } set { _spatialLayer.ApplicationMethod = value; } }
        public ISpatialValueDefinedType SpatialValueApplicationMethod { get { return _spatialLayer.SpatialValueApplicationMethodID; } }
        public DefinedTypeValue             Sky       { get { return _spatialLayer.Sky; }            set { _spatialLayer.Sky = value; } }
        public ISpatialValueDefinedType       SpatialValueSky { get { return _spatialLayer.SpatialValueSky; } }
        public DefinedTypeValue             WindDir   { get { return _spatialLayer.WindDir; }        set { _spatialLayer.WindDir = value; } }
        public ISpatialValueDefinedType       SpatialValueWindDir { get { return _spatialLayer.SpatialValueWindDir; } }
        public VariableNumber               AirTemp { get { return _spatialLayer.AirTemp; }            set { _spatialLayer.AirTemp = value; } }
        public ISpatialValueRepresentationNumber SpatialValueAirTemp { get { return _spatialLayer.SpatialValueAirTemp; } }
        public VariableNumber               Humidity { get { return _spatialLayer.Humidity; }           set { _spatialLayer.Humidity = value; } }
        public ISpatialValueRepresentationNumber SpatialValueHumidity { get { return _spatialLayer.SpatialValueHumidity; } }
        public VariableNumber               SoilTemp { get { return _spatialLayer.SoilTemp; }           set { _spatialLayer.SoilTemp = value; } }
        public ISpatialValueRepresentationNumber SpatialValueSoilTemp { get { return _spatialLayer.SpatialValueSoilTemp; } }
        public VariableNumber               WindSpeed { get { return _spatialLayer.WindSpeed; }           set { _spatialLayer.WindSpeed = value; } }
        public ISpatialValueRepresentationNumber SpatialValueWindSpeed { get { return _spatialLayer.SpatialValueWindSpeed; } }
        // NOTE: These methods were duplicated by TaskRegion
 
        // NOTE: Using new collections as read only lists means that we can spoof the TaskRegion task

        public List<Operation> Operation { get {return new List<Operation>(_operationHashTable.Values);} }

        /// <summary>
        /// Operation and Section each build a new list from the dictionary values on every call, in
        /// the dictionary's enumeration order. Adding to or removing from the returned list does
        /// not change this region.
        /// </summary>
        public List<Section> Section { get {return new List<Section>(_sectionsHashTable.Values);} }
 
        #endregion

        #region constructor
        /// <summary>
        /// A null or empty fileName throws ArgumentNullException, as does a null unit; id is not
        /// checked. When taskRegionCascade is given, its layer becomes the cascade of the new
        /// layer, so both share one filter list and linked spatial values.
        /// </summary>
        public TaskRegion(string fileName, int id, bool useNullLatencyEngine, UnitOfMeasure uomElevation, UnitOfMeasure uomDistance, TaskRegion taskRegionCascade) 
        {
            if(fileName==null || fileName == string.Empty)
                throw new ArgumentNullException("fileName");
            if(null==uomElevation)
                throw new ArgumentNullException("uomElevation");
            if(null==uomDistance)
                throw new ArgumentNullException("uomDistance");
            
            _id = id;
            _fileName = fileName;
            _useNullLatencyEngine = useNullLatencyEngine;
            _spatialLayer = new TaskRegionSpatialLayer(_useNullLatencyEngine, uomElevation, uomDistance, (taskRegionCascade != null)?taskRegionCascade._spatialLayer:null);
        }
        #endregion
        #region public exposed NULL methods
        /// <summary>
        /// These null methods forward unchanged to the layer methods of the same name.
        /// </summary>
        public bool IsHeadingNull() { return _spatialLayer.IsHeadingNull(); }

        public void SetHeadingNull() { _spatialLayer.SetHeadingNull(); }

        public bool IsDistanceNull() { return _spatialLayer.IsDistanceNull(); }

        public void SetDistanceNull() { _spatialLayer.SetDistanceNull(); }

        public bool IsElevationNull() { return _spatialLayer.IsElevationNull(); }

        public void SetElevationNull() { _spatialLayer.SetElevationNull(); }

        public bool IsDeltaTimeNull() { return _spatialLayer.IsDeltaTimeNull(); }

        public void SetDeltaTimeNull() { _spatialLayer.SetDeltaTimeNull(); }

        public bool IsStageGrowthIDNull() { return _spatialLayer.IsStageGrowthIDNull(); }

        public void SetStageGrowthIDNull() { _spatialLayer.SetStageGrowthIDNull(); }

        public bool IsSoilMoistureNull() { return _spatialLayer.IsSoilMoistureNull(); }

        public void SetSoilMoistureNull() { _spatialLayer.SetSoilMoistureNull(); }

        public bool IsTillageTypeNull() { return _spatialLayer.IsTillageTypeNull(); }

        public void SetTillageTypeNull() { _spatialLayer.SetTillageTypeNull(); }

        public bool IsApplicationMethodNull() { return _spatialLayer.IsApplicationMethodNull(); }

        public void SetApplicationMethodNull() { _spatialLayer.SetApplicationMethodNull(); }

        public bool IsSkyNull() { return _spatialLayer.IsSkyNull(); }

        public void SetSkyNull() { _spatialLayer.SetSkyNull(); }

        public bool IsWindDirNull() { return _spatialLayer.IsWindDirNull(); }

        public void SetWindDirNull() { _spatialLayer.SetWindDirNull(); }


        public bool IsAirTempNull() { return _spatialLayer.IsAirTempNull(); }

        public void SetAirTempNull() { _spatialLayer.SetAirTempNull(); }

        public bool IsHumidityNull() { return _spatialLayer.IsHumidityNull(); }

        public void SetHumidityNull() { _spatialLayer.SetHumidityNull(); }

        public bool IsSoilTempNull() { return _spatialLayer.IsSoilTempNull(); }

        public void SetSoilTempNull() { _spatialLayer.SetSoilTempNull(); }

        public bool IsWindSpeedNull() { return _spatialLayer.IsWindSpeedNull(); }

        public void SetWindSpeedNull() { _spatialLayer.SetWindSpeedNull(); }
        #endregion
        #region public exposed UOM methods
        /// <summary>
        /// Forwards to the layer, which changes only the elevation handle's source unit.
        /// </summary>
        public void ChangeElevationSourceUOM(UnitOfMeasure newUOM) { SpatialLayer.ChangeElevationSourceUOM(newUOM); }
        #endregion
        #region public exposed utility methods
        // Completes the queue on the shape layer - needs to be called before accessing the shape.
        public void CompleteQueuing()
        {
            _spatialLayer.CompleteQueuing();
        }

        /// <summary>
        /// Forwards to the layer, which forwards to the wrapper.
        /// </summary>
        public void DataRowComplete()
        {
            _spatialLayer.DataRowComplete();
        }

        /// <summary>
        /// Clears every Operation and Section child, empties both tables and clears Load if
        /// present. The spatial layer, Operator, Machine and Width are left as they are.
        /// </summary>
        public void Clear()
        {
            // CleanUp all child Operation objects.
            foreach (Operation operation in Operation)
            {
                // The loop enumerates the snapshot list from the Operation property, not the
                // dictionary, so the dictionary is not enumerated while each child clears.
                operation.Clear();
            }

            // Clear the Hash Table.
            _operationHashTable.Clear();

            // CleanUp all child Section objects.
            foreach (Section section in Section)
            {
                // Uses a snapshot list from the Section property in the same way; the table is
                // emptied only after every section has been cleared.
                section.Clear();
            }
            // Clear the Hash Table.
            _sectionsHashTable.Clear();

            // Load is optional. When present it is cleared in place, and the reference to it is
            // kept.
            if (null != Load)
            {
                Load.Clear();
            }
        }

        #endregion
        #region public exposed mutative methods
        /// <summary>
        /// Re-adding the same object under its OperId is allowed and only sets its parent again. A
        /// different object under an id already present throws ApplicationException naming the id,
        /// and the stored one stays. For example, adding A with id 4 twice succeeds, but adding B
        /// with id 4 after A throws.
        /// </summary>
        public void AddOperation(Operation operation)
        {
            if (null == operation)
            {
                throw new ArgumentNullException(Models.Operation);
            }

            if (_operationHashTable.ContainsKey(operation.OperId))
            {
                if (!object.ReferenceEquals(_operationHashTable[operation.OperId], operation))
                {
                    throw new System.ApplicationException(string.Format(Models.OperationAlreadyExists, operation.OperId));
                }
            }
            _operationHashTable[operation.OperId] = operation;
            operation.SetParent(this);
        }



        /// <summary>
        /// Returns null when no operation has that id.
        /// </summary>
        public Operation GetOperation(int operationID)
        {
            if (_operationHashTable.ContainsKey(operationID))
            {
                return _operationHashTable[operationID];
            }
            return null;
        }

        // Find a particular SectionRate by its GUID by looping through all Sections.
        public SectionRate GetSectionRate(int rateId)
        {
            // Asks each operation in dictionary order and returns the first non-null match.
            // Returns null when no operation has the rate id, including when there are no
            // operations.
            foreach (KeyValuePair<int, Operation> kvpOperation in _operationHashTable)
            {
                Operation o = kvpOperation.Value;
                SectionRate sr = o.GetSectionRate(rateId);
                if (null != sr)
                    return sr;
            }
            return null;
        }

        /// <summary>
        /// Follows the same duplicate rules as AddOperation, keyed by SectionID and using the
        /// section's own exception message.
        /// </summary>
        public void AddSection(Section section)
        {
            if (null == section)
            {
                throw new ArgumentNullException(Models.Section);
            }

            if (_sectionsHashTable.ContainsKey(section.SectionID))
            {
                if (!object.ReferenceEquals(_sectionsHashTable[section.SectionID], section))
                {
                    throw new System.ApplicationException(string.Format(Models.SectionAlreadyExists, section.SectionID));
                }
            }
            _sectionsHashTable[section.SectionID] = section;
            section.SetParent(this);
        }

        /// <summary>
        /// Returns null when no section has that id.
        /// </summary>
        public Section GetSection(int sectionID)
        {
            if (_sectionsHashTable.ContainsKey(sectionID))
            {
                return _sectionsHashTable[sectionID];
            }
            return null;
        }
        #endregion
        #region cloning

        /// <summary>
        /// Clone all members of the TaskRegion, but generate a new ID.
        /// Object is added to Task with new id.
        /// </summary>
        /// <param name="newID">The new ID, this will be the Key/ID when adding the object to the Task</param>
        /// <returns></returns>
        public object Clone(int newID)
        {
            // The new region is built with this region as cascade, so it shares this layer's
            // filter list and links its wrapper and spatial values. The current elevation and
            // distance source units become both source and target units in the new layer.
            TaskRegion newTaskRegion = new TaskRegion(this.FileName, newID, _useNullLatencyEngine, ((ISpatialValueUomNumber)_spatialLayer.SpatialValueElevation).SourceUnitOfMeasure, ((ISpatialValueUomNumber)_spatialLayer.SpatialValueDistance).SourceUnitOfMeasure, this);
            if (null != this.Load)
            {
                // Load is cloned, and Machine is shared by reference.
                newTaskRegion.Load = this.Load.Clone();
            }

            newTaskRegion.Machine = this.Machine;
            newTaskRegion.NoPoints = this.NoPoints;
            // The Residue setter raises the specified flag, so the next line copies the real flag
            // over it. RecordControl is handled the same way below.
            newTaskRegion.Residue = this.Residue;
            newTaskRegion._residueSpecified = this._residueSpecified;
            if (null != this.Operator)
            {
                // The new region has to exist before this call, because the operator clone
                // receives it.
                newTaskRegion.Operator = this.Operator.Clone(newTaskRegion);
            }

            newTaskRegion.RecordControl = this.RecordControl;
            newTaskRegion._recordControlSpecified = this._recordControlSpecified;

            // Setting Width on the clone pushes it to the width-dependent filters of the shared
            // list. A null width leaves them as they are.
            newTaskRegion.Width = this.Width;

            // Through the setter, the clone always reports StartTimeSpecified as true.
            newTaskRegion.StartTime = this.StartTime;

            // Each operation and section is asked to clone itself with the new region as argument,
            // while this region's live tables are enumerated.
            foreach (KeyValuePair<int, Operation> kvpOperation in OperationsTable)
            {
                kvpOperation.Value.Clone(newTaskRegion);
            }

            foreach (KeyValuePair<int, Section> kvpSection in SectionsTable)
            {
                kvpSection.Value.Clone(newTaskRegion);
            }

            // The parent check runs only after every child has been cloned. A region without a
            // Task parent throws ApplicationException at this point, and the clone is not added
            // anywhere.
            Task parent = this.Parent as Task;
            if (null == parent)
            {
                throw new System.ApplicationException(Models.ParentNotTask);
            }
            // Registers the new region with the same Task as this one and returns it typed as
            // object.
            parent.AddTaskRegion(newTaskRegion);
            return newTaskRegion;
        }


        // Shallow copy all fields from GLOBAL TaskRegion to LOCAL TaskRegion, does not clone child values
        public void CopyFrom(TaskRegion taskRegion)
        {
            // Load is shared by reference here, whereas Clone clones it.
            this.Load = taskRegion.Load;
            this.Machine = taskRegion.Machine;
            this.NoPoints = taskRegion.NoPoints;
            this.Residue = taskRegion.Residue;
            this._residueSpecified = taskRegion._residueSpecified;
            // The source's Operator is shared, not cloned. The setter already calls
            // SetParent(this), and the next line calls it again, so that one operator object is
            // given this region as its parent.
            if (null != taskRegion.Operator)
            {
                this.Operator = taskRegion.Operator;
                this.Operator.SetParent(this);
            }
            // As in Clone, the setter raises the specified flag, and the next line then copies the
            // source's real flag.
            this.RecordControl = taskRegion.RecordControl;
            this._recordControlSpecified = taskRegion._recordControlSpecified;

            // Shares the source's Width object and pushes it to this layer's width-dependent
            // filters when it is not null.
            this.Width = taskRegion.Width;

            this.StartTime = taskRegion.StartTime;


            // Unlike Load and Operator above, the source's operations and sections are each cloned
            // with this region as the argument.
            foreach (KeyValuePair<int, Operation> kvpOperation in taskRegion.OperationsTable)
            {
                kvpOperation.Value.Clone(this);
            }

            foreach (KeyValuePair<int, Section> kvpSection in taskRegion.SectionsTable)
            {
                kvpSection.Value.Clone(this);
            }


            // Checks the source region's parent, not this region's. If it is not a Task, this
            // throws after everything above has been copied; otherwise this region is added to
            // that Task.
            Task parent = taskRegion.Parent as Task;
            if (null == parent)
            {
                throw new System.ApplicationException(Models.ParentNotTask);
            }
            parent.AddTaskRegion(this);
        }


        #endregion


    }
}
