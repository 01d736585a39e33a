/*
 * Keeps DK50018 configurations in the local table DK50018_Configurations and mirrors each add,
 * update and delete to the cloud when the user is authenticated and the cloud is on. A cloud call
 * that fails or cannot be made sets IsDirty; updates then clear CloudId so the item is pushed
 * again, and deletes leave a copy in DK50018_RemovedConfigurations. Synchronize settles these by
 * pushing, pulling and removing against the cloud's list. Two methods also read the board's preset
 * block through State.Board and match it byte for byte against each stored configuration.
 */
using Lorlatra.DK50018.Extentions;
using Lorlatra.DK50018.Models;
using Lorlatra.DK50018.State;
using Lorlatra.Layout.CloudHost;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Core.Collections;
using Lorlatra.Layout.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Lorlatra.DK50018.Collections
{
    public class DK50018ConfigurationCollection : IModelCollection<ConfigurationModel>, ISyncCollection
    {
        private ILocalHost LocalHost { get; }
        private ICloudHost CloudHost { get; }
        private ISettings Settings { get; }
        private IDK50018State State { get; }

        /// <summary>
        /// Starts true, so the collection reports itself unsynchronized until a Synchronize run
        /// succeeds.
        /// </summary>
        public bool IsDirty { get; private set; } = true;

        /// <summary>
        /// Guards Synchronize against overlapping runs; a call during a run does nothing and
        /// returns the current !IsDirty.
        /// </summary>
        private bool IsBusy { get; set; }

        public DK50018ConfigurationCollection(ILocalHost localHost, ICloudHost cloudHost, ISettings settings, IDK50018State dK50018State)
        {
            LocalHost = localHost;
            CloudHost = cloudHost;
            Settings = settings;
            State = dK50018State;
        }

        /// <summary>
        /// The local insert comes first and stays even if the cloud call fails; when not
        /// authenticated, only the local copy is made and IsDirty is left as it was.
        /// </summary>
        public async Task<ConfigurationModel> AddAsync(ConfigurationModel model)
        {
            LocalHost.Insert(model, "DK50018_Configurations");
            if (Settings.Authenticated)
            {
                if (CloudHost.Status == CloudStatusType.On)
                {
                    var url = $"dk50018/add?userToken=" + Settings.UserToken;
                    var result = await CloudHost.PostAsync(model, url);
                    if (result.Result == RequestResultType.Success)
                    {
                        // The cloud's returned copy replaces the local record and is what the
                        // caller gets back.
                        model = result.Value;
                        LocalHost.Update(model, "DK50018_Configurations");
                    }
                    else
                    {
                        IsDirty = true;
                    }
                }
                else
                {
                    IsDirty = true;
                }
            }

            return model;
        }

        public async Task<ConfigurationModel> FindSelectedConfig()
        {
            // Matching compares the raw preset bytes read from the board with each config's bytes
            // minus the address. Only an exact, byte-for-byte sequence counts as a match, and a
            // failed read (null) matches none.
            byte[] result = await State.Board.getTempPresetAsync();

            // Configs are tried in list order, so if several hold the same bytes the first one
            // wins.
            IList<ConfigurationModel> localConfigs = LocalHost.GetList<ConfigurationModel>("DK50018_Configurations");

            foreach (var cfg in localConfigs)
            {
                byte[] configToCompare = cfg.ToByteArrayWOAddress();

                if (result != null && configToCompare.SequenceEqual(result))
                {
                    return cfg;
                }
            }

            return null;
        }

        public async Task<ConfigurationModel> UpdateAsync(ConfigurationModel model)
        {
            LocalHost.Update(model, "DK50018_Configurations");
            if (Settings.Authenticated)
            {
                if (CloudHost.Status == CloudStatusType.On)
                {
                    var url = $"dk50018/update?userToken=" + Settings.UserToken;
                    var result = await CloudHost.PostAsync(model, url);
                    if (result.Result == RequestResultType.Success)
                    {
                        // On success the cloud's returned copy overwrites the local record.
                        model = result.Value;
                        LocalHost.Update(model, "DK50018_Configurations");
                    }
                    else
                    {
                        IsDirty = true;
                        // Without a CloudId the next Synchronize sends the edit again; the cloud
                        // keeps it under the config's Id.
                        model.CloudId = Guid.Empty;
                        LocalHost.Update(model, "DK50018_Configurations");
                    }
                }
                else
                {
                    // Marked the same way as after a failed post, so the next push resends it.
                    IsDirty = true;
                    model.CloudId = Guid.Empty;
                    LocalHost.Update(model, "DK50018_Configurations");
                }
            }

            return model;
        }

        public async Task<bool> DeleteAsync(ConfigurationModel model)
        {
            // The local removal happens whether or not the cloud call succeeds. If the cloud call
            // fails, IsDirty and the removed table record that the cloud still holds the item.
            var removed = LocalHost.Remove<ConfigurationModel>(model.Id, "DK50018_Configurations");
            if (Settings.Authenticated)
            {
                if (CloudHost.Status == CloudStatusType.On)
                {
                    var url = $"dk50018/remove?userToken=" + Settings.UserToken;
                    var result = await CloudHost.PostAsync(model, url);
                    if (result.Result != RequestResultType.Success)
                    {
                        IsDirty = true;
                        // Kept until the next Synchronize sends the removal.
                        LocalHost.Insert(model, "DK50018_RemovedConfigurations");
                    }
                }
                else
                {
                    IsDirty = true;
                    LocalHost.Insert(model, "DK50018_RemovedConfigurations");
                }
            }

            return removed;
        }

        /// <summary>
        /// These readers use only the local table and wrap synchronous results in completed tasks.
        /// </summary>
        public Task<ConfigurationModel> GetAsync(Guid id) => Task.FromResult(LocalHost.Get<ConfigurationModel>(id, "DK50018_Configurations"));

        public IList<ConfigurationModel> GetList() => LocalHost.GetList<ConfigurationModel>("DK50018_Configurations");

        public Task<IList<ConfigurationModel>> GetListAsync() => Task.FromResult(LocalHost.GetList<ConfigurationModel>("DK50018_Configurations"));
        
        /// <summary>
        /// Unlike FindSelectedConfig, every matching config gets IsSelected, and the flag is set
        /// only on the returned objects, not saved to the local table.
        /// </summary>
        public async Task<IList<ConfigurationModel>> GetListWithSelectedConfigAsync()
        {
            byte[] result = await State.Board.getTempPresetAsync();

            IList<ConfigurationModel> localConfigs = LocalHost.GetList<ConfigurationModel>("DK50018_Configurations");

            foreach(var localConfig in localConfigs)
            {
                byte[] localConfigCvValues = localConfig.ToByteArrayWOAddress();

                if (result != null && localConfigCvValues.SequenceEqual(result))
                {
                    // Looks the Id up in the same list, which yields localConfig itself unless two
                    // entries share an Id.
                    ConfigurationModel displayedConfig = localConfigs.Where(i => i.Id == localConfig.Id).FirstOrDefault();
                    if (displayedConfig != null)
                    {
                        displayedConfig.IsSelected = true;
                    }
                }
            }

            return localConfigs;
        }

        /// <summary>
        /// The steps run in order: push, then pull, then remove, and each one runs only if the one
        /// before succeeded. Pushing first gives new local items a CloudId, so the removal step
        /// won't delete them, and sends the removals the cloud missed, so the pull won't bring
        /// them back.
        /// </summary>
        public async Task<bool> Synchronize()
        {
            if (!IsBusy)
            {
                IsBusy = true;

                if (Settings.Authenticated)
                {
                    // Set at the start so that a failed list request or a failed step leaves the
                    // result false.
                    IsDirty = true;

                    IList<ConfigurationModel> localConfigs = LocalHost.GetList<ConfigurationModel>("DK50018_Configurations");

                    var url = $"dk50018/list?userToken=" + Settings.UserToken;
                    // The cloud list and the local list are each fetched once and passed to all
                    // three steps.
                    var result = await CloudHost.GetAsync<List<ConfigurationModel>>(url);
                    if (result.Result == RequestResultType.Success)
                    {
                        List<ConfigurationModel> cloudConfigs = result.Value;
                        
                        var push = await PushNewToCloud(localConfigs, cloudConfigs);
                        if (push)
                        {
                            var pull = await PullNewFromCloud(localConfigs, cloudConfigs);
                            if (pull)
                            {
                                var sync = await SyncRemovedFromCloud(localConfigs, cloudConfigs);
                                if (sync)
                                {
                                    IsDirty = false;
                                }
                            }
                        }

                    }
                }
                else
                {
                    // When signed out, every config with a set UserId is removed locally and only
                    // those with an empty UserId stay; no cloud call is made.
                    var configs = LocalHost.GetList<ConfigurationModel>("DK50018_Configurations");
                    foreach(var c in configs)
                    {
                        if(c.UserId != Guid.Empty)
                        {
                            LocalHost.Remove<ConfigurationModel>(c.Id, "DK50018_Configurations");
                        }
                    }

                    IsDirty = false;
                }

                IsBusy = false;
            }

            // True only after all three steps succeed, or after the signed-out cleanup.
            return !IsDirty;
        }

        private async Task<bool> PushNewToCloud(IList<ConfigurationModel> localConfigs, List<ConfigurationModel> cloudConfigs)
        {
            // Pending removals go first; the first failure ends the step, leaving the rest in the
            // removed table for the next run.
            foreach (var removedConfig in LocalHost.GetList<ConfigurationModel>("DK50018_RemovedConfigurations"))
            {
                var result = await CloudHost.PostAsync(removedConfig, $"dk50018/remove?userToken=" + Settings.UserToken);
                if (result.Result != RequestResultType.Success)
                {
                    return false;
                }
                LocalHost.Remove<ConfigurationModel>(removedConfig.Id, "DK50018_RemovedConfigurations");
                // Dropping it from the cloud list keeps PullNewFromCloud from inserting it again.
                cloudConfigs.RemoveAll(x => x.Id == removedConfig.Id);
            }

            var pushed = true;
            foreach (var localConfig in localConfigs)
            {
                // An empty CloudId marks a config not yet stored in the cloud, or one whose last
                // update failed; either is sent to the add endpoint.
                if (localConfig.CloudId == Guid.Empty)
                {
                    var url = $"dk50018/add?userToken=" + Settings.UserToken;
                    var result = await CloudHost.PostAsync(localConfig, url);
                    if (result.Result == RequestResultType.Success)
                    {
                        LocalHost.Update(result.Value, "DK50018_Configurations");
                    }
                    else
                    {
                        pushed = false;
                        // Stops at the first failed add; the configs after it wait for the next
                        // run.
                        break;
                    }
                }
            }
            return pushed;
        }

        /// <summary>
        /// Matches by Id, not CloudId, and only inserts: a cloud config already present locally is
        /// left as it is, while one with an Id missing locally is added.
        /// </summary>
        private Task<bool> PullNewFromCloud(IList<ConfigurationModel> localConfigs, List<ConfigurationModel> cloudConfigs)
        {
            foreach (var cloudConfig in cloudConfigs)
            {
                var localConfig = localConfigs.FirstOrDefault(x => x.Id == cloudConfig.Id);

                if (localConfig == null)
                {
                    LocalHost.Insert(cloudConfig, "DK50018_Configurations");
                }
            }
            // This step and SyncRemovedFromCloud always report success, so only PushNewToCloud can
            // stop the chain.
            return Task.FromResult(true);
        }

        /// <summary>
        /// A local config with a CloudId whose Id no longer appears in the cloud list is removed
        /// locally; configs with an empty CloudId are kept.
        /// </summary>
        private Task<bool> SyncRemovedFromCloud(IList<ConfigurationModel> localConfigs, List<ConfigurationModel> cloudConfigs)
        {
            foreach (var localConfig in localConfigs)
            {
                if (localConfig.CloudId != Guid.Empty)
                {
                    var cloudConfig = cloudConfigs.FirstOrDefault(x => x.Id == localConfig.Id);

                    if (cloudConfig == null)
                    {
                        LocalHost.Remove<ConfigurationModel>(localConfig.Id, "DK50018_Configurations");
                    }
                }

            }
            return Task.FromResult(true);
        }	
    }
}
