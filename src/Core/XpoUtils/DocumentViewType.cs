namespace QPulseWebServices.Core.XpoUtils
{
    /// <summary>
    /// The revision statuses a document view can show.
    /// </summary>
    public enum DocumentViewType
    {
        Draft = 1,
        DraftApproved,
        Active,
        Inactive,
        Obsolete
    }
}
