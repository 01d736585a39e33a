namespace Lorlatra.Layout.Types
{
    /// <summary>
    /// Wire codes for CV operations; the values are fixed protocol bytes and must not be
    /// renumbered.
    /// </summary>
    public enum CvActionType
    {
        Write = 0x40,
        Read = 0x41,
        // Both are writes on the command characteristic: the values go into the CVs one after
        // another from the start address, as for Write.
        Sequential = 0x40,
        LR = 0x40
    }
}
