/*
 * Loads saved settings into a configuration screen, hooks up its controls, and saves each switch
 * the moment it changes. WpiszDaneDoKontrolek reads two sources: the general configuration line
 * list fills the text fields, and the in-memory Biezace flags set the switches and decide which
 * icons stay visible. PodepnijZdarzenia sends every label to one shared click handler and gives
 * each switch its own handler. Each switch handler repeats the same pattern: save the stored line
 * as "true" or "false", copy the value into Biezace, clear focus from the edit views, then
 * recolour the switch thumb. TestButtonClick builds a text report of a server connection check and
 * shows it in a dialog.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Content.Res;
using Android.Media;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

using System;
using System.Linq;
using Java.IO;
using System.Collections.Generic;

using SelteNex.Adapters;
using SelteNex.Pomocnicze;

namespace SelteNex.Fragmenty
{
    public partial class fKonfiguracjaSystemu : FragmentBazowy,
        View.IOnFocusChangeListener, Android.Content.IDialogInterfaceOnCancelListener,
        MediaPlayer.IOnCompletionListener,
        QuestionDialogFragment.IQuestionDialogListener,
        ColorSettingsDialogFragment.IColorSettingsListener
    {
        /// <summary>
        /// Copies stored configuration into the controls. Icons and switches come from Biezace, not
        /// from the configuration list, so the two sources must already agree before this runs.
        /// </summary>
        private void WpiszDaneDoKontrolek()
        {
            // Each line's Id is compared with the enum values cast to byte. Ids with no case are
            // skipped. If an Id appears twice, the later line overwrites the text written by the
            // earlier one.
            foreach (KonfiguracjaLinijka konfiguracja in ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.ListaKonfiguracjaOgolnej)
            {
                switch (konfiguracja.Id)
                {
                    case (byte)EnumDefinicjaLinijkiKonfiguracji.Jezyk:
                        textView_KonfiguracjaJezykEdit.Text = konfiguracja.Dane;
                        textView_KonfiguracjaJezykEdit.Visibility = ViewStates.Visible;
                        break;
                    case (byte)EnumDefinicjaLinijkiKonfiguracji.system:
                        textView_KonfiguracjaRodzajSystemuEdit.Text = konfiguracja.Dane;
                        textView_KonfiguracjaRodzajSystemuEdit.Visibility = ViewStates.Visible;
                        break;
                    case (byte)EnumDefinicjaLinijkiKonfiguracji.IloscMiejscPoPrzecinku:
                        // The stored value is a translatable label, not a number, so it goes
                        // through the translation lookup before being shown. The weighing-type
                        // field below works the same way.
                        textView_KonfiguracjaIloscMiejscPoPrzecinkuEdit.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu(konfiguracja.Dane);
                        textView_KonfiguracjaIloscMiejscPoPrzecinkuEdit.Visibility = ViewStates.Visible;
                        break;
                    case (byte)EnumDefinicjaLinijkiKonfiguracji.RodzajWagi:
                        textView_KonfiguracjaRodzajWagiEdit.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu(konfiguracja.Dane);
                        textView_KonfiguracjaRodzajWagiEdit.Visibility = ViewStates.Visible;
                        break;
                    case (byte)EnumDefinicjaLinijkiKonfiguracji.czyWagaPodlacznona:
                        textView_CzyWagaPodlacznonaEdit.Text = konfiguracja.Dane;
                        textView_CzyWagaPodlacznonaEdit.Visibility = ViewStates.Visible;
                        break;
                    case (byte)EnumDefinicjaLinijkiKonfiguracji.NazwaWielkoscIRachunkow:
                        textView_NazwaWielkoscRachunkuEdit.Text = konfiguracja.Dane;
                        textView_NazwaWielkoscRachunkuEdit.Visibility = ViewStates.Visible;
                        break;
                    case (byte)EnumDefinicjaLinijkiKonfiguracji.SekundyDoOdswierzeniaRachunkow:
                        textView_SekundyDoOdswierzeniaRachunkowEdit.Text = konfiguracja.Dane;
                        textView_SekundyDoOdswierzeniaRachunkowEdit.Visibility = ViewStates.Visible;
                        break;
                    case (byte)EnumDefinicjaLinijkiKonfiguracji.WielkoscMenuDolnego:
                        textView_WielkoscMenuDolnegoEdit.Text = konfiguracja.Dane;
                        textView_WielkoscMenuDolnegoEdit.Visibility = ViewStates.Visible;
                        break;
                    case (byte)EnumDefinicjaLinijkiKonfiguracji.PoJakimCzasieLinijkaJakoDobanowana:
                        // A stored "0" leaves the field empty so the translated "(minuty)" hint
                        // shows. For example, "0" gives an empty box with the hint, while "15"
                        // gives "15".
                        EditText_PoJakimCzasieLinijkaJakoDobonowana.Text = konfiguracja.Dane != "0" ? konfiguracja.Dane : string.Empty;
                        EditText_PoJakimCzasieLinijkaJakoDobonowana.Hint = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("(minuty)");
                        EditText_PoJakimCzasieLinijkaJakoDobonowana.Visibility = ViewStates.Visible;
                        break;
                }
            }

            // KonfiguracjaTypowLinijek is tested one character at a time, and each digit keeps one
            // status icon visible. With "3458", the icons for 3, 4, 5 and 8 stay and those for 6,
            // 7 and 9 are hidden. These checks only ever set Gone and never set Visible, so an
            // icon hidden once stays hidden on any later call to this method.
            if (!Biezace.KonfiguracjaTypowLinijek.Contains('4'))
            {
                icons_rachunek_18.Visibility = ViewStates.Gone;
            }
            if (!Biezace.KonfiguracjaTypowLinijek.Contains('5'))
            {
                produkcja_icon_s.Visibility = ViewStates.Gone;
            }
            if (!Biezace.KonfiguracjaTypowLinijek.Contains('6'))
            {
                wyprodukowany_icon_s.Visibility = ViewStates.Gone;
            }
            if (!Biezace.KonfiguracjaTypowLinijek.Contains('7'))
            {
                do_odbioru_icon_s.Visibility = ViewStates.Gone;
            }
            if (!Biezace.KonfiguracjaTypowLinijek.Contains('8'))
            {
                zatwierdzony_do_odbioru_icon_s.Visibility = ViewStates.Gone;
            }
            if (!Biezace.KonfiguracjaTypowLinijek.Contains('9'))
            {
                wydany_icon_s.Visibility = ViewStates.Gone;
            }
            if (!Biezace.KonfiguracjaTypowLinijek.Contains('3'))
            {
                IkonaWydrukowany.Visibility = ViewStates.Gone;
            }
            // The delete icon is removed when the current session's CzyMozeUsuwac flag is false.
            if (!Biezace.CzyMozeUsuwac)
            {
                delete_icons_s.Visibility = ViewStates.Gone;
            }

            // Assigning Checked raises CheckedChange whenever the value actually changes. If the
            // switch handlers are already attached at this point, each such assignment also saves
            // the value back and clears focus.
            SwitchCompat_CzyPokazywacTylkoZmienione.Checked = Biezace.CzyPokazywacTylkoZmienione;
            SwitchCompat_CzyPokazywacZawartoscSkladnika.Checked = Biezace.CzyPokazywacZawartoscSkladnika;
            SwitchCompat_CzyPokazywacPinezke.Checked = Biezace.CzyPokazywacPinezke;
            SwitchCompat_CzyPokazywacZegar.Checked = Biezace.CzyPokazywacZegar;
            SwitchCompat_CzySumaLinijekBezDzieleniaNaKolejnosc.Checked = Biezace.CzySumaLinijekBezDzieleniaNaKolejnosc;
            SwitchCompat_CzyNoweRachunkiZLewej.Checked = Biezace.CzyNoweRachunkiZLewej;

            SwitchCompat_CzyPokazywacGarmazerke.Checked = Biezace.CzyWyswietlacGarmazerke;
            SwitchCompat_CzyWysylacWiadomoscDoKelnera.Checked = Biezace.CzyWysylacWiadomoscDoKelnera;
            SwitchCompat_CzyLiczycRachunki.Checked = Biezace.CzyLiczycRachunki;
            SwitchCompat_CzyWyjaczycDzwiek.Checked = Biezace.CzyWylaczycDzwiek;
            SwitchCompat_CzyZaznaczacCalaKolejnosc.Checked = Biezace.CzyZaznaczacCalaKolejnosc;
            SwitchCompat_CzyPotwierdzenieZatwierdzenia.Checked = Biezace.CzyPotwierdzenieZatwierdzenia;
            SwitchCompat_CzyPokazywacInne.Checked = Biezace.CzyPokazywacInne;
            SwitchCompat_CzyPokazywacNaStolik.Checked = Biezace.CzyPokazywacNaStolik;
            SwitchCompat_CzyPokazywacNaWynos.Checked = Biezace.CzyPokazywacNaWynos;
            SwitchCompat_CzyPokazywacZDostawa.Checked = Biezace.CzyPokazywacNaDostawe;


            // Thumb colour follows the checked state: the toolbar background colour when on, light
            // gray when off. Eleven of the sixteen switches set above are tinted here. The other
            // five get their tint only from their CheckedChange handlers.
            if (SwitchCompat_CzyPokazywacGarmazerke.Checked)
                SwitchCompat_CzyPokazywacGarmazerke.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            else
                SwitchCompat_CzyPokazywacGarmazerke.ThumbDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));

            if (SwitchCompat_CzyLiczycRachunki.Checked)
                SwitchCompat_CzyLiczycRachunki.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            else
                SwitchCompat_CzyLiczycRachunki.ThumbDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));

            if (SwitchCompat_CzyPotwierdzenieZatwierdzenia.Checked)
                SwitchCompat_CzyPotwierdzenieZatwierdzenia.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            else
                SwitchCompat_CzyPotwierdzenieZatwierdzenia.ThumbDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));

            // Here the thumb is coloured while sound is switched off, because this switch's
            // checked state means "turn sound off".
            if (SwitchCompat_CzyWyjaczycDzwiek.Checked)
                SwitchCompat_CzyWyjaczycDzwiek.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            else
                SwitchCompat_CzyWyjaczycDzwiek.ThumbDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));

            if (SwitchCompat_CzyPokazywacTylkoZmienione.Checked)
                SwitchCompat_CzyPokazywacTylkoZmienione.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            else
                SwitchCompat_CzyPokazywacTylkoZmienione.ThumbDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));

            if (SwitchCompat_CzyPokazywacZawartoscSkladnika.Checked)
                SwitchCompat_CzyPokazywacZawartoscSkladnika.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            else
                SwitchCompat_CzyPokazywacZawartoscSkladnika.ThumbDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));

            if (SwitchCompat_CzyPokazywacPinezke.Checked)
                SwitchCompat_CzyPokazywacPinezke.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            else
                SwitchCompat_CzyPokazywacPinezke.ThumbDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));
            if (SwitchCompat_CzyPokazywacZegar.Checked)
                SwitchCompat_CzyPokazywacZegar.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            else
                SwitchCompat_CzyPokazywacZegar.ThumbDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));
            if (SwitchCompat_CzySumaLinijekBezDzieleniaNaKolejnosc.Checked)
                SwitchCompat_CzySumaLinijekBezDzieleniaNaKolejnosc.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            else
                SwitchCompat_CzySumaLinijekBezDzieleniaNaKolejnosc.ThumbDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));

            // Each block reads Checked after the assignment above, so the colour matches the value
            // just loaded from Biezace.
            if (SwitchCompat_CzyNoweRachunkiZLewej.Checked)
                SwitchCompat_CzyNoweRachunkiZLewej.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            else
                SwitchCompat_CzyNoweRachunkiZLewej.ThumbDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));

            if (SwitchCompat_CzyZaznaczacCalaKolejnosc.Checked)
                SwitchCompat_CzyZaznaczacCalaKolejnosc.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            else
                SwitchCompat_CzyZaznaczacCalaKolejnosc.ThumbDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));
        }

        /// <summary>
        /// Attaches every event handler this screen uses. Subscribing with += adds a handler each
        /// time, so calling this twice would make each switch change save twice.
        /// </summary>
        public override void PodepnijZdarzenia()
        {
            // All labels share TextViewClick, so that one handler has to tell the labels apart by
            // the sender it receives.
            textView_KonfiguracjaJezyk.Click += TextViewClick;
            textView_KonfiguracjaRodzajSystemu.Click += TextViewClick;
            textView_Dzwiek.Click += TextViewClick;
            textView_Dzwiek2.Click += TextViewClick;
            textView_Dzwiek3.Click += TextViewClick;
            textView_Drukarka.Click += TextViewClick;
            textView_KonfiguracjaSerwer.Click += TextViewClick;
            textView_KonfiguracjaIloscMiejscPoPrzecinku.Click += TextViewClick;
            textView_KonfiguracjaRodzajWagi.Click += TextViewClick;
            textView_ZycieRachunku.Click += TextViewClick;
            textView_NazwaWielkoscRachunku.Click += TextViewClick;
            textView_SekundyDoOdswierzeniaRachunkow.Click += TextViewClick;
            textView_WielkoscMenuDolnego.Click += TextViewClick;
            textView_ZmianaPoCzasie1.Click += TextViewClick;
            textView_PoJakimCzasieLinijkaJakoDobonowana.Click += TextViewClick;

            // Some handler names end in _Click and others in _CheckedChange, but every one of them
            // is subscribed to CheckedChange.
            SwitchCompat_CzyPokazywacTylkoZmienione.CheckedChange += SwitchCompat_CzyPokazywacTylkoZmienione_Click;
            SwitchCompat_CzyPokazywacGarmazerke.CheckedChange += SwitchCompat_CzyPokazywacGarmazerke_CheckedChange;
            SwitchCompat_CzyLiczycRachunki.CheckedChange += SwitchCompat_CzyLiczycRachunki_CheckedChange;
            SwitchCompat_CzyPotwierdzenieZatwierdzenia.CheckedChange += SwitchCompat_CzyPotwierdzenieZatwierdzenia_CheckedChange;
            SwitchCompat_CzyWyjaczycDzwiek.CheckedChange += SwitchCompat_CzyWyjaczycDzwiek_CheckedChange;
            SwitchCompat_CzyPokazywacZawartoscSkladnika.CheckedChange += SwitchCompat_CzyPokazywacZawartoscSkladnika_Click;
            SwitchCompat_CzyPokazywacPinezke.CheckedChange += SwitchCompat_CzyPokazywacPinezke_CheckedChange;
            SwitchCompat_CzyPokazywacZegar.CheckedChange += SwitchCompat_CzyPokazywacZegar_CheckedChange;
            SwitchCompat_CzySumaLinijekBezDzieleniaNaKolejnosc.CheckedChange += SwitchCompat_CzySumaLinijekBezDzieleniaNaKolejnosc_CheckedChange;
            SwitchCompat_CzyNoweRachunkiZLewej.CheckedChange += SwitchCompat_CzyNoweRachunkiZLewej_CheckedChange;
            SwitchCompat_CzyZaznaczacCalaKolejnosc.CheckedChange += SwitchCompat_CzyZaznaczacCalaKolejnosc_CheckedChange;
            SwitchCompat_CzyWysylacWiadomoscDoKelnera.CheckedChange += SwitchCompat_CzyWysylacWiadomoscDoKelnera_CheckedChange;
            SwitchCompat_CzyPokazywacInne.CheckedChange += SwitchCompat_CzyPokazywacInne_CheckedChange;
            SwitchCompat_CzyPokazywacNaStolik.CheckedChange += SwitchCompat_CzyPokazywacNaStolik_CheckedChange;
            SwitchCompat_CzyPokazywacNaWynos.CheckedChange += SwitchCompat_CzyPokazywacNaWynos_CheckedChange;
            SwitchCompat_CzyPokazywacZDostawa.CheckedChange += SwitchCompat_CzyPokazywacZDostawa_CheckedChange;
        }



        /// <summary>
        /// Reads the connection settings and checks the server step by step, adding one line to the
        /// report for each result. The SQL calls run synchronously inside the click handler, so the
        /// dialog appears only after every lookup returns.
        /// </summary>
        private void TestButtonClick(object sender, EventArgs e)
        {
            // The report begins with a row of dashes, and every later part is added after a
            // newline.
            string wynik = "------";

            string serwer = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.Serwer);
            string uzytkownik = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.User);
            string haslo = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.Haslo);
            string baza = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.BazaDanych);
            string skrotOpearatora = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.SkrotOperatora);
            // The workstation number is read as an int and turned back into a string for its
            // lookup further down.
            int numerStanowiska = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.PobierzLinijkeKonfiguracji<int>(EnumDefinicjaLinijkiKonfiguracji.NumerStanowiska);
            string nazwaPSZ = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.NazwaPSZ);

            // When no connection string can be built, none of the queries run, and the report
            // holds only the error line.
            if (!SQLDostep.CreateConnectionString(serwer, baza, uzytkownik, haslo))
            {
                wynik += $"\n{NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Błąd tworzenia connection stringa")}";
            }
            else
            {
                List<string> odpowiedzi = SQLDostep.WersjaSQL();
                // An empty version list counts as a failed connection. In that case
                // SQLDostep.OstatniBlad is added so the report shows the underlying error.
                if (odpowiedzi.Count == 0)
                {
                    wynik += $"\n{NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Błąd tworzenia connection stringa")}";
                    wynik += $"\n{SQLDostep.OstatniBlad}";
                }
                else
                {
                    // Every row returned by the version query becomes its own line in the report.
                    foreach (string wiersz in odpowiedzi)
                    {
                        wynik += $"\n{wiersz}";
                    }

                    // The variable id is reused for three lookups in turn. For each one, null or
                    // empty adds a translated "Brak" line, and any other value adds a prefixed
                    // line. For example, operator id "12" is reported as "OPR-12".
                    string id = SQLDostep.PobierzIDOperatora(skrotOpearatora);
                    if (string.IsNullOrEmpty(id))
                    {
                        wynik += $"\n{NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Brak operatora")}";
                    }
                    else
                    {
                        wynik += $"\nOPR-{id}";
                    }

                    // The workstation number is passed as text. For example, 3 is looked up as
                    // "3", and a result "Bar" is reported as "STA-Bar".
                    id = SQLDostep.PobierzOpisStanowiska(numerStanowiska.ToString());
                    if (string.IsNullOrEmpty(id))
                    {
                        wynik += $"\n{NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Brak stanowiska")}";
                    }
                    else
                    {
                        wynik += $"\nSTA-{id}";
                    }

                    // The PSZ lookup uses the stored PSZ name, not a number, and a found value is
                    // reported with the "PSZ-" prefix.
                    id = SQLDostep.PobierzOpisPSZ(nazwaPSZ);
                    if (string.IsNullOrEmpty(id))
                    {
                        wynik += $"\n{NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Brak PSZ")}";
                    }
                    else
                    {
                        wynik += $"\nPSZ-{id}";
                    }
                }
            }

            // The dialog is built on the hosting Activity. Its OK button has an empty handler, so
            // clicking it only closes the dialog.
            AlertDialog.Builder dialog = new AlertDialog.Builder(Activity);
            dialog.SetTitle(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Test połączenia z serwerem"));
            dialog.SetMessage(wynik);
            dialog.SetPositiveButton("OK", delegate (object senderAlert, DialogClickEventArgs args) { });
            dialog.Show();
        }

        /// <summary>
        /// Saves the delivery switch to the configuration line
        /// EnumDefinicjaLinijkiKonfiguracji.Wynos, then updates Biezace.CzyPokazywacNaDostawe.
        /// </summary>
        private void SwitchCompat_CzyPokazywacZDostawa_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // bool.ToString gives "True" or "False", and ToLower stores it as "true" or "false",
            // the same text every switch handler writes.
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.Wynos, e.IsChecked.ToString().ToLower() ?? string.Empty));

            Biezace.CzyPokazywacNaDostawe = e.IsChecked;
            // Removes focus from every view in ListatViewEdit, so any text field being edited is
            // left when a switch is toggled.
            ListatViewEdit.ForEach(X => X.ClearFocus());

            // The tint is set from e.IsChecked, the new state, not from reading the switch again.
            if (e.IsChecked)
                SwitchCompat_CzyPokazywacZDostawa.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            else
                SwitchCompat_CzyPokazywacZDostawa.ThumbDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));
        }

        /// <summary>
        /// Works the same way for the take-away switch, saved under the NaWynos line. The line is
        /// written before Biezace changes, so the saved value and the in-memory flag agree once the
        /// handler returns.
        /// </summary>
        private void SwitchCompat_CzyPokazywacNaWynos_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.NaWynos, e.IsChecked.ToString().ToLower() ?? string.Empty));

            Biezace.CzyPokazywacNaWynos = e.IsChecked;
            ListatViewEdit.ForEach(X => X.ClearFocus());

            if (e.IsChecked)
                SwitchCompat_CzyPokazywacNaWynos.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            else
                SwitchCompat_CzyPokazywacNaWynos.ThumbDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));
        }

        /// <summary>
        /// Works the same way for the table-service switch, saved under the NaStolik line and
        /// mirrored into Biezace.CzyPokazywacNaStolik.
        /// </summary>
        private void SwitchCompat_CzyPokazywacNaStolik_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.NaStolik, e.IsChecked.ToString().ToLower() ?? string.Empty));

            Biezace.CzyPokazywacNaStolik = e.IsChecked;
            ListatViewEdit.ForEach(X => X.ClearFocus());

            if (e.IsChecked)
                SwitchCompat_CzyPokazywacNaStolik.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            else
                SwitchCompat_CzyPokazywacNaStolik.ThumbDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));
        }

        /// <summary>
        /// Works the same way for the "other" switch, saved under the Inne line.
        /// Biezace.CzyPokazywacInne is updated right away, so code that reads it sees the change
        /// without reloading configuration.
        /// </summary>
        private void SwitchCompat_CzyPokazywacInne_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.Inne, e.IsChecked.ToString().ToLower() ?? string.Empty));

            Biezace.CzyPokazywacInne = e.IsChecked;
            ListatViewEdit.ForEach(X => X.ClearFocus());

            if (e.IsChecked)
                SwitchCompat_CzyPokazywacInne.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            else
                SwitchCompat_CzyPokazywacInne.ThumbDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));
        }

        /// <summary>
        /// Saves whether selection covers the whole sequence, under the line named after the
        /// Biezace flag it updates.
        /// </summary>
        private void SwitchCompat_CzyZaznaczacCalaKolejnosc_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyZaznaczacCalaKolejnosc, e.IsChecked.ToString().ToLower() ?? string.Empty));

            Biezace.CzyZaznaczacCalaKolejnosc = e.IsChecked;
            ListatViewEdit.ForEach(X => X.ClearFocus());

            if (e.IsChecked)
                SwitchCompat_CzyZaznaczacCalaKolejnosc.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            else
                SwitchCompat_CzyZaznaczacCalaKolejnosc.ThumbDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));
        }

        /// <summary>
        /// Saves whether a message is sent to the waiter. This switch is not tinted when the screen
        /// loads, so its first tint comes from this handler.
        /// </summary>
        private void SwitchCompat_CzyWysylacWiadomoscDoKelnera_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyWysylacWiadomoscDoKelnera, e.IsChecked.ToString().ToLower() ?? string.Empty));

            Biezace.CzyWysylacWiadomoscDoKelnera = e.IsChecked;
            ListatViewEdit.ForEach(X => X.ClearFocus());

            if (e.IsChecked)
                SwitchCompat_CzyWysylacWiadomoscDoKelnera.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            else
                SwitchCompat_CzyWysylacWiadomoscDoKelnera.ThumbDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));
        }

        /// <summary>
        /// Saves the pin visibility switch. Like every switch handler here, it writes the line,
        /// updates Biezace, clears focus, and then recolours the thumb, in that order.
        /// </summary>
        private void SwitchCompat_CzyPokazywacPinezke_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyPokazywacPinezke, e.IsChecked.ToString().ToLower() ?? string.Empty));

            Biezace.CzyPokazywacPinezke = e.IsChecked;
            ListatViewEdit.ForEach(X => X.ClearFocus());

            if (e.IsChecked)
                SwitchCompat_CzyPokazywacPinezke.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
            else
                SwitchCompat_CzyPokazywacPinezke.ThumbDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));
        }
    }
}
