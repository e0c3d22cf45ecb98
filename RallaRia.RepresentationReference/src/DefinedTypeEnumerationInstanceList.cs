using RallaRia.RepresentationSystem;

namespace RallaRia.RepresentationReference
{
    /// <summary>
    /// Typed shortcuts to the enumeration members of the live catalogue's defined types. The same
    /// member object is returned on every call, so callers may compare them by reference.
    /// </summary>
    public static class DefinedTypeEnumerationInstanceList
    {
        private static EnumerationMember Get(string definedTypeID, string memberID)
        {
            DefinedRepresentation definedRepresentation =
                RepresentationManager.Instance.Representations[definedTypeID] as DefinedRepresentation;
            return definedRepresentation == null ? null : definedRepresentation.EnumerationMembers[memberID];
        }

        public static EnumerationMember dtiHeaderStatusOn
        {
            get { return Get("dtHeaderStatus", "dtiHeaderStatusOn"); }
        }

        public static EnumerationMember dtiRecordingStatusOff
        {
            get { return Get("dtRecordingStatus", "dtiRecordingStatusOff"); }
        }

        public static EnumerationMember dtiRecordingStatusOn
        {
            get { return Get("dtRecordingStatus", "dtiRecordingStatusOn"); }
        }
    }
}
