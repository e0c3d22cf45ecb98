/*
 * Describes a pesticide product with a PesticideType, a restricted-use marker, an EPA registration
 * number and a material class. The registration number is cleaned and capped at 30 characters, and
 * the material class defaults to Liquid. Both constructors reject a null type. As a Product it
 * reports Product as its bucket type.
 */
using System;
using RallaRia.Exceptions;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
        public class Pesticide : Product
    {
        /// <summary>
        /// False by default, so a pesticide counts as unrestricted until IsRestricted is set.
        /// </summary>
        private bool   _isRestricted; 
        private PesticideType _pesticideType;
        private String _EPARegNumber = String.Empty;
        /// <summary>
        /// Liquid by default, unlike Fertilizer's Solid; the setter accepts any enum value.
        /// </summary>
        private CommonModelMaterialClass _materialClass = CommonModelMaterialClass.Liquid;

        /// <summary>
        /// Built on Product's parameterless constructor, so tag and names stay at their BaseInfo
        /// defaults.
        /// </summary>
        public Pesticide(PesticideType pesticideType)  
        {
            if(pesticideType == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.PesticideType));
            }
            _pesticideType = pesticideType;
        }
        
        public Pesticide(PesticideType pesticideType, int tag, string displayName, string longName)
            :base(tag, displayName, longName)
        {
            if(pesticideType == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.PesticideType));
            }
            _pesticideType = pesticideType;
        }
        
        public bool IsRestricted 
        {
            get 
            { 
                return _isRestricted;
            }
            set 
            {
                _isRestricted = value;
            }
        }
        
        public String EPARegNumber 
        { 
            get
            {
                return _EPARegNumber; 
            }
            set 
            {
                if(value == null) 
                {
                    ExceptionManager.Throw(new ArgumentNullException("EPARegistrationNumber"));
                }

                // Truncation follows cleaning: a cleaned number of 35 characters is cut to its
                // first 30, the same rule as Fertilizer.EPARegNumber.
                _EPARegNumber = value.MakeValidLegacyString();

                if (_EPARegNumber.Length > 30)
                {
                    _EPARegNumber = _EPARegNumber.Substring(0, 30);
                }
                
            }
        }
    
        public CommonModelMaterialClass MaterialClass 
        { 
            get
            {
                return _materialClass;
            }
            set 
            {
                _materialClass = value;
            }
        }
        
        public PesticideType PesticideType 
        {
            get
            {
                return _pesticideType;
            }
            set 
            {
                _pesticideType = value;
            }
        }
    }
}
