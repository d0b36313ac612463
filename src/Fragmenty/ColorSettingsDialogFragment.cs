/*
 * Shows a settings dialog where the user picks four colours (default, second, third and line
 * highlight), two switch times in minutes and a colour-change mode. OnCreateView loads the current
 * values from the shared configuration and from the static Biezace and Pomocnicza fields. Tapping
 * a swatch stores it in selectedTextView and opens a palette dialog, and WybranyKolor paints the
 * chosen colour onto that swatch. Nothing is saved while the user is picking. BtnOk_Click reads
 * the colours back from the swatch backgrounds, writes every value to configuration and to the
 * static fields, clears the configuration cache and reports 1 to the listener. BtnCancel_Click
 * saves nothing and reports 2.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using SelteNex.Pomocnicze;
using System;
using System.Collections.Generic;
using static Java.Util.Jar.Attributes;

namespace SelteNex.Fragmenty
{
    /// <summary>
    /// All view fields are assigned in OnCreateView, so the click handlers below assume it has
    /// already run.
    /// </summary>
    public class ColorSettingsDialogFragment : AndroidX.Fragment.App.DialogFragment
    {
        /// <summary>
        /// Callback for the host. In this class OnColorSelected receives 1 after a successful save
        /// and 2 on cancel, so the argument is a result code rather than a colour.
        /// </summary>
        public interface IColorSettingsListener
        {
            void OnColorSelected(int selectedColor);
        }

        /// <summary>
        /// Palette dialog from the latest ColorPicker call, kept so that WybranyKolor can dismiss
        /// it after a pick.
        /// </summary>
        private AlertDialog DialogColor;

        /// <summary>
        /// Optional; when it is null the dialog still saves or closes but notifies no one.
        /// </summary>
        public IColorSettingsListener Listener { get; set; }

        Spinner TypeSpinner;
        TextView defaultColorLabel, secondColorLabel, thirdColorLabel, lineHighlightColorLabel,POJakimCzasieDrugi,POJakimCzasieTrzeci;
        EditText secondColorTime, thirdColorTime;
        /// <summary>
        /// selectedTextView is the swatch whose palette is open: OpenColorPicker sets it before
        /// showing the palette, and WybranyKolor paints it.
        /// </summary>
        TextView KolorPodswietleniaLinijki, TrzeciKolor, DrugiKolor, PierwszyKolor, selectedTextView;
        Button btnOk, btnCancel;

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
        }

        /// <summary>
        /// Builds the form and fills it from the current settings; the spinner's item order here is
        /// the contract that both mode switches in this class rely on.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.color_settings_dialog, container, false);

            TypeSpinner = view.FindViewById<Spinner>(Resource.Id.typeSpinner);
            // Entries are translated for display but the selection is handled by position (0 to
            // 4), so reordering or inserting an entry must be mirrored in the switch below and in
            // BtnOk_Click.
            List<String> SpinnerLista = new List<String>();
            SpinnerLista.Add(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Stały kolor rachunków"));
            SpinnerLista.Add(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Od dodania rachunku"));
            SpinnerLista.Add(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Do wydania rachunku"));
            SpinnerLista.Add(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Od zabonowania najstarszej niewydanej pozycji"));
            SpinnerLista.Add(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Od zabonowania najnowszej niewydanej pozycji"));

            // Uses the fragment's Context, which exists only while the fragment is attached.
            ArrayAdapter spinnerAdapter = new ArrayAdapter<String>(Context, Resource.Layout.support_simple_spinner_dropdown_item, SpinnerLista);
            spinnerAdapter.SetDropDownViewResource(Resource.Layout.support_simple_spinner_dropdown_item);
            TypeSpinner.Adapter = spinnerAdapter;

            btnOk = view.FindViewById<Button>(Resource.Id.btnOk);
            btnCancel = view.FindViewById<Button>(Resource.Id.btnCancel);

            btnOk.Click += BtnOk_Click;
            btnCancel.Click += BtnCancel_Click;

            btnOk.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("OK");
            btnCancel.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Anuluj");

            defaultColorLabel = view.FindViewById<TextView>(Resource.Id.defaultColorLabel);
            defaultColorLabel.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Domyślny kolor rachunku:");

            secondColorLabel = view.FindViewById<TextView>(Resource.Id.secondColorLabel);
            secondColorLabel.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Drugi kolor rachunku");

            thirdColorLabel = view.FindViewById<TextView>(Resource.Id.thirdColorLabel);
            thirdColorLabel.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Trzeci kolor rachunku");

            lineHighlightColorLabel = view.FindViewById<TextView>(Resource.Id.lineHighlightColorLabel);
            lineHighlightColorLabel.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Kolor podświetlenia linijki");

            POJakimCzasieDrugi = view.FindViewById<TextView>(Resource.Id.POJakimCzaiseDrugiKolorRachunku);
            POJakimCzasieDrugi.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Po jakim czasie drugi kolor (min)"); 

            POJakimCzasieTrzeci = view.FindViewById<TextView>(Resource.Id.POJakimCzaiseTrzeciKolorRachunku);
            POJakimCzasieTrzeci.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Po jakim czasie trzeci kolor (min)");

            secondColorTime = view.FindViewById<EditText>(Resource.Id.secondColorTime);
            thirdColorTime = view.FindViewById<EditText>(Resource.Id.thirdColorTime);
            KolorPodswietleniaLinijki = view.FindViewById<TextView>(Resource.Id.KolorPodswietleniaLinijki);
            TrzeciKolor = view.FindViewById<TextView>(Resource.Id.TrzeciKolor);
            DrugiKolor = view.FindViewById<TextView>(Resource.Id.DrugiKolor);
            PierwszyKolor = view.FindViewById<TextView>(Resource.Id.PierwszyKolor);

            // Every swatch opens the same palette; the lambda only tells it which swatch should
            // receive the chosen colour.
            PierwszyKolor.Click += (sender, e) =>
            {
                OpenColorPicker(PierwszyKolor);
            };

            DrugiKolor.Click += (sender, e) =>
            {
                OpenColorPicker(DrugiKolor);
            };

            TrzeciKolor.Click += (sender, e) =>
            {
                OpenColorPicker(TrzeciKolor);
            };

            KolorPodswietleniaLinijki.Click += (sender, e) =>
            {
                OpenColorPicker(KolorPodswietleniaLinijki);
            };

            // Makes the spinner and both minute fields focusable and clickable in touch mode, so
            // they can take input inside the dialog window.
            TypeSpinner.Focusable = true;
            TypeSpinner.FocusableInTouchMode = true;
            TypeSpinner.Clickable = true;

            secondColorTime.Focusable = true;
            secondColorTime.FocusableInTouchMode = true;
            secondColorTime.Clickable = true;

            thirdColorTime.Clickable = true;
            thirdColorTime.Focusable = true;
            thirdColorTime.FocusableInTouchMode = true;

            // Text colours come from the in-memory Pomocnicza values; the background tints set
            // just below are replaced by the configuration reads in the next region.
            PierwszyKolor.SetTextColor(Pomocnicza.DomyslnyKolorRachunkuC);
            DrugiKolor.SetTextColor(Pomocnicza.DrugiKolorRachunkuC);
            TrzeciKolor.SetTextColor(Pomocnicza.TrzeciKolorRachunkuC);
            KolorPodswietleniaLinijki.SetTextColor(Pomocnicza.KolorPodswietleniaLinijki);

            PierwszyKolor.BackgroundTintList = Pomocnicza.DomyslnyKolorRachunku;
            DrugiKolor.BackgroundTintList = Pomocnicza.DrugiKolorRachunku;
            TrzeciKolor.BackgroundTintList = Pomocnicza.TrzeciKolorRachunku;
            KolorPodswietleniaLinijki.BackgroundTintList = Pomocnicza.KolorPodswietleniaLinijki;

            #region WczytajKolory
            string kolorKonfiguracji = string.Empty;
            Android.Graphics.Color backgroundColor = Android.Graphics.Color.White;

            // Holds the lock on the shared configuration list for all four reads, so they are
            // serialised against any other code that locks the same list.
            lock (ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.ListaKonfiguracjaOgolnej)
            {

                // If the stored string is missing or malformed, ParseColor throws and the swatch
                // falls back to white instead of the whole dialog failing.
                kolorKonfiguracji = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.DomyslnyKolorRachunku);
                try
                {
                    backgroundColor = Android.Graphics.Color.ParseColor(kolorKonfiguracji);
                }
                catch
                {
                    backgroundColor = Android.Graphics.Color.White;
                }

                PierwszyKolor.BackgroundTintList = ColorStateList.ValueOf(backgroundColor);
                // Both the tint and the background are set. BtnOk_Click later casts Background to
                // ColorDrawable, which works because SetBackgroundColor installs or updates a
                // ColorDrawable.
                PierwszyKolor.SetBackgroundColor(backgroundColor);

                kolorKonfiguracji = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.DrugiKolorRachunku);
                try
                {
                    backgroundColor = Android.Graphics.Color.ParseColor(kolorKonfiguracji);
                }
                catch
                {
                    backgroundColor = Android.Graphics.Color.White;
                }

                DrugiKolor.BackgroundTintList = ColorStateList.ValueOf(backgroundColor);
                DrugiKolor.SetBackgroundColor(backgroundColor);

                kolorKonfiguracji = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.TrzeciKolorRachunku);
                try
                {
                    backgroundColor = Android.Graphics.Color.ParseColor(kolorKonfiguracji);
                }
                catch
                {
                    backgroundColor = Android.Graphics.Color.White;
                }

                TrzeciKolor.BackgroundTintList = ColorStateList.ValueOf(backgroundColor);
                TrzeciKolor.SetBackgroundColor(backgroundColor);

                // The highlight colour is read under the KolorPodkresleniaLinijki key, and
                // BtnOk_Click saves it under the same key.
                kolorKonfiguracji = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.KolorPodkresleniaLinijki);
                try
                {
                    backgroundColor = Android.Graphics.Color.ParseColor(kolorKonfiguracji);
                }
                catch
                {
                    backgroundColor = Android.Graphics.Color.White;
                }

                KolorPodswietleniaLinijki.BackgroundTintList = ColorStateList.ValueOf(backgroundColor);
                KolorPodswietleniaLinijki.SetBackgroundColor(backgroundColor);
            }

            #endregion

            // A value of 0 counts as unset and shows the defaults, so a stored 0 displays as "10"
            // for the second colour and "20" for the third.
            secondColorTime.Text = Biezace.CzasDrugiKolorRachunku != 0 ? Biezace.CzasDrugiKolorRachunku.ToString() : "10";
            thirdColorTime.Text = Biezace.CzasTrzeciKolorRachunku != 0 ? Biezace.CzasTrzeciKolorRachunku.ToString() : "20";

            // Maps the current mode to its spinner position; it must stay the inverse of the
            // SelectedItemId switch in BtnOk_Click.
            switch (Biezace.JakZmieniamyRachunki)
            {
                case EnumPoCzymZmieniamyRachunki.PoCzasieOdDodaniaRachunku:
                    TypeSpinner.SetSelection(1);
                    break;

                case EnumPoCzymZmieniamyRachunki.DoWydaniaRachunku:
                    TypeSpinner.SetSelection(2);
                    break;

                case EnumPoCzymZmieniamyRachunki.PoCzasieOdZabonowaniaNajstarszejNiewydanejLinijki:
                    TypeSpinner.SetSelection(3);
                    break;

                case EnumPoCzymZmieniamyRachunki.PoCzasieOdZabonowaniaNajnowszejNiewydanejLinijki:
                    TypeSpinner.SetSelection(4);
                    break;



                // StalyKolorRachunkow and any value not listed above select position 0.
                default:
                    TypeSpinner.SetSelection(0);
                    break;
            }

            return view;
        }


        /// <summary>
        /// Closes without saving, so any colours picked in this session are discarded; the listener
        /// gets 2.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            if (Listener != null)
                Listener.OnColorSelected(2);

            Dismiss();
        }

        /// <summary>
        /// Saves in a fixed order: the four colours, the two times, then the mode, each written to
        /// configuration and then mirrored into the static fields. The cache is cleared and the
        /// listener notified only after all of them succeed.
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            string czas2 = this.secondColorTime.Text;
            string czas3 = this.thirdColorTime.Text;
            // The casts depend on OnCreateView or WybranyKolor having called SetBackgroundColor.
            // For example, R=255, G=128, B=0 gives "#FF8000", which is lowered to "#ff8000".
            string KolorSW = ColorToHex(((ColorDrawable)PierwszyKolor.Background).Color).ToLower();
            string KolorDrugi = ColorToHex(((ColorDrawable)DrugiKolor.Background).Color).ToLower();
            string KolorTrzeci = ColorToHex(((ColorDrawable)TrzeciKolor.Background).Color).ToLower();
            string KolorPodswietlenia = ColorToHex(((ColorDrawable)KolorPodswietleniaLinijki.Background).Color).ToLower();

            // If any step throws, the lines saved before it stay saved, the cache is not cleared,
            // the listener is not called and the dialog stays open.
            try
            {
                //Kolor domyslny
                KonfiguracjaLinijka LKDomyslny = new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.DomyslnyKolorRachunku, KolorSW);
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(LKDomyslny);
                Pomocnicza.DomyslnyKolorRachunkuC = Android.Graphics.Color.ParseColor(KolorSW);
                Pomocnicza.DomyslnyKolorRachunku = ColorStateList.ValueOf(Pomocnicza.DomyslnyKolorRachunkuC);

                //Kolor drugi
                KonfiguracjaLinijka LKDrugi = new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.DrugiKolorRachunku, KolorDrugi);
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(LKDrugi);
                Pomocnicza.DrugiKolorRachunkuC = Android.Graphics.Color.ParseColor(KolorDrugi);
                Pomocnicza.DrugiKolorRachunku = ColorStateList.ValueOf(Pomocnicza.DrugiKolorRachunkuC);

                //Kolor trzeci
                KonfiguracjaLinijka LKTrzeci = new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.TrzeciKolorRachunku, KolorTrzeci);
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(LKTrzeci);
                Pomocnicza.TrzeciKolorRachunkuC = Android.Graphics.Color.ParseColor(KolorTrzeci);
                Pomocnicza.TrzeciKolorRachunku = ColorStateList.ValueOf(Pomocnicza.TrzeciKolorRachunkuC);

                //Kolor podswietlenia linijki
                KonfiguracjaLinijka LKPodswietlenia = new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.KolorPodkresleniaLinijki, KolorPodswietlenia);
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(LKPodswietlenia);
                // Only a ColorStateList is kept for the highlight; unlike the other three colours
                // it has no separate int field.
                Pomocnicza.KolorPodswietleniaLinijki = ColorStateList.ValueOf(Android.Graphics.Color.ParseColor(KolorPodswietlenia));

                //Czas drugiego koloru
                KonfiguracjaLinijka LCz2 = new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.CzasDrugiKolorRachunku, czas2);
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(LCz2);
                Biezace.CzasDrugiKolorRachunku = int.TryParse(czas2, out int minuty2) ? minuty2 : 0;

                //Czas trzeciego koloru
                KonfiguracjaLinijka LCz3 = new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.CzasTrzeciKolorRachunku, czas3);
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(LCz3);
                Biezace.CzasTrzeciKolorRachunku = int.TryParse(czas3, out int minuty3) ? minuty3 : 0;

                //Wybrany typ
                int typWybranegoKoloru = 0;
                // For an ArrayAdapter the item id equals the position, so this switch reads the
                // position: selecting the third entry gives 2 and DoWydaniaRachunku.
                switch (TypeSpinner.SelectedItemId)
                {
                    case 0:
                    default:
                        Biezace.JakZmieniamyRachunki = EnumPoCzymZmieniamyRachunki.StalyKolorRachunkow;
                        typWybranegoKoloru = 0;
                        break;

                    case 1:
                        Biezace.JakZmieniamyRachunki = EnumPoCzymZmieniamyRachunki.PoCzasieOdDodaniaRachunku;
                        typWybranegoKoloru = 1;
                        break;

                    case 2:
                        Biezace.JakZmieniamyRachunki = EnumPoCzymZmieniamyRachunki.DoWydaniaRachunku;
                        typWybranegoKoloru = 2;
                        break;

                    case 3:
                        Biezace.JakZmieniamyRachunki = EnumPoCzymZmieniamyRachunki.PoCzasieOdZabonowaniaNajstarszejNiewydanejLinijki;
                        typWybranegoKoloru = 3;
                        break;

                    case 4:
                        Biezace.JakZmieniamyRachunki = EnumPoCzymZmieniamyRachunki.PoCzasieOdZabonowaniaNajnowszejNiewydanejLinijki;
                        typWybranegoKoloru = 4;
                        break;
                }

                // The mode is persisted as its position digit, "0" to "4", matching the switch
                // above.
                KonfiguracjaLinijka LKtypWybranegoKoloru = new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.TypWybranegoKoloru, typWybranegoKoloru.ToString());
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(LKtypWybranegoKoloru);

                //Wymuszenie zaladowania ustawien od nowa
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.WyczyscListyKonfiguracji();

                // Runs after the cache is cleared, so a listener that reads configuration again
                // gets the new values.
                if (Listener != null)
                    Listener.OnColorSelected(1);
            }
            catch (Exception ex)
            {
                // The error is shown as a short toast and the method returns early, which leaves
                // the dialog open for another attempt.
                Android.Widget.Toast.MakeText(Context, "Error saving configuration: " + ex.Message, Android.Widget.ToastLength.Short).Show();
                return;
            }

            Dismiss();
        }

        /// <summary>
        /// Keeps only red, green and blue as two uppercase hex digits each and drops alpha, so a
        /// translucent swatch is saved as opaque.
        /// </summary>
        private string ColorToHex(Android.Graphics.Color color)
        {
            return $"#{color.R:X2}{color.G:X2}{color.B:X2}";
        }

        /// <summary>
        /// The target must be recorded before the palette opens, because WybranyKolor only receives
        /// the pressed button.
        /// </summary>
        private void OpenColorPicker(TextView textView)
        {
            selectedTextView = textView;
            ColorPicker();
        }


        /// <summary>
        /// Each call inflates a fresh palette view and creates a new AlertDialog, so click handlers
        /// never pile up on reused buttons; DialogColor always points to the newest one.
        /// </summary>
        public void ColorPicker()
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(Activity);
            View ColorPickerView = ((LayoutInflater)Activity.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.activity_kolory_edycja, null);

            // Holds 31 button ids grouped by palette row; every id must exist in
            // activity_kolory_edycja, because FindViewById is used without a null check.
            var kolory = new int[]
            {
                /* Pierwszy wiersz */
                Resource.Id.btnC0,
                Resource.Id.btnC2,
                Resource.Id.btnC3,
                Resource.Id.btnC4,
                Resource.Id.btnC5,
                Resource.Id.btnC6,
                Resource.Id.btnC7,
                Resource.Id.btnC8,
                Resource.Id.btnC9,

                /* Drugi wiersz */
                Resource.Id.btnC1,
                Resource.Id.btnC10,
                Resource.Id.btnC11,
                Resource.Id.btnC12,
                Resource.Id.btnC13,
                Resource.Id.btnC14,
                Resource.Id.btnC15,
                Resource.Id.btnC16,
                Resource.Id.btnC17,
                Resource.Id.btnC18,
                Resource.Id.btnC19,

                /* Trzeci wiersz */
                Resource.Id.btnC20,
                Resource.Id.btnC21,
                Resource.Id.btnC22,
                Resource.Id.btnC23,
                Resource.Id.btnC24,
                Resource.Id.btnC25,
                Resource.Id.btnC26,
                Resource.Id.btnC27,
                Resource.Id.btnC28,
                Resource.Id.btnC29,
                Resource.Id.btnC30
            };

            foreach (var id in kolory)
            {
                ColorPickerView.FindViewById<AndroidX.AppCompat.Widget.AppCompatButton>(id).Click += WybranyKolor;
            }


            alert.SetView(ColorPickerView);
            DialogColor = alert.Create();
            
            // Back or an outside tap closes the palette and leaves the swatch unchanged.
            DialogColor.SetCancelable(true);
            DialogColor.Show();
        }

        /// <summary>
        /// Palette button handler: repaints the swatch in selectedTextView and closes the palette.
        /// The choice stays on screen only until OK saves it.
        /// </summary>
        private void WybranyKolor(object sender, EventArgs e)
        {
            var btn = sender as AndroidX.AppCompat.Widget.AppCompatButton;

            if(btn is not null)
            {
                // Each palette button carries its colour as text in its Tag, which is trimmed and
                // parsed with the same ParseColor used when loading configuration.
                Android.Graphics.Color photoColor = Android.Graphics.Color.ParseColor(btn.Tag.ToString().Trim());

                selectedTextView.BackgroundTintList = ColorStateList.ValueOf(photoColor);
                selectedTextView.SetBackgroundColor(photoColor);

                // Closing the palette here returns the user to the settings form with the new
                // swatch colour visible.
                DialogColor.Dismiss();
            }
           
        }
    }
}
