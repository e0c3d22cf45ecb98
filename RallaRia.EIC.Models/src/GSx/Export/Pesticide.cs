using System;
using schema = RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.Models.GSx.Export
{
      /// <summary>
      /// Holds information describing pesticides used as input in the GPS
      /// system.
      /// </summary>
      public class Pesticide : Product
      {
          // internal properties
          #region private

          private string _EPARegNumber = String.Empty;
          /// <summary>
          /// Pesticides default to liquid, fertilizers to solid.
          /// </summary>
          private CommonModelMaterialClass _materialClass = CommonModelMaterialClass.Liquid;
          private bool _isRestricted;
          private PesticideType _pesticideType;

          #endregion

          #region Constructors

          /// <summary>
          /// Constructor.
          /// </summary> 
          public Pesticide(PesticideType pesticideType) : base()
          {
              if (pesticideType == null)
                  throw new System.ArgumentNullException(Models.PesticideType);

              _pesticideType = pesticideType;
          }

          /// <summary>
          /// Constructor.
          /// </summary> 
          public Pesticide(PesticideType pesticideType, int tag, string displayName, string longName) : base(tag, displayName, longName)
          {
              // The constructors require a pesticide type, but the PesticideType setter below
              // accepts null.
              if (pesticideType == null)
                  throw new System.ArgumentNullException(Models.PesticideType);

              _pesticideType = pesticideType;
          }

          #endregion

          // Accessors
          #region Accessors

          ///<summary>
          /// The Restricted use flag, true if the pesticide is restricted use.
          ///</summary>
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

      /// <summary>
      /// EPA Registration Number, used for reporting.
      /// </summary> 
      public string EPARegNumber
      {
            get
            {
              return _EPARegNumber;
            }
            set
            {
              if(value == null)
                throw new System.ArgumentNullException("EPARegistrationNumber");
              else
                _EPARegNumber = RallaRia.Utilities.StringValidation.MakeValidLegacyString(value);
                // EPA numbers are capped at 30 characters after normalisation; this check runs for
                // every non-null value.
                if (_EPARegNumber.Length > 30)
                    _EPARegNumber = _EPARegNumber.Substring(0, 30);
          }
      }


      /// <summary>
      /// A unique int corrosponding to Solid of Liquid.
      /// </summary>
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


      /// <summary>
      /// The type of the pesticide i.e. fungicide, herbicide, insecticide, etc.
      /// </summary> 
      public PesticideType PesticideType
      {
          get
          {
              return _pesticideType;
          }
          set
          {
              // Unlike the constructors and Fertilizer.FertilizerType, no null check is made here.
              _pesticideType = value;
          }
      }
          #endregion
      }
}
