/*
 * Builds the bill configuration screen. Tapping the Nagłówek or Lista entry opens or closes an
 * editing pane, tapping Składniki opens a dialog for component bold, italic and size, and a font
 * picker with a size box sets the display font. OnCreateView inflates the layout and then runs
 * ZnajdzObiekty, WpiszNazwy, Pokoloruj and PodepnijZdarzenia in that order, because each step uses
 * the views, Tag keys or ListaTextView set by the one before it. Panes are added to the activity's
 * fragment manager under fixed tags, which is how the click handlers and OnDestroyView find them
 * again. Choices are written to Biezace and saved as configuration lines through
 * ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using SelteNex.Pomocnicze;
using Android.Text.Style;

namespace SelteNex.Fragmenty
{
    /// <summary>
    /// Implements IDialogInterfaceOnCancelListener so the components dialog can report its
    /// cancellation to this fragment. Cancelling that dialog is the only point where the component
    /// font size is read back and saved.
    /// </summary>
    public class fKonfiguracjaRachunku : FragmentBazowy, IDialogInterfaceOnCancelListener
    {
        #region Pola
        #region Pole_Zmienne
        /// <summary>
        /// Title row. Pokoloruj gives it the hover colours, and it is never added to ListaTextView,
        /// so choosing an entry never dims it.
        /// </summary>
        AppCompatTextView textView_KonfiguracjaRachunekNazwa;
        /// <summary>
        /// Entry tagged "Nagłówek". Tapping it opens or closes the fRachunek pane that is kept
        /// under the tag RACHUNEKEDYCJA.
        /// </summary>
        AppCompatTextView textView_KonfiguracjaRachunek;
        /// <summary>
        /// Entry tagged "Lista". Tapping it opens or closes the fLinijkiRachunku pane that is kept
        /// under the tag RACHUNEKLISTAEDYCJA.
        /// </summary>
        AppCompatTextView textView_KonfiguracjaLinijka;
        /// <summary>
        /// Entry tagged "Suma rachunków". It is coloured and dimmed along with the other entries,
        /// but PodepnijZdarzenia attaches no click handler to it.
        /// </summary>
        AppCompatTextView textView_KonfiguracjaSuma;
        /// <summary>
        /// Entry tagged "Składniki". Tapping it opens the dialog built by KonfiguracjaSkladnikow
        /// instead of a pane.
        /// </summary>
        AppCompatTextView textView_KonfiguracjaSkladnikow;
        /// <summary>
        /// Outer frame. It gets a visible tint only under the HighContrast theme; under other
        /// themes it is transparent.
        /// </summary>
        FrameLayout FrameKonfiguracjaRachunku;
        ConstraintLayout ConstraintListaKonfiguracjiRachunku;
        LinearLayoutCompat LinearTekstIkonaDoKonfRachunku;
        ImageView IkonaDoTextView_NazwaKonfiguracjaRachunku;

        /// <summary>
        /// Root view inflated in OnCreateView. Every child lookup in ZnajdzObiekty goes through it,
        /// so it has to be set first.
        /// </summary>
        View Widok;

        /// <summary>
        /// Entries that TextView_Click resets to plain colours when another entry is chosen.
        /// Pokoloruj fills this list.
        /// </summary>
        List<AppCompatTextView> ListaTextView = new List<AppCompatTextView>();
        #endregion
        #region Pole_StalePolaDeklaracja
        /// <summary>
        /// Main container linearLayoutKonfRachGlowny. Its resource id is also the target the
        /// Nagłówek and Lista panes are added into.
        /// </summary>
        LinearLayoutCompat p_LinearLayout;

        /// <summary>
        /// Strip under the entries. It is shown while a pane is open and DoWyslania has entries,
        /// and it is hidden whenever a pane closes.
        /// </summary>
        RelativeLayout p_RelativeOdRecyclera;
        /// <summary>
        /// Its Count decides the strip's visibility when a pane opens. Above zero shows
        /// p_RelativeOdRecyclera; zero hides it.
        /// </summary>
        List<KonfiguracjaRachunku> DoWyslania = new List<KonfiguracjaRachunku>();
        /// <summary>
        /// Gets its LinearLayoutManager in ZnajdzObiekty. A RecyclerView lays out no rows until it
        /// has a layout manager.
        /// </summary>
        RecyclerView p_RecyclerView;
        RecyclerView.LayoutManager ObiektLayoutManagera;
        #endregion
        #region Pole_ZmienneKonfiguracja
        /// <summary>
        /// Size box for the display font. Its hint gives the range 8 to 32, and each edit updates
        /// PomocniczaDoWielkosciCzcionki through TIET_TextChanged.
        /// </summary>
        AppCompatEditText ETWielkoscCzcionki;
        /// <summary>
        /// Shows the chosen font name. It is filled from the saved line in WpiszNazwy or from the
        /// font list dialog, and its Text is what ZapiszCzcionke_Click saves.
        /// </summary>
        AppCompatTextView TVWybierzCzcionke;
        /// <summary>
        /// Single save button for both the font name and the font size. It is wired in WpiszNazwy
        /// rather than in PodepnijZdarzenia.
        /// </summary>
        AppCompatButton ZapsizCzcionke;
        /// <summary>
        /// Size waiting to be saved. It starts at Biezace.WielkoscCzcionki when the fragment object
        /// is created. TIET_TextChanged replaces it with a typed value from 8 to 32, or with
        /// Biezace.WielkoscCzcionki for any other value. ZapiszCzcionke_Click writes it.
        /// </summary>
        public int PomocniczaDoWielkosciCzcionki = Biezace.WielkoscCzcionki;
        #endregion
        #region Pole_ZmienneKonfiguracjaSkładników
        /// <summary>
        /// Most recently shown dialog, either the font list or the components dialog. Each new
        /// dialog replaces this reference, and FragmentKonfiguracjaRachunku_Click dismisses
        /// whatever it holds.
        /// </summary>
        AlertDialog Dialog;
        /// <summary>
        /// Bold and italic toggle buttons of the components dialog. They are kept as fields so
        /// ButtonSkladniki_Click can recolour the buttons of the dialog opened last.
        /// </summary>
        AppCompatButton button_Kursywa;
        AppCompatButton button_Pogrubienie;
        /// <summary>
        /// Size box of the components dialog. It is null until the dialog is first opened, and
        /// OnCancel treats null as nothing to save.
        /// </summary>
        AppCompatEditText WielkoscCzcionkiSkladnikow;
        /// <summary>
        /// Frames around the bold and italic buttons. They show on or off state only under
        /// HighContrast and are transparent otherwise.
        /// </summary>
        FrameLayout FrameLayout_Pogrubienie;
        FrameLayout FrameLayout_Kursywa;
        #endregion

        #region Pole_NaTablety
        /// <summary>
        /// The fragment's own peer handle, so that passing it as the cancel listener hands the Java
        /// side this fragment.
        /// </summary>
        public new nint Handle => base.Handle;
        #endregion
        #region Pole_Właściwości
        /// <summary>
        /// Support fragment manager of the hosting activity, or null while the fragment has no
        /// activity. The panes and the MENU fragment are looked up here rather than in a child
        /// manager, so tags are shared across the whole activity.
        /// </summary>
        private AndroidX.Fragment.App.FragmentManager FragmentManagerAktywnosci { get => this.Activity?.SupportFragmentManager; }
        #endregion
        #endregion

        #region Metody
        #region Metody_CyklZycia
        /// <summary>
        /// Ustawienie widoku i wywołanie metod.
        /// </summary>
        /// <param name="inflater"></param>
        /// <param name="container"></param>
        /// <param name="savedInstanceState"></param>
        /// <returns></returns>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // A failure anywhere in inflation or setup lands in the catch below, so the fragment
            // still returns a view.
            try
            {
                // attachToRoot is false because the fragment machinery adds the returned view to
                // the container itself.
                Widok = inflater.Inflate(Resource.Layout.FragmentKonfiguracjaRachunku, container, false);

                // Order matters. The next three steps use the fields found here. TextView_Click
                // also relies on the Tag keys set by WpiszNazwy and on the list built by
                // Pokoloruj.
                ZnajdzObiekty();
                WpiszNazwy();
                Pokoloruj();
                PodepnijZdarzenia();

                return Widok;
            }
            catch (System.Exception ex)
            {
                try
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = $"Błąd w {nameof(fKonfiguracjaRachunku)}.{nameof(OnCreateView)}" }, ex, $"{nameof(fKonfiguracjaRachunku)}.{nameof(OnCreateView)}()");
                }
                catch
                {
                    // zatrzymuje wszelkie wyjątki jakie mogą wygenerować się w obsłudze plików
                    // więc jak piszemy obsługę logowania, to musimy brać pod uwagę, że wystąpi wyjątek  w trakcie obsługi błędu
                }
                // Falls back to the base implementation's view after a failure. Fields assigned
                // before the exception stay set, and the rest stay null.
                return base.OnCreateView(inflater, container, savedInstanceState);
            }
        }

        #endregion

        #region Wyglad
        /// <summary>
        /// Znajduje obiekty na widoku
        /// </summary>
        public override void ZnajdzObiekty()
        {
            try
            {
                // FindViewById returns null for an id missing from the layout. A later method
                // touching that field then throws, and its own catch logs the exception.
                p_LinearLayout = Widok.FindViewById<LinearLayoutCompat>(Resource.Id.linearLayoutKonfRachGlowny);
                ConstraintListaKonfiguracjiRachunku = Widok.FindViewById<ConstraintLayout>(Resource.Id.constraintLayoutKonfiguracjiRach);
                textView_KonfiguracjaRachunekNazwa = Widok.FindViewById<AppCompatTextView>(Resource.Id.textViewKonfiguracjaRachNazwa);
                textView_KonfiguracjaRachunek = Widok.FindViewById<AppCompatTextView>(Resource.Id.textViewKonfiguracjaRach);
                textView_KonfiguracjaLinijka = Widok.FindViewById<AppCompatTextView>(Resource.Id.textViewKonfiguracjaLinijka);
                textView_KonfiguracjaSuma = Widok.FindViewById<AppCompatTextView>(Resource.Id.textViewKonfiguracjaSuma);
                textView_KonfiguracjaSkladnikow = Widok.FindViewById<AppCompatTextView>(Resource.Id.textViewKonfiguracjaSkładników);
                FrameKonfiguracjaRachunku = Widok.FindViewById<FrameLayout>(Resource.Id.frameKonfiguracjaRachunku);
                LinearTekstIkonaDoKonfRachunku = Widok.FindViewById<LinearLayoutCompat>(Resource.Id.linearLayoutIkonaTekstKCr);
                IkonaDoTextView_NazwaKonfiguracjaRachunku = Widok.FindViewById<ImageView>(Resource.Id.imageViewIkonaDoKonfiguracjaRachunku);

                // These font controls sit in the main layout, unlike the dialog controls, which
                // are looked up each time a dialog opens.
                ETWielkoscCzcionki = Widok.FindViewById<AppCompatEditText>(Resource.Id.editTextWielkoscCzcionki);
                ZapsizCzcionke = Widok.FindViewById<AppCompatButton>(Resource.Id.buttonAccOk);

                p_RelativeOdRecyclera = Widok.FindViewById<RelativeLayout>(Resource.Id.relativeOdRecyclera);
                p_RecyclerView = Widok.FindViewById<RecyclerView>(Resource.Id.RecyclerViewListaZapisanychRachunkow);
                TVWybierzCzcionke = Widok.FindViewById<AppCompatTextView>(Resource.Id.textViewWybierzCzcionke);

                // The activity serves as the context for the layout manager. The manager must be
                // attached before the RecyclerView can measure anything.
                ObiektLayoutManagera = new LinearLayoutManager(Activity);
                p_RecyclerView.SetLayoutManager(ObiektLayoutManagera);
            }
            catch (System.Exception ex)
            {
                try
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = $"Błąd w {nameof(fKonfiguracjaRachunku)}.{nameof(ZnajdzObiekty)}" }, ex, $"{nameof(fKonfiguracjaRachunku)}.{nameof(ZnajdzObiekty)}()");
                }
                catch
                {
                    // zatrzymuje wszelkie wyjątki jakie mogą wygenerować się w obsłudze plików
                    // więc jak piszemy obsługę logowania, to musimy brać pod uwagę, że wystąpi wyjątek  w trakcie obsługi błędu
                }
            }
        }
        /// <summary>
        /// Wpisuje nazwy z tłumaczeniem
        /// </summary>
        public override void WpiszNazwy()
        {
            try
            {
                // Each label shows translated text, while its Tag keeps the untranslated key.
                // TextView_Click and its dimming loop compare Tags, so they behave the same in
                // every language.
                textView_KonfiguracjaRachunekNazwa.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Konfiguracja Rachunku");
                textView_KonfiguracjaRachunek.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Nagłówek"); textView_KonfiguracjaRachunek.Tag = "Nagłówek";
                textView_KonfiguracjaLinijka.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Lista"); textView_KonfiguracjaLinijka.Tag = "Lista";
                textView_KonfiguracjaSuma.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Suma rachunków"); textView_KonfiguracjaSuma.Tag = "Suma rachunków";
                textView_KonfiguracjaSkladnikow.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Składniki"); textView_KonfiguracjaSkladnikow.Tag = "Składniki";

                // Hint shown while no font name is set, for example when the saved line is
                // missing.
                TVWybierzCzcionke.Hint = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Wybierz czcionkę");

                // Looks up the saved font name line by id. FirstOrDefault returns null when no
                // such line exists, and the box is then left empty.
                KonfiguracjaLinijka k = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Lista_LinijkiKonfiguracji().Where(x => x.Id == (byte)EnumDefinicjaLinijkiKonfiguracji.WyswietlanieWybranejCzcionki).FirstOrDefault();
                if (k != null)
                {
                    TVWybierzCzcionke.Text = k.Dane;
                }
                else
                {
                    TVWybierzCzcionke.Text = string.Empty;
                }
                // The Tag is set untranslated to match the "Wybierz czcionkę" case in
                // TextView_Click and the checks that skip highlighting for this entry.
                TVWybierzCzcionke.Tag = "Wybierz czcionkę";

                ZapsizCzcionke.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Zapisz czcionkę");
                // The save handler is attached here. The size box's TextChanged handler is
                // attached further down in this method.
                ZapsizCzcionke.Click += ZapiszCzcionke_Click;
                ETWielkoscCzcionki.Hint = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Wielkość czcionki : 8 - 32");

                // Saved size line. Dane stays the empty string when the line is missing, which the
                // conversion below rejects.
                KonfiguracjaLinijka KL = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Lista_LinijkiKonfiguracji().Where(x => x.Id == (byte)EnumDefinicjaLinijkiKonfiguracji.WielkocCzcionkiWyswietlania).FirstOrDefault();
                string Dane = string.Empty;
                if (KL != null)
                {
                    Dane = KL.Dane;
                }
                try
                {
                    // Convert.ToInt32 throws FormatException for an empty string or non-digits and
                    // returns 0 for null. Every value outside 8 to 32 therefore leaves the box
                    // empty. Examples: "14" shows 14, while "40", "abc" and "" show nothing.
                    int Res = System.Convert.ToInt32(Dane);
                    if (Res >= 8 && Res <= 32)
                    {
                        ETWielkoscCzcionki.Text = Dane;
                    }
                    else
                    {
                        ETWielkoscCzcionki.Text = string.Empty;
                    }
                }
                catch (System.Exception)
                {
                    ETWielkoscCzcionki.Text = string.Empty;
                }
                // Attached only after the initial Text has been written. Loading the saved size
                // therefore does not run TIET_TextChanged, and PomocniczaDoWielkosciCzcionki keeps
                // its starting value until the user edits the box.
                ETWielkoscCzcionki.TextChanged += TIET_TextChanged;
            }
            catch (System.Exception ex)
            {
                try
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = $"Błąd w {nameof(fKonfiguracjaRachunku)}.{nameof(WpiszNazwy)}" }, ex, $"{nameof(fKonfiguracjaRachunku)}.{nameof(WpiszNazwy)}()");
                }
                catch
                {
                    // zatrzymuje wszelkie wyjątki jakie mogą wygenerować się w obsłudze plików
                    // więc jak piszemy obsługę logowania, to musimy brać pod uwagę, że wystąpi wyjątek  w trakcie obsługi błędu
                }
            }
        }
        #region Pole_ZdarzeniaDialogCzcionki
        /// <summary>
        /// Zdarzenie wciśnięcia przycisku zapisu wybranej czcionki
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ZapiszCzcionke_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Both saved lines are read fresh on every click. Either may be null, and a null
                // line skips its part of the save.
                KonfiguracjaLinijka KLWielkoscCzcionki = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Lista_LinijkiKonfiguracji().Where(x => x.Id == (byte)EnumDefinicjaLinijkiKonfiguracji.WielkocCzcionkiWyswietlania).FirstOrDefault();
                KonfiguracjaLinijka KLCzcionka = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Lista_LinijkiKonfiguracji().Where(x => x.Id == ((byte)EnumDefinicjaLinijkiKonfiguracji.WyswietlanieWybranejCzcionki)).FirstOrDefault();
                // Records what was saved. The font part appends "1" and the size part appends "0",
                // always in that order, so the possible values are "", "1", "0" and "10".
                string zmiany = string.Empty;
                // Only a button sender goes on. Any other sender leaves without saving or showing
                // a toast.
                if (sender is AppCompatButton)
                {
                    // Nadanie wybranej czcionki
                    if (string.IsNullOrEmpty(TVWybierzCzcionke.Text) == false)
                    {
                        // Saves only when a font line exists and the shown name differs from the
                        // stored one. Choosing the font that is already saved changes nothing.
                        if (KLCzcionka != null && KLCzcionka.Dane != TVWybierzCzcionke.Text)
                        {
                            // Dane takes the raw shown text before the switch. The stored line
                            // therefore holds that text even when the switch maps it to Arial.
                            KLCzcionka.Dane = TVWybierzCzcionke.Text;
                            // Maps the name to EnumCzcionki for live use. Any name not listed here
                            // falls through to Arial. Example: "Open_Sans" sets Open_Sans, and an
                            // unlisted name sets Arial.
                            switch (KLCzcionka.Dane)
                            {
                                case "Archivo_Black":
                                    Biezace.BiezacaCzcionka = EnumCzcionki.Archivo_Black;
                                    break;
                                case "Alex":
                                    Biezace.BiezacaCzcionka = EnumCzcionki.Alex;
                                    break;
                                case "Open_Sans":
                                    Biezace.BiezacaCzcionka = EnumCzcionki.Open_Sans;
                                    break;
                                case "Arial":
                                default:
                                    Biezace.BiezacaCzcionka = EnumCzcionki.Arial;
                                    break;
                            }
                            zmiany += "1";
                            // The font line is saved after Biezace.BiezacaCzcionka has been set,
                            // with Dane already holding the new name.
                            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(KLCzcionka);
                        }
                    }

                    // Nadanie wielkości czcionki
                    if ((PomocniczaDoWielkosciCzcionki >= 8
                        && PomocniczaDoWielkosciCzcionki <= 32)
                        && KLWielkoscCzcionki != null
                        && KLWielkoscCzcionki.Dane != ETWielkoscCzcionki.Text
                        && KLWielkoscCzcionki.Dane != PomocniczaDoWielkosciCzcionki.ToString())
                    {
                        // The stored line, the saved preferences and Biezace.WielkoscCzcionki all
                        // take the pending value, in that order.
                        KLWielkoscCzcionki.Dane = PomocniczaDoWielkosciCzcionki.ToString();
                        ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(KLWielkoscCzcionki);
                        Biezace.WielkoscCzcionki = PomocniczaDoWielkosciCzcionki;
                        zmiany += "0";
                    }

                    // The toast and the pane refresh run only when something was saved. An empty
                    // zmiany shows the no-changes message and skips the refresh.
                    bool WyswietlToast = true;
                    if (zmiany == "0"
                        || zmiany == "1"
                        || zmiany == "10")
                    {
                        // RunOnUiThread posts the toast to the UI thread. The null-conditional
                        // skips the toast when the fragment has no activity.
                        this.Activity?.RunOnUiThread(() => SelteNex.Pomocnicze.Pomocnicza.DisplayToast(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Pomyślnie nadpisano czcionkę"), this.Activity));
                    }
                    else
                    {
                        this.Activity?.RunOnUiThread(() => SelteNex.Pomocnicze.Pomocnicza.DisplayToast(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Nie wprowadzono żadnych zmian"), this.Activity));
                        WyswietlToast = false;
                    }

                    // Asks any open pane to rebind its rows, so saved settings can appear without
                    // reopening the pane. Panes that are not open are skipped.
                    if (WyswietlToast == true)
                    {
                        FragmentManager FM = this.FragmentManagerAktywnosci;
                        if (FM != null)
                        {
                            // The as cast yields null both when the tag is missing and when it
                            // holds another fragment type. The check below treats either case as a
                            // closed pane.
                            fRachunek FragmentListyRachunku = FM.FindFragmentByTag("RACHUNEKEDYCJA") as fRachunek;
                            if (FragmentListyRachunku != null
                                && FragmentListyRachunku.ObiektAdaptera != null)
                            {
                                // NotifyDataSetChanged makes the adapter bind every visible row
                                // again. The adapter comes from the pane's own ObiektAdaptera
                                // field.
                                FragmentListyRachunku.ObiektAdaptera.NotifyDataSetChanged();
                            }
                            // Same refresh for the list pane, done independently, so either pane,
                            // both or none may be refreshed.
                            fLinijkiRachunku FragmentKonfiguracjiLinijek = FM.FindFragmentByTag("RACHUNEKLISTAEDYCJA") as fLinijkiRachunku;
                            if (FragmentKonfiguracjiLinijek != null
                                && FragmentKonfiguracjiLinijek.ObiektAdaptera != null)
                            {
                                FragmentKonfiguracjiLinijek.ObiektAdaptera.NotifyDataSetChanged();
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                try
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = $"Błąd w {nameof(fKonfiguracjaRachunku)}.{nameof(ZapiszCzcionke_Click)}" }, ex, $"{nameof(fKonfiguracjaRachunku)}.{nameof(ZapiszCzcionke_Click)}()");
                }
                catch
                {
                    // zatrzymuje wszelkie wyjątki jakie mogą wygenerować się w obsłudze plików
                    // więc jak piszemy obsługę logowania, to musimy brać pod uwagę, że wystąpi wyjątek  w trakcie obsługi błędu
                }
            }
        }
        /// <summary>
        /// Zdarzenie wpisania tekstu do edit tekstu wielkości czcionki
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TIET_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            try
            {
                // Only an AppCompatEditText sender is handled. In this file that is the size box
                // alone.
                if (sender is AppCompatEditText)
                {
                    AppCompatEditText EditTextWielkosc = sender as AppCompatEditText;

                    // Empty text returns without changes, so clearing the box keeps the last
                    // pending size. Example: typing 1 and then 6 first sees "1", which is out of
                    // range and resets pending to Biezace.WielkoscCzcionki, then "16", which sets
                    // 16.
                    if (string.IsNullOrEmpty(EditTextWielkosc.Text))
                    {
                        return;
                    }

                    try
                    {
                        // Non-digits throw FormatException and values beyond the int range throw
                        // OverflowException. Both cases, like values outside 8 to 32, reset the
                        // pending size to Biezace.WielkoscCzcionki.
                        int WielCzcionki = System.Convert.ToInt32(EditTextWielkosc.Text);
                        if (WielCzcionki >= 8 && WielCzcionki <= 32)
                        {
                            PomocniczaDoWielkosciCzcionki = WielCzcionki;
                        }
                        else
                        {
                            PomocniczaDoWielkosciCzcionki = Biezace.WielkoscCzcionki;
                        }
                    }
                    catch (System.Exception)
                    {
                        PomocniczaDoWielkosciCzcionki = Biezace.WielkoscCzcionki;
                    }
                }
            }
            catch (System.Exception ex)
            {
                try
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = $"Błąd w {nameof(fKonfiguracjaRachunku)}.{nameof(TIET_TextChanged)}" }, ex, $"{nameof(fKonfiguracjaRachunku)}.{nameof(TIET_TextChanged)}()");
                }
                catch
                {
                    // zatrzymuje wszelkie wyjątki jakie mogą wygenerować się w obsłudze plików
                    // więc jak piszemy obsługę logowania, to musimy brać pod uwagę, że wystąpi wyjątek  w trakcie obsługi błędu
                }
            }
        }
        #endregion
        /// <summary>
        /// Koloruje elementu
        /// </summary>
        public override void Pokoloruj()
        {
            try
            {
                // Colours come from Pomocnicza's theme properties. Selected states use the hover
                // variants and plain states use KolorMenu with KolorFontuMenuDolnego, the same
                // pairs TextView_Click switches between.
                ConstraintListaKonfiguracjiRachunku.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                p_LinearLayout.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;

                // The title always uses the hover colours, so it looks selected from the start.
                textView_KonfiguracjaRachunekNazwa.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorNapisuHoveru);
                textView_KonfiguracjaRachunekNazwa.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorHoveru;
                textView_KonfiguracjaRachunek.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                textView_KonfiguracjaRachunek.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                textView_KonfiguracjaLinijka.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                textView_KonfiguracjaLinijka.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                textView_KonfiguracjaSuma.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                textView_KonfiguracjaSuma.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                textView_KonfiguracjaSkladnikow.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                textView_KonfiguracjaSkladnikow.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;

                // Text and hint share one colour, so an empty font box is still readable.
                TVWybierzCzcionke.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                TVWybierzCzcionke.SetHintTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                TVWybierzCzcionke.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                ETWielkoscCzcionki.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                ETWielkoscCzcionki.SetHintTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                ETWielkoscCzcionki.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;

                // CompoundDrawableTintList tints the icons drawn beside each entry's text, so they
                // follow the theme.
                textView_KonfiguracjaRachunek.CompoundDrawableTintList = SelteNex.Pomocnicze.Pomocnicza.KolorIkonySpinnera;
                textView_KonfiguracjaLinijka.CompoundDrawableTintList = SelteNex.Pomocnicze.Pomocnicza.KolorIkonySpinnera;
                textView_KonfiguracjaSuma.CompoundDrawableTintList = SelteNex.Pomocnicze.Pomocnicza.KolorIkonySpinnera;
                textView_KonfiguracjaSkladnikow.CompoundDrawableTintList = SelteNex.Pomocnicze.Pomocnicza.KolorIkonySpinnera;
                TVWybierzCzcionke.CompoundDrawableTintList = SelteNex.Pomocnicze.Pomocnicza.KolorIkonySpinnera;

                // The save button uses the toolbar background colour rather than the menu colour
                // of the entries.
                ZapsizCzcionke.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorTlaToolbara;
                ZapsizCzcionke.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);

                LinearTekstIkonaDoKonfRachunku.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorHoveru;
                // SetColorFilter recolours the icon drawable of the ImageView.
                IkonaDoTextView_NazwaKonfiguracjaRachunku.SetColorFilter(Pomocnicze.Pomocnicza.KolorIkonySpinneraHoverC);

                p_RelativeOdRecyclera.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorPomiedzyPolamiWEdycjiRachunku;

                // Only HighContrast gives the outer frame a visible tint. Every other theme sets
                // it to transparent.
                if (Biezace.AktualnyMotyw == EnumMotywyAplikacji.HighContrast)
                {
                    FrameKonfiguracjaRachunku.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorTlaIkonek;
                }
                else
                {
                    FrameKonfiguracjaRachunku.BackgroundTintList = ColorStateList.ValueOf(Color.Transparent);
                }

                // Cleared first so a second call to Pokoloruj does not list an entry twice. The
                // title view is left out, so selection changes never dim it.
                ListaTextView.Clear();
                ListaTextView.Add(textView_KonfiguracjaRachunek);
                ListaTextView.Add(textView_KonfiguracjaLinijka);
                ListaTextView.Add(textView_KonfiguracjaSkladnikow);
                ListaTextView.Add(textView_KonfiguracjaSuma);
                ListaTextView.Add(TVWybierzCzcionke);
            }
            catch (System.Exception ex)
            {
                try
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = $"Błąd w {nameof(fKonfiguracjaRachunku)}.{nameof(Pokoloruj)}" }, ex, $"{nameof(fKonfiguracjaRachunku)}.{nameof(Pokoloruj)}()");
                }
                catch
                {
                    // zatrzymuje wszelkie wyjątki jakie mogą wygenerować się w obsłudze plików
                    // więc jak piszemy obsługę logowania, to musimy brać pod uwagę, że wystąpi wyjątek  w trakcie obsługi błędu
                }
            }
        }
        #endregion
        #region Metody_Wygląd
        /// <summary>
        /// Podpina zdarzenia odpowiednie dla tego fragmentu widoku
        /// </summary>
        public override void PodepnijZdarzenia()
        {
            try
            {
                // The four clickable entries share TextView_Click, which tells them apart by Tag.
                // Suma rachunków gets no handler here.
                textView_KonfiguracjaRachunek.Click += TextView_Click;
                textView_KonfiguracjaLinijka.Click += TextView_Click;
                textView_KonfiguracjaSkladnikow.Click += TextView_Click;
                TVWybierzCzcionke.Click += TextView_Click;
            }
            catch (System.Exception ex)
            {
                try
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = $"Błąd w {nameof(fKonfiguracjaRachunku)}.{nameof(PodepnijZdarzenia)}" }, ex, $"{nameof(fKonfiguracjaRachunku)}.{nameof(PodepnijZdarzenia)}()");
                }
                catch
                {
                    // zatrzymuje wszelkie wyjątki jakie mogą wygenerować się w obsłudze plików
                    // więc jak piszemy obsługę logowania, to musimy brać pod uwagę, że wystąpi wyjątek  w trakcie obsługi błędu
                }
            }
        }
        /// <summary>
        /// Przełączanie, pomiędzy textView ConfigRachunku()
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextView_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Returns unless the sender is an AppCompatTextView carrying a Tag. The Tag string
                // set in WpiszNazwy chooses the action.
                if (sender is AppCompatTextView == false)
                {
                    return;
                }

                AppCompatTextView TV = sender as AppCompatTextView;
                if (TV == null)
                {
                    return;
                }
                if (TV.Tag == null)
                {
                    return;
                }

                // Untranslated key, compared below against "Składniki", "Nagłówek", "Lista" and
                // "Wybierz czcionkę".
                string TAG = TV.Tag.ToString();

                // Blokowanie zdarzenia na czas wykonywania operacji
                TV.Click -= TextView_Click;
                // Składniki only opens the components dialog and attaches the handler again. It
                // skips the highlighting, pane switching and dimming further down.
                if (TAG == "Składniki")
                {
                    KonfiguracjaSkladnikow();
                    TV.Click += TextView_Click;
                    return;
                }
                else
                {
                    // The font picker entry is not highlighted because it opens a dialog rather
                    // than a pane. Other entries are highlighted now, and the switch below may
                    // reset them when their pane closes.
                    if (TAG != "Wybierz czcionkę")
                    {
                        TV.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorHoveru;
                        TV.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorNapisuHoveru);
                        TV.CompoundDrawableTintList = SelteNex.Pomocnicze.Pomocnicza.KolorIkonySpinneraHover;
                        TV.PaintFlags = SelteNex.Pomocnicze.Pomocnicza.PaintFlagsToChangingText | PaintFlags.UnderlineText;
                    }

                    // Próba znalezienia Fragmentu Konfugiracji Głównej.
                    fKonfiguracja FMMdl = null;
                    // The MENU fragment owns the header text p_TekstUstawien. A failed lookup
                    // leaves FMMdl null, which only skips the header updates.
                    try
                    {
                        FragmentManager FM = this.FragmentManagerAktywnosci;
                        if (FM != null)
                        {
                            FMMdl = FM.FindFragmentByTag("MENU") as fKonfiguracja;
                        }
                    }
                    catch (System.Exception)
                    {
                    }

                    // Znalezienie i switch do zastępowania właściwego Fragmentu widoku
                    try
                    {
                        FragmentManager FM = this.FragmentManagerAktywnosci;
                        if (FM == null)
                        {
                            return;
                        }
                        // The transactions below call Commit, which schedules the change rather
                        // than applying it at once.
                        Fragment FList = null;
                        Fragment FKonf = null;
                        switch (TAG)
                        {
                            // Toggle. The list pane is removed first so both panes are not open
                            // together. Then an open header pane is removed and the entry returns
                            // to plain colours, or a new fRachunek is added under RACHUNEKEDYCJA
                            // and the entry stays highlighted.
                            case "Nagłówek":
                                FList = FM.FindFragmentByTag("RACHUNEKLISTAEDYCJA");
                                if (FList != null)
                                {
                                    FM.BeginTransaction().Remove(FList).Commit();
                                }

                                FKonf = FM.FindFragmentByTag("RACHUNEKEDYCJA");
                                if (FKonf != null)
                                {
                                    FM.BeginTransaction().Remove(FKonf).Commit();

                                    // Undoes the highlight applied before the switch, because this
                                    // tap closed the pane.
                                    TV.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                                    TV.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                                    TV.CompoundDrawableTintList = SelteNex.Pomocnicze.Pomocnicza.KolorIkonySpinnera;
                                    TV.PaintFlags = SelteNex.Pomocnicze.Pomocnicza.PaintFlagsToChangingText;

                                    // Closing a pane hides the strip and restores the plain header
                                    // text.
                                    p_RelativeOdRecyclera.Visibility = ViewStates.Invisible;
                                    if (FMMdl != null)
                                    {
                                        FMMdl.p_TekstUstawien.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Konfiguracja");
                                    }
                                }
                                else
                                {
                                    // The pane goes into linearLayoutKonfRachGlowny inside this
                                    // fragment's view but through the activity's manager. That is
                                    // why OnDestroyView removes it explicitly.
                                    FM.BeginTransaction().Add(Resource.Id.linearLayoutKonfRachGlowny, new fRachunek(), "RACHUNEKEDYCJA").Commit();

                                    TV.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorHoveru;
                                    TV.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorNapisuHoveru);
                                    TV.CompoundDrawableTintList = SelteNex.Pomocnicze.Pomocnicza.KolorIkonySpinneraHover;
                                    TV.PaintFlags = SelteNex.Pomocnicze.Pomocnicza.PaintFlagsToChangingText | PaintFlags.UnderlineText;
                                    // Example: an empty DoWyslania gives Invisible, and one or
                                    // more entries give Visible.
                                    if (DoWyslania.Count > 0)
                                    {
                                        p_RelativeOdRecyclera.Visibility = ViewStates.Visible;
                                    }
                                    else
                                    {
                                        p_RelativeOdRecyclera.Visibility = ViewStates.Invisible;
                                    }
                                    if (FMMdl != null)
                                    {
                                        // While a pane is open, the header asks the user to
                                        // confirm in order to save changes.
                                        FMMdl.p_TekstUstawien.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Konfiguracja - Kliknij \"ZATWIERDŹ\", by zapisać zmiany.");
                                    }
                                }

                                break;
                            // Mirror of the Nagłówek case with the tags swapped. The header pane
                            // is closed first, then the list pane is toggled.
                            case "Lista":
                                FKonf = FM.FindFragmentByTag("RACHUNEKEDYCJA");
                                if (FKonf != null)
                                {
                                    FM.BeginTransaction().Remove(FKonf).Commit();
                                }

                                FList = FM.FindFragmentByTag("RACHUNEKLISTAEDYCJA");
                                if (FList != null)
                                {
                                    FM.BeginTransaction().Remove(FList).Commit();

                                    TV.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                                    TV.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                                    TV.CompoundDrawableTintList = SelteNex.Pomocnicze.Pomocnicza.KolorIkonySpinnera;
                                    TV.PaintFlags = SelteNex.Pomocnicze.Pomocnicza.PaintFlagsToChangingText;

                                    p_RelativeOdRecyclera.Visibility = ViewStates.Invisible;
                                    if (FMMdl != null)
                                    {
                                        FMMdl.p_TekstUstawien.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Konfiguracja");
                                    }
                                }
                                else
                                {
                                    // FList is reused to hold the new pane, which is added under
                                    // RACHUNEKLISTAEDYCJA.
                                    FList = new fLinijkiRachunku();
                                    FM.BeginTransaction().Add(Resource.Id.linearLayoutKonfRachGlowny, FList, "RACHUNEKLISTAEDYCJA").Commit();

                                    TV.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorHoveru;
                                    TV.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorNapisuHoveru);
                                    TV.CompoundDrawableTintList = SelteNex.Pomocnicze.Pomocnicza.KolorIkonySpinneraHover;
                                    TV.PaintFlags = SelteNex.Pomocnicze.Pomocnicza.PaintFlagsToChangingText | PaintFlags.UnderlineText;
                                    if (DoWyslania.Count > 0)
                                    {
                                        p_RelativeOdRecyclera.Visibility = ViewStates.Visible;
                                    }
                                    else
                                    {
                                        p_RelativeOdRecyclera.Visibility = ViewStates.Invisible;
                                    }
                                    if (FMMdl != null)
                                    {
                                        FMMdl.p_TekstUstawien.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Konfiguracja - Kliknij \"ZATWIERDŹ\", by zapisać zmiany.");
                                    }
                                }

                                break;
                            case "Wybierz czcionkę":
                                // Font picker. A new dialog is built on every tap. Nothing opens
                                // without an activity or a layout inflater.
                                if (this.Activity != null)
                                {
                                    AlertDialog.Builder builder = new AlertDialog.Builder(this.Activity);
                                    LayoutInflater Inflater = (LayoutInflater)this.Activity.GetSystemService(Context.LayoutInflaterService);

                                    if (Inflater != null)
                                    {
                                        // Inflated with a null parent because the dialog supplies
                                        // its own container through SetView.
                                        View AndroidWiwok = Inflater.Inflate(Resource.Layout.FCustDialogo, null);

                                        // This local p_LinearLayout hides the field of the same
                                        // name only inside this block, so the field still points
                                        // at the main container.
                                        LinearLayoutCompat p_LinearLayout = AndroidWiwok.FindViewById<LinearLayoutCompat>(Resource.Id.LinearCustDlgConstruct);
                                        AppCompatTextView TextView_Arial = AndroidWiwok.FindViewById<AppCompatTextView>(Resource.Id.textView_Arial);
                                        AppCompatTextView TextView_Archivo = AndroidWiwok.FindViewById<AppCompatTextView>(Resource.Id.textView_Archivo);
                                        AppCompatTextView TextView_Alex = AndroidWiwok.FindViewById<AppCompatTextView>(Resource.Id.textView_Alex);
                                        AppCompatTextView TextView_Open_Sans = AndroidWiwok.FindViewById<AppCompatTextView>(Resource.Id.textView_Open_Sans);
                                        AppCompatTextView TextView_Asapflex = AndroidWiwok.FindViewById<AppCompatTextView>(Resource.Id.textView_Asapflex);

                                        // Each view is null-checked on its own. A missing view
                                        // stays uncoloured and is skipped by the loop below.
                                        if (p_LinearLayout != null)
                                        {
                                            p_LinearLayout.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorTlaCalosciCST;
                                        }

                                        if (TextView_Arial != null)
                                        {
                                            TextView_Arial.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                                            TextView_Arial.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                                        }

                                        if (TextView_Archivo != null)
                                        {
                                            TextView_Archivo.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                                            TextView_Archivo.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                                        }

                                        if (TextView_Alex != null)
                                        {
                                            TextView_Alex.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                                            TextView_Alex.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                                        }

                                        if (TextView_Open_Sans != null)
                                        {
                                            TextView_Open_Sans.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                                            TextView_Open_Sans.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                                        }

                                        if (TextView_Asapflex != null)
                                        {
                                            TextView_Asapflex.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                                            TextView_Asapflex.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                                        }

                                        // The order of this list pairs each view with the enum
                                        // name at the same index.
                                        List<AppCompatTextView> ListaTwFontow = new List<AppCompatTextView>();
                                        ListaTwFontow.Add(TextView_Arial);
                                        ListaTwFontow.Add(TextView_Archivo);
                                        ListaTwFontow.Add(TextView_Alex);
                                        ListaTwFontow.Add(TextView_Open_Sans);
                                        ListaTwFontow.Add(TextView_Asapflex);

                                        // GetNames returns the EnumCzcionki names ordered by
                                        // value. Each name becomes both the text and the Tag of a
                                        // view, and it is the text ZapiszCzcionke_Click later maps
                                        // in its switch.
                                        List<string> doWykorzystania = System.Enum.GetNames(typeof(EnumCzcionki)).ToList();

                                        // Stops at the shorter of the two lists. Extra names get
                                        // no view, and extra views keep their layout state.
                                        // Example: with four names, the first four views are
                                        // filled and the Asapflex view is untouched.
                                        for (byte h = 0; h < doWykorzystania.Count && h < ListaTwFontow.Count; h++)
                                        {
                                            AppCompatTextView TV_ZCzcionka = ListaTwFontow.ElementAt(h);
                                            if (TV_ZCzcionka != null)
                                            {
                                                TV_ZCzcionka.Text = doWykorzystania.ElementAt(h);
                                                TV_ZCzcionka.Tag = doWykorzystania.ElementAt(h);
                                                TV_ZCzcionka.Visibility = ViewStates.Visible;
                                                // Tapping a name copies it into TVWybierzCzcionke
                                                // and closes the dialog. Saving still needs the save
                                                // button.
                                                TV_ZCzcionka.Click += FragmentKonfiguracjaRachunku_Click;
                                            }
                                        }


                                        builder.SetView(AndroidWiwok);
                                        // Stored in this.Dialog so
                                        // FragmentKonfiguracjaRachunku_Click can dismiss it. No
                                        // cancel listener is set on this dialog, so cancelling it
                                        // does not run OnCancel.
                                        this.Dialog = builder.Create();
                                        this.Dialog.SetCancelable(true);
                                        this.Dialog.Show();
                                    }
                                }
                                break;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        try
                        {
                            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = $"Błąd w {nameof(fKonfiguracjaRachunku)}.{nameof(TextView_Click)} (switch)" }, ex, $"{nameof(fKonfiguracjaRachunku)}.{nameof(TextView_Click)}()");
                        }
                        catch
                        {
                            // zatrzymuje wszelkie wyjątki jakie mogą wygenerować się w obsłudze plików
                            // więc jak piszemy obsługę logowania, to musimy brać pod uwagę, że wystąpi wyjątek  w trakcie obsługi błędu
                        }
                    }

                    // Wygaszenie pozostałych textView
                    if (TAG != "Wybierz czcionkę")
                    {
                        // Dims every other listed entry. Example: tapping Lista leaves only Lista
                        // highlighted. Closing the Nagłówek pane leaves none highlighted, because
                        // its own colours were already reset in the switch.
                        foreach (AppCompatTextView Tekst in ListaTextView)
                        {
                            if (Tekst.Tag != null && Tekst.Tag.ToString() != TAG)
                            {
                                Tekst.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                                Tekst.SetTextColor(SelteNex.Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                                Tekst.CompoundDrawableTintList = SelteNex.Pomocnicze.Pomocnicza.KolorIkonySpinnera;
                                Tekst.PaintFlags = SelteNex.Pomocnicze.Pomocnicza.PaintFlagsToChangingText;
                            }
                        }
                    }
                }

                // Przywrócenie zdarzenia po wykonaniu operacji
                TV.Click += TextView_Click;
            }
            catch (System.Exception ex)
            {
                try
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = $"Błąd w {nameof(fKonfiguracjaRachunku)}.{nameof(TextView_Click)}" }, ex, $"{nameof(fKonfiguracjaRachunku)}.{nameof(TextView_Click)}()");
                }
                catch
                {
                    // zatrzymuje wszelkie wyjątki jakie mogą wygenerować się w obsłudze plików
                    // więc jak piszemy obsługę logowania, to musimy brać pod uwagę, że wystąpi wyjątek  w trakcie obsługi błędu
                }
            }
        }
        /// <summary>
        /// Wywołuje dialog konfiguracji wyboru grubości, kursywy
        /// oraz wielkości czcionki dla składików rachunku
        /// </summary>
        public void KonfiguracjaSkladnikow()
        {
            try
            {
                // Tworzenie dialogu
                AlertDialog.Builder builder = new AlertDialog.Builder(this.Activity);
                // Without an inflater the method leaves before anything is shown.
                LayoutInflater Inflater = (LayoutInflater)this.Activity.GetSystemService(Context.LayoutInflaterService);
                if (Inflater == null)
                {
                    return;
                }
                // Inflated with a null parent, and every view is null-checked before use, so a
                // layout missing a view still opens the dialog.
                View AndroidWiwok = Inflater.Inflate(Resource.Layout.FDialogCzcionkaKonfiguarcjaSkladnikow, null);

                FrameLayout FrameDialogKonfiguracjaSkladnikow = AndroidWiwok.FindViewById<FrameLayout>(Resource.Id.frameDCKS);
                LinearLayoutCompat linearLayoutWCKSRodzina = AndroidWiwok.FindViewById<LinearLayoutCompat>(Resource.Id.linearLayoutWCKSRodzina);
                AppCompatTextView textViewWKCSWielkoscCzcionkiNazwa = AndroidWiwok.FindViewById<AppCompatTextView>(Resource.Id.textViewWKCSWielkoscCzcionkiNazwa);
                // These lookups fill fields rather than locals, so ButtonSkladniki_Click and
                // OnCancel work on this dialog's views. Opening the dialog again replaces them.
                WielkoscCzcionkiSkladnikow = AndroidWiwok.FindViewById<AppCompatEditText>(Resource.Id.editTextWKCSWielkoscCzcionki);
                FrameLayout_Pogrubienie = AndroidWiwok.FindViewById<FrameLayout>(Resource.Id.FrameLayoutFDUstawienia_Pogrubienie);
                FrameLayout_Kursywa = AndroidWiwok.FindViewById<FrameLayout>(Resource.Id.FrameLayoutFDUstawienia_Kursywa);
                button_Pogrubienie = AndroidWiwok.FindViewById<AppCompatButton>(Resource.Id.buttonFDUstawienia_Pogrubienie);
                button_Kursywa = AndroidWiwok.FindViewById<AppCompatButton>(Resource.Id.buttonFDUstawienia_Kursywa);

                if (linearLayoutWCKSRodzina != null)
                {
                    linearLayoutWCKSRodzina.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorTlaCalosciCST;
                }
                if (textViewWKCSWielkoscCzcionkiNazwa != null)
                {
                    textViewWKCSWielkoscCzcionkiNazwa.SetTextColor(Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                    textViewWKCSWielkoscCzcionkiNazwa.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                }
                if (WielkoscCzcionkiSkladnikow != null)
                {
                    WielkoscCzcionkiSkladnikow.SetTextColor(Pomocnicze.Pomocnicza.KolorFontuMenuDolnego);
                    WielkoscCzcionkiSkladnikow.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                }

                // The Tag values are the keys ButtonSkladniki_Click switches on. Handlers are
                // attached to freshly inflated buttons, so a single opening gives each button one
                // handler.
                if (button_Pogrubienie != null)
                {
                    button_Pogrubienie.Tag = "Pogrubienie";
                    button_Pogrubienie.Click += ButtonSkladniki_Click;

                    // Initial colours follow the current flag: on uses the hover colours and off
                    // uses the plain ones, the same pair ButtonSkladniki_Click switches between.
                    if (Biezace.CzyPogrubioneSkladniki == true)
                    {
                        button_Pogrubienie.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorHoveru;
                        button_Pogrubienie.CompoundDrawableTintList = SelteNex.Pomocnicze.Pomocnicza.KolorIkonySpinneraHover;
                    }
                    else
                    {
                        button_Pogrubienie.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                        button_Pogrubienie.CompoundDrawableTintList = SelteNex.Pomocnicze.Pomocnicza.KolorIkonySpinnera;
                    }
                }

                if (button_Kursywa != null)
                {
                    button_Kursywa.Tag = "Kursywa";
                    button_Kursywa.Click += ButtonSkladniki_Click;

                    if (Biezace.CzyKursywaSkladnikow == true)
                    {
                        button_Kursywa.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorHoveru;
                        button_Kursywa.CompoundDrawableTintList = SelteNex.Pomocnicze.Pomocnicza.KolorIkonySpinneraHover;
                    }
                    else
                    {
                        button_Kursywa.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                        button_Kursywa.CompoundDrawableTintList = SelteNex.Pomocnicze.Pomocnicza.KolorIkonySpinnera;
                    }
                }

                // Under HighContrast the frames also carry the on or off tint, and the outer frame
                // gets a visible colour. Other themes make all three frames transparent.
                if (Biezace.AktualnyMotyw == EnumMotywyAplikacji.HighContrast)
                {
                    if (Biezace.CzyKursywaSkladnikow == true)
                    {
                        if (FrameLayout_Kursywa != null)
                        {
                            FrameLayout_Kursywa.BackgroundTintList = Pomocnicze.Pomocnicza.KolorIkonySpinneraHover;
                        }
                    }
                    else
                    {
                        if (FrameLayout_Kursywa != null)
                        {
                            FrameLayout_Kursywa.BackgroundTintList = Pomocnicze.Pomocnicza.KolorIkonySpinnera;
                        }
                    }
                    if (Biezace.CzyPogrubioneSkladniki == true)
                    {
                        if (FrameLayout_Pogrubienie != null)
                        {
                            FrameLayout_Pogrubienie.BackgroundTintList = Pomocnicze.Pomocnicza.KolorIkonySpinneraHover;
                        }
                    }
                    else
                    {
                        if (FrameLayout_Pogrubienie != null)
                        {
                            FrameLayout_Pogrubienie.BackgroundTintList = Pomocnicze.Pomocnicza.KolorIkonySpinnera;
                        }
                    }
                    if (FrameDialogKonfiguracjaSkladnikow != null)
                    {
                        FrameDialogKonfiguracjaSkladnikow.BackgroundTintList = Pomocnicze.Pomocnicza.KolorIkonySpinnera;
                    }
                }
                else
                {
                    if (FrameLayout_Pogrubienie != null)
                    {
                        FrameLayout_Pogrubienie.BackgroundTintList = ColorStateList.ValueOf(Color.Transparent);
                    }
                    if (FrameLayout_Kursywa != null)
                    {
                        FrameLayout_Kursywa.BackgroundTintList = ColorStateList.ValueOf(Color.Transparent);
                    }
                    if (FrameDialogKonfiguracjaSkladnikow != null)
                    {
                        FrameDialogKonfiguracjaSkladnikow.BackgroundTintList = ColorStateList.ValueOf(Color.Transparent);
                    }
                }

                if (textViewWKCSWielkoscCzcionkiNazwa != null)
                {
                    textViewWKCSWielkoscCzcionkiNazwa.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("WIELKOŚĆ");
                }
                if (WielkoscCzcionkiSkladnikow != null)
                {
                    // Shows the live component size. The edited value is read back only in
                    // OnCancel.
                    WielkoscCzcionkiSkladnikow.Text = Biezace.WielkoscCzcionkiSkladnikow.ToString();
                    WielkoscCzcionkiSkladnikow.Hint = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Wybierz czcionkę");

                }

                builder.SetView(AndroidWiwok);
                this.Dialog = builder.Create();
                // Passing this registers the fragment itself as the cancel listener. OnCancel runs
                // when the dialog is cancelled, for example with the back button, but not when it
                // is dismissed.
                Dialog.SetOnCancelListener(this);
                Dialog.SetCancelable(true);
                if (this.Dialog.Window != null)
                {
                    // Replaces the window's default background with a transparent one, so only the
                    // inflated layout is drawn.
                    Dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                }
                Dialog.Show();
            }
            catch (System.Exception ex)
            {
                try
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = $"Błąd w {nameof(fKonfiguracjaRachunku)}.{nameof(KonfiguracjaSkladnikow)}" }, ex, $"{nameof(fKonfiguracjaRachunku)}.{nameof(KonfiguracjaSkladnikow)}()");
                }
                catch
                {
                    // zatrzymuje wszelkie wyjątki jakie mogą wygenerować się w obsłudze plików
                    // więc jak piszemy obsługę logowania, to musimy brać pod uwagę, że wystąpi wyjątek  w trakcie obsługi błędu
                }
            }
        }
        /// <summary>
        /// Zdarzenia kliknięcia w przycisk 
        /// zmiany pogrubienia lub kursywy
        /// czcionki składników
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ButtonSkladniki_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Same guards as TextView_Click: the sender must be an AppCompatButton carrying a
                // Tag.
                if (sender is AppCompatButton == false)
                {
                    return;
                }

                AppCompatButton CurrentButton = sender as AppCompatButton;
                if (CurrentButton == null)
                {
                    return;
                }
                if (CurrentButton.Tag == null)
                {
                    return;
                }

                // Each case flips one flag, recolours its button, and under HighContrast its
                // frame, then saves at once. A toggle therefore persists no matter how the dialog
                // closes.
                switch (CurrentButton.Tag.ToString())
                {
                    case "Pogrubienie":
                        // Pogrubienie czcionki
                        Biezace.CzyPogrubioneSkladniki = !Biezace.CzyPogrubioneSkladniki;

                        // bool.ToString gives "True" or "False", which is the text saved in the
                        // configuration line after this branch.
                        if (Biezace.CzyPogrubioneSkladniki == true)
                        {
                            if (button_Pogrubienie != null)
                            {
                                button_Pogrubienie.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorHoveru;
                                button_Pogrubienie.CompoundDrawableTintList = SelteNex.Pomocnicze.Pomocnicza.KolorIkonySpinneraHover;
                            }
                            if (Biezace.AktualnyMotyw == EnumMotywyAplikacji.HighContrast)
                            {
                                if (FrameLayout_Pogrubienie != null)
                                {
                                    FrameLayout_Pogrubienie.BackgroundTintList = Pomocnicze.Pomocnicza.KolorIkonySpinneraHover;
                                }
                            }
                        }
                        else
                        {
                            if (button_Pogrubienie != null)
                            {
                                button_Pogrubienie.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                                button_Pogrubienie.CompoundDrawableTintList = SelteNex.Pomocnicze.Pomocnicza.KolorIkonySpinnera;
                            }
                            if (Biezace.AktualnyMotyw == EnumMotywyAplikacji.HighContrast)
                            {
                                if (FrameLayout_Pogrubienie != null)
                                {
                                    FrameLayout_Pogrubienie.BackgroundTintList = Pomocnicze.Pomocnicza.KolorIkonySpinnera;
                                }
                            }
                        }
                        // Linijka konfiguracji Pogrubionego tekstu
                        ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyPogrubioneSkladniki, Biezace.CzyPogrubioneSkladniki.ToString()));
                        break;
                    // Same sequence as the bold case, applied to the italic flag, button and
                    // frame.
                    case "Kursywa":
                        // Kursywa czcionki
                        Biezace.CzyKursywaSkladnikow = !Biezace.CzyKursywaSkladnikow;

                        // The italic line is also saved as "True" or "False" once the colours are
                        // updated.
                        if (Biezace.CzyKursywaSkladnikow == true)
                        {
                            if (button_Kursywa != null)
                            {
                                button_Kursywa.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorHoveru;
                                button_Kursywa.CompoundDrawableTintList = SelteNex.Pomocnicze.Pomocnicza.KolorIkonySpinneraHover;
                            }
                            if (Biezace.AktualnyMotyw == EnumMotywyAplikacji.HighContrast)
                            {
                                if (FrameLayout_Kursywa != null)
                                {
                                    FrameLayout_Kursywa.BackgroundTintList = Pomocnicze.Pomocnicza.KolorIkonySpinneraHover;
                                }
                            }
                        }
                        else
                        {
                            if (button_Kursywa != null)
                            {
                                button_Kursywa.BackgroundTintList = SelteNex.Pomocnicze.Pomocnicza.KolorMenu;
                                button_Kursywa.CompoundDrawableTintList = SelteNex.Pomocnicze.Pomocnicza.KolorIkonySpinnera;
                            }
                            if (Biezace.AktualnyMotyw == EnumMotywyAplikacji.HighContrast)
                            {
                                if (FrameLayout_Kursywa != null)
                                {
                                    FrameLayout_Kursywa.BackgroundTintList = Pomocnicze.Pomocnicza.KolorIkonySpinnera;
                                }
                            }
                        }
                        // Linijka konfiguracji Kursywy tekstu
                        ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyKursywaSkladnikow, Biezace.CzyKursywaSkladnikow.ToString()));
                        break;
                }
            }
            catch (System.Exception ex)
            {
                try
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = $"Błąd w {nameof(fKonfiguracjaRachunku)}.{nameof(ButtonSkladniki_Click)}" }, ex, $"{nameof(fKonfiguracjaRachunku)}.{nameof(ButtonSkladniki_Click)}()");
                }
                catch
                {
                    // zatrzymuje wszelkie wyjątki jakie mogą wygenerować się w obsłudze plików
                    // więc jak piszemy obsługę logowania, to musimy brać pod uwagę, że wystąpi wyjątek  w trakcie obsługi błędu
                }
            }
        }
        /// <summary>
        /// Zdarzenie zapisujące wielkość czcionki
        /// składników.
        /// </summary>
        /// <param name="dialog"></param>
        public void OnCancel(Android.Content.IDialogInterface dialog)
        {
            try
            {
                // Null until the components dialog has been opened at least once.
                if (WielkoscCzcionkiSkladnikow == null)
                {
                    return;
                }

                // Example: "16" is saved as 16. "abc" or an empty box fails to parse, becomes 0
                // and then 12. "-5" also becomes 12. There is no upper bound, so "90" is saved as
                // 90.
                if (int.TryParse(WielkoscCzcionkiSkladnikow.Text, out int PomocniczaRozmiarCzcionki) == false)
                {
                    PomocniczaRozmiarCzcionki = 0;
                }
                Biezace.WielkoscCzcionkiSkladnikow = PomocniczaRozmiarCzcionki;

                // Zero or below falls back to 12, so a saved component size is always positive.
                if (Biezace.WielkoscCzcionkiSkladnikow <= 0)
                {
                    Biezace.WielkoscCzcionkiSkladnikow = 12;
                }

                // The saved line takes the corrected value already stored in Biezace.
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.WielkoscCzcionkiSkladnikow, Biezace.WielkoscCzcionkiSkladnikow.ToString()));
            }
            catch (System.Exception ex)
            {
                try
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = $"Błąd w {nameof(fKonfiguracjaRachunku)}.{nameof(OnCancel)}" }, ex, $"{nameof(fKonfiguracjaRachunku)}.{nameof(OnCancel)}()");
                }
                catch
                {
                    // zatrzymuje wszelkie wyjątki jakie mogą wygenerować się w obsłudze plików
                    // więc jak piszemy obsługę logowania, to musimy brać pod uwagę, że wystąpi wyjątek  w trakcie obsługi błędu
                }
            }
        }
        /// <summary>
        /// Zdarzenie wybrania rodziny czcionek.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FragmentKonfiguracjaRachunku_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Only copies the picked name into TVWybierzCzcionke. ZapiszCzcionke_Click saves
                // it later.
                if (sender != null
                    && sender is AppCompatTextView)
                {
                    AppCompatTextView atv = sender as AppCompatTextView;
                    if (atv != null)
                    {
                        TVWybierzCzcionke.Text = atv.Text;
                    }
                }
                // Dismiss closes the dialog without cancelling it, so no cancel listener is
                // called.
                if (this.Dialog != null)
                {
                    this.Dialog.Dismiss();
                }
            }
            catch (System.Exception ex)
            {
                try
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = $"Błąd w {nameof(fKonfiguracjaRachunku)}.{nameof(FragmentKonfiguracjaRachunku_Click)}" }, ex, $"{nameof(fKonfiguracjaRachunku)}.{nameof(FragmentKonfiguracjaRachunku_Click)}()");
                }
                catch
                {
                    // zatrzymuje wszelkie wyjątki jakie mogą wygenerować się w obsłudze plików
                    // więc jak piszemy obsługę logowania, to musimy brać pod uwagę, że wystąpi wyjątek  w trakcie obsługi błędu
                }
            }
        }
        #endregion
        #region Metody_Dispose
        /// <summary>
        /// Usuwa fragmenty edycji rachunku i przywraca nazwę widoku konfiguracji
        /// </summary>
        public override void OnDestroyView()
        {
            // Usunięcie fragmentów budujących dolną część Widoku konfiguracji rachunku
            try
            {
                // The panes live in the activity's fragment manager, so they are not removed
                // together with this view. Each is removed here by its tag.
                FragmentManager FM = this.FragmentManagerAktywnosci;
                if (FM != null)
                {
                    Fragment FKonf = FM.FindFragmentByTag("RACHUNEKEDYCJA");
                    if (FKonf != null)
                    {
                        FM.BeginTransaction().Remove(FKonf).Commit();
                    }
                    Fragment FList = FM.FindFragmentByTag("RACHUNEKLISTAEDYCJA");
                    if (FList != null)
                    {
                        FM.BeginTransaction().Remove(FList).Commit();
                    }
                }
            }
            catch (System.Exception ex)
            {
                try
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = $"Błąd w {nameof(fKonfiguracjaRachunku)}.{nameof(OnDestroyView)} (usun fragmenty)" }, ex, $"{nameof(fKonfiguracjaRachunku)}.{nameof(OnDestroyView)}()");
                }
                catch
                {
                    // zatrzymuje wszelkie wyjątki jakie mogą wygenerować się w obsłudze plików
                    // więc jak piszemy obsługę logowania, to musimy brać pod uwagę, że wystąpi wyjątek  w trakcie obsługi błędu
                }
            }
            // Zmiana nazwy głownej w górnej części Widoku Konfiguracji
            try
            {
                // Separate try, so the header text is restored even when removing the panes
                // failed.
                FragmentManager FM = this.FragmentManagerAktywnosci;
                if (FM != null)
                {
                    fKonfiguracja FMMdl = FM.FindFragmentByTag("MENU") as fKonfiguracja;
                    if (FMMdl != null)
                    {
                        FMMdl.p_TekstUstawien.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Konfiguracja");
                    }
                }
            }
            catch (System.Exception ex)
            {
                try
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = $"Błąd w {nameof(fKonfiguracjaRachunku)}.{nameof(OnDestroyView)} (MENU)" }, ex, $"{nameof(fKonfiguracjaRachunku)}.{nameof(OnDestroyView)}()");
                }
                catch
                {
                    // zatrzymuje wszelkie wyjątki jakie mogą wygenerować się w obsłudze plików
                    // więc jak piszemy obsługę logowania, to musimy brać pod uwagę, że wystąpi wyjątek  w trakcie obsługi błędu
                }
            }

            // The base call runs last, after both cleanups, whatever exceptions they caught.
            base.OnDestroyView();
        }
        /// <summary>
        /// Dispose()
        /// </summary>
        public void Dispose()
        { }
        #endregion
        #endregion
    }
}
