using System;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Resources;
using System.IO;
using System.Configuration;
using RallaRia.Core.Util;

namespace RallaRia.RepresentationSystem
{
    // <summary>
    // RepresentationManager is a singleton class responsible for loading all pertinant locale specific
    // formatting information for all representation types exposed through the RepresentationSystem.
    // It also provides access to the change informaion of the representation data.  This data can be used
    /// to validate representation changes before it is serialized.
    /// </summary> 
    public sealed class RepresentationManager : ILoadable
    {
        //default name space
        public const string DefaultNameSpace = "urn:schemas-rallaria-com:Representation";
        //namespace prefix name
        public const string NameSpacePrefix = "ns";
        //singleton reference
        private static volatile RepresentationManager instance = null;
        //singleton syncronization object
        private static object padlock = new object();
        //changed flag for all representations
        public static bool Changed = false;

        //private ref to RepresentationCollection
        private RepresentationCollection _representationCollection = null;
        //private ref to XML document container
        private XmlDocument _xmlDoc = null;
        //XML name space manager
        private XmlNamespaceManager _nsManager = null;
        
        //supported schema version
        private static Version _supportedSchemaVersion = new Version(3, 0);
        //supported content version
        private static Version _supportedContentVersion = new Version(5, 0);
        //schema version of this implementation
        private Version _schemaVersion = null;
        //content version of this implementation
        private Version _contentVersion = null;
        //locale for this implementation
        private string _locale = string.Empty;
        //file path for XML representation data.  only valid for XML load methods
        private string _filePath = string.Empty;

        //enum to represent supported load methods
        private enum _loadMethods 
        {
             /// <summary>
             /// The value read from the ID key of the config section is compared against this
             /// member, so 0 selects loading from an XML file.
             /// </summary>
             enmLoadXML = 0
        }

        //private contructor because this is a singleton class
        private RepresentationManager()
        {
            //initialize the representation collection
            _representationCollection = new RepresentationCollection(100);
            //now back to initialization
            Initialize();
        }

        // <summary>
        // Singleton Intance property
        /// </summary>
        public static RepresentationManager Instance
        {
            get
            {
                //thread safe check for null instance
                if (instance == null)
                {
                    //lock the section
                    lock (padlock)
                    {
                        //check the instance again
                        if (instance == null)
                        {
                            //should never be null unless there is a critical error
                            instance = new RepresentationManager();
                        }
                    }
                }
                //return the instance
                return instance;
            }
        }

        // <summary>
        // Tells whether the representation is per area rate representation.
        // </summary>
        // <param name="representation">Representation to be tested.</param>
        // <returns>True if representation is per area rate.</returns>
        public static bool IsPerAreaRate(Representation representation)
        {
            if (representation is VariableRepresentation == false)
            {
                // Defined representations and null both fail the type test, so neither can be a
                // per-area rate.
                return false;
            }

            // Only a VariableRepresentation has a unit type; for it, a per-area rate is recognised
            // solely by its unit type domain ID ending in "PerArea", matched case sensitively.
            return ((VariableRepresentation)representation).UnitType.DomainID.EndsWith("PerArea");
        }

        //takes a rate representation and returns the total representation
        //(volume per length(area)(time) returns a volume representation)
        public static VariableRepresentation TranslateRateToTotal(VariableRepresentation representation)
        {
            // Any domain tag not listed in the switch comes back unchanged, so a representation
            // that is already a total maps to itself.
            VariableRepresentation ret = representation;

            //map the rate domain tag to the domain tag of its total
            switch (representation.DomainTag)
            {
                case 31 :
                    // Each target is looked up by domain tag in the shared catalogue, and the as
                    // cast yields null when that tag holds something other than a
                    // VariableRepresentation.
                    ret = Instance.Representations[69] as VariableRepresentation;
                    break;
                case 32 :
                    ret = Instance.Representations[68] as VariableRepresentation;
                    break;
                case 37 :
                    ret = Instance.Representations[103] as VariableRepresentation;
                    break;
                case 39 :
                    ret = Instance.Representations[104] as VariableRepresentation;
                    break;
                case 35 :
                    ret = Instance.Representations[105] as VariableRepresentation;
                    break;
                case 41 :
                    ret = Instance.Representations[102] as VariableRepresentation;
                    break;
                case 43 :
                    ret = Instance.Representations[101] as VariableRepresentation;
                    break;
                case 44 :
                // Several rate tags share one total, so tags 44 through 47 all map to the same
                // representation as tag 32.
                case 45 :
                case 46 :
                case 47 :
                    ret = Instance.Representations[68] as VariableRepresentation;
                    break;
                case 48 :
                case 49 :
                case 50 :
                case 51 :
                    ret = Instance.Representations[69] as VariableRepresentation;
                    break;
                case 54 :
                case 55 :
                case 56 :
                case 57 :
                    ret = Instance.Representations[71] as VariableRepresentation;
                    break;
                case 58 :
                case 59 :
                case 60 :
                case 61 :
                    ret = Instance.Representations[70] as VariableRepresentation;
                    break;
            }
            return ret;
        }

