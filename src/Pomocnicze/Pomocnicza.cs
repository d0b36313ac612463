/*
 * Holds the app's colors, font and printer as static properties shared by all screens.
 * PrzypiszNoweKolory fills every writable property named like an EnumKoloryAplikacji member from
 * the current theme. KoloryRachunkowDoZmiennych fills the bill colors from the configuration. Both
 * must run before views read the colors, or those still hold default values. DisplayToast shows a
 * short message through the best context at hand.
 */
using Android.Content.Res;
using Android.Graphics;

namespace SelteNex.Pomocnicze
{
    /// <summary>
    /// Kolory bieżącego motywu i rachunków, czcionka i drobne pomoce widoków.
    /// </summary>
    public static class Pomocnicza
    {
        #region Kolory motywu (PrzypiszNoweKolory: nazwa = EnumKoloryAplikacji)
        /// <summary>
        /// A property here gets a theme color only while its name equals an EnumKoloryAplikacji
        /// member; renaming it silently stops that.
        /// </summary>
        public static Color KolorFontuMenuDolnego { get; set; }
        public static Color KolorNapisuHoveru { get; set; }
        public static Color KolorTlaCalosci { get; set; }
        public static Color KolorTekstuListyPrzeplatanej { get; set; }
        public static Color KolorNapisuTylkoDolnychButtonow { get; set; }
        public static Color KolorFontuListyRachunku { get; set; }
        public static ColorStateList KolorMenu { get; set; }
        public static ColorStateList KolorTlaAplikacji { get; set; }
        public static ColorStateList KolorIkonySpinnera { get; set; }
        public static ColorStateList KolorIkonySpinneraHover { get; set; }
        public static ColorStateList KolorHoveru { get; set; }
        public static ColorStateList KolorTlaToolbara { get; set; }
        public static ColorStateList KolorPomiedzyPolamiWEdycjiRachunku { get; set; }
        public static ColorStateList KolorIkonekMenuDolnego { get; set; }
        public static ColorStateList KolorTlaIkonek { get; set; }
        public static ColorStateList KolorLewo { get; set; }
        public static ColorStateList KolorZatwierdz { get; set; }
        /// <summary>
        /// Rebuilt from KolorTlaCalosci at the end of PrzypiszNoweKolory, after the loop has set
        /// that color.
        /// </summary>
        public static ColorStateList KolorTlaCalosciCST { get; set; }
        /// <summary>
        /// The Color form of KolorIkonySpinneraHover. It is set separately, because each property
        /// name matches one enum member only.
        /// </summary>
        public static Color KolorIkonySpinneraHoverC { get; set; }
        #endregion

        #region Kolory rachunków (KoloryRachunkowDoZmiennych)
        public static Color DomyslnyKolorRachunkuC { get; set; }
        public static Color DrugiKolorRachunkuC { get; set; }
        public static Color TrzeciKolorRachunkuC { get; set; }
        public static ColorStateList DomyslnyKolorRachunku { get; set; }
        public static ColorStateList DrugiKolorRachunku { get; set; }
        public static ColorStateList TrzeciKolorRachunku { get; set; }
        public static ColorStateList KolorPodswietleniaLinijki { get; set; }
        /// <summary>
        /// A read-only alias, so the theme loop skips it (CanWrite is false).
        /// </summary>
        public static ColorStateList KolorZaznaczonejLinijki => KolorPodswietleniaLinijki;
        #endregion

        public const float Nietransparentny = 1f;
        public const float Transparentny = 0.5f;
        public static PaintFlags PaintFlagsToChangingText { get; set; }
        /// <summary>
        /// Set by MainActivity.PokazRachunki; DisplayToast uses it as a fallback context.
        /// </summary>
        public static Android.App.Activity MainActivity { get; set; }
        public static Typeface typeFace { get; set; }
        /// <summary>
        /// A single printer object, created when the class is first used and then shared.
        /// </summary>
        public static Printer.BluetoothPrinter bluetoothPrinter { get; set; } = new Printer.BluetoothPrinter();

