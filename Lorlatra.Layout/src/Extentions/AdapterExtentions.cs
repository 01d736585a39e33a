using Plugin.BluetoothLE;
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.MarkupExtension;
using Acr.UserDialogs;
using TextType = Lorlatra.Layout.Types.TextType;

namespace Lorlatra.Layout.Extentions
{
    public static class AdapterExtentions
    {
        /// <summary>
        /// Returns true when a Bluetooth scan may start. Emulators and UWP skip every check. iOS
        /// stops after the adapter check. Other platforms go on to the location permission and
        /// location access checks.
        /// </summary>
        public static async Task<bool> IsScanable(this IAdapter adapter, IUserDialogs dialogs)
        {
            if (DeviceInfo.DeviceType == DeviceType.Virtual)
            {
                return true;
            }

            if (Device.RuntimePlatform == "UWP")
            {
                return true;
            }

            var status = adapter.Status;

            if (Device.RuntimePlatform == "iOS")
            {
                // Blocks the calling thread for 1.5 s; if it runs on the UI thread, the UI freezes
                // for that time. The status is read again after the pause.
                Thread.Sleep(1500);
                status = adapter.Status;
            }

            if (status != AdapterStatus.PoweredOn)
            {
                // Where the app can switch the adapter itself, it asks the user and turns it on.
                // Declining shows a notice and stops the scan.
                if (adapter.CanControlAdapterState())
                {
                    if (await dialogs.ConfirmAsync(LanguageProvider.Get(TextType.EnableBluetooth), LanguageProvider.Get(TextType.BluetoothIsOff)))
                    {
                        adapter.SetAdapterState(true);
                    }
                    else
                    {
                        await dialogs.AlertAsync(LanguageProvider.Get(TextType.LorlatraRequiresBluetooth), LanguageProvider.Get(TextType.BluetoothIsOff));
                        return false;
                    }
                }
                else
                {
                    if (adapter.Status == Plugin.BluetoothLE.AdapterStatus.PoweredOff)
                        await dialogs.AlertAsync("Please turn on Bluetooth adapter");

                    // Opens the system settings so the user can turn Bluetooth on; the status is
                    // read again afterwards.
                    if (adapter.Features.HasFlag(Plugin.BluetoothLE.AdapterFeatures.OpenSettings))
                    {
                        adapter.OpenSettings();
                    }

                    if (adapter.Status == Plugin.BluetoothLE.AdapterStatus.PoweredOff)
                    {
                        await dialogs.AlertAsync("Bluetooth adapter is off");
                        return false;
                    }

                    // Any state other than PoweredOn (e.g. unauthorized or unsupported) stops the
                    // scan.
                    if (adapter.Status != Plugin.BluetoothLE.AdapterStatus.PoweredOn)
                    {
                        return false;
                    }
                }
            }

            // iOS needs no location permission for the scan, so it returns here.
            if (Device.RuntimePlatform == "iOS")
            {
                return true;
            }

            var locationStatus = await CrossPermissions.Current.CheckPermissionStatusAsync<LocationPermission>();
            if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Location))
            {
                await dialogs.AlertAsync("Location permission is required", "Warning");
            }

            // The permission is requested even when it is already granted; the result replaces the
            // value from the check.
            locationStatus = await CrossPermissions.Current.RequestPermissionAsync<LocationPermission>();
            // A refused permission is only reported here. The final result still comes from
            // locationStatus at the end.
            if (locationStatus != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
            {
                await dialogs.AlertAsync("No required permissions for scan", "Error");
            }

            try
            {
                var request = new GeolocationRequest(GeolocationAccuracy.Lowest, TimeSpan.FromMilliseconds(1500));
                // Only when there is no last known location is a fresh fix requested, with a 1.5 s
                // timeout. Success then returns true without looking at locationStatus.
                if (await Geolocation.GetLastKnownLocationAsync() == null)
                {
                    await Geolocation.GetLocationAsync(request);
                    return true;
                }
            }
            catch (FeatureNotSupportedException)
            {
                await dialogs.AlertAsync("Location feature not supported", "Error");
                // Handle not supported on device exception
                return false;
            }
            catch (FeatureNotEnabledException)
            {
                await dialogs.AlertAsync("Location feature not enabled", "Error");
                // Handle not enabled on device exception
                return false;
            }
            catch (Xamarin.Essentials.PermissionException)
            {
            }
            catch (Exception)
            {
                await dialogs.AlertAsync("Location feature is unknown", "Error");
                return false;
            }
            // Reached when a last known location exists or a PermissionException was caught.
            return locationStatus == Plugin.Permissions.Abstractions.PermissionStatus.Granted;
        }
    }
}