        //returns the representation collection object
        public RepresentationCollection Representations
        {
            get 
            {
                return _representationCollection;
            }
            set
            {
                _representationCollection = value;
            }
        }

        //locale of manager
        public string Locale
        {
            get
            {
                return _locale;
            }
            set
            {
                // The locale must be stored before Load runs, because the reload with true only
                // refreshes localized text on representations that already exist and reads the new
                // locale from this field.
                _locale = value;
                //load in the new locale
                Load(true);
            }
        }

        //returns the schema version
        public string SchemaVersion
        {
            get
            {
                return string.Format("{0}.{1}", SchemaVersionMajor, SchemaVersionMinor);
            }
        }

        //returns the content version
        public string ContentVersion
        {
            get
            {
                return string.Format("{0}.{1}", this.ContentVersionMajor, this.ContentVersionMinor);
            }
        }

        //returns the schema major version
        public int SchemaVersionMajor
        {
            get
            {
                return _schemaVersion.Major;
            }
        }

        //returns the schema minor version
        public int SchemaVersionMinor
        {
            get
            {
                return _schemaVersion.Minor;
            }
        }

        //returns the content major version
        public int ContentVersionMajor
        {
            get
            {
                return _contentVersion.Major;
            }
        }

        //returns the content minor version
        public int ContentVersionMinor
        {
            get
            {
                return _contentVersion.Minor;
            }
        }

        //XML contents
        public XmlDocument XmlContents
        {
            get { return _xmlDoc; }
        }

        //byte casted XML content
        public byte[] RepresentationSystemContentBytes
        {
            get
            {
                // The resource holds compressed bytes, so it must be decompressed before it can be
                // decoded as UTF-8 text.
                byte[] inByte = RallaRia.RepresentationSystem.Strings.RepresentationSystemContent;
                //unzip the contents
                byte[] outByte = StreamUtil.Decompress(inByte);
                //send it back
                return outByte;
            }
        }

        //xml as a string value
        public string RepresentationSystemContent
        {
            get
            {
                return System.Text.Encoding.UTF8.GetString(RepresentationSystemContentBytes);
            }
        }

        //byte content of Schema
        public byte[] RepresentationSystemSchemaBytes
        {
            get
            {
                byte[] inByte = RallaRia.RepresentationSystem.Strings.RepresentationSystemSchema;
                //unzip the contents
                byte[] outByte = StreamUtil.Decompress(inByte);
                //send it back
                return outByte;
            }
        }

        //schema as a string value
        public string RepresentationSystemSchema
        {
            get
            {
                return System.Text.Encoding.UTF8.GetString(RepresentationSystemSchemaBytes);
            }
        }

        //byte content of Schema
        public byte[] RepresentationUseSchemaBytes
        {
            get
            {
                byte[] inByte = RallaRia.RepresentationSystem.Strings.RepresentationUseSchema;
                //unzip the contents
                byte[] outByte = StreamUtil.Decompress(inByte);
                //send it back
                return outByte;
            }
        }

        //schema as a string value
        public string RepresentationUseSchema
        {
            get
            {
                return System.Text.Encoding.UTF8.GetString(RepresentationUseSchemaBytes);
            }
        }

        //initialze the class
        private void Initialize()
        {
            //set the default culture locale
            _locale = CultureInfo.CurrentCulture.Name;
            //Read the config file to determin how to load the representation system.
            ReadConfig();
        }

