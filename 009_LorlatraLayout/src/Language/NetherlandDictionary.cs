using Lorlatra.Layout.Types;
using System.Collections.Generic;

namespace Lorlatra.Layout.Language
{
    /// <summary>
    /// Maps each TextType to its Dutch text. Dictionary.Add throws on a repeated key, so adding the
    /// same TextType twice makes the constructor fail.
    /// </summary>
    public class NetherlandDictionary : Dictionary<TextType, string>, ILanguageDictionary
    {
        /// <summary>
        /// Identifies this dictionary as the NL language.
        /// </summary>
        public LanguageType Type => LanguageType.NL;

        /// <summary>
        /// Fills every entry in the constructor, so the table is complete once the object exists.
        /// </summary>
        public NetherlandDictionary()
        {
            // Empty maps to an empty string, so a lookup of it yields no visible text.
            Add(TextType.Empty, "");
            Add(TextType.CreateAccountUp, "ACCOUNT AANMAKEN");
            Add(TextType.SignInUp, "INLOGGEN");
            Add(TextType.ForgotPassword, "Wachtwoord vergeten?");
            Add(TextType.ResetPassword, "Wachtwoord opnieuw instellen");
            Add(TextType.ResetPasswordUp, "RESET WACHTWOORD");
            Add(TextType.UseAppWithoutAccountUp, "GEBRUIK ZONDER ACCOUNT");
            Add(TextType.MyDevicesUp, "MIJN APPARATEN");
            Add(TextType.SignOutUp, "AFMELDEN");
            Add(TextType.AccountWasCreated, "Account is aangemaakt");
            Add(TextType.ByContinuingAndMore, "Door verder te gaan, gaat u akkoord met onze");
            Add(TextType.TermsOfService, "Gebruiksvoorwaarden");
            Add(TextType.AndLow, "en");
            Add(TextType.PrivacyPolicy, "Privacybeleid");
            Add(TextType.CreateAccount, "Account aanmaken");
            Add(TextType.Email, "Email");
            Add(TextType.EmailAlreadyExists, "Email bestaat al");
            Add(TextType.EmailsDoNotMatch, "Email is niet hetzelfde");
            Add(TextType.EnterValidEmail, "Voer een correct emailadres in");
            Add(TextType.Error, "Error");
            Add(TextType.FirstName, "Voornaam");
            Add(TextType.FirstNameIsTooShort, "Voornaam is te kort");
            Add(TextType.LastName, "Achternaam");
            Add(TextType.LastNameIsTooShort, "Achternaam is te kort");
            Add(TextType.LetsCreateYourPassword, "Maak een wachtwoord aan.");
            Add(TextType.NextUp, "VOLGENDE");
            Add(TextType.OkUp, "OK");
            Add(TextType.Password, "Wachtwoord");
            Add(TextType.PasswordHasToHaveDigits, "Wachtwoord moet minstens één cijfer hebben");
            Add(TextType.PasswordHasToHaveLowers, "Wachtwoord moet minstens één laag karakter hebben");
            Add(TextType.PasswordHasToHaveUppers, "Wachtwoord moet ten minste één hoofdletter teken hebben");
            // The list items are separated by "\n", so this text is meant for a view that renders
            // line breaks.
            Add(TextType.PasswordHasToAndMore, "Wachtwoord moet;\n • Tenminste één hoofdletter karakter hebben;\n • Minstens één laag karakter hebben;\n • Ten minste één cijfer hebben;\n • Ten minste 8 symbolen lang zijn.");
            Add(TextType.PasswordIsTooShort, "Wachtwoord is te kort");
            Add(TextType.PasswordsDoNotMatch, "Wachtwoorden komen niet overeen");
            Add(TextType.PleaseEnterValidEmail, "Voer een geldige e-mail in");
            Add(TextType.RepeatEmail, "Herhaal e-mail");
            Add(TextType.RepeatPassword, "Herhaal wachtwoord");
            Add(TextType.Result, "Resultaat");
            Add(TextType.SignIn, "Inloggen");
            Add(TextType.SignUpUp, "AANMELDEN");
            Add(TextType.UserIsSignedIn, "Gebruiker is ingelogd");
            Add(TextType.WhatIsYourEmail, "Wat is uw e-mail?");
            Add(TextType.WhatIsYourName, "Wat is uw naam?");
            Add(TextType.WrongLoginOrPassword, "Verkeerde login of wachtwoord");
            Add(TextType.AddDevice, "Product toevoegen");
            Add(TextType.BoardList, "Product lijst");
            Add(TextType.ConfirmAction, "Bevestig actie");
            Add(TextType.DeviceAlreadyExistOwerwrite, "Het product bestaat al. Overschrijven?");
            Add(TextType.DeviceIsOffline, "Product is offline");
            Add(TextType.DeviceName, "Naam van het product");
            Add(TextType.DeviceWasOverriten, "Product werd overschreven");
            Add(TextType.DeviceWasSaved, "Product werd opgeslagen");
            Add(TextType.Devices, "Producten");
            Add(TextType.EnterName, "Voer de naam in");
            Add(TextType.Listening, "Wachten");
            Add(TextType.ListeningNfc, "Wachten op NFC");
            Add(TextType.MainPage, "Hoofdpagina");
            Add(TextType.NfcIsDisabled, "NFC is uitgeschakeld");
            Add(TextType.NfcIsNotAvailable, "NFC is niet beschikbaar");
            Add(TextType.No, "Nee");
            Add(TextType.ScanBoards, "Scan producten");
            Add(TextType.SelectDevice, "Selecteer product");
            Add(TextType.StopListen, "Stop met wachten");
            Add(TextType.SubmitUp, "TOEVOEGEN");
            Add(TextType.Success, "Succes");
            Add(TextType.SyncronizeWithServerUp, "MET DE SERVER SYNCHRONISEREN");
            Add(TextType.WrongDeviceName, "Verkeerde prodcuctnaam");
            Add(TextType.Yes, "Ja");
            Add(TextType.About, "Over");
            Add(TextType.Addresses, "Adressen");
            Add(TextType.BackLow, "terug");
            Add(TextType.Board, "Product");
            Add(TextType.Language, "Taal");
            Add(TextType.MyAccount, "Mijn account");
            Add(TextType.NoItems, "Geen producten");
            Add(TextType.Security, "Beveiliging");
            Add(TextType.Signal, "Signaal");
            Add(TextType.Signals, "Signalen");
            Add(TextType.StartAddress, "Startadres");
            Add(TextType.ModuleBaseAdress, "Module Base address");
            Add(TextType.Theme, "Thema");
            Add(TextType.Update, "Update");
            Add(TextType.AddressConfiguration, "Adresconfiguratie");
            Add(TextType.AddressOnOff, "Adres AAN/UIT");
            Add(TextType.CancelUp, "ANNULEREN");
            Add(TextType.ConfigurationItems, "Configuratie items");
            Add(TextType.ConfigurationName, "Configuratie naam");
            Add(TextType.ConfigureDeviceUp, "START CONFIGURATIE");
            Add(TextType.CustomConfigurationUp, "AANGEPASTE CONFIGURATIE");
            Add(TextType.CustomConfiguration, "Aangepaste configuratie");
            Add(TextType.DarkTime, "Donker tijd");
            Add(TextType.EditUp, "EDIT");
            Add(TextType.FadeSpeed, "Vervaagsnelheid");
            Add(TextType.FadeInFadeOutEffect, "Fade-in en fade-out effect");
            Add(TextType.FlashingEffect, "Knipperend effect");
            Add(TextType.FlashingSpeed, "Knipperende snelheid");
            Add(TextType.GetCurrentPreset, "Huidige preset ophalen");
            Add(TextType.Group, "Groep");
            Add(TextType.LightIntensivityDimmer, "Lichtintensiteit/dimmer");
            Add(TextType.LoadPreset, "Laad preset");
            Add(TextType.LoadPresetPerAllOutputsUp, "LAAD PRESET OP ALLE UITGANGEN");
            Add(TextType.LoadPresetPerOutputUp, "LAAD PRESET PER UITGANG");
            Add(TextType.MaybyLater, "Misschien later");
            Add(TextType.NameIsEmpty, "Naam is leeg");
            Add(TextType.NewItem, "Nieuw product");
            Add(TextType.NightModeDimming, "Nachtmodus dimmen");
            Add(TextType.OpenSwitchBoardUp, "OPEN SCHAKELBORD");
            Add(TextType.Output, "Uitgang");
            Add(TextType.OutputConfiguration, "Uitgangsconfiguratie");
            Add(TextType.OutputGroups, "Uitgangsgroepen");
            Add(TextType.Outputs, "Uitgangen");
            Add(TextType.OutputBindings, "Uitgangen bindingen!");
            Add(TextType.ParametersUp, "PARAMETERS");
            Add(TextType.Permission, "Toestemming");
            Add(TextType.PlayUp, "PLAY");
            Add(TextType.Preset, "Preset");
            Add(TextType.PresetConfiguration, "Preset configuratie");
            Add(TextType.PulseMode, "Pulsmodus");
            Add(TextType.PwmPeriod, "PWM-periode");
            Add(TextType.RandomEffect, "Willekeurig effect");
            Add(TextType.RemoveUp, "VERWIJDEREN");
            Add(TextType.ResetToDefaultUp, "LAAD STANDAARD INSTELLING");
            Add(TextType.SaveUp, "OPSLAAN");
            Add(TextType.SavedConfigurationsUp, "OPGESLAGEN CONFIGURATIES");
            Add(TextType.SavedConfigurations, "Opgeslagen configuraties");
            Add(TextType.SelectAddress, "Selecteer adres");
            Add(TextType.SelectOutput, "Selecteer output");
            Add(TextType.SetConfiguration, "Configuratie instellen");
            Add(TextType.SetPreset, "Preset laden");
            Add(TextType.Settings, "Instellingen");
            Add(TextType.SignalConfiguration, "Signaalconfiguratie");
            Add(TextType.SignalParameters, "Signaalparameters");
            Add(TextType.StartConfigurationUp, "START CONFIGURATIE");
            Add(TextType.SwitchBoard, "Schakelbord");
            // "{permission}" is a placeholder left in the text; whatever shows this entry has to
            // replace it with the permission name.
            Add(TextType.ToUsePluginAndMore, "Om de plugin te gebruiken is de {permission} toestemming nodig.");
            Add(TextType.UpdateFirmwareUp, "UPDATE FIRMWARE");
            Add(TextType.WrongDeviceType, "Verkeerd type apparaat");
            Add(TextType.Completed, "Voltooid");
            Add(TextType.CurrentFirmwareVersion, "Huidige firmwareversie");
            Add(TextType.DictionaryIsNotSyncAndMore, "Woordenboek is niet gesynchroniseerd met een server");
            Add(TextType.FirmwareUpdate, "Firmware update");
            Add(TextType.GettingFirmwareUpdates, "Firmware updates laden");
            Add(TextType.GettingFirmwareUpdatesError, "Fout bij het verkrijgen van firmware-updates");
            Add(TextType.PleaseSelectYourFirmware, "Selecteer firmware");
            Add(TextType.UpdateProcess, "Bijwerken van het proces");
            Add(TextType.Remove, "Verwijderen");
            Add(TextType.Address, "Adres");
            Add(TextType.DeviceAddress, "Apparaatadres");
            Add(TextType.SetDeviceAddress, "Stel het apparaatadres in");
            Add(TextType.SetDeviceAddressUp, "STEL HET APPARAATADRES IN");
            Add(TextType.GetDeviceAddress, "Haal het startadres op");
            Add(TextType.Long, "Lang");
            Add(TextType.Short, "Kort");
            Add(TextType.Configuration, "Configuratie");
            Add(TextType.RemoveAccount, "VERWIJDEREN ACCOUNT");
            // Entries from here on are still in English and are returned as they stand for the
            // Dutch language.
            Add(TextType.NfcListenerStarted, "NFC Listener started");
            Add(TextType.NfcListenerStopped, "NFC Listener stoppped");
            Add(TextType.NoTagFound, "No tag found");
            Add(TextType.UnsupportedTag, "Unsupported tag (app)");
            Add(TextType.EmptyTag, "Empty tag");
            Add(TextType.TagNotSupported, "Tag not supported");
            Add(TextType.SelectPreset, "Selecteer preset");
            Add(TextType.ConfiguredPresets, "Geconfigureerde presets");
            Add(TextType.NoSavedConfigurations, "Geen opgeslagen configuraties");
            Add(TextType.ComingSoon, "Binnenkort beschikbaar...");
            Add(TextType.YouWillReceiveAnEmailToChangeYourPassword, "U ontvangt een mail om uw wachtwoord te veranderen");
            Add(TextType.ShowMyDevices, "Laat mijn apparaten zien");
            Add(TextType.LatestFirmwareVersion, "Laatste firmwareversie");
            Add(TextType.DownloadingFirmware, "Firmware downloaden");
            Add(TextType.HelpUp, "HULP");
            Add(TextType.Help, "Hulp");
            Add(TextType.OnlineHelp, "Online hulp");
            Add(TextType.OnlineHelpUp, "ONLINE HULP");
            Add(TextType.ContactingSupport, "Contact opnemen met support");
            Add(TextType.GetHelp, "Krijg hulp van een supportmedewerker via ons ticket systeem");
            Add(TextType.VisitOurHelp, "Bezoek onze bibliotheek met helpartikelen");
            Add(TextType.FindTheAnswers, "Vind de antwoorden die je zoekt in onze helpartikelen");
            Add(TextType.Legal, "Juridisch");
            // The link entries point to Dutch-language support pages and are looked up like any
            // other text.
            Add(TextType.ContactingSupportLink, "https://support.vendor.example/hc/nl/requests/new");
            Add(TextType.FindTheAnswersLink, "https://support.vendor.example/hc/nl/sections/360005190857");
            Add(TextType.TermsOfServiceLink, "https://support.vendor.example/hc/nl/articles/360018078997-gebruiksvoorwaarden");
            Add(TextType.PrivacyPolicytLink, "https://support.vendor.example/hc/nl/articles/360002143717-privacy-cookie-policy");
            Add(TextType.NoInternet, "Geen internet. Zorg ervoor dat u verbonden bent met het internet");
            Add(TextType.ServerError, "Probleem met de server. Probeer het over een paar minuten opnieuw");
            // Starts with a space and has no subject, so it is meant to be appended to a preset
            // name, e.g. "Preset 1" + " is ingesteld".
            Add(TextType.CustomPresetWasLoaded, " is ingesteld");
            Add(TextType.BluetoothIsOff, "Bluetooth staat uit");
            Add(TextType.EnableBluetooth, "Bluetooth inschakelen?");
            Add(TextType.LorlatraRequiresBluetooth, "De app vereist Bluetooth om verbinding te maken en apparaten te beheren. Gelieve bluetooth in te schakelen");
            Add(TextType.WrongStartAddress, "Startadres wijzigen.");
            Add(TextType.StartAddressForPreset, "Als u deze presert selecteert, moet het startadres worden gewijzigd.");
            Add(TextType.CanNotBeGreaterThan, "We raden aan om het te wijzigen naar");
            Add(TextType.SetStartAddressTo, "Startadres instellen");
            Add(TextType.ConfigureUP, "CONFIGUREER");
            Add(TextType.LockUP, "BLUETOOTH VERGRENDELING");
            Add(TextType.UnLockUP, "BLUETOOTH ONTGRENDELEN");
            Add(TextType.DeviceIsLocked, "Het apparaat is vergrendeld. Verwijderen kan problemen veroorzaken.");
            Add(TextType.UnknownCustomPresetIsSet, "Een aangepaste configuratie is ingesteld");
            Add(TextType.UseRocoZ21Addressing, "Gebruik Roco® adressering");
            Add(TextType.HelloAPasswordReset, "Hallo, een wachtwoord reset is aangevraagd");
            Add(TextType.AUniqueLink, "Een unieke link om uw wachtwoord te resetten is voor u gegenereerd. Als u uw wachtwoord opnieuw wilt instellen, klikt u op de onderstaande link en volgt u de instructies.");
            // The 30-minute expiry stated here is only text; nothing in this dictionary enforces
            // it.
            Add(TextType.IfYouDidnNotRequestAPasswordReset, "Als u niet om een wachtwoordreset heeft gevraagd, negeer dan deze e-mail of neem contact met ons op. De link vervalt over 30 minuten.");
            Add(TextType.YouHaveRequestedToResetYpurPasswordFor, "U heeft verzocht om uw wachtwoord te resetten voor");
            Add(TextType.NewPassword, "Nieuw wachtwoord");
            Add(TextType.PasswordResetWasAlreadyRequested, "Wachtwoord resetal aangevraagd. Controleer uw e-mail. ");
            // Ends with ": " so a version number can be appended directly.
            Add(TextType.AppVersion, "APP VERSIE: ");
            Add(TextType.AdjustCVsUp, "ADJUST CV'S");
            Add(TextType.PresetCVValues, "Preset's CV values");
            Add(TextType.CheckForUpdates, "Check for updates");
            Add(TextType.Download, "Download");
            Add(TextType.UpToDate, "Up to date");
            Add(TextType.ANewVersionIsReadyForDownload, "A new version is ready for download");
            Add(TextType.Automation, "Automation");
            Add(TextType.AutomationUP, "AUTOMATION");
            Add(TextType.SavedAutomations, "Saved automations");
            Add(TextType.SavedAutomationsUP, "SAVED AUTOMATIONS");
            Add(TextType.Sensitivity, "Sensitivity");
            Add(TextType.NumberOfMacros, "Number of macros");
            Add(TextType.AutomationsOnTheDevice, "Automations on");
            Add(TextType.DecoderAddressUp, "DECODER ADRES");
            Add(TextType.DecoderAddress, "Decoder adres");
            Add(TextType.GetDecoderAddress, "Haal het decoder adres op");
            Add(TextType.SetStartAddressUp, "STARTADRES INSTELLEN");
        }
    }
}
