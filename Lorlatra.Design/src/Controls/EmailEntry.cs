/*
 * Subclasses Entry without adding any members, so it behaves as a plain Entry under its own type.
 */
using Xamarin.Forms;

namespace Lorlatra.Design.Controls
{
    public class EmailEntry : Entry
    {
    }
}
