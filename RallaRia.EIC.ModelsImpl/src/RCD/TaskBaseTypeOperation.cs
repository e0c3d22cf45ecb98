namespace RallaRia.EIC.ModelsImpl.RCD {
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using RallaRia.EIC.Tools.UI.Converters;
    using RallaRia.EIC.Models.RCD.Setup;
    using RallaRia.EIC.Tools;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.TypeConverterAttribute(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
    public class TaskBaseTypeOperation : OperationType, RallaRia.EIC.Models.RCD.Setup.IOperation {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int operationGroupID;
        
        public TaskBaseTypeOperation() {
        }
        
        public TaskBaseTypeOperation(int taskID, int groupID, RallaRia.RepresentationSystem.DefinedTypeValue operationClass) : 
                base(taskID, operationClass) {
            if ((groupID < 0)) {
                throw new System.ArgumentNullException("groupID");
            }
            this.operationGroupID = groupID;
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [DisplayName("Group ID")]
        public int GroupID {
            get {
                return this.operationGroupID;
            }
            set {
                if ((value < 0)) {
                    throw new System.ArgumentOutOfRangeException("GroupID");
                }
                this.operationGroupID = value;
            }
        }
        
        internal static void CopyFieldsFrom(TaskBaseTypeOperation dest, TaskBaseTypeOperation source) {
            OperationType.CopyFieldsFrom(dest, source);
            dest.operationGroupID = source.operationGroupID;
        }
        
        internal static TaskBaseTypeOperation From(IOperation operation) {
            TaskBaseTypeOperation result = new TaskBaseTypeOperation();
            TaskBaseTypeOperation.CopyFieldsFrom(result, ((TaskBaseTypeOperation)(operation)));
            return result;
        }
    }
}
