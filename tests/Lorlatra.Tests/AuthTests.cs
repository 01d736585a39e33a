using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using Lorlatra.Auth.ViewModels;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Core.Settings;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.Types;
using Lorlatra.Stubs;
using PhoneHost;
using Xunit;
using static Lorlatra.Tests.PhoneSteps;

namespace Lorlatra.Tests
{
    /// <summary>
    /// 003 Auth as its App runs on the phone stand-in, against the cloud stand-in on a free loopback port.
    /// </summary>
    [Collection("Phone")]
    public class AuthTests : IDisposable
    {
        readonly StringWriter cloudLog = new StringWriter();
        readonly CloudServerInstance cloud;
        readonly Phone phone;

        public AuthTests()
        {
            cloud = CloudServer.Start(log: cloudLog);
            // English is set before the phone starts, since steps look for English texts such as
            // SIGN IN.
            LanguageProvider.Set(LanguageType.EN);
            // Sign-out comes first because fresh GadgetSettings instances read the same stored
            // state across tests, and the tests assert Authenticated as if they started signed
            // out.
            new GadgetSettings().SignOut();
            phone = Phone.Start("Auth", new PhoneOptions { Cloud = cloud.Address });
        }

        public void Dispose()
        {
            phone.Dispose();
            cloud.Dispose();
        }

        /// <summary>
        /// nth counts from 1, and ElementAt throws when fewer items match, failing the test at that
        /// step. An empty text matches every item of the kind.
        /// </summary>
        ScreenItem Item(string kind, string text, int nth = 1) =>
            phone.Items.Where(i => i.Kind == kind && i.Text.Contains(text)).ElementAt(nth - 1);

        string Tap(string kind, string text) => phone.Send($"tap {Item(kind, text).Number}");
        /// <summary>
        /// Entries are numbered by their order on the screen: Enter(2, …) types into the second
        /// entry, whatever its label.
        /// </summary>
        string Enter(int entry, string text) => phone.Send($"type {Item("entry", "", entry).Number} {text}");
        bool Enabled(string button) => !Item("button", button).Text.Contains("(disabled)");

        /// <summary>Cloud requests run off the main thread: gives what they lead to up to five seconds.</summary>
        void WaitUntil(Func<bool> done)
        {
            // Fifty rounds of wait 100 give about five seconds. If done never turns true, the loop
            // just ends, and the assertion that follows fails instead.
            for (var i = 0; i < 50 && !done(); i++) phone.Send("wait 100");
        }

        string Shown(string text)
        {
            // The screen is returned whether or not the text appeared, so callers still assert
            // Contains and fail with the screen in the message.
            WaitUntil(() => phone.Screen.Contains(text));
            return phone.Screen;
        }

