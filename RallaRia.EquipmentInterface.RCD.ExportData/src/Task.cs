/*
 * Defines the shared content of a task and the Task element that wraps it for setup export.
 * TaskBase writes and reads the machine, implement and operator references, the operations and the
 * comment, but opens no XML element of its own. Task opens the Task element, adds the active flag
 * and passes the rest to TaskBase. References are written as eridRef attributes; when read, they
 * are resolved through the owning Setup's reference data or by finding the referenced element in
 * the document, so SchemaParent must be set before deserializing. Validation gathers messages from
 * the base entity, the referenced machine, operator and implements, and the operations.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	/// <summary>
	/// Summary description for TaskBase.
	/// </summary>
	[Serializable]
	public class TaskBase : NamedEntityReplication, ICustomSerializable, IValidate
	{
        #region Constructors

        public TaskBase()
        {
        }

        public TaskBase(string name, DateTime lastModified, Guid sourceNode)
            : base(name, lastModified, sourceNode)
        {
        }


	    public TaskBase(string name, Guid erid, DateTime lastModified, Guid sourceNode)
            : base(name, erid, lastModified, sourceNode)
        {
        }

        /// <summary>
        /// These constructors assign through the property setters, so the comment passes through
        /// StringValidation.MakeValidStringAttribute.
        /// </summary>
        public TaskBase(string name, DateTime lastModified, Guid sourceNode, string comment,
                        Machine machine, Operator operatorDetails)
            : base(name, lastModified, sourceNode)
        {
            Comment = comment;
            Machine = machine;
            Operator = operatorDetails;
        }

        public TaskBase(string name, Guid erid, DateTime lastModified, Guid sourceNode,
             string comment, Machine machine, Operator operatorDetails)
            : base(name, erid, lastModified, sourceNode)
        {
            Comment = comment;
            Machine = machine;
            Operator = operatorDetails;
        }
		#endregion

		#region Public Properties

        private string _comment = string.Empty;
		public string Comment
		{
            get{return _comment;}
            set{_comment = StringValidation.MakeValidStringAttribute(value);}
        }


        private Machine _machine;
        public Machine Machine
        {
            get { return _machine; }
            set { _machine = value; }
        }


        private Operator _operator;
        public Operator Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }


        /// <summary>
        /// Created with the task and exposed without setters; DeSerialize appends to these lists.
        /// </summary>
        private ImplementCollection _implements = new ImplementCollection();
        public ImplementCollection Implements
        {
            get { return _implements; }
        }


        private OperationCollection _operations = new OperationCollection();
        public OperationCollection Operations
		{
            get{return _operations;}
        }


		
        /// <summary>
        /// The owning setup; the Find methods read and extend its reference data and its Machines,
        /// Implements and Operators lists.
        /// </summary>
        private Setup _schemaParent;
        public Setup SchemaParent
        {
            get { return _schemaParent; }
            set
            {
                ParamUtils.AuditObjectNull("SchemaParent", value);
                _schemaParent = value;
            }
        }
		#endregion
        
        #region ICustomSerializable Members

        #region Serialize

        /// <summary>
        /// Serializes a Task object to an XmlWriter.  The serialization is
        /// specified by the version. 
        /// </summary>
        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            // No start element is written here, so the caller must already have one open, as
            // Task.Serialize does, for the output to land inside it. The children are written in
            // this order: machine, implements, operator, operations, comment.
            base.Serialize(xmlWriter, versionInfo);


            // Only references are written here, each as an eridRef attribute that holds the braced
            // "B" form of the Guid; the referenced objects themselves are not written by this
            // method.
            if (_machine != null)
            {
                xmlWriter.WriteStartElement("MachineRef", Strings.SetupNamespaceUri);
                RcdSerialize.WriteAttribute(xmlWriter, "eridRef", _machine.Erid.ToString("B"));
                xmlWriter.WriteEndElement();
            }
            foreach( Implement implement in Implements )
            {
                xmlWriter.WriteStartElement("ImplementRef", Strings.SetupNamespaceUri);
                RcdSerialize.WriteAttribute(xmlWriter, "eridRef", implement.Erid.ToString("B"));
                xmlWriter.WriteEndElement();
            }
            if( _operator != null )
            {
                xmlWriter.WriteStartElement("OperatorRef", Strings.SetupNamespaceUri);
                RcdSerialize.WriteAttribute(xmlWriter, "eridRef", _operator.Erid.ToString("B"));
                xmlWriter.WriteEndElement();
            }
            foreach (Operation operation in Operations)
            {
                operation.Serialize(xmlWriter,versionInfo);
            }
            // An empty comment produces no Comment element, and DeSerialize then leaves Comment at
            // its empty default.
            if (_comment != string.Empty)
            {
                xmlWriter.WriteStartElement("Comment", Strings.SetupNamespaceUri);
                xmlWriter.WriteString(_comment);
                xmlWriter.WriteEndElement();
            }
            
        }

        #endregion

        #region DeSerialize

        /// <summary>
        /// DeSerializes a Task element to a Task object.
        /// </summary>
        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            base.DeSerialize(xpathNavigator, versionInfo);

            // Children may come in any order. A later MachineRef or OperatorRef replaces an
            // earlier one, while implements and operations accumulate. MoveToParent puts the
            // navigator back on the task element for the caller.
            if( xpathNavigator.MoveToFirstChild())
            {
                do
                {
                    switch (xpathNavigator.LocalName)
                    {
                        case "MachineRef":
                            _machine = FindTaskMachine(xpathNavigator, versionInfo);
                            break;
                        case "ImplementRef":
                            Implement implement = FindTaskImplement(xpathNavigator, versionInfo);
                            // If the referenced implement cannot be found, the finder returns null
                            // and nothing is added to Implements.
                            if (implement != null)
                            {
                                Implements.Add(implement);
                            }
                            break;
                        case "OperatorRef":
                            _operator = FindTaskOperator(xpathNavigator, versionInfo);
                            break;
                        case "Operation":
                            Operation operation = new Operation();
                            operation.SchemaParent = this;
                            operation.DeSerialize(xpathNavigator, versionInfo);
                            Operations.Add(operation);
                            break;
                        case "Comment":
                            // This goes through the setter, so the element text passes through
                            // MakeValidStringAttribute.
                            Comment = xpathNavigator.Value;
                            break;
                    }
                } 
                while (xpathNavigator.MoveToNext());
                xpathNavigator.MoveToParent();
            }   
        }

        /// <summary>
        /// Resolves a MachineRef element to a Machine. A machine already in the Setup's reference
        /// data is returned from there. Otherwise the element whose erid matches is found in the
        /// document, read, added to Setup.Machines if absent and registered, so a second task that
        /// references the same erid gets the cached object. Returns null when neither path finds
        /// it.
        /// </summary>
        private Machine FindTaskMachine(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            Machine machine = null;
            string eridRef = xpathNavigator.GetAttribute("eridRef", string.Empty);
            // eridRef is required: an absent attribute yields an empty string, which the Guid
            // constructor rejects with FormatException.
            Guid erid = new Guid(eridRef);
            object referenceData;
            if (!SchemaParent.ContainsReferenceData(erid, out referenceData, typeof(Machine)))
            {
                XPathNodeIterator matchingNodesIterator = RcdSerialize.NavigateTo(xpathNavigator, string.Format(CultureInfo.CurrentCulture, Strings.EridXPathQuery, eridRef));
                if (matchingNodesIterator != null)
                {
                    matchingNodesIterator.MoveNext();
                    // The comparison ignores case, so a reference written in upper-case hex still
                    // matches an erid attribute in lower case.
                    if (string.Compare(matchingNodesIterator.Current.GetAttribute("erid", string.Empty), eridRef, true, CultureInfo.InvariantCulture) == 0)
                    {
                        machine = new Machine();
                        machine.DeSerialize(matchingNodesIterator.Current, versionInfo);
                        if (!SchemaParent.Machines.Contains(machine))
                        {
                            SchemaParent.Machines.Add(machine);
                        }
                        SchemaParent.AddReferenceData(machine.Erid, machine);
                    }
                }
            }
            else
            {
                machine = referenceData as Machine;
            }
            return machine;
        }

        /// <summary>
        /// Uses the same lookup as FindTaskMachine for an ImplementRef, with Setup.Implements as
        /// the list; DeSerialize skips a null result.
        /// </summary>
        private Implement FindTaskImplement(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            Implement implement = null;
            string eridRef = xpathNavigator.GetAttribute("eridRef", string.Empty);
            Guid erid = new Guid(eridRef);
            object referenceData;
            if (!SchemaParent.ContainsReferenceData(erid, out referenceData, typeof(Implement)))
            {
                XPathNodeIterator matchingNodesIterator = RcdSerialize.NavigateTo(xpathNavigator, string.Format(CultureInfo.CurrentCulture, Strings.EridXPathQuery, eridRef));
                if (matchingNodesIterator != null)
                {
                    matchingNodesIterator.MoveNext();
                    if (string.Compare(matchingNodesIterator.Current.GetAttribute("erid", string.Empty), eridRef, true, CultureInfo.InvariantCulture) == 0)
                    {
                        implement = new Implement();
                        implement.DeSerialize(matchingNodesIterator.Current, versionInfo);
                        if (!SchemaParent.Implements.Contains(implement))
                        {
                            SchemaParent.Implements.Add(implement);
                        }
                        SchemaParent.AddReferenceData(implement.Erid, implement);
                    }
                }
            }
            else
            {
                implement = referenceData as Implement;
            }
            return implement;
        }

        /// <summary>
        /// Uses the same lookup as FindTaskMachine for an OperatorRef, with Setup.Operators as the
        /// list.
        /// </summary>
        private Operator FindTaskOperator(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            Operator operatorDetails = null;
            string eridRef = xpathNavigator.GetAttribute("eridRef", string.Empty);
            Guid erid = new Guid(eridRef);
            object referenceData;
            if (!SchemaParent.ContainsReferenceData(erid, out referenceData, typeof(Operator)))
            {
                XPathNodeIterator matchingNodesIterator = RcdSerialize.NavigateTo(xpathNavigator, string.Format(CultureInfo.CurrentCulture, Strings.EridXPathQuery, eridRef));
                if (matchingNodesIterator != null)
                {
                    matchingNodesIterator.MoveNext();
                    if (string.Compare(matchingNodesIterator.Current.GetAttribute("erid", string.Empty), eridRef, true, CultureInfo.InvariantCulture) == 0)
                    {
                        operatorDetails = new Operator();
                        operatorDetails.DeSerialize(matchingNodesIterator.Current, versionInfo);
                        if (!SchemaParent.Operators.Contains(operatorDetails))
                        {
                            SchemaParent.Operators.Add(operatorDetails);
                        }
                        SchemaParent.AddReferenceData(operatorDetails.Erid, operatorDetails);
                    }
                }
            }
            else
            {
                // The as cast yields null when the cached object is not an Operator.
                operatorDetails = referenceData as Operator;
            }
            return operatorDetails;
        }

        #endregion

        #region Validate

        /// <summary>
        /// Builds a new list with the base entity's messages first, then those of the operator, the
        /// machine, each implement and each operation; an unset machine or operator is skipped.
        /// </summary>
        public ArrayList Validate()
        {
            ArrayList validationMessages = new ArrayList();
            base.Validate(validationMessages);
            
            if (_operator != null)
            {
                _operator.Validate(validationMessages);
            }
            if (_machine != null)
            {
                _machine.Validate(validationMessages);
            }
            foreach (Implement implement in Implements)
            {
                implement.Validate(validationMessages);
            }
            foreach (Operation operation in Operations)
            {
                operation.Validate(validationMessages);
            }
            return validationMessages;
        }

        /// <summary>
        /// Validate is not virtual, so this call binds to TaskBase.Validate() even on a Task, and
        /// its messages are appended to the caller's list.
        /// </summary>
        public void Validate(ArrayList validationMessages)
        {
            validationMessages.AddRange(this.Validate());
        }


        #endregion

        #endregion
    }

    /// <summary>
    /// Summary description for Task.
    /// </summary>
    [Serializable]
    public class Task : TaskBase, ICustomSerializable, IValidate
    {
        #region Constructors


        /// <summary>
        /// Public constructor needed for serialization
        /// </summary>
        public Task()
        {
        }

        public Task(string name, DateTime lastModified, Guid sourceNode, bool active) : base(name, lastModified, sourceNode)
        {
            Active = active;
        }

        public Task(string name, Guid erid, DateTime lastModified, Guid sourceNode, bool active)
            : base(name, erid, lastModified, sourceNode)
        {
            Active = active;
        }

        public Task(string name, DateTime lastModified, Guid sourceNode, string comment,
                        Machine machine, Operator operatorDetails, bool active)
            : base(name, lastModified, sourceNode, comment, machine, operatorDetails)
        {
            Active = active;
        }

        public Task(string name, Guid erid, DateTime lastModified, Guid sourceNode,
             string comment, Machine machine, Operator operatorDetails, bool active)
            : base(name, erid, lastModified, sourceNode, comment, machine, operatorDetails)
        {
            Active = active;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// A task is active unless told otherwise; DeSerialize overwrites this value from the
        /// required active attribute.
        /// </summary>
        private bool _active = true;
        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        #endregion
     
        #region ICustomSerializable Members

        #region Serialize

        /// <summary>
        /// Serializes a Task object to an XmlWriter.  The serialization is
        /// specified by the version. 
        /// </summary>
        public new void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            // These methods hide TaskBase's instead of overriding them. Because Task lists
            // ICustomSerializable and IValidate again, calls through those interfaces reach these
            // versions. A call through a TaskBase reference gets the base ones and writes no Task
            // element.
            xmlWriter.WriteStartElement("Task", Strings.SetupNamespaceUri);
            // bool.ToString gives "True" or "False", and lowering it yields "true" or "false", the
            // forms XmlConvert.ToBoolean reads back. It is written before base.Serialize starts
            // any child element, since XmlWriter takes attributes only before content.
            RcdSerialize.WriteAttribute(xmlWriter, "active", _active.ToString().ToLower());
            base.Serialize(xmlWriter,versionInfo);
            xmlWriter.WriteEndElement();
        }

        #endregion

        #region DeSerialize

        /// <summary>
        /// DeSerializes a Task element to a Task object.
        /// </summary>
        public new void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            // This attribute is required: an absent or empty value makes XmlConvert.ToBoolean
            // throw FormatException; it accepts true, false, 1 and 0.
            _active = XmlConvert.ToBoolean(xpathNavigator.GetAttribute("active", string.Empty));
            base.DeSerialize(xpathNavigator, versionInfo);
        }

        #endregion

        #region Validate

        public new ArrayList Validate()
        {
            ArrayList validationMessages = new ArrayList();
            // Calls TaskBase.Validate(ArrayList), which builds TaskBase's list and appends it
            // here, so Task adds no checks of its own.
            base.Validate(validationMessages);
            return validationMessages;
        }

        public new void Validate(ArrayList validationMessages)
        {
            // This binds to Task's parameterless Validate, which gathers the TaskBase messages.
            validationMessages.AddRange(Validate());
        }


        #endregion
        #endregion
    }
}
