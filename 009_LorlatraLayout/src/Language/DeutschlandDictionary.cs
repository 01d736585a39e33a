using Lorlatra.Layout.Types;
using System;
using System.Collections.Generic;
using System.Text;

namespace Lorlatra.Layout.Language
{
    /// <summary>
    /// German text table keyed by TextType. Because it derives from Dictionary and fills itself
    /// through Add, each key may appear only once: adding a key a second time throws
    /// ArgumentException from the constructor, so the whole table fails to build. A key that is
    /// never added is simply absent, and a plain indexer lookup on it throws KeyNotFoundException.
    /// </summary>
    public class DeutschlandDictionary : Dictionary<TextType, string>, ILanguageDictionary
    {
        /// <summary>
        /// Identifies this table as the DE language so callers can choose it through
        /// ILanguageDictionary.
        /// </summary>
        public LanguageType Type => LanguageType.DE;

        /// <summary>
        /// Every entry is added here, once, at construction. The table has no other state, and the
        /// order of the Add calls only groups related texts; it does not affect any lookup.
        /// </summary>
        public DeutschlandDictionary()
        {
            // Empty is mapped to an empty string so it can be looked up like any other key and
            // always returns a string.
            this.Add(TextType.Empty, "");

            // Keys ending in "Up" hold the upper-case form of a text, used where the wording
            // appears in capitals. These values are written out in capitals here rather than
            // converted at runtime, so each one must be edited together with its mixed-case
            // partner, for example CreateAccount.
            this.Add(TextType.CreateAccountUp, "REGISTRIEREN");
            this.Add(TextType.SignInUp, "EINLOGGEN");
            // The trailing space is part of the value and keeps this text apart from whatever is
            // placed directly after it.
            this.Add(TextType.ForgotPassword, "Passwort vergessen? ");
            this.Add(TextType.ResetPassword, "Passwort zurücksetzen");
            this.Add(TextType.ResetPasswordUp, "PASSWORT ZURÜCKSETZEN");
            this.Add(TextType.UseAppWithoutAccountUp, "GASTZUGANG VERWENDEN");

            this.Add(TextType.MyDevicesUp, "MEINE GERÄTE");
            this.Add(TextType.SignOutUp, "AUSLOGGEN");
            this.Add(TextType.AccountWasCreated, "Account wurde erstellt");
            // This sentence fragment is followed by TermsOfService, AndLow and PrivacyPolicy.
            // Their values are not full sentences, so changing one of them can leave the combined
            // sentence ungrammatical.
            this.Add(TextType.ByContinuingAndMore, "Wenn Sie fortfahren, stimmen Sie unseren");
            this.Add(TextType.TermsOfService, "Nutzungsbedingungen");
            this.Add(TextType.AndLow, "und");
            this.Add(TextType.PrivacyPolicy, "Datenschutz-Erklärung");
            this.Add(TextType.CreateAccount, "Registrieren");
            this.Add(TextType.Email, "E-Mail");
            this.Add(TextType.EmailAlreadyExists, "E-Mailadresse existiert bereits");
            this.Add(TextType.EmailsDoNotMatch, "E-Mailadresse stimmt nicht überein");
            this.Add(TextType.EnterValidEmail, "Gültige E-Mailadresse verwenden");
            this.Add(TextType.Error, "Fehler");
            this.Add(TextType.FirstName, "Vorname");
            this.Add(TextType.FirstNameIsTooShort, "Vorname ist zu kurz");
            this.Add(TextType.LastName, "Nachname");
            this.Add(TextType.LastNameIsTooShort, "Nachname ist zu kurz");
            this.Add(TextType.LetsCreateYourPassword, "Lassen Sie uns ihr neues Passwort erstellen.");
            this.Add(TextType.NextUp, "WEITER");
            this.Add(TextType.OkUp, "OK");
            this.Add(TextType.Password, "Passwort");
            this.Add(TextType.PasswordHasToHaveDigits, "Passwort muss mindestens eine Ziffer enthalten");
            this.Add(TextType.PasswordHasToHaveLowers, "Passwort muss mindestens einen Kleinbuchstaben enthalten");
            this.Add(TextType.PasswordHasToHaveUppers, "Passwort muss mindestens einen Großbuchstaben enthalten");
            // The "\n" escapes break this text into one requirement per line. Its numbers (8
            // characters, one lower-case letter, one upper-case letter, one digit) should match
            // the separate texts on lines 48 to 50.
            this.Add(TextType.PasswordHasToAndMore, "Das Passwort muss mindestens:\n- 8 Zeichen\n- 1 Kleinbuchstaben\n- 1 Großbuchstaben\n- 1 Ziffer enthalten");
            this.Add(TextType.PasswordIsTooShort, "Passwort zu kurz");
            this.Add(TextType.PasswordsDoNotMatch, "Passwort stimmt nicht überein");
            
            this.Add(TextType.PleaseEnterValidEmail, "Bitte gültige E-Mailadresse eingeben");
            this.Add(TextType.RepeatEmail, "E-Mailadresse wiederholen");
            this.Add(TextType.RepeatPassword, "Passwort wiederholen");
            this.Add(TextType.Result, "Ergebnis");
            // SignIn and SignUpUp both read "Anmelden", so in German the two captions look the
            // same. Changing one does not change the other.
            this.Add(TextType.SignIn, "Anmelden");
            this.Add(TextType.SignUpUp, "ANMELDEN");
            this.Add(TextType.UserIsSignedIn, "Benutzer ist eingeloggt");
            this.Add(TextType.WhatIsYourEmail, "Wie lautet Ihre E-Mailadresse?");
            this.Add(TextType.WhatIsYourName, "Wie heißen Sie?");
            this.Add(TextType.WrongLoginOrPassword, "Falsche Zugangsdaten oder Passwort");


            this.Add(TextType.AddDevice, "Gerät hinzufügen");
            this.Add(TextType.BoardList, "Modulliste");
            this.Add(TextType.ConfirmAction, "Aktion bestätigen");
            this.Add(TextType.DeviceAlreadyExistOwerwrite, "Gerät besteht bereits, überschreiben?");
            this.Add(TextType.DeviceIsOffline, "Gerät ist Offline");
            this.Add(TextType.DeviceName, "Gerätename");
            this.Add(TextType.DeviceWasOverriten, "Gerät wurde überschrieben");
            this.Add(TextType.DeviceWasSaved, "Gerät wurde gespeichert");
            this.Add(TextType.Devices, "Geräte");
            this.Add(TextType.EnterName, "Gerätenamen eingeben");
            this.Add(TextType.Listening, "Warten");
            this.Add(TextType.ListeningNfc, "Warten auf NFC");
            this.Add(TextType.MainPage, "Hauptseite");

            this.Add(TextType.NfcIsDisabled, "NFC ist deaktiviert");
            this.Add(TextType.NfcIsNotAvailable, "NFC ist nicht verfügbar");

            this.Add(TextType.No, "Nein");
            this.Add(TextType.ScanBoards, "Suche Geräte");
            this.Add(TextType.SelectDevice, "Gerät auswählen");
            // These values are English or mixed-language text rather than German; this applies
            // here and in several later entries.
            this.Add(TextType.StopListen, "Stop listen");
            this.Add(TextType.SubmitUp, "BESTÄTIGEN");
            this.Add(TextType.Success, "Erfolgreich");
            this.Add(TextType.SyncronizeWithServerUp, "MIT SERVER SYNCHRONISIEREN");
            this.Add(TextType.WrongDeviceName, "Falscher Gerätename");
            this.Add(TextType.Yes, "Ja");

            this.Add(TextType.About, "Über");
            this.Add(TextType.Addresses, "Adressen");
            this.Add(TextType.BackLow, "zurück");
            this.Add(TextType.Board, "Gerät");
            this.Add(TextType.Language, "Sprache");
            this.Add(TextType.MyAccount, "Mein Account");
            this.Add(TextType.NoItems, "Keine Elemente");
            this.Add(TextType.Security, "Sicherheit");
            this.Add(TextType.Signal, "Signal");
            this.Add(TextType.Signals, "Signale");
            this.Add(TextType.StartAddress, "Startadresse");
            this.Add(TextType.ModuleBaseAdress, "Module Base address");

            this.Add(TextType.Theme, "Thema");
            this.Add(TextType.Update, "Update");

            this.Add(TextType.AddressConfiguration, "Adresskonfiguration");
            this.Add(TextType.AddressOnOff, "Adresse ein/aus");
            this.Add(TextType.CancelUp, "ABBRECHEN");
            this.Add(TextType.ConfigurationItems, "Konfigurationselemente");
            this.Add(TextType.ConfigurationName, "Konfigurationsname");
            this.Add(TextType.ConfigureDeviceUp, "GERÄT KONFIGURIEREN");
            this.Add(TextType.CustomConfigurationUp, "BENUTZER KONFIGURATION");
            this.Add(TextType.CustomConfiguration, "Benutzer Konfiguration");

            this.Add(TextType.DarkTime, "Dunkelzeit");
            this.Add(TextType.EditUp, "BEARBEITEN");
            this.Add(TextType.FadeSpeed, "Überblendgeschwindigkeit");
            this.Add(TextType.FadeInFadeOutEffect, "Ein- und ausblenden Effekte");
            this.Add(TextType.FlashingEffect, "Blitzeffekt");
            this.Add(TextType.FlashingSpeed, "Blitzgeschwindigkeit");
            this.Add(TextType.GetCurrentPreset, "Aktuelle Voreinstellung abrufen");
            this.Add(TextType.Group, "Gruppe");

            this.Add(TextType.LightIntensivityDimmer, "Helligkeit/Dimmer");
            this.Add(TextType.LoadPreset, "Lade Preset");
            this.Add(TextType.LoadPresetPerAllOutputsUp, "LADE PRESET FÜR ALLE AUSGÄNGE");
            this.Add(TextType.LoadPresetPerOutputUp, "LADE PRESET FÜR EINZELNEN AUSGANG");
            this.Add(TextType.MaybyLater, "Eventuell später");
            this.Add(TextType.NameIsEmpty, "Name ist leer");
            this.Add(TextType.NewItem, "Neues Element");
            this.Add(TextType.NightModeDimming, "Nachtmodus dimmen");
            this.Add(TextType.OpenSwitchBoardUp, "SCHALTPULT ÖFFNEN");
            this.Add(TextType.Output, "Ausgang");
            this.Add(TextType.OutputConfiguration, "Konfiguration der Ausgänge");
            this.Add(TextType.OutputGroups, "Gruppen der Ausgänge");
            this.Add(TextType.Outputs, "Ausgänge");
            this.Add(TextType.OutputBindings, "Ausgangsbindungen!");

            this.Add(TextType.ParametersUp, "PARAMETER");
            this.Add(TextType.Permission, "Genehmigung");
            this.Add(TextType.PlayUp, "ABSPIELEN");
            this.Add(TextType.Preset, "Preset");
            this.Add(TextType.PresetConfiguration, "Konfiguration der preset");
            this.Add(TextType.PulseMode, "Impulsmodus");
            this.Add(TextType.PwmPeriod, "PWM Periode");

            this.Add(TextType.RandomEffect, "Zufälliger Effekt");
            this.Add(TextType.RemoveUp, "ENTFERNEN");
            this.Add(TextType.ResetToDefaultUp, "WERKSEINSTELLUNG");
            this.Add(TextType.SaveUp, "SPEICHERN");

            this.Add(TextType.SavedConfigurationsUp, "GESPEICHERTE KONFIGURATIONEN");
            this.Add(TextType.SavedConfigurations, "Gespeicherte Konfigurationen");
            this.Add(TextType.SelectAddress, "Adresse wählen");
            this.Add(TextType.SelectOutput, "Ausgang wählen");
            this.Add(TextType.SetConfiguration, "Konfiguration festlegen");
            this.Add(TextType.SetPreset, "Preset festlegen");
            this.Add(TextType.Settings, "Einstellungen");
            this.Add(TextType.SignalConfiguration, "Signal Konfiguration");
            this.Add(TextType.SignalParameters, "Signal Parameter");
            this.Add(TextType.StartConfigurationUp, "STARTE KONFIGURATION");
            this.Add(TextType.SwitchBoard, "Schaltpult");
            // "{permission}" is a placeholder and must be kept literally, braces included, so it
            // can be filled in with the permission name.
            this.Add(TextType.ToUsePluginAndMore, "Um das Plugin verwenden zu können, ist die Berechtigung {permission} erforderlich.");
            
            this.Add(TextType.UpdateFirmwareUp, "FIRMWARE AKTUALISIEREN");
            this.Add(TextType.WrongDeviceType, "Falscher Gerätetyp");

            this.Add(TextType.Completed, "Vollständig");
            this.Add(TextType.CurrentFirmwareVersion, "Aktuelle Firmwareversion");
            this.Add(TextType.DictionaryIsNotSyncAndMore, "Das Wörterbuch ist nicht mit einem Server synchronisiert");
            this.Add(TextType.FirmwareUpdate, "Firmware Update");
            this.Add(TextType.GettingFirmwareUpdates, "Firmware-Updates geladen");
            this.Add(TextType.GettingFirmwareUpdatesError, "Fehler beim laden der Firmware Updates");
            this.Add(TextType.PleaseSelectYourFirmware, "Bitte wählen Sie Ihre Firmware");
            this.Add(TextType.UpdateProcess, "Update Vorgang");
            this.Add(TextType.Remove, "Entfernen");
            this.Add(TextType.Address, "Adresse");

            this.Add(TextType.DeviceAddress, "Geräteadresse");
            this.Add(TextType.SetDeviceAddress, "Geräteadresse einstellen");
            this.Add(TextType.SetDeviceAddressUp, "GERÄTEADRESSE EINSTELLEN");

            this.Add(TextType.GetDeviceAddress, "Geräteadresse abrufen");
            this.Add(TextType.Long, "Lange");
            this.Add(TextType.Short, "Kurz");
            this.Add(TextType.Configuration, "Aufbau");
            this.Add(TextType.RemoveAccount, "ENTFERNEN ACCOUNT");
            this.Add(TextType.NfcListenerStarted, "NFC Listener started");
            this.Add(TextType.NfcListenerStopped, "NFC Listener stoppped");
            this.Add(TextType.NoTagFound, "No tag found");
            this.Add(TextType.UnsupportedTag, "Unsupported tag (app)");
            this.Add(TextType.EmptyTag, "Empty tag");
            this.Add(TextType.TagNotSupported, "Tag not supported");
            this.Add(TextType.SelectPreset, "Wählen Sie die preset");
            this.Add(TextType.ConfiguredPresets, "Konfigurierte presets");
            this.Add(TextType.NoSavedConfigurations, "Keine gespeicherten Konfigurationen");
            this.Add(TextType.ComingSoon, "Kommt bald...");
            this.Add(TextType.YouWillReceiveAnEmailToChangeYourPassword, "Sie erhalten eine E-Mail, um Ihr Passwort zu ändern");
            this.Add(TextType.ShowMyDevices, "Zeige meine Geräte");
            this.Add(TextType.LatestFirmwareVersion, "Neueste Firmware-Version");
            this.Add(TextType.DownloadingFirmware, "Firmware herunterladen");
            this.Add(TextType.HelpUp, "HILFE");
            this.Add(TextType.Help, "Hilfe");
            this.Add(TextType.OnlineHelp, "Online-Hilfe");
            this.Add(TextType.OnlineHelpUp, "ONLINE-HILFE");
            this.Add(TextType.ContactingSupport, "Kontaktaufnahme mit dem Support");
            this.Add(TextType.GetHelp, "Erhalten Sie Hilfe von einem Support-Mitarbeiter über unser Ticket-System");
            this.Add(TextType.VisitOurHelp, "Besuchen Sie unsere Hilfe-Artikel-Bibliothek");
            this.Add(TextType.FindTheAnswers, "Finden Sie die Antworten, nach denen Sie suchen, in unseren Hilfeartikeln");
            this.Add(TextType.Legal, "Rechtliches");
            // These keys hold German-locale support links rather than display text and are stored
            // the same way as the texts. Opening them needs Internet access; see NoInternet.
            this.Add(TextType.ContactingSupportLink, "https://support.example/hc/de/requests/new");
            this.Add(TextType.FindTheAnswersLink, "https://support.example/hc/de/sections/help-articles");
            this.Add(TextType.TermsOfServiceLink, "https://support.example/hc/de/articles/terms-of-service");
            this.Add(TextType.PrivacyPolicytLink, "https://support.example/hc/de/articles/privacy-policy");
            this.Add(TextType.NoInternet, "Kein Internet. Bitte stellen Sie sicher, dass Sie mit dem Internet verbunden sind");
            this.Add(TextType.ServerError, "Server-Fehler. Bitte versuchen Sie es in ein paar Minuten erneut");
            
            // The leading space and the lower-case start show that this value is appended after
            // another text, so the space must stay.
            this.Add(TextType.CustomPresetWasLoaded, " ist eingestellt");
            this.Add(TextType.BluetoothIsOff, "Bluetooth ist ausgeschaltet");
            this.Add(TextType.EnableBluetooth, "Aktivieren Sie Bluetooth?");
            this.Add(TextType.LorlatraRequiresBluetooth, "Die App benötigt Bluetooth, um Geräte zu verbinden und zu verwalten. Bitte aktivieren Sie Bluetooth");

            this.Add(TextType.WrongStartAddress, "Startadresse ändern.");
            this.Add(TextType.StartAddressForPreset, "Wenn Sie diese preset wählen, muss die Startadresse geändert werden.");
            // This fragment ends without a value; a number or address has to follow it. The same
            // applies to SetStartAddressTo on line 230.
            this.Add(TextType.CanNotBeGreaterThan, "Wir empfehlen, sie zu ändern in");
            this.Add(TextType.SetStartAddressTo, "Startadresse einstellen auf");
            this.Add(TextType.ConfigureUP, "KONFIGURIEREN SIE");
            this.Add(TextType.LockUP, "BLUETOOTH SPERRE");
            this.Add(TextType.UnLockUP, "BLUETOOTH FREISCHALTEN");
            this.Add(TextType.DeviceIsLocked, "Das Gerät ist gesperrt. Das Entfernen der Sperre kann zu Übertragungsproblemen führen.");
            this.Add(TextType.UnknownCustomPresetIsSet, "Eine benutzerdefinierte Konfiguration ist eingestellt");
            // The "®" mark is part of the displayed text.
            this.Add(TextType.UseRocoZ21Addressing, "Roco® Adressierung verwenden");
            // The trailing space separates the label from the version number written after it.
            this.Add(TextType.AppVersion, "APP VERSION: ");
            this.Add(TextType.AdjustCVsUp, "ADJUST CV'S");
            this.Add(TextType.HelloAPasswordReset, "Hallo, es wurde ein Passwort-Reset angefordert");
            this.Add(TextType.AUniqueLink, "Es wurde ein eindeutiger Link zum Zurücksetzen Ihres Passworts für Sie generiert. Wenn Sie Ihr Passwort zurücksetzen möchten, klicken Sie auf den Link unten und folgen Sie den Anweisungen.");
            // The 30-minute expiry is fixed inside the wording. If the expiry of the reset link is
            // changed, this text has to be edited by hand.
            this.Add(TextType.IfYouDidnNotRequestAPasswordReset, "Wenn Sie kein Passwort-Reset angefordert haben, ignorieren Sie einfach diese E-Mail oder kontaktieren Sie uns. Der Link wird in 30 Minuten ablaufen.");
            // This fragment ends before the thing being reset, which is appended after it.
            this.Add(TextType.YouHaveRequestedToResetYpurPasswordFor, "Sie haben beantragt, Ihr Passwort zurückzusetzen für");
            this.Add(TextType.NewPassword, "Neues Passwort");
            this.Add(TextType.PasswordResetWasAlreadyRequested, "Passwort zurücksetzen wurde bereits angefordert. Bitte prüfen Sie Ihre Mail.");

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
            // This fragment ends before a device name is appended, so the wording has to stay a
            // prefix.
            this.Add(TextType.AutomationsOnTheDevice, "Automations on");

            // The upper-case spelling here ("ADRESE") does not match DecoderAddress on line 261,
            // so these two values are not case variants of each other letter for letter.
            this.Add(TextType.DecoderAddressUp, "DECODER-ADRESE");
            this.Add(TextType.DecoderAddress, "Decoder-Adresse");
            this.Add(TextType.GetDecoderAddress, "Decoder-Adresse abrufen");
            this.Add(TextType.SetStartAddressUp, "STARTADRESSE EINSTELLEN");
        }
    }
}