        /// <summary>
        /// Without a config section the compressed XML embedded in the assembly is loaded, and the
        /// file path stays empty.
        /// </summary>
        private void ReadConfig()
        {
            //retrive the configuration data
            IDictionary config =
                (IDictionary)System.Configuration.ConfigurationManager.GetSection(
                "RepresentationSystemLoadMethod");

            //check if config is valid
            if (config != null)
            {
                //get the load method
                int methodID = XmlConvert.ToInt32((string)config["ID"]);

                //determine the way to load the representation manger
                switch (methodID)
                {
                    //XML path method
                    case (int)_loadMethods.enmLoadXML:
                        //get the data from the config
                        string fileName = (string)config["FileName"];
                        // Path.Combine throws on a null argument, so the section must carry both
                        // FileName and FileDir whenever the ID is 0.
                        string fileDir = (string)config["FileDir"];
                        //set the property
                        _filePath = Path.Combine(fileDir, fileName);

                        //need to determine if this is a relative path or not
                        if (!Path.IsPathRooted(_filePath))
                        {
                            //if it is not fully qualified it needs to be relative 
                            //to the application
                            _filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _filePath);
                        }
                        //create the document object
                        _xmlDoc = new XmlDocument();
                        //do not resolve external entities
                        _xmlDoc.XmlResolver = null;
                        //load the document
                        _xmlDoc.Load(_filePath);
                        //create a new name space manager
                        _nsManager = new XmlNamespaceManager(_xmlDoc.NameTable);
                        //add the namespaces
                        _nsManager.AddNamespace(NameSpacePrefix, DefaultNameSpace);
                        //initialize the representation system
                        Load(false);
                        // The file path is kept only on this route, and Save writes back to disk
                        // only when it is set; documents loaded from the embedded resource are
                        // updated in memory only.
                        break;
                    // Any other ID leaves the document null, so the first Load or Save after that
                    // fails on the null document.
                    default:
                        //not implemented
                        break;
                }
            }
            //in the event no config section was found default to embedded xml load
            else
            {
                //no config section was found so default to XML inline
                //create the document object
                _xmlDoc = new XmlDocument();
                //load the document
                _xmlDoc.LoadXml(this.RepresentationSystemContent);

                //create a new name space manager
                _nsManager = new XmlNamespaceManager(_xmlDoc.NameTable);
                //add the namespaces
                _nsManager.AddNamespace(NameSpacePrefix, DefaultNameSpace);
                //initialize the representation system
                Load(false);
            }
        }

        // <summary>
        // Save the changed Representation system data
        /// </summary>
        public void Save()
        {
            //check if any data was changed
            if (Changed)
            {
                //something changed
                //check all the representation objects and see
                //what has changed
                foreach (Representation representation in this.Representations)
                {
                    //check if this is a variable representation
                    if (representation is VariableRepresentation)
                    {
                        //call save for variable representation type only
                        SaveVariableRepresentation(representation.DomainTag);
                    }
                    else
                    {
                        //this must be a defined representation type
                        //call save for defined type representation only
                        SaveDefinedTypeRepresentation(representation.DomainTag);
                    }
                }
                //increase the minor version number of this instance by one
                IncreaseMinorVersion();
                //save the versioning info
                SaveVersion();
                //turn off the change flag
                Changed = false;
            }
            //check if there is a file path, this should be specified unless the representation
            //data was loaded inline
            if (!string.IsNullOrEmpty(_filePath))
            {
                //save the document
                _xmlDoc.Save(_filePath);
            }
        }

        //save the changes of a defined type representation
        private void SaveDefinedTypeRepresentation(int domainTag)
        {
            //get the representation object
            Representation representation = Representations[domainTag];
            //generate xpath
            string xpath = string.Format(CultureInfo.InvariantCulture,
                "//{0}:Representations/{0}:DefinedTypeRepresentation[@domainID='{1}']",
                NameSpacePrefix, representation.DomainID);

            //select the current node
            XmlNode currentNode = _xmlDoc.DocumentElement.SelectSingleNode(
                xpath, _nsManager);
            //make sure we found it
            if (currentNode != null)
            {
                //update the common name element of the representation
                UpdateDRNameElement(currentNode, representation as DefinedRepresentation);
                //update the enumeration member list
                UpdateEnumerationMemberList(currentNode, representation as DefinedRepresentation);
                //update the list of defined representations
                UpdateDefinedRepresentationList(currentNode, representation as DefinedRepresentation);
            }
        }

        //update the list of enumeration members
        private void UpdateEnumerationMemberList(XmlNode currentNode,
            DefinedRepresentation dr)
        {
            //Create the xpath expression
            string xpath = string.Format(CultureInfo.InvariantCulture, "{0}:DefinedTypeInstance",
                NameSpacePrefix);

            //get the nodes
            XmlNodeList nodes = currentNode.SelectNodes(xpath, _nsManager);

            //process them
            foreach (XmlNode node in nodes)
            {
                // Rows whose domain ID is no longer in the collection are removed here, so
                // deletions land before the new members are appended.
                UpdateThisNode(node, dr);
            }
            //check for any new definedtype instances that need to be added
            ArrayList newEMList = CheckNewMembers(currentNode, dr);

            //check if we have something to process
            if (newEMList.Count > 0)
            {
                //call the function to add new members
                AddEnumerationMemberList(currentNode, newEMList);
            }
        }

