/*
 * Holds a tagged flag with a name and a pest marker. The tag comes from TagType, and GetBucketType
 * reports the runtime type for grouping. A null name is rejected in both the constructor and the
 * setter.
 */
using System;
using RallaRia.Exceptions;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class Flag : TagType, IBucketItem
    {
        /// <summary>
        /// Empty by default, so Name is never null even after the parameterless or tag-only
        /// constructor.
        /// </summary>
        private string _name = String.Empty;
        private bool _isPest ;
        
        public Flag() : base() { }
        public Flag(int tag)
            : base(tag) 
        { 
        }

        /// <summary>
        /// Rejects a null name but stores it unchanged; only the Name setter passes the text
        /// through MakeValidLegacyName.
        /// </summary>
        public Flag(int tag, string name, bool isPest)
            : base(tag) 
        { 
            if(name == null) 
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.Name));
            }
            _name = name;
            _isPest = isPest;
        }
        
        public string Name   
        {
            get
            {
                return _name; 
            }
            set 
            {
                if(value == null) 
                {
                    ExceptionManager.Throw(new ArgumentNullException(Strings.Name));
                }

                _name = value.MakeValidLegacyName();
            }
        }
        
        public bool IsPest 
        {
            get
            { 
                return _isPest;
            }
            set
            {
                _isPest = value; 
            }
        }
        public Type GetBucketType()
        {
            return GetType();
        }
    }
}
