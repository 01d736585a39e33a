/*
 * Supplies the English text for each TextType key the app displays, as a Dictionary<TextType,
 * string> that also implements ILanguageDictionary and reports LanguageType.EN through its Type
 * property. The constructor fills the entries with Add calls. Once it returns, each key added here
 * resolves through the ordinary indexer or TryGetValue. Most values are whole labels or messages.
 * Some are fragments, prefixes or suffixes meant to be joined with other text, and a few hold web
 * addresses. Because the class is a public Dictionary, its entries stay open to Add, Remove and
 * indexer writes after construction.
 */
namespace Lorlatra.Layout.Language
{
    using System.Collections.Generic;
    using Lorlatra.Layout.Types;

    /// <summary>
    /// Class for EnglishDictionary
    /// </summary>
    public class EnglishDictionary : Dictionary<TextType, string>, ILanguageDictionary
    {
        /// <summary>
        /// Gets the type as EN
        /// </summary>
        /// <value>
        /// The type of the language.
        /// </value>
        /// <returns>Type of the dictionary</returns>
        public LanguageType Type => LanguageType.EN;

        /// <summary>
        /// Initializes a new instance of the <see cref="EnglishDictionary"/> class.
        /// </summary>
        public EnglishDictionary()
        {
            this.Add(TextType.Empty, "");
            // Each key may be added only once, because Dictionary.Add throws ArgumentException on
            // a duplicate key. A repeated TextType anywhere in this constructor makes construction
            // fail, so the whole English dictionary becomes unusable rather than only that one
            // text.
            this.Add(TextType.CreateAccountUp, "CREATE ACCOUNT");
            // Keys ending in Up hold an all-capitals form of a text, and a separate key holds the
            // mixed-case form. For example, SignInUp gives "SIGN IN" and SignIn further down gives
            // "Sign In". The two are independent entries, so editing one leaves the other
            // unchanged.
            this.Add(TextType.SignInUp, "SIGN IN");
            this.Add(TextType.ForgotPassword, "Forgot password?");
            // ResetPassword and ResetPasswordUp are another such pair, so a change in wording has
            // to be made in both the mixed-case and the capitals form.
            this.Add(TextType.ResetPassword, "Reset password");
            this.Add(TextType.ResetPasswordUp, "RESET PASSWORD");
            this.Add(TextType.UseAppWithoutAccountUp, "USE APP WITHOUT ACCOUNT");
            this.Add(TextType.MyDevicesUp, "MY DEVICES");
            this.Add(TextType.SignOutUp, "SIGN OUT");
            this.Add(TextType.AccountWasCreated, "Account was created");
            // These four texts are fragments of a single sentence that gets assembled around two
            // links. Reworded entries have to keep reading correctly when they are joined in this
            // order: ByContinuingAndMore, TermsOfService, AndLow, PrivacyPolicy.
            this.Add(TextType.ByContinuingAndMore, "By continuing, you agree to our");
            // The visible label is "Terms of use" although the key is TermsOfService. The label
            // and its web address, TermsOfServiceLink, are stored as two separate entries.
            this.Add(TextType.TermsOfService, "Terms of use");
            // None of these sentence fragments carries a leading or trailing space, so the spacing
            // between them is not part of these values and has to come from whatever joins them.
            this.Add(TextType.AndLow, "and");
            this.Add(TextType.PrivacyPolicy, "Privacy Policy");
            this.Add(TextType.CreateAccount, "Create account");
            this.Add(TextType.Email, "Email");
            // Several keys carry overlapping meanings, such as EnterValidEmail here,
            // PleaseEnterValidEmail below, and InvalidEmail, EmailInvalid and IncorrectEmail near
            // the end. Each key is looked up on its own, so rewording one message does not change
            // the others.
            this.Add(TextType.EmailAlreadyExists, "Email already exists");
            this.Add(TextType.EmailsDoNotMatch, "Emails do not match");
            this.Add(TextType.EnterValidEmail, "Enter a valid email");
            this.Add(TextType.Error, "Error");
            this.Add(TextType.FirstName, "First name");
            this.Add(TextType.FirstNameIsTooShort, "First name is too short");
            this.Add(TextType.LastName, "Last name");
            this.Add(TextType.LastNameIsTooShort, "Last name is too short");
            // The apostrophe needs no escaping in a C# string literal; only double quotes and
            // backslashes would.
            this.Add(TextType.LetsCreateYourPassword, "Let's create your new password.");
            this.Add(TextType.NextUp, "NEXT");
            this.Add(TextType.OkUp, "OK");
            this.Add(TextType.Password, "Password");
            // Each of these messages names a single password rule. ErrorNoUpperCase,
            // ErrorNoLowerCase and ErrorNoNumberCase near the end cover the same three rules with
            // other wording under their own keys.
            this.Add(TextType.PasswordHasToHaveDigits, "Password has to have at least one digit");
            this.Add(TextType.PasswordHasToHaveLowers, "Password has to have at least one lower character");
            this.Add(TextType.PasswordHasToHaveUppers, "Password has to have at least one Upper character");
            // The line breaks and bullets are part of the text itself, so the message shows as a
            // list wherever it is displayed. The four rules listed here repeat the separate
            // PasswordHasToHave and PasswordIsTooShort messages and should be kept in step with
            // them.
            this.Add(TextType.PasswordHasToAndMore, "Password has to: \n • Have at least one Upper character;\n • Have at least one lower character;\n • Have at least one digit;\n • Be at least 8 symbols length.");
            // This message names no length. The figure of 8 appears only inside
            // PasswordHasToAndMore, so a changed minimum length has to be edited in that combined
            // text.
            this.Add(TextType.PasswordIsTooShort, "Password is too short");
            this.Add(TextType.PasswordsDoNotMatch, "Passwords do not match");
            this.Add(TextType.PleaseEnterValidEmail, "Please enter a valid email");
            this.Add(TextType.RepeatEmail, "Repeat email");
            this.Add(TextType.RepeatPassword, "Repeat password");
            this.Add(TextType.Result, "Result");
            // SignIn capitalises both words, while SignInUp above is the all-capitals form.
            // SignUpUp just below has its mixed-case partner, SignUp, much further down.
            this.Add(TextType.SignIn, "Sign In");
            this.Add(TextType.SignUpUp, "SIGN UP");
            this.Add(TextType.UserIsSignedIn, "User is signed in");
            this.Add(TextType.WhatIsYourEmail, "What is your email?");
            this.Add(TextType.WhatIsYourName, "What is your name?");
            this.Add(TextType.WrongLoginOrPassword, "Wrong login or password");

            // DEVICE-RELATED
            this.Add(TextType.AddDevice, "Add device");
            this.Add(TextType.BoardList, "Board List");
            this.Add(TextType.ConfirmAction, "Confirm action");
            this.Add(TextType.DeviceAlreadyExistOwerwrite, "Device already exist. Owerwrite?");
            this.Add(TextType.DeviceIsOffline, "Device is offline");
            this.Add(TextType.DeviceName, "Device name");
            this.Add(TextType.DeviceWasOverriten, "Device was overwritten");
            this.Add(TextType.DeviceWasSaved, "Device was saved");
            this.Add(TextType.Devices, "Devices");
            this.Add(TextType.EnterName, "Enter name");
            // Listening and ListeningNfc are separate keys, and StopListen further down holds the
            // stop wording. All three are independent strings that must each be present here for a
            // lookup to succeed.
            this.Add(TextType.Listening, "Listening");
            this.Add(TextType.ListeningNfc, "Listening NFC");
            this.Add(TextType.MainPage, "Main Page");
            this.Add(TextType.NfcIsDisabled, "NFC is disabled");
            this.Add(TextType.NfcIsNotAvailable, "NFC is not available");
            // No and Yes hold only the bare answer words. Combined answers such as OkUnLock near
            // the end carry their own wording under separate keys.
            this.Add(TextType.No, "No");
            this.Add(TextType.ScanBoards, "Scan Boards");
            this.Add(TextType.SelectDevice, "Select device");
            this.Add(TextType.StopListen, "Stop listen");
            this.Add(TextType.SubmitUp, "SUBMIT");
            this.Add(TextType.Success, "Success");
            // Renaming a key means renaming the TextType member it comes from, because each Add
            // call names that member directly. Rewording touches only the string.
            this.Add(TextType.SyncronizeWithServerUp, "SYNCHRONIZE WITH SERVER");
            this.Add(TextType.WrongDeviceName, "Wrong device name");
            this.Add(TextType.Yes, "Yes");

            // Blank lines and the DEVICE-RELATED heading only group the source. A Dictionary does
            // not use the order of Add calls for lookups, so entries can be moved as long as each
            // key is still added once.
            this.Add(TextType.About, "About");
            this.Add(TextType.Addresses, "Addresses");
            // Keys ending in Low hold a lower-case form for use inside a sentence, such as "back"
            // here against Back further down, and "and" in AndLow earlier. groepLower near the end
            // holds a lower-case form under another suffix.
            this.Add(TextType.BackLow, "back");
            this.Add(TextType.Board, "Board");
            this.Add(TextType.Language, "Language");
            this.Add(TextType.MyAccount, "My account");
            this.Add(TextType.NoItems, "No items");
            this.Add(TextType.Security, "Security");
            // Singular and plural forms live under separate keys, such as Signal and Signals here,
            // because the dictionary only maps keys to fixed strings and has no plural rules.
            this.Add(TextType.Signal, "Signal");
            this.Add(TextType.Signals, "Signals");
            this.Add(TextType.StartAddress, "Start address");

            this.Add(TextType.ModuleBaseAdress, "Module Base address");
            this.Add(TextType.Theme, "Theme");
            this.Add(TextType.Update, "Update");

            this.Add(TextType.AddressConfiguration, "Address configuration");
            this.Add(TextType.AddressOnOff, "Address ON/OFF");
            // Cancel appears under three keys: CancelUp here, and Cancel and
            // ConfigurationButtonCancel further down. Each can be changed without touching the
            // others.
            this.Add(TextType.CancelUp, "CANCEL");
            this.Add(TextType.ConfigurationItems, "Configuration items");
            this.Add(TextType.ConfigurationName, "Configuration name");
            this.Add(TextType.ConfigureDeviceUp, "CONFIGURE DEVICE");
            this.Add(TextType.CustomConfigurationUp, "CUSTOM CONFIGURATION");
            this.Add(TextType.CustomConfiguration, "Custom configuration");
            this.Add(TextType.DarkTime, "Dark time");
            this.Add(TextType.EditUp, "EDIT");
            this.Add(TextType.FadeSpeed, "Fade speed");
            this.Add(TextType.FadeInFadeOutEffect, "Fade-in and fade-out effect");
            this.Add(TextType.FlashingEffect, "Flashing effect");
            this.Add(TextType.FlashingSpeed, "Flashing speed");
            this.Add(TextType.GetCurrentPreset, "Get current preset");
            this.Add(TextType.Group, "Group");
            this.Add(TextType.LightIntensivityDimmer, "Light intensity/dimmer");
            this.Add(TextType.LoadPreset, "Load preset");
            this.Add(TextType.LoadPresetPerAllOutputsUp, "LOAD PRESET ON ALL OUTPUTS");
            this.Add(TextType.LoadPresetPerOutputUp, "LOAD PRESET PER OUTPUT");
            this.Add(TextType.MaybyLater, "Maybe Later");
            this.Add(TextType.NameIsEmpty, "Name is empty");
            this.Add(TextType.NewItem, "New item");
            this.Add(TextType.NightModeDimming, "Night mode dimming");
            this.Add(TextType.OpenSwitchBoardUp, "OPEN SWITCHBOARD");
            this.Add(TextType.Output, "Output");
            this.Add(TextType.OutputConfiguration, "Output configuration");
            this.Add(TextType.OutputGroups, "Output groups");
            this.Add(TextType.Outputs, "Outputs");
            this.Add(TextType.OutputBindings, "Outputs bindings!");
            this.Add(TextType.ParametersUp, "PARAMETERS");
            this.Add(TextType.Permission, "Permission");
            this.Add(TextType.PlayUp, "PLAY");
            this.Add(TextType.Preset, "Preset");
            this.Add(TextType.PresetConfiguration, "Preset configuration");
            this.Add(TextType.PulseMode, "Pulse mode");
            this.Add(TextType.PwmPeriod, "PWM period");
            this.Add(TextType.RandomEffect, "Random effect");
            this.Add(TextType.RemoveUp, "REMOVE");
            this.Add(TextType.ResetToDefaultUp, "RESET TO DEFAULT");
            // SaveUp and SavedConfigurationsUp each have a mixed-case partner, Save near the end
            // and SavedConfigurations on the next line, stored independently.
            this.Add(TextType.SaveUp, "SAVE");
            this.Add(TextType.SavedConfigurationsUp, "SAVED CONFIGURATIONS");
            this.Add(TextType.SavedConfigurations, "Saved configurations");
            this.Add(TextType.SelectAddress, "Select address");
            this.Add(TextType.SelectOutput, "Select output");
            this.Add(TextType.SetConfiguration, "Set configuration");
            this.Add(TextType.SetPreset, "Set preset");
            this.Add(TextType.Settings, "Settings");
            this.Add(TextType.SignalConfiguration, "Signal configuration");
            this.Add(TextType.SignalParameters, "Signal parameters");
            this.Add(TextType.StartConfigurationUp, "START CONFIGURATION");
            this.Add(TextType.SwitchBoard, "Switchboard");
            // The {permission} token is a placeholder and is kept literally in the text. Whatever
            // formats this message relies on finding that exact token, so translations and edits
            // must keep it unchanged.
            this.Add(TextType.ToUsePluginAndMore, "To use the plugin the {permission} permission is required.");
            // UpdateFirmwareUp is the capitals form. The mixed-case UpdateFirmware and the texts
            // from UpdateFirmwareSynchronize to UpdateFirmwareFail come later, each under its own
            // key.
            this.Add(TextType.UpdateFirmwareUp, "UPDATE FIRMWARE");
            this.Add(TextType.WrongDeviceType, "Wrong device type");
            this.Add(TextType.Completed, "Completed");
            this.Add(TextType.CurrentFirmwareVersion, "Current firmware version");
            this.Add(TextType.DictionaryIsNotSyncAndMore, "Dictionary is not synchronized with a server");
            this.Add(TextType.FirmwareUpdate, "Firmware update");
            this.Add(TextType.GettingFirmwareUpdates, "Getting firmware updates");
            this.Add(TextType.GettingFirmwareUpdatesError, "Getting firmware updates error");
            this.Add(TextType.PleaseSelectYourFirmware, "Please select your firmware");
            this.Add(TextType.UpdateProcess, "Update Process");
            this.Add(TextType.Remove, "Remove");
            this.Add(TextType.Address, "Address");
            this.Add(TextType.DeviceAddress, "Device address");
            this.Add(TextType.SetDeviceAddress, "Set device address");
            this.Add(TextType.SetDeviceAddressUp, "SET DEVICE ADDRESS");
            this.Add(TextType.GetDeviceAddress, "Get device address");
            this.Add(TextType.Long, "Long");
            this.Add(TextType.Short, "Short");
            this.Add(TextType.Configuration, "Configuration");
            // The value is in capitals although the key has no Up suffix, while AccountRemove
            // further down holds the mixed-case wording. The casing of a text is set by its value,
            // not by the key name.
            this.Add(TextType.RemoveAccount, "REMOVE ACCOUNT");
            this.Add(TextType.NfcListenerStarted, "NFC Listener started");
            this.Add(TextType.NfcListenerStopped, "NFC Listener stoppped");
            this.Add(TextType.NoTagFound, "No tag found");
            // UnsupportedTag and TagNotSupported are separate keys with different wording, and the
            // PageBoardMessageNfc entries further down hold yet another set of tag messages.
            this.Add(TextType.UnsupportedTag, "Unsupported tag (app)");
            this.Add(TextType.EmptyTag, "Empty tag");
            this.Add(TextType.TagNotSupported, "Tag not supported");
            this.Add(TextType.SelectPreset, "Select preset");
            this.Add(TextType.ConfiguredPresets, "Configured presets");
            this.Add(TextType.NoSavedConfigurations, "No saved configurations");
            // The value ends in three full stops rather than a single ellipsis character, the same
            // style used in the waiting texts near the end such as "Writing to the board, please
            // wait...".
            this.Add(TextType.ComingSoon, "Coming soon...");
            this.Add(TextType.YouWillReceiveAnEmailToChangeYourPassword, "You will receive an email to change your password");
            this.Add(TextType.ShowMyDevices, "Show my devices");
            this.Add(TextType.LatestFirmwareVersion, "Latest firmware version");
            this.Add(TextType.DownloadingFirmware, "Downloading firmware");
            // HelpUp, Help, OnlineHelp and OnlineHelpUp form two pairs of mixed-case and capitals
            // forms, added back to back.
            this.Add(TextType.HelpUp, "HELP");
            this.Add(TextType.Help, "Help");
            this.Add(TextType.OnlineHelp, "Online Help");
            this.Add(TextType.OnlineHelpUp, "ONLINE HELP");
            this.Add(TextType.ContactingSupport, "Contacting Support");
            // The address entries below are named after ContactingSupport and FindTheAnswers, so
            // changing what these texts describe also means checking those two entries.
            this.Add(TextType.GetHelp, "Get help from a support representative through our ticket system");
            this.Add(TextType.VisitOurHelp, "Visit our help article library");
            this.Add(TextType.FindTheAnswers, "Find the answers you're looking for in our help articles");
            this.Add(TextType.Legal, "Legal");
            // These four entries hold web addresses rather than display text. Keeping them here
            // lets each language point to its own help and legal pages, and the values must stay
            // valid absolute URLs for opening in a browser.
            this.Add(TextType.ContactingSupportLink, "https://help.example/hc/en-us/requests/new");
            this.Add(TextType.FindTheAnswersLink, "https://help.example/hc/en-us/sections/help-articles");
            // TermsOfServiceLink and PrivacyPolicytLink go with the TermsOfService and
            // PrivacyPolicy fragments near the start. Label and address are separate entries and
            // have to be updated together.
            this.Add(TextType.TermsOfServiceLink, "https://help.example/hc/en-us/articles/terms-of-use");
            this.Add(TextType.PrivacyPolicytLink, "https://help.example/hc/en-us/articles/privacy-policy");
            // NoInternet and ServerError here, like ServerNotAvailable and ConnectInternet later,
            // are complete sentences with no trailing space or open ending, so nothing in their
            // wording calls for an appended value.
            this.Add(TextType.NoInternet, "No Internet. Please make sure you are connected to the internet");
            this.Add(TextType.ServerError, "Server error. Please try again in a few minutes");

            // The leading space is intentional: this text is a suffix placed after a preset or
            // configuration name. Without the space, the name and the words would run together.
            this.Add(TextType.CustomPresetWasLoaded, " is set");
            this.Add(TextType.BluetoothIsOff, "Bluetooth is off");
            // EnableBluetooth is phrased as a question, BluetoothIsOff states the condition, and
            // the entry after it gives the reason along with a request. They are three separate
            // entries.
            this.Add(TextType.EnableBluetooth, "Enable Bluetooth?");
            this.Add(TextType.LorlatraRequiresBluetooth, "The app requires Bluetooth to connect and manage devices. Please enable bluetooth");
            // WrongStartAddress, StartAddressForPreset, CanNotBeGreaterThan and SetStartAddressTo
            // read as the parts of one prompt. CanNotBeGreaterThan and SetStartAddressTo end
            // without a value, so an address is expected to follow them. For example, "We suggest
            // to change it to" plus a space and a number gives "We suggest to change it to 5".
            this.Add(TextType.WrongStartAddress, "Change start address.");
            this.Add(TextType.StartAddressForPreset, "If you select this preset, the start address must be changed.");
            this.Add(TextType.CanNotBeGreaterThan, "We suggest to change it to");
            this.Add(TextType.SetStartAddressTo, "Set start address to");
            // The capitals suffix is written both as Up and as UP in key names, as in ConfigureUP,
            // LockUP and UnLockUP. Each line must use the TextType member exactly as it is
            // spelled, or it will not compile.
            this.Add(TextType.ConfigureUP, "CONFIGURE");
            // LockUP and UnLockUP read "BLUETOOTH LOCK" and "BLUETOOTH UNLOCK". BoardLock,
            // BoardUnLock and other lock labels near the end hold other wordings for locking under
            // their own keys.
            this.Add(TextType.LockUP, "BLUETOOTH LOCK");
            this.Add(TextType.UnLockUP, "BLUETOOTH UNLOCK");
            this.Add(TextType.DeviceIsLocked, "The device is locked. Removing it may cause broadcasting issues.");
            // This value reads as a complete sentence with no name in front of it, unlike the
            // suffix CustomPresetWasLoaded above it.
            this.Add(TextType.UnknownCustomPresetIsSet, "A custom configuration is set");
            // AdjustCVsUp and AdjustCVs further down are separate strings that spell the plural
            // differently, so each must be edited on its own.
            this.Add(TextType.AdjustCVsUp, "ADJUST CV'S");
            // The password-reset email is built from these texts, each one a separate paragraph or
            // line. YouHaveRequestedToResetYpurPasswordFor ends without an object, so the
            // account's email address is expected to be appended after it.
            this.Add(TextType.HelloAPasswordReset, "Hello, a password reset has been requested");
            this.Add(TextType.AUniqueLink, "A unique link to reset your  password has been generated for you. If you want to reset your password, click the link below and follow the instructions.");
            // The 30-minute expiry appears here only as words. Nothing in this class ties it to
            // how long a reset link actually stays valid, so the text and the real expiry have to
            // agree by hand.
            this.Add(TextType.IfYouDidnNotRequestAPasswordReset, "If you didn't request a password reset just ignore this email or contact us. The link will expire in 30 minutes.");
            this.Add(TextType.YouHaveRequestedToResetYpurPasswordFor, "You have requested to reset your password for");
            this.Add(TextType.NewPassword, "New password");
            this.Add(TextType.PasswordResetWasAlreadyRequested, "Password reset was already requested. Please check your mail.");
            // The value contains the registered sign, a non-ASCII character, as do the bullets in
            // PasswordHasToAndMore. The source file has to be kept in an encoding that preserves
            // these characters for the strings to display as written.
            this.Add(TextType.UseRocoZ21Addressing, "Use Roco® addressing");
            // The trailing space after the colon separates the label from the version number that
            // follows. Without it, "APP VERSION: " plus "2.1" would show as "APP VERSION:2.1".
            this.Add(TextType.AppVersion, "APP VERSION: ");
            this.Add(TextType.PresetCVValues, "Preset's CV values");
            this.Add(TextType.CheckForUpdates, "Check for updates");
            this.Add(TextType.Download, "Download");
            this.Add(TextType.UpToDate, "Up to date");
            this.Add(TextType.ANewVersionIsReadyForDownload, "A new version is ready for download");
            // Automation and AutomationUP, then SavedAutomations and SavedAutomationsUP, form two
            // pairs of mixed-case and capitals forms.
            this.Add(TextType.Automation, "Automation");
            this.Add(TextType.AutomationUP, "AUTOMATION");
            this.Add(TextType.SavedAutomations, "Saved automations");
            this.Add(TextType.SavedAutomationsUP, "SAVED AUTOMATIONS");
            this.Add(TextType.Sensitivity, "Sensitivity");
            this.Add(TextType.NumberOfMacros, "Number of macros");
            this.Add(TextType.NumberOfCommands, "Number of commands");
            // These sentence parts make up one automation rule that is read in order: a section
            // trigger, then an address, then a target state. For example: "When my locomotive
            // enters section" plus a section, "then select address" plus an address, and "and
            // switch it to" plus a state. The lower-case starts of the later parts depend on that
            // joining.
            this.Add(TextType.WhenMyLocomotiveEntersSection, "When my locomotive enters section");
            // This is the other trigger that can open the same rule. Like the entering version, it
            // starts with a capital and ends without a section value.
            this.Add(TextType.WhenMyLocomotiveLeavesSection, "When my locomotive leaves section");
            this.Add(TextType.ThenSelectAddress, "then select address");
            this.Add(TextType.AndSwitchItTo, "and switch it to");
            this.Add(TextType.MinimizeText, "Minimize text");
            this.Add(TextType.AddInvertedMacros, "Add inverted macros");
            this.Add(TextType.DeleteInvertedMacros, "Delete inverted macros");
            this.Add(TextType.Section, "Section");
            // AutomationsOnTheDevice here and AutomationOnTheDevice near the end are plural and
            // singular forms stored under separate keys.
            this.Add(TextType.AutomationsOnTheDevice, "Automations on the device");
            this.Add(TextType.DecoderAddressUp, "DECODER ADDRESS");
            this.Add(TextType.DecoderAddress, "Decoder address");
            this.Add(TextType.GetDecoderAddress, "Get decoder address");
            this.Add(TextType.SetStartAddressUp, "SET START ADDRESS");
            // This run holds mixed-case partners for earlier capitals entries: Cancel for
            // CancelUp, Save for SaveUp, Next for NextUp, Edit for EditUp, Configure for
            // ConfigureUP, Ok for OkUp, StartConfiguration for StartConfigurationUp,
            // UpdateFirmware for UpdateFirmwareUp, MyDevices for MyDevicesUp and SignOut for
            // SignOutUp. UseAppWithoutAcc pairs with UseAppWithoutAccountUp, whose key name
            // differs by more than the suffix.
            this.Add(TextType.Cancel, "Cancel");
            this.Add(TextType.Save, "Save");
            this.Add(TextType.Next, "Next");
            this.Add(TextType.Edit, "Edit");
            this.Add(TextType.Configure, "Configure");
            this.Add(TextType.Ok, "Ok");
            this.Add(TextType.Warning, "Warning");
            this.Add(TextType.Name, "Name");
            this.Add(TextType.StartConfiguration, "Start configuration");
            this.Add(TextType.UpdateFirmware, "Update firmware");
            this.Add(TextType.UseAppWithoutAcc, "Use app without account");
            this.Add(TextType.MyDevices, "My devices");
            this.Add(TextType.SignOut, "Sign out");
            // Like AppVersion, this value ends in a space so a number can follow directly. For
            // example, "Version number is " plus "3" reads "Version number is 3".
            this.Add(TextType.VersionNumberIs, "Version number is ");
            this.Add(TextType.AccountRemove, "Remove account");
            this.Add(TextType.AccountRemoved, "Your account has been removed");
            this.Add(TextType.ServerNotAvailable, "The server is not available. Please try again later");
            this.Add(TextType.SelectBoard, "Select board");
            this.Add(TextType.DK50018SwitchBoard, "DK50018 switchboard");
            this.Add(TextType.Login, "Login");
            this.Add(TextType.EmailAddress, "Email address");
            this.Add(TextType.InvalidEmail, "Invalid email");
            // EmailInvalid has exactly the same value as InvalidEmail. A Dictionary allows equal
            // values as long as the keys are unique, so both entries are valid and can be changed
            // independently.
            this.Add(TextType.EmailInvalid, "Invalid email");
            this.Add(TextType.IncorrectEmail, "Incorrect email");
            this.Add(TextType.EmailConfirm, "Confirm email");
            this.Add(TextType.EmailsMustBeSame, "Emails must be the same");
            this.Add(TextType.SignupEmail, "Sign up - email");
            this.Add(TextType.SignUp, "Sign up");
            this.Add(TextType.ErrorNameInvalid, "Name is invalid");
            this.Add(TextType.ErrorLastNameInvalid, "Last name is invalid");
            this.Add(TextType.PasswordConfirm, "Confirm password");
            // Like PasswordIsTooShort, this length message gives no figure.
            this.Add(TextType.ErrorPasswordLengthInvalid, "Password length is invalid");
            this.Add(TextType.ErrorNoUpperCase, "Password has no upper case letter");
            this.Add(TextType.ErrorNoLowerCase, "Password has no lower case letter");
            this.Add(TextType.ErrorNoNumberCase, "Password has no number");
            this.Add(TextType.VeryfyMessage, "Please check your email to verify your account");
            this.Add(TextType.CredentialsIncorrect, "Credentials are incorrect");
            this.Add(TextType.UnknownError, "Unknown error");
            this.Add(TextType.Toomanyrequests, "Too many requests. Please try again later");
            this.Add(TextType.EmailNotFound, "Email not found");
            // The PageBoard prefix collects a run of board titles and messages.
            // PageBoardMessageNfcNotEnabled and NfcIsDisabled earlier carry a similar meaning
            // under separate keys.
            this.Add(TextType.PageBoardsTitle, "Boards");
            this.Add(TextType.PageBoardAddTitle, "Add board");
            this.Add(TextType.PageBoardUpdateTitle, "Update board");
            this.Add(TextType.PageBoardChangeDescription, "This board is already saved. Do you want to change its name?");
            this.Add(TextType.PageBoardEditDescription, "Enter a name for the board");
            this.Add(TextType.PageBoardMessageMissingName, "The board name is missing");
            this.Add(TextType.PageBoardMessageSaved, "The board was saved");
            this.Add(TextType.PageBoardMessageUpdated, "The board was updated");
            this.Add(TextType.PageBoardMessageNotFound, "Board not found");
            this.Add(TextType.PageBoardMessageNfcNotEnabled, "NFC is not enabled");
            this.Add(TextType.PageBoardMessageNfcStart, "NFC listening started");
            this.Add(TextType.PageBoardMessageNfcStopped, "NFC listening stopped");
            this.Add(TextType.PageBoardMessageNfcNoTag, "No NFC tag found");
            this.Add(TextType.PageBoardMessageNfcNotSupported, "The NFC tag is not supported");
            this.Add(TextType.PageBoardMessageNfcEmpty, "The NFC tag is empty");
            this.Add(TextType.PageBoardMessageNfcNotSupportedInfo, "The NFC tag does not hold supported board information");
            this.Add(TextType.MessageInformation, "Information");
            this.Add(TextType.EditBoard, "Edit board");
            this.Add(TextType.EditName, "Edit name");
            this.Add(TextType.EmptyNameNotValid, "An empty name is not valid");
            this.Add(TextType.Back, "Back");
            this.Add(TextType.Delete, "Delete");
            this.Add(TextType.DeleteBoard, "Delete board");
            // ListBoardUnLockFirst and OkUnLock read as a request and its confirming answer, each
            // stored as a separate entry.
            this.Add(TextType.ListBoardUnLockFirst, "Please unlock the board first");
            this.Add(TextType.OkUnLock, "Ok, unlock");
            this.Add(TextType.Synchronize, "Synchronize");
            this.Add(TextType.Adjust, "Adjust");
            this.Add(TextType.AdjustCVs, "Adjust CVs");
            this.Add(TextType.Parameters, "Parameters");
            this.Add(TextType.Try, "Try");
            this.Add(TextType.Preview, "Preview");
            this.Add(TextType.ResetDefault, "Reset to default");
            this.Add(TextType.SaveAndConfigure, "Save and configure");
            this.Add(TextType.LoadPresets, "Load presets");
            this.Add(TextType.BoardAddress, "Board address");
            this.Add(TextType.SetAddress, "Set address");
            this.Add(TextType.ProtocolRoco, "Roco protocol");
            this.Add(TextType.CurrentConfiguration, "Current configuration");
            this.Add(TextType.NewConfiguration, "New configuration");
            // This holds the same value as Cancel. Keeping a separate key lets this one button be
            // reworded on its own.
            this.Add(TextType.ConfigurationButtonCancel, "Cancel");
            this.Add(TextType.ConfigurationButtonShowConfiguration, "Show configuration");
            this.Add(TextType.HardwareConfigurationSignals, "Signals");
            this.Add(TextType.HardwareConfigurationTotalSignalNumber, "Total number of signals");
            // These two values are ranges written as plain text. Nothing in this class checks
            // input against them, so if the accepted range changes, these strings must be changed
            // too.
            this.Add(TextType.ThousendRange, "1 - 9984");
            this.Add(TextType.TwoHundentFourtySixRange, "1 - 240");
            this.Add(TextType.Signal_selectList, "Select a signal");
            this.Add(TextType.Action_input, "Action input");
            this.Add(TextType.Add_to_group, "Add to group");
            this.Add(TextType.RemoveFromGroup, "Remove from group");
            this.Add(TextType.ConfigureSwitch, "Configure switch");
            this.Add(TextType.BlinkEffect, "Blink effect");
            this.Add(TextType.OutputColor, "Output color");
            this.Add(TextType.BrigtnessColor, "Brightness color");
            this.Add(TextType.FadeEffect, "Fade effect");
            this.Add(TextType.Text, "Text");
            this.Add(TextType.EntryDialogNewPresetTitle, "New preset");
            this.Add(TextType.BoardAddedFailed, "Writing the configuration to the board failed");
            this.Add(TextType.NotImplemented, "Not implemented yet");
            this.Add(TextType.Basic_preset, "Basic preset");
            this.Add(TextType.Non_giving, "Non-giving");
            // groepLower holds "group" in lower case for use inside a phrase, while Group earlier
            // holds the capitalised form.
            this.Add(TextType.groepLower, "group");
            this.Add(TextType.DK50018_OutputMode_Preset, "Output mode: preset");
            this.Add(TextType.DK50018BoardLockLabel, "Lock");
            this.Add(TextType.DK50018BoardUnlockLabel, "Unlock");
            this.Add(TextType.DK50018Cv_Title, "Presets");
            this.Add(TextType.DK50018Cv_AddressInvalidPreset, "The start address is not valid for this preset.");
            // This text and the "Change address to" text two lines down end without a value, so a
            // number is expected after each. For example, with 12 appended after a space this one
            // reads "The address in this preset has to be at most 12".
            this.Add(TextType.DK50018Cv_AdressInPresetHasToBeMax, "The address in this preset has to be at most");
            this.Add(TextType.AddressChange_Continue, "Change the address and continue?");
            this.Add(TextType.DK50018Cv_AdressChange_To, "Change address to");
            this.Add(TextType.DK50018Cv_ConfigIsntSelected, "No configuration is selected");
            // Like CustomPresetWasLoaded, this value starts with a space because it is a suffix.
            // For example, "Basic preset" plus " is selected" gives "Basic preset is selected".
            this.Add(TextType.DK50018Cv_SelectPreset, " is selected");
            // Upload success and failure form a pair of outcome messages, and the two board
            // firmware status texts after them form another.
            this.Add(TextType.AppCloud_UploadSuccessful, "Upload successful");
            this.Add(TextType.AppCloud_UploadError, "Upload failed");
            this.Add(TextType.BoardFirmware_BoardIsUpToDate, "The board is up to date");
            this.Add(TextType.BoardFirmware_NewBoardFirmwareAvailable, "New board firmware is available");
            this.Add(TextType.Bcu_SetBoardAddress, "Set board address");
            this.Add(TextType.Bcu_BoardRead, "Reading the board");
            this.Add(TextType.Bcu_BoardWrite, "Writing to the board");
            this.Add(TextType.Bcu_BoardWriteWait, "Writing to the board, please wait...");
            // Sent and failed are a matched pair of outcome texts for sending to the board.
            this.Add(TextType.Bcu_BoardSendSucces, "Sent to the board successfully");
            this.Add(TextType.Bcu_BoardSendFailure, "Sending to the board failed");
            // The trailing space lets an address follow directly. For example, "Change address "
            // plus "7" gives "Change address 7".
            this.Add(TextType.Bcu_ChangeAddress, "Change address ");
            // The trailing dots give these two the same waiting style as the board-writing text
            // above.
            this.Add(TextType.SearchForDigitalDecoders, "Searching for digital decoders...");
            this.Add(TextType.WriteDecoderAddress, "Writing the decoder address...");
            this.Add(TextType.DigtalDecoderNotFound, "Digital decoder not found");
            this.Add(TextType.AM_SETTINGS, "AM settings");
            // Saved and not-saved form a matched pair of outcome messages.
            this.Add(TextType.BM_SETTINGS_SAVED, "Settings saved");
            this.Add(TextType.BM_SETTINGS_NOT_SAVED, "Settings not saved");
            // ResetToDefault holds the same value as ResetDefault above, and the capitals form is
            // ResetToDefaultUp.
            this.Add(TextType.ResetToDefault, "Reset to default");
            this.Add(TextType.BoardLock, "Lock board");
            this.Add(TextType.BoardUnLock, "Unlock board");
            this.Add(TextType.AutomationOnTheDevice, "Automation on the device");
            this.Add(TextType.Automation_Developer_Title, "Automation developer");
            this.Add(TextType.AutomationName, "Automation name");
            this.Add(TextType.State, "State");
            this.Add(TextType.Actions, "Actions");
            this.Add(TextType.NoSavedAutomations, "No saved automations");
            // The three New_Automation entries cover a missing name, a successful save and a
            // failed save.
            this.Add(TextType.New_Automation_Name_Required, "The automation name is required");
            this.Add(TextType.New_Automation_Saved_Successfully, "Automation saved successfully");
            this.Add(TextType.New_Automation_Error, "Saving the automation failed");
            // FirmwareVersion and LastFirmwareVersion here, and CurrentFirmwareVersion and
            // LatestFirmwareVersion earlier, are four separate labels with similar wording.
            this.Add(TextType.FirmwareVersion, "Firmware version");
            this.Add(TextType.LastFirmwareVersion, "Last firmware version");
            this.Add(TextType.SelectFirmware, "Select firmware");
            this.Add(TextType.ConnectInternet, "Please connect to the internet");
            this.Add(TextType.UpdateFirmwareSynchronize, "Synchronizing firmware...");
            this.Add(TextType.UpdateFirmwareLocal, "Showing local firmware");
            // The trailing space lets a firmware name or version follow. For example, "Installing
            // firmware " plus "2.1" reads "Installing firmware 2.1".
            this.Add(TextType.UpdateFirmwareInstall, "Installing firmware ");
            this.Add(TextType.UpdateFirmwareDone, "Firmware update done");
            // This is the last Add call. After the constructor returns, the indexer throws
            // KeyNotFoundException for any TextType not added above, while TryGetValue returns
            // false for it.
            this.Add(TextType.UpdateFirmwareFail, "Firmware update failed");
        }
    }
}
