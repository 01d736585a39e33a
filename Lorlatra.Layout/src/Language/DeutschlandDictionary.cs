/*
 * Builds a fixed table of German display texts, each keyed by a TextType value, and marks it as
 * the DE language through the Type property of ILanguageDictionary. All of the work happens once
 * in the constructor, which fills the table through a long run of Add calls. After that, callers
 * only read from it with the ordinary Dictionary members, such as the indexer or TryGetValue. Most
 * values are plain captions, but some keys need care: some texts are sentence fragments, or carry
 * a leading or trailing space, or hold a placeholder or a link, and these depend on what the
 * caller puts next to them.
 */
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
            // This Up value does not match its mixed-case partner: SignIn holds "Anmelden", and
            // the capitals of that word are stored under SignUpUp instead. Check each pair by its
            // key before you assume that one value is the other in capitals.
            this.Add(TextType.SignInUp, "EINLOGGEN");
            // The trailing space is part of the value and keeps this text apart from whatever is
            // placed directly after it.
            this.Add(TextType.ForgotPassword, "Passwort vergessen? ");
            // Umlauts and ß are written straight into the literals as non-ASCII characters. The
            // source file must stay in an encoding that keeps them, or the displayed text breaks;
            // C# source files read as UTF-8 by default.
            this.Add(TextType.ResetPassword, "Passwort zurücksetzen");
            this.Add(TextType.ResetPasswordUp, "PASSWORT ZURÜCKSETZEN");
            // The mixed-case partner of this value is stored under the shorter key
            // UseAppWithoutAcc, so searching for the same key name without "Up" finds nothing.
            this.Add(TextType.UseAppWithoutAccountUp, "GASTZUGANG VERWENDEN");

            // The mixed-case partner is MyDevices ("Meine Geräte"). It matches this value letter
            // for letter, apart from case.
            this.Add(TextType.MyDevicesUp, "MEINE GERÄTE");
            // The partner key SignOut holds "Ausloggen", so this pair matches in wording. Other
            // sign-in keys use "Einloggen" and "Anmelden" for the same idea.
            this.Add(TextType.SignOutUp, "AUSLOGGEN");
            this.Add(TextType.AccountWasCreated, "Account wurde erstellt");
            // This sentence fragment is followed by TermsOfService, AndLow and PrivacyPolicy.
            // Their values are not full sentences, so changing one of them can leave the combined
            // sentence ungrammatical.
            this.Add(TextType.ByContinuingAndMore, "Wenn Sie fortfahren, stimmen Sie unseren");
            // Unlike ForgotPassword, none of the four values in this sentence carries a space at
            // either end. Whatever joins ByContinuingAndMore, TermsOfService, AndLow and
            // PrivacyPolicy must add the separators, for example "...stimmen Sie unseren" + " " +
            // "Nutzungsbedingungen".
            this.Add(TextType.TermsOfService, "Nutzungsbedingungen");
            this.Add(TextType.AndLow, "und");
            // This is the caption. The page it names is stored separately under
            // PrivacyPolicytLink, and that key name must be spelled exactly as it is here for the
            // lookup to find it.
            this.Add(TextType.PrivacyPolicy, "Datenschutz-Erklärung");
            // CreateAccount and SignUp both hold "Registrieren", and CreateAccountUp holds the
            // capital form. The three are separate entries, so editing one changes none of the
            // others.
            this.Add(TextType.CreateAccount, "Registrieren");
            this.Add(TextType.Email, "E-Mail");
            this.Add(TextType.EmailAlreadyExists, "E-Mailadresse existiert bereits");
            this.Add(TextType.EmailsDoNotMatch, "E-Mailadresse stimmt nicht überein");
            // PleaseEnterValidEmail, InvalidEmail and EmailInvalid hold related but separate
            // wordings of this message. Each key returns only its own string.
            this.Add(TextType.EnterValidEmail, "Gültige E-Mailadresse verwenden");
            this.Add(TextType.Error, "Fehler");
            this.Add(TextType.FirstName, "Vorname");
            this.Add(TextType.FirstNameIsTooShort, "Vorname ist zu kurz");
            this.Add(TextType.LastName, "Nachname");
            this.Add(TextType.LastNameIsTooShort, "Nachname ist zu kurz");
            this.Add(TextType.LetsCreateYourPassword, "Lassen Sie uns ihr neues Passwort erstellen.");
            this.Add(TextType.NextUp, "WEITER");
            // The text is already all capitals, so OkUp and Ok hold the same string "OK" under two
            // keys.
            this.Add(TextType.OkUp, "OK");
            this.Add(TextType.Password, "Passwort");
            // Each of these three texts names one password rule on its own. ErrorNoUpperCase,
            // ErrorNoLowerCase and ErrorNoNumberCase later hold a second, shorter wording of the
            // same three rules.
            this.Add(TextType.PasswordHasToHaveDigits, "Passwort muss mindestens eine Ziffer enthalten");
            this.Add(TextType.PasswordHasToHaveLowers, "Passwort muss mindestens einen Kleinbuchstaben enthalten");
            this.Add(TextType.PasswordHasToHaveUppers, "Passwort muss mindestens einen Großbuchstaben enthalten");
            // The "\n" escapes break this text into one requirement per line. Its numbers (8
            // characters, one lower-case letter, one upper-case letter, one digit) should match
            // the separate texts on lines 48 to 50.
            this.Add(TextType.PasswordHasToAndMore, "Das Passwort muss mindestens:\n- 8 Zeichen\n- 1 Kleinbuchstaben\n- 1 Großbuchstaben\n- 1 Ziffer enthalten");
            // The minimum length is not named here; only PasswordHasToAndMore writes out the
            // number 8. A related wording is stored separately under ErrorPasswordLengthInvalid.
            this.Add(TextType.PasswordIsTooShort, "Passwort zu kurz");
            this.Add(TextType.PasswordsDoNotMatch, "Passwort stimmt nicht überein");
            
            this.Add(TextType.PleaseEnterValidEmail, "Bitte gültige E-Mailadresse eingeben");
            this.Add(TextType.RepeatEmail, "E-Mailadresse wiederholen");
            this.Add(TextType.RepeatPassword, "Passwort wiederholen");
            this.Add(TextType.Result, "Ergebnis");
            // SignIn and SignUpUp both read "Anmelden", so in German the two captions look the
            // same. Changing one does not change the other.
            this.Add(TextType.SignIn, "Anmelden");
            // This holds the same word in capitals as SignIn, and SignUp holds "Registrieren". So
            // in German the Up key matches SignIn in wording, not SignUp.
            this.Add(TextType.SignUpUp, "ANMELDEN");
            this.Add(TextType.UserIsSignedIn, "Benutzer ist eingeloggt");
            this.Add(TextType.WhatIsYourEmail, "Wie lautet Ihre E-Mailadresse?");
            this.Add(TextType.WhatIsYourName, "Wie heißen Sie?");
            // CredentialsIncorrect holds a shorter message with a similar meaning under its own
            // key. Both must be kept in step by hand if the wording changes.
            this.Add(TextType.WrongLoginOrPassword, "Falsche Zugangsdaten oder Passwort");


            // PageBoardAddTitle holds the same string "Gerät hinzufügen". AddDevice and the page
            // title are separate entries, so changing one leaves the other as it was.
            this.Add(TextType.AddDevice, "Gerät hinzufügen");
            this.Add(TextType.BoardList, "Modulliste");
            this.Add(TextType.ConfirmAction, "Aktion bestätigen");
            // The value ends in a question mark, so it reads as a question rather than a
            // statement. The separate keys Yes and No hold "Ja" and "Nein".
            this.Add(TextType.DeviceAlreadyExistOwerwrite, "Gerät besteht bereits, überschreiben?");
            this.Add(TextType.DeviceIsOffline, "Gerät ist Offline");
            this.Add(TextType.DeviceName, "Gerätename");
            this.Add(TextType.DeviceWasOverriten, "Gerät wurde überschrieben");
            this.Add(TextType.DeviceWasSaved, "Gerät wurde gespeichert");
            this.Add(TextType.Devices, "Geräte");
            this.Add(TextType.EnterName, "Gerätenamen eingeben");
            // Listening holds only "Warten", while ListeningNfc adds "auf NFC". The shorter text
            // does not say what is being waited for.
            this.Add(TextType.Listening, "Warten");
            this.Add(TextType.ListeningNfc, "Warten auf NFC");
            this.Add(TextType.MainPage, "Hauptseite");

            this.Add(TextType.NfcIsDisabled, "NFC ist deaktiviert");
            this.Add(TextType.NfcIsNotAvailable, "NFC ist nicht verfügbar");

            this.Add(TextType.No, "Nein");
            // Keys named Board and keys named Device both take the word "Gerät" in this table, so
            // "Suche Geräte" serves as the search caption for boards.
            this.Add(TextType.ScanBoards, "Suche Geräte");
            this.Add(TextType.SelectDevice, "Gerät auswählen");
            // These values are English or mixed-language text rather than German; this applies
            // here and in several later entries.
            this.Add(TextType.StopListen, "Stop listen");
            // No mixed-case Submit key is added in this constructor, so this capitalised form is
            // the only German text for that action.
            this.Add(TextType.SubmitUp, "BESTÄTIGEN");
            this.Add(TextType.Success, "Erfolgreich");
            // The key name is spelled "Syncronize", which differs from the separate key
            // Synchronize. A lookup must use the exact enum member, or it reaches a different
            // entry.
            this.Add(TextType.SyncronizeWithServerUp, "MIT SERVER SYNCHRONISIEREN");
            this.Add(TextType.WrongDeviceName, "Falscher Gerätename");
            this.Add(TextType.Yes, "Ja");

            this.Add(TextType.About, "Über");
            this.Add(TextType.Addresses, "Adressen");
            // The "Low" suffix marks a lower-case form for use in the middle of a sentence. Back
            // holds the capitalised "Zurück" under its own key.
            this.Add(TextType.BackLow, "zurück");
            // Board and SelectBoard/SelectDevice all use "Gerät", so German screens make no
            // difference between a board and a device.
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
            // The English loan word "Update" is kept as the value. FirmwareUpdate and
            // UpdateProcess use it in the same way.
            this.Add(TextType.Update, "Update");

            this.Add(TextType.AddressConfiguration, "Adresskonfiguration");
            this.Add(TextType.AddressOnOff, "Adresse ein/aus");
            // Cancel and ConfigurationButtonCancel both hold "Abbrechen", the mixed-case form of
            // this value, in two separate entries.
            this.Add(TextType.CancelUp, "ABBRECHEN");
            this.Add(TextType.ConfigurationItems, "Konfigurationselemente");
            this.Add(TextType.ConfigurationName, "Konfigurationsname");
            this.Add(TextType.ConfigureDeviceUp, "GERÄT KONFIGURIEREN");
            // This pair and CustomConfiguration differ only in letter case, so the Up value can be
            // checked against its partner directly.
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
            // LoadPreset holds "Lade Preset" and LoadPresets holds "Lade Presets". They are
            // separate keys that differ only by the plural s.
            this.Add(TextType.LoadPreset, "Lade Preset");
            this.Add(TextType.LoadPresetPerAllOutputsUp, "LADE PRESET FÜR ALLE AUSGÄNGE");
            this.Add(TextType.LoadPresetPerOutputUp, "LADE PRESET FÜR EINZELNEN AUSGANG");
            this.Add(TextType.MaybyLater, "Eventuell später");
            this.Add(TextType.NameIsEmpty, "Name ist leer");
            this.Add(TextType.NewItem, "Neues Element");
            this.Add(TextType.NightModeDimming, "Nachtmodus dimmen");
            // The word here matches SwitchBoard ("Schaltpult"), so the two texts name the same
            // thing in capitals and in mixed case.
            this.Add(TextType.OpenSwitchBoardUp, "SCHALTPULT ÖFFNEN");
            this.Add(TextType.Output, "Ausgang");
            this.Add(TextType.OutputConfiguration, "Konfiguration der Ausgänge");
            this.Add(TextType.OutputGroups, "Gruppen der Ausgänge");
            this.Add(TextType.Outputs, "Ausgänge");
            // The exclamation mark is part of the stored value and is displayed with it.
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
            // ResetToDefault and ResetDefault both hold the longer "Auf Werkseinstellung
            // zurücksetzen". This Up value keeps only the noun, so it is not simply their
            // capitalised form.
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
            // This pair and StartConfigurationUp differ only in letter case.
            this.Add(TextType.StartConfigurationUp, "STARTE KONFIGURATION");
            this.Add(TextType.SwitchBoard, "Schaltpult");
            // "{permission}" is a placeholder and must be kept literally, braces included, so it
            // can be filled in with the permission name.
            this.Add(TextType.ToUsePluginAndMore, "Um das Plugin verwenden zu können, ist die Berechtigung {permission} erforderlich.");
            
            // UpdateFirmware holds the same words in mixed case. UpdateFirmwareSynchronize to
            // UpdateFirmwareFail hold the progress texts of the update.
            this.Add(TextType.UpdateFirmwareUp, "FIRMWARE AKTUALISIEREN");
            this.Add(TextType.WrongDeviceType, "Falscher Gerätetyp");

            this.Add(TextType.Completed, "Vollständig");
            this.Add(TextType.CurrentFirmwareVersion, "Aktuelle Firmwareversion");
            this.Add(TextType.DictionaryIsNotSyncAndMore, "Das Wörterbuch ist nicht mit einem Server synchronisiert");
            this.Add(TextType.FirmwareUpdate, "Firmware Update");
            // This text and GettingFirmwareUpdatesError form a success/failure pair. Their wording
            // should stay parallel when either one is edited.
            this.Add(TextType.GettingFirmwareUpdates, "Firmware-Updates geladen");
            this.Add(TextType.GettingFirmwareUpdatesError, "Fehler beim laden der Firmware Updates");
            this.Add(TextType.PleaseSelectYourFirmware, "Bitte wählen Sie Ihre Firmware");
            this.Add(TextType.UpdateProcess, "Update Vorgang");
            this.Add(TextType.Remove, "Entfernen");
            this.Add(TextType.Address, "Adresse");

            // BoardAddress holds the same string "Geräteadresse". SetDeviceAddress and
            // Bcu_SetBoardAddress likewise share "Geräteadresse einstellen".
            this.Add(TextType.DeviceAddress, "Geräteadresse");
            this.Add(TextType.SetDeviceAddress, "Geräteadresse einstellen");
            this.Add(TextType.SetDeviceAddressUp, "GERÄTEADRESSE EINSTELLEN");

            this.Add(TextType.GetDeviceAddress, "Geräteadresse abrufen");
            this.Add(TextType.Long, "Lange");
            this.Add(TextType.Short, "Kurz");
            this.Add(TextType.Configuration, "Aufbau");
            // This value is in capitals even though the key has no Up suffix. AccountRemove holds
            // the mixed-case wording "Account entfernen".
            this.Add(TextType.RemoveAccount, "ENTFERNEN ACCOUNT");
            // This entry and the next five store English text. The German wording of the same NFC
            // messages lives under the PageBoardMessageNfc keys, each a separate entry.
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
            // HelpUp/Help and OnlineHelpUp/OnlineHelp are two case pairs that match letter for
            // letter.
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
            // This link goes with the FindTheAnswers and VisitOurHelp texts. The value is returned
            // as a plain string, like any other entry.
            this.Add(TextType.FindTheAnswersLink, "https://support.example/hc/de/sections/help-articles");
            // This link belongs to the TermsOfService caption used in the ByContinuingAndMore
            // sentence.
            this.Add(TextType.TermsOfServiceLink, "https://support.example/hc/de/articles/terms-of-service");
            // The key name carries a "t" before "Link" and does not match the PrivacyPolicy
            // caption key letter for letter, so it must be used exactly as it is spelled here.
            this.Add(TextType.PrivacyPolicytLink, "https://support.example/hc/de/articles/privacy-policy");
            // ConnectInternet holds a shorter request with the same aim under its own key.
            this.Add(TextType.NoInternet, "Kein Internet. Bitte stellen Sie sicher, dass Sie mit dem Internet verbunden sind");
            // ServerNotAvailable holds a similar retry message under a separate key.
            this.Add(TextType.ServerError, "Server-Fehler. Bitte versuchen Sie es in ein paar Minuten erneut");
            
            // The leading space and the lower-case start show that this value is appended after
            // another text, so the space must stay.
            this.Add(TextType.CustomPresetWasLoaded, " ist eingestellt");
            // BluetoothIsOff, EnableBluetooth and the longer requirement text after it are three
            // separate entries about the same condition.
            this.Add(TextType.BluetoothIsOff, "Bluetooth ist ausgeschaltet");
            this.Add(TextType.EnableBluetooth, "Aktivieren Sie Bluetooth?");
            this.Add(TextType.LorlatraRequiresBluetooth, "Die App benötigt Bluetooth, um Geräte zu verbinden und zu verwalten. Bitte aktivieren Sie Bluetooth");

            // StartAddressForPreset and the fragment texts after it expand on this short message
            // about the start address.
            this.Add(TextType.WrongStartAddress, "Startadresse ändern.");
            this.Add(TextType.StartAddressForPreset, "Wenn Sie diese preset wählen, muss die Startadresse geändert werden.");
            // This fragment ends without a value; a number or address has to follow it. The same
            // applies to SetStartAddressTo on line 230.
            this.Add(TextType.CanNotBeGreaterThan, "Wir empfehlen, sie zu ändern in");
            this.Add(TextType.SetStartAddressTo, "Startadresse einstellen auf");
            // The key ends in capital "UP", and LockUP, UnLockUP, AutomationUP and
            // SavedAutomationsUP are spelled the same way. These are distinct enum members from
            // any "Up" spelling, so lookups must match them exactly.
            this.Add(TextType.ConfigureUP, "KONFIGURIEREN SIE");
            this.Add(TextType.LockUP, "BLUETOOTH SPERRE");
            this.Add(TextType.UnLockUP, "BLUETOOTH FREISCHALTEN");
            this.Add(TextType.DeviceIsLocked, "Das Gerät ist gesperrt. Das Entfernen der Sperre kann zu Übertragungsproblemen führen.");
            this.Add(TextType.UnknownCustomPresetIsSet, "Eine benutzerdefinierte Konfiguration ist eingestellt");
            // The "®" mark is part of the displayed text.
            this.Add(TextType.UseRocoZ21Addressing, "Roco® Adressierung verwenden");
            // The trailing space separates the label from the version number written after it.
            this.Add(TextType.AppVersion, "APP VERSION: ");
            // The mixed-case partner AdjustCVs holds the German "CVs anpassen", while this
            // capitalised value is English. The two are not case variants of each other.
            this.Add(TextType.AdjustCVsUp, "ADJUST CV'S");
            // This entry, AUniqueLink, IfYouDidnNotRequestAPasswordReset and
            // YouHaveRequestedToResetYpurPasswordFor hold the sentences of a password-reset
            // message, one per key.
            this.Add(TextType.HelloAPasswordReset, "Hallo, es wurde ein Passwort-Reset angefordert");
            this.Add(TextType.AUniqueLink, "Es wurde ein eindeutiger Link zum Zurücksetzen Ihres Passworts für Sie generiert. Wenn Sie Ihr Passwort zurücksetzen möchten, klicken Sie auf den Link unten und folgen Sie den Anweisungen.");
            // The 30-minute expiry is fixed inside the wording. If the expiry of the reset link is
            // changed, this text has to be edited by hand.
            this.Add(TextType.IfYouDidnNotRequestAPasswordReset, "Wenn Sie kein Passwort-Reset angefordert haben, ignorieren Sie einfach diese E-Mail oder kontaktieren Sie uns. Der Link wird in 30 Minuten ablaufen.");
            // This fragment ends before the thing being reset, which is appended after it.
            this.Add(TextType.YouHaveRequestedToResetYpurPasswordFor, "Sie haben beantragt, Ihr Passwort zurückzusetzen für");
            this.Add(TextType.NewPassword, "Neues Passwort");
            // The message assumes a request already exists and asks the reader to check their
            // mail. YouWillReceiveAnEmailToChangeYourPassword covers the first request.
            this.Add(TextType.PasswordResetWasAlreadyRequested, "Passwort zurücksetzen wurde bereits angefordert. Bitte prüfen Sie Ihre Mail.");

            // This entry and the four after it store English text.
            this.Add(TextType.PresetCVValues, "Preset's CV values");
            this.Add(TextType.CheckForUpdates, "Check for updates");
            this.Add(TextType.Download, "Download");
            this.Add(TextType.UpToDate, "Up to date");
            this.Add(TextType.ANewVersionIsReadyForDownload, "A new version is ready for download");

            // Automation and AutomationUP are a case pair, and SavedAutomations and
            // SavedAutomationsUP are another. All four hold English words.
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
            // DecoderAddress and GetDecoderAddress share the spelling "Decoder-Adresse", which the
            // Up key does not.
            this.Add(TextType.DecoderAddress, "Decoder-Adresse");
            this.Add(TextType.GetDecoderAddress, "Decoder-Adresse abrufen");
            this.Add(TextType.SetStartAddressUp, "STARTADRESSE EINSTELLEN");
            // From here on, many keys are the mixed-case partners of earlier Up keys, for example
            // Cancel for CancelUp and Save for SaveUp. Check that each pair matches after an edit.
            this.Add(TextType.Cancel, "Abbrechen");
            this.Add(TextType.Save, "Speichern");
            this.Add(TextType.Next, "Weiter");
            this.Add(TextType.Edit, "Bearbeiten");
            this.Add(TextType.Configure, "Konfigurieren");
            this.Add(TextType.Ok, "OK");
            this.Add(TextType.Warning, "Warnung");
            this.Add(TextType.Name, "Name");
            this.Add(TextType.StartConfiguration, "Starte Konfiguration");
            this.Add(TextType.UpdateFirmware, "Firmware aktualisieren");
            this.Add(TextType.UseAppWithoutAcc, "Gastzugang verwenden");
            this.Add(TextType.MyDevices, "Meine Geräte");
            this.Add(TextType.SignOut, "Ausloggen");
            // The trailing space separates the label from a value placed after it, as in
            // AppVersion. For example, "Versionsnummer ist " followed by a number reads without a
            // missing gap.
            this.Add(TextType.VersionNumberIs, "Versionsnummer ist ");
            this.Add(TextType.AccountRemove, "Account entfernen");
            this.Add(TextType.AccountRemoved, "Ihr Account wurde entfernt");
            this.Add(TextType.ServerNotAvailable, "Der Server ist nicht verfügbar. Bitte versuchen Sie es später erneut");
            // SelectDevice holds the same "Gerät auswählen" as a separate entry.
            this.Add(TextType.SelectBoard, "Gerät auswählen");
            this.Add(TextType.DK50018SwitchBoard, "DK50018 Schaltpult");
            this.Add(TextType.Login, "Einloggen");
            this.Add(TextType.EmailAddress, "E-Mailadresse");
            // InvalidEmail and EmailInvalid hold the identical string. Both keys must be edited if
            // the wording changes.
            this.Add(TextType.InvalidEmail, "Ungültige E-Mailadresse");
            this.Add(TextType.EmailInvalid, "Ungültige E-Mailadresse");
            this.Add(TextType.IncorrectEmail, "Falsche E-Mailadresse");
            this.Add(TextType.EmailConfirm, "E-Mailadresse bestätigen");
            this.Add(TextType.EmailsMustBeSame, "E-Mailadressen müssen übereinstimmen");
            this.Add(TextType.SignupEmail, "Registrieren - E-Mail");
            this.Add(TextType.SignUp, "Registrieren");
            this.Add(TextType.ErrorNameInvalid, "Name ist ungültig");
            this.Add(TextType.ErrorLastNameInvalid, "Nachname ist ungültig");
            this.Add(TextType.PasswordConfirm, "Passwort bestätigen");
            this.Add(TextType.ErrorPasswordLengthInvalid, "Passwortlänge ist ungültig");
            this.Add(TextType.ErrorNoUpperCase, "Passwort enthält keinen Großbuchstaben");
            this.Add(TextType.ErrorNoLowerCase, "Passwort enthält keinen Kleinbuchstaben");
            this.Add(TextType.ErrorNoNumberCase, "Passwort enthält keine Ziffer");
            // The key name is spelled "Veryfy". Lookups must use that exact member.
            this.Add(TextType.VeryfyMessage, "Bitte prüfen Sie Ihre E-Mails, um Ihren Account zu bestätigen");
            this.Add(TextType.CredentialsIncorrect, "Zugangsdaten sind falsch");
            this.Add(TextType.UnknownError, "Unbekannter Fehler");
            this.Add(TextType.Toomanyrequests, "Zu viele Anfragen. Bitte versuchen Sie es später erneut");
            this.Add(TextType.EmailNotFound, "E-Mailadresse nicht gefunden");
            // PageBoardsTitle repeats the value of Devices ("Geräte"). Each PageBoard key is a
            // separate copy.
            this.Add(TextType.PageBoardsTitle, "Geräte");
            this.Add(TextType.PageBoardAddTitle, "Gerät hinzufügen");
            this.Add(TextType.PageBoardUpdateTitle, "Gerät aktualisieren");
            this.Add(TextType.PageBoardChangeDescription, "Dieses Gerät ist bereits gespeichert. Möchten Sie seinen Namen ändern?");
            this.Add(TextType.PageBoardEditDescription, "Geben Sie einen Namen für das Gerät ein");
            this.Add(TextType.PageBoardMessageMissingName, "Der Gerätename fehlt");
            this.Add(TextType.PageBoardMessageSaved, "Das Gerät wurde gespeichert");
            this.Add(TextType.PageBoardMessageUpdated, "Das Gerät wurde aktualisiert");
            this.Add(TextType.PageBoardMessageNotFound, "Gerät nicht gefunden");
            this.Add(TextType.PageBoardMessageNfcNotEnabled, "NFC ist nicht aktiviert");
            this.Add(TextType.PageBoardMessageNfcStart, "Warten auf NFC gestartet");
            this.Add(TextType.PageBoardMessageNfcStopped, "Warten auf NFC beendet");
            this.Add(TextType.PageBoardMessageNfcNoTag, "Kein NFC-Tag gefunden");
            this.Add(TextType.PageBoardMessageNfcNotSupported, "Der NFC-Tag wird nicht unterstützt");
            this.Add(TextType.PageBoardMessageNfcEmpty, "Der NFC-Tag ist leer");
            // This is the longer form of PageBoardMessageNfcNotSupported. Both keys stay separate
            // entries.
            this.Add(TextType.PageBoardMessageNfcNotSupportedInfo, "Der NFC-Tag enthält keine unterstützten Geräteinformationen");
            this.Add(TextType.MessageInformation, "Information");
            this.Add(TextType.EditBoard, "Gerät bearbeiten");
            this.Add(TextType.EditName, "Name bearbeiten");
            this.Add(TextType.EmptyNameNotValid, "Ein leerer Name ist ungültig");
            this.Add(TextType.Back, "Zurück");
            this.Add(TextType.Delete, "Löschen");
            this.Add(TextType.DeleteBoard, "Gerät löschen");
            this.Add(TextType.ListBoardUnLockFirst, "Bitte entsperren Sie zuerst das Gerät");
            // The text combines confirmation and the action in one caption, like
            // ListBoardUnLockFirst before it.
            this.Add(TextType.OkUnLock, "OK, entsperren");
            this.Add(TextType.Synchronize, "Synchronisieren");
            this.Add(TextType.Adjust, "Anpassen");
            this.Add(TextType.AdjustCVs, "CVs anpassen");
            this.Add(TextType.Parameters, "Parameter");
            this.Add(TextType.Try, "Ausprobieren");
            this.Add(TextType.Preview, "Vorschau");
            this.Add(TextType.ResetDefault, "Auf Werkseinstellung zurücksetzen");
            this.Add(TextType.SaveAndConfigure, "Speichern und konfigurieren");
            this.Add(TextType.LoadPresets, "Lade Presets");
            this.Add(TextType.BoardAddress, "Geräteadresse");
            this.Add(TextType.SetAddress, "Adresse einstellen");
            this.Add(TextType.ProtocolRoco, "Roco-Protokoll");
            this.Add(TextType.CurrentConfiguration, "Aktuelle Konfiguration");
            this.Add(TextType.NewConfiguration, "Neue Konfiguration");
            this.Add(TextType.ConfigurationButtonCancel, "Abbrechen");
            this.Add(TextType.ConfigurationButtonShowConfiguration, "Konfiguration anzeigen");
            this.Add(TextType.HardwareConfigurationSignals, "Signale");
            this.Add(TextType.HardwareConfigurationTotalSignalNumber, "Gesamtzahl der Signale");
            // The range is literal text, so it is displayed exactly as written. Nothing in this
            // table computes it or checks input against it.
            this.Add(TextType.ThousendRange, "1 - 9984");
            // This range is also literal text, and changing it means editing the string itself.
            this.Add(TextType.TwoHundentFourtySixRange, "1 - 240");
            this.Add(TextType.Signal_selectList, "Signal auswählen");
            this.Add(TextType.Action_input, "Aktionseingang");
            this.Add(TextType.Add_to_group, "Zur Gruppe hinzufügen");
            this.Add(TextType.RemoveFromGroup, "Aus Gruppe entfernen");
            this.Add(TextType.ConfigureSwitch, "Schalter konfigurieren");
            this.Add(TextType.BlinkEffect, "Blinkeffekt");
            this.Add(TextType.OutputColor, "Ausgangsfarbe");
            this.Add(TextType.BrigtnessColor, "Farbhelligkeit");
            this.Add(TextType.FadeEffect, "Überblendeffekt");
            this.Add(TextType.Text, "Text");
            this.Add(TextType.EntryDialogNewPresetTitle, "Neues Preset");
            this.Add(TextType.BoardAddedFailed, "Das Schreiben der Konfiguration auf das Gerät ist fehlgeschlagen");
            this.Add(TextType.NotImplemented, "Noch nicht implementiert");
            this.Add(TextType.Basic_preset, "Basis-Preset");
            this.Add(TextType.Non_giving, "Non-giving");
            // Despite the "Lower" in its key name, the value starts with a capital letter and
            // equals Group's value "Gruppe".
            this.Add(TextType.groepLower, "Gruppe");
            this.Add(TextType.DK50018_OutputMode_Preset, "Ausgangsmodus: Preset");
            this.Add(TextType.DK50018BoardLockLabel, "Sperren");
            this.Add(TextType.DK50018BoardUnlockLabel, "Entsperren");
            this.Add(TextType.DK50018Cv_Title, "Presets");
            this.Add(TextType.DK50018Cv_AddressInvalidPreset, "Die Startadresse ist für dieses Preset nicht gültig.");
            // The value ends before the number it introduces, so the maximum address has to be
            // appended after it, as with CanNotBeGreaterThan.
            this.Add(TextType.DK50018Cv_AdressInPresetHasToBeMax, "Die höchste zulässige Adresse in diesem Preset ist");
            this.Add(TextType.AddressChange_Continue, "Adresse ändern und fortfahren?");
            // This is a fragment that needs the new address placed after it. It has no trailing
            // space, so the joining code must supply one.
            this.Add(TextType.DK50018Cv_AdressChange_To, "Adresse ändern auf");
            this.Add(TextType.DK50018Cv_ConfigIsntSelected, "Keine Konfiguration ausgewählt");
            // The leading space shows that a preset name goes directly before it. For example,
            // "Basis-Preset" followed by this value gives "Basis-Preset ist ausgewählt".
            this.Add(TextType.DK50018Cv_SelectPreset, " ist ausgewählt");
            this.Add(TextType.AppCloud_UploadSuccessful, "Upload erfolgreich");
            this.Add(TextType.AppCloud_UploadError, "Upload fehlgeschlagen");
            this.Add(TextType.BoardFirmware_BoardIsUpToDate, "Das Gerät ist auf dem neuesten Stand");
            this.Add(TextType.BoardFirmware_NewBoardFirmwareAvailable, "Neue Geräte-Firmware ist verfügbar");
            this.Add(TextType.Bcu_SetBoardAddress, "Geräteadresse einstellen");
            this.Add(TextType.Bcu_BoardRead, "Gerät wird gelesen");
            this.Add(TextType.Bcu_BoardWrite, "Schreiben auf das Gerät");
            this.Add(TextType.Bcu_BoardWriteWait, "Schreiben auf das Gerät, bitte warten...");
            this.Add(TextType.Bcu_BoardSendSucces, "Erfolgreich an das Gerät gesendet");
            this.Add(TextType.Bcu_BoardSendFailure, "Senden an das Gerät fehlgeschlagen");
            // The trailing space lets a value follow directly, for example "Adresse ändern "
            // followed by an address number.
            this.Add(TextType.Bcu_ChangeAddress, "Adresse ändern ");
            // The "..." ending in this text and in WriteDecoderAddress marks an operation that is
            // still running.
            this.Add(TextType.SearchForDigitalDecoders, "Suche nach digitalen Decodern...");
            this.Add(TextType.WriteDecoderAddress, "Decoder-Adresse wird geschrieben...");
            this.Add(TextType.DigtalDecoderNotFound, "Digitaler Decoder nicht gefunden");
            this.Add(TextType.AM_SETTINGS, "AM-Einstellungen");
            this.Add(TextType.BM_SETTINGS_SAVED, "Einstellungen gespeichert");
            this.Add(TextType.BM_SETTINGS_NOT_SAVED, "Einstellungen nicht gespeichert");
            // This is the same string as ResetDefault under a different key. ResetToDefaultUp
            // holds only the shorter "WERKSEINSTELLUNG".
            this.Add(TextType.ResetToDefault, "Auf Werkseinstellung zurücksetzen");
            this.Add(TextType.BoardLock, "Gerät sperren");
            this.Add(TextType.BoardUnLock, "Gerät entsperren");
            // This singular key holds a complete phrase, while AutomationsOnTheDevice, whose name
            // differs only by the s, holds a fragment that needs a name after it.
            this.Add(TextType.AutomationOnTheDevice, "Automation auf dem Gerät");
            this.Add(TextType.Automation_Developer_Title, "Automation-Entwickler");
            this.Add(TextType.AutomationName, "Automationsname");
            this.Add(TextType.State, "Zustand");
            this.Add(TextType.Actions, "Aktionen");
            this.Add(TextType.NoSavedAutomations, "Keine gespeicherten Automationen");
            // These three texts cover a missing name, a successful save and a failed save of an
            // automation, one key per outcome.
            this.Add(TextType.New_Automation_Name_Required, "Der Automationsname ist erforderlich");
            this.Add(TextType.New_Automation_Saved_Successfully, "Automation erfolgreich gespeichert");
            this.Add(TextType.New_Automation_Error, "Speichern der Automation fehlgeschlagen");
            this.Add(TextType.FirmwareVersion, "Firmwareversion");
            this.Add(TextType.LastFirmwareVersion, "Letzte Firmwareversion");
            this.Add(TextType.SelectFirmware, "Firmware auswählen");
            this.Add(TextType.ConnectInternet, "Bitte verbinden Sie sich mit dem Internet");
            this.Add(TextType.UpdateFirmwareSynchronize, "Firmware wird synchronisiert...");
            this.Add(TextType.UpdateFirmwareLocal, "Lokale Firmware wird angezeigt");
            // The trailing space allows a firmware name or progress value to be appended directly
            // after "installiert".
            this.Add(TextType.UpdateFirmwareInstall, "Firmware wird installiert ");
            this.Add(TextType.UpdateFirmwareDone, "Firmware-Update abgeschlossen");
            // This is the last Add call. A new key can be added anywhere in the constructor, as
            // long as it is not already used above.
            this.Add(TextType.UpdateFirmwareFail, "Firmware-Update fehlgeschlagen");
        }
    }
}
