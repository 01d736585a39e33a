/*
 * NFC constants: an alert title and a MIME type string.
 */
namespace Lorlatra.Layout.Configuration
{
    public static class NfcConfiguration
    {
        public const string ALERT_TITLE = "NFC";
        public const string MIME_TYPE = "lorlatra/com.lorlatra.lorlatra"; 
    }
}
