/*
 * Keeps the current UI language and its text dictionary in static state shared by the whole app.
 * The static constructor picks the language, from saved preferences or the device culture on
 * mobile and English elsewhere, and loads the texts. Language changes and custom text overrides
 * rebuild the dictionary and raise OnChange so that listeners can re-read their texts. Lookups of
 * missing keys return a placeholder instead of failing.
 */
using Lorlatra.Layout.Language;
using Lorlatra.Layout.Models;
using Lorlatra.Layout.Types;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Xamarin.Essentials;

namespace Lorlatra.Layout.MarkupExtension
{
    public static class LanguageProvider
    {
        private const LanguageType DEFAULT = LanguageType.EN;
        private const string SETTING_NAME = "Settings.Language";
        private const string EMPTY_TEXT = "Empty";
        private const string FIRST_LAUNCH = "FirstLaunch";

        /// <summary>
        /// Raised with a null sender and null arguments; subscribers have to query Current or Get
        /// themselves.
        /// </summary>
        public static event EventHandler OnChange = null;
        public static LanguageType Current { get; private set; }

        private static ILanguageDictionary Values { get; set; }

        /// <summary>
        /// Per-language text overrides laid over the built-in dictionary. The list is empty until
        /// the second Set overload replaces it.
        /// </summary>
        private static IList<LanguageModificationModel> Modifications = new List<LanguageModificationModel>();

        static LanguageProvider()
        {
            if (DeviceInfo.Platform == DevicePlatform.Android ||
                DeviceInfo.Platform == DevicePlatform.iOS)
            {
                // The stored value defaults to 0, which is cast straight to LanguageType.
                Current = (LanguageType)Preferences.Get(SETTING_NAME, 0);

                // The first-launch flag is missing on a new install, so it reads true. The device
                // culture then decides the language, and the choice is saved so later launches use
                // the stored setting.
                if (Preferences.Get(FIRST_LAUNCH, true))
                {
                    Current = GetType(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
                    Preferences.Set(FIRST_LAUNCH, false);
                    Preferences.Set(SETTING_NAME, (int)Current);
                }

                Values = GetValues();
            }
            else
            {
                // On other platforms the language is not stored: the English texts are loaded.
                Current = LanguageType.EN;
                Values = GetValues();
            }
        }

        /// <summary>
        /// Persists the choice through Preferences whatever the platform and rebuilds the text
        /// dictionary before notifying listeners.
        /// </summary>
        public static void Set(LanguageType languageType)
        {
            Current = languageType;
            Preferences.Set(SETTING_NAME, (int)languageType);
            Values = GetValues();

            OnChange?.Invoke(null, null);
        }
        /// <summary>
        /// Overrides for the current language replace the factory values key by key. For example,
        /// an override for TextType.Success in FR changes only that entry when Current is FR.
        /// </summary>
        private static ILanguageDictionary GetValues()
        {
            var values = LanguageFactory.GetDictionary(Current);

            foreach (var modification in Modifications.Where(x => x.LanguageType == Current))
            {
                values[modification.TextType] = modification.Value;
            }

            return values;
        }

        /// <summary>
        /// Replaces the whole override list rather than merging with it, then rebuilds the
        /// dictionary for the current language.
        /// </summary>
        public static void Set(IList<LanguageModificationModel> modifications)
        {
            Modifications = modifications;
            Values = GetValues();

            OnChange?.Invoke(null, null);
        }

        /// <summary>
        /// Falls back to the literal "Empty" when the dictionary has no entry for the key.
        /// </summary>
        public static string Get(TextType textType)
        {
            if (Values.ContainsKey(textType))
            {
                return Values[textType];
            }
            else
            {
                return EMPTY_TEXT;
            }
        }

        /// <summary>
        /// Reads the factory dictionary directly, so overrides are ignored and there is no "Empty"
        /// fallback.
        /// </summary>
        public static string Get(LanguageType languageType, TextType textType)
        {
            return LanguageFactory.GetDictionary(languageType)[textType];
        }

        /// <summary>
        /// Substring checks in order nl, fr, de: "fr" gives FR, "es" gives EN. A null argument
        /// throws when ToLower is called.
        /// </summary>
        public static LanguageType GetType(string type)
        {
            if (type.ToLower().Contains("nl"))
            {
                return LanguageType.NL;
            }
            else if (type.ToLower().Contains("fr"))
            {
                return LanguageType.FR;
            }
            else if (type.ToLower().Contains("de"))
            {
                return LanguageType.DE;
            }
            else
            {
                return LanguageType.EN;
            }
        }
    }
}
