/*
 * Backs the settings page: a list of four languages with the current one marked, a version label
 * and, for a user with a stored token, an account-removal action. Choosing a language sets it on
 * the language provider and goes back. Removing the account asks for confirmation and calls the
 * auth service with the stored token. It then reports the outcome, signs out and goes back, or
 * reports that the server is unavailable when no result comes back. The authentication flag and
 * the page height are fixed when the view model is built.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Collections.ObjectModel;

using Prism.Navigation;
using Acr.UserDialogs;
using Xamarin.Essentials;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

using Lorlatra.Layout.ViewModels;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Types;
using Lorlatra.Auth.State;
using Lorlatra.Auth.Services;
using Lorlatra.Layout.CloudHost;
using Lorlatra.Common.FormModels;

using static Lorlatra.Layout.Types.TextType;
using static Lorlatra.Layout.Types.LanguageType;
using cfg = Lorlatra.Layout.MarkupExtension.LanguageProvider;
using Lorlatra.ViewModels;


namespace Lorlatra.ViewModels
{
    public class SettingsViewModel : ViewModel
    {
        public SettingsViewModel(INavigationService navigationService, 
                                    IAuthState authState, 
                                    IAuthService authService,
                                    ISettings settings,
                                    IUserDialogs dialogs) : base(navigationService)
        {
            // A localized prefix followed by the installed version; built once, so a later
            // language change does not update it.
            VersionName = $"{cfg.Get(VersionNumberIs)}{VersionTracking.CurrentVersion}";


            Init();
            // The current language must be one of the four listed, because the lookup's result is
            // used directly. Init has already set the same flag.
            Items.FirstOrDefault(i => i.Type == cfg.Current).IsSelected = true;

            LanguageSelected = ReactiveCommand.Create<LanguageItem, Task>( async (item) =>
            {
                // The list's IsSelected flags are not updated here, because the page is left
                // straight away.
                cfg.Set(item.Type);
                await navigationService.GoBackAsync();
            });

            RemoveAccount = ReactiveCommand.Create(async () =>
            {
                // Taps made while a removal is in progress are ignored.
                if (IsBusy == false)
                {
                    IsBusy = true;
                    // Cancelling the dialog leaves the account and the sign-in untouched.
                    if (await dialogs.ConfirmAsync($"{cfg.Get(AccountRemove)}?", cfg.Get(Warning), cfg.Get(Layout.Types.TextType.Ok), cfg.Get(Cancel)))
                    {
                        string token = settings.UserToken;
                        // The stored token identifies the account to remove.
                        RequestResult<AccountRemoveResult> result = await authService.RemoveAccount(token);
                        // A null result means no response came back; the user then stays signed in
                        // and on this page.
                        if (result != null)
                        {
                            if (result.Result == RequestResultType.Success)
                            {
                                await dialogs.AlertAsync(cfg.Get(AccountRemove), cfg.Get(AccountRemoved));
                            }
                            else
                            {
                                // A failed result still leads to sign-out and going back, exactly
                                // like a success.
                                result.ShowErrorMessage(dialogs);
                            }

                            settings.SignOut();

                            await navigationService.GoBackAsync();
                        }
                        else
                        {
                            await dialogs.AlertAsync(cfg.Get(AccountRemove), cfg.Get(ServerNotAvailable));
                        }
                    }
                    // Cleared after every completed path, whether the dialog was confirmed or
                    // cancelled.
                    IsBusy = false;
                } 
            });

            // Authentication here means only that a non-empty token is stored; it is read once at
            // construction.
            IsAuthenticated = string.IsNullOrEmpty(settings.UserToken) == false;

            // 200 when the account-removal row is shown, 150 otherwise.
            HeightRequest = IsAuthenticated ? 200 : 150;
        }

        /// <summary>
        /// Adds the four languages in a fixed order. Their names are not localized, and each flag
        /// image is named after its language code.
        /// </summary>
        void Init()
        {
            Items.Add(new LanguageItem
            {
                Name = "English",
                Flag = "EN.png",
                IsSelected = cfg.Current == EN,
                Type = EN
            });

            Items.Add(new LanguageItem
            {
                Name = "Dutch",
                Flag = "NL.png",
                IsSelected = cfg.Current == NL,
                Type = NL
            });

            Items.Add(new LanguageItem
            {
                Name = "Français",
                Flag = "FR.png",
                IsSelected = cfg.Current == FR,
                Type = LanguageType.FR
            });


            Items.Add(new LanguageItem
            {
                Name = "Deutsche",
                Flag = "DE.png",
                IsSelected = cfg.Current == DE,
                Type = LanguageType.DE
            });
        }

        [Reactive] public bool IsAuthenticated { get; set; }
        [Reactive] public string VersionName { get; set; }
        [Reactive] public int HeightRequest { get; set; }
        public ICommand LanguageSelected { get; }
        public ICommand RemoveAccount { get; }

        private ObservableCollection<LanguageItem> _Items = new ObservableCollection<LanguageItem>();
        public ObservableCollection<LanguageItem> Items
        {
            get { return _Items; }
            set
            {
                if (Equals(Items, value))
                    return;
                _Items = value;
                RaisePropertyChanged();
            }
        }
    }

    /// <summary>
    /// A plain class with no change notification, so changing its properties after the list is
    /// shown does not update the view.
    /// </summary>
    public class LanguageItem
    {
        public string Name { get; set; }
        public bool IsSelected { get; set; }
        public string Flag { get; set; }
        public LanguageType Type { get; set; }
    }
}
