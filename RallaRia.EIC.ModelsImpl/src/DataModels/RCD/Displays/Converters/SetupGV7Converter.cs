/*
 * Base setup converter that fills the underscored members from their matching properties. Set for
 * fields copies comments. Set for implements calls SetIsoName and then SetSwathLookAheadTime on
 * each implement, and the virtual hooks let the GV6 and GV5 subclasses blank or drop data while
 * keeping this loop.
 */
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Converters;


namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Converters
{
    public class SetupGV7Converter : ISetupConverter
    {
        public virtual void Set(IList<IField> fields)
        {
            // Entries are cast to FieldType, so a different IField implementation throws
            // InvalidCastException.
            foreach (FieldType fieldType in fields)
            {
                fieldType._Comment = fieldType.Comment;
            }
        }

        public virtual void Set(IList<IImplement> implements)
        {
            foreach (SetupTypeImplement setupImplement in implements)
            {
                SetIsoName(setupImplement);
                SetSwathLookAheadTime(setupImplement);
            }
        }

        protected virtual void SetIsoName(SetupTypeImplement implement)
        {
            implement._ISONAME = implement.ISOName;
        }

        protected virtual void SetSwathLookAheadTime(SetupTypeImplement implement)
        {
            // Without an equipment definition or its look-ahead list, the implement keeps whatever
            // swath settings it already had.
            if(implement.EquipmentDefinition == null ||
                implement.EquipmentDefinition.SwathLookAheadTimes == null)
            {
                return;
            }
            
            // This runs before the copy below, which reads from these same entries.
            foreach (SwathLookAheadTimes swathLookAheadTime in implement.EquipmentDefinition.SwathLookAheadTimes)
            {
                SetSwathAttributes(swathLookAheadTime);
            }

            // Each call replaces any earlier settings object. _ImplementDefinition must be
            // non-null here or this line throws.
            implement._ImplementDefinition._ImplementSwathSettings = new ImplementSwathSettings();

            // Builds _LookAheadTimes from the look-ahead list through ref into the new settings
            // object, passing SwathLookAheadTimes.Create for the elements.
            ModelUtil.CopyToArray(
                    ref implement._ImplementDefinition._ImplementSwathSettings._LookAheadTimes,
                    implement.EquipmentDefinition.SwathLookAheadTimes,
                    SwathLookAheadTimes.Create);
        }

        protected virtual void SetSwathAttributes(SwathLookAheadTimes swathLookAheadTimes)
        {
            swathLookAheadTimes._ISOName = swathLookAheadTimes.ISOName;
            swathLookAheadTimes._ConfigName = swathLookAheadTimes.ConfigName;
            swathLookAheadTimes._TankName = swathLookAheadTimes.TankName;
        }
    }
}
