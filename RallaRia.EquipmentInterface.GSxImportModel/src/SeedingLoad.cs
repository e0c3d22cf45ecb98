/*
 * Carries the seeding-specific parts of a load: seed size, lot number, load quantity and a treated
 * value with its own Specified flag. Clone copies the load modules, number and these fields. It
 * copies Treated only when that value was specified.
 */
namespace RallaRia.EquipmentInterface.GSxImportModel
{
    using RallaRia.RepresentationSystem;
    
    /// <summary>
    /// This class defines the items that are uniquely associated with Seeding Loads
    /// </summary>
    public class SeedingLoad : Load
    {
        private string _seedSize;
        private VariableNumber _loadQuantity;
        private string _lotNumber;
        private Treated _treated;
        /// <summary>
        /// This flag is set only by the Treated setter, because default(Treated) alone cannot show
        /// whether a value was given.
        /// </summary>
        private bool _treatedSpecified;

        public string SeedSize
        {
            get { return _seedSize; }
            set { _seedSize = value; }
        }

        public VariableNumber LoadQuantity
        {
            get { return _loadQuantity; }
            set { _loadQuantity = value; }
        }

        public string LotNumber
        {
            get { return _lotNumber; }
            set { _lotNumber = value; }
        }

        public Treated Treated
        {
            get { return _treated; }
            set { _treated = value; _treatedSpecified = true; }
        }

        public bool TreatedSpecified
        {
            get { return _treatedSpecified; }
        }
    
        /// <summary>
        /// Going through the setter only when the value is specified keeps the clone's
        /// TreatedSpecified equal to the source's.
        /// </summary>
        public override Load Clone()
        {
            SeedingLoad sl = new SeedingLoad();
            foreach (int ii in LoadModule)
            {
                sl.AddLoadModule(ii);
            }
            sl.LoadNumber = LoadNumber;
            sl.LoadQuantity = LoadQuantity;
            sl.LotNumber = LotNumber;
            sl.SeedSize = SeedSize;

            if (TreatedSpecified)
                sl.Treated = Treated;

            return sl;
        }
    }
}
