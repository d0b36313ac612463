/*
 * Handles the configuration screen's on/off switches and its tappable option rows. Each switch
 * handler saves the new state as a lowercase "true" or "false" configuration line through the
 * preferences singleton, copies it into the matching Biezace field, clears focus from every edit
 * field in ListatViewEdit, and tints the switch thumb. TextViewClick toggles a highlight on the
 * tapped row and resets all the others. On a tap that sets the highlight, it uses the row's Tag to
 * open a dialog, show an inline edit field or open the sound picker. WywolajMenuWyborDzwieku
 * builds that picker, wires its six rows to one of three click handlers chosen by Rodzaj, and
 * marks the stored choice. It keeps the dialog in the shared Dialog field, with this fragment as
 * its cancel listener.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Media;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Firebase.Crashlytics;
using SelteNex.AdapteryRecyclerView;
using SelteNex.Pomocnicze;
using SelteNex.SQL;
using SelteNex.Views;
using Exception = System.Exception;
using Debug = System.Diagnostics.Debug;
using SelteNex.Fragmenty.Dialogi;

namespace SelteNex.Fragmenty
{
    /// <summary>
    /// Fragment wyświetlający konfigurację systemu.
    /// </summary>
    public partial class fKonfiguracjaSystemu : FragmentBazowy, View.IOnFocusChangeListener, IDialogInterfaceOnCancelListener, MediaPlayer.IOnCompletionListener, QuestionDialogFragment.IQuestionDialogListener, ColorSettingsDialogFragment.IColorSettingsListener
    {
        /// <summary>
        /// Przełączanie pokazywania garmażerki.
        /// </summary>
        /// <param name="sender">Obiekt sender.</param>
        /// <param name="e">Argumenty eventu.</param>
        private void SwitchCompat_CzyPokazywacGarmazerke_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // bool.ToString gives "True" or "False", so after ToLower the stored value is "true"
            // or "false". The save runs before Biezace is updated, so if the save throws, the
            // in-memory flag keeps its old value.
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyWyswietlacGarmazerke, e.IsChecked.ToString().ToLower() ?? string.Empty));
            Biezace.CzyWyswietlacGarmazerke = e.IsChecked;
            // Takes focus away from every inline edit field, so no numeric editor stays active
            // while a switch is flipped.
            ListatViewEdit.ForEach(X => { X.ClearFocus(); });
            // The thumb colour mirrors the state: the toolbar background colour when checked,
            // light gray when unchecked.
            if (e.IsChecked)
            {
                SwitchCompat_CzyPokazywacGarmazerke.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            }
            else
            {
                SwitchCompat_CzyPokazywacGarmazerke.ThumbDrawable.SetTintList(ColorStateList.ValueOf(global::Android.Graphics.Color.LightGray));
            }
        }

        /// <summary>
        /// Czy liczyć rachunki.
        /// </summary>
        /// <param name="sender">Kontrolka</param>
        /// <param name="e">Argumenty</param>
        private void SwitchCompat_CzyLiczycRachunki_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Same save, mirror, unfocus and tint sequence as the other switch handlers. The enum
            // key passed here and the Biezace field set on the next line must name the same
            // setting, or the stored line and the live value disagree.
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyLiczycRachunki, e.IsChecked.ToString().ToLower() ?? string.Empty));
            Biezace.CzyLiczycRachunki = e.IsChecked;
            ListatViewEdit.ForEach(X => { X.ClearFocus(); });
            if (e.IsChecked)
            {
                // Checked state reuses the toolbar colour, so all switches on this screen share
                // one "on" look.
                SwitchCompat_CzyLiczycRachunki.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            }
            else
            {
                SwitchCompat_CzyLiczycRachunki.ThumbDrawable.SetTintList(ColorStateList.ValueOf(global::Android.Graphics.Color.LightGray));
            }
        }

        /// <summary>
        /// Czy potwierdzenie zatwierdzenia.
        /// </summary>
        /// <param name="sender">Kontrolka</param>
        /// <param name="e">Argumenty</param>
        private void SwitchCompat_CzyPotwierdzenieZatwierdzenia_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Saves the confirmation setting under its own key. The stored text is the same
            // lowercase boolean form used by the other switches.
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyPotwierdzenieZatwierdzenia, e.IsChecked.ToString().ToLower() ?? string.Empty));
            Biezace.CzyPotwierdzenieZatwierdzenia = e.IsChecked;
            ListatViewEdit.ForEach(X => { X.ClearFocus(); });
            if (e.IsChecked)
            {
                SwitchCompat_CzyPotwierdzenieZatwierdzenia.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            }
            else
            {
                SwitchCompat_CzyPotwierdzenieZatwierdzenia.ThumbDrawable.SetTintList(ColorStateList.ValueOf(global::Android.Graphics.Color.LightGray));
            }
        }

        /// <summary>
        /// Przełączanie wyciszania dzwieku.
        /// </summary>
        /// <param name="sender">Obiekt sender.</param>
        /// <param name="e">Argumenty eventu.</param>
        private void SwitchCompat_CzyWyjaczycDzwiek_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // The stored line and Biezace.CzyWylaczycDzwiek both take e.IsChecked directly.
            // Checked therefore means the flag is true, with no inversion between the control and
            // the setting.
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyWylaczycDzwiek, e.IsChecked.ToString().ToLower() ?? string.Empty));
            Biezace.CzyWylaczycDzwiek = e.IsChecked;
            ListatViewEdit.ForEach(X => { X.ClearFocus(); });
            if (e.IsChecked)
            {
                SwitchCompat_CzyWyjaczycDzwiek.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            }
            else
            {
                SwitchCompat_CzyWyjaczycDzwiek.ThumbDrawable.SetTintList(ColorStateList.ValueOf(global::Android.Graphics.Color.LightGray));
            }
        }

        /// <summary>
        /// Przełączanie pokazywania zegara.
        /// </summary>
        /// <param name="sender">Obiekt sender.</param>
        /// <param name="e">Argumenty eventu.</param>
        private void SwitchCompat_CzyPokazywacZegar_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Persists and applies the clock setting. Code that reads Biezace.CzyPokazywacZegar
            // sees the new value as soon as this line and the next one run.
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyPokazywacZegar, e.IsChecked.ToString().ToLower() ?? string.Empty));
            Biezace.CzyPokazywacZegar = e.IsChecked;
            ListatViewEdit.ForEach(X => { X.ClearFocus(); });
            if (e.IsChecked)
            {
                SwitchCompat_CzyPokazywacZegar.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            }
            else
            {
                SwitchCompat_CzyPokazywacZegar.ThumbDrawable.SetTintList(ColorStateList.ValueOf(global::Android.Graphics.Color.LightGray));
            }
        }

        /// <summary>
        /// Przełączanie sumowania bez podziału na kolejność.
        /// </summary>
        /// <param name="sender">Obiekt sender.</param>
        /// <param name="e">Argumenty eventu.</param>
        private void SwitchCompat_CzySumaLinijekBezDzieleniaNaKolejnosc_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Stores the summing option as "true" or "false" under
            // CzySumaLinijekBezDzieleniaNaKolejnosc, in the same way as the other switches.
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.CzySumaLinijekBezDzieleniaNaKolejnosc, e.IsChecked.ToString().ToLower() ?? string.Empty));
            Biezace.CzySumaLinijekBezDzieleniaNaKolejnosc = e.IsChecked;
            ListatViewEdit.ForEach(X => { X.ClearFocus(); });
            if (e.IsChecked)
            {
                SwitchCompat_CzySumaLinijekBezDzieleniaNaKolejnosc.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            }
            else
            {
                SwitchCompat_CzySumaLinijekBezDzieleniaNaKolejnosc.ThumbDrawable.SetTintList(ColorStateList.ValueOf(global::Android.Graphics.Color.LightGray));
            }
        }

        /// <summary>
        /// Przełączanie wyświetlania nowych rachunków z lewej strony.
        /// </summary>
        /// <param name="sender">Kontrolka.</param>
        /// <param name="e">Argumenty.</param>
        private void SwitchCompat_CzyNoweRachunkiZLewej_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Stores the "new bills on the left" option. The following lines update the live flag,
            // clear edit focus and recolour the thumb, as in the other handlers.
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyNoweRachunkiZLewej, e.IsChecked.ToString().ToLower() ?? string.Empty));
            Biezace.CzyNoweRachunkiZLewej = e.IsChecked;
            ListatViewEdit.ForEach(X => { X.ClearFocus(); });
            if (e.IsChecked)
            {
                SwitchCompat_CzyNoweRachunkiZLewej.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            }
            else
            {
                SwitchCompat_CzyNoweRachunkiZLewej.ThumbDrawable.SetTintList(ColorStateList.ValueOf(global::Android.Graphics.Color.LightGray));
            }
        }

        /// <summary>
        /// Przełączanie pokazywania zawartości pozycji menu.
        /// </summary>
        /// <param name="sender">Obiekt sender.</param>
        /// <param name="e">Argumenty eventu.</param>
        private void SwitchCompat_CzyPokazywacZawartoscSkladnika_Click(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Despite the _Click suffix, this handler receives CheckedChangeEventArgs and reads
            // e.IsChecked. It therefore reacts to the switch state, exactly like the CheckedChange
            // handlers above.
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyPokazywacZawartoscSkladnika, e.IsChecked.ToString().ToLower() ?? string.Empty));
            Biezace.CzyPokazywacZawartoscSkladnika = e.IsChecked;
            ListatViewEdit.ForEach(X => { X.ClearFocus(); });
            if (e.IsChecked)
            {
                SwitchCompat_CzyPokazywacZawartoscSkladnika.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            }
            else
            {
                SwitchCompat_CzyPokazywacZawartoscSkladnika.ThumbDrawable.SetTintList(ColorStateList.ValueOf(global::Android.Graphics.Color.LightGray));
            }
        }

        /// <summary>
        /// Przełączanie pokazywania tylko zmienionych linijek w menu.
        /// </summary>
        /// <param name="sender">Obiekt sender.</param>
        /// <param name="e">Argumenty eventu.</param>
        private void SwitchCompat_CzyPokazywacTylkoZmienione_Click(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Also takes checked-change arguments despite its name. It saves
            // CzyPokazywacTylkoZmienione and copies it to Biezace in the same order as the other
            // handlers.
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyPokazywacTylkoZmienione, e.IsChecked.ToString().ToLower() ?? string.Empty));
            Biezace.CzyPokazywacTylkoZmienione = e.IsChecked;
            ListatViewEdit.ForEach(X => { X.ClearFocus(); });
            if (e.IsChecked)
            {
                SwitchCompat_CzyPokazywacTylkoZmienione.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            }
            else
            {
                SwitchCompat_CzyPokazywacTylkoZmienione.ThumbDrawable.SetTintList(ColorStateList.ValueOf(global::Android.Graphics.Color.LightGray));
            }
        }

        /// <summary>
        /// Obsługa kliknięcia w pole TextView.
        /// </summary>
        /// <param name="sender">Kontrolka</param>
        /// <param name="e">Event</param>
        private void TextViewClick(object sender, EventArgs e)
        {
            // Only AppCompatTextView rows are handled; a click from any other view type returns
            // without changing anything.
            if (!(sender is AppCompatTextView))
            {
                return;
            }

            // Stays true unless this tap removes an existing highlight. Only when it is still true
            // does the Tag switch below open an editor or dialog.
            bool CzyUkrywacKlawiature = true;
            AppCompatTextView Klikniety = sender as AppCompatTextView;
            // The handler is detached here and reattached at the end, so the row is left with
            // exactly one subscription after each completed call.
            Klikniety.Click -= TextViewClick;

            // The high-contrast theme detects an existing highlight from the text colour. Other
            // themes compare the background tint instead.
            if (Biezace.AktualnyMotyw == EnumMotywyAplikacji.HighContrast)
            {
                // If the text colour is not the hover text colour, the row is treated as not
                // highlighted and gets the hover background, text and icon tints.
                if (Klikniety.CurrentTextColor != Pomocnicza.KolorNapisuHoveru)
                {
                    Klikniety.BackgroundTintList = Pomocnicza.KolorHoveru;
                    Klikniety.SetTextColor(Pomocnicza.KolorNapisuHoveru);
                    Klikniety.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinneraHover;
                }
                else
                {
                    Klikniety.BackgroundTintList = Pomocnicza.KolorMenu;
                    Klikniety.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    Klikniety.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;
                    ListatViewEdit.ForEach(X => { X.ClearFocus(); });
                    // A second tap on a highlighted option clears the highlight and skips opening
                    // its editor, in either theme.
                    CzyUkrywacKlawiature = false;
                }

                // Resets every other row, matched by Tag string, to the high-contrast plain
                // colours, so at most one row stays highlighted. Every row in ListaTextView needs
                // a non-null Tag for the ToString call.
                foreach (var item in ListaTextView.Where(Y => Y.Tag.ToString() != Klikniety.Tag.ToString()))
                {
                    item.BackgroundTintList = Pomocnicza.KolorMenu;
                    item.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    item.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;
                }
            }
            else
            {
                // Outside high contrast, a row counts as highlighted when its background tint is
                // KolorHoveru, as judged by the != comparison with the shared ColorStateList.
                if (Klikniety.BackgroundTintList != Pomocnicza.KolorHoveru)
                {
                    Klikniety.BackgroundTintList = Pomocnicza.KolorHoveru;
                    Klikniety.SetTextColor(Pomocnicza.KolorNapisuHoveru);
                    Klikniety.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinneraHover;
                }
                else
                {
                    // The plain background here is KolorTlaAplikacji, while the high-contrast
                    // branch uses KolorMenu. Text and icon tints are the same in both branches.
                    Klikniety.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Klikniety.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    Klikniety.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;
                    ListatViewEdit.ForEach(X => { X.ClearFocus(); });
                    CzyUkrywacKlawiature = false;
                }

                // Resets the other rows to the non-high-contrast plain colours, again keeping a
                // single highlighted row.
                foreach (var item in ListaTextView.Where(Y => Y.Tag.ToString() != Klikniety.Tag.ToString()))
                {
                    item.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    item.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    item.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;
                }
            }
            if (CzyUkrywacKlawiature)
            {
                InputMethodManager manager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                // Dispatches on the exact Tag text, including Polish characters and punctuation. A
                // tag with no matching case only changes the highlight. The dialog cases clear
                // edit focus first; the four numeric cases instead show their edit field, focus it
                // and put the caret at the end of the text (for text "15", SetSelection(2)).
                switch (Klikniety.Tag.ToString())
                {
                    case "Zmiana kolorów i sortowanie1":
                        ListatViewEdit.ForEach(X => { X.ClearFocus(); });
                        // Opens the colour and sorting dialog. This fragment implements
                        // ColorSettingsDialogFragment.IColorSettingsListener, so it can act as
                        // that dialog's listener.
                        this.ShowColorSettingsDialog();
                        
                        break;
                    case "Konfiguracja - serwer":
                        ListatViewEdit.ForEach(X => { X.ClearFocus(); });
                        WywolajMenuPolaczenieZBaza();

                        break;
                    case "Język":
                        ListatViewEdit.ForEach(X => { X.ClearFocus(); });
                        WywolajMenu("Język");

                        break;
                    case "Rodzaj systemu":
                        ListatViewEdit.ForEach(X => { X.ClearFocus(); });
                        WywolajMenu("Rodzaj systemu");
                        break;
                    case "Ilość miejsc po przecinku":
                        ListatViewEdit.ForEach(X => { X.ClearFocus(); });
                        WywolajMenu("Ilość miejsc po przecinku");

                        break;
                    case "Rodzaj wagi":
                        ListatViewEdit.ForEach(X => { X.ClearFocus(); });
                        WywolajMenu("Rodzaj wagi");
                        break;
                    case "Wielkość rachunku":
                        // Makes the hidden bill-size field visible before RequestFocus, because a
                        // view that is not visible cannot take focus.
                        textView_NazwaWielkoscRachunkuEdit.Visibility = ViewStates.Visible;
                        textView_NazwaWielkoscRachunkuEdit.RequestFocus();
                        textView_NazwaWielkoscRachunkuEdit.SetSelection(textView_NazwaWielkoscRachunkuEdit.Text.Length);
                        break;
                    case "Sekundy po kliknięciu":
                        // Same visible, focus and caret-at-end sequence, for the
                        // seconds-before-refresh field.
                        textView_SekundyDoOdswierzeniaRachunkowEdit.Visibility = ViewStates.Visible;
                        textView_SekundyDoOdswierzeniaRachunkowEdit.RequestFocus();
                        textView_SekundyDoOdswierzeniaRachunkowEdit.SetSelection(textView_SekundyDoOdswierzeniaRachunkowEdit.Text.Length);
                        break;
                    case "Wielkość menu dolnego":
                        // Same sequence for the bottom-menu size field.
                        textView_WielkoscMenuDolnegoEdit.Visibility = ViewStates.Visible;
                        textView_WielkoscMenuDolnegoEdit.RequestFocus();
                        textView_WielkoscMenuDolnegoEdit.SetSelection(textView_WielkoscMenuDolnegoEdit.Text.Length);
                        break;
                    case "Wybrana drukarka":
                        // Unlike the dialog cases, the printer case leaves the focus of the edit
                        // fields untouched. It passes a new AlertDialog builder and the activity's
                        // layout inflater to SelectPrinter.
                        SelectPrinter.ActivityObject = Activity;
                        SelectPrinter.CreateView(new AlertDialog.Builder(Activity), (LayoutInflater)Activity.GetSystemService(Context.LayoutInflaterService));
                        break;
                    case "Zmiana statusów linijek":
                        ListatViewEdit.ForEach(X => { X.ClearFocus(); });
                        // Clears edit focus and opens the line-status menu.
                        WywolajMenuZycieRachunku();
                        break;
                    case "Wybierz dźwięk - nowy rachunek":
                        ListatViewEdit.ForEach(X => { X.ClearFocus(); });
                        // The three sound cases differ only in the number passed: 1 for the
                        // new-bill sound, 2 for the new-position sound, 3 for the storno sound.
                        // That number selects the click handler and the stored Biezace value in
                        // WywolajMenuWyborDzwieku.
                        WywolajMenuWyborDzwieku(1);
                        break;
                    case "Wybierz dźwięk - nowa pozycja":
                        ListatViewEdit.ForEach(X => { X.ClearFocus(); });
                        WywolajMenuWyborDzwieku(2);
                        break;
                    case "Wybierz dźwięk - storno":
                        ListatViewEdit.ForEach(X => { X.ClearFocus(); });
                        WywolajMenuWyborDzwieku(3);
                        break;
                    case "Czas dobonowania linijki (min)":
                        // Shows the minutes field for the re-order time, focuses it and moves the
                        // caret to the end, like the other numeric editors.
                        EditText_PoJakimCzasieLinijkaJakoDobonowana.Visibility = ViewStates.Visible;
                        EditText_PoJakimCzasieLinijkaJakoDobonowana.RequestFocus();
                        EditText_PoJakimCzasieLinijkaJakoDobonowana.SetSelection(EditText_PoJakimCzasieLinijkaJakoDobonowana.Text.Length);
                        break;
                }
            }

            // Reattaches the handler removed at the start, so the next tap on this row is handled
            // again.
            Klikniety.Click += TextViewClick;
        }

        /// <summary>
        /// Obsługa wywoływania menu edycji dźwięków.
        /// </summary>
        /// <param name="Rodzaj">Rodzaj przypisania dźwięku.</param>
        private void WywolajMenuWyborDzwieku(int Rodzaj)
        {
            // A new builder and a freshly inflated layout are created on every call. The rows
            // therefore start with no click subscriptions from earlier openings.
            var Okno = new AlertDialog.Builder(Activity);
            View ContentView = ((LayoutInflater)Activity.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.DialogWyborDzwiekuKomunikatu, null);

            LinearLayoutCompat LinearX = ContentView.FindViewById<LinearLayoutCompat>(Resource.Id.AppCompatLinearLayout);
            // Audio1 to Audio6 are fields, so each call points them at the newest dialog's six
            // rows.
            Audio1 = ContentView.FindViewById<AppCompatTextView>(Resource.Id.txDataRozpoczecia);
            Audio2 = ContentView.FindViewById<AppCompatTextView>(Resource.Id.txCzyAutomatyczneZatwierdzanie);
            Audio3 = ContentView.FindViewById<AppCompatTextView>(Resource.Id.txCzyZatwierdzonoLinijki);
            Audio4 = ContentView.FindViewById<AppCompatTextView>(Resource.Id.txCzyDodanoCoDoRachunku);
            Audio5 = ContentView.FindViewById<AppCompatTextView>(Resource.Id.txRodzajNaliczania);
            Audio6 = ContentView.FindViewById<AppCompatTextView>(Resource.Id.txStatus);
            // Sets the default background first, then replaces it in the high-contrast theme.
            LinearX.BackgroundTintList = Pomocnicza.KolorTlaCalosciCST;
            if (Biezace.AktualnyMotyw == EnumMotywyAplikacji.HighContrast)
            {
                LinearX.BackgroundTintList = Pomocnicza.KolorIkonySpinnera;
            }

            // Rodzaj chooses which of the three handlers all six rows share. For a value other
            // than 1, 2 or 3, no handler is attached and the rows do not react to taps.
            switch (Rodzaj)
            {
                case 1:
                    Audio1.Click += WywolajDzwiekIZaznaczPole;
                    Audio2.Click += WywolajDzwiekIZaznaczPole;
                    Audio3.Click += WywolajDzwiekIZaznaczPole;
                    Audio4.Click += WywolajDzwiekIZaznaczPole;
                    Audio5.Click += WywolajDzwiekIZaznaczPole;
                    Audio6.Click += WywolajDzwiekIZaznaczPole;
                    break;
                case 2:
                    Audio1.Click += WywolajDzwiekIZaznaczPole2;
                    Audio2.Click += WywolajDzwiekIZaznaczPole2;
                    Audio3.Click += WywolajDzwiekIZaznaczPole2;
                    Audio4.Click += WywolajDzwiekIZaznaczPole2;
                    Audio5.Click += WywolajDzwiekIZaznaczPole2;
                    Audio6.Click += WywolajDzwiekIZaznaczPole2;
                    break;
                case 3:
                    Audio1.Click += WywolajDzwiekIZaznaczPole3;
                    Audio2.Click += WywolajDzwiekIZaznaczPole3;
                    Audio3.Click += WywolajDzwiekIZaznaczPole3;
                    Audio4.Click += WywolajDzwiekIZaznaczPole3;
                    Audio5.Click += WywolajDzwiekIZaznaczPole3;
                    Audio6.Click += WywolajDzwiekIZaznaczPole3;
                    break;
            }
            
            // Each row's Text and Tag are both set to the same "Audio1" to "Audio6" label.
            Audio1.Text = "Audio1";
            Audio2.Text = "Audio2";
            Audio3.Text = "Audio3";
            Audio4.Text = "Audio4";
            Audio5.Text = "Audio5";
            Audio6.Text = "Audio6";

            Audio1.Tag = "Audio1";
            Audio2.Tag = "Audio2";
            Audio3.Tag = "Audio3";
            Audio4.Tag = "Audio4";
            Audio5.Tag = "Audio5";
            Audio6.Tag = "Audio6";

            // Each row is made visible explicitly, whatever visibility it has in the layout.
            Audio1.Visibility = ViewStates.Visible;
            Audio2.Visibility = ViewStates.Visible;
            Audio3.Visibility = ViewStates.Visible;
            Audio4.Visibility = ViewStates.Visible;
            Audio5.Visibility = ViewStates.Visible;
            Audio6.Visibility = ViewStates.Visible;

            // Puts all six rows in the plain colours first, so that only the row chosen below ends
            // up highlighted.
            Audio1.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
            Audio1.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            Audio2.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
            Audio2.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            Audio3.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
            Audio3.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            Audio4.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
            Audio4.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            Audio5.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
            Audio5.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            Audio6.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
            Audio6.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);

            // The initial read of WybranyDzwiek remains the value when Rodzaj matches none of the
            // cases below.
            int CzyJakiZaznaczony = Biezace.WybranyDzwiek;

            // Takes the stored choice that belongs to the same sound slot as the handler attached
            // above.
            switch (Rodzaj)
            {
                case 1:
                    CzyJakiZaznaczony = Biezace.WybranyDzwiek;
                    break;
                case 2:
                    CzyJakiZaznaczony = Biezace.WybranyDzwiek2;
                    break;
                case 3:
                    CzyJakiZaznaczony = Biezace.WybranyDzwiek3;
                    break;
            }

            // A stored value from 2 to 6 highlights that row. Any other value, including 1, 0 or a
            // negative number, highlights Audio1. For example, Rodzaj 3 with WybranyDzwiek3 equal
            // to 5 highlights Audio5.
            switch (CzyJakiZaznaczony)
            {
                case 2:
                    Audio2.BackgroundTintList = Pomocnicza.KolorHoveru;
                    Audio2.SetTextColor(Pomocnicza.KolorNapisuHoveru);
                    break;
                case 3:
                    Audio3.BackgroundTintList = Pomocnicza.KolorHoveru;
                    Audio3.SetTextColor(Pomocnicza.KolorNapisuHoveru);
                    break;
                case 4:
                    Audio4.BackgroundTintList = Pomocnicza.KolorHoveru;
                    Audio4.SetTextColor(Pomocnicza.KolorNapisuHoveru);
                    break;
                case 5:
                    Audio5.BackgroundTintList = Pomocnicza.KolorHoveru;
                    Audio5.SetTextColor(Pomocnicza.KolorNapisuHoveru);
                    break;
                case 6:
                    Audio6.BackgroundTintList = Pomocnicza.KolorHoveru;
                    Audio6.SetTextColor(Pomocnicza.KolorNapisuHoveru);
                    break;
                default:
                    Audio1.BackgroundTintList = Pomocnicza.KolorHoveru;
                    Audio1.SetTextColor(Pomocnicza.KolorNapisuHoveru);
                    break;
            }

            Okno.SetView(ContentView);
            // Overwrites the shared Dialog field with the new dialog. Because it is cancelable,
            // back or an outside tap routes to this fragment's cancel listener.
            Dialog = Okno.Create();
            Dialog.SetCancelable(true);
            Dialog.SetOnCancelListener(this);
            Dialog.Show();
        }
    }
}
