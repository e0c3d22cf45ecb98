using System.Collections.Generic;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxImportModel
{
	/// <summary>
	/// Class that represents a field.
	/// </summary>
	public class Field : TaggedEntity
    {
        private string _name = string.Empty;
        private List<ProcSeason> _procSeasons = new List<ProcSeason>();

        /// <summary>
        /// The name of the field.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Holds a list of process seasons in a field
        /// </summary>
        public List<ProcSeason> ProcSeason
        {
            get
            {
                return _procSeasons;
            }
        }

        /// <summary>
        /// Clear all procseasons from the field
        /// </summary>
        public void Clear()
        {
            foreach (ProcSeason procSeason in this.ProcSeason)
            {
                procSeason.Clear();
            }
			this.ProcSeason.Clear();
		}

        /// <summary>
        /// Adds a process season to a field
        /// </summary>
        /// <param name="procSeason">A process season entity</param>
        public void AddProcSeason(ProcSeason procSeason)
        {
            if (procSeason == null)
            {
                ExceptionManager.Throw(new System.ArgumentNullException(Strings.ProcSeason));
            }

            // Equality depends on Tag and on the parent's identity. A season parented by another
            // field can therefore be judged equal here, be skipped, and then be reparented.
            if (!_procSeasons.Contains(procSeason))
            {
                _procSeasons.Add(procSeason);
            }
            // The parent is set whether or not the season was stored.
            procSeason.SetParent(this);
        }
    }
}
