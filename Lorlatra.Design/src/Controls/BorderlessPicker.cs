/*
 * Subclasses Picker without adding any members, so it behaves as a plain Picker under its own
 * type.
 */
using Xamarin.Forms;

namespace Lorlatra.Design.Controls
{
    public class BorderlessPicker : Picker
    {
    }
}
