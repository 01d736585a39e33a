/*
 * Observable that never emits: Subscribe ignores the observer and returns this object, whose
 * Dispose does nothing.
 */
namespace Lorlatra.Board.Mock.Observables;

internal class ObservableBleException : IObservable<BleException>, IDisposable
{
    public void Dispose()
    {
    }

    public IDisposable Subscribe(IObserver<BleException> observer)
    {
        return this;
    }
}
