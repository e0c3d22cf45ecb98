/*
 * Chooses, from the target display, how the underscore-prefixed fields of setup fields and
 * implements are filled from their public properties. GetConverter picks the current converter
 * only for the two GS3 2630 display instances, matched by reference, and the previous converter
 * for every other display. The current converter copies comments, ISO names and swath look-ahead
 * attributes and builds new swath settings. The previous converter inherits the loop over
 * implements but overrides each step to clear those fields instead.
 */
using System.Collections.Generic;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Converters
{
    public class SetupConverter
    {
        public static ISetupConverter GetConverter(DisplayInfo displayInfo)
        {
            // ReferenceEquals means only the shared static instances qualify; an equal but
            // separate DisplayInfo object falls through to the previous converter.
            if (ReferenceEquals(displayInfo, DisplayInfo.Current_GS3_2630) ||
                ReferenceEquals(displayInfo, DisplayInfo.Previous_GS3_2630))
            {
                return new SetupCurrentConverter();
            }

            return new SetupPreviousConverter();
        }
    }

    public class SetupCurrentConverter : ISetupConverter
    {
        public virtual void Set(IList<IField> fields)
        {
            // The foreach casts each item to FieldType, so a list holding any other IField
            // implementation throws InvalidCastException.
            foreach (FieldType field in fields)
            {
                field._Comment = field.Comment;
            }
        }

        public virtual void Set(IList<IImplement> implements)
        {
            foreach (SetupTypeImplement implement in implements)
            {
                // Both steps are virtual, so SetupPreviousConverter reuses this loop while
                // clearing fields instead of copying them.
                SetIsoName(implement);
                SetSwathLookAheadTime(implement);
            }
        }

        protected virtual void SetIsoName(SetupTypeImplement implement)
        {
            implement._ISONAME = implement.ISOName;
        }

        protected virtual void SetSwathLookAheadTime(SetupTypeImplement implement)
        {
            // With no equipment definition or no look-ahead times, the implement's swath settings
            // are left as they were.
            if (implement.EquipmentDefinition == null || implement.EquipmentDefinition.SwathLookAheadTimes == null) { return; }

            foreach (SwathLookAheadTimes swathLookAheadTimes in implement.EquipmentDefinition.SwathLookAheadTimes)
            {
                SetSwathAttributes(swathLookAheadTimes);
            }

            // The swath settings are replaced by a new object on each call, and the look-ahead
            // times are then copied into its array.
            implement._ImplementDefinition._ImplementSwathSettings = new ImplementSwathSettings();

            ModelUtil.CopyToArray(ref implement._ImplementDefinition._ImplementSwathSettings._LookAheadTimes,
                implement.EquipmentDefinition.SwathLookAheadTimes, SwathLookAheadTimes.Create);
        }

        protected virtual void SetSwathAttributes(SwathLookAheadTimes swathLookAheadTimes)
        {
            swathLookAheadTimes._ISOName = swathLookAheadTimes.ISOName;
            swathLookAheadTimes._ConfigName = swathLookAheadTimes.ConfigName;
            swathLookAheadTimes._TankName = swathLookAheadTimes.TankName;
        }
    }

    public class SetupPreviousConverter : SetupCurrentConverter
    {
        protected override void SetSwathAttributes(SwathLookAheadTimes swathLookAheadTimes)
        {
            swathLookAheadTimes._ISOName = null;
            swathLookAheadTimes._ConfigName = null;
            swathLookAheadTimes._TankName = null;
        }

        protected override void SetIsoName(SetupTypeImplement implement)
        {
            implement._ISONAME = null;
        }

        public override void Set(IList<IField> fields)
        {
            foreach (FieldType field in fields)
            {
                field._Comment = null;
            }
        }

        protected override void SetSwathLookAheadTime(SetupTypeImplement implement)
        {
            if (implement.EquipmentDefinition == null || implement.EquipmentDefinition.SwathLookAheadTimes == null) { return; }

            implement._ImplementDefinition._ImplementSwathSettings = null;
        }
    }
}
