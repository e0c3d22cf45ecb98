namespace RallaRia.RepresentationReference
{
    /// <summary>
    /// The domain tags of the catalogue's representations. Callers only cast it to int, so no
    /// member is named here.
    /// </summary>
    public enum RepresentationList : int
    {
    }
}
