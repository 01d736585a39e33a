/*
 * Posts board metadata to the cloud with the user token and keeps no copy of its own. AddAsync
 * needs both sign-in and an online cloud status; either one missing skips the request. It hands
 * back the server's model on success and null otherwise, so callers learn the outcome only from
 * that return value.
 */
using System;
using Lorlatra.Board.Models;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Core.Collections;
using Lorlatra.Layout.CloudHost;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lorlatra.Layout.Types;

namespace Lorlatra.Board.Collections
{
    /// <summary>
    /// Write-only metadata store held in the cloud; every member but AddAsync throws
    /// NotSupportedException.
    /// </summary>
    public class BoardMetadataCollection : IModelCollection<BoardMetadataModel>, ISyncCollection
    {
        private ICloudHost CloudHost { get; }
        private ISettings Settings { get; }

        /// <summary>
        /// Starts true and nothing here changes it, so the collection always reports itself as
        /// needing sync.
        /// </summary>
        public bool IsDirty { get; private set; } = true;

        public BoardMetadataCollection(
            ICloudHost cloudHost,
            ISettings settings)
        {
            CloudHost  = cloudHost;
            Settings    = settings;
        }

        public async Task<BoardMetadataModel> AddAsync(BoardMetadataModel model)
        {
            // Nothing is stored locally, so signed-out, offline or failed calls lose the data.
            if (Settings.Authenticated == true && CloudHost.Status == CloudStatusType.On)
            {
                const string endpoint = "boards/addMetadata?userToken=";
                var url = endpoint + Settings.UserToken;
                // Success returns the server's copy rather than the passed model, so callers
                // should keep the returned instance.
                var result = await CloudHost.PostAsync(model, url);

                if (result.Result == RequestResultType.Success)
                {
                    return result.Value;
                }
            }
            // Null means the metadata was not stored.
            return null;
        }

        public Task<bool> DeleteAsync(BoardMetadataModel model)
        {
            throw new NotSupportedException();
        }

        public Task<BoardMetadataModel> GetAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<IList<BoardMetadataModel>> GetListAsync()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Throws instead of returning false, so any caller that syncs this collection gets
        /// NotSupportedException rather than a failure result.
        /// </summary>
        public Task<bool> Synchronize()
        {
            throw new NotSupportedException();
        }

        public Task<BoardMetadataModel> UpdateAsync(BoardMetadataModel model)
        {
            throw new NotSupportedException();
        }

        public IList<BoardMetadataModel> GetList()
        {
            throw new NotSupportedException();
        }
    }
}
