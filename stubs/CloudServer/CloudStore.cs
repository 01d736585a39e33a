// Stands in for the cloud service's database: accounts (salted PBKDF2 password hashes, access
// tokens, reset requests), each user's boards, board metadata and DK50018 configurations, the
// language modifications and the firmware catalogue. Kept in memory and written to
// DATA/cloud.json after every change; the catalogue comes from firmware/catalogue.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Lorlatra.Stubs
{
    /// <summary>Same values as the app's Lorlatra.Common.Types.EmailResetResult.</summary>
    enum EmailResetResult { NewEmailWasSent = 0, UserDoesNotExist = 1, ResetIsAlreadyRequested = 2 }

    sealed class CloudStore
    {
        /// <summary>Names of the per-user item collections.</summary>
        public const string Boards = "Boards", BoardMetadata = "BoardMetadata", DK50018 = "DK50018Configurations";

        public sealed class Account
        {
            public Guid Id { get; set; }
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string Email { get; set; }
            public string Salt { get; set; }
            public string PasswordHash { get; set; }
            /// <summary>The account's Id (what signup/create answers and the app keeps) and one per sign-in.</summary>
            public List<string> Tokens { get; set; } = new List<string>();
            public bool ResetRequested { get; set; }
        }

        /// <summary>Shaped as the app's FirmwareModel; Hash (SHA-256, hex) and Length come from the file.</summary>
        public sealed class Firmware
        {
            public Guid Id { get; set; }
            public string FileName { get; set; }
            public int BoardType { get; set; }
            public byte HardwareVersionMajor { get; set; }
            public string Version { get; set; }
            public string Hash { get; set; }
            public int Length { get; set; }
            public DateTime Modified { get; set; }
            public List<object> Files { get; set; } = new List<object>();
        }

        sealed class Data
        {
            public List<Account> Accounts { get; set; } = new List<Account>();
            /// <summary>Items as the app sent them (its models' JSON), each carrying the owner's UserId.</summary>
            public Dictionary<string, List<JsonObject>> Items { get; set; } = new Dictionary<string, List<JsonObject>>();
            /// <summary>LanguageModificationModel JSON; nothing writes them, edit cloud.json to serve some.</summary>
            public List<JsonObject> LanguageModifications { get; set; } = new List<JsonObject>();
        }

        static readonly JsonSerializerOptions FileJson = new JsonSerializerOptions { WriteIndented = true, PropertyNameCaseInsensitive = true };
        readonly object gate = new object();
        readonly string file;
        readonly Data data;

        public string DataFolder { get; }
        public string FirmwareFolder { get; }
        public IReadOnlyList<Firmware> Firmwares { get; }

        public CloudStore(string dataFolder, string firmwareFolder)
        {
            DataFolder = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(DataFolder);
            file = Path.Combine(DataFolder, "cloud.json");
            data = File.Exists(file) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(file), FileJson) : new Data();
            FirmwareFolder = Path.GetFullPath(firmwareFolder);
            Firmwares = JsonSerializer.Deserialize<List<Firmware>>(File.ReadAllText(Path.Combine(FirmwareFolder, "catalogue.json")), FileJson);
            foreach (var f in Firmwares)
            {
                var bytes = File.ReadAllBytes(Path.Combine(FirmwareFolder, f.FileName));
                f.Length = bytes.Length;
                f.Hash = Convert.ToHexStringLower(SHA256.HashData(bytes));
            }
        }

        #region Accounts
        public Account FindByToken(string token)
        {
            lock (gate) return string.IsNullOrEmpty(token) ? null
                : data.Accounts.FirstOrDefault(a => a.Tokens.Contains(token, StringComparer.OrdinalIgnoreCase));
        }

        public bool EmailExists(string email)
        {
            lock (gate) return FindByEmail(email) != null;
        }

        /// <summary>The new account's Id, or null when the email is taken.</summary>
        public Guid? CreateAccount(string firstName, string lastName, string email, string password)
        {
            lock (gate)
            {
                if (FindByEmail(email) != null) return null;
                var salt = RandomNumberGenerator.GetBytes(16);
                var account = new Account
                {
                    Id = Guid.NewGuid(), FirstName = firstName, LastName = lastName, Email = email.Trim(),
                    Salt = Convert.ToBase64String(salt), PasswordHash = Hash(password, salt)
                };
                account.Tokens.Add(account.Id.ToString());
                data.Accounts.Add(account);
                Save();
                return account.Id;
            }
        }

        /// <summary>Checks the password and hands out a new token; null when email or password is wrong.</summary>
        public Account SignIn(string email, string password, out string token)
        {
            token = null;
            lock (gate)
            {
                var account = FindByEmail(email);
                if (account == null || !CryptographicOperations.FixedTimeEquals(
                        Convert.FromBase64String(account.PasswordHash),
                        Convert.FromBase64String(Hash(password, Convert.FromBase64String(account.Salt)))))
                    return null;
                token = Guid.NewGuid().ToString("N");
                account.Tokens.Add(token);
                Save();
                return account;
            }
        }

        public EmailResetResult RequestReset(string email)
        {
            lock (gate)
            {
                var account = FindByEmail(email);
                if (account == null) return EmailResetResult.UserDoesNotExist;
                if (account.ResetRequested) return EmailResetResult.ResetIsAlreadyRequested;
                account.ResetRequested = true;
                Save();
                return EmailResetResult.NewEmailWasSent;
            }
        }

        /// <summary>Removes the account and everything it owns.</summary>
        public void RemoveAccount(Account account)
        {
            lock (gate)
            {
                data.Accounts.RemoveAll(a => a.Id == account.Id);
                foreach (var list in data.Items.Values) list.RemoveAll(x => Owns(account, x));
                Save();
            }
        }

        Account FindByEmail(string email) =>
            data.Accounts.FirstOrDefault(a => string.Equals(a.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase));

        static string Hash(string password, byte[] salt) =>
            Convert.ToBase64String(Rfc2898DeriveBytes.Pbkdf2(password ?? "", salt, 100_000, HashAlgorithmName.SHA256, 32));
        #endregion

        #region Items
        public List<JsonObject> List(string kind, Account account)
        {
            lock (gate) return Items(kind).Where(x => Owns(account, x)).Select(Clone).ToList();
        }

        /// <summary>
        /// Stores the item under its Id (a new one if empty) for the user: CloudId is the one it
        /// carries, else the one already stored under that Id, else a new one; UserId is the user's.
        /// </summary>
        public JsonObject Add(string kind, Account account, JsonObject item)
        {
            lock (gate)
            {
                var id = GuidOf(item, "Id");
                if (id == Guid.Empty) id = Guid.NewGuid();
                return Put(kind, account, item, id, Find(kind, account, id));
            }
        }

        /// <summary>As Add, for an item already stored; null when it is not.</summary>
        public JsonObject Update(string kind, Account account, JsonObject item)
        {
            lock (gate)
            {
                var id = GuidOf(item, "Id");
                var old = Find(kind, account, id);
                return old == null ? null : Put(kind, account, item, id, old);
            }
        }

        /// <summary>Board metadata is kept only for one of the user's boards (BoardCloudId); null otherwise.</summary>
        public JsonObject AddMetadata(Account account, JsonObject item)
        {
            lock (gate)
            {
                var board = GuidOf(item, "BoardCloudId");
                return Items(Boards).Any(b => Owns(account, b) && GuidOf(b, "CloudId") == board)
                    ? Add(BoardMetadata, account, item) : null;
            }
        }

        /// <summary>Removes the item with the sent Id (a board with its metadata); answers the stored copy, or the sent one when none was.</summary>
        public JsonObject Remove(string kind, Account account, JsonObject item)
        {
            lock (gate)
            {
                var old = Find(kind, account, GuidOf(item, "Id"));
                if (old == null) return Clone(item);
                Items(kind).Remove(old);
                if (kind == Boards)
                    Items(BoardMetadata).RemoveAll(m => Owns(account, m) && GuidOf(m, "BoardCloudId") == GuidOf(old, "CloudId"));
                Save();
                return Clone(old);
            }
        }

        public List<JsonObject> LanguageModifications()
        {
            lock (gate) return data.LanguageModifications.Select(Clone).ToList();
        }

        JsonObject Put(string kind, Account account, JsonObject item, Guid id, JsonObject old)
        {
            item = Clone(item);
            item["Id"] = id.ToString();
            if (GuidOf(item, "CloudId") == Guid.Empty)
                item["CloudId"] = (old != null && GuidOf(old, "CloudId") != Guid.Empty ? GuidOf(old, "CloudId") : Guid.NewGuid()).ToString();
            item["UserId"] = account.Id.ToString();
            var list = Items(kind);
            if (old != null) list.Remove(old);
            list.Add(item);
            Save();
            return Clone(item);
        }

        JsonObject Find(string kind, Account account, Guid id) =>
            id == Guid.Empty ? null : Items(kind).FirstOrDefault(x => Owns(account, x) && GuidOf(x, "Id") == id);

        List<JsonObject> Items(string kind) =>
            data.Items.TryGetValue(kind, out var list) ? list : data.Items[kind] = new List<JsonObject>();

        static bool Owns(Account account, JsonObject item) => GuidOf(item, "UserId") == account.Id;

        static Guid GuidOf(JsonObject item, string name) =>
            item.TryGetPropertyValue(name, out var node) && node is JsonValue value
            && value.TryGetValue<string>(out var text) && Guid.TryParse(text, out var id) ? id : Guid.Empty;

        static JsonObject Clone(JsonObject item) => (JsonObject)item.DeepClone();
        #endregion

        void Save()
        {
            var temp = file + ".tmp";
            File.WriteAllText(temp, JsonSerializer.Serialize(data, FileJson));
            File.Move(temp, file, true);
        }
    }
}
