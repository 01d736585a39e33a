/*
 * Registers the library's DFU base service under the given manifest name and upload action,
 * pointing its notifications at NotificationActivity with IsDebug off.
 */
using Android.App;
using Android.Util;
using NO.Nordicsemi.Android.Dfu;

namespace Lorlatra.Droid.NrfDfu
{
    [Service(Exported = false, Name = "no.nordicsemi.android.nrftoolbox.dfu.DfuService", Label = "nRF Toolbox DFU Proxy")]
    [IntentFilter(new[] { "no.nordicsemi.android.action.DFU_UPLOAD" }, Categories = new[] { "android.intent.category.DEFAULT" })]
    public class DfuService : DfuBaseService
    {
        protected override Java.Lang.Class NotificationTarget => Java.Lang.Class.FromType(typeof(NotificationActivity));
        protected override bool IsDebug => false;
    }
}
