/*
 * Holds a named crop filter made of an integer ID and six IVariableNumber values for yield,
 * moisture, crop weight and standard payable moisture. Callers fill it through the full
 * constructor or the properties, none of which check their input. OverrideFrom then merges another
 * filter into this one, copying only the values that filter supplies.
 */
using System;
using RallaRia.EIC.Models;
using RallaRia.RepresentationSystem;
using RallaRia.EIC.SpatialTools.ImportExport.RCD;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    public class CropFilter
    {
        private int _id;
        private IVariableNumber _maximumYield;
        private IVariableNumber _minimumYield;
        private IVariableNumber _maximumMoisture;
        private IVariableNumber _minimumMoisture;
        private IVariableNumber _cropWeight;
        private IVariableNumber _standardPayableMoisture;

        public IVariableNumber MaximumYield
        {
            get { return _maximumYield; }
            set { _maximumYield = value; }
        }
        public IVariableNumber MinimumYield
        {
            get { return _minimumYield; }
            set { _minimumYield = value; }
        }
        public IVariableNumber MaximumMoisture
        {
            get { return _maximumMoisture; }
            set { _maximumMoisture = value; }
        }
        public IVariableNumber MinimumMoisture
        {
            get { return _minimumMoisture; }
            set { _minimumMoisture = value; }
        }
        public IVariableNumber CropWeight
        {
            get { return _cropWeight; }
            set { _cropWeight = value; }
        }
        public IVariableNumber StandardPayableMoisture
        {
            get { return _standardPayableMoisture; }
            set { _standardPayableMoisture = value; }
        }

        /// <summary>
        /// Starts empty rather than null, so Name stays non-null until a caller assigns null.
        /// </summary>
        private string _name = string.Empty;

        /// <summary>
        /// Leaves ID at 0, which OverrideFrom treats as an unset ID and replaces with the
        /// override's ID.
        /// </summary>
        public CropFilter() { }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Assigns through the properties and stores the given objects as they are, without
        /// cloning, so the caller's instances are shared with this filter.
        /// </summary>
        public CropFilter(int id, string name, IVariableNumber maximumYield, IVariableNumber minimumYield, IVariableNumber maximumMoisture, IVariableNumber minimumMoisture, IVariableNumber cropWeight, IVariableNumber standardPayableMoisture)
        {
            ID = id;
            Name = name;
            MaximumYield = maximumYield;
            MinimumYield = minimumYield;
            MaximumMoisture = maximumMoisture;
            MinimumMoisture = minimumMoisture;
            CropWeight = cropWeight;
            StandardPayableMoisture = standardPayableMoisture;
        }

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// A null override does nothing; otherwise the ID is reconciled first and then each
        /// supplied value is copied.
        /// </summary>
        public void OverrideFrom(CropFilter cropFilterOverride)
        {
            if (cropFilterOverride != null)
            {
                // An ID of 0 counts as unset. For example, this ID 0 with override ID 7 becomes 7;
                // 5 with 7 throws; 5 with 5 passes and keeps 5.
                if (ID != 0)
                {
                    if (ID != cropFilterOverride.ID)
                    {
                        // Thrown before any value is copied, so a mismatch leaves this filter
                        // unchanged.
                        throw new System.ApplicationException(String.Format("ID's do not match {0} and {1}", ID, cropFilterOverride.ID));
                    }
                }
                else
                {
                    ID = cropFilterOverride.ID;
                }

                // Only non-null override values replace current ones, so a partial override keeps
                // this filter's other values.
                if (cropFilterOverride.Name != null)
                {
                    Name = cropFilterOverride.Name;
                }
                if (cropFilterOverride.CropWeight !=null)
                {
                    // Each copied number is cloned through ICloneable, so later changes to the
                    // override's objects do not reach this filter. The cast throws if a supplied
                    // value does not implement ICloneable.
                    CropWeight = (IVariableNumber)((ICloneable)cropFilterOverride.CropWeight).Clone();
                }
                if (cropFilterOverride.StandardPayableMoisture != null)
                {
                    StandardPayableMoisture = (IVariableNumber)((ICloneable)cropFilterOverride.StandardPayableMoisture).Clone();
                }
                if (cropFilterOverride.MaximumMoisture != null)
                {
                    MaximumMoisture = (IVariableNumber)((ICloneable)cropFilterOverride.MaximumMoisture).Clone();
                }
                if (cropFilterOverride.MinimumMoisture != null)
                {
                    MinimumMoisture = (IVariableNumber)((ICloneable)cropFilterOverride.MinimumMoisture).Clone();
                }
                if (cropFilterOverride.MaximumYield != null)
                {
                    MaximumYield = (IVariableNumber)((ICloneable)cropFilterOverride.MaximumYield).Clone();
                }
                if (cropFilterOverride.MinimumYield != null)
                {
                    MinimumYield = (IVariableNumber)((ICloneable)cropFilterOverride.MinimumYield).Clone();
                }
            }
        }

    }
}