        /// <summary>
        /// Creates the account straight through the cloud's signup endpoint, bypassing the app,
        /// with first name Ann, which the sign-in test checks. EnsureSuccessStatusCode throws if
        /// the cloud refuses.
        /// </summary>
        void CreateAccount(string email, string password) =>
            new HttpClient().PostAsync(cloud.Address + "signup/create/", new StringContent(
                $"{{\"FirstName\":\"Ann\",\"LastName\":\"Smith\",\"Email\":\"{email}\",\"Password\":\"{password}\"}}",
                Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();

        [Fact]
        public void SignInKeepsTheUserAndRefusesWrongCredentials()
        {
            CreateAccount("ann@example.com", "Secret12");
            Tap("button", "SIGN IN");
            Enter(1, "ann@example.com");
            // A three-character password keeps SIGN IN disabled, matching the four-character rule
            // of the last theory.
            Enter(2, "abc");
            Assert.False(Enabled(Text(TextType.SignIn)));

            Enter(2, "wrong");
            Tap("button", Text(TextType.SignIn));
            Assert.Contains(Text(TextType.CredentialsIncorrect), Shown(Text(TextType.CredentialsIncorrect)));
            phone.Send("ok");
            Assert.False(new GadgetSettings().Authenticated);

            Enter(2, "Secret12");
            Tap("button", Text(TextType.SignIn));
            Assert.Contains("SIGN UP", Shown("SIGN UP"));
            var settings = new GadgetSettings();
            Assert.True(settings.Authenticated);
            Assert.Equal("ann@example.com", settings.Email);
            Assert.Equal("Ann", settings.UserName);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void RegisterInThreeStepsSignsTheNewUserIn()
        {
            CreateAccount("taken@example.com", "Secret12");
            Tap("button", "SIGN UP");
            // Al is refused at once by local validation, with no wait, while Ann passes.
            Enter(1, "Al");
            Assert.Contains(Text(TextType.ErrorNameInvalid), phone.Screen);
            Enter(1, "Ann");
            Enter(2, "Smith");
            Tap("button", Text(TextType.Next));

            Enter(1, "taken@example.com");
            Assert.Contains(Text(TextType.EmailAlreadyExists), Shown(Text(TextType.EmailAlreadyExists)));
            Enter(1, "new@example.com");
            Enter(2, "other@example.com");
            Assert.Contains(Text(TextType.EmailsMustBeSame), phone.Screen);
            Enter(2, "new@example.com");
            // Next turns on only after the cloud has confirmed the address, so each retyping is
            // followed by a wait, whereas clearing the email turns Next off immediately.
            WaitUntil(() => Enabled(Text(TextType.Next)));
            Enter(1, "");
            Assert.False(Enabled(Text(TextType.Next)));
            Enter(1, "new@example.com");
            WaitUntil(() => Enabled(Text(TextType.Next)));
            Assert.True(Enabled(Text(TextType.Next)));
            Tap("button", Text(TextType.Next));

            // Taps every span and keeps the Launcher lines, expecting the terms link and then the
            // privacy link, in screen order.
            var opened = Launched(() =>
            {
                foreach (var link in phone.Items.Where(i => i.Kind == "tap" && i.Target is Xamarin.Forms.Span).Select(i => i.Number).ToList())
                    phone.Send("tap " + link);
            });
            Assert.Equal(new[] { "Launcher: " + Text(TextType.TermsOfServiceLink), "Launcher: " + Text(TextType.PrivacyPolicytLink) }, opened.Where(l => l.StartsWith("Launcher:")));
            Enter(1, "Secret12");
            Enter(2, "Secret13");
            // Different passwords keep Next off; matching them either way round turns it on.
            Assert.False(Enabled(Text(TextType.Next)));
            Enter(1, "Secret13");
            Assert.True(Enabled(Text(TextType.Next)));
            Enter(1, "Secret12");
            Enter(2, "Secret12");
            Tap("button", Text(TextType.Next));
            Assert.Contains(Text(TextType.VeryfyMessage), Shown(Text(TextType.VeryfyMessage)));
            phone.Send("ok");
            Assert.Contains("SIGN UP", Shown("SIGN UP"));
            Assert.Equal("new@example.com", new GadgetSettings().Email);
            Assert.True(new GadgetSettings().Authenticated);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void ResetPasswordShowsEachResultOfTheService()
        {
            CreateAccount("ann@example.com", "Secret12");
            Tap("button", "SIGN IN");
            // Each round starts from the sign-in page and closes the answer dialog with ok, so the
            // next round starts in the same place.
            void Reset(string email, TextType answer)
            {
                Tap("tap", Text(TextType.ForgotPassword));
                Enter(1, email);
                Tap("button", Text(TextType.ResetPassword));
                Assert.Contains(Text(answer), Shown(Text(answer)));
                phone.Send("ok");
            }

            // Unknown addresses give EmailNotFound in both domains. The known address succeeds
            // once, and an immediate repeat gets Toomanyrequests.
            Reset("nobody@example.com", TextType.EmailNotFound);
            Reset("nobody@example.info", TextType.EmailNotFound);
            Reset("ann@example.com", TextType.YouWillReceiveAnEmailToChangeYourPassword);
            Reset("ann@example.com", TextType.Toomanyrequests);
            Assert.Contains($"to ann@example.com, language {(int)LanguageType.EN}", cloudLog.ToString());
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void AReplyForAnEditedEmailLeavesTheNewEmailsFlags()
        {
            var viewModel = Resolve<UserEmailViewModel>(phone);
            viewModel.Email = "new@example.com";
            // The first email's cloud check is still pending when the email is changed to
            // new@example, which the sign-in theory also refuses. After that check reaches the
            // cloud and 200 ms more pass, EmailValid must still describe the newer email.
            viewModel.EmailChangedCommand.Execute(null);
            viewModel.Email = "new@example";
            viewModel.EmailChangedCommand.Execute(null);
            WaitUntil(() => cloudLog.ToString().Contains("GET /signup/try/new@example.com"));
            phone.Send("wait 200");
            Assert.False(viewModel.EmailValid);
        }

        [Fact]
        public void KeepAliveRunsWhileStartedAndAStoppedCloudShowsTheServerError()
        {
            // The phone's sleep and resume commands must stop and restart the dispatcher's
            // keep-connection timer.
            var keepAlive = Timer(Resolve<IAppDispatcher>(phone), "CloudDispatcher", "KeepConnection");
            Assert.True(keepAlive.Enabled);
            phone.Send("sleep");
            Assert.False(keepAlive.Enabled);
            phone.Send("resume");
            Assert.True(keepAlive.Enabled);

            // With the cloud stopped, sign-in must end in the ServerError dialog, not in an
            // unhandled error in phone.Errors.
            cloud.Stop();
            Tap("button", "SIGN IN");
            Enter(1, "ann@example.com");
            Enter(2, "Secret12");
            Tap("button", Text(TextType.SignIn));
            Assert.Contains(Text(TextType.ServerError), Shown(Text(TextType.ServerError)));
            phone.Send("ok");
            Assert.Empty(phone.Errors);
        }

        [Theory]
        [InlineData("Secret12", true, "")]
        [InlineData("sec1", false, "ErrorPasswordLengthInvalid ErrorNoUpperCase")]
        [InlineData("secret12", false, "ErrorNoUpperCase")]
        [InlineData("SECRET12", false, "ErrorNoLowerCase")]
        [InlineData("Secretab", false, "ErrorNoNumberCase")]
        public void PasswordRulesEachShowTheirMessage(string password, bool valid, string errors)
        {
            var viewModel = Resolve<UserPasswordViewModel>(phone);
            viewModel.Password = password;
            viewModel.PasswordChangedCommand.Execute(null);
            Assert.Equal(valid, viewModel.PasswordValid);
            // errors holds TextType names separated by spaces. The expected message is their texts
            // joined by new lines, so sec1 expects the length error above the uppercase one, and
            // an empty list expects an empty message.
            var expected = errors.Split(' ', StringSplitOptions.RemoveEmptyEntries)
                .Select(e => Text(Enum.Parse<TextType>(e)));
            Assert.Equal(string.Join(Environment.NewLine, expected), viewModel.PasswordErrorMessage);
        }

        [Theory]
        [InlineData("ann@example.com", "abcd", true)]
        [InlineData("ann@example.com", "abc", false)]
        [InlineData("ann@example", "abcd", false)]
        [InlineData("ann@example.info", "abcd", true)]
        [InlineData("ann@example.travel", "abcd", false)]
        public void SignInIsPossibleOnlyWithAValidEmailAndFourCharacters(string email, string password, bool valid)
        {
            var viewModel = Resolve<SignInViewModel>(phone);
            // Email goes through EmailChangedCommand, but Password is only set, so FormValid must
            // follow Password by itself. A .com or .info ending passes, while .travel or no ending
            // fails.
            viewModel.Email = email;
            viewModel.EmailChangedCommand.Execute(null);
            viewModel.Password = password;
            Assert.Equal(valid, viewModel.FormValid);
        }
    }
}
