// Stands in for Acr.UserDialogs: alerts, confirms and prompts are handed on, on the main thread, to Xamarin.Forms'
// own dialogs of the app's current top page (which the phone stand-in shows and answers); a toast is written
// to the console as "Toast: <message>".
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Acr.UserDialogs
{
    public enum InputType { Default }

    public class PromptConfig
    {
        public string Title { get; set; }
        public string Placeholder { get; set; }
        public string Text { get; set; }
    }

    public class PromptResult
    {
        public PromptResult(bool ok, string text) { Ok = ok; Text = text; }
        public bool Ok { get; }
        public string Text { get; }
    }

    public interface IUserDialogs
    {
        IDisposable Alert(string message, string title = null, string okText = null);
        Task AlertAsync(string message, string title = null, string okText = null);
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null);
        Task<PromptResult> PromptAsync(string message, string title = null, string okText = null, string cancelText = null, string placeholder = "", InputType inputType = InputType.Default);
        Task<PromptResult> PromptAsync(PromptConfig config);
        IDisposable Toast(string message, TimeSpan? dismissTimer = null);
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new FormsUserDialogs();
    }

    internal sealed class FormsUserDialogs : IUserDialogs
    {
        const string Ok = "OK", Cancel = "Cancel";

        /// <summary>The page on top: the last modal page, else the main page, followed down into navigation, flyout and tabbed pages.</summary>
        static Page TopPage()
        {
            var page = Application.Current?.MainPage ?? throw new InvalidOperationException("No main page to show a dialog on");
            page = page.Navigation.ModalStack.LastOrDefault() ?? page;
            while (true)
            {
                switch (page)
                {
                    case NavigationPage n when n.CurrentPage != null: page = n.CurrentPage; break;
                    case FlyoutPage f when f.Detail != null: page = f.Detail; break;
                    case TabbedPage t when t.CurrentPage != null: page = t.CurrentPage; break;
                    default: return page;
                }
            }
        }

        public IDisposable Alert(string message, string title = null, string okText = null)
        {
            _ = AlertAsync(message, title, okText);
            return new Nothing();
        }

        public Task AlertAsync(string message, string title = null, string okText = null)
            => OnMainThread(async () => { await TopPage().DisplayAlert(title, message, okText ?? Ok); return true; });

        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null)
            => OnMainThread(() => TopPage().DisplayAlert(title, message, okText ?? Ok, cancelText ?? Cancel));

        /// <summary>
        /// Shows a dialog on the main thread and completes there once it is answered, as the library's own
        /// dialogs do (Device.InvokeOnMainThreadAsync would complete on a pool thread).
        /// </summary>
        static Task<T> OnMainThread<T>(Func<Task<T>> show)
        {
            var answered = new TaskCompletionSource<T>();
            Device.BeginInvokeOnMainThread(async () =>
            {
                try { answered.SetResult(await show()); }
                catch (Exception e) { answered.SetException(e); }
            });
            return answered.Task;
        }

        public Task<PromptResult> PromptAsync(string message, string title = null, string okText = null, string cancelText = null, string placeholder = "", InputType inputType = InputType.Default)
            => Prompt(title, message, okText, cancelText, placeholder, "");

        public Task<PromptResult> PromptAsync(PromptConfig config)
            => Prompt(config.Title, null, null, null, config.Placeholder, config.Text);

        /// <summary>Cancel gives Ok false; OK gives Ok true with the text typed (which starts as initialText).</summary>
        static Task<PromptResult> Prompt(string title, string message, string okText, string cancelText, string placeholder, string initialText)
            => OnMainThread(async () =>
            {
                var text = await TopPage().DisplayPromptAsync(title, message, okText ?? Ok, cancelText ?? Cancel, placeholder, -1, Keyboard.Default, initialText ?? "");
                return new PromptResult(text != null, text);
            });

        public IDisposable Toast(string message, TimeSpan? dismissTimer = null)
        {
            Console.WriteLine("Toast: " + message);
            return new Nothing();
        }

        sealed class Nothing : IDisposable { public void Dispose() { } }
    }
}
