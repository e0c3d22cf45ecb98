using System.Collections.Generic;
using RallaRia.Exceptions;
using RallaRia.RepresentationSystem;

namespace RallaRia.EquipmentInterface.GSxImportModel
{
	/// <summary>
	/// Class that represents a process season - which is a representation of the activity
	/// within a field for a particular season and year.
	/// </summary>
	public class ProcSeason : TaggedEntity
	{
        private System.DateTime _date;
		private System.DateTime _value;
		private bool _valueSpecified;
        private List<Crop> _crops = new List<Crop>();
		private List<FieldFeatures> _fieldFeatures = new List<FieldFeatures>();

        /// <summary>
        /// Flags are keyed by flag number, so each number keeps one flag. Flags are not removed by
        /// Clear.
        /// </summary>
        private Dictionary<int, Flag> _flags = new Dictionary<int, Flag>(16);


        /// <summary>
		/// The location features for this procseason
		/// </summary>
		public List<FieldFeatures> FieldFeatures
		{
			get 
			{
				return _fieldFeatures;
			}
		}

        /// <summary>
        /// A date that specifies what day this procSeason happened
        /// </summary>
        public System.DateTime Date
        {
            get
            {
				return _date;
            }
            set
            {
                _date = value;
            }
        }

        /// <summary>
        /// Serial number of operational file.
        /// </summary>
        public System.DateTime Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                _valueSpecified = true;
            }
        }


        /// <summary>
        /// True if the Value property has been set, otherwise false.
        /// </summary>
        public bool ValueSpecified
        {
            get
            {
                return _valueSpecified;
            }
        }




        /// <summary>
        /// The crops for this procseason
        /// </summary>
        public List<Crop> Crop
        {
            get
            {
                return _crops;
            }
        }

        /// <summary>
        /// Returns a list of the flags in this process season. Allows
        /// you to enumerate them.
        /// </summary>
		/// <returns></returns>
        public List<Flag> Flag
        {
            get
            {
                // Returns a snapshot copy: adding to the returned list does not add a flag, and
                // its order follows the dictionary.
                return new List<Flag>(_flags.Values);
            }
        }


		/// <summary>
		/// Clears the field features and crops of this procseason
		/// </summary>
		public void Clear()
		{
			// Field features get no per-item clear. Flags survive Clear.
			this.FieldFeatures.Clear();
            foreach (Crop crop in this.Crop)
            {
                crop.Clear();
            }
            this.Crop.Clear();
		}

        /// <summary>
        /// Adds a field feature to a procseason
        /// </summary>
        /// <param name="fieldFeatures">A field feature entity</param>
        public void AddFieldFeature(FieldFeatures fieldFeatures)
        {
            if (fieldFeatures == null)
            {
                ExceptionManager.Throw(new System.ArgumentNullException(Strings.FieldFeatures));
            }

            // Field features are not deduplicated; Clone depends on this always appending.
            _fieldFeatures.Add(fieldFeatures);
            fieldFeatures.SetParent(this);
        }

        /// <summary>
        /// Adds a crop to a procseason
        /// </summary>
        /// <param name="crop">A crop entity</param>
        public void AddCrop(Crop crop)
        {
            if (crop == null)
            {
                ExceptionManager.Throw(new System.ArgumentNullException(Strings.Crop));
            }

            if (!_crops.Contains(crop))
            {
                _crops.Add(crop);
            }
         

            crop.SetParent(this);
        }



        /// <summary>
        /// Uses the flag number to find a corresponding flag info block, creates one if
        /// one doesn't already exist. It is expected that this routine is used when processing
        /// flag start, flag end, and flag condition operational data messages.
        /// The shape type passed in is expected to only be include or exclude. It is used to
        /// figure out if the flag is a headland flag, or is something else.
        /// </summary>
        /// <param name="flagNumber"></param>
        /// <param name="setupFlagId"></param>
        /// <param name="shapeType">Only valid for include and exclude</param>
        /// <param name="featureType">Valid for feature types other than headland.</param>
        /// <returns></returns>
        public Flag AddFlag(int flagNumber, int setupFlagId, ShapeType shapeType, FeatureType featureType)
        {
            Flag flag;

            // An existing flag keeps its original shape type, feature type and setup id; the
            // arguments are ignored for that flag.
            if (_flags.ContainsKey(flagNumber))
            {
                flag = _flags[flagNumber];
            }
            else
            {
                flag = new Flag();
                flag.ShapeType = shapeType;
                flag.FeatureType = featureType;
                flag.FlagNumber = flagNumber;
                flag.SetupFlagId = setupFlagId;

                _flags[flagNumber] = flag;
            }
            // Parent is reassigned on every call, including lookups of existing flags.
            flag.SetParent(this);

            return flag;
        }


        /// <summary>
        /// Adds a flag instance to this process season. This method may be used to add flags
        /// other than those belonging to a headland flag spec. It is mainly used when reading
        /// in serialzied data model instance data.
        /// </summary>
        /// <param name="flag"></param>
        public void AddFlag(Flag flag)
        {
            if (flag == null)
            {
                ExceptionManager.Throw(new System.ArgumentNullException(Strings.Flag));
            }
            // Replaces any flag already stored under the same number; the old flag keeps its
            // parent link.
            _flags[flag.FlagNumber] = flag;

            flag.SetParent(this);
        }
    }
}
