namespace RallaRia.EquipmentInterface.RCD.Common {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(@"RallaRia.EquipmentInterface.RCD.Common.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Each SourceApp node must have a valid ApplicationGUID..
        /// </summary>
        internal static string applicationGUIDRequired {
            get {
                return ResourceManager.GetString("applicationGUIDRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Each SourceApp node must have a valid ApplicationName..
        /// </summary>
        internal static string applicationNameRequired {
            get {
                return ResourceManager.GetString("applicationNameRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Each SourceApp node must have a valid ApplicationNode..
        /// </summary>
        internal static string applicationNodeRequired {
            get {
                return ResourceManager.GetString("applicationNodeRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Build property is required..
        /// </summary>
        internal static string buildPropertyRequired {
            get {
                return ResourceManager.GetString("buildPropertyRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Each Column node must have a valid ERID..
        /// </summary>
        internal static string eridProperty {
            get {
                return ResourceManager.GetString("eridProperty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FileSchemaContentVersion node is required..
        /// </summary>
        internal static string FileSchemaContentVersionRequired {
            get {
                return ResourceManager.GetString("FileSchemaContentVersionRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Each Task node must have a valid ID..
        /// </summary>
        internal static string IDProperty {
            get {
                return ResourceManager.GetString("IDProperty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Each Task node must have a valid ID..
        /// </summary>
        internal static string IDRequiredBySchema {
            get {
                return ResourceManager.GetString("IDRequiredBySchema", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Each File node must have a valid Last Modified date..
        /// </summary>
        internal static string lastModifiedProperty {
            get {
                return ResourceManager.GetString("lastModifiedProperty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Each File node must have a valid Length..
        /// </summary>
        internal static string lengthProperty {
            get {
                return ResourceManager.GetString("lengthProperty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The downloaded string does not contain a defined enumeration value..
        /// </summary>
        internal static string MissingDefinedEnumerationValue {
            get {
                return ResourceManager.GetString("MissingDefinedEnumerationValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The downloaded string does not contain a defined representation class..
        /// </summary>
        internal static string MissingDefinedRepresentation {
            get {
                return ResourceManager.GetString("MissingDefinedRepresentation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FileSchemaContentVersion node is required..
        /// </summary>
        internal static string MissingFileSchemaContentVersion {
            get {
                return ResourceManager.GetString("MissingFileSchemaContentVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RepresentationSystemVersion node is required..
        /// </summary>
        internal static string MissingRepresentationSystemVersion {
            get {
                return ResourceManager.GetString("MissingRepresentationSystemVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UnitOfMeasureVersion node is required..
        /// </summary>
        internal static string MissingUnitOfMeasureVersion {
            get {
                return ResourceManager.GetString("MissingUnitOfMeasureVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Each LoggedData or Connector node must have a Name..
        /// </summary>
        internal static string nameProperty {
            get {
                return ResourceManager.GetString("nameProperty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The object could not be created because it is not present in the downloaded string..
        /// </summary>
        internal static string objectNotFound {
            get {
                return ResourceManager.GetString("objectNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RepresentationSystemVersion node is required..
        /// </summary>
        internal static string RepresentationSystemVersionRequired {
            get {
                return ResourceManager.GetString("RepresentationSystemVersionRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Revision property is required..
        /// </summary>
        internal static string revisionPropertyRequired {
            get {
                return ResourceManager.GetString("revisionPropertyRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Session is required..
        /// </summary>
        internal static string sessionRequired {
            get {
                return ResourceManager.GetString("sessionRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Each ConnectorSet node must have a SourceNode..
        /// </summary>
        internal static string sourceNodeProperty {
            get {
                return ResourceManager.GetString("sourceNodeProperty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UnitOfMeasureVersion node is required..
        /// </summary>
        internal static string UnitOfMeasureVersionRequired {
            get {
                return ResourceManager.GetString("UnitOfMeasureVersionRequired", resourceCulture);
            }
        }
    }
}
