/*
 * Runs synchronization over the registered ISyncCollection objects. Start does one pass over the
 * dirty collections, then starts a repeating timer that does the same pass every
 * KEEP_CLEAN_TIMEOUT (30 s); Stop halts that timer. Synchronize, OnSignIn and OnSignOut each call
 * Synchronize on every collection in registration order, whether or not it is dirty, awaiting one
 * before the next. SynchronizeResult has no members.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Lorlatra.Layout.Core.Collections
{
    public class CollectionsDispatcher
    {
        private System.Timers.Timer KeepClean { get; }

        /// <summary>
        /// Every pass enumerates this list, so collections should be registered with Add before
        /// Start; adding one during a running pass would break that enumeration.
        /// </summary>
        private IList<ISyncCollection> Collections = new List<ISyncCollection>();

        public CollectionsDispatcher()
        {

            KeepClean = new System.Timers.Timer(Configuration.CloudConfiguration.KEEP_CLEAN_TIMEOUT);
            KeepClean.Elapsed += Timer_Elapsed;
        }

        /// <summary>
        /// The timer fires repeatedly and does not wait for this async void handler, so a slow pass
        /// can overlap the next tick.
        /// </summary>
        private async void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            await SynchronizeDirty();
        }

        public void Add(ISyncCollection collection)
        {
            Collections.Add(collection);
        }

        public async Task Start()
        {
            // Enabled is false until the first Start, so only that call runs the immediate pass. A
            // second Start while the timer runs does nothing.
            if (!KeepClean.Enabled)
            {
                // The first pass is awaited before the timer starts, so the first tick comes 30 s
                // after that pass ends.
                await SynchronizeDirty();
                KeepClean.Start();
            }
        }

        public void Stop()
        {
            if (KeepClean.Enabled)
            {
                KeepClean.Stop();
            }
        }

        private async Task SynchronizeDirty()
        {
            foreach (ISyncCollection collection in Collections)
            {
                // Clean collections are skipped. A LanguageModificationCollection stays clean
                // after its first successful download, so the timer leaves it alone from then on.
                if (collection.IsDirty)
                {
                    await collection.Synchronize();
                }
            }
        }

        public async Task Synchronize()
        {
            foreach (ISyncCollection collection in Collections)
            {
                await collection.Synchronize();
            }
        }
        public async Task OnSignIn()
        {
            foreach (ISyncCollection collection in Collections)
            {
                await collection.Synchronize();
            }
        }

        public async Task OnSignOut()
        {
            foreach (ISyncCollection collection in Collections)
            {
                await collection.Synchronize();
            }
        }
    }

    public class SynchronizeResult
    {

    }
}
