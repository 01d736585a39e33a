/*
 * Drives app-wide start, stop and sign-in resynchronisation for the cloud host, the data
 * collections and the text overrides. The constructor builds a cloud dispatcher and a collections
 * dispatcher. That collections dispatcher holds the DK50018 configuration and board info
 * collections, and the constructor keeps the shared language dispatcher. Every async call blocks
 * its caller through Task.Run(...).Wait().
 */
using System;
using System.Threading.Tasks;
using Lorlatra.Board.Collections;
using Lorlatra.DK50018.Collections;
using Lorlatra.Layout.CloudHost;
using Lorlatra.Layout.Collections;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Core.Collections;
using Lorlatra.Layout.Language;
using Lorlatra.Layout.State;
using Lorlatra.Nrf.Collections;

namespace Lorlatra.State
{
    public class LorlatraAppDispatcher: IAppDispatcher
    {
        private CloudDispatcher CloudDispatcher { get; }
        private CollectionsDispatcher CollectionsDispatcher { get; }
        private LanguageDispatcher LanguageDispatcher { get; }

        public LorlatraAppDispatcher(ICloudHost cloudHost,
            LanguageDispatcher languageDispatcher,
            FirmwareCollection firmwareCollection,
            DK50018ConfigurationCollection dK50018ConfigurationCollection,
            LanguageModificationCollection languageModificationCollection,
            BoardInfoCollection boardInfoCollection)
        {
            CloudDispatcher = new CloudDispatcher(cloudHost);
            LanguageDispatcher = languageDispatcher;
            CollectionsDispatcher = new CollectionsDispatcher();
            CollectionsDispatcher.Add(dK50018ConfigurationCollection);
            CollectionsDispatcher.Add(boardInfoCollection);
        }

        public void Start()
        {
            // Blocks the caller until cloud start, the first collection pass and the text
            // overrides complete, so anything after Start sees a started host.
            Task.Run(async () =>
            {
                // The steps run in sequence; if one throws, later steps are skipped and Wait
                // rethrows the failure wrapped in an AggregateException.
                await CloudDispatcher.Start();
                await CollectionsDispatcher.Start();
                await LanguageDispatcher.Synchronize();
            }).Wait();
        }
        
        public void Stop()
        {
            // Stop leaves the language dispatcher alone; a later Start runs its Synchronize again.
            CloudDispatcher.Stop();
            CollectionsDispatcher.Stop();
        }

        public void OnSignIn()
        {
            // Sign-in and sign-out both resynchronise the collections in the same way, blocking
            // until the work is done.
            Task.Run(async () =>
            {
                await CollectionsDispatcher.Synchronize();
            }).Wait();
        }

        public void OnSignOut()
        {
            Task.Run(async () =>
            {
                await CollectionsDispatcher.Synchronize();
            }).Wait();
        }
    }
}
