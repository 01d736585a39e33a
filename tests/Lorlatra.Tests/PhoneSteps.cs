using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Reactive.Linq;
using Lorlatra.Board.Collections;
using Lorlatra.Board.Models;
using Lorlatra.Board.ViewModels;
using Lorlatra.Board.Views;
using Lorlatra.Common.Models;
using Lorlatra.Layout.Extentions;
using Lorlatra.Layout.ViewModels;
using Lorlatra.Layout.Board;
using Lorlatra.Layout.Core.Settings;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Stubs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PhoneHost;
using Plugin.BluetoothLE;
using Prism.Ioc;
using Xamarin.Forms;
using Xunit;
using TextType = Lorlatra.Layout.Types.TextType;

namespace Lorlatra.Tests
{
    /// <summary>
    /// The helpers the test classes share: steps on the phone stand-in and its radio's boards,
    /// the cloud stand-in's account and lists.
    /// </summary>
    internal static class PhoneSteps
    {
        /// <summary>Gives the app (its LocalApplicationData, XDG_DATA_HOME) a new temporary folder, named with the prefix.</summary>
        internal static void NewAppData(string prefix) =>
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), prefix + Guid.NewGuid().ToString("N"))).FullName);

        internal static string Text(TextType type) => LanguageProvider.Get(type);

        internal static T Resolve<T>(Phone phone) => ((Prism.PrismApplicationBase)phone.App).Container.Resolve<T>();

        internal static Page CurrentPage(Phone phone) => ((NavigationPage)phone.App.MainPage).CurrentPage;

        /// <summary>The first item whose text contains the given text.</summary>
        internal static int Number(Phone phone, string text) => phone.Items.First(i => i.Text.Contains(text)).Number;

        /// <summary>The first item whose text, without its details in braces, is the given text.</summary>
        internal static int Exactly(Phone phone, string text) => phone.Items.First(i => i.Text.Split("  {")[0] == text).Number;

        internal static int Kind(Phone phone, string kind) => phone.Items.First(i => i.Kind == kind).Number;

        /// <summary>Waits on the phone, at most tries times pause ms, until the condition holds; fails with the screen.</summary>
        internal static void WaitFor(Phone phone, Func<bool> condition, int tries = 60, int pause = 250)
        {
            for (var i = 0; i < tries && !condition(); i++)
                phone.Send("wait " + pause);
            Assert.True(condition(), phone.Screen);
        }

        /// <summary>A timer of an App dispatcher's parts (the cloud keep-alive, the collections' pass).</summary>
        internal static System.Timers.Timer Timer(object dispatcher, string part, string timer)
        {
            const System.Reflection.BindingFlags Private = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            var owner = dispatcher.GetType().GetProperty(part, Private).GetValue(dispatcher);
            return (System.Timers.Timer)owner.GetType().GetProperty(timer, Private).GetValue(owner);
        }

        /// <summary>The lines the action prints (the launcher prints each link it opens).</summary>
        internal static List<string> Launched(Action action)
        {
            var console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try { action(); }
            finally { Console.SetOut(console); }
            return output.ToString().Split('\n').Select(l => l.Trim()).ToList();
        }

        /// <summary>The App as it runs on a physical phone of the platform, whose radio finds the simulated boards.</summary>
        internal static Phone Physical(string app, CloudServerInstance cloud = null, string platform = "Android") =>
            Phone.Start(app, new PhoneOptions { Cloud = cloud?.Address, Physical = true, Platform = platform });

        /// <summary>Saves the radio's board under the name, as adding it from the scan does.</summary>
        internal static BoardInfoModel Save(Phone phone, SimulatedBoard board, string name)
        {
            var scan = phone.Radio.Scan().Where(s => s.Device == board).Take(1).Wait();
            var info = scan.ToBoardInfo();
            return Resolve<BoardInfoCollection>(phone).AddAsync(new BoardInfoModel { Name = name, BoardId = scan.GetUuid(), Type = info.Board, HasLock = info.HasLock }).Result;
        }

        /// <summary>From the main page, the board list (without an account), then the saved board once the scan finds it.</summary>
        internal static void OpenFromList(Phone phone, string name)
        {
            if (!(CurrentPage(phone) is BoardsPage))
                phone.Send("tap " + Number(phone, Text(TextType.UseAppWithoutAcc)));
            WaitFor(phone, () => CurrentPage(phone).BindingContext is BoardsViewModel list && list.BoardGroups.SelectMany(g => g.Items).Any(i => i.Name == name && i.Online));
            phone.Send("tap " + phone.Items.First(i => i.Kind == "tap" && i.Text.EndsWith(" | " + name)).Number);
        }

        /// <summary>Taps the header's close (X) of the current page.</summary>
        internal static void CloseHeader(Phone phone) =>
            phone.Send("tap " + phone.Items.First(i => i.Target is ImageButton b && b.Command == ((ViewModel)CurrentPage(phone).BindingContext).CloseCommand).Number);

        /// <summary>The simulated boards' address (manufacturer data 77 77 01 13 00 1B 25 FA 3B 89 E0 24).</summary>
        internal static readonly Guid MockBoard = (Guid)(MacAddress)new byte[] { 0x25, 0xFA, 0x3B, 0x89, 0xE0, 0x24 };

        internal static readonly HttpClient Http = new HttpClient();

        internal static StringContent Json(object value) => new StringContent(JsonConvert.SerializeObject(value), Encoding.UTF8, "application/json");

        /// <summary>Creates a new account in the cloud, signs it in on the phone and gives its token.</summary>
        internal static async Task<string> SignIn(CloudServerInstance cloud)
        {
            var account = new { FirstName = "Ann", LastName = "Smith", Email = Guid.NewGuid().ToString("N") + "@example.com", Password = "Secret-123" };
            await Http.PostAsync(cloud.Address + "signup/create", Json(account));
            var answer = await Http.PostAsync(cloud.Address + "signin", Json(new { account.Email, account.Password }));
            var token = (string)JObject.Parse(await answer.Content.ReadAsStringAsync())["AccessToken"];
            new GadgetSettings().SignIn(new UserInfoModel { AccessToken = token, UserName = account.FirstName, UserEmail = account.Email });
            return token;
        }

        /// <summary>The user's rows of a cloud list: "boards" or "dk50018".</summary>
        internal static async Task<List<JObject>> CloudList(CloudServerInstance cloud, string list, string token) =>
            JArray.Parse(await Http.GetStringAsync(cloud.Address + list + "/list?userToken=" + token)).Cast<JObject>().ToList();
    }
}
