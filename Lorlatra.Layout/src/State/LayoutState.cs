/*
 * Empty ILayoutState implementation, registered as a singleton by RegisterLayout.
 */
namespace Lorlatra.Layout.State
{
    public class LayoutState : ILayoutState
    {
        public LayoutState()
        {

        }
    }
}
