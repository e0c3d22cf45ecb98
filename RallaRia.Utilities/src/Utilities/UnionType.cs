using System;
using System.Collections;
using System.Reflection;
using RallaRia.Exceptions;

namespace RallaRia.Utilities
{
    /// <summary>
    /// Abstract base type for all UnionType related operation and functionality
    /// </summary>
    public abstract class UnionType
    {
        /// <summary>
        /// Holds a list of valid Types that can be part of the union
        /// </summary>
        private ArrayList _dataTypesAllowed;

        /// <summary>
        /// Holds the value of DataElement
        /// </summary>
        private object _dataElement;


        #region Properties
        /// <summary>
        /// Represents the only data element permitted for the instance of a union
        /// </summary>
        public object DataElement
        {
            get
            {
                return _dataElement;
            }
            set
            {
                // Null is always rejected because a union must hold a value.
                if (value == null)
                {
                    ExceptionManager.Throw(new ArgumentNullException("DataElement"));
                }
                // Checking happens before assignment, so a rejected value leaves the previous
                // element in place.
                VerifyUnionType(value);
                _dataElement = null;
                _dataElement = value;
            }
        }


        /// <summary>
        /// The data types that may be used in the DataElement property for the instance of a given union. 
        /// </summary>
        public Type[] DataTypesAllowed
        {
            get
            {
                // Returns a new array on each call, so changing it does not affect the allowed
                // list.
                return _dataTypesAllowed.ToArray(typeof(Type)) as Type[];
            }
        }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public UnionType()
        {
            // This constructor leaves DataElement null until it is set.
            PopulateUnionTypesAllowed();
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataElement">An element for the union, 
        /// may not be null </param>
        /// <exception cref="System.ArgumentNullException">dataElement is 
        /// null</exception>
        /// <exception cref="System.ArgumentException">dataElement is 
        /// not of a valid type</exception>
        public UnionType(object dataElement)
        {
            // The allowed list must be filled before DataElement is assigned, because the setter
            // checks against it.
            PopulateUnionTypesAllowed();
            DataElement = dataElement;
        }


        /// <summary>
        /// Main constructor
        /// </summary>
        /// <param name="dataElement">An element for the union, may not 
        /// be null </param>
        /// <param name="dataTypesAllowed">All valid Type(s) that can
        /// be part of the union.</param>
        /// <exception cref="System.ArgumentNullException">dataElement is 
        /// null</exception>
        /// <exception cref="System.ArgumentException">dataElement is 
        /// not of a valid type</exception>
        public UnionType(object dataElement, Type[] dataTypesAllowed)
        {
            // An explicit list replaces the attribute lookup, so the two-type minimum does not
            // apply here. The given array is copied into a new list.
            _dataTypesAllowed = new ArrayList(dataTypesAllowed);
            DataElement = dataElement;
        }


        /// <summary>
        /// Verifies the dataElement element passed in is a valid 
        /// member of the union.
        /// If not, an exception will be thrown.
        /// </summary>
        /// <param name="dataElement">ADataElement element, may not be 
        /// null</param>
        /// <exception cref="System.ArgumentException"> dataElement
        /// is not a valid type </exception>
        private void VerifyUnionType(object dataElement)
        {
            // Contains compares the exact runtime type. An instance of a subclass of an allowed
            // type is rejected.
            if (!_dataTypesAllowed.Contains(dataElement.GetType()))
            {
                ExceptionManager.Throw(new ArgumentException(string.Format(
                        Strings.InvalidUnionType,
                        dataElement.GetType().ToString(),
                        this.GetType().ToString()),
                        "DataElement"));
            }
        }




        /// <summary>
        /// Looks up the <see cref="UnionTypeAllowedAttribute"/> for this
        /// type instance and pull values into the list. The sub class of this
        /// class MUST have
        /// two or more <see cref="UnionTypeAllowedAttribute"/> specified.
        /// </summary>
        /// <exception cref="System.ApplicationException"> This exception is 
        /// thrown when the
        /// <see cref="UnionTypeAllowedAttribute"/> for the type instance is 
        /// incorrect</exception>
        private void PopulateUnionTypesAllowed()
        {

            // With inherit set to true, attributes declared on base classes also count toward the
            // allowed types.
            Object[] unionTypeAllowedAttr =
                GetType().GetCustomAttributes(
                typeof(UnionTypeAllowedAttribute), true);

            // At least two attributes are required. Duplicate types each count toward that
            // minimum.
            if (unionTypeAllowedAttr.Length >= 2)
            {
                _dataTypesAllowed = new ArrayList(unionTypeAllowedAttr.Length);
                foreach (UnionTypeAllowedAttribute attr in unionTypeAllowedAttr)
                {
                    _dataTypesAllowed.Add(attr.Type);
                }
            }
            else
            {
                // The message is the plain key "InvalidUnionAttributes", not text looked up from
                // Strings.
                ExceptionManager.Throw(new ApplicationException("InvalidUnionAttributes"));
            }
        }
    }


    /// <summary>
    /// Includes UnionType class related attribute information
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
    public class UnionTypeAllowedAttribute : System.Attribute
    {
        private Type _type;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">A type which can be part of UnionType instance</param>
        public UnionTypeAllowedAttribute(Type type)
        {
            // The type is stored as given, including null.
            _type = type;
        }

        /// <summary>
        /// Returns type that part of UnionType instance
        /// </summary>
        public Type Type
        {
            get
            {
                return _type;
            }
        }
    }
}
