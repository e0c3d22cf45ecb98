/*
 * Trims the GV6 setup output further. Field comments and implement swath settings are cleared
 * instead of copied. Implements still go through the inherited GV7 Set loop, so the GV6 override
 * nulls the ISO name before this swath step runs.
 */
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;


namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Converters
{
    public class SetupGV5Converter : SetupGV6Converter
    {
        /// <summary>
        /// Each entry is cast to FieldType, so any other IField implementation throws
        /// InvalidCastException.
        /// </summary>
        public override void Set(IList<IField> fields)
        {
            foreach (FieldType fieldType in fields)
            {
                fieldType._Comment = null;
            }
        }

        protected override void SetSwathLookAheadTime(SetupTypeImplement implement)
        {
            if (implement.EquipmentDefinition == null ||
                implement.EquipmentDefinition.SwathLookAheadTimes == null)
            {
                return;
            }

            // Swath attributes are not set here. The settings block is dropped only when
            // look-ahead times exist; otherwise the earlier value stays.
            implement._ImplementDefinition._ImplementSwathSettings = null;
        }
    }
}
