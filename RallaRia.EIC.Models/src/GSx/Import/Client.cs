using System;
using System.Collections.Generic;

namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>Contains the important tags from the client.</summary>
    public class Client : TaggedEntity
    {
        private GsxImportModelRoot _root;

        private List<Farm> _farms = new List<Farm>();

        private string _name = string.Empty;

        /// <summary>Initializes a new instance of the <see cref="Client"/> class.</summary>
        /// <param name="root">The root.</param>
        public Client(GsxImportModelRoot root)
        {
            _root = root;
        }

        /// <summary>Gets or sets the name.</summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>Gets a collection of <see cref="Farm"></see>s.</summary>
        /// <value>The farm.</value>
        public List<Farm> Farm
        {
            get { return _farms; }
        }
 
        /// <summary>Gets the GSx Import Object Model Root.</summary>
        /// <value>The root.</value>
        public GsxImportModelRoot Root
        {
            get { return _root; }
        }
        

        /// <summary>Clears the client data. This includes all farms.</summary>
        public void Clear()
        {
            foreach (Farm objfarm in Farm)
            {
                objfarm.Clear();
            }
            this.Farm.Clear();
        }

        /// <summary>Adds a farm to this client.</summary>
        /// <param name="farm">The farm.</param>
        /// <exception cref="T:System.ArgumentNullException">	<c>farm</c> is null.</exception>
        public void AddFarm(Farm farm)
        {
            if (farm == null)
            {
                throw new ArgumentNullException(Models.Farm);
            }

            // An equal farm that is already listed is not added again, but the one passed in is
            // still re-parented to this client.
            if (!_farms.Contains(farm))
            {
                _farms.Add(farm);
            }

            farm.SetParent(this);
        }
    }
}
