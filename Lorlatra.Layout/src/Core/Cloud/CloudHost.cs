/*
 * Sends requests to the cloud API. GET and POST exchange JSON through Newtonsoft and return a
 * RequestResult, and Download writes a file to disk. Each request runs under a
 * CancellationTokenSource timeout. Cancellation maps to Timeout and any other exception maps to
 * Internal. The outcome is stored in LastResult, which Status turns into On, Off or Unknown. GET
 * and POST first check device connectivity and stop with NoInternet when it is missing.
 */
using Acr.UserDialogs;
using Lorlatra.Common.Models;
using Lorlatra.Layout.Core.Cloud;
using Lorlatra.Layout.CloudHost;
using Lorlatra.Layout.Configuration;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.Types;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Lorlatra.Layout.Core.Cloud
{
    public class CloudHost : ICloudHost
    {
        private string HostApi { get; }
        private ILogger Logger { get; }
        /// <summary>
        /// Plain concatenation with no separator added, so HostApi and path must supply the slash
        /// between them.
        /// </summary>
        private string GetUrl(string path)
        {
            return HostApi + path;
        }
        /// <summary>
        /// Success and Internal both count as On. Timeout, NoInternet, ServerError and Error give
        /// Off. Only the most recent recorded request decides the status.
        /// </summary>
        public CloudStatusType Status
        {
            get
            {
                switch (LastResult)
                {
                    case RequestResultType.Unknown:
                        return CloudStatusType.Unknown;

                    case RequestResultType.Success:
                    case RequestResultType.Internal:
                        return CloudStatusType.On;

                    default:
                        return CloudStatusType.Off;
                }
            }
        }
        /// <summary>
        /// Written in the finally block of GetAsync, PostAsync and Download. A NoInternet return
        /// happens before the try block and leaves it unchanged.
        /// </summary>
        private RequestResultType LastResult { get; set; } = RequestResultType.Unknown;
        public CloudHost(ISettings settings, ILogger logger)
        {
            HostApi = settings.HostApi;
            Logger = logger;
        }

        #region Get
        public async Task<RequestResult<T>> GetAsync<T>(string path)
        {
            return await GetAsync<T>(path, CloudConfiguration.JSON_TIMEOUT);
        }

        /// <summary>
        /// The HTTP status code is not inspected. Whatever body comes back is deserialized, and on
        /// any exception Value stays default(T).
        /// </summary>
        public async Task<RequestResult<T>> GetAsync<T>(string path, int timeout)
        {
            RequestResult<T> result = new RequestResult<T>();
            if (!await CheckInternetConnection())
            {
                result.Result = RequestResultType.NoInternet;
                return result;
            }

            // The timeout is in milliseconds. When it expires, HttpClient throws a
            // TaskCanceledException, which derives from OperationCanceledException and is reported
            // as Timeout.
            CancellationTokenSource source = new CancellationTokenSource(timeout);
            try
            {
                string json = string.Empty;
                string url = GetUrl(path);

                json = await GetJsonAsync(url, source.Token);

                result.Value = JsonConvert.DeserializeObject<T>(json);
                result.Result = RequestResultType.Success;
            }
            catch (OperationCanceledException)
            {
                result.Result = RequestResultType.Timeout;
            }
            catch (Exception)
            {
                result.Result = RequestResultType.Internal;
            }
            finally
            {
                source.Dispose();
                LastResult = result.Result;
            }
            return result;
        }
        /// <summary>
        /// GetAsync buffers the whole body by default, so the token also covers the download and
        /// the blocking .Result only reads that buffer.
        /// </summary>
        private async Task<string> GetJsonAsync(string url, CancellationToken token)
        {
            using (HttpClient client = new HttpClient())
            using (HttpResponseMessage response = await client.GetAsync(url, token))
                return response.Content.ReadAsStringAsync().Result;
        }
        #endregion

        #region Post
        /// <summary>
        /// When no timeout is given, the overloads pass JSON_TIMEOUT. The single-type forms send
        /// and receive the same T. Every overload ends in the four-argument version.
        /// </summary>
        public async Task<RequestResult<T2>> PostAsync<T1, T2>(T1 model, string path)
        {
            return await PostAsync<T1, T2>(model, path, CloudConfiguration.JSON_TIMEOUT);
        }
        public async Task<RequestResult<T>> PostAsync<T>(T model, string path)
        {
            return await PostAsync<T, T>(model, path, CloudConfiguration.JSON_TIMEOUT);
        }
        public async Task<RequestResult<T>> PostAsync<T>(T model, string path, int timeout)
        {
            return await PostAsync<T, T>(model, path, timeout);
        }
        /// <summary>
        /// Follows the same flow as GetAsync. The model is serialized, posted as UTF-8
        /// application/json, and the reply is deserialized into T2.
        /// </summary>
        public async Task<RequestResult<T2>> PostAsync<T1, T2>(T1 model, string path, int timeout)
        {
            RequestResult<T2> result = new RequestResult<T2>();
            if (!await CheckInternetConnection())
            {
                result.Result = RequestResultType.NoInternet;
                return result;
            }

            CancellationTokenSource source = new CancellationTokenSource(timeout);
            try
            {
                string url = GetUrl(path);
                string json = JsonConvert.SerializeObject(model);
                json = await PostJsonAsync(url, json, source.Token);

                result.Value = JsonConvert.DeserializeObject<T2>(json);
                result.Result = RequestResultType.Success;
            }
            catch (OperationCanceledException)
            {
                result.Result = RequestResultType.Timeout;
            }
            catch (Exception)
            {
                result.Result = RequestResultType.Internal;
            }
            finally
            {
                source.Dispose();
                LastResult = result.Result;
            }

            return result;
        }
        private async Task<string> PostJsonAsync(string url, string json, CancellationToken token)
        {
            using (HttpClient client = new HttpClient())
            using (StringContent content = new StringContent(json, Encoding.UTF8, "application/json"))
            using (HttpResponseMessage response = await client.PostAsync(url, content, token))
                return response.Content.ReadAsStringAsync().Result;
        }
        #endregion

        /// <summary>
        /// Keeps only the side effect of GetVersion, which is updating LastResult and therefore
        /// Status. The returned version is dropped.
        /// </summary>
        public async Task Refresh()
        {
            await GetVersion();
        }
        public async Task<RequestResult<VersionApiModel>> GetVersion()
        {
            return await GetAsync<VersionApiModel>(CloudConfiguration.PING, CloudConfiguration.JSON_TIMEOUT);
        }

        #region Download
        /// <summary>
        /// There is no connectivity check here, so an offline device ends as Internal or Timeout
        /// rather than NoInternet. FILE_TIMEOUT replaces JSON_TIMEOUT.
        /// </summary>
        public async Task<RequestResultType> Download(string path, string filePath)
        {
            RequestResultType result = RequestResultType.Unknown;

            CancellationTokenSource source = new CancellationTokenSource(CloudConfiguration.FILE_TIMEOUT);
            try
            {
                string url = GetUrl(path);
                // On iOS the blocking WebClient is used and never sees the token, so FILE_TIMEOUT
                // applies only on other platforms.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    DownloadFile(url, filePath);
                }
                else
                {
                    await DownloadFileAsync(url, filePath, source.Token);
                }
                result = RequestResultType.Success;
            }
            catch (OperationCanceledException)
            {
                result = RequestResultType.Timeout;
            }
            catch (Exception)
            {
                result = RequestResultType.Internal;
            }
            finally
            {
                source.Dispose();
                LastResult = result;
            }
            return result;
        }
        private void DownloadFile(string url, string filePath)
        {
            WebClient client = new WebClient();
            client.DownloadFile(url, filePath);
        }
        private async Task DownloadFileAsync(string url, string filePath, CancellationToken token)
        {
            using (HttpClient client = new HttpClient())
            using (HttpResponseMessage response = await client.GetAsync(url , token))
            // An error status throws before the file is touched; otherwise File.Create overwrites
            // an existing file with the body.
            using (System.IO.Stream stream = await response.EnsureSuccessStatusCode().Content.ReadAsStreamAsync())
            using (System.IO.FileStream fs = System.IO.File.Create(filePath))
                 stream.CopyTo(fs);
        }
        #endregion

        /// <summary>
        /// Only NetworkAccess.Internet counts as online. ConstrainedInternet, Local, None, Unknown
        /// and any exception all return false.
        /// </summary>
        private async Task<bool> CheckInternetConnection()
        {
            CancellationTokenSource source = new CancellationTokenSource(5000);
            try
            {
                if (Xamarin.Essentials.Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    return true;
                }
                return false;
            }
            catch (TimeoutException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                source.Dispose();
            }
        }
    }
}
