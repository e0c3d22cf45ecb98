/*
 * Disposable root view of an RCD card model, exposing each stream kind: a single setup stream, one
 * global stream and one global AB curve stream, and lists for the load, log, tank fill, field,
 * surface water, transport and fuel diary kinds. The methods query across these streams, returning
 * every stream, those for one field ID, those that can be imported, or those of one
 * TargetStreamType.
 */
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.ContractorDoc;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Spatial;

namespace RallaRia.EIC.Models.RCD
{
    public interface IRcdCardModel : System.IDisposable
    {       
        IList<ILoadStream> LoadStreams { get; }
        ISetupStream SetupStream { get; }       
        IList<ILogStream> LogStreams { get; }
        IList<ITankFillCalculatorStream> TankFillCalculatorStreams { get; }        
        IList<IFieldExportStream> FieldExportStreams { get; }
        IList<IFieldImportExportStream> FieldImportExportStreams { get; }
        IList<IFieldFlagStream> FieldFlagStreams { get; }
        IGlobalStream GlobalStream { get; }
        IList<IFieldABCurveStream> FieldABCurveStreams { get; }
        IList<ISurfaceWaterManagementStream> SurfaceWaterManagementStreams { get; }
        IGlobalABCurveStream GlobalABCurveStream { get; }
        IList<ITransportLogStream> TransportLogStreams { get; }
        IList<IFuelDiaryStream> FuelDiaryStreams { get; }

        IList<IRcdStream> GetAllStreams();

        IList<IRcdStream> FindByFieldID(System.Guid fieldID);

        IList<IRcdStream> GetAllImportableStreams();

        IList<IRcdStream> GetStreams(TargetStreamType type);
    }
}
