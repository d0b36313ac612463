/*
 * Drives a settings screen for laying out the bill header. Stored slots from the configuration
 * list are shown in a four-column grid, with a palette of field buttons beside it. Tapping a
 * palette button highlights it and keeps it in buttonPomocniczy. Tapping an empty slot then opens
 * a FontConfigFragment dialog, and when it is submitted OnFontConfigSubmitted writes the field
 * type, a sample preview text and the font settings into that slot, then refreshes the adapter.
 * Tapping a filled slot clears it back to EnumPozycjeRachunku.Brak instead. Zapisz hands
 * persistence to the adapter and resets the CzySaZmiany flag, and every method logs its own
 * exceptions instead of letting them escape.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.AppCompat.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using SelteNex.Pomocnicze;



namespace SelteNex.Fragmenty
{
    /// <summary>
    /// Implements IFontConfigListener so the font dialog opened from a slot click can report back
    /// through OnFontConfigSubmitted. Most button fields are public, and the code here only reads
    /// them after ZnajdzObiekty has filled them in.
    /// </summary>
    public class fRachunek : FragmentBazowy, FontConfigFragment.IFontConfigListener, IDisposable
    {
        /// <summary>
        /// Unsaved-changes flag. It is set to true on a palette selection, on clearing a slot and
        /// on a font submit, and set back to false only by a successful Zapisz.
        /// </summary>
        public bool CzySaZmiany = false;
        View Widok;

        RecyclerView p_RecyclerView;
        RelativeLayout p_RelativeLayout;

        /// <summary>
        /// Declared and public but never assigned in this class, so it stays null unless something
        /// outside sets it.
        /// </summary>
        public ItemTouchHelper p_ItemTouchHelper;

        /// <summary>
        /// Created in ZnajdzObiekty over DoWyslania. It stays null if ZnajdzObiekty fails before
        /// that point, which is why Podejrzyj and Zapisz check it first.
        /// </summary>
        public AdapterRachunek ObiektAdaptera = null;

        RecyclerView.LayoutManager ObiektLayoutManagera;
        public AppCompatButton buttonCzasOtwarciaZamowienia;
        public AppCompatButton buttoneWartoscZamowienia;
        public AppCompatButton buttonNumerZamowienia;
        public AppCompatButton buttonSkrotZamowienia;
        public AppCompatButton buttonNumerDzienny;
        public AppCompatButton buttonNumerNaWynos;
        public AppCompatButton buttoTypOtwarciaRachunku;

        public AppCompatButton buttonNumerStolika;
        public AppCompatButton buttonKtoPrzyjalZamowienie;
        public AppCompatButton buttonAdresZamowienia;
        public AppCompatButton buttonCzasOdPrzyjeciaOstatniejPotrawy;
        public AppCompatButton buttonCzasGotowosciDoWydania;
        /// <summary>
        /// Currently selected palette button, or null. It links the two-step flow: ButtonClick sets
        /// it, a click on an empty slot needs it to be non-null, and OnFontConfigSubmitted reads
        /// its Tag and then clears it. Only one button is highlighted at a time because the
        /// previous one is recoloured before this field is replaced.
        /// </summary>
        public AppCompatButton buttonPomocniczy;

        public AppCompatButton buttonCzasOdZabonowania;
        public AppCompatButton buttonOpisRachunku;
        public AppCompatButton buttonSSPNazwa;


        /// <summary>
        /// Slot list shared by reference with the adapter. Click handlers change its items in place
        /// and then push it back with ZmienDane. It starts empty, so if loading the schema fails
        /// the grid simply shows no slots.
        /// </summary>
        private List<KonfiguracjaRachunku> DoWyslania = new List<KonfiguracjaRachunku>();
        private int PomocniczaWielkoscCzcionki = Biezace.WielkoscCzcionki;
        public fRachunek()
        {
        }

        public fRachunek(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Inflates the layout and runs setup in a fixed order. ZnajdzObiekty must come first
        /// because Pokoloruj, WpiszNazwyDoKontrolek and PodepnijZdarzenia all use the button fields
        /// it assigns. If any step throws, the error is logged and the base implementation's view
        /// is returned instead of the inflated one.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                // attachToRoot is false because the fragment manager adds the returned view to the
                // container itself.
                Widok = inflater.Inflate(Resource.Layout.fragment_edycja_rachunku_produkty_panel_bezposredni, container, false);
                ZnajdzObiekty();

                Pokoloruj();
                WpiszNazwyDoKontrolek();
                PodepnijZdarzenia();

                return Widok;
            }
            catch (Exception ex)
            {
                try
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = "Błąd w fRachunek.OnCreateView" }, ex, nameof(fRachunek) + "." + nameof(this.OnCreateView) + "()");
                }
                catch  
                {

                }
            }

            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        /// <summary>
        /// Looks up the grid and every palette button, loads the stored slot list and wires up the
        /// adapter. Each later setup method dereferences these fields without null checks, so a
        /// missing view id here makes them throw into their own catch blocks.
        /// </summary>
        public override void ZnajdzObiekty()
        {
            try
            {
                p_RelativeLayout = Widok.FindViewById<RelativeLayout>(Resource.Id.p_RelativeLayout);
                p_RecyclerView = Widok.FindViewById<RecyclerView>(Resource.Id.p_RecyclerView);

                // Four spans per row, so for example twelve stored slots lay out as three rows of
                // four.
                ObiektLayoutManagera = new GridLayoutManager(Activity, 4);
                p_RecyclerView.SetLayoutManager(ObiektLayoutManagera);


          
                buttonCzasOtwarciaZamowienia = Widok.FindViewById<AppCompatButton>(Resource.Id.buttonCzasOtwarciaZamowienia);
                buttoneWartoscZamowienia = Widok.FindViewById<AppCompatButton>(Resource.Id.buttonWartoscZamowienia);
                buttonNumerZamowienia = Widok.FindViewById<AppCompatButton>(Resource.Id.buttonNumerZamowienia);
                buttonSkrotZamowienia = Widok.FindViewById<AppCompatButton>(Resource.Id.buttonSkrotZamowienia);
                buttonNumerDzienny = Widok.FindViewById<AppCompatButton>(Resource.Id.buttonNumerDzienny);
                buttonNumerNaWynos = Widok.FindViewById<AppCompatButton>(Resource.Id.buttonNumerNaWynos);
                buttoTypOtwarciaRachunku = Widok.FindViewById<AppCompatButton>(Resource.Id.buttoTypOtwarciaRachunku);

                buttonNumerStolika = Widok.FindViewById<AppCompatButton>(Resource.Id.buttonNumerStolika);
                buttonKtoPrzyjalZamowienie = Widok.FindViewById<AppCompatButton>(Resource.Id.buttonKtoPrzyjalZamowienie);
                buttonAdresZamowienia = Widok.FindViewById<AppCompatButton>(Resource.Id.buttonAdresZamowienia);
                buttonCzasOdPrzyjeciaOstatniejPotrawy = Widok.FindViewById<AppCompatButton>(Resource.Id.buttonCzasOdPrzyjeciaOstatniejPotrawy);
                buttonCzasGotowosciDoWydania = Widok.FindViewById<AppCompatButton>(Resource.Id.buttonCzasGotowosciDoWydania);
                buttonCzasOdZabonowania = Widok.FindViewById<AppCompatButton>(Resource.Id.buttonCzasOdZabonowania);
                buttonOpisRachunku = Widok.FindViewById<AppCompatButton>(Resource.Id.buttonOpisRachunku);

                buttonSSPNazwa = Widok.FindViewById<AppCompatButton>(Resource.Id.buttonSSPNazwa);

                // The station-name button is forced visible whatever its layout default is.
                buttonSSPNazwa.Visibility = ViewStates.Visible;

                var buttonNrStacji = Widok.FindViewById<AppCompatButton>(Resource.Id.buttonNrStacji);
                // Unlike the other buttons this one is optional in the layout, so it is hidden
                // only when found. Invisible keeps its space in the layout, where Gone would
                // collapse it.
                if (buttonNrStacji != null)
                {
                    buttonNrStacji.Visibility = ViewStates.Invisible;
                }

                // Load failures get their own try so the adapter is still built below, over the
                // empty list DoWyslania started with, instead of skipping the rest of setup.
                try
                {
                    // ToList gives this fragment its own List instance, which the click handlers
                    // then change in place.
                    DoWyslania = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Lista_SchematRachunku().ToList();
                }
                catch (Exception ex)
                {
                    try
                    {
                        ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = "Błąd w Lista_SchematRachunku" }, ex, nameof(fRachunek) + "." + nameof(this.ZnajdzObiekty) + "()");
                    }
                    catch  
                    {

                    }
                }

                // The adapter receives the same list instance, so slot changes made here are seen
                // by the adapter once ZmienDane is called.
                ObiektAdaptera = new AdapterRachunek(DoWyslania, this, Activity);
                p_RecyclerView.SetAdapter(ObiektAdaptera);

                // Slot taps come back through this event, with the tapped slot view as sender.
                ObiektAdaptera.KlikniecieWObiekt += ObiektAdaptera_KlikniecieWObiekt;

            }
            catch (Exception ex)
            {
                try
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = "Błąd w fRachunek.ZnajdzObiekty" }, ex, nameof(fRachunek) + "." + nameof(this.ZnajdzObiekty) + "()");
                }
                catch  
                {

                }
            }

        }

        /// <summary>
        /// Forwards a preview request to the adapter. It does nothing when the adapter was never
        /// created.
        /// </summary>
        public void Podejrzyj()
        {
            try
            {
                if (ObiektAdaptera != null)
                {
                    ObiektAdaptera.Podejrzyj();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = "Błąd w fRachunek.Podejrzyj" }, ex, nameof(fRachunek) + "." + nameof(this.Podejrzyj) + "()");
                }
                catch  
                {

                }
            }
        }

        /// <summary>
        /// All palette buttons share ButtonClick, and each Tag string is the key
        /// OnFontConfigSubmitted switches on to decide which field a slot receives. Tags and case
        /// labels must stay identical, including the three that use Polish labels ("Skrót stolika",
        /// "Numer dzienny", "Numer na wynos") instead of field names.
        /// </summary>
        public override void PodepnijZdarzenia()
        {
            try
            {
                buttonCzasOtwarciaZamowienia.Click += ButtonClick;
                buttonCzasOtwarciaZamowienia.Tag = "buttonCzasOtwarciaZamowienia";

                buttoneWartoscZamowienia.Click += ButtonClick;
                buttoneWartoscZamowienia.Tag = "buttoneWartoscZamowienia";

                buttonNumerZamowienia.Click += ButtonClick;
                buttonNumerZamowienia.Tag = "buttonNumerZamowienia";

                buttonSkrotZamowienia.Click += ButtonClick;
                // This Tag is a display label, not the field name, and it must match the "Skrót
                // stolika" case in OnFontConfigSubmitted exactly.
                buttonSkrotZamowienia.Tag = "Skrót stolika";

                buttonNumerDzienny.Tag = "Numer dzienny";
                buttonNumerDzienny.Click += ButtonClick;

                buttonNumerNaWynos.Tag = "Numer na wynos";
                buttonNumerNaWynos.Click += ButtonClick;

                buttoTypOtwarciaRachunku.Click += ButtonClick;
                buttoTypOtwarciaRachunku.Tag = "buttoTypOtwarciaRachunku";

                buttonNumerStolika.Click += ButtonClick;
                buttonNumerStolika.Tag = "buttonNumerStolika";

                buttonKtoPrzyjalZamowienie.Click += ButtonClick;
                buttonKtoPrzyjalZamowienie.Tag = "buttonKtoPrzyjalZamowienie";

                buttonAdresZamowienia.Click += ButtonClick;
                buttonAdresZamowienia.Tag = "buttonAdresZamowienia";

                buttonCzasOdPrzyjeciaOstatniejPotrawy.Click += ButtonClick;
                buttonCzasOdPrzyjeciaOstatniejPotrawy.Tag = "buttonCzasOdPrzyjeciaOstatniejPotrawy";

                buttonCzasGotowosciDoWydania.Click += ButtonClick;
                buttonCzasGotowosciDoWydania.Tag = "buttonCzasGotowosciDoWydania";

                buttonCzasOdZabonowania.Click += ButtonClick;
                buttonCzasOdZabonowania.Tag = "buttonCzasOdZabonowania";

                buttonOpisRachunku.Click += ButtonClick;
                buttonOpisRachunku.Tag = "buttonOpisRachunku";

                buttonSSPNazwa.Click += ButtonClick;
                buttonSSPNazwa.Tag = "buttonSSPNazwa";
            }
            catch (Exception ex)
            {
                try
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = "Błąd w fRachunek.PodepnijZdarzenia" }, ex, nameof(fRachunek) + "." + nameof(this.PodepnijZdarzenia) + "()");
                }
                catch  
                {

                }
            }
        }

        /// <summary>
        /// Sets each button caption from a Polish key passed through NazwyZTlumaczeniem. The same
        /// keys, untranslated, also appear in the slot-click handler, so renaming one here means
        /// checking it there too.
        /// </summary>
        private void WpiszNazwyDoKontrolek()
        {
            try
            {
                buttonCzasOtwarciaZamowienia.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Czas od otwarcia zamówienia");
                buttoneWartoscZamowienia.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Wartość zamówienia");
                buttonNumerZamowienia.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Numer zamówienia");
                buttonSkrotZamowienia.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Skrót stolika");
                buttonNumerDzienny.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Numer dzienny");
                buttonNumerNaWynos.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Numer na wynos");
                buttoTypOtwarciaRachunku.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Typ otwarcia rachunku");
                buttonNumerStolika.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Numer stolika");
                // The key contains a double space, repeated in the slot-click handler, so both
                // copies have to stay in step for any lookup keyed on this text.
                buttonKtoPrzyjalZamowienie.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Kto  przyjął zamówienie");
                buttonAdresZamowienia.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Adres zamówienia");
                buttonCzasOdPrzyjeciaOstatniejPotrawy.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Czas od przyjęcia ostatniej potrawy");
                buttonCzasGotowosciDoWydania.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Czas gotowości do wydania");
                buttonCzasOdZabonowania.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Czas od zabonowania");
                buttonOpisRachunku.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Opis rachunku");

                buttonSSPNazwa.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Nazwa Stanowiska Sprzedaży");

              

            }
            catch (Exception ex)
            {
                try
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = "Błąd w fRachunek.WpiszNazwyDoKontrolek" }, ex, nameof(fRachunek) + "." + nameof(this.WpiszNazwyDoKontrolek) + "()");
                }
                catch  
                {

                }
            }

        }
        /// <summary>
        /// Applies the idle theme, meaning menu background tint and bottom-menu text colour, to
        /// every palette button, plus the gap colour of the grid. ButtonClick and
        /// OnFontConfigSubmitted reuse these same two colours to un-highlight a button, so changing
        /// them here alone would leave deselected buttons looking different.
        /// </summary>
        public override void Pokoloruj()
        {

            try
            {
                p_RecyclerView.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorPomiedzyPolamiWEdycjiRachunku;


                buttonCzasOtwarciaZamowienia.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                buttoneWartoscZamowienia.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                buttonNumerZamowienia.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                buttonSkrotZamowienia.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                buttonNumerDzienny.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                buttonNumerNaWynos.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                buttoTypOtwarciaRachunku.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                buttonNumerStolika.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                buttonKtoPrzyjalZamowienie.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                buttonAdresZamowienia.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                buttonCzasOdPrzyjeciaOstatniejPotrawy.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                buttonCzasGotowosciDoWydania.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                buttonCzasOdZabonowania.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                buttonOpisRachunku.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;

                buttonSSPNazwa.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;

                buttonCzasOtwarciaZamowienia.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                buttoneWartoscZamowienia.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                buttonNumerZamowienia.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                buttonSkrotZamowienia.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                buttonNumerDzienny.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                buttonNumerNaWynos.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                buttoTypOtwarciaRachunku.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                buttonNumerStolika.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                buttonKtoPrzyjalZamowienie.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                buttonAdresZamowienia.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                buttonCzasOdPrzyjeciaOstatniejPotrawy.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                buttonCzasGotowosciDoWydania.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                buttonCzasOdZabonowania.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                buttonOpisRachunku.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);

                buttonSSPNazwa.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
            }
            catch (Exception ex)
            {
                try
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = "Błąd w fRachunek.Pokoloruj" }, ex, nameof(fRachunek) + "." + nameof(this.Pokoloruj) + "()");
                }
                catch  
                {

                }
            }
        }

        /// <summary>
        /// Saves through the adapter, then confirms with a toast and clears CzySaZmiany. If the
        /// adapter is null, the toast is still shown and the flag still cleared. If the adapter's
        /// Zapisz throws, neither happens and the flag stays true.
        /// </summary>
        public void Zapisz()
        {
            try
            {
                if (ObiektAdaptera != null)
                {
                    ObiektAdaptera.Zapisz();
                }
                SelteNex.Pomocnicze.Pomocnicza.DisplayToast(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Pomyślnie zapisano schemat nagłówka rachunku"), Activity);
                CzySaZmiany = false;
            }
            catch (Exception ex)
            {
                try
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = "Błąd w fRachunek.Zapisz" }, ex, nameof(fRachunek) + "." + nameof(this.Zapisz) + "()");
                }
                catch  
                {

                }
            }
        }



        /// <summary>
        /// First step of assigning a field: remember and highlight the tapped palette button.
        /// Tapping the same button again resets its colours and highlights it again, so it stays
        /// selected. Tapping a different one moves the highlight.
        /// </summary>
        private void ButtonClick(object sender, EventArgs e)
        {
            try
            {
                // The handler only works inside ConfigAcivity, because it needs that activity's
                // ZaznaczonyPrzycisk state.
                ConfigAcivity ob_main = Activity as ConfigAcivity;
                if (ob_main == null)
                {
                    return;
                }

                if (ob_main.ZaznaczonyPrzycisk != null) //gdy jest zaznaczony przycisk przydzielajacy to blokujemy
                {
                    return;
                }

                #region Wyzeruj kolor button

                // Un-highlights the previously selected button first, so at most one palette
                // button shows the hover colours.
                if (buttonPomocniczy != null)
                {
                    buttonPomocniczy.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                    buttonPomocniczy.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                }
                #endregion

                buttonPomocniczy = null;
                // The cast yields null for any sender that is not an AppCompatButton, and the
                // method then stops with nothing selected.
                buttonPomocniczy = sender as AppCompatButton;
                if (buttonPomocniczy == null)
                {
                    return;
                }

                buttonPomocniczy.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorHoveru;
                buttonPomocniczy.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorNapisuHoveru);
                // Only selecting a button marks the screen as changed here, even though no slot
                // has been changed yet.
                CzySaZmiany = true;


            }
            catch (Exception ex)
            {
                try
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = "Błąd w fRachunek.ButtonClick" }, ex, nameof(fRachunek) + "." + nameof(this.ButtonClick) + "()");
                }
                catch  
                {

                }
            }
        }


        /// <summary>
        /// Handles a tap on a grid slot. A filled slot is cleared back to Brak and its palette
        /// button made fully opaque and enabled again. An empty slot, provided a palette button is
        /// selected, opens the font dialog, and the field is only written when the dialog submits.
        /// </summary>
        private void ObiektAdaptera_KlikniecieWObiekt(object sender, EventArgs e)
        {
            try
            {
                // Taps from any view other than a LinearLayoutCompat are ignored.
                if (sender is LinearLayoutCompat)
                {
                    byte pozycja;
                    LinearLayoutCompat pom = sender as LinearLayoutCompat;
                    if (pom == null)
                    {
                        return;
                    }

                    // The slot view's Tag holds its position as text. A Tag that does not parse as
                    // a byte, meaning non-numeric or outside 0 to 255, is ignored. A null Tag
                    // throws here and ends up in the catch below.
                    if (!byte.TryParse(pom.Tag.ToString(), out pozycja))
                    {
                        return;
                    }

                    // Matches the slot by PozycjaRachunku. If positions repeat, only the first
                    // match is affected, and a position missing from the list ends the handler.
                    var pozycja_ = (from y in DoWyslania
                                    where y.PozycjaRachunku == pozycja
                                    select y).FirstOrDefault();

                    if (pozycja_ == null)
                    { return; }

                    // Any field other than Brak means the slot is filled, so the tap clears it.
                    // Brak means the slot is free and the selected palette field may be placed
                    // there.
                    if (pozycja_.DefinicjaRachunku != EnumPozycjeRachunku.Brak)
                    {
                        CzySaZmiany = true; //byla czynnosc zminay

                        #region Zmiana koloru przycisku gdy jest przypisany

                        // Restores the palette button for the field being removed, so it looks and
                        // acts as available again. A field value with no case here is cleared
                        // without touching any button.
                        switch (pozycja_.DefinicjaRachunku)
                        {
                            case EnumPozycjeRachunku.CzasOdOtwarciaZamowienia:
                                buttonCzasOtwarciaZamowienia.Alpha = SelteNex.Pomocnicze.Pomocnicza.Nietransparentny;
                                buttonCzasOtwarciaZamowienia.Enabled = true;
                                break;
                            case EnumPozycjeRachunku.WartoscZamowienia:
                                buttoneWartoscZamowienia.Alpha = SelteNex.Pomocnicze.Pomocnicza.Nietransparentny;
                                buttoneWartoscZamowienia.Enabled = true;
                                break;
                            case EnumPozycjeRachunku.NumerZamowienia:
                                buttonNumerZamowienia.Alpha = SelteNex.Pomocnicze.Pomocnicza.Nietransparentny;
                                buttonNumerZamowienia.Enabled = true;
                                break;
                            case EnumPozycjeRachunku.SkrotStolika:
                                buttonSkrotZamowienia.Alpha = SelteNex.Pomocnicze.Pomocnicza.Nietransparentny;
                                buttonSkrotZamowienia.Enabled = true;
                                break;
                            case EnumPozycjeRachunku.NumerDzienny:
                                buttonNumerDzienny.Alpha = SelteNex.Pomocnicze.Pomocnicza.Nietransparentny;
                                buttonNumerDzienny.Enabled = true;
                                break;
                            case EnumPozycjeRachunku.NumerNaWynos:
                                buttonNumerNaWynos.Alpha = SelteNex.Pomocnicze.Pomocnicza.Nietransparentny;
                                buttonNumerNaWynos.Enabled = true;
                                break;
                            case EnumPozycjeRachunku.TypOtwarciaRachunku:
                                buttoTypOtwarciaRachunku.Alpha = SelteNex.Pomocnicze.Pomocnicza.Nietransparentny;
                                buttoTypOtwarciaRachunku.Enabled = true;
                                break;
                            case EnumPozycjeRachunku.NumerStolika:
                                buttonNumerStolika.Alpha = SelteNex.Pomocnicze.Pomocnicza.Nietransparentny;
                                buttonNumerStolika.Enabled = true;
                                break;
                            case EnumPozycjeRachunku.KtoPrzyjalZamowienie:
                                buttonKtoPrzyjalZamowienie.Alpha = SelteNex.Pomocnicze.Pomocnicza.Nietransparentny;
                                buttonKtoPrzyjalZamowienie.Enabled = true;
                                break;
                            case EnumPozycjeRachunku.AdresZamowienia:
                                buttonAdresZamowienia.Alpha = SelteNex.Pomocnicze.Pomocnicza.Nietransparentny;
                                buttonAdresZamowienia.Enabled = true;
                                break;
                            case EnumPozycjeRachunku.CzasOdPrzyjeciaOstatniejPotrawy:
                                buttonCzasOdPrzyjeciaOstatniejPotrawy.Alpha = SelteNex.Pomocnicze.Pomocnicza.Nietransparentny;
                                buttonCzasOdPrzyjeciaOstatniejPotrawy.Enabled = true;
                                break;
                            case EnumPozycjeRachunku.CzasGotowosciDoWydania:
                                buttonCzasGotowosciDoWydania.Alpha = SelteNex.Pomocnicze.Pomocnicza.Nietransparentny;
                                buttonCzasGotowosciDoWydania.Enabled = true;
                                break;
                            case EnumPozycjeRachunku.CzasOdZabonowania:
                                buttonCzasOdZabonowania.Alpha = SelteNex.Pomocnicze.Pomocnicza.Nietransparentny;
                                buttonCzasOdZabonowania.Enabled = true;
                                break;
                            case EnumPozycjeRachunku.OpisRachunku:
                                buttonOpisRachunku.Alpha = SelteNex.Pomocnicze.Pomocnicza.Nietransparentny;
                                buttonOpisRachunku.Enabled = true;
                                break;
                            case EnumPozycjeRachunku.SSP_Nazwa:
                                buttonSSPNazwa.Alpha = SelteNex.Pomocnicze.Pomocnicza.Nietransparentny;
                                buttonSSPNazwa.Enabled = true;
                                break;
                        }

                        #endregion Zmiana koloru przycisku gdy jest przypisany

                        // The field type is reset, but the preview text and font settings stay on
                        // the slot until the next OnFontConfigSubmitted overwrites them.
                        pozycja_.DefinicjaRachunku = EnumPozycjeRachunku.Brak;

                        // Pushes the changed list back so the grid redraws the cleared slot.
                        ObiektAdaptera.ZmienDane(DoWyslania);
                    }
                    else //wstaw nowy typ do listy
                    {
                        // An empty slot tapped with no palette button selected is ignored, so a
                        // selection must come first.
                        if (buttonPomocniczy == null)
                        {
                            return;
                        }

                        CzySaZmiany = true;

                        // Title text for the dialog, taken from the selected button's caption as
                        // shown on screen, which is already translated.
                        string textButtona = buttonPomocniczy.Text;
                        switch (pozycja_.DefinicjaRachunku)
                        {
                            case EnumPozycjeRachunku.CzasOdOtwarciaZamowienia:
                                textButtona = "Czas od otwarcia zamówienia";
                                break;
                            case EnumPozycjeRachunku.WartoscZamowienia:
                                textButtona = "Wartość zamówienia";
                                break;
                            case EnumPozycjeRachunku.NumerZamowienia:
                                textButtona = "Numer zamówienia";
                                break;
                            case EnumPozycjeRachunku.SkrotStolika:
                                textButtona = "Skrót stolika";
                                break;
                            case EnumPozycjeRachunku.NumerDzienny:
                                textButtona = "Numer dzienny";
                                break;
                            case EnumPozycjeRachunku.NumerNaWynos:
                                textButtona = "Numer na wynos";
                                break;
                            case EnumPozycjeRachunku.TypOtwarciaRachunku:
                                textButtona = "Typ otwarcia rachunku";
                                break;
                            case EnumPozycjeRachunku.NumerStolika:
                                textButtona = "Numer stolika";
                                break;
                            case EnumPozycjeRachunku.KtoPrzyjalZamowienie:
                                textButtona = "Kto  przyjął zamówienie";
                                break;
                            case EnumPozycjeRachunku.AdresZamowienia:
                                textButtona = "Adres zamówienia";
                                break;
                            case EnumPozycjeRachunku.CzasOdPrzyjeciaOstatniejPotrawy:
                                textButtona = "Czas od przyjęcia ostatniej potrawy";
                                break;
                            case EnumPozycjeRachunku.CzasGotowosciDoWydania:
                                textButtona = "Czas gotowości do wydania";
                                break;
                            case EnumPozycjeRachunku.CzasOdZabonowania:
                                textButtona = "Czas od zabonowania";
                                break;
                            case EnumPozycjeRachunku.OpisRachunku:
                                textButtona = "Opis rachunku";
                                break;
                            case EnumPozycjeRachunku.SSP_Nazwa:
                                textButtona = "Nazwa Stanowiska Sprzedaży";
                                break;
                        }

                        // Removes any dialog still registered under the same tag in the same
                        // transaction before showing a new one, so repeated taps do not stack
                        // dialogs. AddToBackStack lets the back button dismiss the dialog by
                        // popping this transaction.
                        FragmentManager manager = ParentFragmentManager;
                        FragmentTransaction transaction = manager.BeginTransaction();
                        Fragment tmp = manager.FindFragmentByTag("FontConfigDialog");
                        if (tmp != null)
                        {
                            transaction.Remove(tmp);
                        }

                        transaction.AddToBackStack(null);

                        // The slot's PozycjaRachunku goes into the dialog, and
                        // OnFontConfigSubmitted later finds the slot through its position
                        // argument. For example, tapping the empty slot at position 3 produces a
                        // title of the translated "Font dla" followed by the selected button's
                        // caption.
                        FontConfigFragment dialog = FontConfigFragment.NewInstance(pozycja_.PozycjaRachunku, NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Font dla") + " " + textButtona);
                        // The listener is set on the instance, not passed as an argument, so it
                        // has to be set again whenever a new dialog is created.
                        dialog.Listener = this;
                        dialog.Show(transaction, "FontConfigDialog");

                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = "Błąd w fRachunek.ObiektAdaptera_KlikniecieWObiekt" }, ex, nameof(fRachunek) + "." + nameof(this.ObiektAdaptera_KlikniecieWObiekt) + "()");
                }
                catch  
                {

                }
            }
        }

        /// <summary>
        /// Only calls the base class. View references held in this fragment's fields are not
        /// cleared here.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
        }

   
     

        /// <summary>
        /// Final step of assigning a field. The slot at position gets the field matching the
        /// selected button's Tag, a fixed sample preview text, and the chosen size, bold, underline
        /// and italic values. The selection is then cleared and the grid refreshed, so placing
        /// another field needs a new palette tap.
        /// </summary>
        public void OnFontConfigSubmitted(int position, int size, bool bold, bool underline, bool kursywa)
        {
            try
            {
                var poz_ = (from x in DoWyslania
                            where x.PozycjaRachunku == position
                            select x).FirstOrDefault();

                // Nothing happens when no slot has this position, when no palette button is
                // selected any more, or when size is negative. A size of 0 is accepted.
                if (poz_ == null)
                { return; }

                if (buttonPomocniczy == null)
                { return; }

                if (size < 0)
                { return; }

                // Keys must match the Tag strings set in PodepnijZdarzenia. A Tag with no case
                // leaves the field type and preview text unchanged, but the font values below are
                // still written.
                switch (buttonPomocniczy.Tag.ToString())
                {
                    case "buttonCzasOtwarciaZamowienia":
                        poz_.DefinicjaRachunku = EnumPozycjeRachunku.CzasOdOtwarciaZamowienia;
                        // TekstWyswietlany holds a fixed sample shown only in the editor grid. For
                        // example, a "buttoneWartoscZamowienia" tag makes the slot preview read
                        // 68.99.
                        poz_.TekstWyswietlany = "13";
                        break;
                    case "buttoneWartoscZamowienia":
                        poz_.DefinicjaRachunku = EnumPozycjeRachunku.WartoscZamowienia;
                        poz_.TekstWyswietlany = "68.99";
                        break;
                    case "buttonNumerZamowienia":
                        poz_.DefinicjaRachunku = EnumPozycjeRachunku.NumerZamowienia;
                        poz_.TekstWyswietlany = "1";
                        break;
                    case "Skrót stolika":
                        poz_.DefinicjaRachunku = EnumPozycjeRachunku.SkrotStolika;
                        poz_.TekstWyswietlany = "T. 12";
                        break;
                    case "Numer dzienny":
                        poz_.DefinicjaRachunku = EnumPozycjeRachunku.NumerDzienny;
                        poz_.TekstWyswietlany = "204";
                        break;
                    case "Numer na wynos":
                        poz_.DefinicjaRachunku = EnumPozycjeRachunku.NumerNaWynos;
                        poz_.TekstWyswietlany = "204";
                        break;
                    case "buttoTypOtwarciaRachunku":
                        poz_.DefinicjaRachunku = EnumPozycjeRachunku.TypOtwarciaRachunku;
                        // This sample goes through translation, unlike the other fixed samples in
                        // this switch.
                        poz_.TekstWyswietlany = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Na wynos");
                        break;
                    case "buttonNumerStolika":
                        poz_.DefinicjaRachunku = EnumPozycjeRachunku.NumerStolika;
                        poz_.TekstWyswietlany = "21";
                        break;
                    case "buttonKtoPrzyjalZamowienie":
                        poz_.DefinicjaRachunku = EnumPozycjeRachunku.KtoPrzyjalZamowienie;
                        poz_.TekstWyswietlany = "Marek";
                        break;
                    case "buttonAdresZamowienia":
                        poz_.DefinicjaRachunku = EnumPozycjeRachunku.AdresZamowienia;
                        poz_.TekstWyswietlany = "xxxxx xxx 12/2";
                        break;
                    case "buttonCzasOdPrzyjeciaOstatniejPotrawy":
                        poz_.DefinicjaRachunku = EnumPozycjeRachunku.CzasOdPrzyjeciaOstatniejPotrawy;
                        poz_.TekstWyswietlany = "10";
                        break;
                    case "buttonCzasGotowosciDoWydania":
                        poz_.DefinicjaRachunku = EnumPozycjeRachunku.CzasGotowosciDoWydania;
                        poz_.TekstWyswietlany = "12:59";
                        break;
                    case "buttonCzasOdZabonowania":
                        poz_.DefinicjaRachunku = EnumPozycjeRachunku.CzasOdZabonowania;
                        poz_.TekstWyswietlany = "12min";
                        break;
                    case "buttonOpisRachunku":
                        poz_.DefinicjaRachunku = EnumPozycjeRachunku.OpisRachunku;
                        poz_.TekstWyswietlany = "opis";
                        break;

                    case "buttonSSPNazwa":
                        poz_.DefinicjaRachunku = EnumPozycjeRachunku.SSP_Nazwa;
                        poz_.TekstWyswietlany = "Nazwa Stanowiska Sprzedaży";
                        break;
                }


                // Font attributes are stored for every submit, including a size of 0, because only
                // negative sizes were rejected above.
                poz_.CzyKursywa = kursywa;
                poz_.CzyPodkreslenie = underline;
                poz_.CzyPogrubienie = bold;
                poz_.WielkoscCzcionki = size;

                // Un-highlights the palette button with the same idle colours Pokoloruj uses, then
                // drops the selection.
                buttonPomocniczy.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                buttonPomocniczy.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                buttonPomocniczy = null;
                CzySaZmiany = true; //byla czynnosc zminay
                // Called last, so the adapter redraws with the new field, preview text and font
                // already in place.
                ObiektAdaptera.ZmienDane(DoWyslania);
            }
            catch (Exception ex)
            {
                try
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = "Błąd w fRachunek.OnFontConfigSubmitted" }, ex, nameof(fRachunek) + "." + nameof(this.OnFontConfigSubmitted) + "()");
                }
                catch  
                {

                }
            }
        }

        /// <summary>
        /// The new keyword hides the base Dispose instead of overriding it. A call through a
        /// reference typed as the base class therefore skips this method, although it only forwards
        /// to base.Dispose anyway.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
        }

    }
}
