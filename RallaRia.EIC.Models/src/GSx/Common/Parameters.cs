using System;
using System.Collections;
using System.Globalization;

namespace RallaRia.EIC.Models.GSx.Common
{
    /// <summary>
    /// Represents a name/value pair of data.
    /// Instances of this class are intended to be persisted.
    /// </summary>
    [Serializable]
    public sealed class Parameter : IComparable, ICloneable
    {
        /// <summary>
        /// Whether the hashcode has been calculated.
        /// </summary>
        private bool _hashCodeCalculated;

        /// <summary>
        /// The hashcode associated with this instance.
        /// </summary>
        private int _hashCode;

        /// <summary>
        /// The name of the parameter.
        /// </summary>
        private string _name;

        /// <summary>
        /// The display name of the parameter.
        /// </summary>
        private string _displayName;

        /// <summary>
        /// The value of the parameter.
        /// </summary>
        private object _value;

        /// <summary>
        /// Default constructor.
        /// 
        /// Initializes name, display name and value to <c>NULL</c> (Nothing in Visual Basic)
        /// </summary>
        public Parameter()
        {
        }


        /// <summary>
        /// Overloaded constructor
        /// 
        /// Uses the specified name as both the name and the display name
        /// </summary>
        /// <param name="name">The new parameter's name</param>
        public Parameter(string name)
        {
            _displayName = name;
            _name = name;
        }


        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="parameter">Value to copy</param>
        public Parameter(Parameter parameter)
        {
           // A null source gives empty strings and an empty-string Value rather than nulls.
           _displayName = parameter != null ? parameter.DisplayName : string.Empty;
           _name = parameter != null ? parameter.Name : string.Empty;
           // The value is shared, not deep-copied, so a mutable value is seen by both parameters.
           _value = parameter != null ? parameter.Value : string.Empty;
        }


        /// <summary>
        /// Overloaded constructor
        /// 
        /// Assigns the specified name and display name as the name and this parameter's display
        /// name
        /// </summary>
        /// <param name="name">The new parameter's name</param>
        /// <param name="displayName">The new parameter's display name</param>
        public Parameter(string name, string displayName)
        {
            _name = name;
            _displayName = displayName;
        }


        /// <summary>
        /// The name of the parameter
        /// </summary>
        /// <remarks>
        /// This property should return a <c>NULL</c> value when not set
        /// </remarks>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }


