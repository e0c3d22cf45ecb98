/*
 * Converts prescription files given a prescription type, rate column, loss-of-GPS and out-of-field
 * rates, and a unit of measure. Overloads take one file, several files, or one file plus a name to
 * save under; GetRxInfo returns an IRxInfo built from the same inputs.
 */
using RallaRia.EIC.Models.RCD.Enums;

namespace RallaRia.EIC.Models.RCD
{
    public interface IRxConverter
    {
        void Convert(string path, string fileName, PrescriptionType rxType, string rxColumnName, double lossOfGpsRate,
         double outOfFieldRate, string unitOfMeasure);

        void Convert(string path, string[] fileNames, PrescriptionType rxType, string rxColumnName, double lossOfGpsRate,
            double outOfFieldRate, string unitOfMeasure);

        void Convert(string path, string fileName, PrescriptionType rxType, string rxColumnName, double lossOfGpsRate, 
            double outOfFieldRate, string unitOfMeasure, string fileNameToSave);
        
        IRxInfo GetRxInfo(string path, string fileName, PrescriptionType rxType, string rxColumnName, double lossOfGpsRate,
            double outOfFieldRate, string unitOfMeasure);
    }
}
