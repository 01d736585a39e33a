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
            this.Add(TextType.SignInUp, "SIGN IN");
            this.Add(TextType.ForgotPassword, "Forgot password?");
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
            this.Add(TextType.TermsOfService, "Terms of use");
            this.Add(TextType.AndLow, "and");
            this.Add(TextType.PrivacyPolicy, "Privacy Policy");
            this.Add(TextType.CreateAccount, "Create account");
            this.Add(TextType.Email, "Email");
            this.Add(TextType.EmailAlreadyExists, "Email already exists");
            this.Add(TextType.EmailsDoNotMatch, "Emails do not match");
            this.Add(TextType.EnterValidEmail, "Enter a valid email");
            this.Add(TextType.Error, "Error");
            this.Add(TextType.FirstName, "First name");
            this.Add(TextType.FirstNameIsTooShort, "First name is too short");
            this.Add(TextType.LastName, "Last name");
            this.Add(TextType.LastNameIsTooShort, "Last name is too short");
            this.Add(TextType.LetsCreateYourPassword, "Let's create your new password.");
            this.Add(TextType.NextUp, "NEXT");
            this.Add(TextType.OkUp, "OK");
            this.Add(TextType.Password, "Password");
            this.Add(TextType.PasswordHasToHaveDigits, "Password has to have at least one digit");
            this.Add(TextType.PasswordHasToHaveLowers, "Password has to have at least one lower character");
            this.Add(TextType.PasswordHasToHaveUppers, "Password has to have at least one Upper character");
            // The line breaks and bullets are part of the text itself, so the message shows as a
            // list wherever it is displayed. The four rules listed here repeat the separate
            // PasswordHasToHave and PasswordIsTooShort messages and should be kept in step with
            // them.
            this.Add(TextType.PasswordHasToAndMore, "Password has to: \n • Have at least one Upper character;\n • Have at least one lower character;\n • Have at least one digit;\n • Be at least 8 symbols length.");
            this.Add(TextType.PasswordIsTooShort, "Password is too short");
            this.Add(TextType.PasswordsDoNotMatch, "Passwords do not match");
            this.Add(TextType.PleaseEnterValidEmail, "Please enter a valid email");
            this.Add(TextType.RepeatEmail, "Repeat email");
            this.Add(TextType.RepeatPassword, "Repeat password");
            this.Add(TextType.Result, "Result");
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
            this.Add(TextType.Listening, "Listening");
            this.Add(TextType.ListeningNfc, "Listening NFC");
            this.Add(TextType.MainPage, "Main Page");
            this.Add(TextType.NfcIsDisabled, "NFC is disabled");
            this.Add(TextType.NfcIsNotAvailable, "NFC is not available");
            this.Add(TextType.No, "No");
            this.Add(TextType.ScanBoards, "Scan Boards");
            this.Add(TextType.SelectDevice, "Select device");
            this.Add(TextType.StopListen, "Stop listen");
            this.Add(TextType.SubmitUp, "SUBMIT");
            this.Add(TextType.Success, "Success");
            this.Add(TextType.SyncronizeWithServerUp, "SYNCHRONIZE WITH SERVER");
            this.Add(TextType.WrongDeviceName, "Wrong device name");
            this.Add(TextType.Yes, "Yes");

            this.Add(TextType.About, "About");
            this.Add(TextType.Addresses, "Addresses");
            this.Add(TextType.BackLow, "back");
            this.Add(TextType.Board, "Board");
            this.Add(TextType.Language, "Language");
            this.Add(TextType.MyAccount, "My account");
            this.Add(TextType.NoItems, "No items");
            this.Add(TextType.Security, "Security");
            this.Add(TextType.Signal, "Signal");
            this.Add(TextType.Signals, "Signals");
            this.Add(TextType.StartAddress, "Start address");

            this.Add(TextType.ModuleBaseAdress, "Module Base address");
            this.Add(TextType.Theme, "Theme");
            this.Add(TextType.Update, "Update");

            this.Add(TextType.AddressConfiguration, "Address configuration");
            this.Add(TextType.AddressOnOff, "Address ON/OFF");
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
            this.Add(TextType.RemoveAccount, "REMOVE ACCOUNT");
            this.Add(TextType.NfcListenerStarted, "NFC Listener started");
            this.Add(TextType.NfcListenerStopped, "NFC Listener stoppped");
            this.Add(TextType.NoTagFound, "No tag found");
            this.Add(TextType.UnsupportedTag, "Unsupported tag (app)");
            this.Add(TextType.EmptyTag, "Empty tag");
            this.Add(TextType.TagNotSupported, "Tag not supported");
            this.Add(TextType.SelectPreset, "Select preset");
            this.Add(TextType.ConfiguredPresets, "Configured presets");
            this.Add(TextType.NoSavedConfigurations, "No saved configurations");
            this.Add(TextType.ComingSoon, "Coming soon...");
            this.Add(TextType.YouWillReceiveAnEmailToChangeYourPassword, "You will receive an email to change your password");
            this.Add(TextType.ShowMyDevices, "Show my devices");
            this.Add(TextType.LatestFirmwareVersion, "Latest firmware version");
            this.Add(TextType.DownloadingFirmware, "Downloading firmware");
            this.Add(TextType.HelpUp, "HELP");
            this.Add(TextType.Help, "Help");
            this.Add(TextType.OnlineHelp, "Online Help");
            this.Add(TextType.OnlineHelpUp, "ONLINE HELP");
            this.Add(TextType.ContactingSupport, "Contacting Support");
            this.Add(TextType.GetHelp, "Get help from a support representative through our ticket system");
            this.Add(TextType.VisitOurHelp, "Visit our help article library");
            this.Add(TextType.FindTheAnswers, "Find the answers you're looking for in our help articles");
            this.Add(TextType.Legal, "Legal");
            // These four entries hold web addresses rather than display text. Keeping them here
            // lets each language point to its own help and legal pages, and the values must stay
            // valid absolute URLs for opening in a browser.
            this.Add(TextType.ContactingSupportLink, "https://help.example/hc/en-us/requests/new");
            this.Add(TextType.FindTheAnswersLink, "https://help.example/hc/en-us/sections/help-articles");
            this.Add(TextType.TermsOfServiceLink, "https://help.example/hc/en-us/articles/terms-of-use");
            this.Add(TextType.PrivacyPolicytLink, "https://help.example/hc/en-us/articles/privacy-policy");
            this.Add(TextType.NoInternet, "No Internet. Please make sure you are connected to the internet");
            this.Add(TextType.ServerError, "Server error. Please try again in a few minutes");

            // The leading space is intentional: this text is a suffix placed after a preset or
            // configuration name. Without the space, the name and the words would run together.
            this.Add(TextType.CustomPresetWasLoaded, " is set");
            this.Add(TextType.BluetoothIsOff, "Bluetooth is off");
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
            this.Add(TextType.ConfigureUP, "CONFIGURE");
            this.Add(TextType.LockUP, "BLUETOOTH LOCK");
            this.Add(TextType.UnLockUP, "BLUETOOTH UNLOCK");
            this.Add(TextType.DeviceIsLocked, "The device is locked. Removing it may cause broadcasting issues.");
            this.Add(TextType.UnknownCustomPresetIsSet, "A custom configuration is set");
            this.Add(TextType.AdjustCVsUp, "ADJUST CV'S");
            // The password-reset email is built from these texts, each one a separate paragraph or
            // line. YouHaveRequestedToResetYpurPasswordFor ends without an object, so the
            // account's email address is expected to be appended after it.
            this.Add(TextType.HelloAPasswordReset, "Hello, a password reset has been requested");
            this.Add(TextType.AUniqueLink, "A unique link to reset your  password has been generated for you. If you want to reset your password, click the link below and follow the instructions.");
            this.Add(TextType.IfYouDidnNotRequestAPasswordReset, "If you didn't request a password reset just ignore this email or contact us. The link will expire in 30 minutes.");
            this.Add(TextType.YouHaveRequestedToResetYpurPasswordFor, "You have requested to reset your password for");
            this.Add(TextType.NewPassword, "New password");
            this.Add(TextType.PasswordResetWasAlreadyRequested, "Password reset was already requested. Please check your mail.");
            this.Add(TextType.UseRocoZ21Addressing, "Use Roco® addressing");
            // The trailing space after the colon separates the label from the version number that
            // follows. Without it, "APP VERSION: " plus "2.1" would show as "APP VERSION:2.1".
            this.Add(TextType.AppVersion, "APP VERSION: ");
            this.Add(TextType.PresetCVValues, "Preset's CV values");
            this.Add(TextType.CheckForUpdates, "Check for updates");
            this.Add(TextType.Download, "Download");
            this.Add(TextType.UpToDate, "Up to date");
            this.Add(TextType.ANewVersionIsReadyForDownload, "A new version is ready for download");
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
            this.Add(TextType.WhenMyLocomotiveLeavesSection, "When my locomotive leaves section");
            this.Add(TextType.ThenSelectAddress, "then select address");
            this.Add(TextType.AndSwitchItTo, "and switch it to");
            this.Add(TextType.MinimizeText, "Minimize text");
            this.Add(TextType.AddInvertedMacros, "Add inverted macros");
            this.Add(TextType.DeleteInvertedMacros, "Delete inverted macros");
            this.Add(TextType.Section, "Section");
            this.Add(TextType.AutomationsOnTheDevice, "Automations on the device");
            this.Add(TextType.DecoderAddressUp, "DECODER ADDRESS");
            this.Add(TextType.DecoderAddress, "Decoder address");
            this.Add(TextType.GetDecoderAddress, "Get decoder address");
            this.Add(TextType.SetStartAddressUp, "SET START ADDRESS");
        }
    }
}
