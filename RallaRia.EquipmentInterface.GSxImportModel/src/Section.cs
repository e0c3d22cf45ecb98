using System.Collections.Generic;

using System;
using RallaRia.GISGeneral;
using RallaRia.GISGeneral.DefaultImplementation;
using RallaRia.SpatialII.DefaultImplementation;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.EquipmentInterface.Diagnostics;
using RallaRia.EquipmentInterface.SpatialLibrary;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxImportModel
{
    /// <summary>
    /// Base class for a section. It holds the id, length, and  x,y locations.
    /// </summary>
	public class Section : HeirarchicalEntity
    {
		int _sectionID;
        private RallaRia.RepresentationSystem.VariableNumber _length;
        private RallaRia.RepresentationSystem.VariableNumber _xLocation;
        private RallaRia.RepresentationSystem.VariableNumber _yLocation;
		private List<int> _meters = new List<int>();
		private RallaRia.GISGeneral.Interfaces.ISpatialValueDefinedType _svSectionStatus;

        private string _columnName = string.Empty;

        /// <summary>
		/// The constructor.
        /// The new section is added to its parent task region.
        /// </summary>
        /// <param name="sectionID"></param>
        /// <param name="parent"></param>
        /// <param name="sectionCascade"></param>
        public Section(int sectionID, TaskRegion parent, Section sectionCascade)
		{
			// Section ids must be unique within a task region; the check runs before any spatial
			// column is created.
			if ( parent.GetSection(sectionID) != null)
			{
				ExceptionManager.Throw(new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.TaskRegionContainsSection, sectionID)));
			}

			this._sectionID = sectionID;

			// Each section adds a recording-status column to the parent's layer. Passing a source
			// section links the new column to that section's status column.
			_svSectionStatus = parent.SpatialLayer.AddSpatialICValueDefinedType( RallaRia.RepresentationSystem.RepresentationManager.Instance.Representations["dtRecordingStatus"] as RallaRia.RepresentationSystem.DefinedRepresentation, sectionCascade != null ? sectionCascade._svSectionStatus : null );
			// Registration comes last, so a failed column creation leaves no section behind in the
			// region.
			parent.AddSection(this);
		}

        /// <summary>
        /// Returns the name of the spatial value column corrsponding to this
        /// section on the task region.
        /// </summary>
        public string RecordingStateColumnName
        {
            get
            {
                return _columnName;
            }
            set
            {
                _columnName = value;
            }
        }

        /// <summary>
        /// The section id
        /// </summary>
		public int SectionID
        {
            get
            {
                return _sectionID;
            }
			// Changing the id after construction skips the uniqueness check that the constructor
			// applies.
			set
			{
				_sectionID = value;
			}
        }

		/// <summary>
		/// The section length
		/// </summary>
		public RallaRia.RepresentationSystem.VariableNumber Length
        {
            get
            {
                return _length;
            }
            set
            {
                _length = value;
            }
        }

		/// <summary>
		/// The sections x location
		/// </summary>
		public RallaRia.RepresentationSystem.VariableNumber XLocation
        {
            get
            {
                return _xLocation;
            }
            set
            {
                _xLocation = value;
            }
        }

        /// <summary>
		/// The sections y location
        /// </summary>
		public RallaRia.RepresentationSystem.VariableNumber YLocation
        {
            get
            {
                return _yLocation;
            }
            set
            {
                _yLocation = value;
            }
        }

		/// <summary>
		/// Gets the status of the section at the last appended location on a task region.
		/// </summary>
		public RallaRia.RepresentationSystem.DefinedTypeValue Status
		{
			get 
			{ 
				// Null means the spatial value is invalid, not a stored null.
				if ( IsStatusNull() )
				{
					return null;
				}
				return (_svSectionStatus.Value); 
			}
			set 
			{
				if ( value == null )
				{
					SetStatusNull();
				}
				else
				{
                    // Only values whose domain is "dtRecordingStatus", compared
                    // case-insensitively, are accepted for this column.
                    if (string.Compare(value.Representation.DomainID, "dtRecordingStatus", true, System.Globalization.CultureInfo.InvariantCulture) != 0)
					{
						ExceptionManager.Throw(new ArgumentException(Strings.UnexpectedStatusRepresentation));
					}

					_svSectionStatus.Value = value;
				}
			}
		}

		/// <summary>
		/// Gets the spatial value of the section status.
		/// </summary>
		public RallaRia.GISGeneral.Interfaces.ISpatialValueDefinedType SpatialValueSectionStatus
		{
			get { return _svSectionStatus; }
		}

		/// <summary>
		/// The meter list
		/// </summary>
		public List<int> Meter
		{
			get
			{
				return _meters;
			}
		}

		/// <summary>
		/// Indicates whether the section status is null or not
		/// </summary>
		/// <returns>true if the section status is null</returns>
		public bool IsStatusNull()
		{
			return _svSectionStatus.IsValid() == false;
		}

		/// <summary>
		/// Sets the section status to be null.
		/// </summary>
		public void SetStatusNull()
		{
			_svSectionStatus.SetInvalid();
		}
		/// <summary>
		/// Clears the meters associated with this section
		/// </summary>
		public void Clear()
		{
			this.Meter.Clear();
		}

		/// <summary>
		/// Clones this section creating a new section which is a copy of this section and
		/// returning it to its caller. If the task region already holds a section with
		/// the same id, that section is returned instead.
		/// </summary>
		/// <param name="parent">The task region the cloned section is added to.</param>
		/// <returns>A copy of this section</returns>
		public Section Clone( TaskRegion parent )
		{
			// Returns the section already in the target region if one has the same id, without
			// copying anything into it.
			Section s = parent.GetSection(this.SectionID);
			if (s == null)
			{
				// Passing this instance links the new column to this section's status column.
				s = new Section(this.SectionID, parent, this );
				// The location and length values are shared by reference, not copied; the meter
				// list is copied.
				s.XLocation = XLocation;
				s.YLocation = YLocation;
				s.Length = Length;
				s._meters = new List<int>(_meters);
			}
			return s;
		}

        /// <summary>
        /// Adds a meter to a section
        /// </summary>
        /// <param name="meterID">A meter</param>
        public void AddMeter(int meterID)
        {
            // Meter ids stay unique within a section; insertion order is kept.
            if (!_meters.Contains(meterID))
            {
                _meters.Add(meterID);
            }
        }
    }
}
