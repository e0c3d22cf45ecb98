namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    using System;
    using System.Collections;
    using System.Globalization;
    using RallaRia.EIC.Models.GSx.FileParser;
    using RallaRia.EIC.Models.GSx.Import;
    using RallaRia.RepresentationSystem;

    /// <summary>
    /// Represents the Conditions keyword.
    /// </summary>
    /// <example>
    /// Conditions cropID stageID SoilMoistureID TillageTypeID AppMethodID
    /// This keyword describes the application conditions that were used when preparing this product. They provide a high level, real-world application context for this product's application. Sometimes these conditions are used to help decipher product attributes. Other times those attributes set the context for the product is applied. 
    /// </example>
    [Keyword("Conditions")]
        [Keyword("conditions")]
    public class ConditionsKeyword : GSDKeyword
    {
        #region Member Variables.

        /// <summary>
        /// Member variable for crop id
        /// </summary>
        int _cropID;

        /// <summary>
        /// Member variable for stage growth id
        /// </summary>
        int _stageGrowthID;

        /// <summary>
        /// Member variable for application method.
        /// </summary>
        ApplicationMethod _applicationMethodID;

        /// <summary>
        /// Member variable for soil moisture id
        /// </summary>
        SoilMoisture _soilMoistureID = SoilMoisture.NOT_MONITORED; //--- Default

        /// <summary>
        /// Member variable for tillage  type
        /// </summary>
        TillageType _tillageTypeID = TillageType.NOT_MONITORED; //--- Default

        #endregion

        #region Constructors.

        /// <summary>
        /// Initializes a new instance of the ConditionsKeyword class.
        /// </summary>
        public ConditionsKeyword()
        {
            //No need to set LoadDefault in constructor as TaskRegions are not created yet at this stage.
            this.KeywordName = "Conditions";
        }
        #endregion

        #region Methods.

        /// <summary>
        /// Processes parameters specific to this keyword.
        /// </summary>
        /// <param name="parser">Parser to use for the processing.</param>
        /// <param name="parameters">The parameters for the keyword.</param>
        /// <exception cref="System.ArgumentException">when expected soil moisture value is not seen.</exception>
        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);

            string[] paramList = parameters.Split(new char[] { ' ' });
            ArrayList parmList = Utility.ArrayTakeOutSpaces(paramList);

            // The soil moisture, tillage and application method codes are all checked before any
            // field is set. A bad line leaves the previous values and defaults unchanged.
            if (!Enum.IsDefined(typeof(SoilMoisture), Convert.ToInt32(parmList[2], CultureInfo.InvariantCulture.NumberFormat)))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.UnexpectedSoilMoistureValue, KeywordName, parmList[2]));
            }

            if (!Enum.IsDefined(typeof(TillageType), Convert.ToInt32(parmList[3], CultureInfo.InvariantCulture.NumberFormat)))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.UnexpectedTillageTypeValue, KeywordName, parmList[3]));
            }

            if (!Enum.IsDefined(typeof(ApplicationMethod), Convert.ToInt32(parmList[4], CultureInfo.InvariantCulture.NumberFormat)))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.UnexpectedApplicationMethodValue, KeywordName, parmList[4]));
            }

            // The crop and growth stage ids are not checked against an enum. Any integer is
            // accepted.
            this._cropID = Convert.ToInt32(parmList[0], CultureInfo.InvariantCulture.NumberFormat);
            this._stageGrowthID = Convert.ToInt32(parmList[1], CultureInfo.InvariantCulture.NumberFormat);
            this._soilMoistureID = (SoilMoisture)Enum.Parse(typeof(SoilMoisture), parmList[2].ToString(), true);
            this._tillageTypeID = (TillageType)Enum.Parse(typeof(TillageType), parmList[3].ToString(), true);
            this._applicationMethodID = (ApplicationMethod)Enum.Parse(typeof(ApplicationMethod), parmList[4].ToString(), true);
        }

        /// <summary>
        /// Stores conditions data specific to Task Region.
        /// </summary>
        /// <param name="reader">Data store to use for storing conditions data.</param>
        /// <exception cref="System.ArgumentNullException">when parameter is null.</exception>
        public override void Store(GSDReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // The conditions apply only when the crop id is nonzero and equals the reader's
            // current crop. In every other case the line is ignored without an error.
            if (this._cropID != 0 && this._cropID == reader.Crop.CropId)
            {
                DefinedRepresentation applicationMethodRepresentation = RepresentationManager.Instance.Representations["dtSeedingApplicationMethod"] as DefinedRepresentation;
                EnumerationMember appMethodValue = null;

                // Both DIRECT and INSEED map to the in-ground member. Any other method leaves the
                // value null, and that stores a value that names only the representation.
                switch (this._applicationMethodID)
                {
                    case ApplicationMethod.BROADCAST:
                        appMethodValue = applicationMethodRepresentation.EnumerationMembers["dtiBroadcastSeeding"];
                        break;
                    case ApplicationMethod.DIRECT:
                        appMethodValue = applicationMethodRepresentation.EnumerationMembers["dtiInGround"];
                        break;
                    case ApplicationMethod.INSEED:
                        appMethodValue = applicationMethodRepresentation.EnumerationMembers["dtiInGround"];
                        break;
                }

                // When the method has no mapping, the value is created from the representation
                // alone rather than being left unset.
                reader.InfrequentlyChangingDataMap.SetApplicationMethod(appMethodValue == null ? new DefinedTypeValue(applicationMethodRepresentation) : new DefinedTypeValue(applicationMethodRepresentation, appMethodValue));
                reader.InfrequentlyChangingDataMap.SetTillageType(this._tillageTypeID);
                reader.InfrequentlyChangingDataMap.SetStageGrowth(this._stageGrowthID);

                DefinedRepresentation soilMoistureRepresentation = (DefinedRepresentation)RepresentationManager.Instance.Representations["dtSoilMoisture"];
                // The same local variable is reused for the soil moisture member, so it is reset
                // here. Otherwise the application method member would carry over into the soil
                // moisture value.
                appMethodValue = null;

                switch (this._soilMoistureID)
                {
                    case SoilMoisture.DRY:
                        appMethodValue = soilMoistureRepresentation.EnumerationMembers["dtiDry"];
                        break;
                    case SoilMoisture.WET:
                        appMethodValue = soilMoistureRepresentation.EnumerationMembers["dtiWet"];
                        break;
                    case SoilMoisture.CLODDY:
                        appMethodValue = soilMoistureRepresentation.EnumerationMembers["dtiCloddy"];
                        break;
                    case SoilMoisture.MUDDY:
                        appMethodValue = soilMoistureRepresentation.EnumerationMembers["dtiMuddy"];
                        break;
                    case SoilMoisture.FROZEN:
                        appMethodValue = soilMoistureRepresentation.EnumerationMembers["dtiFrozen"];
                        break;
                    // NOT_MONITORED and any unmapped value leave the member null. The stored soil
                    // moisture then names only its representation.
                    case SoilMoisture.NOT_MONITORED:
                        break;
                    default: break;
                }

                reader.InfrequentlyChangingDataMap.SetSoilMoisture(appMethodValue == null ? new DefinedTypeValue(soilMoistureRepresentation) : new DefinedTypeValue(soilMoistureRepresentation, appMethodValue));
            }
        }
        #endregion
    }
}