        /// <summary>
        /// Kolory motywu Biezace.AktualnyMotyw dla każdego koloru, którego nazwa jest w EnumKoloryAplikacji.
        /// </summary>
        public static void PrzypiszNoweKolory()
        {
            foreach (var Wlasciwosc in typeof(Pomocnicza).GetProperties())
            {
                // Enum.TryParse is case-sensitive here, so the property name must match the enum
                // member exactly.
                if (Wlasciwosc.CanWrite && Enum.TryParse(Wlasciwosc.Name, out EnumKoloryAplikacji Nazwa))
                {
                    Color Kolor = KolorMotywu(Nazwa);
                    // Color properties take the parsed color; ColorStateList properties take a
                    // single-state list of it.
                    Wlasciwosc.SetValue(null, Wlasciwosc.PropertyType == typeof(Color) ? Kolor : ColorStateList.ValueOf(Kolor));
                }
            }
            // Runs after the loop, because it reads the KolorTlaCalosci just assigned.
            KolorTlaCalosciCST = ColorStateList.ValueOf(KolorTlaCalosci);
            KolorIkonySpinneraHoverC = KolorMotywu(EnumKoloryAplikacji.KolorIkonySpinneraHover);
        }

        /// <summary>
        /// Kolory rachunków i podświetlenia linijki z konfiguracji; wartość, której nie da się
        /// odczytać, daje biały.
        /// </summary>
        public static void KoloryRachunkowDoZmiennych()
        {
            DomyslnyKolorRachunkuC = KolorZKonfiguracji(EnumDefinicjaLinijkiKonfiguracji.DomyslnyKolorRachunku);
            DrugiKolorRachunkuC = KolorZKonfiguracji(EnumDefinicjaLinijkiKonfiguracji.DrugiKolorRachunku);
            TrzeciKolorRachunkuC = KolorZKonfiguracji(EnumDefinicjaLinijkiKonfiguracji.TrzeciKolorRachunku);
            DomyslnyKolorRachunku = ColorStateList.ValueOf(DomyslnyKolorRachunkuC);
            DrugiKolorRachunku = ColorStateList.ValueOf(DrugiKolorRachunkuC);
            TrzeciKolorRachunku = ColorStateList.ValueOf(TrzeciKolorRachunkuC);
            KolorPodswietleniaLinijki = ColorStateList.ValueOf(KolorZKonfiguracji(EnumDefinicjaLinijkiKonfiguracji.KolorPodkresleniaLinijki));
        }

        private static Color KolorMotywu(EnumKoloryAplikacji Nazwa)
        {
            string Kolor = KoloryAplikacji.DajKolor(Biezace.AktualnyMotyw, Nazwa);
            // A missing theme entry gives Transparent. Text that ParseColor cannot read throws,
            // with no fallback here, unlike KolorZKonfiguracji.
            return string.IsNullOrEmpty(Kolor) ? Color.Transparent : Color.ParseColor(Kolor);
        }

        private static Color KolorZKonfiguracji(EnumDefinicjaLinijkiKonfiguracji Definicja)
        {
            try
            {
                // Any failure, including a missing or null configuration line, falls into the
                // catch below.
                return Color.ParseColor(ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.PobierzLinijkeKonfiguracji<string>(Definicja));
            }
            catch (Exception)
            {
                return Color.White;
            }
        }

        /// <summary>
        /// Czcionka Biezace.BiezacaCzcionka z assetów ("Arial.ttf" itd.), zapamiętana w typeFace.
        /// </summary>
        public static Typeface ZwrocTypeface(AssetManager assets)
        {
            // Calls CreateFromAsset on every call; the .ttf file must exist in the assets.
            typeFace = Typeface.CreateFromAsset(assets, Biezace.BiezacaCzcionka + ".ttf");
            return typeFace;
        }

        public static void DisplayToast(string Tekst, Context context = null)
        {
            // The context falls back from the argument to MainActivity, then to the application
            // context.
            Android.Widget.Toast.MakeText(context ?? MainActivity ?? Android.App.Application.Context, Tekst, Android.Widget.ToastLength.Short).Show();
        }
    }
}
