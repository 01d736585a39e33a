namespace Lorlatra.Layout.Types
{
    /// <summary>
    /// Wire codes for CV operations; the values are fixed protocol bytes and must not be
    /// renumbered.
    /// </summary>
    public enum CvActionType
    {
        Write = 0x40,
        Read = 0x41
    }
}
