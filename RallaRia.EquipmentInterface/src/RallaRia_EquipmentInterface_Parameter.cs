using System;
using System.Collections;
using System.Globalization;

using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface
{
    #region Parameter
    /// <summary>
    /// Parameter represents a set of parameters to be passed in the Context object.  Generally, Parameters will
    /// be defined as supported for a given context (i.e. Farm.Export.XML).
    /// </summary>
    [Serializable]
    public sealed class Parameter : IComparable, ICloneable
    {
        #region Fields

        private bool _hashCodeCalculated = false;
        private int _hashCode;
        private string _name;
        private string _displayName;
        private object _value;
        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Parameter()
        {
        }

        /// <summary>
        /// Constructor for a Parameter.
        /// </summary>
        /// <param name="name">The name of the parameter.</param>
        public Parameter(string name)
        {
            // With only a name, the display name starts out equal to it.
            _displayName = name;
            _name = name;
        }

        /// <summary>
        /// Constructor for a Parameter.
        /// </summary>
        /// <param name="parameter">The name of the parameter.</param>
        public Parameter(Parameter parameter)
        {
            // A null source gives an empty name and display name, and a Value of String.Empty
            // rather than null. A non-null source's Value is shared by reference, not copied.
            _displayName = (parameter != null) ? parameter.DisplayName : String.Empty;
            _name = (parameter != null) ? parameter.Name : String.Empty;
            _value = (parameter != null) ? parameter.Value : String.Empty;
        }

        /// <summary>
        /// Constructor for a Parameter.
        /// </summary>
        /// <param name="name">A name for the property.</param>
        /// <param name="displayName">A display name for the property.</param>
        public Parameter(string name, string displayName)
        {
            _name = name;
            _displayName = displayName;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the name of the parameter.  This is the property name that this parameter
        /// represents, i.e. SpecialHandlingOptions or Encoding.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets/sets the display name of the parameter.  This is the friendly name
        /// that would be displayed in a property grid or likewise control.
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        /// <summary>
        /// Gets/sets the value for the parameter.  This value is not verified against
        /// the name of the parameter, but generally will represent a specific instance
        /// of the information declared by the name.  
        /// </summary>
        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }
        #endregion

        #region Operators

        /// <summary>
        /// Operator overload for ==.
        /// </summary>
        /// <param name="parameter1"></param>
        /// <param name="parameter2"></param>
        /// <returns></returns>
        public static bool operator ==(Parameter parameter1, Parameter parameter2)
        {
            try
            {
                // The cast to Object makes this a reference test; comparing the Parameters
                // directly would call this operator again.
                if ((Object)parameter1 == null)
                {
                    return ((Object)parameter2 == null);
                }
                else
                {
                    return parameter1.Equals(parameter2);
                }
            }
            catch
            {
                // Any exception raised by Equals is reported as "not equal".
                return false;
            }
        }

        /// <summary>
        /// Operator overload for !=.
        /// </summary>
        /// <param name="parameter1"></param>
        /// <param name="parameter2"></param>
        /// <returns></returns>
        public static bool operator !=(Parameter parameter1, Parameter parameter2)
        {
            return !(parameter1 == parameter2);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Equals.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Types must match exactly; a null or any other type is never equal.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            if (Object.ReferenceEquals(this, obj)) return true;

            Parameter temp = (Parameter)obj;

            // Only Name, compared case-sensitively under the invariant culture, and Value count.
            // DisplayName is ignored, so ("Encoding", "Enc", 5) equals ("Encoding", "Text
            // encoding", 5). Object.Equals makes two null values equal.
            return String.Compare(temp.Name, this.Name, false, CultureInfo.InvariantCulture) == 0 && Object.Equals(temp.Value, this.Value);
        }

        /// <summary>
        /// Returns the objects hash code which helps in efficient storage and retrieval from the hash map.
        /// This implementation calculates it once and caches it locally.  The uniqueness is based on 
        /// the concatenation of the name and value together are hashed.  
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The lock keeps the flag and the cached value from being set out of step by
            // concurrent first calls.
            lock(this)
            {
                if (!_hashCodeCalculated)
                {
                    _hashCodeCalculated = true;
                    // Hashes the ToString form, built from the same name and value that Equals
                    // compares. The value is fixed at the first call, so a Name or Value set later
                    // does not change it.
                    _hashCode = this.ToString().GetHashCode();
                }
            }

            return _hashCode;
        }

        /// <summary>
        /// Override that displays the name --> value. 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Placeholders keep the text readable when the name is null or empty or the value is
            // null, e.g. "<unnamed> --> <null>".
            return String.Format(
                Strings.ToStringParameter, 
                ((this._name == null || this._name.Length == 0) ? "<unnamed>" : this._name), 
                ((this._value == null) ? "<null>" : _value.ToString()));
        }

        /// <summary>
        /// Used for sorting, based on bame.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            if(obj == null)
            {
                // Any parameter sorts after null.
                return 1;
            }
            
            if(!(obj is Parameter))
            {
                ExceptionManager.Throw(new ArgumentException(String.Format(Strings.TypeMismatch, typeof(Parameter).FullName, obj.GetType().FullName), "obj"));
            }
            
            Parameter temp = (Parameter)obj;
            
            // Only Name is compared, using the current culture.
            return String.Compare(Name, temp.Name);
        }

        /// <summary>
        /// Clones the object.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            Parameter result = new Parameter(this.Name, this.DisplayName);
            // Value is assigned, not copied, so a reference-type value is shared by the original
            // and the clone.
            result.Value = this.Value;
            return result;
        }
        #endregion
    }
    #endregion

    #region Parameters

    /// <summary>
    /// Represents a collection of key value parameters.  This collection will be passed
    /// on an outstanding transform command to provide contextual information related to
    /// the transform.
    /// </summary>
    [Serializable]
    public sealed class Parameters : RallaRia.Collections.CollectionBase, ICloneable
    {
        #region Properties

        /// <summary>
        /// Indexer for the Parameters collection.
        /// </summary>
        public Parameter this[string name]
        {
            get
            {
                return (Parameter)Items[name];
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Adds a parameter to the collection.
        /// </summary>
        /// <param name="parameter"></param>
        public void Add(Parameter parameter)
        {
            if (parameter == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("parameter", Strings.InvalidParameterNull));
            }

            // Membership is by name only, so a second parameter with the same name but a different
            // value counts as already added.
            if (this.Contains(parameter))
            {
                ExceptionManager.Throw(new InvalidOperationException(string.Format(Strings.ParameterAlreadyAdded, parameter)));
            }

            // Parameters are stored under Name, which the indexer and Remove use as the key.
            Items.Add(parameter.Name, parameter);
        }

        /// <summary>
        /// Whether the collection contains the provided parameter.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public bool Contains(Parameter parameter)
        {
            if (parameter == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("parameter", Strings.InvalidParameterNull));
            }
            
            return Items.Contains(parameter.Name);
        }
        
        /// <summary>
        /// Removes the parameter from the collection.
        /// </summary>
        /// <param name="parameter"></param>
        public void Remove(Parameter parameter)
        {
            if (parameter == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("parameter", Strings.InvalidParameterNull));
            }
            
            // Removal is by name, so this removes whatever entry holds that name, even a different
            // instance with another value.
            Items.Remove(parameter.Name);
        }
        
        /// <summary>
        /// Clones the object.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            Parameters result = new Parameters();
            
            // Each entry is cloned and re-added through Add, so the new collection follows the
            // same name-uniqueness rule.
            foreach(ICloneable item in this)
            {
                result.Add((Parameter)item.Clone());
            }
            
            return result;
        }
        #endregion
    }
    #endregion
}
