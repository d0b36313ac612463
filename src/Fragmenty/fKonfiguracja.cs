/*
 * Builds the configuration menu and swaps the settings page shown beside it. Clicking an item
 * removes the page open under the previous item's tag and adds the new item's page under its own
 * tag. OtwartaPozycja keeps that tag for the next lookup. Pokoloruj marks the open item, and the
 * overload taking the previous theme also recolours the hosting activity.
 */
using AndroidX.AppCompat.Widget;
using SelteNex.Pomocnicze;

namespace SelteNex.Fragmenty
{
    /// <summary>
    /// Menu konfiguracji (tag "MENU"): tytuł p_TekstUstawien i pozycje SYSTEM, WYGLAD i RACHUNEK. Pozycja otwiera
    /// swój fragment (z tym samym tagiem) obok menu, w miejsce poprzednio otwartego.
    /// </summary>
    public class fKonfiguracja : FragmentBazowy
    {
        /// <summary>
        /// Paired by index with ListaPozycji, so this order must match the order in which
        /// ZnajdzObiekty adds the views: system, appearance, bill.
        /// </summary>
        private static readonly (string Tag, string Nazwa)[] Pozycje =
        {
            (NazwyZTlumaczeniem.TagSystem, NazwyZTlumaczeniem.NazwaKonfiguracjaSystemu),
            (NazwyZTlumaczeniem.TagWyglad, NazwyZTlumaczeniem.NazwaKonfiguracjaWygladu),
            (NazwyZTlumaczeniem.TagRachunek, NazwyZTlumaczeniem.NazwaKonfiguracjaRachunku),
        };

        View Widok;
        public AppCompatTextView p_TekstUstawien;
        private readonly List<AppCompatTextView> ListaPozycji = new List<AppCompatTextView>();
        /// <summary>
        /// Tag of the page on screen; null until the first click, so at first no item is
        /// highlighted.
        /// </summary>
        private string OtwartaPozycja;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Widok = inflater.Inflate(Resource.Layout.layout_konfiguracja, container, false);
            // WpiszNazwy must run before Pokoloruj, which reads the Tag of each item set there.
            ZnajdzObiekty();
            WpiszNazwy();
            Pokoloruj();
            PodepnijZdarzenia();
            return Widok;
        }

        public override void ZnajdzObiekty()
        {
            p_TekstUstawien = Widok.FindViewById<AppCompatTextView>(Resource.Id.textView_TekstUstawien);
            ListaPozycji.Add(Widok.FindViewById<AppCompatTextView>(Resource.Id.textView_MenuSystem));
            ListaPozycji.Add(Widok.FindViewById<AppCompatTextView>(Resource.Id.textView_MenuWyglad));
            ListaPozycji.Add(Widok.FindViewById<AppCompatTextView>(Resource.Id.textView_MenuRachunek));
        }

        public override void WpiszNazwy()
        {
            p_TekstUstawien.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.NazwaKonfiguracja);
            for (int i = 0; i < Pozycje.Length; i++)
            {
                ListaPozycji[i].Tag = Pozycje[i].Tag;
                ListaPozycji[i].Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu(Pozycje[i].Nazwa);
            }
        }

        /// <summary>
        /// Otwarta pozycja ma kolory hovera, pozostałe kolory menu.
        /// </summary>
        public override void Pokoloruj()
        {
            p_TekstUstawien.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            p_TekstUstawien.BackgroundTintList = Pomocnicza.KolorTlaToolbara;
            foreach (var Pozycja in ListaPozycji)
            {
                bool Otwarta = Pozycja.Tag.ToString() == OtwartaPozycja;
                Pozycja.SetTextColor(Otwarta ? Pomocnicza.KolorNapisuHoveru : Pomocnicza.KolorFontuMenuDolnego);
                Pozycja.BackgroundTintList = Otwarta ? Pomocnicza.KolorHoveru : Pomocnicza.KolorMenu;
            }
        }

        /// <summary>
        /// Po zmianie motywu (fKonfiguracjaWygladu) koloruje menu i cały ekran konfiguracji nowymi kolorami.
        /// </summary>
        public void Pokoloruj(EnumMotywyAplikacji PoprzedniMotyw)
        {
            // Returns early when the theme did not change; otherwise the activity is recoloured
            // only if it is a ConfigAcivity.
            if (PoprzedniMotyw == Biezace.AktualnyMotyw)
                return;
            Pokoloruj();
            (Activity as ConfigAcivity)?.Pokoloruj();
        }

        public override void PodepnijZdarzenia()
        {
            ListaPozycji.ForEach(x => x.Click += Pozycja_Click);
        }

        private void Pozycja_Click(object sender, EventArgs e)
        {
            try
            {
                string Tag = ((View)sender).Tag.ToString();
                // Clicking the open item again does nothing, so its page is not rebuilt.
                if (Tag == OtwartaPozycja)
                    return;
                // Fragmenty konfiguracji szukają się nawzajem w menedżerze aktywności, więc tam są dodawane.
                var FM = Activity.SupportFragmentManager;
                var Transakcja = FM.BeginTransaction();
                // The previous page is found by its tag and removed in the same transaction as the
                // add, so both changes are committed together.
                if (OtwartaPozycja != null && FM.FindFragmentByTag(OtwartaPozycja) is AndroidX.Fragment.App.Fragment Otwarty)
                    Transakcja.Remove(Otwarty);
                // Any tag other than system or appearance opens the bill page.
                FragmentBazowy Nowy = Tag switch
                {
                    NazwyZTlumaczeniem.TagSystem => new fKonfiguracjaSystemu(),
                    NazwyZTlumaczeniem.TagWyglad => new fKonfiguracjaWygladu(),
                    _ => new fKonfiguracjaRachunku(),
                };
                // Added under its tag so the next click can find and remove it; OtwartaPozycja and
                // the colours change only after Commit returns without throwing.
                Transakcja.Add(Resource.Id.flKonfiguracjaZawartosc, Nowy, Tag).Commit();
                OtwartaPozycja = Tag;
                Pokoloruj();
            }
            catch (Exception ex)
            {
                // Failures are logged, and a failure while logging is swallowed, so the click
                // handler never throws.
                try { ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG() { Kontent = "Błąd w Pozycja_Click" }, ex, "fKonfiguracja.Pozycja_Click()"); } catch { }
            }
        }
    }
}
