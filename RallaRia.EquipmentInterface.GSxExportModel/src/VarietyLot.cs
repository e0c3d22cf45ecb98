/*
 * Records a lot label for a crop variety. Both constructors and the CropVariety setter reject a
 * null variety. The lot text is null-checked and passed through MakeValidLegacyName before it is
 * stored.
 */
using System;
using RallaRia.Exceptions;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class VarietyLot
    {
        private CropVariety _cropVariety;
        /// <summary>
        /// Empty by default, so Lot is non-null after the one-argument constructor.
        /// </summary>
        private String _lot = String.Empty;
        
        /// <summary>
        /// Does not add this lot to cropVariety.VarietyLotCollection; that link is left to the
        /// caller.
        /// </summary>
        public VarietyLot(CropVariety cropVariety)
        {
            if(cropVariety == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.CropVariety));
            }
            _cropVariety = cropVariety;
        }
        
        public VarietyLot(CropVariety cropVariety, string lot)
        {
            if(cropVariety == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.CropVariety));
            }
            if(lot == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.lot));
            }
            // The constructor cleans the lot text to the legacy format, as the Lot setter does.
            _lot = lot.MakeValidLegacyName();
            _cropVariety = cropVariety;
        }
        
        public string Lot 
        {
            get
            {
                return _lot; 
            }
            set
            {
                if(value == null)
                {
                    ExceptionManager.Throw(new ArgumentNullException(Strings.lot));
                }
                // Cleaning runs on every assignment, so Lot returns the cleaned form, which may
                // differ from the text passed in.
                _lot = value.MakeValidLegacyName();  
            }
        }
        
        public CropVariety CropVariety 
        {
            get
            { 
                return _cropVariety; 
            }
            set
            {
                if(value == null)
                {
                    ExceptionManager.Throw(new ArgumentNullException(Strings.CropVariety));
                }
                _cropVariety = value;  
            }
        }
    }
}