        /// <summary>
        /// The display name of the parameter
        /// </summary>
        /// <remarks>
        /// This property should return a <c>NULL</c> value when not set
        /// </remarks>
        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                _displayName = value;
            }
        }


        /// <summary>
        /// The value of the parameter
        /// </summary>
        /// <remarks>
        /// This property should return a <c>NULL</c> value when not set
        /// </remarks>
        public object Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }


        /// <summary>
        /// Overloaded equality operator
        /// </summary>
        /// <param name="parameter1">The first value to compare</param>
        /// <param name="parameter2">The second value to compare</param>
        /// <returns>
        /// <c>TRUE</c> if both parameters have the same name and value
        /// </returns>
        public static bool operator ==(Parameter parameter1, Parameter parameter2)
        {
            try
            {
                // The object cast avoids calling this operator again and looping forever.
                if ((object)parameter1 == null) return (object)parameter2 == null;
                return parameter1.Equals(parameter2);
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Overloaded unequality operator
        /// </summary>
        /// <param name="parameter1">The first value to compare</param>
        /// <param name="parameter2">The second value to compare</param>
        /// <returns>
        /// <c>TRUE</c> if the objects do not have the same name and value.
        /// <c>FALSE</c> if the objects do have the same name and value.
        /// </returns>
        public static bool operator !=(Parameter parameter1, Parameter parameter2)
        {
            return (!(parameter1 == parameter2));
        }


        /// <summary>
        /// Tests to see if the specified object equals this object.
        /// 
        /// When comparing the specified object to the this, both the name and value
        /// are compared
        /// </summary>
        /// <param name="obj">The object to test</param>
        /// <returns>
        /// <c>TRUE</c> If the objects are equal
        /// <c>FALSE</c> If the objects are not equal
        /// </returns>
        public override bool Equals(object obj)
        {
            // DisplayName is ignored; two parameters match when name and value match.
            if (obj == null || GetType() != obj.GetType()) return false;

            if (ReferenceEquals(this, obj)) return true;

            Parameter p = (Parameter)obj;

            // Name comparison is ordinal-culture and case-sensitive.
            return (String.Compare(p.Name, Name, false, CultureInfo.InvariantCulture) == 0
                        && Equals(p.Value, Value));
        }


        /// <summary>
        /// Computes how good this parameter can distribute across a hash-table.
        /// </summary>
        /// <returns>
        /// The hashcode for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // Locking on this lets outside code that locks the same parameter block hashing.
            lock (this)
            {
                if (!_hashCodeCalculated)
                {
                    // The hash is stored once; changing Name or Value later leaves the old hash
                    // and breaks hashed lookups.
                    _hashCodeCalculated = true;
                    // The hash comes from the formatted text, so values with equal ToString
                    // results share a hash even when Equals says they differ.
                    _hashCode = ToString().GetHashCode();
                }
            }

            return _hashCode;
        }


        /// <summary>
        /// Overloaded 'To String' function.
        /// 
        /// Concatenates the name and value of this parameter together as a string
        /// </summary>
        /// <returns>
        /// A concatenated string
        /// </returns>
        public override string ToString()
        {
            // A null or empty name and a null value are replaced with placeholder text before
            // formatting.
            return string.Format(Models.ToStringParameter, string.IsNullOrEmpty(_name) ? "<unnamed>" : _name, _value == null ? "<null>" : _value.ToString());
        }


        /// <summary>
        /// Compares this Parameter with an expected Parameter.
        /// </summary>
        /// <remarks>
        /// An argument exception is thrown if the values are not comparable.
        /// </remarks>
        /// <param name="obj">The object to compare against.</param>
        /// <returns>
        /// Less than Zero if the object is 'less than' this, Zero if the objects are 
        /// 'equal' or Greater than Zero if the object is 'greater than' this
        /// </returns>
        /// <exception cref="ArgumentException">
        /// Thrown if the parameter is not the correct type of object</exception>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                // Null sorts before every parameter.
                return 1;
            }
            if (!(obj is Parameter))
            {
                throw new ArgumentException(string.Format(Models.TypeMismatch, typeof(Parameter).FullName, obj.GetType().FullName), "obj");
            }

            Parameter p = (Parameter)obj;
            // This name is compared with the other's name; a null Name sorts before any other name.
            return String.Compare(this.Name, p.Name);
        }


        /// <summary>
        /// Generates a copy of this parameter.
        /// </summary>
        /// <seealso cref="System.ICloneable"/>
        public object Clone()
        {
           // The clone shares the value object and recomputes its hash on first use.
           return new Parameter(Name, this.DisplayName) { Value = this.Value };
        }
    }

    /// <summary>
    /// A simple list class that can store a collection of Parameters.
    /// </summary>
	[Serializable]
    public sealed class Parameters : ICollection, ICloneable
    {
        /// <summary>
        /// A name-indexed collection of Parameters.
        /// </summary>
        private Hashtable _items = new Hashtable(16);


        /// <summary>
        /// Gets an individual parameter from this list by its name.
        /// </summary>
        /// <param name="name">The name of the parameter to fetch</param>
        /// <value>The individual parameter by its name</value>
        public Parameter this[string name]
        {
            get
            {
                // An unknown name returns null, not an exception.
                return (Parameter)_items[name];
            }
        }


        /// <summary>
        /// Add a Parameter to this list.
        /// </summary>
        /// <param name="parameter">The Parameter to add to the list.</param>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown if the parameter is <c>null</c>.
        /// </exception>
        /// <exception cref="System.InvalidOperationException">
        /// Thrown if a parameter with the same <paramref name="parameter"/>.Name already exists in the list.
        /// </exception>
        public void Add(Parameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter", Models.InvalidParameterNull);
            }

            // Only the name is compared, so a different value under an existing name is still
            // rejected.
            if (Contains(parameter))
            {
                throw new InvalidOperationException(string.Format(Models.ParameterAlreadyAdded, parameter));
            }

            // A null Name makes Hashtable.Add throw ArgumentNullException.
            _items.Add(parameter.Name, parameter);
        }

        /// <summary>
        /// Returns if a <paramref name="parameter"/> is part of a collection.
        /// </summary>
        /// <param name="parameter">The parameter to check for.</param>
        /// <returns>
        /// <value>True</value> if the parameter is in the collection
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown if the <paramref name="parameter"/> is <c>null</c>.
        /// </exception>
        public bool Contains(Parameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter", Models.InvalidParameterNull);
            }

            // Lookup is by name alone; a parameter with the same name but another value counts as
            // present.
            return _items.Contains(parameter.Name);
        }


        /// <summary>
        /// Remove a <paramref name="parameter"/> from the list.
        /// </summary>
        /// <param name="parameter">The parameter to remove</param>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown if the <paramref name="parameter"/> is <c>null</c>.
        /// </exception>
        public void Remove(Parameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter", Models.InvalidParameterNull);
            }

            // Removes whatever entry has this name, even if it is a different object; a missing
            // name is ignored.
            _items.Remove(parameter.Name);
        }


        /// <summary>
        /// Generates a copy of this parameter list.
        /// </summary>
        /// <returns>A copy of this parameter list.</returns>
        /// <seealso cref="System.ICloneable"/>
        public object Clone()
        {
            Parameters copy = new Parameters();

            // Enumeration yields the stored Parameter values, each cloned so the copy can change
            // without touching this list.
            foreach (ICloneable param in this)
            {
                copy.Add((Parameter)param.Clone());
            }

            return copy;
        }


        /// <summary>
        /// Return an enumerator for this list.
        /// </summary>
        /// <returns>An enumerator for this list.</returns>
        public IEnumerator GetEnumerator()
        {
            // Order follows the hashtable and is not the order items were added.
            return _items.Values.GetEnumerator();
        }

        /// <summary>
        /// Copies the list to an array.
        /// </summary>
        /// <param name="array">The array to copy to.</param>
        /// <param name="index">The index of the item to begin copying where
        /// each item is an element of the array</param>
        public void CopyTo(Array array, int index)
        {
            _items.Values.CopyTo(array, index);
        }


        /// <summary>
        /// The number of items in this list.
        /// </summary>
        ///<remarks>This property is a requirement for ICollection.</remarks>
        public int Count
        {
            get
            {
                return _items.Count;
            }
        }


        /// <summary>
        /// This property is a requirement for ICollection.
        /// </summary>
        /// <returns>An object that can be used to synchronize access to this list.</returns>
        public object SyncRoot
        {
            get
            {
                return _items.SyncRoot;
            }
        }


        /// <summary>
        /// True if this collection is synchronized.
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                // The underlying Hashtable is unsynchronized, so this returns false and callers
                // must lock SyncRoot themselves.
                return _items.IsSynchronized;
            }
        }
    }
}
