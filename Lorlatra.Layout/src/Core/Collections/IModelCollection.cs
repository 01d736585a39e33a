/*
 * Async add, get-by-Guid, update and delete for models, plus a synchronous GetList.
 * ISyncCollection exposes an IsDirty flag and a Synchronize call that reports success as a bool.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Lorlatra.Layout.Core.Collections
{
    public interface IModelCollection<T>
    {
        IList<T> GetList();
        Task<IList<T>> GetListAsync();
        Task<T> GetAsync(Guid id);
        Task<T> AddAsync(T model);
        Task<T> UpdateAsync(T model);
        Task<bool> DeleteAsync(T model);
    }
    public interface ISyncCollection
    {
        bool IsDirty { get; }
        Task<bool> Synchronize();
    }
}
