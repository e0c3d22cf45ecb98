namespace RallaRia.EquipmentInterface.GSxImportModel
{
    using System.Collections.Generic;

    /// <summary>
    /// This class contains the items common to all loads
    /// </summary>
    public abstract class Load : HeirarchicalEntity
    {
        #region Load_Private_Members

        private int _loadNumber;
        /// <summary>
        /// Duplicates and insertion order are kept, and subclass Clone methods copy the modules in
        /// that same order.
        /// </summary>
        private List<int> _loadModuleList = new List<int>();
        #endregion
        #region Load_Constructors
        protected Load()
        {
        }
        #endregion
        #region Load_Public_ISH_Methods
        /// <summary>
        /// This must be implemented by the sub classes to perform the unique clone implementations
        /// </summary>
        abstract public Load Clone();

        /// <summary>
        /// This is the live list, not a copy.
        /// </summary>
        public List<int> LoadModule
        {
            get { return _loadModuleList; }
        }

        public int LoadNumber
        {
            get { return _loadNumber; }
            set { _loadNumber = value; }
        }
        #endregion
        #region Load_Public_ISH_Methods
        /// <summary>
        /// Overridden by classes that have sub-nodes that need to be cleared (i.e. HarvestLoad and RFBlock tree)
        /// </summary>
        public virtual void Clear()
        { 
        }
        #endregion
        #region Load_Public_Methods

        /// <summary>
        /// Appends without checking for duplicates.
        /// </summary>
        public void AddLoadModule(int loadModule)
        {
            _loadModuleList.Add(loadModule);
        }

        #endregion
    }
}
