using System;
using System.Collections.Generic;

namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>Contains the important tags from the ProcSeason.</summary>
    public class ProcSeason : TaggedEntity
    {
        DateTime _date;
        DateTime _value;
        bool _valueSpecified;

        /// <summary>Gets the field features.</summary>
        /// <value>The field features.</value>
        public List<FieldFeatures> FieldFeatures
        {
            get { return _fieldFeatures; }
        }

        /// <summary>
        /// Gets or sets the date.
        /// </summary>
        /// <value>The date.</value>
        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public DateTime Value
        {
            get { return _value; }
            set 
            { 
                _value = value;
                _valueSpecified = true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ProcSeason"/> is specified.
        /// </summary>
        /// <value><c>true</c> if specified; otherwise, <c>false</c>.</value>
        public bool ValueSpecified
        {
            get { return _valueSpecified; }
        }

        /// <summary>
        /// Gets the crops.
        /// </summary>
        /// <value>The crop.</value>
        public List<Crop> Crop
        {
            get { return _crops; }
        }

        /// <summary>
        /// Gets the flags.
        /// </summary>
        /// <value>The flag.</value>
        public List<Flag> Flag
        {
            // Returns a new list on each call, so adding to it does not register a flag. Use
            // AddFlag for that.
            get { return new List<Flag>(_flags.Values); }
        }

        private List<Crop> _crops = new List<Crop>();
        private List<FieldFeatures> _fieldFeatures = new List<FieldFeatures>();
        private Dictionary<int, Flag> _flags = new Dictionary<int, Flag>(16);
        
        /// <summary>Clears the procSeason data: field features and crops.</summary>
        public void Clear()
        {
            // Flags are not cleared here. Only field features and crops are removed.
            FieldFeatures.Clear();

            foreach (Crop crop in Crop)
            {
                crop.Clear();
            }
            this.Crop.Clear();
        }

        /// <summary>
        /// Adds the field features.
        /// </summary>
        /// <param name="fieldFeatures">The field features.</param>
        /// <exception cref="System.ArgumentNullException">
        /// fieldFeatures is null.
        /// </exception>
        public void AddFieldFeature(FieldFeatures fieldFeatures)
        {
            if (fieldFeatures == null)
            {
                throw new ArgumentNullException(Models.FieldFeatures);
            }

            // No duplicate check is made, so the same feature can be listed twice.
            _fieldFeatures.Add(fieldFeatures);
            fieldFeatures.SetParent(this);
        }

        /// <summary>Adds a crop.</summary>
        /// <param name="crop">The crop.</param>
        /// <exception cref="T:System.ArgumentNullException">	<c>crop</c> is null.</exception>
        public void AddCrop(Crop crop)
        {
            if (crop == null)
            {
                throw new ArgumentNullException(Models.Crop);
            }

            if (!_crops.Contains(crop))
            {
                _crops.Add(crop);
            }

            crop.SetParent(this);
        }

        /// <summary>Adds a flag to a procseason</summary>
        public Flag AddFlag(int flagNumber, int setupFlagId, ShapeType shapeType, FeatureType featureType)
        {
            Flag f;

            // An existing flag with this number wins, and the shape, feature and setup values
            // passed in are ignored for it.
            if (_flags.ContainsKey(flagNumber))
            {
                f = _flags[flagNumber];
            }
            else
            {
                f = new Flag();
                f.ShapeType = shapeType;
                f.FeatureType = featureType;
                f.FlagNumber = flagNumber;
                f.SetupFlagId = setupFlagId;

                _flags[flagNumber] = f;
            }

            f.SetParent(this);
            return f;

        }

        public void AddFlag(Flag flag)
        {
            if (flag == null)
            {
                throw new ArgumentNullException(Models.Flag);
            }

            // Replaces any flag already stored under the same number.
            _flags[flag.FlagNumber] = flag;
            flag.SetParent(this);
        }
    }
}