        //add a new enumeration member to the representation data for serialization
        private void AddEnumerationMemberList(XmlNode parentNode, ArrayList enumerationMemberList)
        {
            //create work variables
            XmlElement xelDTI;
            XmlElement xelName;
            //spin through the list and add the new member
            foreach (EnumerationMember em in enumerationMemberList)
            {
                //create the new enum
                xelDTI = _xmlDoc.CreateElement("DefinedTypeInstance", DefaultNameSpace);
                //add the attributes
                xelDTI.SetAttribute("domainID", em.DomainID);
                // Convert.ToString uses the current culture; this is harmless for an int tag but
                // differs from the invariant formatting used for the numeric attributes.
                xelDTI.SetAttribute("domainTag", Convert.ToString(em.DomainTag));
                //create the name element
                xelName = _xmlDoc.CreateElement("Name", DefaultNameSpace);
                //add the locale attribute
                xelName.SetAttribute("locale", _locale);
                //add the description attribute
                xelName.SetAttribute("description", em.Description);
                //add the string value
                xelName.InnerText = em.Name;
                //append the child to the parent
                xelDTI.AppendChild(xelName);
                //append the member to the parent
                parentNode.AppendChild(xelDTI);
            }
        }

        //look for any new defined type representations that need to be added to the
        //serialized XML data
        private ArrayList CheckNewMembers(XmlNode parentNode, DefinedRepresentation dr)
        {
            //create a new array list
            ArrayList returnValue = new ArrayList();
            //pull the enumeration member list from the defined representation
            foreach (EnumerationMember em in dr.EnumerationMembers)
            {
                //query to see if it exists in the deserialized XML data
                if (parentNode.SelectSingleNode(string.Format(
                    CultureInfo.InvariantCulture, "{0}:DefinedTypeInstance[@domainID='{1}']",
                    NameSpacePrefix, em.DomainID), _nsManager) == null)
                {
                    //this must be a new member add it to the return list
                    returnValue.Add(em);
                }
            }
            //send back the list of new members (if any exist)
            return returnValue;
        }

        //Update the properties of a single enumeration member
        private void UpdateThisNode(XmlNode thisNode, DefinedRepresentation dr)
        {
            //determine if the member is still in the collection
            if (dr.EnumerationMembers.Contains(thisNode.Attributes["domainID"].Value))
            {
                //pull the enumeration member object from the collection
                EnumerationMember em = dr.EnumerationMembers[thisNode.Attributes["domainID"].Value];

                //locate the name element in the serialized XML data
                XmlNode node = thisNode.SelectSingleNode(string.Format(
                    CultureInfo.InvariantCulture, "{0}:Name[@locale='{1}']",
                    NameSpacePrefix, dr.CurrentLocale), _nsManager);
                //check if node is null
                if (node != null)
                {
                    //node has a value; add the property values from collection
                    //to the serialized data
                    node.Attributes["description"].Value = em.Description;
                    // Only a Name already present for the current locale is overwritten; when the
                    // member has no name in that locale its edits are dropped, not added.
                    node.InnerText = em.Name;
                }
            }
            else
            {
                //remove the node from the serialized data because it no longer exists
                //in the collection
                thisNode.ParentNode.RemoveChild(thisNode);
            }
        }

        //update the list of represenations
        private void UpdateDefinedRepresentationList(XmlNode currentNode, DefinedRepresentation dr)
        {
            //find the list of nodes
            string xpath = string.Format(CultureInfo.InvariantCulture, "{0}:DefinedTypeRepresentationRef",
                NameSpacePrefix);

            //get the nodes
            XmlNodeList nodes = currentNode.SelectNodes(xpath, _nsManager);

            //spin through all the nodes
            //need to remove them because there is no way to pull the domain ids from the node
            //because the attribute is not in this name space.
            foreach (XmlNode node in nodes)
            {
                //remove the node
                node.ParentNode.RemoveChild(node);
            }

            //call to add the new set of attributes
            AddDefinedRepresentationList(currentNode, dr);
        }

        //add a defined type representation list
        private void AddDefinedRepresentationList(XmlNode parentNode, DefinedRepresentation dr)
        {
            //create the new node
            XmlElement xelDtr;
            //spin through the list and process each member
            foreach (DefinedRepresentation definedRepresentation in dr.DefinedRepresentations)
            {
                //create the node
                xelDtr = _xmlDoc.CreateElement("DefinedTypeRepresentationRef", DefaultNameSpace);
                //add the attribute
                xelDtr.SetAttribute("definedTypeRepresentationID", definedRepresentation.DomainID);
                //append the child to the parent
                parentNode.AppendChild(xelDtr);
            }
        }

