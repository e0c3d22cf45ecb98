using System;
using System.Globalization;
using System.Collections.Generic;

using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.SpatialTools;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>This class represents a section in a DBAccess data segment.</summary>
    public class Section : HeirarchicalEntity
    {
        private List<int> _meters = new List<int>();
        private int _sectionID;
        private VariableNumber _length;
        private VariableNumber _xLocation;
        private VariableNumber _yLocation;
        private ISpatialValueDefinedType _svSectionStatus;
        private string _columnName = string.Empty;

        // TaskRegion is required in constructor to provide spatial cascade support.
        /// <summary>Initializes a new instance of the <see cref="Section"/> class.</summary>
        /// <param name="sectionID">The section ID.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="sectionCascade">The section whose status value is cascaded, or null.</param>
        public Section(int sectionID, TaskRegion parent, Section sectionCascade)
        {
            // Section ids must be unique within a TaskRegion. The constructor registers the new
            // section with the parent, so building one is enough to add it.
            if (parent.GetSection(sectionID) != null)
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Models.TaskRegionContainsSection, sectionID));
            }

            this._sectionID = sectionID;
            // The status value is chained to the cascade section's status when one is given. Clone
            // passes the source section for this.
            _svSectionStatus = parent.SpatialLayer.
                AddSpatialICValueDefinedType(RepresentationManager.Instance.Representations["dtRecordingStatus"] as DefinedRepresentation, sectionCascade != null ? sectionCascade._svSectionStatus : null);

            parent.AddSection(this);
        }


        /// <summary>
        /// Gets or sets the name of the recording state column.
        /// </summary>
        /// <value>The name of the recording state column.</value>
        public string RecordingStateColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }

        /// <summary>Gets or sets the section ID.</summary>
        /// <value>The section ID.</value>
        public int SectionID
        {
            get { return _sectionID; }
            set { _sectionID = value; }
        }

        /// <summary>Gets or sets the length.</summary>
        /// <value>The length.</value>
        public VariableNumber Length
        {
            get { return _length; }
            set { _length = value; }
        }

        /// <summary>Gets or sets the X location.</summary>
        /// <value>The X location.</value>
        public VariableNumber XLocation
        {
            get { return _xLocation; }
            set { _xLocation = value; }
        }

        /// <summary>Gets or sets the Y location.</summary>
        /// <value>The Y location.</value>
        public VariableNumber YLocation
        {
            get { return _yLocation; }
            set { _yLocation = value; }
        }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public DefinedTypeValue Status
        {
            get
            {
                if (IsStatusNull())
                {
                    return null;
                }
                return _svSectionStatus.Value;
            }
            set
            {
                if (value == null)
                {
                    SetStatusNull();
                }
                else
                {
                    // Only values whose domain is dtRecordingStatus are accepted, compared
                    // case-insensitively.
                    if (string.Compare(value.Representation.DomainID, "dtRecordingStatus", true, System.Globalization.CultureInfo.InvariantCulture) != 0)
                    {
                        throw new ArgumentException(Models.UnexpectedStatusRepresentation);
                    }
                    _svSectionStatus.Value = value;
                }
            }
        }

        /// <summary>
        /// Gets the spatial value status.
        /// </summary>
        /// <value>The spatial value status.</value>
        public ISpatialValueDefinedType SpatialValueSectionStatus
        {
            get { return this._svSectionStatus; }
        }

        /// <summary>Gets the collection of meter IDs.</summary>
        /// <value>The collection of meter IDs.</value>
        public List<int> Meter
        {
            get { return _meters; }
        }

        /// <summary>
        /// Determines whether the Status is null.
        /// </summary>
        /// <returns>
        /// 	true if the Status is null, false if it holds a value
        /// </returns>
        public bool IsStatusNull()
        {
            return !_svSectionStatus.IsValid();
        }

        /// <summary>
        /// Sets whether the Status to null.
        /// </summary>
        public void SetStatusNull()
        {
            _svSectionStatus.SetInvalid();
        }


        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            this.Meter.Clear();
        }

        /// <summary>
        /// Clones the specified parent.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns></returns>
        public Section Clone(TaskRegion parent)
        {
            // Returns the parent's existing section with this id unchanged when there is one, so
            // clone attributes are applied only to a newly made section.
            Section section = parent.GetSection(this.SectionID);
            if (section == null)
            {
                section = new Section(this.SectionID, parent, this);
                // The VariableNumber references are shared with the source, while the meter list
                // is copied.
                section.XLocation = XLocation;
                section.YLocation = YLocation;
                section.Length = Length;
                section._meters = new List<int>(_meters);
            }
            return section;
        }

        /// <summary>Adds the meter to the section.</summary>
        /// <param name="meterID">The meter ID.</param>
        public void AddMeter(int meterID)
        {
            // Meter ids are kept unique in insertion order.
            if (!_meters.Contains(meterID))
            {
                _meters.Add(meterID);
            }
        }
    }

}
