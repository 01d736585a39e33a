using Lorlatra.Layout.CloudHost;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Core.Collections;
using Lorlatra.Layout.Core.Logger;
using Lorlatra.Nrf.Collections;
using System;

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
        /// Blocks the calling thread until the cloud dispatcher has started.
        /// </summary>
        public void Start () {
            CloudDispatcher.Start().Wait();
        }

        public void Stop () {
            CloudDispatcher.Stop();
        }

        /// <summary>
        /// Sign-in and sign-out are not supported by this app and throw if called.
        /// </summary>
        public void OnSignIn () {
            throw new NotSupportedException();
        }

        public void OnSignOut () {
            throw new NotSupportedException();
        }
    }
}