        //update the common name element
        private void UpdateDRNameElement(XmlNode currentNode, DefinedRepresentation dr)
        {
            //get the name element that needs to be saved
            XmlNode node = currentNode.SelectSingleNode(string.Format(
                CultureInfo.InvariantCulture, "{0}:Name[@locale='{1}']",
                NameSpacePrefix, dr.CurrentLocale), this._nsManager);

            //check was the name found
            if (node != null)
            {
                //node has a value; update it
                node.Attributes["description"].Value = dr.Description;
                // As with members, an edited name or description is saved only if the file already
                // has a Name for the current locale.
                node.InnerText = dr.Name;
            }
        }

        //serialize version information
        private void SaveVersion()
        {
            //find the version node from the data
            XmlNode node = _xmlDoc.DocumentElement.SelectSingleNode(string.Format(
                CultureInfo.InvariantCulture, "//{0}:ContentVersion"
                , NameSpacePrefix), this._nsManager);
            
            //set the version to the repsresentation system
            node.Attributes["major"].Value = ContentVersionMajor.ToString();
            // This throws if the document has no ContentVersion element or it lacks major or
            // minor, but Load would already have failed on such a document.
            node.Attributes["minor"].Value = ContentVersionMinor.ToString();
        }

        //do the actual persistence
        private void SaveVariableRepresentation(int domainTag)
        {
            //get the representation base
            Representation representation = Representations[domainTag];

            //get the data node from the XML tree
            XmlNode currentNode = _xmlDoc.DocumentElement.SelectSingleNode(
                string.Format(CultureInfo.InvariantCulture,
                "//{0}:Representations/{0}:VariableRepresentation[@domainID='{1}']", 
                NameSpacePrefix, representation.DomainID), _nsManager);

            //make sure we found it
            if (currentNode != null)
            {
                //update the variable info
                UpdateAttributes(currentNode, representation as VariableRepresentation);
                //Update the default list
                UpdateDefaultList(currentNode, representation as VariableRepresentation);
                //Update the preference list
                UpdatePreferenceList(currentNode, representation as VariableRepresentation);
                //Update the presentation range
                UpdatePresentationRangeNode(currentNode, representation as VariableRepresentation);
                //Update the name node
                UpdateNameElement(currentNode, representation as VariableRepresentation);
            }
        }

        //helper funtions for setting defaults
        private void AddDefaultList(XmlNode parentNode, VariableRepresentation variableRepresentation)
        {

            //iterate through collectiom
            foreach (UnitOfMeasurePreference uom in variableRepresentation.UnitOfMeasureDefaults)
            {

                //Add a UnitOfMeasureDefault node as a child of parentNode
                XmlElement xeUDefault = _xmlDoc.CreateElement("UnitOfMeasureDefault", DefaultNameSpace);

                // Elements are appended after the old defaults were removed, so defaults end up
                // after any siblings left in place, such as Name or PresentationRange.
                parentNode.AppendChild(xeUDefault);

                //add attributes to our new node
                xeUDefault.SetAttribute("unitOfMeasure", uom.UnitOfMeasure.DomainID);
                // Attributes use invariant culture so that digits and min and max values are
                // written with a dot decimal separator whatever the machine locale is.
                xeUDefault.SetAttribute("digits", uom.DecimalDigits.ToString(CultureInfo.InvariantCulture));
                xeUDefault.SetAttribute("decimal", uom.FractionalDigits.ToString(CultureInfo.InvariantCulture));
                xeUDefault.SetAttribute("unitOfMeasureSystem", uom.UnitOfMeasureSystem.DomainID);

                //create if statement to see if user range is <> valid range
                //if the same then there is no need to save
                double valueMin, valueMax;
                // A range is written only when GetMinMaxRange returns true; otherwise the element
                // carries no minValue or maxValue attributes.
                if (uom.GetMinMaxRange(out valueMin, out valueMax))
                {
                    //add to serialized data
                    xeUDefault.SetAttribute("minValue", valueMin.ToString(CultureInfo.InvariantCulture));
                    xeUDefault.SetAttribute("maxValue", valueMax.ToString(CultureInfo.InvariantCulture));
                }


            }
        }


