/*
 * Holds the French wording for the app's TextType keys in a dictionary that fills itself when
 * constructed. The class is both a Dictionary<TextType, string> and an ILanguageDictionary, so
 * callers can index it by TextType directly while Type reports FR. The constructor is one straight
 * run of Add calls with no branches, so every instance that finishes constructing holds identical
 * contents. Because it stays an ordinary mutable Dictionary, code holding an instance can still
 * add, overwrite or remove entries afterwards. Reading an absent key through the indexer throws
 * KeyNotFoundException, while TryGetValue returns false instead.
 */
using System;
using System.Collections.Generic;
using Lorlatra.Layout.Types;

namespace Lorlatra.Layout.Language
{
    /// <summary>
    /// French text table keyed by TextType. Because Dictionary.Add throws ArgumentException on a
    /// repeated key, each TextType may appear only once, or constructing this class fails.
    /// </summary>
    public class FrenchDictionary : Dictionary<TextType, string>, ILanguageDictionary
    {
      /// <summary>
      /// Reports which language this table serves, so it must stay FR to match the LanguageFactory
      /// case that builds it.
      /// </summary>
      public LanguageType Type => LanguageType.FR;

      /// <summary>
      /// All entries are added here at construction, so every new FrenchDictionary carries the full
      /// table and no lazy loading happens. A TextType with no entry here is simply absent; lookups
      /// by that key then depend on how callers handle missing keys.
      /// </summary>
      public FrenchDictionary()
        {
            // Empty maps to an empty string, so a view bound to it shows nothing rather than
            // failing on a missing key.
            Add(TextType.Empty, "");
            // Keys ending in Up hold the upper-case form of a label, kept as separate entries
            // instead of upper-casing at runtime, so both variants must be edited together when
            // wording changes.
            Add(TextType.CreateAccountUp, "CRÉER UN COMPTE");
            // SignInUp and SignIn are unrelated keys as far as this table is concerned, so
            // changing the wording of one leaves the other as it was.
            Add(TextType.SignInUp, "SE CONNECTER");
            // The trailing space after the question mark is stored with the value, so any text a
            // caller appends right after it is already separated by one space.
            Add(TextType.ForgotPassword, "Mot de passe oublié ? ");
            Add(TextType.ResetPassword, "Réinitialiser le mot de passe");
            // ResetPassword and ResetPasswordUp carry the same words in two cases, so a rewording
            // has to be made to both entries.
            Add(TextType.ResetPasswordUp, "RÉINITIALISER LE MOT DE PASSE");
            // Its lower-case counterpart is the key UseAppWithoutAcc, not a key with the same
            // stem, so searching for the matching pair by name alone will miss it.
            Add(TextType.UseAppWithoutAccountUp, "UTILISER L'APPLI SANS COMPTE");
            Add(TextType.MyDevicesUp, "MES APPAREILS");
            Add(TextType.SignOutUp, "DÉCONNEXION");

            // Messages from here on are whole sentences and need no joining, unlike the short
            // fragments that follow.
            Add(TextType.AccountWasCreated, "Le compte a été créé");
            // ByContinuingAndMore, TermsOfService, AndLow and PrivacyPolicy are short fragments
            // rather than full sentences; keep them compatible with each other when rewording any
            // one of them.
            Add(TextType.ByContinuingAndMore, "En continuant, vous acceptez nos");
            Add(TextType.TermsOfService, "conditions d'utilisation");
            Add(TextType.AndLow, "et");
            // Joined with single spaces, the four fragments read "En continuant, vous acceptez nos
            // conditions d'utilisation et notre politique de confidentialité". None of them
            // carries a leading or trailing space, so whatever code assembles them has to supply
            // the separators.
            Add(TextType.PrivacyPolicy, "notre politique de confidentialité");
            Add(TextType.CreateAccount, "Créer un compte");
            Add(TextType.Email, "Email");
            // This validation message and the ones around it are plain text only; deciding when an
            // email already exists or is invalid happens outside this table.
            Add(TextType.EmailAlreadyExists, "L'email existe déjà");
            Add(TextType.EmailsDoNotMatch, "Les emails ne correspondent pas");
            // EnterValidEmail and PleaseEnterValidEmail hold different wordings of the same
            // request under two keys, so each has to be kept up to date on its own.
            Add(TextType.EnterValidEmail, "Entrer un email valide");
            Add(TextType.Error, "Erreur");
            Add(TextType.FirstName, "Prénom");
            Add(TextType.FirstNameIsTooShort, "Le prénom est trop court");
            Add(TextType.LastName, "Nom de famille");
            Add(TextType.LastNameIsTooShort, "Le nom est trop court");
            Add(TextType.LetsCreateYourPassword, "Créons votre nouveau mot de passe.");
            Add(TextType.NextUp, "SUIVANT");
            // OkUp and Ok both hold "OK". They are still separate entries, so a later change to
            // one does not reach the other.
            Add(TextType.OkUp, "OK");
            Add(TextType.Password, "Mot de passe");
            // These three rule messages differ in wording from ErrorNoDigit-style keys such as
            // ErrorNoNumberCase, ErrorNoUpperCase and ErrorNoLowerCase, which hold their own texts
            // for the same rules.
            Add(TextType.PasswordHasToHaveDigits, "Le mot de passe doit comporter au moins un chiffre");
            Add(TextType.PasswordHasToHaveLowers, "Le mot de passe doit comporter au moins une minuscule");
            Add(TextType.PasswordHasToHaveUppers, "Le mot de passe doit comporter au moins une majuscule");
            // The \n breaks and bullet characters lay the rules out on separate lines, so they
            // must be kept when editing. The listed requirements are display text only; this table
            // enforces none of them.
            Add(TextType.PasswordHasToAndMore, "Le mot de passe doit comporter:\n • Au moins une majuscule;\n • Au moins une minuscule;\n • Au moins un chiffre;\n • Au moins 8 caractères"); 
            // PasswordIsTooShort and ErrorPasswordLengthInvalid cover the same rule with different
            // texts; which one appears depends only on the key a caller passes.
            Add(TextType.PasswordIsTooShort, "Le mot de passe est trop court");
            Add(TextType.PasswordsDoNotMatch, "Les mots de passe ne correspondent pas");
            Add(TextType.PleaseEnterValidEmail, "Veuillez saisir un email valide");
            Add(TextType.RepeatEmail, "Répétez l'email");
            Add(TextType.RepeatPassword, "Répéter le mot de passe");
            Add(TextType.Result, "Résultat");
            Add(TextType.SignIn, "Se connecter");
            Add(TextType.SignUpUp, "S'INSCRIRE");
            Add(TextType.UserIsSignedIn, "L'utilisateur est connecté");
            // The space before the question mark is stored in the value, so the text is shown with
            // it exactly as written.
            Add(TextType.WhatIsYourEmail, "Quelle est votre adresse email ?");
            Add(TextType.WhatIsYourName, "Quel est votre nom ?");
            Add(TextType.WrongLoginOrPassword, "Identifiant ou mot de passe incorrect");

            // AddDevice and PageBoardAddTitle hold the same words under two keys, so each must be
            // edited if the wording of the add-device title changes.
            Add(TextType.AddDevice, "Ajouter un appareil");
            Add(TextType.BoardList, "Liste des appareils");
            Add(TextType.ConfirmAction, "Confirmer l'action");
            Add(TextType.DeviceAlreadyExistOwerwrite, "L'appareil existe déjà. Remplacer ?");
            Add(TextType.DeviceIsOffline, "L'appareil est hors ligne");
            // This value uses a typographic apostrophe where most neighbours use a straight one,
            // and the exact character is kept, so a string comparison against a
            // straight-apostrophe version of this text would not match.
            Add(TextType.DeviceName, "Nom de l’appareil");
            Add(TextType.DeviceWasOverriten, "L'appareil a été remplacé");
            // DeviceWasSaved and PageBoardMessageSaved store identical text; they can only be kept
            // in step by editing both.
            Add(TextType.DeviceWasSaved, "L'appareil a été enregistré");
            Add(TextType.Devices, "Appareils");
            Add(TextType.EnterName, "Entrez le nom");
            Add(TextType.Listening, "Écoute");
            Add(TextType.ListeningNfc, "Écoute NFC");
            Add(TextType.MainPage, "Page d'accueil");
            Add(TextType.NfcIsDisabled, "NFC est désactivé");
            Add(TextType.NfcIsNotAvailable, "NFC n'est pas disponible");
            Add(TextType.No, "Non");
            Add(TextType.ScanBoards, "Chercher les appareils");
            // SelectDevice and SelectBoard hold the same text, so the two keys produce the same
            // visible label.
            Add(TextType.SelectDevice, "Choisir un appareil");
            Add(TextType.StopListen, "Arrêter d'écouter");
            Add(TextType.SubmitUp, "VALIDER");
            Add(TextType.Success, "Succès");
            // SyncronizeWithServerUp has no lower-case twin with the same wording; Synchronize is
            // a separate key with a shorter text.
            Add(TextType.SyncronizeWithServerUp, "SYNCHRONISER AVEC LE SERVEUR");
            Add(TextType.WrongDeviceName, "Nom d'appareil incorrect");
            Add(TextType.Yes, "Oui");

            Add(TextType.About, "À propos");
            Add(TextType.Addresses, "Adresses");
            // Keys ending in Low, such as BackLow and AndLow, hold lower-case words, while Back
            // holds the capitalised "Retour"; picking the wrong key changes only the
            // capitalisation shown.
            Add(TextType.BackLow, "retour");
            // Lines are grouped by screen area with blank lines between groups; order of Add calls
            // does not affect lookups.
            Add(TextType.Board, "L'emblème");
            // The remaining entries in this group are single nouns or short labels with no
            // placeholders or fragments.
            Add(TextType.Language, "Langue");
            Add(TextType.MyAccount, "Mon compte");
            Add(TextType.NoItems, "Pas d’appareil");
            Add(TextType.Security, "Sécurité");
            Add(TextType.Signal, "Signal");
            Add(TextType.Signals, "Signaux");
            Add(TextType.StartAddress, "Adresse de départ");
            // The stored value is English text; the table performs no language check on values, so
            // a lookup returns it exactly as written.
            Add(TextType.ModuleBaseAdress, "Module Base address");
            Add(TextType.Theme, "Thème");
            Add(TextType.Update, "Mise à jour");

            Add(TextType.AddressConfiguration, "Configuration d'adresse");
            Add(TextType.AddressOnOff, "Adresse ON / OFF");
            // CancelUp, Cancel and ConfigurationButtonCancel are three keys for the same word in
            // two cases; renaming the action means touching all three.
            Add(TextType.CancelUp, "ANNULER");
            Add(TextType.ConfigurationItems, "Éléments de configuration");
            Add(TextType.ConfigurationName, "Nom de la configuration");
            Add(TextType.ConfigureDeviceUp, "CONFIGURER L'APPAREIL");
            Add(TextType.CustomConfigurationUp, "CONFIGURATION PERSONNALISÉE");
            // CustomConfiguration pairs with CustomConfigurationUp, which holds the same words in
            // capitals.
            Add(TextType.CustomConfiguration, "Configuration personnalisée");
            Add(TextType.DarkTime, "Temps sombre");
            Add(TextType.EditUp, "ÉDITER");
            Add(TextType.FadeSpeed, "Vitesse de fondu");
            Add(TextType.FadeInFadeOutEffect, "Effet de fondu d'entrée et de sortie");
            Add(TextType.FlashingEffect, "Effet clignotant");
            Add(TextType.FlashingSpeed, "Vitesse de clignotement");
            Add(TextType.GetCurrentPreset, "Obtenir le préréglage actuel");
            Add(TextType.Group, "Groupe");
            Add(TextType.LightIntensivityDimmer, "Intensité lumineuse");
            Add(TextType.LoadPreset, "Charger le préréglage");
            // Up values like this one are long, so any layout that shows them should allow for
            // their full length rather than assume a one-word button label.
            Add(TextType.LoadPresetPerAllOutputsUp, "CHARGER LE PRÉRÉGLAGE SUR TOUTES LES SORTIES");
            Add(TextType.LoadPresetPerOutputUp, "CHARGER LE PRÉRÉGLAGE PAR SORTIE");
            Add(TextType.MaybyLater, "Peut-être plus tard");
            Add(TextType.NameIsEmpty, "Le nom est vide");
            Add(TextType.NewItem, "Nouvel article");
            Add(TextType.NightModeDimming, "Gradation en mode nuit");
            // OpenSwitchBoardUp has no entry with the same words in mixed case; SwitchBoard holds
            // only the second half of this label.
            Add(TextType.OpenSwitchBoardUp, "OUVERTE TABLEAU DE CONTRÔLE");
            Add(TextType.Output, "Sortie");
            Add(TextType.OutputConfiguration, "Configuration de sortie");
            Add(TextType.OutputGroups, "Groupes de sortie");
            Add(TextType.Outputs, "Les sorties");
            Add(TextType.OutputBindings, "Outputs bindings!");
            Add(TextType.ParametersUp, "PARAMÈTRES");
            Add(TextType.Permission, "Autorisation");
            Add(TextType.PlayUp, "JOUER");
            Add(TextType.Preset, "Préréglage");
            Add(TextType.PresetConfiguration, "Configuration préréglée");
            Add(TextType.PulseMode, "Mode pulsé");
            Add(TextType.PwmPeriod, "Période PWM");
            Add(TextType.RandomEffect, "Effet aléatoire");
            Add(TextType.RemoveUp, "RETIRER");
            // ResetToDefaultUp, ResetToDefault and ResetDefault all hold the same word; only the
            // case of ResetToDefaultUp differs.
            Add(TextType.ResetToDefaultUp, "RÉINITIALISER");
            Add(TextType.SaveUp, "ENREGISTRER");
            Add(TextType.SavedConfigurationsUp, "CONFIGURATIONS ENREGISTRÉES");            
            Add(TextType.SavedConfigurations, "Configurations enregistrées");
            Add(TextType.SelectAddress, "Sélectionnez l’adresse");
            Add(TextType.SelectOutput, "Sélectionnez la sortie");
            Add(TextType.SetConfiguration, "Définir la configuration");
            Add(TextType.SetPreset, "Définir le préréglage");
            Add(TextType.Settings, "Réglages");
            Add(TextType.SignalConfiguration, "Configuration du signal");
            Add(TextType.SignalParameters, "Paramètres du signal");
            Add(TextType.StartConfigurationUp, "DÉMARRER LA CONFIGURATION");
            Add(TextType.SwitchBoard, "Tableau de contrôle");
            // {permission} is a named slot inside the text, so it must stay spelled exactly this
            // way, braces included, in any rewording.
            Add(TextType.ToUsePluginAndMore, "Pour utiliser le plugin, l'autorisation {permission} est requise.");
            // UpdateFirmwareUp matches UpdateFirmware, and FirmwareUpdate also holds "Mise à jour
            // du micrologiciel", so three keys show the same words.
            Add(TextType.UpdateFirmwareUp, "MISE À JOUR DU MICROLOGICIEL");
            Add(TextType.WrongDeviceType, "Mauvais type d'appareil");

            Add(TextType.Completed, "Terminé");
            Add(TextType.CurrentFirmwareVersion, "Version actuelle du micrologiciel");
            Add(TextType.DictionaryIsNotSyncAndMore, "Le dictionnaire n'est pas synchronisé avec un serveur");
            Add(TextType.FirmwareUpdate, "Mise à jour du micrologiciel");
            // GettingFirmwareUpdates and GettingFirmwareUpdatesError form a progress and failure
            // pair, and share their wording after the opening noun.
            Add(TextType.GettingFirmwareUpdates, "Chargement des mises à jour du micrologiciel");
            Add(TextType.GettingFirmwareUpdatesError, "Erreur de chargement des mises à jour du micrologiciel");
            Add(TextType.PleaseSelectYourFirmware, "Veuillez sélectionner votre micrologiciel");
            Add(TextType.UpdateProcess, "Processus de mise à jour");

            // This value starts with a space, unlike RemoveUp; the leading character is part of
            // the stored text.
            Add(TextType.Remove," Retirer");
            Add(TextType.Address, "Adresse");
            Add(TextType.DeviceAddress, "Adresse de l'appareil");
            Add(TextType.SetDeviceAddress, "Définir l'adresse de l'appareil");
            // SetDeviceAddressUp is the capitalised form of SetDeviceAddress, and
            // Bcu_SetBoardAddress holds the same mixed-case text under yet another key.
            Add(TextType.SetDeviceAddressUp, "DÉFINIR L'ADRESSE DE L'APPAREIL");
            Add(TextType.GetDeviceAddress, "Obtenir l'adresse de l'appareil");
            Add(TextType.Long, "Longue");
            Add(TextType.Short, "Court");
            Add(TextType.Configuration, "Configuration");
            // This value is in capitals although the key has no Up suffix, so the case a caller
            // gets comes from the stored text, not from the key name.
            Add(TextType.RemoveAccount, "RETIRER COMPTE");

            // These NFC status entries have parallel keys starting PageBoardMessageNfc, which hold
            // their own texts; the two sets are independent entries.
            Add(TextType.NfcListenerStarted, "NFC Listener started");
            Add(TextType.NfcListenerStopped, "NFC Listener stoppped");
            Add(TextType.NoTagFound, "No tag found");
            Add(TextType.UnsupportedTag, "Unsupported tag (app)");
            Add(TextType.EmptyTag, "Empty tag");
            Add(TextType.TagNotSupported, "Tag not supported");
            // The key names a preset while the value speaks of a configuration; the text is
            // returned as stored whatever the key name suggests.
            Add(TextType.SelectPreset, "Sélectionnez la configuration");
            Add(TextType.ConfiguredPresets, "Préréglages configurés");
            Add(TextType.NoSavedConfigurations, "Aucune configuration enregistrée");
            Add(TextType.ComingSoon, "Bientôt disponible...");
            Add(TextType.YouWillReceiveAnEmailToChangeYourPassword, "Vous recevrez un e-mail pour changer votre mot de passe");

            Add(TextType.ShowMyDevices, "Afficher mes appareils");
            // LatestFirmwareVersion and LastFirmwareVersion are separate keys with different
            // wording, one using "firmware" and one "micrologiciel".
            Add(TextType.LatestFirmwareVersion, "Dernière version du firmware");

            Add(TextType.DownloadingFirmware, "Téléchargement du firmware");

            // HelpUp, Help, OnlineHelp and OnlineHelpUp form two case pairs; each pair has to be
            // edited together.
            Add(TextType.HelpUp, "AIDER");
            Add(TextType.Help, "Aider");
            Add(TextType.OnlineHelp, "Aide en ligne");
            Add(TextType.OnlineHelpUp, "AIDE EN LIGNE");
            Add(TextType.ContactingSupport, "Contacter le soutien");
            Add(TextType.GetHelp, "Obtenez l'aide d'un représentant du service d'assistance grâce à notre système de tickets");
            Add(TextType.VisitOurHelp, "Visitez notre bibliothèque d'articles d'aide");
            Add(TextType.FindTheAnswers, "Trouvez les réponses que vous cherchez dans nos articles d'aide");
            Add(TextType.Legal, "Juridique");
            // Link entries live in the same table as display texts, so they are looked up the same
            // way as any other TextType.
            Add(TextType.ContactingSupportLink, "https://support.vendor.example/hc/en-us/requests/new");
            // These Link values are addresses rather than prose, so they must stay as complete
            // addresses when the table is edited; changing one here only changes what this French
            // table returns.
            Add(TextType.FindTheAnswersLink, "https://support.vendor.example/hc/en-us/sections/360005190857-DK50018");
            Add(TextType.TermsOfServiceLink, "https://support.vendor.example/hc/en-us/articles/360018078997-What-are-the-terms-of-use-for-the-APP-");
            // PrivacyPolicytLink pairs with the PrivacyPolicy fragment and TermsOfServiceLink with
            // TermsOfService, which matches the fragments to the addresses they point to.
            Add(TextType.PrivacyPolicytLink, "https://support.vendor.example/hc/en-us/articles/360002143717-What-is-the-privacy-cookie-policy-");
            Add(TextType.NoInternet, "Pas d'Internet. Veuillez vous assurer que vous êtes connecté à l'Internet");
            // NoInternet, ServerError and ServerNotAvailable are separate keys for network and
            // server failures, each with its own full sentence.
            Add(TextType.ServerError, "Erreur de serveur. Veuillez réessayer dans quelques minutes");
            // The leading space means this text is meant to follow other text directly, with the
            // space separating the two.
            Add(TextType.CustomPresetWasLoaded, " est définie");
            Add(TextType.BluetoothIsOff, "Bluetooth est désactivé");
            Add(TextType.EnableBluetooth, "Activer Bluetooth ?");
            Add(TextType.LorlatraRequiresBluetooth, "L'application nécessite Bluetooth pour se connecter et gérer les appareils. Veuillez activer Bluetooth");
            // WrongStartAddress through SetStartAddressTo form a group of start-address messages,
            // some of which are full sentences and some openings.
            Add(TextType.WrongStartAddress, "Modifier l'adresse de départ.");
            Add(TextType.StartAddressForPreset, "Si vous sélectionnez cette présélection, l'adresse de départ doit être modifiée.");
            // The value ends without punctuation or a trailing space, so a caller appending a
            // suggested value must add the separating space, for example turning it into "... de
            // la changer en " followed by the value.
            Add(TextType.CanNotBeGreaterThan, "Nous vous suggérons de la changer en");
            Add(TextType.SetStartAddressTo, "Définir l'adresse de départ à");
            // Keys here end in UP rather than Up; they are distinct keys, and ConfigureUP pairs
            // with Configure.
            Add(TextType.ConfigureUP, "CONFIGUREZ");
            Add(TextType.LockUP, "BLUETOOTH LOCK");
            Add(TextType.UnLockUP, "DÉVERROUILLAGE BLUETOOTH");
            // DeviceIsLocked is a full two-sentence warning and needs nothing appended.
            Add(TextType.DeviceIsLocked, "L'appareil est verrouillé. Le retirer peut causer des problèmes de diffusion.");
            Add(TextType.UnknownCustomPresetIsSet, "Une configuration personnalisée est définie");
            // The trailing space and the ® sign are part of the stored value and are shown as
            // written.
            Add(TextType.UseRocoZ21Addressing, "Utiliser l'adressage Roco® ");
            Add(TextType.HelloAPasswordReset, "Bonjour, une réinitialisation du mot de passe a été demandée");
            Add(TextType.AUniqueLink, "Un lien unique pour réinitialiser votre mot de passe a été généré pour vous. Si vous souhaitez réinitialiser votre mot de passe, cliquez sur le lien ci-dessous et suivez les instructions.");
            // The 30-minute expiry is only stated in the message; nothing in this table sets or
            // checks it.
            Add(TextType.IfYouDidnNotRequestAPasswordReset, "Si vous n'avez pas demandé la réinitialisation de votre mot de passe, ignorez cet e-mail ou contactez-nous. Le lien expirera dans 30 minutes.");
            // The value stops after "pour" with no trailing space, so whatever is placed after it
            // needs a separator supplied by the caller.
            Add(TextType.YouHaveRequestedToResetYpurPasswordFor, "Vous avez demandé à réinitialiser votre mot de passe pour");
            Add(TextType.NewPassword, "Nouveau mot de passe");
            // PasswordResetWasAlreadyRequested is a complete message; the reset-email texts above
            // it can also stand alone.
            Add(TextType.PasswordResetWasAlreadyRequested, "La réinitialisation du mot de passe a déjà été demandée. Veuillez vérifier votre courrier.");
            // Ends in ": " so a value can follow directly on the same line.
            Add(TextType.AppVersion, "VERSION DE L'APPLICATION: ");
            // AdjustCVsUp and AdjustCVs hold different wordings, so the two are not simply case
            // variants of one text.
            Add(TextType.AdjustCVsUp, "ADJUST CV'S");
            Add(TextType.PresetCVValues, "Preset's CV values");
            Add(TextType.CheckForUpdates, "Check for updates");
            Add(TextType.Download, "Download");
            Add(TextType.UpToDate, "Up to date");
            Add(TextType.ANewVersionIsReadyForDownload, "A new version is ready for download");
            Add(TextType.Automation, "Automation");
            // Automation and AutomationUP, and SavedAutomations and SavedAutomationsUP, are case
            // pairs.
            Add(TextType.AutomationUP, "AUTOMATION");
            Add(TextType.SavedAutomations, "Saved automations");
            Add(TextType.SavedAutomationsUP, "SAVED AUTOMATIONS");
            Add(TextType.Sensitivity, "Sensitivity");
            Add(TextType.NumberOfMacros, "Number of macros");
            // This is an opening fragment of a longer phrase, so it reads incomplete on its own.
            Add(TextType.AutomationsOnTheDevice, "Automations on");
            // DecoderAddressUp and DecoderAddress form a case pair; GetDecoderAddress is a
            // separate action label.
            Add(TextType.DecoderAddressUp, "ADRESSE DU DECODEUR");
            Add(TextType.DecoderAddress, "Adresse du décodeur");
            Add(TextType.GetDecoderAddress, "Obtenir l'adresse de décodeur");
            Add(TextType.SetStartAddressUp, "DÉFINIR L'ADRESSE");
            // From here many entries are the mixed-case partners of earlier Up keys: Cancel with
            // CancelUp, Save with SaveUp, Next with NextUp, Edit with EditUp, Configure with
            // ConfigureUP, Ok with OkUp, StartConfiguration with StartConfigurationUp,
            // UpdateFirmware with UpdateFirmwareUp, MyDevices with MyDevicesUp and SignOut with
            // SignOutUp.
            Add(TextType.Cancel, "Annuler");
            Add(TextType.Save, "Enregistrer");
            Add(TextType.Next, "Suivant");
            Add(TextType.Edit, "Éditer");
            Add(TextType.Configure, "Configurer");
            Add(TextType.Ok, "OK");
            Add(TextType.Warning, "Avertissement");
            Add(TextType.Name, "Nom");
            Add(TextType.StartConfiguration, "Démarrer la configuration");
            Add(TextType.UpdateFirmware, "Mise à jour du micrologiciel");
            // UseAppWithoutAcc is the mixed-case partner of UseAppWithoutAccountUp despite the
            // shortened key name.
            Add(TextType.UseAppWithoutAcc, "Utiliser l'appli sans compte");
            Add(TextType.MyDevices, "Mes appareils");
            Add(TextType.SignOut, "Déconnexion");
            // The trailing space lets a version value be placed straight after the text, giving
            // "Le numéro de version est " followed by the value.
            Add(TextType.VersionNumberIs, "Le numéro de version est ");
            Add(TextType.AccountRemove, "Supprimer le compte");
            Add(TextType.AccountRemoved, "Votre compte a été supprimé");
            Add(TextType.ServerNotAvailable, "Le serveur n'est pas disponible. Veuillez réessayer plus tard");
            Add(TextType.SelectBoard, "Choisir un appareil");
            Add(TextType.DK50018SwitchBoard, "Tableau de contrôle DK50018");
            Add(TextType.Login, "Connexion");
            Add(TextType.EmailAddress, "Adresse email");
            // InvalidEmail and EmailInvalid store identical text under two keys, so either key
            // shows the same message.
            Add(TextType.InvalidEmail, "Email invalide");
            Add(TextType.EmailInvalid, "Email invalide");
            Add(TextType.IncorrectEmail, "Email incorrect");
            Add(TextType.EmailConfirm, "Confirmer l'email");
            Add(TextType.EmailsMustBeSame, "Les emails doivent être identiques");
            Add(TextType.SignupEmail, "Inscription - email");
            Add(TextType.SignUp, "S'inscrire");
            // The Error-prefixed keys from here hold validation messages that are separate from
            // the earlier ones for the same rules.
            Add(TextType.ErrorNameInvalid, "Le nom n'est pas valide");
            Add(TextType.ErrorLastNameInvalid, "Le nom de famille n'est pas valide");
            Add(TextType.PasswordConfirm, "Confirmer le mot de passe");
            Add(TextType.ErrorPasswordLengthInvalid, "La longueur du mot de passe n'est pas valide");
            Add(TextType.ErrorNoUpperCase, "Le mot de passe ne comporte aucune majuscule");
            Add(TextType.ErrorNoLowerCase, "Le mot de passe ne comporte aucune minuscule");
            Add(TextType.ErrorNoNumberCase, "Le mot de passe ne comporte aucun chiffre");
            Add(TextType.VeryfyMessage, "Veuillez consulter vos emails pour vérifier votre compte");
            Add(TextType.CredentialsIncorrect, "Les identifiants sont incorrects");
            Add(TextType.UnknownError, "Erreur inconnue");
            Add(TextType.Toomanyrequests, "Trop de requêtes. Veuillez réessayer plus tard");
            Add(TextType.EmailNotFound, "Email introuvable");
            // PageBoardsTitle holds the same text as Devices; the PageBoard entries form their own
            // set of keys even where the words repeat.
            Add(TextType.PageBoardsTitle, "Appareils");
            Add(TextType.PageBoardAddTitle, "Ajouter un appareil");
            Add(TextType.PageBoardUpdateTitle, "Mettre à jour l'appareil");
            Add(TextType.PageBoardChangeDescription, "Cet appareil est déjà enregistré. Voulez-vous changer son nom ?");
            Add(TextType.PageBoardEditDescription, "Entrez un nom pour l'appareil");
            Add(TextType.PageBoardMessageMissingName, "Le nom de l'appareil est manquant");
            Add(TextType.PageBoardMessageSaved, "L'appareil a été enregistré");
            Add(TextType.PageBoardMessageUpdated, "L'appareil a été mis à jour");
            Add(TextType.PageBoardMessageNotFound, "Appareil introuvable");
            Add(TextType.PageBoardMessageNfcNotEnabled, "NFC n'est pas activé");
            // These NFC messages are the French counterparts of the same events as
            // NfcListenerStarted, NfcListenerStopped, NoTagFound and EmptyTag, but are stored
            // under different keys.
            Add(TextType.PageBoardMessageNfcStart, "Écoute NFC démarrée");
            Add(TextType.PageBoardMessageNfcStopped, "Écoute NFC arrêtée");
            Add(TextType.PageBoardMessageNfcNoTag, "Aucun tag NFC trouvé");
            Add(TextType.PageBoardMessageNfcNotSupported, "Le tag NFC n'est pas pris en charge");
            Add(TextType.PageBoardMessageNfcEmpty, "Le tag NFC est vide");
            Add(TextType.PageBoardMessageNfcNotSupportedInfo, "Le tag NFC ne contient pas d'informations d'appareil prises en charge");
            Add(TextType.MessageInformation, "Information");
            Add(TextType.EditBoard, "Éditer l'appareil");
            Add(TextType.EditName, "Éditer le nom");
            Add(TextType.EmptyNameNotValid, "Un nom vide n'est pas valide");
            // Back is the capitalised form; BackLow holds the lower-case "retour".
            Add(TextType.Back, "Retour");
            Add(TextType.Delete, "Supprimer");
            Add(TextType.DeleteBoard, "Supprimer l'appareil");
            Add(TextType.ListBoardUnLockFirst, "Veuillez d'abord déverrouiller l'appareil");
            Add(TextType.OkUnLock, "OK, déverrouiller");
            Add(TextType.Synchronize, "Synchroniser");
            Add(TextType.Adjust, "Ajuster");
            // AdjustCVs is in French while its Up-style relative AdjustCVsUp is worded
            // differently, so each needs its own edit.
            Add(TextType.AdjustCVs, "Ajuster les CV");
            Add(TextType.Parameters, "Paramètres");
            Add(TextType.Try, "Essayer");
            Add(TextType.Preview, "Aperçu");
            Add(TextType.ResetDefault, "Réinitialiser");
            Add(TextType.SaveAndConfigure, "Enregistrer et configurer");
            Add(TextType.LoadPresets, "Charger les préréglages");
            Add(TextType.BoardAddress, "Adresse de l'appareil");
            Add(TextType.SetAddress, "Définir l'adresse");
            Add(TextType.ProtocolRoco, "Protocole Roco");
            Add(TextType.CurrentConfiguration, "Configuration actuelle");
            Add(TextType.NewConfiguration, "Nouvelle configuration");
            // ConfigurationButtonCancel repeats the text of Cancel under a separate key.
            Add(TextType.ConfigurationButtonCancel, "Annuler");
            Add(TextType.ConfigurationButtonShowConfiguration, "Afficher la configuration");
            // HardwareConfigurationSignals holds the same word as Signals.
            Add(TextType.HardwareConfigurationSignals, "Signaux");
            Add(TextType.HardwareConfigurationTotalSignalNumber, "Nombre total de signaux");
            // This value is a fixed label; nothing in this table limits any input to the range it
            // shows.
            Add(TextType.ThousendRange, "1 - 9984");
            // Like ThousendRange, this is display text only and is not parsed or checked here.
            Add(TextType.TwoHundentFourtySixRange, "1 - 240");
            Add(TextType.Signal_selectList, "Sélectionnez un signal");
            Add(TextType.Action_input, "Entrée d'action");
            Add(TextType.Add_to_group, "Ajouter au groupe");
            Add(TextType.RemoveFromGroup, "Retirer du groupe");
            Add(TextType.ConfigureSwitch, "Configurer le commutateur");
            Add(TextType.BlinkEffect, "Effet de clignotement");
            Add(TextType.OutputColor, "Couleur de sortie");
            Add(TextType.BrigtnessColor, "Luminosité de la couleur");
            Add(TextType.FadeEffect, "Effet de fondu");
            Add(TextType.Text, "Texte");
            Add(TextType.EntryDialogNewPresetTitle, "Nouveau préréglage");
            Add(TextType.BoardAddedFailed, "L'écriture de la configuration sur l'appareil a échoué");
            Add(TextType.NotImplemented, "Pas encore implémenté");
            Add(TextType.Basic_preset, "Préréglage de base");
            Add(TextType.Non_giving, "Non-giving");
            // Key names here mix underscores, lower-case starts and other spellings; each must be
            // used exactly as declared in TextType.
            Add(TextType.groepLower, "groupe");
            // The colon follows the word directly with no space before it, and the text is shown
            // exactly that way.
            Add(TextType.DK50018_OutputMode_Preset, "Mode de sortie: préréglage");
            // DK50018BoardLockLabel and DK50018BoardUnlockLabel are separate keys from BoardLock,
            // BoardUnLock, LockUP and UnLockUP, each with its own wording.
            Add(TextType.DK50018BoardLockLabel, "Verrouiller");
            Add(TextType.DK50018BoardUnlockLabel, "Déverrouiller");
            Add(TextType.DK50018Cv_Title, "Préréglages");
            Add(TextType.DK50018Cv_AddressInvalidPreset, "L'adresse de départ n'est pas valide pour ce préréglage.");
            // The value ends on "au maximum" with no trailing space, so a number appended by a
            // caller needs a separator supplied there.
            Add(TextType.DK50018Cv_AdressInPresetHasToBeMax, "L'adresse de ce préréglage doit être au maximum");
            Add(TextType.AddressChange_Continue, "Modifier l'adresse et continuer ?");
            // Like the entry above, this ends mid-phrase and expects a value appended after a
            // caller-supplied space.
            Add(TextType.DK50018Cv_AdressChange_To, "Changer l'adresse en");
            Add(TextType.DK50018Cv_ConfigIsntSelected, "Aucune configuration n'est sélectionnée");
            // The leading space lets a name be placed directly before it, for example a preset
            // name followed by this text reads "Nuit est sélectionnée".
            Add(TextType.DK50018Cv_SelectPreset, " est sélectionnée");
            Add(TextType.AppCloud_UploadSuccessful, "Téléversement réussi");
            Add(TextType.AppCloud_UploadError, "Échec du téléversement");
            Add(TextType.BoardFirmware_BoardIsUpToDate, "L'appareil est à jour");
            Add(TextType.BoardFirmware_NewBoardFirmwareAvailable, "Un nouveau micrologiciel est disponible pour l'appareil");
            // Bcu_SetBoardAddress holds the same text as SetDeviceAddress under its own key.
            Add(TextType.Bcu_SetBoardAddress, "Définir l'adresse de l'appareil");
            Add(TextType.Bcu_BoardRead, "Lecture de l'appareil");
            Add(TextType.Bcu_BoardWrite, "Écriture sur l'appareil");
            // The trailing three dots are stored as plain periods, not a single ellipsis
            // character, and are shown as stored.
            Add(TextType.Bcu_BoardWriteWait, "Écriture sur l'appareil, veuillez patienter...");
            Add(TextType.Bcu_BoardSendSucces, "Envoyé à l'appareil avec succès");
            Add(TextType.Bcu_BoardSendFailure, "L'envoi à l'appareil a échoué");
            // The trailing space lets an address value follow directly on the same line.
            Add(TextType.Bcu_ChangeAddress, "Modifier l'adresse ");
            Add(TextType.SearchForDigitalDecoders, "Recherche de décodeurs numériques...");
            Add(TextType.WriteDecoderAddress, "Écriture de l'adresse du décodeur...");
            Add(TextType.DigtalDecoderNotFound, "Décodeur numérique introuvable");
            // AM_SETTINGS, BM_SETTINGS_SAVED and BM_SETTINGS_NOT_SAVED are keys as declared and
            // must be spelled exactly so.
            Add(TextType.AM_SETTINGS, "Réglages AM");
            Add(TextType.BM_SETTINGS_SAVED, "Réglages enregistrés");
            Add(TextType.BM_SETTINGS_NOT_SAVED, "Réglages non enregistrés");
            Add(TextType.ResetToDefault, "Réinitialiser");
            Add(TextType.BoardLock, "Verrouiller l'appareil");
            Add(TextType.BoardUnLock, "Déverrouiller l'appareil");
            // AutomationOnTheDevice and AutomationsOnTheDevice differ by one letter; this one is a
            // full label while the other holds an opening fragment, so mixing them up shows the
            // wrong text.
            Add(TextType.AutomationOnTheDevice, "Automation sur l'appareil");
            Add(TextType.Automation_Developer_Title, "Développeur d'automation");
            Add(TextType.AutomationName, "Nom de l'automation");
            Add(TextType.State, "État");
            Add(TextType.Actions, "Actions");
            Add(TextType.NoSavedAutomations, "Aucune automation enregistrée");
            // The New_Automation keys hold the required-name, success and failure messages for
            // saving an automation.
            Add(TextType.New_Automation_Name_Required, "Le nom de l'automation est requis");
            Add(TextType.New_Automation_Saved_Successfully, "Automation enregistrée avec succès");
            Add(TextType.New_Automation_Error, "L'enregistrement de l'automation a échoué");
            // FirmwareVersion, LastFirmwareVersion and CurrentFirmwareVersion are three separate
            // labels.
            Add(TextType.FirmwareVersion, "Version du micrologiciel");
            Add(TextType.LastFirmwareVersion, "Dernière version du micrologiciel");
            Add(TextType.SelectFirmware, "Sélectionner le micrologiciel");
            Add(TextType.ConnectInternet, "Veuillez vous connecter à Internet");
            // These UpdateFirmware keys cover the steps of a firmware update, from synchronising
            // through installing to done or failed.
            Add(TextType.UpdateFirmwareSynchronize, "Synchronisation du micrologiciel...");
            Add(TextType.UpdateFirmwareLocal, "Affichage du micrologiciel local");
            // The trailing space lets a firmware name be appended directly after the text.
            Add(TextType.UpdateFirmwareInstall, "Installation du micrologiciel ");
            Add(TextType.UpdateFirmwareDone, "Mise à jour du micrologiciel terminée");
            // Once this last Add returns, the table is complete and Count equals the number of Add
            // calls, since any repeated key would have stopped construction.
            Add(TextType.UpdateFirmwareFail, "Échec de la mise à jour du micrologiciel");
    }
    }
}
