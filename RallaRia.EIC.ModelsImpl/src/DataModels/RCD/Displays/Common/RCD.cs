using RallaRia.RepresentationReference;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.RepresentationSystem;
using System.Xml.Serialization;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    public class TaskBaseTypeOperation : OperationType, IOperation, ILocalEntity {

        [XmlAttribute]
        public int operationGroupID;

        public TaskBaseTypeOperation() {
        }

        public TaskBaseTypeOperation(int taskID, int groupID, DefinedTypeValue operationClass) : base(taskID, operationClass) {
            if (groupID < 0) {
                throw new ArgumentNullException("groupID");
            }
            operationGroupID = groupID;
        }

        [XmlIgnore]
        public int GroupID {
            get { return operationGroupID; }
            set {
                if (value < 0) {
                    throw new ArgumentOutOfRangeException("value");
                }
                operationGroupID = value;
            }
        }

        internal static TaskBaseTypeOperation Create(IOperation entity) {
            if ((entity as TaskBaseTypeOperation) == null) {
                return ModelUtil.CreateShallowCopy<TaskBaseTypeOperation>(entity);
            }
            return (TaskBaseTypeOperation) ((TaskBaseTypeOperation) entity).MemberwiseClone();
        }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    public class OperationTypeDtOperationClass : DefinedTypeRepresentationValue {
    }

    [XmlRoot("DefinedTypeRepresentationValue", Namespace="urn:schemas-rallaria-com:Representation", IsNullable=false)]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="urn:schemas-rallaria-com:Representation")]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    public class DefinedTypeRepresentationValue1 {

        [XmlAttribute]
        public string value;

        [XmlAttribute]
        public string definedTypeRepresentation;
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    public class OperationTypeProductUse : IEntityProcessor {

        [XmlElement("ProductRef", typeof(EntityReplicationRefType))]
        [XmlElement("ProductInfo", typeof(OperationTypeProductUseProductInfo))]
        public object _Item;
        
        private Guid _productId;
        private IProductInfo _productInfo;

        [XmlIgnore]
        public bool HasProductID {
            get { return ProductID != Guid.Empty; }
        }

        [XmlIgnore]
        public Guid ProductID {

            get { return _productId; }

            set {
                _productId = value;
                _Item = new EntityReplicationRefType();
                ((EntityReplicationRefType)_Item).eridRef = ModelUtil.ConvertGuid(value);
                _productInfo = null;
            }
        }

        [XmlIgnore]
        public bool HasProductInfo {
            get { return ProductInfo != null; }
        }

        [XmlIgnore]
        public IProductInfo ProductInfo {

            get { return _productInfo; }

            set {
                ModelUtil.VerifyNotNull(value, "ProductInfo");
                _productInfo = value;
                _Item = value;
                _productId = Guid.Empty;
            }
        }

        public void SetReferences() {
            if (_Item is OperationTypeProductUseProductInfo) {
                _productInfo = (OperationTypeProductUseProductInfo)_Item;
            }
            else if (_Item is EntityReplicationRefType) {
                _productId = new Guid(((EntityReplicationRefType)_Item).eridRef);
            }
        }

        public bool ValidateReferences(ICollection<string> errors) {

            if (_Item is OperationTypeProductUseProductInfo) {
                ModelUtil.ValidateReferences((OperationTypeProductUseProductInfo)_productInfo, errors);   
            }
            return errors.Count == 0;
        }
     }
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    public class OperationTypeProductUseProductInfo : IProductInfo, IEntityProcessor {
        private ProductVerifier _productVerifier;
        private ProductVerifier _cropVarietyVerifier;

        [XmlElement("RowRange")]
        public OperationTypeProductUseProductInfoRowRange[] _RowRange;

        [XmlIgnore]
        public Guid ProductID {
            get { return new Guid(eridRef); }
            set { eridRef = value.ToString(); }
        }

        [XmlIgnore]
        public IList<IOperationRowRange> RowRange {
            get { return ModelUtil.CreateReadOnlyList<IOperationRowRange>(_RowRange); }
            set {
                ModelUtil.VerifyNotNull(value, "RowRange");
                ModelUtil.CopyToArray(ref _RowRange, value, 
                    OperationTypeProductUseProductInfoRowRange.Create, false);
            }
        }

        [XmlAttribute]
        public string eridRef;

        [XmlAttribute]
        public byte color;

        [XmlIgnore]
        public RcdColor MapColor {
            get { return RcdColorTable.GetColor(color); }
            set {
                if (!RcdColorTable.VarietyColorIndexes.Contains(value.ColorIndex)) {
                    throw new ArgumentOutOfRangeException(Strings.InvalidVarietyColorSpecifiedError);
                }

                color = value.ColorIndex;
            }
        }

        [XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        internal ProductVerifier ProductVerifier {
            get { return _productVerifier; }
            set { _productVerifier = value; }
        }

        internal ProductVerifier CropVarietyVerifier {
            get { return _cropVarietyVerifier; }
            set { _cropVarietyVerifier = value; }
        }

        public void SetReferences() {
            throw new NotSupportedException();
        }

        public bool ValidateReferences(ICollection<string> errors) {

            Guid productId = ProductID;
            if (productId != Guid.Empty && ProductChemicalOrFertilizer(productId)) {
               errors.Add(ModelUtil.FormValidationError("IProductUseProductInfo",
                   "Chemical/Fertilizer is not supported as a product reference."));
            }
            else if (productId != Guid.Empty && !CropVarietyExists(productId)) {
               errors.Add(ModelUtil.FormValidationError("IProductUseProductInfo",
                   string.Format("Missing crop variety in setup with ID of {0}.", productId)));
            }

            return errors.Count == 0;
        }

        private bool ProductChemicalOrFertilizer(Guid productId) {
            if (_productVerifier == null) { return false; }

            return _productVerifier(productId);
        }

        private bool CropVarietyExists(Guid productId) {
            if (_cropVarietyVerifier == null) { return false; }

            return _cropVarietyVerifier(productId);
        }
    }
}
