/*
 * Keeps firmware packages from the cloud host on local disk and in the local store table
 * "NRF_Firmwares". Synchronize fetches the whole catalogue and DownloadCollection handles one
 * entry. Both lay files out as <LocalApplicationData>/firmware/<Id>/<FileName>, download files
 * that are missing and insert the record only after its download succeeds. The sync methods share
 * IsBusy, which makes a call that finds a run in progress return at once, and IsDirty, which
 * records whether the last run left something out. Reads come from the local store, and GetAsync
 * also loads the file bytes from disk.
 */
using Lorlatra.Common.Models;
using Lorlatra.Layout.CloudHost;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Core.Collections;
using Lorlatra.Layout.Types;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Lorlatra.Nrf.Collections
{
    public class FirmwareCollection : IModelCollection<FirmwareModel>, ISyncCollection
    {
        #region Classes
        /// <summary>
        /// Static, so the retry count is shared by every instance; SynchronizeCollection resets it
        /// before each run.
        /// </summary>
        static int NumOfTries = 0;

        /// <summary>
        /// TrySynchronizeCollection retries while NumOfTries &lt;= 3, so a run that keeps failing
        /// makes five GET requests: the first one, then retries at counts 0, 1, 2 and 3.
        /// </summary>
        const int MaxNumOfTries = 3;
        #endregion

        #region Properties
        ILocalHost LocalHost { get; }

        ICloudHost CloudHost { get; }

        /// <summary>
        /// Set at the start and cleared at the end of each sync method; a call that finds it set
        /// does no work and just reports the current IsDirty.
        /// </summary>
        bool IsBusy { get; set; }

        /// <summary>
        /// Starts true, so Synchronize and DownloadCollection report false until a run finishes
        /// without a skipped or failed entry.
        /// </summary>
        public bool IsDirty { get; private set; } = true;

        private string BasePath
        {
            get
            {
                return Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            }
        }

        /// <summary>
        /// Root of the download tree; each firmware gets its own subfolder named by its Id.
        /// </summary>
        private string FirmwarePath
        {
            get
            {
                return Path.Combine(BasePath, "firmware");
            }
        }
        #endregion

        #region Constructor
        public FirmwareCollection(ILocalHost localHost, ICloudHost cloudHost)
        {
            LocalHost = localHost;
            CloudHost = cloudHost;
        }
        #endregion

        #region NotSupported
        public Task<FirmwareModel> AddAsync(FirmwareModel model)
        {
            throw new NotSupportedException();
        }

        public Task<bool> DeleteAsync(FirmwareModel model)
        {
            throw new NotSupportedException();
        }

        public Task<FirmwareModel> UpdateAsync(FirmwareModel model)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region ISyncCollections
        /// <summary>
        /// Returns !IsDirty. When the cloud host is not On, nothing is fetched and IsDirty keeps
        /// its previous value, so the result reflects an earlier run.
        /// </summary>
        public async Task<bool> Synchronize()
        {
            if (!IsBusy)
            {
                IsBusy = true;

                if (CloudHost.Status == CloudStatusType.On)
                {
                    var result = await CloudHost.GetAsync<List<FirmwareModel>>("firmware/");

                    if (result.Result == RequestResultType.Success)
                    {
                        if (!Directory.Exists(FirmwarePath))
                        {
                            Directory.CreateDirectory(FirmwarePath);
                        }

                        // Cleared before the loop and set again by any entry that is skipped or
                        // fails, so true after the loop means at least one entry was not stored.
                        IsDirty = false;

                        foreach (var firmware in result.Value)
                        {
                            var firmwareDirectory = Path.Combine(FirmwarePath, firmware.Id.ToString());

                            if (!Directory.Exists(firmwareDirectory))
                            {
                                Directory.CreateDirectory(firmwareDirectory);
                            }

                            var firmwareFile = Path.Combine(firmwareDirectory, firmware.FileName);

                            // A FileName such as "../other/app.zip" would resolve outside the
                            // entry's folder; such an entry is neither downloaded nor recorded,
                            // and it leaves the collection dirty.
                            if (!IsInFolder(firmwareDirectory, firmwareFile))
                            {
                                IsDirty = true;
                                continue;
                            }

                            // Files already on disk are not downloaded again and are not inserted
                            // into the local store again.
                            if (!File.Exists(firmwareFile))
                            {
                                var endpoint = $"firmware/download/{firmware.Id.ToString()}";

                                if (await CloudHost.Download(endpoint, firmwareFile) == RequestResultType.Success)
                                {
                                    // The record is inserted only after its file is on disk, so
                                    // store entries written here point at downloaded files.
                                    LocalHost.Insert(firmware, "NRF_Firmwares");
                                }
                                else
                                {
                                    IsDirty = true;
                                    // Stops at the first failed download; later entries wait for
                                    // the next run.
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        IsDirty = true;
                    }
                }

                IsBusy = false;
            }

            return !IsDirty;
        }

        /// <summary>
        /// Looks up the local record whose Version equals version (ordinal, case-sensitive) and
        /// posts its Id to the server. When the server's Modified is later, the server's record is
        /// returned in Value and written to the local store. Success with a null Value means the
        /// local record is current. Error covers no local match, a failed request and any
        /// exception.
        /// </summary>
        public async Task<RequestResult<FirmwareModel>> CheckCurrectFirmware(string version)
        {
            var result = new RequestResult<FirmwareModel> { Result = RequestResultType.Error };

            try
            {
                var firmwares = LocalHost.GetList<FirmwareModel>("NRF_Firmwares");

                var firmware = firmwares.FirstOrDefault(i => string.Equals(i.Version, version));

                if (firmware != null)
                {
                    var endpoint = $"firmware/getfirmware";

                    var downloadResult = await CloudHost.PostAsync<Guid, FirmwareModel>(firmware.Id, endpoint);
                    if (downloadResult.Result == RequestResultType.Success)
                    {
                        result.Result = RequestResultType.Success;
                        result.Value = null;

                        // Only the stored record is updated here; this method does not download
                        // the file again.
                        if (firmware.Modified < downloadResult.Value.Modified)
                        {
                            result.Value = downloadResult.Value;

                            LocalHost.Update(downloadResult.Value, "NRF_Firmwares");
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Same check as the version overload, but it starts from a record the caller supplies; a
        /// null firmware yields Error without any request.
        /// </summary>
        public async Task<RequestResult<FirmwareModel>> CheckCurrectFirmware(FirmwareModel firmware)
        {
            var result = new RequestResult<FirmwareModel> { Result = RequestResultType.Error };

            try
            {
                if (firmware != null)
                {
                    var endpoint = $"firmware/getfirmware";

                    var downloadResult = await CloudHost.PostAsync<Guid, FirmwareModel>(firmware.Id, endpoint);
                    if (downloadResult.Result == RequestResultType.Success)
                    {
                        result.Result = RequestResultType.Success;
                        result.Value = null;

                        if (firmware.Modified < downloadResult.Value.Modified)
                        {
                            result.Value = downloadResult.Value;

                            LocalHost.Update(downloadResult.Value, "NRF_Firmwares");
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Resets the shared retry counter and fetches the catalogue. On success IsDirty is cleared
        /// and the list is returned without touching disk or the local store.
        /// </summary>
        public async Task<RequestResult<List<FirmwareModel>>> SynchronizeCollection()
        {
            NumOfTries = 0;
            return await TrySynchronizeCollection();
        }

        private async Task<RequestResult<List<FirmwareModel>>> TrySynchronizeCollection()
        {
            var result = new RequestResult<List<FirmwareModel>> { Result = RequestResultType.Unknown };

            if (!IsBusy)
            {
                IsBusy = true;

                result = await CloudHost.GetAsync<List<FirmwareModel>>("firmware/");

                if (result.Result == RequestResultType.Success)
                {
                    IsBusy = false;
                    IsDirty = false;

                    return result;
                }

                if (NumOfTries <= MaxNumOfTries)
                {
                    IsBusy = false;
                    NumOfTries++;

                    // Blocks the current thread for 1.5 seconds before the next attempt. IsBusy
                    // was cleared first so the recursive call passes the busy check.
                    Thread.Sleep(1500);
                    return await TrySynchronizeCollection();
                }
            }

            // After the last retry, or when the collection is busy, the last result comes back
            // without a list and the collection stays dirty.
            IsDirty = true;
            IsBusy = false;

            return result;
        }

        /// <summary>
        /// Single-entry form of Synchronize, with the same folder layout, name check and
        /// download-then-insert order. It resets IsDirty to false first, so an earlier dirty state
        /// is cleared unless this entry fails. A cloud host that is not On marks the collection
        /// dirty.
        /// </summary>
        public async Task<bool> DownloadCollection(FirmwareModel firmware)
        {
            if (!IsBusy)
            {
                IsBusy = true;

                if (CloudHost.Status == CloudStatusType.On)
                {
                    if (!Directory.Exists(FirmwarePath))
                    {
                        Directory.CreateDirectory(FirmwarePath);
                    }

                    IsDirty = false;

                    var firmwareDirectory = Path.Combine(FirmwarePath, firmware.Id.ToString());

                    if (!Directory.Exists(firmwareDirectory))
                    {
                        Directory.CreateDirectory(firmwareDirectory);
                    }

                    var firmwareFile = Path.Combine(firmwareDirectory, firmware.FileName);

                    if (!IsInFolder(firmwareDirectory, firmwareFile))
                    {
                        IsDirty = true;
                    }
                    else if (!File.Exists(firmwareFile))
                    {
                        var endpoint = $"firmware/download/{firmware.Id.ToString()}";

                        if (await CloudHost.Download(endpoint, firmwareFile) == RequestResultType.Success)
                        {
                            LocalHost.Insert(firmware, "NRF_Firmwares");
                        }
                        else
                        {
                            IsDirty = true;
                        }
                    }
                }
                else
                {
                    IsDirty = true;
                }

                IsBusy = false;
            }

            return !IsDirty;
        }
        #endregion

        #region IModelCollections
        /// <summary>
        /// Runs synchronously and returns a completed task, so a missing file or an out-of-folder
        /// FileName throws straight to the caller rather than faulting the task. The file bytes are
        /// appended to the record's Files list as one FirmwareFileModel.
        /// </summary>
        public Task<FirmwareModel> GetAsync(Guid id)
        {
            var firmware = LocalHost.Get<FirmwareModel>(id, "NRF_Firmwares");

            var initFileData = File.ReadAllBytes(GetFirmwareFile(firmware));

            firmware.Files.Add(new FirmwareFileModel { Data = initFileData });

            return Task.FromResult(firmware);
        }

        public IList<FirmwareModel> GetList()
        {
            return LocalHost.GetList<FirmwareModel>("NRF_Firmwares");
        }

        public Task<IList<FirmwareModel>> GetListAsync()
        {
            return Task.FromResult(LocalHost.GetList<FirmwareModel>("NRF_Firmwares"));
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the expected file path whether or not the file exists. Throws
        /// InvalidDataException when FileName would resolve outside the entry's folder.
        /// </summary>
        public string GetPath(FirmwareModel firmware)
        {
            return GetFirmwareFile(firmware);
        }

        private string GetFirmwareFile(FirmwareModel firmware)
        {
            var firmwareDirectory = Path.Combine(FirmwarePath, firmware.Id.ToString());
            var firmwareFile = Path.Combine(firmwareDirectory, firmware.FileName);

            if (!IsInFolder(firmwareDirectory, firmwareFile))
            {
                throw new InvalidDataException("Invalid firmware file name");
            }

            return firmwareFile;
        }

        /// <summary>
        /// Resolves both paths and requires the file to start with the folder plus a trailing
        /// separator. Example: folder .../firmware/A with file .../firmware/A/app.zip gives true.
        /// Without the added separator, .../firmware/AB/app.zip would also match the prefix. The
        /// comparison is ordinal.
        /// </summary>
        private static bool IsInFolder(string directory, string file)
        {
            var root = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(file).StartsWith(root, StringComparison.Ordinal);
        }
        #endregion
    }
}
