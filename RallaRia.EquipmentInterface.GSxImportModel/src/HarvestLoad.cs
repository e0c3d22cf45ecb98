/*
 * Carries the harvest-specific parts of a load: contract, destination and load extent, each with a
 * Specified flag, plus wet mass, average moisture, area and a list of RFBlock children. Equality
 * and hashing use only LoadNumber, so two loads with the same number count as equal whatever else
 * they hold. RFBlock equality and hashing build on this. Clone copies the scalar data and load
 * modules but not the RF blocks.
 */
namespace RallaRia.EquipmentInterface.GSxImportModel
{
    using System;
    using System.Collections.Generic;
    using RallaRia.RepresentationSystem;
    using RallaRia.UnitSystem;
    using RallaRia.Exceptions;

    /// <summary>
    /// This class defines the items that are uniquely associated with Harvest Loads
    /// </summary>
    public class HarvestLoad : Load
    {
        #region HarvestLoad_Private_Members
        private int _contract;
        private bool _contractSpecified = false;
        private VariableNumber _wetMass;
        private LoadExtent _loadExtent;
        private bool _loadExtentSpecified;
        private int _destination;
        private bool _destinationSpecified;
        private VariableNumber _avgMoisture;
        private VariableNumber _area;
        #endregion

        #region HarvestLoad_Public_ISH_Methods
        public int Contract
        {
            get { return _contract; }
            set { _contract = value; _contractSpecified = true; }
        }

        public bool ContractSpecified
        {
            get { return _contractSpecified; }
        }

        public VariableNumber WetMass
        {
            get { return _wetMass; }
            set { _wetMass = value; }
        }

        public LoadExtent LoadExtent
        {
            get { return _loadExtent; }
            set { _loadExtent = value; _loadExtentSpecified = true; }
        }

        public bool LoadExtentSpecified
        {
            get { return _loadExtentSpecified; }
        }

        public int Destination
        {
            get { return _destination; }
            set { _destination = value; _destinationSpecified = true; }
        }

        public bool DestinationSpecified
        {
            get { return _destinationSpecified; }

        }

        public VariableNumber AvgMoisture
        {
            get { return _avgMoisture; }
            set { _avgMoisture = value; }
        }

        public VariableNumber Area
        {
            get { return _area; }
            set { _area = value; }
        }
        public List<RFBlock> RFBlocks
        {
            get { return _rfBlocks; }
        }

        #endregion

        #region HarvestLoad Public Methods
        /// <summary>
        /// The list starts with a capacity of 16 and grows as needed. RFBlocks exposes this same
        /// list, so callers can change it directly.
        /// </summary>
        private List<RFBlock> _rfBlocks = new List<RFBlock>(16);


        /// <summary>
        /// Only LoadNumber is compared: loads 7 and 7 with different contracts are equal. The `is`
        /// test also accepts subclasses of HarvestLoad.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, this))
                return true;

            if (obj == null || !(obj is HarvestLoad))
                return false;

        HarvestLoad other = (HarvestLoad)obj;

            return other.LoadNumber == LoadNumber;
        }

        /// <summary>
        /// This matches Equals by hashing only LoadNumber. LoadNumber should therefore stay fixed
        /// while the load is a key in a hashed collection.
        /// </summary>
        public override int GetHashCode()
        {
            return LoadNumber.GetHashCode();
        }
        #endregion
        #region Load ISH Implementations

        /// <summary>
        /// Only the RF blocks are emptied; load modules and scalar fields are kept.
        /// </summary>
        public override void Clear()
        {
            _rfBlocks.Clear();
        }
        #endregion
        #region HarvestLoad_Public_Methods

        /// <summary>
        /// The duplicate check relies on RFBlock.Equals, which compares RFID and, for blocks under
        /// a HarvestLoad, the parent load. SetParent runs even when an equal block was already
        /// listed, so a skipped duplicate is still parented to this load.
        /// </summary>
        public void AddRFBlock(RFBlock rfBlock)
        {
            if (rfBlock == null)
                ExceptionManager.Throw(new ArgumentNullException(Strings.RFBlock));

            if (!_rfBlocks.Contains(rfBlock))
                _rfBlocks.Add(rfBlock);

            rfBlock.SetParent(this);
        }

        /// <summary>
        /// RF blocks are not copied, so the clone starts with an empty RFBlocks list. Contract,
        /// Destination and LoadExtent are copied only when specified, so the clone's Specified
        /// flags match the source. Area, AvgMoisture and WetMass are assigned as they are,
        /// including null.
        /// </summary>
        public override Load Clone()
        {
            HarvestLoad hl = new HarvestLoad();
            foreach (int ii in LoadModule)
            {
                hl.AddLoadModule(ii);
            }
            hl.LoadNumber = LoadNumber;
            hl.Area = Area;
            hl.AvgMoisture = AvgMoisture;

            if (ContractSpecified)
                hl.Contract = Contract;
            if (DestinationSpecified)
                hl.Destination = Destination;
            if (LoadExtentSpecified)
                hl.LoadExtent = LoadExtent;

            hl.WetMass = WetMass;
            return hl;
        }
        #endregion
    }
}
