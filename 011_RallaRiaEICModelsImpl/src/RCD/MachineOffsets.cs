using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Tools.UI.Attributes.Grid;
using RallaRia.EIC.Tools.UI.Converters;
using RallaRia.RepresentationSystem;

// Suppress CS1591 warnings
#pragma warning disable 1591
namespace RallaRia.EIC.ModelsImpl.RCD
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
                return ModelUtil.CreateVN(this.vrGPSToNonSteeringAxleOffset);
            }
            set {
                ModelUtil.CheckParamNotNull(value, "GPSToNonSteeringAxleOffset");
                ModelUtil.CheckVNAgainstRepID(value, _gpsToNonSteeringAxleOffsetRepTag, "GPSToNonSteeringAxleOffset");
                ModelUtil.SetVN(ref this.vrGPSToNonSteeringAxleOffset, value);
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
                return ModelUtil.CreateVN(this.vrReceiverOffset);
            }
            set {
                ModelUtil.CheckParamNotNull(value, "ReceiverOffset");
                ModelUtil.CheckVNAgainstRepID(value, _receiverOffsetRepTag, "ReceiverOffset");
                ModelUtil.SetVN(ref this.vrReceiverOffset, value);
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
                return ModelUtil.CreateVN(this.vrMachineReceiverVerticalOffset);
            }
            set {
                if ((value != null)) {
                    ModelUtil.CheckVNAgainstRepID(value, _receiverVerticalOffsetRepTag, "ReceiverVerticalOffset");
                }
                ModelUtil.SetVN(ref this.vrMachineReceiverVerticalOffset, value);
            }
        }

        /// <summary>
        /// Non steering axle location 
        /// </summary>
        [DisplayName("Non-Steering Axle Location")]
        [XmlIgnore()]
        public DefinedTypeValue NonSteeringAxleLocation {
            get {
                return ModelUtil.CreateDTV(this.dtNonSteeringAxleLocation);
            }
            set {
                if ((value != null)) {
                    ModelUtil.CheckDTVAgainstRepID(value, _nonSteeringAxleLocationRepTag, "NonSteeringAxleLocation");
                }
                ModelUtil.SetDTV(ref this.dtNonSteeringAxleLocation, value);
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
                ModelUtil.CheckParamNotNull(value, "ConnDistances");
                ModelUtil.SetList<MachineOffsetsConnectionDistance, IConnectionDistance>(ref this._ConnectionDistance, value, new ModelUtil.Creator<IConnectionDistance, MachineOffsetsConnectionDistance>(MachineOffsetsConnectionDistance.Copy));
            }
        }

        // --------------------------------------------------------------------

        internal static void Set(RallaRia.EIC.ModelsImpl.RCD.MachineOffsets dest, RallaRia.EIC.ModelsImpl.RCD.MachineOffsets input) {
            dest._ConnectionDistance = input._ConnectionDistance;
            dest.dtNonSteeringAxleLocation = input.dtNonSteeringAxleLocation;
            dest.vrGPSToNonSteeringAxleOffset = input.vrGPSToNonSteeringAxleOffset;
            dest.vrMachineReceiverVerticalOffset = input.vrMachineReceiverVerticalOffset;
            dest.vrReceiverOffset = input.vrReceiverOffset;
        }

        internal static MachineOffsets Copy(IMachineOffsets source) {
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
            ModelUtil.SetReferences(this.dtNonSteeringAxleLocation);
            ModelUtil.SetReferences(this.vrGPSToNonSteeringAxleOffset);
            ModelUtil.SetReferences(this.vrMachineReceiverVerticalOffset);
            ModelUtil.SetReferences(this.vrReceiverOffset);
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
                errors.Add(ModelUtil.GetKeyValueString(@"IMachineOffsets", String.Format(ModelsImpl.ParamIsNullErrorFmt, @"GPSToNonSteeringAxleOffset")));
                return false;
            }
            if ((this.vrReceiverOffset == null)) {
                errors.Add(ModelUtil.GetKeyValueString(@"IMachineOffsets", String.Format(ModelsImpl.ParamIsNullErrorFmt, @"ReceiverOffset")));
                return false;
            }
            if (!ModelUtil.ValidateReferences(this.GPSToNonSteeringAxleOffset, _gpsToNonSteeringAxleOffsetRepTag)) {
                errors.Add(ModelUtil.GetKeyValueString(@"IMachineOffsets.GPSToNonSteeringAxleOffset", String.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.VariableNumberToString(this.GPSToNonSteeringAxleOffset), ModelUtil.IntegerToString(_gpsToNonSteeringAxleOffsetRepTag))));
                return false;
            }
            if (!ModelUtil.ValidateReferences(this.ReceiverOffset, _receiverOffsetRepTag)) {
                errors.Add(ModelUtil.GetKeyValueString(@"IMachineOffsets.ReceiverOffset", String.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.VariableNumberToString(this.ReceiverOffset), ModelUtil.IntegerToString(_receiverOffsetRepTag))));
            }
            if (((this.vrMachineReceiverVerticalOffset != null) 
                        && !ModelUtil.ValidateReferences(this.ReceiverVerticalOffset, _receiverVerticalOffsetRepTag))) {
                errors.Add(ModelUtil.GetKeyValueString(@"IMachineOffsets.ReceiverVerticalOffset", String.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.VariableNumberToString(this.ReceiverVerticalOffset), ModelUtil.IntegerToString(_receiverVerticalOffsetRepTag))));
            }
            if (((this.dtNonSteeringAxleLocation != null) 
                        && !ModelUtil.ValidateReferences(this.NonSteeringAxleLocation, _nonSteeringAxleLocationRepTag))) {
                errors.Add(ModelUtil.GetKeyValueString(@"IMachineOffsets.NonSteeringAxleLocation", String.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.DefinedTypeValueToString(this.NonSteeringAxleLocation), ModelUtil.IntegerToString(_nonSteeringAxleLocationRepTag))));
            }
            return true;
        }
    }
}
#pragma warning restore 1591
