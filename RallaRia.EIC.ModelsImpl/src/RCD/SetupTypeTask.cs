using System.Diagnostics.CodeAnalysis;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models;
using System.ComponentModel;
using RallaRia.EIC.ModelsImpl.DataModels;
using System.Xml.Serialization;
using RallaRia.EIC.Tools.UI;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models;
using System.ComponentModel;
using RallaRia.EIC.ModelsImpl.Licensing;


namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.TypeConverterAttribute(typeof(global::RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter))]	
    [System.SerializableAttribute()]
    public class SetupTypeTask : TaskBaseType, ITask {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DefaultValue(true)]
        public bool active;
        public SetupTypeTask(Guid id, Guid hostID, LicensedFeatures licensedFeatures)
            : base(id, hostID, licensedFeatures)
        {
            active = true;
        }

        public SetupTypeTask()
        {
            active = true;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore()]
        public bool Active {
            get {
                return this.active;
            }
            set {
                this.active = value;
                this.SignalChange();
            }
        }
        
        internal static void Set(SetupTypeTask toSet, SetupTypeTask toCopy)
        {
            ModelUtil.CopyFields<TaskBaseType>(toSet , toCopy);

            toSet.active = toCopy.active;
        }

        internal static SetupTypeTask Create(ITask item )
        {
            SetupTypeTask created = new SetupTypeTask();
            SetupTypeTask.Set(created, (SetupTypeTask)item);
            return created;
        }
    }
}
