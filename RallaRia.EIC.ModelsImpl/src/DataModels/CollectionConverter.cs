/*
 * Shows each element of a generic collection as its own read-only child row in a property grid,
 * and gives the collection itself no summary text. GetProperties walks the collection and wraps
 * every element in a nested descriptor that holds that element. Each row name is built from the
 * element type's name, a one-based index in brackets, and leading tab characters whose count
 * depends on the index and the collection size.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections;
using System.Drawing.Design;

namespace RallaRia.EIC.ModelsImpl.DataModels
{
    public class CollectionConverter<T> : ExpandableObjectConverter
    {
        #region Implementation of TypeConverter

        /// <summary>
        /// Returns one descriptor per element, in enumeration order. When value is not an
        /// ICollection&lt;T&gt;, including when it is null, the array stays null.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context,
            object value, Attribute[] attributes)
        {
            PropertyDescriptor[] properties = null;
            ICollection<T> collection = value as ICollection<T>;
            if(collection is ICollection<T>)
            {
                int i = 0;
                ICollection<T> ivalue = collection;
                properties = new PropertyDescriptor[ivalue.Count];
                string name = typeof(T).Name;
                foreach(T obj in ivalue)
                {

                    // The left-hand index is read before i++ takes effect and the argument is read
                    // after it, so slot 0 gets name index 1, slot 1 gets index 2, and so on.
                    properties[i++] = new CollectionPropertyDescriptor(obj, name, i, ivalue.Count);
                }
            }
            return new PropertyDescriptorCollection(properties);
        }

        public override object ConvertTo(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value, Type destType)
        {
            // A collection's row text is an empty string, so the expandable children carry the
            // content; any other value goes to the base converter.
            if(destType == typeof(string) && value is ICollection<T>)
            {
                return "";
            }
            return base.ConvertTo(context, culture, value, destType);
        }

        #endregion

        #region CollectionPropertyDescriptor class

        /// <summary>
        /// Read-only descriptor bound to one element; GetValue ignores the component passed in and
        /// returns the stored element.
        /// </summary>
        private class CollectionPropertyDescriptor : PropertyDescriptor
        {
            const char IndentChar = '\t';
            readonly T _elem;

            public CollectionPropertyDescriptor(T elem, string name, int index, int total) :
                    base(GetName(name, index, total), null)
            {
                _elem = elem;
            }

            public override AttributeCollection Attributes
            {
                get { return new AttributeCollection(null); }
            }

            public override Type ComponentType
            {
                get { return _elem.GetType(); }
            }

            public override string DisplayName
            {
                get { return Name; }
            }

            public override bool IsReadOnly
            {
                get { return true; }
            }

            public override Type PropertyType
            {
                get { return _elem.GetType(); }
            }

            public override bool CanResetValue(object component)
            {
                return true;
            }

            public override object GetValue(object component)
            {
                return _elem;
            }

            public override void ResetValue(object component)
            {
            }

            public override bool ShouldSerializeValue(object component)
            {
                return true;
            }

            public override void SetValue(object component, object value)
            {
            }

            private static string GetName(string name, int index, int total)
            {   
                // The tab count drops by one each time the index reaches a new multiple of ten.
                // With total 25, index 3 gets three tabs, 12 gets two and 25 gets one. Because
                // index never exceeds total here, at least one tab is always added.
                int digits2 = (total / 10) + 1 - (index / 10);
                string formatString = "{0}{1}[{2}]";
                string formatTabs = new String(IndentChar, digits2);
                return String.Format(formatString
                                        , formatTabs
                                        , name
                                        , index
                                        );
            }
        }
        #endregion
    }
}
