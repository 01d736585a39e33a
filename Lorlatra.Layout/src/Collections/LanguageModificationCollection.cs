/*
 * Keeps the local table of language modifications in step with the cloud. Reads come straight from
 * the local table through LocalHost. Synchronize replaces the whole table with the cloud's list,
 * but only when the cloud is on and the collection is dirty. IsDirty starts true and is cleared
 * only after a successful download, so later calls report true without sending a request. Adding,
 * deleting, getting by id and updating are not supported and throw NotSupportedException.
 */
using Lorlatra.Layout.Configuration;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Core.Collections;
using Lorlatra.Layout.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Lorlatra.Layout.Collections
{
    public class LanguageModificationCollection : IModelCollection<LanguageModificationModel>, ISyncCollection
    {
        private ILocalHost LocalHost { get; }
        private ICloudHost CloudHost { get; }

        /// <summary>
        /// Starts true so that the first Synchronize, whether from CollectionsDispatcher's first
        /// pass or a direct call, downloads the list.
        /// </summary>
        public bool IsDirty { get; private set; } = true;

        private bool IsBusy { get; set; } = false;

        public LanguageModificationCollection(ILocalHost localHost, ICloudHost cloudHost)
        {
            LocalHost = localHost;
            CloudHost = cloudHost;
        }

        public IList<LanguageModificationModel> GetList()
        {
            return LocalHost.GetList<LanguageModificationModel>(LocalConfiguration.LANGUAGE_TABLE);
        }

        public Task<IList<LanguageModificationModel>> GetListAsync()
        {
            return Task.FromResult(LocalHost.GetList<LanguageModificationModel>(LocalConfiguration.LANGUAGE_TABLE));
        }

        public async Task<bool> Synchronize()
        {
            // A call that arrives while another is still running skips all work and returns the
            // current !IsDirty.
            if (!IsBusy)
            {
                IsBusy = true;
                try
                {
                    // With the cloud off, or the collection already clean, nothing changes and the
                    // result is !IsDirty.
                    if (CloudHost.Status == Types.CloudStatusType.On && IsDirty)
                    {
                        var result = await CloudHost.GetAsync<List<LanguageModificationModel>>(CloudConfiguration.LANGUAGE_MODIFICATIONS);

                        if (result.Result == Types.RequestResultType.Success)
                        {
                            // Every existing row is removed by Id before inserting, so rows
                            // missing from the cloud's list do not survive.
                            IList<LanguageModificationModel> currentModifications = LocalHost.GetList<LanguageModificationModel>(LocalConfiguration.LANGUAGE_TABLE);
                            foreach (LanguageModificationModel language in currentModifications)
                            {
                                LocalHost.Remove<LanguageModificationModel>(language.Id, LocalConfiguration.LANGUAGE_TABLE);
                            }

                            foreach (LanguageModificationModel language in result.Value)
                            {
                                LocalHost.Insert(language, LocalConfiguration.LANGUAGE_TABLE);
                            }
                            // Set only after every insert has finished. If a request or insert
                            // throws, the exception propagates, finally clears IsBusy and IsDirty
                            // stays true, so the next pass retries.
                            IsDirty = false;
                        }

                    }
                }
                finally
                {
                    IsBusy = false;
                }
            }
            // True means the table has been filled from the cloud at least once.
            return !IsDirty;
        }

        public Task<LanguageModificationModel> AddAsync(LanguageModificationModel model)
        {
            throw new NotSupportedException();
        }

        public Task<bool> DeleteAsync(LanguageModificationModel model)
        {
            throw new NotSupportedException();
        }

        public Task<LanguageModificationModel> GetAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<LanguageModificationModel> UpdateAsync(LanguageModificationModel model)
        {
            throw new NotSupportedException();
        }
    }
}
