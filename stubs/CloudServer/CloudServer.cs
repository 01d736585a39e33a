// Stands in for the app's cloud web service: the paths of Lorlatra.Layout/src/Configuration/CloudConfiguration.cs,
// answered as Lorlatra.Layout/src/Core/Cloud/CloudHost.cs and its callers read them. CloudHost parses every body
// as JSON whatever the HTTP status, so a refusal (unknown userToken, unknown item, bad request) is
// a short text body, "Error 401: ...", which fails to parse and reaches the caller as
// RequestResultType.Internal: the answer every caller treats as failed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Lorlatra.Stubs
{
    public static class CloudServer
    {
        public const string DefaultUrl = "http://127.0.0.1:5080";

        /// <summary>
        /// Starts the service in-process on a free port of 127.0.0.1. dataFolder null: a new folder
        /// under the temp dir. log: where requests and "sent" mails are written (null: nowhere).
        /// </summary>
        public static CloudServerInstance Start(string dataFolder = null, TextWriter log = null)
        {
            dataFolder ??= Path.Combine(Path.GetTempPath(), "LorlatraCloud-" + Guid.NewGuid().ToString("N"));
            var app = Build(new[] { "http://127.0.0.1:0" }, dataFolder, log);
            app.StartAsync().GetAwaiter().GetResult();
            return new CloudServerInstance(app, dataFolder);
        }

        /// <summary>Builds the service; throws ArgumentException for an address that is not loopback.</summary>
        public static WebApplication Build(IEnumerable<string> urls, string dataFolder, TextWriter log)
        {
            var refused = urls.Where(u => !IsLoopback(u)).ToList();
            if (refused.Count > 0)
                throw new ArgumentException("CloudServer listens on loopback http addresses only; refused: " + string.Join(", ", refused));
            log = log == null ? null : TextWriter.Synchronized(log);

            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            if (builder.Configuration.GetSection("Kestrel:Endpoints").Exists())
                throw new ArgumentException("CloudServer takes its addresses from --urls only; unset the Kestrel:Endpoints settings");
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls(urls.ToArray());
            // Property names as the app's models (Newtonsoft's defaults): PascalCase.
            builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
            var app = builder.Build();

            var store = new CloudStore(dataFolder, Path.Combine(AppContext.BaseDirectory, "firmware"));
            if (log != null)
                app.Use(async (context, next) =>
                {
                    await next();
                    log.WriteLine($"{context.Request.Method} {context.Request.Path} -> {context.Response.StatusCode}");
                });
            app.UseStatusCodePages("text/plain", "Error {0}: refused");
            Map(app, store, log);
            return app;
        }

        static void Map(WebApplication app, CloudStore store, TextWriter log)
        {
            var version = typeof(CloudServer).Assembly.GetName().Version.ToString(3);
            app.MapGet("api/version", () => new VersionAnswer("local", version));
            app.MapGet("languages/modifications", () => store.LanguageModifications());

            // Accounts (003 Services/AuthService.cs, 001 SettingsViewModel).
            app.MapPost("signin", (SigninForm form) =>
            {
                var account = store.SignIn(form?.Email, form?.Password, out var token);
                return account == null ? new SigninAnswer(false, null, null, null)
                    : new SigninAnswer(true, token, account.Email, account.FirstName);
            });
            app.MapPost("signin/resetPassword", (ResetForm form) =>
            {
                var result = store.RequestReset(form?.Email);
                if (result == EmailResetResult.NewEmailWasSent)
                    log?.WriteLine($"[mail not sent] to {form.Email}, language {form.LanguageType}: a link to choose a new password.");
                return new ResetAnswer(result == EmailResetResult.NewEmailWasSent, result);
            });
            app.MapPost("signup/create", (SignupForm form) =>
            {
                if (string.IsNullOrWhiteSpace(form?.Email) || string.IsNullOrEmpty(form.Password))
                    return Fail(400, "Email and Password are required");
                var id = store.CreateAccount(form.FirstName, form.LastName, form.Email, form.Password);
                return id == null ? Fail(409, "the email is already registered") : Results.Ok(id.Value);
            });
            app.MapGet("signup/try/{email}", (string email) => new ExistAnswer(true, store.EmailExists(email)));
            app.MapPost("signup/try", (CheckEmailForm form) => new ExistAnswer(true, store.EmailExists(form?.Email)));
            app.MapPost("signup/remove", (string userToken) => WithUser(store, userToken, account =>
            {
                store.RemoveAccount(account);
                return Results.Ok(new RemoveAnswer(true));
            }));

            // Per-user items (004 BoardInfoCollection, BoardMetadataCollection; 007 DK50018ConfigurationCollection).
            foreach (var (prefix, kind) in new[] { ("boards", CloudStore.Boards), ("dk50018", CloudStore.DK50018) })
            {
                app.MapGet(prefix + "/list", (string userToken) =>
                    WithUser(store, userToken, account => Results.Ok(store.List(kind, account))));
                app.MapPost(prefix + "/add", (string userToken, JsonObject item) =>
                    WithItem(store, userToken, item, account => store.Add(kind, account, item)));
                app.MapPost(prefix + "/update", (string userToken, JsonObject item) =>
                    WithItem(store, userToken, item, account => store.Update(kind, account, item)));
                app.MapPost(prefix + "/remove", (string userToken, JsonObject item) =>
                    WithItem(store, userToken, item, account => store.Remove(kind, account, item)));
            }
            app.MapPost("boards/addMetadata", (string userToken, JsonObject item) =>
                WithItem(store, userToken, item, account => store.AddMetadata(account, item)));

            // Firmware (010 FirmwareCollection, UpdateFirmwareViewModel; 004 BoardInfoCollection).
            app.MapGet("firmware", () => store.Firmwares);
            app.MapPost("firmware/getfirmware", ([FromBody] Guid id) =>
                store.Firmwares.FirstOrDefault(f => f.Id == id) is { } firmware ? Results.Ok(firmware) : Fail(404, "unknown firmware"));
            app.MapGet("firmware/download/{id}", (Guid id) =>
                store.Firmwares.FirstOrDefault(f => f.Id == id) is { } firmware
                    ? Results.File(Path.Combine(store.FirmwareFolder, firmware.FileName), "application/zip", firmware.FileName)
                    : Fail(404, "unknown firmware"));
        }

        static IResult WithUser(CloudStore store, string userToken, Func<CloudStore.Account, IResult> answer) =>
            store.FindByToken(userToken) is { } account ? answer(account) : Fail(401, "unknown userToken");

        /// <summary>The stored item as JSON; a missing body or a null answer (not found) is refused.</summary>
        static IResult WithItem(CloudStore store, string userToken, JsonObject item, Func<CloudStore.Account, JsonObject> answer) =>
            WithUser(store, userToken, account =>
                item == null ? Fail(400, "no item sent") : answer(account) is { } stored ? Results.Ok(stored) : Fail(404, "not found"));

        static IResult Fail(int status, string message) => Results.Text($"Error {status}: {message}", "text/plain", statusCode: status);

        /// <summary>Read as Kestrel reads it (System.Uri would turn "loopback" into "localhost"; Kestrel binds every address for it).</summary>
        static bool IsLoopback(string url)
        {
            try
            {
                var address = BindingAddress.Parse(url);
                return address.Scheme == "http" && (string.Equals(address.Host, "localhost", StringComparison.OrdinalIgnoreCase)
                    || IPAddress.TryParse(address.Host.Trim('[', ']'), out var ip) && IPAddress.IsLoopback(ip));
            }
            catch (FormatException)
            {
                return false;
            }
        }

        // Request and answer shapes, named as the app's models (005 FormModels, 009 FormModels).
        record SigninForm(string Email, string Password);
        record SignupForm(string FirstName, string LastName, string Email, string Password);
        record ResetForm(string Email, object LanguageType);
        record CheckEmailForm(string Email);
        record VersionAnswer(string Environment, string Version);
        record SigninAnswer(bool Result, string AccessToken, string UserEmail, string UserName);
        record ResetAnswer(bool Result, EmailResetResult EmailResetResult);
        record ExistAnswer(bool Result, bool Exist);
        record RemoveAnswer(bool Result);
    }

    /// <summary>A running service; Address is "http://127.0.0.1:PORT/", what the app's HostApi setting takes.</summary>
    public sealed class CloudServerInstance : IDisposable
    {
        WebApplication app;

        public string Address { get; }
        public string DataFolder { get; }

        internal CloudServerInstance(WebApplication app, string dataFolder)
        {
            this.app = app;
            Address = app.Urls.First().TrimEnd('/') + "/";
            DataFolder = dataFolder;
        }

        public void Stop()
        {
            var running = app;
            app = null;
            if (running == null) return;
            running.StopAsync().GetAwaiter().GetResult();
            running.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }

        public void Dispose() => Stop();
    }
}
