/*
 * Runs the configuration screen. OnCreate stops the worker thread, wires five bottom-menu buttons
 * and opens fKonfiguracja under the tag "MENU". Every button click goes through Button_Click to
 * Pokliknieciu, which chooses an action from the button's untranslated Tag string, not its visible
 * text. Exit and reset-to-defaults first ask a yes/no question. JakiePytanieZadalem records which
 * question is pending, so OnDialogYesClick knows whether to save and kill the process or to
 * rebuild the defaults and exit. OnFragmentAdded and OnFragmentRemoved show the Zatwierdź and
 * Podgląd buttons while a receipt editor is present, and save its pending changes when it goes.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using AndroidX.AppCompat.App;
using Android.Content.Res;
using AndroidX.AppCompat.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using AndroidX.Core.Content;
using AndroidX.Core.View;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.ConstraintLayout.Widget;
using System.Net.Mail;
using System.Collections.Generic;
using SelteNex.Fragmenty;
using SelteNex.Pomocnicze;
using SelteNex.PomocniczeKlasy;
using SelteNex;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;

namespace SelteNex
{
    [Activity(Label = "ConfigAcivity")]
    public class ConfigAcivity : AndroidX.AppCompat.App.AppCompatActivity, YesNoDialogFragment.IYesNoDialogListener, ColorSettingsDialogFragment.IColorSettingsListener
    {
        /// <summary>
        /// Bottom menu container. OnCreate sets its height in pixels to 25 times
        /// Biezace.WielkoscMenuDolnego.
        /// </summary>
        ConstraintLayout ConstraintDolneMenu;
        /// <summary>
        /// All five bottom buttons. They share one click handler, one typeface, one icon tint and
        /// one text color.
        /// </summary>
        public List<AppCompatButton> ListaButtonow = new List<AppCompatButton>();
        /// <summary>
        /// Only Zatwierdź and Podgląd. UstawKlawiszeDodatkowe shows or hides just these two,
        /// depending on whether a receipt editor fragment is present.
        /// </summary>
        public List<AppCompatButton> ListaButtonow2 = new List<AppCompatButton>();
        /// <summary>
        /// The frames behind the five buttons, added in the same order as ListaButtonow. Pokoloruj
        /// tints them as a group.
        /// </summary>
        public List<FrameLayout> ListaFramow = new List<FrameLayout>();
        AppCompatButton BtnWyjdz;
        AppCompatButton BtnZatwierdz;
        AppCompatButton BtnPodglad;
        AppCompatButton BtnUstawDomyslne;
        AppCompatButton BtnWyslijLogi;
        FrameLayout FrameWyjdz;
        FrameLayout FrameZatwierdz;
        FrameLayout FramePodglad;
        FrameLayout FrameUstawDomyslne;
        FrameLayout FrameWyslijLogi;

        /// <summary>
        /// The toggle button currently dimmed to Pomocnicza.Transparentny, or null if none is
        /// selected. Only one can be selected at a time, because Pokliknieciu clears it whenever a
        /// button with a different Tag is clicked.
        /// </summary>
        public AppCompatButton ZaznaczonyPrzycisk;
        /// <summary>
        /// Set just before each question is shown. Any other value, including the initial 0, makes
        /// OnDialogYesClick do nothing.
        /// </summary>
        private int JakiePytanieZadalem; // 1 - /zamykac aplikacje?, 2 - ustaw domyslne?
        /// <summary>
        /// Kept so ShowClosingDialog can refuse to stack a second dialog, and so both the success
        /// path and the catch block can dismiss it.
        /// </summary>
        private AndroidX.AppCompat.App.AlertDialog? _closingDialog;

        /// <summary>
        /// The number must be stored before Show, because the answer only reaches OnDialogYesClick,
        /// which reads the field to tell the two questions apart.
        /// </summary>
        private void ZadajPytanie(int NumerPytania, string TrescPytania)
        {
            JakiePytanieZadalem = NumerPytania;
            YesNoDialogFragment dialog = YesNoDialogFragment.NewInstance(TrescPytania);
            dialog.Listener = this; // przypisanie słuchacza zwrotnego
            dialog.Show(SupportFragmentManager, "dialog");
        }

        /// <summary>
        /// Builds a non-cancelable dialog, so back or an outside tap cannot close it while the save
        /// runs. The 16 dp spinner padding becomes pixels through the screen density, for example
        /// 16 × 2.0 = 32 px.
        /// </summary>
        private void ShowClosingDialog()
        {
            // Returns early while a dialog is already showing, so a repeated confirmation does not
            // open a second, undismissable dialog.
            if (_closingDialog?.IsShowing == true) return;
            var spin = new ProgressBar(this) { Indeterminate = true };
            int pad = (int)(16 * Resources.DisplayMetrics.Density);
            spin.SetPadding(pad, pad, pad, pad);
            _closingDialog = new AndroidX.AppCompat.App.AlertDialog.Builder(this)
                .SetTitle(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Zamykanie aplikacji"))
                .SetMessage(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Trwa zapis konfiguracji"))
                .SetView(spin)
                .SetCancelable(false)
                .Create();
            _closingDialog.Show();
        }

        /// <summary>
        /// async void because it is a dialog callback. Any exception, including one from the
        /// awaited Task.Run, has to be caught here, since nothing can observe it afterwards.
        /// </summary>
        public async void OnDialogYesClick()
        {
            try
            {
                if (JakiePytanieZadalem == 1)
                {
                    // 1) Pokaż blokujący dialog
                    ShowClosingDialog();

                    // 2) Dopuszczenie do malowania dialogu
                    await System.Threading.Tasks.Task.Yield();

                    // 3) Ciężka praca w tle 
                    await Task.Run(() =>
                    {
                        // Runs on a thread-pool thread, so the spinner keeps animating during the
                        // save. If the save throws, the exception comes back at the await and goes
                        // to the catch block, which takes the dialog down.
                        SQLDostep.ZapiszKonfiguracjeKDS();
                        ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG() { Kontent = "Zakonczenie aplikacji" }, null, "configActivity.OnyesClick()");
                    });

                    // RunOnUiThread puts the dismissal and the finishing on the UI thread,
                    // whichever thread the continuation resumed on.
                    RunOnUiThread(() =>
                    {
                        try { _closingDialog?.Dismiss(); } catch { }

                        // FinishAffinity closes this activity and those below it in the task.
                        // KillProcess then ends the process, so nothing runs after this lambda.
                        FinishAffinity();
                        Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
                    });
                }
                else if (JakiePytanieZadalem == 2)
                {
                    // The reset path runs synchronously on the UI thread without a progress
                    // dialog. The log entry is written before the stored settings are cleared and
                    // rebuilt by the two calls that follow.
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG() { Kontent = "Ustawienie domyślnych wartości" }, null, "ConfigActivity.OnDialogYesClick()");
                    // Ustawienie WSZYSTKICH DOMYSLNYCH
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.UsunLite(false);
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.KonfiguracjaNaStart();
                    // The current OPR_ID and STA_ID are zeroed and the semaphore is reset before
                    // exit, together with the settings reset.
                    Biezace.OPR_ID = 0;
                    Biezace.STA_ID = 0;
                    Watek.Singleton.ResetSemafora(); // reset semafora
                    FinishAffinity();
                    // Environment.Exit(0) ends the process, so code placed after this line would
                    // not run.
                    System.Environment.Exit(0);
                }
            }
            catch (Exception ex)
            {
                // The logger itself may throw. Its failure is swallowed so the error handler
                // cannot raise a second exception out of async void. A failed exit save takes the
                // non-cancelable closing dialog down, so the settings can be used again.
                try { ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG() { Kontent = "Błąd w OnDialogYesClick" }, ex, "ConfigActivity.OnDialogYesClick()"); } catch { }
                // Only the closing dialog from branch 1 can exist at this point. Branch 2 never
                // creates one, so the null-conditional Dismiss does nothing there.
                RunOnUiThread(() => { try { _closingDialog?.Dismiss(); } catch { } });
            }
        }

        /// <summary>
        /// Declining needs no cleanup. The stale JakiePytanieZadalem value is harmless because
        /// every new question sets it again before showing.
        /// </summary>
        public void OnDialogNoClick()
        {
            
        }

        /// <summary>
        /// Back with no editor step to undo asks what Wyjdź asks: the worker thread stopped in
        /// OnCreate runs again only after the app's restart.
        /// </summary>
        public override void OnBackPressed()
        {
            // The fKonfiguracja transaction in OnCreate is not added to the back stack. So with no
            // editor pushed the count is 0, and back asks the exit question through the Wyjdź
            // button's "MENU" tag.
            if (SupportFragmentManager.BackStackEntryCount > 0)
                base.OnBackPressed();
            else
                Pokliknieciu(BtnWyjdz);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                Watek.Singleton.StopThread();
                SetContentView(Resource.Layout.config);

                // recursive: true means the callbacks also fire for child fragments nested inside
                // other fragments, not only for the activity's direct fragments.
                SupportFragmentManager.RegisterFragmentLifecycleCallbacks(new ConfigFragmentLifecycleCallbacks(this), recursive: true); 

                ConstraintDolneMenu = FindViewById<ConstraintLayout>(Resource.Id.konstraintDolneMenu);
                BtnWyjdz = FindViewById<AppCompatButton>(Resource.Id.btnWyjdz);
                BtnZatwierdz = FindViewById<AppCompatButton>(Resource.Id.btnZatwierdz);
                BtnPodglad = FindViewById<AppCompatButton>(Resource.Id.btnPodglad);
                BtnUstawDomyslne = FindViewById<AppCompatButton>(Resource.Id.btnUstawDomyslne);
                BtnWyslijLogi = FindViewById<AppCompatButton>(Resource.Id.btnWyslijLogi);
                // Captures the Wyjdź button's paint flags as inflated, before WpiszNazwy changes
                // any text, into a shared static on Pomocnicza.
                Pomocnicza.PaintFlagsToChangingText = BtnWyjdz.PaintFlags;

                // Buttons are added in the order Wyjdź, Zatwierdź, Podgląd, Ustaw domyślne, Wyślij
                // logi, matching ListaFramow. Nothing indexes the two lists together, though.
                ListaButtonow.Add(BtnWyjdz);
                ListaButtonow.Add(BtnZatwierdz);
                ListaButtonow.Add(BtnPodglad);
                ListaButtonow.Add(BtnUstawDomyslne);
                ListaButtonow.Add(BtnWyslijLogi);

                ListaButtonow2.Add(BtnZatwierdz);
                ListaButtonow2.Add(BtnPodglad);

                // The layout ids flFrame2 to flFrame6 map in that order to the Wyjdź to Wyślij
                // logi frames.
                FrameWyjdz = FindViewById<FrameLayout>(Resource.Id.flFrame2);
                FrameZatwierdz = FindViewById<FrameLayout>(Resource.Id.flFrame3);
                FramePodglad = FindViewById<FrameLayout>(Resource.Id.flFrame4);
                FrameUstawDomyslne = FindViewById<FrameLayout>(Resource.Id.flFrame5);
                FrameWyslijLogi = FindViewById<FrameLayout>(Resource.Id.flFrame6);

                ListaFramow.Add(FrameWyjdz);
                ListaFramow.Add(FrameZatwierdz);
                ListaFramow.Add(FramePodglad);
                ListaFramow.Add(FrameUstawDomyslne);
                ListaFramow.Add(FrameWyslijLogi);

                foreach (var item in ListaButtonow)
                {
                    // Handlers are attached before WpiszNazwy sets the Tags. This is still fine,
                    // because no click can arrive until OnCreate returns.
                    item.Click += Button_Click;
                }

                // The height is in raw pixels, not dp. For example, WielkoscMenuDolnego = 4 gives
                // 100 px on every screen density.
                ConstraintDolneMenu.LayoutParameters.Height = 25 * Biezace.WielkoscMenuDolnego;//przypisanie wielkosci panelu dolnego

                // WpiszNazwy must run in OnCreate because Pokliknieciu's switch depends on the
                // Tags it assigns. A button without a Tag would throw in Tag.ToString().
                WpiszNazwy();//wpisanie nazw i tagow przyciskow

                UstawCzcionke();//czcionki

                // Colors are applied after the typeface. Neither step depends on the other, but
                // both need the buttons already collected in ListaButtonow.
                Pokoloruj();

                // The main settings fragment goes into the container under the tag "MENU" with no
                // back-stack entry, so back never removes it.
                SupportFragmentManager.BeginTransaction()
                    .Add(Resource.Id.flItemsContainerKonfiguracja, new fKonfiguracja(), "MENU")
                    .Commit();

                // This must follow WpiszNazwy, which sets Zatwierdź and Podgląd to Visible. Called
                // earlier, the two buttons would show at start without any editor.
                UstawKlawiszeDodatkowe(false);

                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG() { Kontent = "Start konfiguracji" }, null, "ConfigActivity.OnCreate()");
            }
            catch (Exception ex)
            {
                // A failure anywhere here is only logged. The activity stays open with whatever
                // setup finished before the exception.
                try { ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG() { Kontent = "Błąd w ConfigActivity.OnCreate" }, ex, "ConfigActivity.OnCreate()"); } catch { }
            }
        }//end of oncreate

        /// <summary>
        /// Only the buttons change. Their frames in ListaFramow keep their visibility. Gone also
        /// removes the buttons from layout, so the remaining ones can take the space.
        /// </summary>
        void UstawKlawiszeDodatkowe(bool CzyWlaczyc)
        {
            if (CzyWlaczyc)
            {
                ListaButtonow2.ForEach(x => x.Visibility = ViewStates.Visible);
            }
            else
            {
                ListaButtonow2.ForEach(x => x.Visibility = ViewStates.Gone);
            }
        }

        public void UstawCzcionke()
        {
            try
            {
                // The typeface is loaded from the app's Assets through Pomocnicza and then applied
                // to all five buttons with the Normal style.
                Typeface Czcionka = Pomocnicza.ZwrocTypeface(Assets);
                ListaButtonow.ForEach(x => x.SetTypeface(Czcionka, TypefaceStyle.Normal));
            }
            catch (Exception ex)
            {
                try { ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG() { Kontent = "Błąd w UstawCzcionke" }, ex, "ConfigActivity.UstawCzcionke()"); } catch { }
            }
        }

        /// <summary>
        /// Tags are untranslated keys that Pokliknieciu compares against, while Text goes through
        /// NazwyZTlumaczeniem. A translation therefore never changes which action a button
        /// triggers. Zatwierdź gets no Text here, and FrameWyslijLogi gets no Tag.
        /// </summary>
        public void WpiszNazwy()
        {
            try
            {
                BtnWyjdz.Tag = "MENU";
                FrameWyjdz.Tag = "MENU";

                BtnZatwierdz.Tag = "ZATWIERDŹ";
                FrameZatwierdz.Tag = "ZATWIERDŹ";

                BtnPodglad.Tag = "LEWO";
                FramePodglad.Tag = "LEWO";

                BtnUstawDomyslne.Tag = "Ustaw domyślne";
                FrameUstawDomyslne.Tag = "Ustaw domyślne";
                BtnUstawDomyslne.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Ustaw domyślne");

                BtnWyjdz.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Wyjdź");

                BtnPodglad.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("PODGLĄD");
                // Puts the preview icon above the label, as the top compound drawable at its
                // intrinsic size.
                BtnPodglad.SetCompoundDrawablesWithIntrinsicBounds(null, GetDrawable(Resource.Drawable.ikona_podgladu), null, null);

                BtnWyslijLogi.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Wyślij logi");

                BtnWyslijLogi.Tag = "Wyślij logi";

                // Made visible here, then hidden again by UstawKlawiszeDodatkowe(false) in
                // OnCreate until an editor is added.
                BtnZatwierdz.Visibility = ViewStates.Visible;
                FrameZatwierdz.Visibility = ViewStates.Visible;

                // Limits the label to a single line so it cannot wrap and change the button's
                // height.
                BtnZatwierdz.SetMaxLines(1);

                BtnPodglad.Visibility = ViewStates.Visible;
                FramePodglad.Visibility = ViewStates.Visible;

                BtnPodglad.SetMaxLines(1);
            }
            catch (Exception ex)
            {
                try { ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG() { Kontent = "Błąd w WpiszNazwy" }, ex, "ConfigActivity.WpiszNazwy()"); } catch { }
            }
        }

        public void OnFragmentAdded(AndroidX.Fragment.App.Fragment fr)
        {
            // Either receipt editor type, fRachunek or fLinijkiRachunku, brings back the Zatwierdź
            // and Podgląd buttons.
            if (fr is fRachunek || fr is fLinijkiRachunku)
            {
                UstawKlawiszeDodatkowe(true);
            }
        }

        public void OnFragmentRemoved(AndroidX.Fragment.App.Fragment fr)
        {
            // When an editor leaves, the extra buttons hide first, then any unsaved change is
            // written with Zapisz, so leaving an editor keeps its edits. After the save, the using
            // block calls Dispose on the fragment.
            if (fr is fRachunek || fr is fLinijkiRachunku)
            {
                UstawKlawiszeDodatkowe(false);
                if (fr is fRachunek)
                {
                    // After the is-check, the as-cast cannot yield null, so the ?. only matters
                    // for the CzySaZmiany read.
                    using (fRachunek rachunek = fr as fRachunek)
                    {
                        if (rachunek?.CzySaZmiany == true)
                        {
                            rachunek.Zapisz();
                        }
                    }
                }
                else if (fr is fLinijkiRachunku)
                {
                    using (fLinijkiRachunku linijki = fr as fLinijkiRachunku)
                    {
                        if (linijki?.CzySaZmiany == true)
                        {
                            linijki.Zapisz();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the tint on three buttons, the frame tint by theme, then icon tint, text color and
        /// the window background from Pomocnicza's shared colors.
        /// </summary>
        public void Pokoloruj()
        {
            try
            {
                BtnWyjdz.BackgroundTintList = Pomocnicza.KolorMenu;
                BtnZatwierdz.BackgroundTintList = Pomocnicza.KolorZatwierdz;
                BtnPodglad.BackgroundTintList = Pomocnicza.KolorLewo;
                // Only HighContrast gives the frames a visible tint. Every other theme makes them
                // transparent, so only the buttons show.
                if (Biezace.AktualnyMotyw == EnumMotywyAplikacji.HighContrast)
                {
                    ListaFramow.ForEach(x => x.BackgroundTintList = Pomocnicza.KolorIkonekMenuDolnego);
                }
                else
                {
                    ListaFramow.ForEach(x => x.BackgroundTintList = ColorStateList.ValueOf(Android.Graphics.Color.Transparent));
                }
                ListaButtonow.ForEach(x => x.CompoundDrawableTintList = Pomocnicza.KolorIkonekMenuDolnego);
                ListaButtonow.ForEach(x => x.SetTextColor(Pomocnicza.KolorNapisuTylkoDolnychButtonow));
                Window.DecorView.RootView.SetBackgroundColor(Pomocnicza.KolorTlaCalosci);

            }
            catch (Exception ex)
            {
                try { ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG() { Kontent = "Błąd w Pokoloruj" }, ex, "ConfigActivity.Pokoloruj()"); } catch { }
            }
        }

        private async void Button_Click(object sender, EventArgs e)
        {
            try
            {
                // Senders other than AppCompatButton are ignored. All five bottom buttons are
                // AppCompatButton, so each reaches Pokliknieciu.
                if (sender is AppCompatButton Przycisk)
                {
                    Pokliknieciu(Przycisk);
                }
            }
            catch (Exception ex)
            {
                try { ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG() { Kontent = "Błąd w Button_Click" }, ex, "ConfigActivity.Button_Click()"); } catch { }
            }
        }

        /// <summary>
        /// Non-cancelable, so only OK closes it. The whole "ERROR: " + message string goes through
        /// NazwyZTlumaczeniem, so the message is part of the lookup key.
        /// </summary>
        void ErrorWysylaniaLogow(string errorMessage)
        {
            try
            {
                var dialog = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                dialog.SetCancelable(false);
                dialog.SetMessage(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("ERROR: " + errorMessage)).SetPositiveButton(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Ok"), delegate
                {
                    return;
                }).Show();
            }
            catch (Exception ex)
            {
                try { ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG() { Kontent = "Błąd w ErrorWysylaniaLogow" }, ex, "ConfigActivity.ErrorWysylaniaLogow()"); } catch { }
            }
        }

        /// <summary>
        /// Returns the app's version code as a decimal string, for example 42 becomes "42". On any
        /// failure it logs and returns an empty string, which then travels with the logs.
        /// </summary>
        string WersjaAplikacji()
        {
            try
            {
                Android.Content.PM.PackageInfo? packageInfo;
                // API 33 added the PackageInfoFlags overload. Older devices need the int-flags
                // overload, so the branch depends on SdkInt.
                if ((int)Android.OS.Build.VERSION.SdkInt >= 33)
                {
                    // Dla wersji Android 13 (API 33) i nowszych
                    packageInfo = PackageManager.GetPackageInfo(PackageName, Android.Content.PM.PackageManager.PackageInfoFlags.Of(0)); // Android 13 (API 33) i nowsze
                }
                else
                {
                    // Dla wersji Android 12 (API 32) i starszych
                    packageInfo = PackageManager.GetPackageInfo(PackageName, 0); // Android 12 (API 32) i starsze
                }
                return packageInfo.LongVersionCode.ToString();
            }
            catch (Exception ex)
            {
                try { ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG() { Kontent = "Błąd w WersjaAplikacji" }, ex, "ConfigActivity.WersjaAplikacji()"); } catch { }
                return string.Empty;
            }
        }

        /// <summary>
        /// Connectivity is checked when Tak is clicked, not when the dialog opens. WyslijLogiMailem
        /// is then called directly from that button callback on the UI thread, without awaiting.
        /// </summary>
        void ZapytajOwyslanieLogu()
        {
            try
            {
                var dialog = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                dialog.SetCancelable(false);
                dialog.SetMessage(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Czy chcesz wysłać logi? Spowoduje to wysłanie logów do deweloperów ZALTAREN\nUpewnij się, że posiadasz połączenie internetowe.\nWysyłanie logów może spowodować chwilowe zacięcie się aplikacji, przez proces wysyłania logów,\nw tym wypadku, odczekaj chwilę, aż ten komunikat zniknie (Po kliknięciu \"Tak\")."))
                         .SetPositiveButton(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Tak"), delegate
                         {
                             // Without a connection no send is tried. An error dialog explains why
                             // instead.
                             if (CrossConnectivity.Current.IsConnected)
                             {
                                 OperacjeKDS.WyslijLogiMailem(WersjaAplikacji());
                             }
                             else
                             {
                                 ErrorWysylaniaLogow("No internet connection.");
                             }
                         })
                .SetNegativeButton(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Nie"), delegate
                {
                    return;
                }).Show();
            }
            catch (Exception ex)
            {
                try { ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG() { Kontent = "Błąd w ZapytajOwyslanieLogu" }, ex, "ConfigActivity.ZapytajOwyslanieLogu()"); } catch { }
            }
        }

        /// <summary>
        /// Dispatches on the clicked button's Tag. The four toggle tags work like this: click WAGA
        /// to dim and select it, click WAGA again to clear it, or click WAGA then PRAWO and the
        /// first check clears WAGA, so PRAWO becomes selected.
        /// </summary>
        private void Pokliknieciu(AppCompatButton klikniety)
        {
            try
            {
                // The check runs before the switch, so clicking any button with a different Tag,
                // even Wyjdź, restores the selected one to Pomocnicza.Nietransparentny.
                if (ZaznaczonyPrzycisk != null && ZaznaczonyPrzycisk.Tag.ToString() != klikniety.Tag.ToString())
                {
                    ZaznaczonyPrzycisk.Alpha = Pomocnicza.Nietransparentny;
                    ZaznaczonyPrzycisk = null;
                }

                // A Tag that matches no case does nothing, apart from the deselection above.
                switch (klikniety.Tag.ToString())
                {
                    case "Wyślij logi":
                        ZapytajOwyslanieLogu();
                        break;
                    case "Ustaw domyślne":
                        {
                            ZadajPytanie(2, NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Czy na pewno chcesz zresetować ustawienia?"));
                        }
                        break;
                    case "MENU":
                        {
                            ZadajPytanie(1, NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Nastąpi zamknięcie aplikacji") + "\n\r" + NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Czy na pewno chcesz wyjść z konfiguracji?"));
                        }
                        break;
                    case "LEWO":
                        // Preview goes to whichever receipt editor is present, looked up by
                        // fragment tag. The single-line editor wins when both exist.
                        // The editor found stays shown, so it is used and not disposed.
                        if (SupportFragmentManager.FindFragmentByTag("RACHUNEKEDYCJA") is fRachunek rach1)
                        {
                            rach1?.Podejrzyj();
                        }
                        else if (SupportFragmentManager.FindFragmentByTag("RACHUNEKLISTAEDYCJA") is fLinijkiRachunku rach2)
                        {
                            rach2?.Podejrzyj();
                        }
                        break;
                    // The four toggle cases act only while a receipt editor exists under either
                    // tag. Otherwise a click leaves the selection as it is.
                    case "PRAWO":
                        if (SupportFragmentManager.FindFragmentByTag("RACHUNEKEDYCJA") is fRachunek || SupportFragmentManager.FindFragmentByTag("RACHUNEKLISTAEDYCJA") is fLinijkiRachunku)
                        {
                            if (ZaznaczonyPrzycisk != null)
                            {
                                ZaznaczonyPrzycisk.Alpha = Pomocnicza.Nietransparentny;
                                ZaznaczonyPrzycisk = null;
                            }
                            else
                            {
                                ZaznaczonyPrzycisk = klikniety;
                                ZaznaczonyPrzycisk.Alpha = Pomocnicza.Transparentny;
                            }
                        }
                        break;
                    case "COFNIJ":
                        if (SupportFragmentManager.FindFragmentByTag("RACHUNEKEDYCJA") is fRachunek || SupportFragmentManager.FindFragmentByTag("RACHUNEKLISTAEDYCJA") is fLinijkiRachunku)
                        {
                            if (ZaznaczonyPrzycisk != null)
                            {
                                ZaznaczonyPrzycisk.Alpha = Pomocnicza.Nietransparentny;
                                ZaznaczonyPrzycisk = null;
                            }
                            else
                            {
                                ZaznaczonyPrzycisk = klikniety;
                                ZaznaczonyPrzycisk.Alpha = Pomocnicza.Transparentny;
                            }
                        }
                        break;
                    case "RECEPTURA":
                        if (SupportFragmentManager.FindFragmentByTag("RACHUNEKEDYCJA") is fRachunek || SupportFragmentManager.FindFragmentByTag("RACHUNEKLISTAEDYCJA") is fLinijkiRachunku)
                        {
                            if (ZaznaczonyPrzycisk != null)
                            {
                                ZaznaczonyPrzycisk.Alpha = Pomocnicza.Nietransparentny;
                                ZaznaczonyPrzycisk = null;
                            }
                            else
                            {
                                ZaznaczonyPrzycisk = klikniety;
                                ZaznaczonyPrzycisk.Alpha = Pomocnicza.Transparentny;
                            }
                        }
                        break;
                    case "WAGA":
                        if (SupportFragmentManager.FindFragmentByTag("RACHUNEKEDYCJA") is fRachunek || SupportFragmentManager.FindFragmentByTag("RACHUNEKLISTAEDYCJA") is fLinijkiRachunku)
                        {
                            if (ZaznaczonyPrzycisk != null)
                            {
                                ZaznaczonyPrzycisk.Alpha = Pomocnicza.Nietransparentny;
                                ZaznaczonyPrzycisk = null;
                            }
                            else
                            {
                                ZaznaczonyPrzycisk = klikniety;
                                ZaznaczonyPrzycisk.Alpha = Pomocnicza.Transparentny;
                            }
                        }
                        break;
                    // Saves with the same lookup order as preview: the single-line editor tagged
                    // "RACHUNEKEDYCJA" comes before the list editor.
                    case "ZATWIERDŹ":
                        if (SupportFragmentManager.FindFragmentByTag("RACHUNEKEDYCJA") is fRachunek rach3)
                        {
                            rach3?.Zapisz();
                        }
                        else if (SupportFragmentManager.FindFragmentByTag("RACHUNEKLISTAEDYCJA") is fLinijkiRachunku rach4)
                        {
                            rach4?.Zapisz();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                try { ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG() { Kontent = "Błąd w Pokliknieciu" }, ex, "ConfigActivity.Pokliknieciu()"); } catch { }
            }
        }

        /// <summary>
        /// A color choice from ColorSettingsDialogFragment has no effect in this activity.
        /// </summary>
        public void OnColorSelected(int selectedColor)
        {
        }
    }
}
