namespace QPulseWebServices.Core.Utils.ManagedLists
{
    /// <summary>
    /// Resolves items of a managed reference list, such as a training event's venue.
    /// </summary>
    internal class ReferenceListItemResolver
    {
    }
}
