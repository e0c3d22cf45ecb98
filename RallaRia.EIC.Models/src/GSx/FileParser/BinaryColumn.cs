/*
 * Describes one column of the binary record layout: the kind of value it holds, its units, its
 * rate type, where its value sits in a BinaryRecord, and its rate id. Each instance is fixed once
 * it is built. BinaryColumns.AddColumn creates and stores the instances, and its lookups match on
 * RateId, ValueIndex or ValueName.
 */
namespace RallaRia.EIC.Models.GSx.FileParser
{
    public class BinaryColumn
    {
        #region enums

        /// <summary>
        /// this enum defines the different types of columns
        /// </summary>
        public enum ValueNames
        {
            Filler = 0,
            Longitude = 1,
            Latitude = 2,
            Elevation = 3,
            ElevationCm = 13,
            Distance = 4,
            Heading = 5,
            Flow = 11,
            Moisture = 12,
            Boundary = 100,
            /// <summary>
            /// Values below 500 are the fixed channels. BinaryColumns.GetColumnFromValueName throws
            /// for any value of 500 or more, so Seed through Harvest and the 1200-range names can
            /// only be found by rate id or value index.
            /// </summary>
            Seed = 500,
            Fertilizer = 600,
            Pesticide = 700,
            Other = 800,
            Tillage = 900,
            Application = 1000,
            Harvest = 1100,
            // Names used by the GSx readers and writers of 011 (several are other names of the members above).
            Lat = Latitude,
            Lon = Longitude,
            latitude = Latitude,
            longitude = Longitude,
            elevation = Elevation,
            distance = Distance,
            heading = Heading,
            /// <summary>
            /// Aliases share an underlying value, so Enum.ToString on such a value may print either
            /// name. BinaryRecord.ToString, and through it record equality, depends on that text.
            /// </summary>
            GeneralPurpose10 = ElevationCm,
            CleanMass = Flow,
            Product = 1200,
            ProductOrMoisture = 1201,
            Singulation = 1202,
            AppliedRate = 1203,
            LiquidProduct = 1204,
            DryProduct = 1205,
            Depth = 1206,
            Height = 1207
        };


        public enum RateTypes
        {
            NoType = 0,
            Measured = 1,
            Mapped = 2,
            Target = 3,
            Metered = 4,
            TargetNoBinary = 9,
            // Names used by the GSx readers and writers of 011 (several are other names of the members above).
            Control = 5,
            TargetCapable = 6
        };

        #endregion enums

        int _units = -1;
        RateTypes _rateType;
        int _valueIndex;
        int _rateId;
        ValueNames _valueName;

        /// <summary>
        /// Arguments are stored unchanged. The order here puts valueIndex and rateId before
        /// rateType, while BinaryColumns.AddColumn takes rateType before valueIndex.
        /// </summary>
        public BinaryColumn(ValueNames valueName, int units, int valueIndex, 
            int rateId, RateTypes rateType)
        {
            _valueName = valueName;
            _units = units;
            _valueIndex = valueIndex;
            _rateId = rateId;
            _rateType = rateType;
        }

        public ValueNames ValueName
        {
            get { return _valueName; }
        }

        public int Units
        {
            get { return _units; }
        }

        public RateTypes RateType
        {
            get { return _rateType; }
        }

        /// <summary>
        /// Position of this column's value in BinaryRecord.Values. BinaryObject.ProcessDelta writes
        /// its running rate there, and BinaryRecord.ToString reads it.
        /// </summary>
        public int ValueIndex
        {
            get { return _valueIndex; }
        }

        public int RateId
        {
            get { return _rateId; }
        }
    }
}
