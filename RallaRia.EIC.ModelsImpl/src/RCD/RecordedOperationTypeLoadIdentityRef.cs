namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    using System.Xml.Serialization;
    using System;
    using System.IO;
    using RallaRia.EIC.Models.RCD;
    using RallaRia.EIC.Models.RCD.Log;
    using RallaRia.EIC.Models.RCD.Setup;
    using System.Collections.Generic;
    using RallaRia.EIC.ModelsImpl.DataModels;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:LogFile")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class RecordedOperationTypeLoadIdentityRef : ILoad, RallaRia.EIC.ModelsImpl.ITargetStreamProcessor {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string idRef;
        [System.Xml.Serialization.XmlIgnore()]
        public Guid ID {
            get {
                if (String.IsNullOrEmpty(idRef)) {
                    return Guid.Empty;
                }
                return new Guid(idRef);
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string Name {
            get {
                if ((IsResolved == false) || _loadFile.LoadName == null) {
                    return "";
                }
                return _loadFile.LoadName.Name;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public int Number {
            get {
                if ((IsResolved == false)) {
                    return 0;
                }
                return _loadFile.LoadNumber;
            }
        }
        
        [System.ComponentModel.DisplayName("Is Resolved?")]
        [System.Xml.Serialization.XmlIgnore()]
        public bool IsResolved {
            get {
                return (_loadFile != null);
            }
        }
        
        [System.ComponentModel.DisplayName("Is Totals Load?")]
        [System.Xml.Serialization.XmlIgnore()]
        public bool IsTotalsLoad {
            get {
                return true;
            }
        }
        
        [System.ComponentModel.DisplayName("Crop Season")]
        [System.Xml.Serialization.XmlIgnore()]
        public int CropSeason {
            get {
                if ((IsResolved == false)) {
                    return 0;
                }
                return _loadFile.CropSeason;
            }
        }
        
        [System.ComponentModel.DisplayName("Load Name ID")]
        [System.Xml.Serialization.XmlIgnore()]
        public System.Guid LoadNameID {
            get {
                if ((IsResolved == false)) {
                    return Guid.Empty;
                }
                return _loadFile.LoadNameID;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.DisplayName("Load Name")]
        [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IUserDefinedTypeInstance LoadName {
            get {
                if ((IsResolved == false)) {
                    return null;
                }
                return _loadFile.LoadName;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.DisplayName("Load Destination ID")]
        public System.Guid LoadDestinationID {
            get {
                if ((IsResolved == false)) {
                    return Guid.Empty;
                }
                return _loadFile.LoadDestinationID;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.DisplayName("Load Destination")]
        [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IUserDefinedTypeInstance LoadDestination {
            get {
                if ((IsResolved == false)) {
                    return null;
                }
                return _loadFile.LoadDestination;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISetup Setup {
            get {
                if ((IsResolved == false)) {
                    return null;
                }
                return _loadFile.Setup;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.Browsable(false)]
        internal string FdrPath {
            get {
                return _fdrPath;
            }
        }
        
        public void SetReferences() {
            throw new NotSupportedException();
        }
        
        public void SetReferences(string cardPath, RallaRia.EIC.Models.CardModelType cardModelType) {
            SetReferences(cardPath);
        }
        
        public void SetReferences(string cardPath) {
            string fdrName = idRef.ToLower() + ".fdr";
            if ((fdrName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)) {
                return;
            }
            _fdrPath = Path.Combine(cardPath, fdrName);
            if ((File.Exists(_fdrPath) == false)) {
                return;
            }
            using (FileStream fileImport = ModelUtil.CreateImportStream(_fdrPath)) {
                _loadFile =
                (RCDLoadFile)ModelUtil.Deserialize(
                    RCDLoadFile.FileSerializer, fileImport);
                if ((_loadFile != null)) {
                    _loadFile.SetReferences();
                }
            }
        }
        
        public bool ValidateReferences(System.Collections.Generic.ICollection<string> errors) {
            return true;
        }
        
        string _fdrPath = "";
        private RCDLoadFile _loadFile;
    }
}
