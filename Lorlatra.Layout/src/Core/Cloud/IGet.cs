/*
 * Two async getter shapes: one returns T alone, the other maps a T1 argument to T2.
 */
using System.Threading.Tasks;

namespace Lorlatra.Layout.Core.Cloud
{
    public interface IGet<T>
    {
        Task<T> Get();
    }
    public interface IGet<T1,T2>
    {
        Task<T2> Get(T1 model);
    }
}
