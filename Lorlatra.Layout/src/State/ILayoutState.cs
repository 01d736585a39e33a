namespace Lorlatra.Layout.State
{
    /// <summary>
    /// State shared by the Layout module's pages.
    /// </summary>
    public interface ILayoutState
    {
    }
}