        //iterate through collection
        private void AddPreferenceList(XmlNode parentNode, VariableRepresentation variableRepresentation)
        {
            //In the DataUseSystem Schema, the UnitOfMeasurePreference elements directly follow the
            //UnitOfMeasureDefault elements.  
            foreach (UnitOfMeasurePreference uom in variableRepresentation.GetPreferenceCollection(false))
            {
                //Add a UnitOfMeasurePreference node as a child of parentNode
                XmlElement xeUPref = _xmlDoc.CreateElement("UnitOfMeasurePreference", DefaultNameSpace);

                // Preferences are appended after the defaults because the update removes and
                // re-adds defaults first; swapping the two update calls would change the element
                // order.
                parentNode.AppendChild(xeUPref);

                //add attributes to our new node
                xeUPref.SetAttribute("unitOfMeasure", uom.UnitOfMeasure.DomainID);
                xeUPref.SetAttribute("digits", uom.DecimalDigits.ToString(CultureInfo.InvariantCulture));
                xeUPref.SetAttribute("decimal", uom.FractionalDigits.ToString(CultureInfo.InvariantCulture));
                xeUPref.SetAttribute("unitOfMeasureSystem", uom.UnitOfMeasureSystem.DomainID);

                // The range attributes follow the same rule as for defaults and are left out when
                // there is no range to store.
                double valueMin, valueMax;
                if (uom.GetMinMaxRange(out valueMin, out valueMax))
                {
                    //add to serialized data
                    xeUPref.SetAttribute("minValue", valueMin.ToString(CultureInfo.InvariantCulture));
                    xeUPref.SetAttribute("maxValue", valueMax.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        //helper to create new presentation node
        private void AddPresentationRangeNode(XmlNode parentNode, double minValue, double maxValue)
        {
            //Add a PresentationRange node to the end of the VariableRepresentation element
            XmlElement xePRange = _xmlDoc.CreateElement("PresentationRange", DefaultNameSpace);

            //append as a child
            parentNode.AppendChild(xePRange);
            //add attributes
            xePRange.SetAttribute("minValue", minValue.ToString(CultureInfo.InvariantCulture));
            // Invariant culture keeps the stored range readable whatever the current culture is
            // when it is parsed back.
            xePRange.SetAttribute("maxValue", maxValue.ToString(CultureInfo.InvariantCulture));
        }


        /// <summary>
        /// The description and name are always overwritten, but prefix, postfix and alternate label
        /// go through UpdateNodeAttribute so that empty values remove the attribute.
        /// </summary>
        private void UpdateNameElement(XmlNode currentNode, VariableRepresentation variableRepresentation)
        {
            //get the name element that needs to be saved
            XmlNode nameElement = currentNode.SelectSingleNode(string.Format(
                CultureInfo.InvariantCulture, "{0}:Name[@locale='{1}']",
                NameSpacePrefix, variableRepresentation.CurrentLocale), _nsManager);

            //check was the name found
            if (nameElement != null)
            {
                //node has a value; update it
                nameElement.Attributes["description"].Value = variableRepresentation.Description;
                nameElement.InnerText = variableRepresentation.Name;
                UpdateNodeAttribute(nameElement, "prefix", variableRepresentation.Prefix);
                UpdateNodeAttribute(nameElement, "postfix", variableRepresentation.Postfix);
                UpdateNodeAttribute(nameElement, "alternateLabel", variableRepresentation.AlternateLabel);
            }
        }

        private static void UpdateNodeAttribute(XmlNode node, string attributeName,
            string attributeSource)
        {
            // A null source leaves the attribute as it is, an empty string removes it, and any
            // other text sets or creates it, so null and empty have different meanings here.
            if (!string.IsNullOrEmpty(attributeName)
                && attributeSource != null)
            {
                // The cast assumes the node is an element, which holds for nodes selected from a
                // Name element.
                XmlElement element = (XmlElement) node;
                if (element.HasAttribute(attributeName))
                {
                    if (attributeSource.Length > 0)
                    {
                        node.Attributes[attributeName].Value = attributeSource;
                    }
                    else
                    {
                        element.RemoveAttribute(attributeName);
                    }
                }
                else if (attributeSource.Length > 0)
                {
                    element.SetAttribute(attributeName, attributeSource);
                }
            }
        }

        //Update the minmax values of the presentation range node
        private void UpdatePresentationRangeNode(XmlNode currentNode, VariableRepresentation variableRepresentation)
        {
            //Update the PresentationNode if it exist else create it
            if (currentNode.SelectSingleNode(string.Format(
                           CultureInfo.InvariantCulture, "{0}:PresentationRange",
                           NameSpacePrefix), this._nsManager) != null)
            {
                //grab the current set node, if any
                XmlNode PNode = currentNode.SelectSingleNode(string.Format(
                           CultureInfo.InvariantCulture, "{0}:PresentationRange",
                           NameSpacePrefix), this._nsManager);

                // An existing range node is updated when a range exists and removed when it does
                // not, so the file never keeps a range the representation no longer has.
                double minValue, maxValue;
                //check if the presentation range is valid
                if (variableRepresentation.GetMinMaxRange(out minValue, out maxValue))
                {
                    //get the current range from the serialized data
                    PNode.Attributes["minValue"].Value = minValue.ToString(CultureInfo.InvariantCulture);
                    PNode.Attributes["maxValue"].Value = maxValue.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    //remove the node because there isn't a current setting.
                    PNode.ParentNode.RemoveChild(PNode);
                }
            }
            else
            {
                // A new range node is added only when a range exists, appended at the end of the
                // representation element.
                double minValue, maxValue;
                //check if the presentation range is valid
                if (variableRepresentation.GetMinMaxRange(out minValue, out maxValue))
                {
                    //call the add representation node
                    AddPresentationRangeNode(currentNode, minValue, maxValue);
                }
            }
        }

        //helper to update the attributes of a variable representation object
        private static void UpdateAttributes(XmlNode currentNode, VariableRepresentation variableRepresentation)
        {

            //update the useThousand attribute
            currentNode.Attributes["useThousandSeparators"].Value = variableRepresentation.ThousandSeparator ?
                "true" : "false";
            
            //set the attributes
            short decimalDigits = 0;
            // These start at zero and are overwritten by GetUnitOfMeasureSpec through the out
            // parameters.
            short fractionalDigits = 0;
            UnitSystem.UnitOfMeasure uom;
            variableRepresentation.GetUnitOfMeasureSpec(out uom, out decimalDigits, out fractionalDigits);

            //add the attributes
            currentNode.Attributes["digits"].Value = decimalDigits.ToString(
                CultureInfo.InvariantCulture);
            currentNode.Attributes["decimal"].Value = fractionalDigits.ToString(
                CultureInfo.InvariantCulture);
            // These attribute indexers throw if the file's element lacks useThousandSeparators,
            // digits, decimal or unitOfMeasure; the file must carry all four.
            currentNode.Attributes["unitOfMeasure"].Value = uom.DomainID;
        }


        //update default units of measures
        private void UpdateDefaultList(XmlNode currentNode, VariableRepresentation variableRepresentation)
        {
            //get any nodes from the serialized representation data
            XmlNodeList nodeList = currentNode.SelectNodes(
                string.Format(CultureInfo.InvariantCulture, "{0}:UnitOfMeasureDefault"
                , NameSpacePrefix), _nsManager);

            //loop through the nodes and remove them, we can not tell
            //which default list was modified from this namespace.
            //to promote know uomdomain id's in this name space there is no way
            //to tell them apart
            //remove nodes
            foreach (XmlNode node in nodeList)
            {
                //remove the node from the list
                currentNode.RemoveChild(node);
            }

            //add back the new list 
            AddDefaultList(currentNode, variableRepresentation);
        }

        //brute force update of preferences
        private void UpdatePreferenceList(XmlNode currentNode, VariableRepresentation variableRepresentation)
        {
            //get any nodes from the serialized representation data
            XmlNodeList nodeList = currentNode.SelectNodes(
                string.Format(CultureInfo.InvariantCulture, "{0}:UnitOfMeasurePreference"
                , NameSpacePrefix), _nsManager);

            //remove the existing list
            foreach (XmlNode node in nodeList)
            {
                //remove them
                node.ParentNode.RemoveChild(node);
            }

            //call to add back the list
            AddPreferenceList(currentNode, variableRepresentation);
        }

        //increase the minor version after a save operation
        private void IncreaseMinorVersion()
        {
            // Only the minor number moves and the major is kept, so 5.3 becomes 5.4 and repeated
            // saves can never cross into a major version that Load would reject.
            _contentVersion = new Version(_contentVersion.Major
                , _contentVersion.Minor + 1);
        }

        //internal add representation to the collection
        private void AddRepresentation(Representation representation)
        {
            if (representation == null)
            {
                throw new ArgumentNullException("representation");
            } 
            // A null argument fails here with the parameter name instead of failing later inside
            // the collection.
            Representations.AddRepresentation(representation);
        }

        //ILoadable typed load method
        public void Load(bool localeDependentOnly)
        {
            //load the schema version
            XmlNode schemaVersionNode = _xmlDoc.GetElementsByTagName("SchemaVersion")[0];
            //pull the attributes
            _schemaVersion = new Version(Convert.ToInt32(schemaVersionNode.Attributes["major"].Value)
                , Convert.ToInt32(schemaVersionNode.Attributes["minor"].Value));
            //check if the data is compatible
            if (!DetermineVersionCompatibility(_supportedSchemaVersion, _schemaVersion))
            {
                // Only the major number is compared, so any minor schema version under a supported
                // major (3.x) loads, and a file with a higher major than 3 is rejected here before
                // any representation is read.
                throw new ApplicationException(string.Format(
                    "RepresentationSystem file schema version is not supported.  Supported Version: {0}, File Version: {1}",
                    _supportedSchemaVersion, _schemaVersion));
            }

            //load the content version
            XmlNode contentVersionNode = _xmlDoc.GetElementsByTagName("ContentVersion")[0];
            //pull the attributes
            _contentVersion = new Version(Convert.ToInt32(contentVersionNode.Attributes["major"].Value)
                , Convert.ToInt32(contentVersionNode.Attributes["minor"].Value));
            //check if the data is compatible
            if (!DetermineVersionCompatibility(_supportedContentVersion, _contentVersion))
            {
                // Content uses the same major-only rule: with 5.0 as the supported version, 5.7
                // loads and 6.0 throws. Save raises only the minor number, so a file saved here
                // stays loadable by this build.
                throw new ApplicationException(string.Format(
                    "RepresentationSystem file content version is not supported.  Supported Version: {0}, File Version: {1}",
                    _supportedContentVersion, _contentVersion));
            }

            //Load the variable representations
            LoadVariableRepresentations(localeDependentOnly);
            //Load the defined representations
            LoadDefinedRepresentations(localeDependentOnly);
        }

        //loads in the variable representations
        private void LoadVariableRepresentations(bool localeDependentOnly)
        {
            //get the VariableRepresentation elements
            XmlNodeList nodeList = _xmlDoc.GetElementsByTagName("VariableRepresentation");

            //make sure there were elements
            if (nodeList.Count <= 0)
            {
                // A document with no VariableRepresentation elements stops loading before any
                // defined representation is read.
                throw new XmlException(string.Format(
                           Strings.XMLMissingElements,
                           "RepresentationManager.Load()", "VariableRepresentation"));
            }

            //check if we are locale specific
            if (localeDependentOnly)
            {
                //spin through the nodes
                foreach (XmlNode node in nodeList)
                {
                    //get the domain tag
                    int domainTag = XmlConvert.ToInt32(node.Attributes["domainTag"].Value);
                    //check if representation is null
                    if (Representations[domainTag] != null)
                    {
                        //need to update existing with any display specific info
                        VariableRepresentation varRepresentation = Representations[domainTag] as VariableRepresentation;
                        //make sure its valid
                        if (varRepresentation != null)
                        {
                            //call the load method to update just the locale dependent info
                            varRepresentation.Load(node as XmlElement, localeDependentOnly);
                        }
                    }
                }
            }
            else
            {
                //spin through the nodes
                foreach (XmlNode node in nodeList)
                {
                    //determine if node is XML Element
                    if (node is XmlElement)
                    {
                        //create the representation
                        VariableRepresentation varRepresentation
                            = new VariableRepresentation(this, node as XmlElement, localeDependentOnly);
                        //call to have the representation loaded in the representation manager
                        AddRepresentation(varRepresentation);
                    }
                }
            }
        }

        //loads in the defined representations
        private void LoadDefinedRepresentations(bool localeDependentOnly)
        {
            //get the DefinedTypeRepresentation elements
            XmlNodeList nodeList = _xmlDoc.GetElementsByTagName("DefinedTypeRepresentation");

            //make sure there were elements
            if (nodeList.Count <= 0)
            {
                // Defined representations are required in the same way; an empty list stops the
                // load.
                throw new XmlException(string.Format(
                           Strings.XMLMissingElements,
                           "RepresentationManager.Load()", "DefinedTypeRepresentation"));
            }

            //check if we are locale specific
            if (localeDependentOnly)
            {
                //spin through the nodes
                foreach (XmlNode node in nodeList)
                {
                    //get the domain tag
                    int domainTag = XmlConvert.ToInt32(node.Attributes["domainTag"].Value);
                    //check if representation is null
                    if (Representations[domainTag] != null)
                    {
                        //need to update existing with any display specific info
                        DefinedRepresentation definedRepresentation = Representations[domainTag] as DefinedRepresentation;
                        //make sure its valid
                        if (definedRepresentation != null)
                        {
                            //call the load method to update just the locale dependent info
                            definedRepresentation.Load(node as XmlElement, localeDependentOnly);
                        }
                    }
                }
            }
            else
            {
                //spin through the nodes
                foreach (XmlNode node in nodeList)
                {
                    //determine if node is XML Element
                    if (node is XmlElement)
                    {
                        //create the representation
                        DefinedRepresentation definedRepresentation
                            = new DefinedRepresentation(this, node as XmlElement, localeDependentOnly);
                        //call to have the representation loaded in the representation manager
                        AddRepresentation(definedRepresentation);
                    }
                }
            }
        }

        //versioning
        private static bool DetermineVersionCompatibility(Version supportedVersion, Version resourceVersion)
        {
            try
            {
                //convert the major versions to compare and return the results.
                int supported = Convert.ToInt32(supportedVersion.Major);
                int resource = Convert.ToInt32(resourceVersion.Major);
                //return if the resource is <= the supported
                return supported >= resource;
            }
            catch (FormatException)
            {
                // A failed conversion is treated as incompatible, so Load throws the version
                // exception rather than letting the conversion error escape.
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
        }
    }
}
