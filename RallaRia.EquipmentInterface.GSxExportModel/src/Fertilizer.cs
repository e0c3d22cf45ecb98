/*
 * Describes a fertilizer product that must carry a non-null FertilizerType, which both
 * constructors and the FertilizerType setter check. It adds an EPA registration number, cleaned
 * and capped at 30 characters, and a material class that defaults to Solid. As a Product it
 * reports Product as its bucket type.
 */
using System;
using RallaRia.Exceptions;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class Fertilizer : Product
    {
        private FertilizerType _fertilizerType;
        private String _EPARegNumber = String.Empty;
        /// <summary>
        /// Solid is the default here, while Pesticide defaults to Liquid; the setter accepts any
        /// enum value without checks.
        /// </summary>
        private CommonModelMaterialClass _materialClass = CommonModelMaterialClass.Solid;

        /// <summary>
        /// Built on Product's parameterless constructor, so the fertilizer's tag and names stay at
        /// their BaseInfo defaults.
        /// </summary>
        public Fertilizer(FertilizerType fertilizerType)
        {
            if(fertilizerType == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.FertilizerType));
            }
            _fertilizerType = fertilizerType;
        }
        
        public Fertilizer(FertilizerType fertilizerType, int tag, string displayName, string longName)
            :base(tag, displayName, longName)
        {
            if(fertilizerType == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.FertilizerType));
            }
            _fertilizerType = fertilizerType;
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

                // The cap applies after cleaning: a cleaned number of 35 characters keeps its
                // first 30. The null exception names the parameter EPARegistrationNumber directly
                // instead of a Strings entry.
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
             
        public FertilizerType FertilizerType 
        {
            get
            {
                return _fertilizerType;
            }
            set 
            {
                if(value == null)
                {
                    ExceptionManager.Throw(new ArgumentNullException(Strings.FertilizerType));
                }
                _fertilizerType = value;
            }
        }
    }
}
