// Stands in for Plugin.NFC: the phone's NFC reader, always supported, available and enabled. A tag is
// "held to the phone" by calling CrossNFC.Receive(payload) (the phone stand-in does this for a tag given as hex).
using System;
using System.Linq;

namespace Plugin.NFC
{
    public delegate void NfcStatusChangedEventHandler(bool isEnabled);

    public delegate void NdefMessageReceivedEventHandler(ITagInfo tagInfo);

    public interface INFC
    {
        bool IsAvailable { get; }
        bool IsEnabled { get; }
        void StartListening();
        void StopListening();
        event NfcStatusChangedEventHandler OnNfcStatusChanged;
        event NdefMessageReceivedEventHandler OnMessageReceived;
    }

    public interface ITagInfo
    {
        bool IsSupported { get; }
        bool IsEmpty { get; }
        NFCNdefRecord[] Records { get; }
    }

    public class NFCNdefRecord
    {
        public byte[] Payload { get; set; }
    }

    public class TagInfo : ITagInfo
    {
        public TagInfo(params NFCNdefRecord[] records) { Records = records ?? new NFCNdefRecord[0]; }
        public bool IsSupported => true;
        public bool IsEmpty => Records.All(r => r?.Payload == null || r.Payload.Length == 0);
        public NFCNdefRecord[] Records { get; }
    }

    public static class CrossNFC
    {
        static readonly PhoneNfc reader = new PhoneNfc();

        public static bool IsSupported => true;
        public static INFC Current => reader;

        /// <summary>
        /// A tag with one NDEF record holding <paramref name="payload"/> is read: while listening, OnMessageReceived
        /// is raised on the calling thread. Returns false (and raises nothing) when the app is not listening.
        /// </summary>
        public static bool Receive(byte[] payload) => reader.Receive(payload);

        sealed class PhoneNfc : INFC
        {
            volatile bool listening;
            public bool IsAvailable => true;
            public bool IsEnabled => true;
            public void StartListening() => listening = true;
            public void StopListening() => listening = false;
            public event NfcStatusChangedEventHandler OnNfcStatusChanged;
            public event NdefMessageReceivedEventHandler OnMessageReceived;

            public bool Receive(byte[] payload)
            {
                if (!listening) return false;
                OnMessageReceived?.Invoke(new TagInfo(new NFCNdefRecord { Payload = payload }));
                return true;
            }
        }
    }
}
