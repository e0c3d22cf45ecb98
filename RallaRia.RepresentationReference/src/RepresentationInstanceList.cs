/*
 * Gives one property per catalogue representation, each looking up its domain ID in
 * RepresentationManager.Instance on every read. The `as` cast makes a missing entry, or an entry
 * of another kind, come back as null instead of throwing. Nothing is stored here, so a reload of
 * the catalogue shows up on the next read.
 */
using RallaRia.RepresentationSystem;

namespace RallaRia.RepresentationReference
{
    /// <summary>
    /// Typed shortcuts to the representations of the live catalogue, named after their domain IDs.
    /// Each one is looked up in RepresentationManager.Instance on every call.
    /// </summary>
    public static class RepresentationInstanceList
    {
        /// <summary>
        /// All the VariableRepresentation properties go through here. A domain ID that the
        /// catalogue lacks, or that names a defined rather than a variable representation, yields
        /// null, so callers must check before use.
        /// </summary>
        private static VariableRepresentation Get(string domainID)
        {
            return RepresentationManager.Instance.Representations[domainID] as VariableRepresentation;
        }

        /// <summary>
        /// This is the only entry typed as DefinedRepresentation, which is why it bypasses Get; a
        /// VariableRepresentation cast of the same entry would give null.
        /// </summary>
        public static DefinedRepresentation dtOperationClass
        {
            get { return RepresentationManager.Instance.Representations["dtOperationClass"] as DefinedRepresentation; }
        }

        public static VariableRepresentation vrAirTemperature
        {
            get { return Get("vrAirTemperature"); }
        }

        public static VariableRepresentation vrCropWeightBale
        {
            get { return Get("vrCropWeightBale"); }
        }

        public static VariableRepresentation vrCropWeightVolume
        {
            get { return Get("vrCropWeightVolume"); }
        }

        /// <summary>
        /// Each property's string must match the catalogue's domain ID exactly. A misspelt ID
        /// returns null silently rather than failing at compile time.
        /// </summary>
        public static VariableRepresentation vrDistanceTraveled
        {
            get { return Get("vrDistanceTraveled"); }
        }

        public static VariableRepresentation vrEquipmentWidth
        {
            get { return Get("vrEquipmentWidth"); }
        }

        public static VariableRepresentation vrHarvestMoisture
        {
            get { return Get("vrHarvestMoisture"); }
        }

        public static VariableRepresentation vrInlineOffset
        {
            get { return Get("vrInlineOffset"); }
        }

        public static VariableRepresentation vrLatency
        {
            get { return Get("vrLatency"); }
        }

        public static VariableRepresentation vrLateralOffset
        {
            get { return Get("vrLateralOffset"); }
        }

        public static VariableRepresentation vrLoadArea
        {
            get { return Get("vrLoadArea"); }
        }

        public static VariableRepresentation vrRelativeHumidity
        {
            get { return Get("vrRelativeHumidity"); }
        }

        public static VariableRepresentation vrSectionWidth
        {
            get { return Get("vrSectionWidth"); }
        }

        public static VariableRepresentation vrSeedLoadQuantity
        {
            get { return Get("vrSeedLoadQuantity"); }
        }

        public static VariableRepresentation vrSoilTemperature
        {
            get { return Get("vrSoilTemperature"); }
        }

        public static VariableRepresentation vrSolutionRateLiquid
        {
            get { return Get("vrSolutionRateLiquid"); }
        }

        public static VariableRepresentation vrSolutionRateMass
        {
            get { return Get("vrSolutionRateMass"); }
        }

        public static VariableRepresentation vrStandardPayableMoisture
        {
            get { return Get("vrStandardPayableMoisture"); }
        }

        public static VariableRepresentation vrTaskArea
        {
            get { return Get("vrTaskArea"); }
        }

        public static VariableRepresentation vrTurnout
        {
            get { return Get("vrTurnout"); }
        }

        public static VariableRepresentation vrWindSpeed
        {
            get { return Get("vrWindSpeed"); }
        }

        public static VariableRepresentation vrYieldTotalMass
        {
            get { return Get("vrYieldTotalMass"); }
        }

        public static VariableRepresentation vrYieldTotalVolume
        {
            get { return Get("vrYieldTotalVolume"); }
        }

        /// <summary>
        /// The result is a new lookup each time, so two reads return the same object only while the
        /// catalogue keeps that entry.
        /// </summary>
        public static VariableRepresentation vrYieldWetMass
        {
            get { return Get("vrYieldWetMass"); }
        }
    }
}
