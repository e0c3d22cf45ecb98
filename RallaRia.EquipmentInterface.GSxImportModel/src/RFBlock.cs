/*
 * Records one entered RFID with an optional timestamp, latitude, longitude and weight. The
 * timestamp, latitude and longitude setters raise Specified flags, while the weight counts as
 * specified whenever it is non-null. Equality and hashing take the owning load into account when
 * the parent is a HarvestLoad. The same RFID can therefore appear once under each load.
 */
namespace RallaRia.EquipmentInterface.GSxImportModel
{
    using System;
    using RepresentationSystem;

    /// <summary>
    /// RFBlock. These are a representation of the entered RFID(s) with a weight associated (depends on the scale capability)
    /// </summary>
    public class RFBlock : HeirarchicalEntity
    {
        private string _rfID;
        private bool _rfDateTimeSpecified;
        /// <summary>
        /// Defaults to the construction time, but RFDateTimeSpecified remains false until
        /// RFDateTime is assigned.
        /// </summary>
        private DateTime _rfDateTime = DateTime.Now;
        private double _latitude;
        private double _longitude;
        private bool _latitudeSpecified = false;
        private bool _longitudeSpecified = false;
        private VariableNumber _weight;

        public RFBlock(string rfID)
        {
            RFID = rfID;
        }

        /// <summary>
        /// When this block sits under a HarvestLoad, the other block must sit under that very same
        /// load object: HarvestLoad defines no == operator, so this is a reference comparison. The
        /// RFIDs must also match by ordinal string equality. Otherwise only the RFIDs are compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, this))
                return true;

            if (obj == null || !(obj is RFBlock))
                return false;

            RFBlock other = (RFBlock)obj;

            if (Parent is HarvestLoad)
            {
                // A block whose parent is not a HarvestLoad is not equal to this one.
                if (!(other.Parent is HarvestLoad))
                    return false;
                HarvestLoad l = (HarvestLoad)other.Parent;
                return other.RFID == RFID && l == (HarvestLoad)Parent;
            }
            else
            {
                return other.RFID == RFID;
            }
        }
        /// <summary>
        /// The parent's hash is included only when the parent is a HarvestLoad. A null RFID throws
        /// here.
        /// </summary>
        public override int GetHashCode()
        {
            // The parent's hash is its LoadNumber hash, so two blocks with RFID "A" under loads 3
            // and 4 usually hash differently.
            if (Parent is HarvestLoad)
                return Parent.GetHashCode() ^ RFID.GetHashCode();
            else
                return RFID.GetHashCode();
        }

        public string RFID
        {
            get { return _rfID; }
            set { _rfID = value; }
        }

        public DateTime RFDateTime
        {
            get { return _rfDateTime; }
            set { _rfDateTime = value; _rfDateTimeSpecified = true; }
        }

        public bool RFDateTimeSpecified
        {
            get { return _rfDateTimeSpecified; }
        }

        public double Latitude
        {
            get { return _latitude; }
            set { _latitude = value; _latitudeSpecified = true; }
        }

        public bool LatitudeSpecified
        {
            get { return _latitudeSpecified; }
        }

        public double Longitude
        {
            get { return _longitude; }
            set { _longitude = value; _longitudeSpecified = true; }
        }

        public bool LongitudeSpecified
        {
            get { return _longitudeSpecified; }
        }

        public VariableNumber Weight
        {
            get { return _weight; }
            set { _weight = value; }
        }

        /// <summary>
        /// Unlike the other Specified properties there is no flag field; assigning null makes this
        /// false again.
        /// </summary>
        public bool WeightSpecified
        {
            get { return null != _weight; }
        }
    }
}
