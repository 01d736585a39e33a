/*
 * Refreshes the language modification collection and then passes its list to LanguageProvider;
 * awaiting the refresh first means the provider gets entries read after synchronization finishes.
 */
using System;
using System.Threading.Tasks;
using Lorlatra.Layout.Collections;
using Lorlatra.Layout.MarkupExtension;

namespace Lorlatra.Layout.Language
{
    public class LanguageDispatcher
    {
        private LanguageModificationCollection Collection { get; }

        public LanguageDispatcher(LanguageModificationCollection collection)
        {
            Collection = collection;
        }

        public async Task Synchronize()
        {
            await Collection.Synchronize();
            LanguageProvider.Set(await Collection.GetListAsync());
        }
    }
}
