/*
 * Reads a DFU zip package into a DfuData. manifest.json names the init (.dat) and image (.bin)
 * entries, and both are read fully into memory. A missing manifest, an invalid manifest or a
 * missing entry yields null rather than partial data.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using Newtonsoft.Json;
using System.Text;

namespace Lorlatra.Nrf.NrfDfu.Application
{
    public class DfuArchive
    {
        const string MANIFEST = "manifest.json";

        /// <summary>
        /// Returns null for an unreadable stream or a corrupt archive (InvalidDataException); other
        /// exceptions, such as malformed manifest JSON, reach the caller. The ZipArchive disposes
        /// the stream when it is done, so the caller's stream is closed afterwards.
        /// </summary>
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
                // Entries are matched on Name, the part after the last folder separator, so the
                // manifest can sit in any folder. If names repeat, the first match in archive
                // order is used.
                var manifest = archive.Entries.FirstOrDefault(x => x.Name == MANIFEST);

                //Get Manifest
                if (manifest == null)
                {
                    return null;
                }

                // Each entry is read whole: a single Read of a compressed entry may return only part
                // of it.
                var data = ReadEntry(manifest);

                var json = System.Text.Encoding.Default.GetString(data);
                var manifestFile = JsonConvert.DeserializeObject<DfuManifest>(json);

                // Both bin_file and dat_file must be non-empty before either entry is looked up.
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

                var entryData = ReadEntry(entryFile);

                result.InitData = entryData;

                //Get BIN file
                var entryFirmware = archive.Entries.FirstOrDefault(x => x.Name == manifestFile.manifest.application.bin_file);
                if (entryFirmware == null)
                {
                    return null;
                }

                var entryFirmwareData = ReadEntry(entryFirmware);

                result.Firmware = entryFirmwareData;
            }

            return result;
        }

        private static byte[] ReadEntry(ZipArchiveEntry entry)
        {
            using (var entryStream = entry.Open())
            using (var data = new MemoryStream())
            {
                entryStream.CopyTo(data);
                return data.ToArray();
            }
        }

        /// <summary>
        /// Null data gives null; otherwise the bytes are wrapped in a MemoryStream and parsed by
        /// the stream overload.
        /// </summary>
        public DfuData Unzip(byte[] data)
        {
            if (data == null)
            {
                return null;
            }

            using (var stream = new MemoryStream(data)) return Unzip(stream);
        }
    }

    /// <summary>
    /// Maps a manifest shaped as {"manifest":{"application":{"bin_file":...,"dat_file":...}}}. The
    /// property names must keep matching those JSON keys for deserialization to fill them.
    /// </summary>
    public class DfuManifest
    {
        public Manifest manifest { get; set; }

        /// <summary>
        /// True only when every level exists and both file names are non-empty, so GetData can
        /// follow the chain without null checks.
        /// </summary>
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
