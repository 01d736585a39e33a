/*
 * Keeps board records in a local store under the "BoardsModule_Boards" list and mirrors changes to
 * a cloud service when the user is authenticated and the cloud is on. Add, update and delete
 * always write locally first and then post; being offline or a failed post sets IsDirty so that a
 * later Synchronize can reconcile. Synchronize fetches the cloud list, pushes local boards that
 * lack a CloudId, inserts cloud boards missing locally, and removes local boards absent from the
 * cloud. IsBusy and IsDirty are shared with the firmware fetch, so either operation returns early
 * while the other runs. The firmware list is fetched with retries and used to tell whether a
 * scanned board runs the newest firmware.
 */
using Lorlatra.Board.Models;
using Lorlatra.Common.Models;
using Lorlatra.Layout.Board;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Core.Collections;
using Lorlatra.Layout.CloudHost;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.ViewModels;
using Prism.Ioc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Lorlatra.Board.Collections
{
    public class BoardInfoCollection : IModelCollection<BoardInfoModel>, ISyncCollection
    {
	    /// <summary>
	    /// Static, so the retry count is shared by every instance; each firmware fetch resets it.
	    /// </summary>
	    private static int NumOfTries;

		private ILocalHost LocalHost { get; }
        private ICloudHost CloudHost { get; }
        private ISettings Settings { get; }

        /// <summary>
        /// Starts true, so a new instance reports unsynced until a full Synchronize or a successful
        /// firmware fetch clears it.
        /// </summary>
        public bool IsDirty { get; private set; } = true;
        /// <summary>
        /// Re-entry guard shared by Synchronize and TrySynchronizeCollection.
        /// </summary>
        private bool IsBusy { get; set; }
		/// <summary>
		/// Compared with &lt;=, so retries are taken while the counter is 0, 1, 2 or 3.
		/// </summary>
		private const int MaxNumOfTries = 3;

		public BoardInfoCollection(ILocalHost localHost, 
            ICloudHost cloudHost,
            ISettings settings)
        {
            LocalHost   = localHost;
            CloudHost   = cloudHost;
            Settings    = settings;

            ClearCache();
        }

        /// <summary>
        /// Runs once per installation: the first construction removes every stored board and sets a
        /// persistent preference flag, so later constructions skip the wipe.
        /// </summary>
        private void ClearCache()
        {
            const string key = "BoardsInfoCollection_CacheCleaned";
            if (!Xamarin.Essentials.Preferences.ContainsKey(key))
            {
                var boards = LocalHost.GetList<BoardInfoModel>("BoardsModule_Boards");

                foreach (var board in boards)
                {
                    LocalHost.Remove<BoardInfoModel>(board.Id, "BoardsModule_Boards");
                }

                // The flag is set only after the loop, so if a removal throws, the wipe runs again
                // on the next construction.
                Xamarin.Essentials.Preferences.Set(key, true);
            }
        }

        public async Task<BoardInfoModel> AddAsync(BoardInfoModel model)
        {
            // The local insert happens before any cloud check, so the board is kept even when the
            // post fails.
            LocalHost.Insert(model, "BoardsModule_Boards");

            // Signed-out boards stay local only and do not mark the collection dirty.
            if (Settings.Authenticated == false)
            {
                return model;
            }

            if (CloudHost.Status != CloudStatusType.On)
            {
                IsDirty = true;
                return model;
            }

            var url    = "boards/add?userToken=" + Settings.UserToken;
            var result = await CloudHost.PostAsync(model, url);

            if (result.Result != RequestResultType.Success)
            {
                IsDirty = true;
                return model;
            }

            // The server's returned model replaces the argument and is written back, so fields set
            // by the server reach the local store and the caller.
            model = result.Value;

            LocalHost.Update(model, "BoardsModule_Boards");

            return model;
        }

        /// <summary>
        /// Follows the same local-first, then cloud steps as AddAsync, but posts to the update
        /// endpoint.
        /// </summary>
        public async Task<BoardInfoModel> UpdateAsync(BoardInfoModel model)
        {
            LocalHost.Update(model, "BoardsModule_Boards");

            if (Settings.Authenticated == false)
            {
                return model;
            }

            if (CloudHost.Status != CloudStatusType.On)
            {
                IsDirty = true;
                return model;
            }

            var url    = "boards/update?userToken=" + Settings.UserToken;
            var result = await CloudHost.PostAsync(model, url);

            if (result.Result != RequestResultType.Success)
            {
                IsDirty = true;
                return model;
            }

            model = result.Value;

            LocalHost.Update(model, "BoardsModule_Boards");

            return model;
        }

        /// <summary>
        /// Returns the local removal result regardless of the cloud outcome; a failed post only
        /// marks the collection dirty.
        /// </summary>
        public async Task<bool> DeleteAsync(BoardInfoModel model)
        {
            var removed = LocalHost.Remove<BoardInfoModel>(model.Id, "BoardsModule_Boards");

            if (Settings.Authenticated == false)
            {
                return removed;
            }

            if (CloudHost.Status != CloudStatusType.On)
            {
                IsDirty = true;
                return removed;
            }

            var url    = "boards/remove?userToken=" + Settings.UserToken;
            var result = await CloudHost.PostAsync(model, url);

            if (result.Result != RequestResultType.Success)
            {
                IsDirty = true;
            }

            return removed;
        }

        /// <summary>
        /// Reads only the local store; the cloud is never queried here.
        /// </summary>
        public Task<BoardInfoModel> GetAsync(Guid id)
        {
            return Task.FromResult(LocalHost.Get<BoardInfoModel>(id, "BoardsModule_Boards"));
        }

        public IList<BoardInfoModel> GetList()
        {
            return LocalHost.GetList<BoardInfoModel>("BoardsModule_Boards");
        }

        public Task<IList<BoardInfoModel>> GetListAsync()
        {
            return Task.FromResult(LocalHost.GetList<BoardInfoModel>("BoardsModule_Boards"));
        }

        public async Task<bool> Synchronize()
        {
            // A call made while another operation runs returns the current state without waiting.
            if (IsBusy)
            {
                return !IsDirty;
            }

            IsBusy = true;

            // When signed out, boards with a non-empty UserId are dropped and boards with an empty
            // UserId are kept; no network call is made and the collection counts as clean.
            if (Settings.Authenticated == false)
            {
                foreach (var board in LocalHost.GetList<BoardInfoModel>("BoardsModule_Boards"))
                {
	                if (board.UserId != Guid.Empty)
		                LocalHost.Remove<BoardInfoModel>(board.Id, "BoardsModule_Boards");
                }
                IsDirty = false;
            }
            else
            {
                // Set before any step, so a failure at any point leaves the collection dirty.
                IsDirty = true;

                // This snapshot is taken before the push, and the pull and removal steps compare
                // against it rather than a fresh read.
                var localBoards = LocalHost.GetList<BoardInfoModel>("BoardsModule_Boards");
                var url = "boards/list?userToken=" + Settings.UserToken;
                var result = await CloudHost.GetAsync<List<BoardInfoModel>>(url);

                if (result.Result == RequestResultType.Success)
                {
                    var cloudBoards = result.Value;

                    // Each step runs only if the previous one returned true; pull and removal
                    // always return true, so only the list fetch and the push can leave the
                    // collection dirty.
                    var pushed = await PushNewToCloud(localBoards, cloudBoards);

                    if (pushed)
                    {
                        var pulled = await PullNewFromCloud(localBoards, cloudBoards);

                        if (pulled)
                        {
                            var removed = await SyncRemovedFromCloud(localBoards, cloudBoards);

                            if (removed)
                            {
                                IsDirty = false;
                            }
                        }
                    }
                }
            }

            IsBusy = false;

            return !IsDirty;
        }

        /// <summary>
        /// Posts each local board whose CloudId is empty and stores the server's version; it stops
        /// at the first failure, leaving the remaining boards unpushed for the next sync.
        /// </summary>
        private async Task<bool> PushNewToCloud(IList<BoardInfoModel> localBoards, List<BoardInfoModel> cloudBoards)
        {
            var pushed = true;

            foreach (var localBoard in localBoards)
            {
                if (localBoard.CloudId == Guid.Empty)
                {
                    var url    = "boards/add?userToken=" + Settings.UserToken;
                    var result = await CloudHost.PostAsync(localBoard, url);

                    if (result.Result == RequestResultType.Success)
                    {
                        LocalHost.Update(result.Value, "BoardsModule_Boards");
                    }
                    else
                    {
                        pushed = false;
                        break;
                    }
                }
            }

            return pushed;
        }

        /// <summary>
        /// Inserts each cloud board whose Id matches no local board; for example, local Ids {A, B}
        /// and cloud Ids {B, C} insert only C.
        /// </summary>
        private Task<bool> PullNewFromCloud(IList<BoardInfoModel> localBoards, List<BoardInfoModel> cloudBoards)
        {
            foreach (var cloudBoard in cloudBoards)
            {
                var localBoard = localBoards.FirstOrDefault(x => x.Id == cloudBoard.Id);

                if (localBoard == null)
                {
                    LocalHost.Insert(cloudBoard, "BoardsModule_Boards");
                }
            }

            return Task.FromResult(true);
        }

        /// <summary>
        /// Removes a local board only if it has a CloudId and its Id is not in the cloud list; for
        /// example, with an empty cloud list, a board with a CloudId is removed while one with an
        /// empty CloudId is kept.
        /// </summary>
        private Task<bool> SyncRemovedFromCloud(IList<BoardInfoModel> localBoards, List<BoardInfoModel> cloudBoards)
        {
            foreach (var localBoard in localBoards)
            {
                if (localBoard.CloudId != Guid.Empty)
                {
                    var cloudBoard = cloudBoards.FirstOrDefault(x => x.Id == localBoard.Id);

                    if (cloudBoard == null)
                    {
                        LocalHost.Remove<BoardInfoModel>(localBoard.Id, "BoardsModule_Boards");
                    }
                }
            }

            return Task.FromResult(true);
        }


		public async Task<List<FirmwareModel>> SynchronizeCollection()
		{
			// Resetting here gives each public call its own full set of retries.
			NumOfTries = 0;
			return await TrySynchronizeCollection();
		}

		/// <summary>
		/// On failure it waits 1.5 s and retries while the counter is at most 3, so up to four
		/// retries happen; it returns null when busy or out of tries, and a failed fetch leaves the
		/// collection dirty.
		/// </summary>
		private async Task<List<FirmwareModel>> TrySynchronizeCollection()
		{
			// When busy, including during a board Synchronize, it returns null without touching
			// IsDirty.
			if (!IsBusy)
			{
				IsBusy = true;

				var url = "firmware/";
				var result = await CloudHost.GetAsync<List<FirmwareModel>>(url);

				if (result.Result == RequestResultType.Success)
				{
					IsBusy = false;
					// A successful firmware fetch clears the same IsDirty flag that board
					// synchronization uses.
					IsDirty = false;
					return result.Value;
				}
				else
				{
					if (NumOfTries <= MaxNumOfTries)
					{
						// Busy is released before the delay so the recursive call can pass its own
						// busy check.
						IsBusy = false;
						NumOfTries++;
						await Task.Delay(1500);
						return await TrySynchronizeCollection();
					}
				}

				// Reached only after the retries are used up, with the counter at 4.
				IsDirty = true;
				IsBusy = false;
			}
			return null;
		}


		/// <summary>
		/// Returns true when the board is NOT on the newest firmware; a null list
		/// returns false.
		/// </summary>
		public bool IsNotLastFirmware(List<FirmwareModel> firmwareList, ScanResultViewModel scanResult)
		{
            bool lastFirmware = true;
            if (firmwareList != null)
            {
                BoardInfo info = scanResult.BoardInfo;
                // Picks the highest version for the scanned board type and hardware major version;
                // a board with no matching firmware has nothing newer.
                var firm = firmwareList
                    .Where(x => x.BoardType == info.Board && x.HardwareVersionMajor == info.Hardware.Major)
                    .OrderByDescending(x => x.Version, new VersionComparer()).FirstOrDefault();
                // Exact string match, so "1.2" on the board against a newest version of "1.2.0"
                // counts as not being on the latest firmware.
                lastFirmware = firm == null || firm.Version.Equals(scanResult.BoardInfo.Firmware.ToString());
            }

            return !lastFirmware;
		}

		/// <summary>
		/// Orders strings by numeric version when both parse, so "1.10" sorts above "1.9";
		/// otherwise it falls back to a string comparison, and it returns 0 when either string is
		/// null or empty.
		/// </summary>
		public class VersionComparer : IComparer<string>
		{
			public int Compare(string x, string y)
			{
				// Version.TryParse needs at least major.minor, so a bare "2" fails to parse and
				// falls through to the string comparison.
				if ((Version.TryParse(x, out var version1) && (Version.TryParse(y, out var version2))))
				{
					return version1.CompareTo(version2);
				}
				else if (!string.IsNullOrEmpty(x) && (!string.IsNullOrEmpty(y)))
				{
					return x.CompareTo(y);
				}
				return 0;
			}
		}
	}
}
