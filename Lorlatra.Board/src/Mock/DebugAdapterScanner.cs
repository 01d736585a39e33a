/*
 * Simulates adapter discovery that always yields exactly one new DebugAdapter per subscription.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Lorlatra.Board.Mock;

public class DebugAdapterScanner : IAdapterScanner, IDisposable
{
    public bool IsSupported => true;

    public IObservable<IAdapter> FindAdapters()
    {
        return Observable.Create<IAdapter>(fromCollection);
    }

    /// <summary>
    /// Runs synchronously inside Subscribe and blocks the caller for about 500 ms: the adapter
    /// arrives after 250 ms and completion after 250 ms more. The returned disposable is this
    /// scanner, whose Dispose does nothing.
    /// </summary>
    private IDisposable fromCollection(IObserver<IAdapter> arg)
    {
        Task.Delay(250).Wait();
        arg.OnNext(new DebugAdapter());
        Task.Delay(250).Wait();
        arg.OnCompleted();

        return this;
    }

    public void Dispose()
    {
       
    }
}
