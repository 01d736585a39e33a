// The phone's NFC radio: "nfc HEX" holds a tag whose first NDEF record carries that payload to the
// phone, i.e. hands it to the Plugin.NFC stand-in's reader (CrossNFC.Receive), which raises
// OnMessageReceived while the App listens.
using System;
using System.Globalization;
using System.Linq;

namespace PhoneHost
{
    static class Nfc
    {
        public static Func<byte[], bool> DefaultReader => Plugin.NFC.CrossNFC.Receive;

        public static string Hand(Func<byte[], bool> reader, string hex)
        {
            hex = hex.Replace(" ", "").Replace(":", "").Replace("-", "");
            if (hex.Length == 0 || hex.Length % 2 != 0 || !hex.All(Uri.IsHexDigit)) return "nfc needs the tag's payload in hex, e.g. nfc 0A1B2C";
            var payload = Enumerable.Range(0, hex.Length / 2).Select(i => byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber)).ToArray();
            return reader(payload) ? null : "nfc: the App is not listening for tags (nothing read)";
        }
    }
}
