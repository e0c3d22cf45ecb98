using System;
using System.Collections.Generic;

namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>Contains the important tags from the field.</summary>
    public class Field : TaggedEntity
    {
        /// <summary>Gets or sets the name.</summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }


        /// <summary>Gets the <see cref="ProcSeason"/> </summary>
        /// <value>The collection of <see cref="ProcSeason">ProcSeasons</see>.</value>
        public List<ProcSeason> ProcSeason
        {
            get { return _procSeasons; }
        }

        private List<ProcSeason> _procSeasons = new List<ProcSeason>();
        private string _name = string.Empty;


        /// <summary>Clears the field data. This includes all seasons.</summary>
        public void Clear()
        {
            foreach (ProcSeason procSeason in ProcSeason)
            {
                procSeason.Clear();
            }
            this.ProcSeason.Clear();
        }

        /// <summary>Adds the procSeason.</summary>
        /// <param name="procSeason">The procSeason.</param>
        /// <exception cref="T:System.ArgumentNullException">	<c>procSeason</c> is null.</exception>
        public void AddProcSeason(ProcSeason procSeason)
        {
            if (procSeason == null)
            {
                throw new ArgumentNullException(Models.ProcSeason);
            }
            // Duplicate seasons, judged by Tag and parent, are skipped, but SetParent still runs
            // on the argument.
            if (!_procSeasons.Contains(procSeason))
            {
                _procSeasons.Add(procSeason);
            }
            procSeason.SetParent(this);
        }
    }
}
