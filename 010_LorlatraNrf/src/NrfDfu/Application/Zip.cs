using System.IO;
using System.IO.Compression;
using System.Linq;
using Newtonsoft.Json;
using System.Text;

namespace Lorlatra.Nrf.NrfDfu.Application
{
    /// <summary>
    /// Unpacks a firmware package: manifest.json names the init (.dat) and binary (.bin) entries.
    /// Any missing or unreadable part yields null rather than an exception.
    /// </summary>
    public class DfuArchive
    {
        const string MANIFEST = "manifest.json";

        public DfuData Unzip(Stream stream)
        {
            try
            {
                if (!stream.CanRead)
                {
                    return null;
                }

                return GetData(stream);
            }
            catch (InvalidDataException)
            {
                return null;
            }
        }

        private DfuData GetData(Stream stream)
        {
            var result = new DfuData();

            using (var archive = new ZipArchive(stream, ZipArchiveMode.Read))
            {
                // Entries are matched by file name only, so a manifest inside any folder of the
                // archive is accepted, and the first match wins.
                var manifest = archive.Entries.FirstOrDefault(x => x.Name == MANIFEST);

                //Get Manifest
                if (manifest == null)
                {
                    return null;
                }

                // The buffer is sized from the entry's uncompressed length and filled with one
                // Read call.
                var data = new byte[manifest.Length];
                using (var entryStream = manifest.Open()) entryStream.Read(data, 0, data.Length);

                // Encoding.Default depends on the platform.
                var json = System.Text.Encoding.Default.GetString(data);
                var manifestFile = JsonConvert.DeserializeObject<DfuManifest>(json);

                // A manifest without an application section or without both file names is
                // rejected, so DfuData never has only one of its parts.
                if (!manifestFile.IsValid)
                {
                    return null;
                }

                //Get INIT file
                var entryFile = archive.Entries.FirstOrDefault(x => x.Name == manifestFile.manifest.application.dat_file);
                if (entryFile == null)
                {
                    return null;
                }

                var entryData = new byte[entryFile.Length];
                using (var entryStream = entryFile.Open()) entryStream.Read(entryData, 0, entryData.Length);

                result.InitData = entryData;

                //Get BIN file
                var entryFirmware = archive.Entries.FirstOrDefault(x => x.Name == manifestFile.manifest.application.bin_file);
                if (entryFirmware == null)
                {
                    return null;
                }

                var entryFirmwareData = new byte[entryFirmware.Length];
                using (var entryStream = entryFirmware.Open()) entryStream.Read(entryFirmwareData, 0, entryFirmwareData.Length);

                result.Firmware = entryFirmwareData;
            }

            return result;
        }

        /// <summary>
        /// A null array gives null, the same result as an unreadable archive.
        /// </summary>
        public DfuData Unzip(byte[] data)
        {
            if (data == null)
            {
                return null;
            }

            // The stream is disposed only after Unzip has read everything into arrays, so the
            // result does not depend on it.
            using (var stream = new MemoryStream(data)) return Unzip(stream);
        }
    }

    /// <summary>
    /// Property names are lower case to match the JSON keys of manifest.json exactly.
    /// </summary>
    public class DfuManifest
    {
        public Manifest manifest { get; set; }

        public bool IsValid
        {
            get
            {
                return (manifest != null && manifest.IsValid);
            }
        }

        public class Manifest
        {
            public Application application { get; set; }

            public bool IsValid
            {
                get
                {
                    return (application != null && application.IsValid);
                }
            }

            public class Application
            {
                public string bin_file { get; set; }
                public string dat_file { get; set; }

                public bool IsValid
                {
                    get
                    {
                        return (!string.IsNullOrEmpty(bin_file) && !string.IsNullOrEmpty(dat_file));
                    }
                }
            }
        }
    }
}
