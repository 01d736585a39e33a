// The phone's dialogs: Xamarin.Forms' Page.DisplayAlert / DisplayPromptAsync / DisplayActionSheet
// (which Acr.UserDialogs hands its alerts, confirms and prompts on to) reach the platform through
// MessagingCenter, as on Android. The phone shows the dialog under the page and the next input
// line answers it; the App's await goes on only then.
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    /// <summary>
    /// Keeps each alert, prompt and action sheet that a page sends through MessagingCenter, in the
    /// order they arrive, and shows the last one as text lines. That dialog is settled by one input
    /// line, which completes the page's awaiting task. A line that answers nothing leaves the
    /// dialog open and returns a hint instead. Dispose ends the three subscriptions.
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        readonly List<object> open = new List<object>();   // AlertArguments, PromptArguments or ActionSheetArguments

        public Dialogs()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => open.Add(args));
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, args) => open.Add(args));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) => open.Add(args));
        }

        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
        }

        public bool IsOpen => open.Count > 0;

        /// <summary>The dialog on top (the last one shown), as lines under the page.</summary>
        public IEnumerable<string> Lines()
        {
            switch (open.LastOrDefault())
            {
                case AlertArguments alert:
                    yield return $"-- alert: {alert.Title} --";
                    if (!string.IsNullOrEmpty(alert.Message)) yield return alert.Message;
                    yield return alert.Accept == null ? $"   [ok: {alert.Cancel}]" : $"   [ok: {alert.Accept}]  [cancel: {alert.Cancel}]";
                    break;
                case PromptArguments prompt:
                    yield return $"-- prompt: {prompt.Title} --";
                    if (!string.IsNullOrEmpty(prompt.Message)) yield return prompt.Message;
                    yield return $"   text \"{prompt.InitialValue}\" ({prompt.Placeholder})  [type the text, or: ok, ok TEXT, cancel]";
                    break;
                case ActionSheetArguments sheet:
                    yield return $"-- choose: {sheet.Title} --";
                    var n = 1;
                    foreach (var button in Buttons(sheet)) yield return $"   {n++}. {button}";
                    if (sheet.Cancel != null) yield return $"   [cancel: {sheet.Cancel}]";
                    break;
            }
        }

        static List<string> Buttons(ActionSheetArguments sheet) =>
            (sheet.Destruction != null ? new[] { sheet.Destruction } : new string[0]).Concat(sheet.Buttons ?? new string[0]).ToList();

        /// <summary>Answers the dialog on top with an input line; returns a message if the line is no answer.</summary>
        public string Answer(string line)
        {
            var dialog = open.Last();
            var word = line.Split(' ')[0].ToLowerInvariant();
            var rest = line.Length > word.Length ? line.Substring(word.Length + 1) : null;
            var cancel = word == "cancel" || word == "back" || word == "no";
            switch (dialog)
            {
                case AlertArguments alert:
                    if (!cancel && word != "ok" && word != "yes") return "answer the alert: ok or cancel";
                    open.Remove(dialog);
                    alert.SetResult(!cancel && alert.Accept != null);
                    return null;
                case PromptArguments prompt:
                    open.Remove(dialog);
                    prompt.SetResult(cancel && rest == null ? null : word == "ok" ? rest ?? prompt.InitialValue ?? "" : line);
                    return null;
                case ActionSheetArguments sheet:
                    var buttons = Buttons(sheet);
                    if (cancel) { open.Remove(dialog); sheet.SetResult(sheet.Cancel); return null; }
                    var number = word == "answer" || word == "tap" ? rest : line;
                    if (!int.TryParse(number, out var n) || n < 1 || n > buttons.Count) return $"answer with a number 1..{buttons.Count}, or cancel";
                    open.Remove(dialog);
                    sheet.SetResult(buttons[n - 1]);
                    return null;
            }
            return null;
        }
    }
}
