/*
 * Cloud contract implemented by CloudHost. It offers JSON GET and POST overloads with optional
 * millisecond timeouts that return RequestResult, plus Download returning only a
 * RequestResultType. It also has a ping through Refresh and GetVersion and a Status derived from
 * request outcomes.
 */
using System.Threading.Tasks;
using Lorlatra.Layout.CloudHost;
using Lorlatra.Layout.Types;
using Lorlatra.Common.Models;

namespace Lorlatra.Layout.Core
{
    public interface ICloudHost
    {
        CloudStatusType Status { get; }
        Task Refresh();
        Task<RequestResult<VersionApiModel>> GetVersion();
        Task<RequestResult<T>> GetAsync<T>(string path);
        Task<RequestResult<T>> GetAsync<T>(string path, int timeout);
        Task<RequestResult<T2>> PostAsync<T1, T2>(T1 model, string path);
        Task<RequestResult<T2>> PostAsync<T1, T2>(T1 model, string path, int timeout);
        Task<RequestResult<T>> PostAsync<T>(T model, string path);
        Task<RequestResult<T>> PostAsync<T>(T model, string path, int timeout);
        Task<RequestResultType> Download(string path, string filePath);
    }
}
