using System;
using schema = RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.Models.GSx.Export
{
	/// <summary>
	/// Contains information describing a contract with an organization 
	/// to purchase a portion of the crop from a specific field.
	/// </summary>
	public class Contract : TagType, IBucketItem
	{
      // internal properties
      #region private

      private int _seasonYear;
      private int _farmTag;
      private int _fieldTag;
      private Contractor _contractor;
      private string _contractNumber = string.Empty;

      #endregion

      #region Constructors

      /// <summary>
      /// Constructor
      /// </summary>
      public Contract() : base() {}

      /// <summary>
      /// Constructor.
      /// </summary> 
      public Contract(int tag) : base(tag) {}

      /// <summary>
      /// Constructor.
      /// </summary>
      public Contract(int tag, int seasonYear, int farmTag, int fieldTag, Contractor contractor, 
          string contractNumber) : base(tag) 
      {
        // Contractor and contract number are required by this constructor, though the other
        // constructors leave the contractor null.
        if(contractor == null)
          throw new System.ArgumentNullException(Models.Contractor);
        if(contractNumber == null)
          throw new System.ArgumentNullException(Models.ContractNumber);

        _seasonYear = seasonYear;
        _farmTag = farmTag;
        _fieldTag = fieldTag;
        _contractor = contractor;
        // The constructor stores the number without the normalisation and the 255-character cap
        // that the setter applies.
        _contractNumber = contractNumber;
      }

  #endregion

  // Accessors
      #region Accessors
      

      /// <summary>
      /// the year of the season when the contract will be fulfilled. IF
      /// there is a contract field tag, then the season year must be the
      /// same as the season in the field identified by the contract field
      /// tag..
      /// </summary>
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

      /// <summary>
      /// tag identifying the farm where the contract was made. if the
      /// contract is for an early field then the farm must be
      /// specified.
      /// </summary>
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

      /// <summary>
      /// tag identifying the field for which the contract was made. if
      /// the contract is for an early field then this is placeholder
      /// for that field, otherwise it identifies a specific field..
      /// </summary>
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
      
      /// <summary>
      /// The contractor,
      /// </summary>
      public Contractor Contractor
      {
          get
          {
              return _contractor;
          }
          set
          {
            if(value == null)
              throw new System.ArgumentNullException(Models.Contractor);
            _contractor = value;
          }
      }

      /// <summary>
      /// the contract number,
      /// </summary>
      public string ContractNumber
      {
          get
          {
              return _contractNumber;
          }
          set
          {
            if(value == null)
              throw new System.ArgumentNullException(Models.ContractNumber);
            else
              _contractNumber = RallaRia.Utilities.StringValidation.MakeValidLegacyString(value);
			  // Contract numbers are capped at 255 characters after normalisation.
			  if (_contractNumber.Length > 255)
				  _contractNumber = _contractNumber.Substring(0, 255);
          }
      }

      #endregion

      // implementation of the public accessors and non-default constructors
      #region Public

      /// <summary>
      /// Returns the type for this components bucket.
      /// </summary>
      /// <returns></returns>
      public Type GetBucketType()
      {
        return this.GetType();
      }

      #endregion
	}
}
