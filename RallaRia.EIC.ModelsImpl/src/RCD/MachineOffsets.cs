using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.ModelsImpl.DataModels;
using RallaRia.RepresentationSystem;

// Suppress CS1591 warnings
#pragma warning disable 1591
namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [Serializable()]                
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class MachineOffsets : IMachineOffsets, ITargetStreamProcessor {

        // --------------------------------------------------------------------

        private const int _gpsToNonSteeringAxleOffsetRepTag = 166;
        private const int _receiverOffsetRepTag = 142;
        private const int _receiverVerticalOffsetRepTag = 211;
        private const int _nonSteeringAxleLocationRepTag = 1031;

        // --------------------------------------------------------------------

        /// <summary>
        /// Receiver offset 
        /// </summary>
        [XmlElement()]
        public VariableRepresentationValueType vrReceiverOffset;


        /// <summary>
        /// GPS to non-steering axle offset 
        /// </summary>
        [XmlElement()]
        public VariableRepresentationValueType vrGPSToNonSteeringAxleOffset;

        /// <summary>
        /// Connection distances.
        /// </summary>
        [XmlElement("ConnectionDistance")]
        public MachineOffsetsConnectionDistance[] _ConnectionDistance;

        /// <summary>
        /// Non steering axle location 
        /// </summary>
        [XmlElement()]
        public DefinedTypeRepresentationValue dtNonSteeringAxleLocation;
        
        

        /// <summary>
        /// Machine receiver vertical offset 
        /// </summary>
        [XmlElement()]
        public VariableRepresentationValueType vrMachineReceiverVerticalOffset;

        // --------------------------------------------------------------------

        /// <summary>
        /// GPS to non-steering axle offset 
        /// </summary>
        [DisplayName("GPS to Non-Steering Axle Offset")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore()]
        public VariableNumber GPSToNonSteeringAxleOffset {
            get {
                return ModelUtil.CreateVariableNum(this.vrGPSToNonSteeringAxleOffset);
            }
            set {
                ModelUtil.VerifyNotNull(value, "GPSToNonSteeringAxleOffset");
                ModelUtil.VerifyRepresentation(value, _gpsToNonSteeringAxleOffsetRepTag, "GPSToNonSteeringAxleOffset");
                ModelUtil.SetType(ref this.vrGPSToNonSteeringAxleOffset, value);
            }
        }
        /// <summary>
        /// Receiver Offset
        /// </summary>
        [DisplayName("Receiver Offset")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore()]
        public VariableNumber ReceiverOffset {
            get {
                return ModelUtil.CreateVariableNum(this.vrReceiverOffset);
            }
            set {
                ModelUtil.VerifyNotNull(value, "ReceiverOffset");
                ModelUtil.VerifyRepresentation(value, _receiverOffsetRepTag, "ReceiverOffset");
                ModelUtil.SetType(ref this.vrReceiverOffset, value);
            }
        }

        /// <summary>
        /// Machine receiver vertical offset 
        /// </summary>
        [DisplayName("Machine Receiver Vertical Offset")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore()]
        public VariableNumber ReceiverVerticalOffset {
            get {
                return ModelUtil.CreateVariableNum(this.vrMachineReceiverVerticalOffset);
            }
            set {
                if ((value != null)) {
                    ModelUtil.VerifyRepresentation(value, _receiverVerticalOffsetRepTag, "ReceiverVerticalOffset");
                }
                ModelUtil.SetType(ref this.vrMachineReceiverVerticalOffset, value);
            }
        }

        /// <summary>
        /// Non steering axle location 
        /// </summary>
        [DisplayName("Non-Steering Axle Location")]
        [XmlIgnore()]
        public DefinedTypeValue NonSteeringAxleLocation {
            get {
                return ModelUtil.CreateDefinedTypeVal(this.dtNonSteeringAxleLocation);
            }
            set {
                if ((value != null)) {
                    ModelUtil.VerifyRepresentation(value, _nonSteeringAxleLocationRepTag, "NonSteeringAxleLocation");
                }
                ModelUtil.SetType(ref this.dtNonSteeringAxleLocation, value);
            }
        }

        /// <summary>
        /// Connection distances.
        /// </summary>
        [DisplayName("Connection Distances")]
        [System.ComponentModel.TypeConverterAttribute(typeof(CollectionConverter<IConnectionDistance>))]
        [XmlIgnore()]
        public System.Collections.Generic.IList<IConnectionDistance> ConnectionDistances {
            get {
                return ModelUtil.CreateList<IConnectionDistance>(this._ConnectionDistance);
            }
            set {
                ModelUtil.VerifyNotNull(value, "ConnDistances");
                ModelUtil.CopyToArray(ref this._ConnectionDistance, value, new ModelUtil.TypeCreator<IConnectionDistance, MachineOffsetsConnectionDistance>(MachineOffsetsConnectionDistance.Clone));
            }
        }

        // --------------------------------------------------------------------

        internal static void Set(RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common.MachineOffsets dest, RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common.MachineOffsets input) {
            dest._ConnectionDistance = input._ConnectionDistance;
            dest.dtNonSteeringAxleLocation = input.dtNonSteeringAxleLocation;
            dest.vrGPSToNonSteeringAxleOffset = input.vrGPSToNonSteeringAxleOffset;
            dest.vrMachineReceiverVerticalOffset = input.vrMachineReceiverVerticalOffset;
            dest.vrReceiverOffset = input.vrReceiverOffset;
        }

        internal void SetConnectionDistances(System.Collections.Generic.IList<IConnectionDistance> connectionDistances) {
            this.ConnectionDistances = connectionDistances;
        }

        internal static MachineOffsets Create(IMachineOffsets source) {
            MachineOffsets copy = new MachineOffsets();
            MachineOffsets.Set(copy, ((MachineOffsets)(source)));
            return copy;
        }
        
        // --------------------------------------------------------------------

        /// <summary>
        /// Sets the references of the object.  This function is 
        /// called after the object has been loaded from serialized XML.  
        /// All references should be re-established during this
        /// call and any references to items outside the root
        /// serializable object of the object graph should be setup.
        /// </summary>
        public void SetReferences() {
            if ((this._ConnectionDistance != null)) {
                MachineOffsetsConnectionDistance[] collection = this._ConnectionDistance;
                for (int dest = 0; (dest < collection.Length); dest = (dest + 1)) {
                    MachineOffsetsConnectionDistance input = collection[dest];
                    input.SetReferences();
                }
            }
            ModelUtil.ClearNamespace(this.dtNonSteeringAxleLocation);
            ModelUtil.ClearNamespace(this.vrGPSToNonSteeringAxleOffset);
            ModelUtil.ClearNamespace(this.vrMachineReceiverVerticalOffset);
            ModelUtil.ClearNamespace(this.vrReceiverOffset);
        }
        
        /// <summary>
        /// Validates all references in the object.  All references should be
        /// established in the SetReferences() call or at construction time.
        /// </summary>
        public bool ValidateReferences(ICollection<string> errors) {
            if ((this._ConnectionDistance != null)) {
                MachineOffsetsConnectionDistance[] collection = this._ConnectionDistance;
                for (int index = 0; (index < collection.Length); index = (index + 1)) {
                    MachineOffsetsConnectionDistance distance = collection[index];
                    if (!distance.ValidateReferences(errors)) {
                        return false;
                    }
                }
            }
            if ((this.vrGPSToNonSteeringAxleOffset == null)) {
                errors.Add(ModelUtil.FormValidationError(@"IMachineOffsets", String.Format(ModelsImpl.ParamIsNullErrorFmt, @"GPSToNonSteeringAxleOffset")));
                return false;
            }
            if ((this.vrReceiverOffset == null)) {
                errors.Add(ModelUtil.FormValidationError(@"IMachineOffsets", String.Format(ModelsImpl.ParamIsNullErrorFmt, @"ReceiverOffset")));
                return false;
            }
            if (!ModelUtil.RepresentationMatches(this.GPSToNonSteeringAxleOffset, _gpsToNonSteeringAxleOffsetRepTag)) {
                errors.Add(ModelUtil.FormValidationError(@"IMachineOffsets.GPSToNonSteeringAxleOffset", String.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.GPSToNonSteeringAxleOffset), ModelUtil.GetRepDomainId(_gpsToNonSteeringAxleOffsetRepTag))));
                return false;
            }
            if (!ModelUtil.RepresentationMatches(this.ReceiverOffset, _receiverOffsetRepTag)) {
                errors.Add(ModelUtil.FormValidationError(@"IMachineOffsets.ReceiverOffset", String.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.ReceiverOffset), ModelUtil.GetRepDomainId(_receiverOffsetRepTag))));
                return false;
            }
            if (((this.vrMachineReceiverVerticalOffset != null) 
                        && !ModelUtil.RepresentationMatches(this.ReceiverVerticalOffset, _receiverVerticalOffsetRepTag))) {
                errors.Add(ModelUtil.FormValidationError(@"IMachineOffsets.ReceiverVerticalOffset", String.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.ReceiverVerticalOffset), ModelUtil.GetRepDomainId(_receiverVerticalOffsetRepTag))));
                return false;
            }
            if (((this.dtNonSteeringAxleLocation != null) 
                        && !ModelUtil.RepresentationMatches(this.NonSteeringAxleLocation, _nonSteeringAxleLocationRepTag))) {
                errors.Add(ModelUtil.FormValidationError(@"IMachineOffsets.NonSteeringAxleLocation", String.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.NonSteeringAxleLocation), ModelUtil.GetRepDomainId(_nonSteeringAxleLocationRepTag))));
                return false;
            }
            return true;
        }
    }
}
#pragma warning restore 1591
