using Lorlatra.Layout.CloudHost;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Core.Collections;
using Lorlatra.Nrf.Collections;
using System;
using System.Threading.Tasks;

namespace Lorlatra.DK50018.State {
    /// <summary>
    /// Application dispatcher for this board. It wires up the cloud dispatcher and registers only
    /// the configuration collection; the firmware collection parameter is accepted but not added.
    /// </summary>
    public class DK50018AppDispatcher : IAppDispatcher {
        private CloudDispatcher CloudDispatcher { get; }
        private CollectionsDispatcher CollectionsDispatcher { get; }

        public DK50018AppDispatcher (
            ICloudHost cloudHost,
            FirmwareCollection firmwareCollection,
            Collections.DK50018ConfigurationCollection dK50018ConfigurationCollection
            ) {
            CloudDispatcher = new CloudDispatcher(cloudHost);
            CollectionsDispatcher = new CollectionsDispatcher();
            CollectionsDispatcher.Add(dK50018ConfigurationCollection);
        }

        /// <summary>
        /// Blocks the calling thread until the cloud dispatcher has started and the first
        /// collection pass has ended.
        /// </summary>
        public void Start () {
            CloudDispatcher.Start().Wait();
            Task.Run(() => CollectionsDispatcher.Start()).Wait();
        }

        public void Stop () {
            CloudDispatcher.Stop();
            CollectionsDispatcher.Stop();
        }

        /// <summary>
        /// Sign-in and sign-out synchronize the configurations with the account; each waits for the
        /// pass to end.
        /// </summary>
        public void OnSignIn () {
            Task.Run(() => CollectionsDispatcher.OnSignIn()).Wait();
        }

        public void OnSignOut () {
            Task.Run(() => CollectionsDispatcher.OnSignOut()).Wait();
        }
    }
}
