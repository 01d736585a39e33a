/*
 * Merges Bluetooth LE scan results into the observable list of ScanResultViewModel the UI shows,
 * and prunes stale ones. TryPush drops results without advertisement data, updates entries already
 * shown, and passes the rest to Concat. Concat updates any match again, skips devices with no
 * name, merges duplicates within the batch by uuid, and appends the new entries after the loop.
 * Matching uses GetUuid, which returns Guid.Empty for unrecognised devices, so all such devices
 * share one key. RemoveOffline removes entries not advertised for 5 s.
 */
using Lorlatra.Layout.ViewModels;
using DynamicData;
using Plugin.BluetoothLE;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorlatra.Layout.Extentions
{
    public static class CollectionsExtentions
    {
        private const int TIMEOUT = 5000;
        public static void Concat(this System.Collections.ObjectModel.ObservableCollection<ScanResultViewModel> devices, IList<IScanResult> results)
        {
            List<ScanResultViewModel> actual = new List<ScanResultViewModel>();

            foreach (IScanResult result in results)
            {
                // Searches only entries present before this call; new ones gathered in actual are
                // checked separately below.
                ScanResultViewModel guiScan = devices.FirstOrDefault(x => x.Uuid.Equals(result.GetUuid()));

                if (guiScan != null)
                {
                    guiScan.TrySet(result);
                }
                else
                {

                    guiScan = actual.FirstOrDefault(x => x.Uuid.Equals(result.GetUuid()));
                    // A duplicate uuid within one batch adds only the first named result; later
                    // ones with the same key are dropped. Results without a name never create an
                    // entry, though they still update existing ones.
                    if (guiScan == null && !string.IsNullOrEmpty(result.Device.Name))
                    {
                        guiScan = new ScanResultViewModel();
                        guiScan.TrySet(result);
                        actual.Add(guiScan);
                    }

                }
            }
            if (actual.Any())
            {
                // Appended only after the loop, so lookups in devices during the loop never see
                // this batch.
                devices.AddRange(actual);
            }
        }
        public static void TryPush(this System.Collections.ObjectModel.ObservableCollection<ScanResultViewModel> devices, IList<IScanResult> results)
        {
            List<IScanResult> actual = new List<IScanResult>();
            foreach (IScanResult result in results)
            {
                if (result.AdvertisementData != null)
                {
                    ScanResultViewModel guiScan = devices.FirstOrDefault(x => x.Uuid == result.GetUuid());

                    if (guiScan != null)
                    {
                        guiScan.TrySet(result);
                    }
                    else
                    {
                        actual.Add(result);
                    }
                }
            }
            devices.Concat(actual);
        }

        public static void RemoveOffline(this System.Collections.ObjectModel.ObservableCollection<ScanResultViewModel> devices)
        {
            // LastAdvertise is compared with UtcNow, so it must hold UTC. An entry advertised at
            // time t is removed once now passes t plus 5000 ms.
            var oldScan = devices.Where(x => x.LastAdvertise.AddMilliseconds(TIMEOUT) < DateTime.UtcNow);
            // ToList takes a snapshot first, so removing items does not change the sequence being
            // enumerated.
            foreach (ScanResultViewModel scan in oldScan.ToList())
            {
                devices.Remove(scan);
            }
        }
    }
}
