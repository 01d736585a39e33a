using System.Threading.Tasks;
using Lorlatra.Layout.Core;
using Plugin.NFC;

namespace Lorlatra.Board.Host
{
    /// <summary>
    /// Turns the phone's NFC listening on and off through Plugin.NFC; tags then arrive through
    /// CrossNFC.Current.OnMessageReceived.
    /// </summary>
    public class Nfc : INfc
    {
        public Task EnableAsync()
        {
            CrossNFC.Current.StartListening();
            return Task.CompletedTask;
        }

        public Task DisableAsync()
        {
            CrossNFC.Current.StopListening();
            return Task.CompletedTask;
        }
    }
}
