/*
 * Observable that reports Connected once, synchronously inside Subscribe, and completes that
 * subscriber when it is disposed.
 */
namespace Lorlatra.Board.Mock.Observables;

internal class ObservableConnectionStatus : IObservable<ConnectionStatus>, IDisposable
{
    IObserver<ConnectionStatus> _observer;

    public void Dispose()
    {
        _observer.OnCompleted();
    }

    public IDisposable Subscribe(IObserver<ConnectionStatus> observer)
    {
        // Only the latest observer is kept, so Dispose completes just that one.
        _observer = observer;
        _observer.OnNext(ConnectionStatus.Connected);
        return this;
    }
}
