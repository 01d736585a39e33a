/*
 * Starts and stops a cloud dispatcher built from the given host, for the app's start and sleep
 * events. Sign-in and sign-out throw NotSupportedException.
 */
using System;
using Lorlatra.Layout.CloudHost;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Core.Collections;
using Lorlatra.Nrf.Collections;

namespace Lorlatra.Nrf.State
{
    public class NrfAppDispatcher: IAppDispatcher
    {
        private CloudDispatcher CloudDispatcher { get; }

        private CollectionsDispatcher CollectionsDispatcher { get; }

        public NrfAppDispatcher(ICloudHost cloudHost, FirmwareCollection firmwareCollection)
        {
            CloudDispatcher = new CloudDispatcher(cloudHost);
            CollectionsDispatcher = new CollectionsDispatcher();
        }

        public void Start()
        {
            // Wait blocks the caller until the start task ends, and a fault in that task surfaces
            // wrapped in an AggregateException.
            CloudDispatcher.Start().Wait();
        }

        public void Stop()
        {
            CloudDispatcher.Stop();
        }

        public void OnSignIn() => throw new NotSupportedException();

        public void OnSignOut() => throw new NotSupportedException();
    }
}
