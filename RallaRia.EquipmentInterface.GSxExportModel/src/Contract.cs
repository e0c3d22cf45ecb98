/*
 * Holds a contract record with a tag from TagType, a season year, farm and field tags kept as
 * plain integers, a required contractor and a contract number. The constructor and setters
 * null-check the contractor and the number. The ContractNumber setter also cleans the text and
 * caps its length. GetBucketType reports the runtime type for grouping.
 */
using System;
using RallaRia.Exceptions;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class Contract : TagType, IBucketItem
    {
        private int _seasonYear;
        private int _farmTag;
        private int _fieldTag;
        private Contractor _contractor;
        /// <summary>
        /// Starts as an empty string, so ContractNumber is non-null even after the parameterless or
        /// tag-only constructor.
        /// </summary>
        private String _contractNumber= String.Empty;

        public Contract() : base() { }

        public Contract(int tag)
            : base(tag) 
        { 
        }

        /// <summary>
        /// Null-checks contractor and contractNumber but stores contractNumber exactly as given;
        /// only the ContractNumber setter applies MakeValidLegacyString and the 255-character cap.
        /// </summary>
        public Contract(int tag, int seasonYear, int farmTag, int fieldTag, Contractor contractor, string contractNumber)
            : base(tag) 
        { 
            if(contractor == null) 
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.Contractor));
            }
            if(contractNumber == null) 
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.ContractNumber));
            }
            _seasonYear = seasonYear;
            _farmTag = farmTag;
            _fieldTag = fieldTag;
            _contractor = contractor;
            _contractNumber = contractNumber;
        }
        
        public int SeasonYear 
        { 
            get
            {
                return _seasonYear;                
            }
            set
            { 
                _seasonYear = value; 
            }
        }
        
        public int FarmTag
        { 
            get
            {
                return _farmTag;
            }
            set
            {
                _farmTag = value; 
            }
        }
        
        public int FieldTag
        { 
            get
            {
                return _fieldTag;
            }
            set
            {
                _fieldTag = value; 
            }
        }
        
        public Contractor Contractor 
        { 
            get
            {
                return _contractor;
            }
            set 
            {
                if(value == null) 
                {
                    ExceptionManager.Throw(new ArgumentNullException(Strings.Contractor));
                }
                _contractor = value; 
            }
        }
        
        public string ContractNumber 
        { 
            get
            {
                return _contractNumber;
            }
            set 
            {
                if(value == null) 
                {
                    ExceptionManager.Throw(new ArgumentNullException(Strings.ContractNumber));
                }
                _contractNumber = value.MakeValidLegacyString();

                // The cap runs after cleaning, so it measures the cleaned text: a cleaned number
                // of 300 characters keeps characters 0 to 254.
                if (_contractNumber.Length > 255)
                {
                    _contractNumber = _contractNumber.Substring(0, 255);
                }
            }
        }
        /// <summary>
        /// Returns the runtime type rather than a fixed one, so a subclass would report itself
        /// instead of Contract.
        /// </summary>
        public Type GetBucketType()
        {
            return GetType();
        }
    }
}
