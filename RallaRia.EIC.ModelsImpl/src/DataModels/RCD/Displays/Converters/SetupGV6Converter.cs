/*
 * Adapts GV7 setup conversion by blanking the ISO name on implements and the ISO, config and tank
 * names on each swath look-ahead entry. It keeps GV7's comment copy and swath settings array.
 */
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;


namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Converters
{
    public class SetupGV6Converter : SetupGV7Converter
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
    }
}
