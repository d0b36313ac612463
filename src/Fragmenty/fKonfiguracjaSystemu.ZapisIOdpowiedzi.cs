/*
 * Saves the settings a user edits in the system configuration screen and reacts to results coming
 * back from its dialogs. ZapiszLinijkeEditText picks a configuration line from the edit field's
 * Tag, checks and clamps numeric values, then writes each value both into Biezace and through
 * ObslugaPrefencjiDoZapisuKonfiguracji.Singleton. OnCancel runs when a dialog is dismissed. It
 * restores the default colours of the row that opened the dialog, and it can also rebuild the bill
 * line type setting from the tags in ListaTVZycieRachunku. ZadajPytanie opens a
 * QuestionDialogFragment with a numeric question ID. The chosen answer returns to
 * OnAnswerSelected, which uses that same ID to decide which setting to store and what in-memory
 * state to update.
 */
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Hardware;
using Android.Media;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;
using SelteNex.Enumy;
using SelteNex.Komunikacja;
using SelteNex.Pomocnicze;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.Threading;
using static Android.Views.View;
using static Android.Widget.NumberPicker;
using Debug = System.Diagnostics.Debug;
using Exception = System.Exception;
using Process = System.Diagnostics.Process;
using Timer = System.Threading.Timer;

namespace SelteNex.Fragmenty
{
    public partial class fKonfiguracjaSystemu : FragmentBazowy, IOnFocusChangeListener,
        Android.Content.IDialogInterfaceOnCancelListener, Android.Media.MediaPlayer.IOnCompletionListener,
        QuestionDialogFragment.IQuestionDialogListener, ColorSettingsDialogFragment.IColorSettingsListener

    {
        List<AppCompatTextView> ListaTextView = new List<AppCompatTextView>();
        List<View> ListatViewEdit = new List<View>();

        /// <summary>
        /// Read by position in OnCancel: a Tag of "1" means the option is switched on. Positions 0
        /// to 5 and 7 map to bill line type codes, and position 6 maps to the delete permission.
        /// </summary>
        List<AppCompatTextView> ListaTVZycieRachunku = new List<AppCompatTextView>();

        /// <summary>
        /// Switches on the field's Tag text, so every edit field routed here needs its Tag set to
        /// one of these labels. A label that matches no case saves nothing. Text settings are
        /// stored as typed, and null text becomes an empty string. Numeric settings are parsed as a
        /// byte, so anything outside 0–255 or not an integer counts as invalid input.
        /// </summary>
        public void ZapiszLinijkeEditText(AppCompatEditText ET)
        {
            switch (ET.Tag.ToString())
            {
                case "Serwer":
                    // Colons in the server name are stored as commas, so "host:1433" is saved as
                    // "host,1433".
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.NazwaSerweraHKDS, ET.Text.Replace(':', ',') ?? string.Empty));
                    break;
                case "Baza danych":
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.BazaKonfiguracyjnaHKDS, ET.Text ?? string.Empty));
                    break;
                case "Konfiguracja Wagi":
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.KonfiguracjaWagi, ET.Text ?? string.Empty));
                    break;
                case "Numer stanowiska":
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.NumerStanowiskaHKDS, ET.Text ?? string.Empty));
                    break;
                case "Użytkownik":
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.LoginUzytkownikaHKDS, ET.Text ?? string.Empty));
                    break;
                case "Hasło":
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.HasloHKDS, ET.Text ?? string.Empty));
                    break;
                case "PSZ":
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.PSZ_HKDS, ET.Text ?? string.Empty));
                    break;
                case "Skrót operatora":
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.SkrotOperatoraHKDS, ET.Text ?? string.Empty));
                    break;
                case "Wybrana drukarka":
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.WybranaDrukarka, ET.Text ?? string.Empty));
                    break;
                case "Po jakim czasie drugi kolor (min)":
                    // Input that fails to parse, such as "abc" or "300", stores 0 both in Biezace
                    // and in the saved configuration, so the two never disagree.
                    if (byte.TryParse(ET.Text, out byte odp))
                    {
                        Biezace.CzasDrugiKolorRachunku = odp;
                        ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.DrugiKolorRachunkow, odp.ToString() ?? string.Empty));
                    }
                    else
                    {
                        Biezace.CzasDrugiKolorRachunku = 0;
                        ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.DrugiKolorRachunkow, "0"));
                    }
                    break;
                // Same rule as the second colour: invalid input stores 0 in memory and in the
                // saved line.
                case "Po jakim czasie trzeci kolor (min)":
                    if (byte.TryParse(ET.Text, out byte odp2))
                    {
                        Biezace.CzasTrzeciKolorRachunku = odp2;
                        ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.TrzeciKolorRachunkow, odp2.ToString() ?? string.Empty));
                    }
                    else
                    {
                        Biezace.CzasTrzeciKolorRachunku = 0;
                        ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.TrzeciKolorRachunkow, "0"));
                    }
                    break;
                // Same parsing rule: a valid byte is kept as is, and anything else becomes 0 in
                // both places.
                case "Czas dobonowania linijki (min)":
                    if (byte.TryParse(ET.Text, out byte odp3))
                    {
                        Biezace.PoJakimCzasieLinijkaJakoDobonowana = odp3;
                        ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.CzasDoDobonowaniaLinijki, odp3.ToString() ?? string.Empty));
                    }
                    else
                    {
                        Biezace.PoJakimCzasieLinijkaJakoDobonowana = 0;
                        ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.CzasDoDobonowaniaLinijki, "0"));
                    }
                    break;
                // Valid range is 1–15. Above 15 the value becomes 15, and 0 becomes 3 rather than
                // 1, each with a toast. For example, "20" is saved as 15. Text that does not parse
                // saves nothing and only puts the current value back into the field.
                case "Wielkość rachunku":
                    if (byte.TryParse(ET.Text, out byte odp4))
                    {
                        if (odp4 > 15)
                        {
                            Biezace.WielkoscRachunku = 15;
                            Pomocnicza.DisplayToast(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Błąd - wielkość rachunku powinna wynosić od 1 do 15"), Activity);
                        }
                        else if (odp4 <= 0)
                        {
                            Biezace.WielkoscRachunku = 3;
                            Pomocnicza.DisplayToast(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Błąd - wielkość rachunku powinna wynosić od 1 do 15"), Activity);
                        }
                        else
                        {
                            Biezace.WielkoscRachunku = odp4;
                        }
                        ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.WielkoscRachunku, Biezace.WielkoscRachunku.ToString() ?? string.Empty));
                        // Writes the value actually kept back into the field, so a clamped entry
                        // like "20" shows as 15.
                        textView_NazwaWielkoscRachunkuEdit.Text = Biezace.WielkoscRachunku.ToString();
                    }
                    else
                    {
                        Pomocnicza.DisplayToast(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Błąd - wielkość rachunku powinna wynosić od 1 do 15"), Activity);
                        textView_NazwaWielkoscRachunkuEdit.Text = Biezace.WielkoscRachunku.ToString();
                    }
                    break;
                // A byte cannot be negative, so only values above 30 fall into the error branch.
                // They are reset to 10, not to 30; for example, "45" is saved as 10.
                case "Sekundy po kliknięciu":
                    if (byte.TryParse(ET.Text, out byte odp5))
                    {
                        if (odp5 > 30 || odp5 < 0)
                        {
                            Biezace.SekundyDoOdswierzeniaRachunkow = 10;
                            Pomocnicza.DisplayToast(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Błąd - ilość sekund musi znajdować się w przedziale 0 - 30"), null);
                        }
                        else
                        {
                            Biezace.SekundyDoOdswierzeniaRachunkow = odp5;
                        }
                        ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.SekundyDoOdswierzeniaRachunek, Biezace.SekundyDoOdswierzeniaRachunkow.ToString() ?? string.Empty));
                        // Shows the stored value, which may differ from what was typed after the
                        // reset to 10.
                        textView_SekundyDoOdswierzeniaRachunkowEdit.Text = Biezace.SekundyDoOdswierzeniaRachunkow.ToString();
                    }
                    else
                    {
                        Pomocnicza.DisplayToast(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Błąd - ilość sekund musi znajdować się w przedziale 0 - 30"), Activity);
                        textView_SekundyDoOdswierzeniaRachunkowEdit.Text = Biezace.SekundyDoOdswierzeniaRachunkow.ToString();
                    }
                    break;
                // Valid range is 1–10. Above 10 the value becomes 10 and 0 becomes 1, each with a
                // toast; for example, "12" is saved as 10. Text that does not parse keeps the
                // previous value without saving.
                case "Wielkość menu dolnego":
                    if (byte.TryParse(ET.Text, out byte odp6))
                    {
                        if (odp6 > 10)
                        {
                            Biezace.WielkoscMenuDolnego = 10;
                            Pomocnicza.DisplayToast(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Błąd - wielkość menu dolnego powinna wynosić od 1 do 10"), Activity);
                        }
                        else if (odp6 <= 0)
                        {
                            Biezace.WielkoscMenuDolnego = 1;
                            Pomocnicza.DisplayToast(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Błąd - wielkość menu dolnego powinna wynosić od 1 do 10"), Activity);
                        }
                        else
                        {
                            Biezace.WielkoscMenuDolnego = odp6;
                        }
                        ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.WielkoscMenuDolnego, Biezace.WielkoscMenuDolnego.ToString()));
                        // Replaces the typed text with the value that was stored after clamping.
                        textView_WielkoscMenuDolnegoEdit.Text = Biezace.WielkoscMenuDolnego.ToString();
                    }
                    else
                    {
                        Pomocnicza.DisplayToast(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Błąd - wielkość menu dolnego powinna wynosić od 1 do 10"), Activity);
                        textView_WielkoscMenuDolnegoEdit.Text = Biezace.WielkoscMenuDolnego.ToString();
                    }
                    break;
            }
        }

        #region Ustawienia
        #region Dźwięk ustawienia

        /// <summary>
        /// Lista aktywnych odtwarzaczy dźwięku
        /// </summary>
        private static List<MediaPlayer> activePlayers = new List<MediaPlayer>();

        #endregion
        #endregion

        /// <summary>
        /// Receives cancellation from any dialog that uses this fragment as its cancel listener.
        /// Configuration lists in Biezace are cleared first, for every dialog. The database
        /// connection dialog and the colour/sorting menu each reset only their own row and return
        /// early. Any other dialog falls through to a reset of every selectable row, followed by
        /// the bill line type rebuild.
        /// </summary>
        public void OnCancel(IDialogInterface dialog)
        {
            Biezace.WyczyscListyKonfiguracji();
            if (DialogPolaczenieZBaza != null && dialog.Equals(DialogPolaczenieZBaza))
            {
                textView_KonfiguracjaSerwer.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                textView_KonfiguracjaSerwer.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                textView_KonfiguracjaSerwer.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;
                return;
            }
            else if (MenuKoloryISortowanie != null && dialog.Equals(MenuKoloryISortowanie))
            {
                textView_ZmianaPoCzasie1.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                textView_ZmianaPoCzasie1.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                textView_ZmianaPoCzasie1.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;
                return;
            }
            // A dialog that is not one of the two known ones does not identify which row opened
            // it, so all rows are put back to the default background, text and icon tint.
            textView_Dzwiek.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
            textView_Dzwiek.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            textView_Dzwiek.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;

            textView_Dzwiek2.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
            textView_Dzwiek2.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            textView_Dzwiek2.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;

            textView_Dzwiek3.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
            textView_Dzwiek3.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            textView_Dzwiek3.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;

            textView_Drukarka.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
            textView_Drukarka.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            textView_Drukarka.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;

            textView_ZycieRachunku.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
            textView_ZycieRachunku.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            textView_ZycieRachunku.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;

            textView_KonfiguracjaRodzajWagi.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
            textView_KonfiguracjaRodzajWagi.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            textView_KonfiguracjaRodzajWagi.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;

            textView_KonfiguracjaIloscMiejscPoPrzecinku.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
            textView_KonfiguracjaIloscMiejscPoPrzecinku.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            textView_KonfiguracjaIloscMiejscPoPrzecinku.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;

            textView_KonfiguracjaJezyk.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
            textView_KonfiguracjaJezyk.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            textView_KonfiguracjaJezyk.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;

            textView_KonfiguracjaSerwer.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
            textView_KonfiguracjaSerwer.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            textView_KonfiguracjaSerwer.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;

            #region TYPY LINIJEK RACHUNKU
            // Builds a comma-separated list of type codes in position order: 0→4, 1→5, 2→6, 3→7,
            // 4→8, 5→9, 7→3. Position 6 adds no code and only sets the delete flag. Each icon's
            // visibility follows its switch. Example: positions 0, 5 and 7 switched on give
            // ",4,9,3".
            if (ListaTVZycieRachunku.Count > 4)
            {
                string zwrot = string.Empty;
                bool CzyMozeUsuwacTeraz = false;

                if (ListaTVZycieRachunku.ElementAtOrDefault(0).Tag.ToString() == "1")
                {
                    icons_rachunek_18.Visibility = ViewStates.Visible;
                    zwrot += ",4";
                }
                else
                    icons_rachunek_18.Visibility = ViewStates.Gone;

                if (ListaTVZycieRachunku.ElementAtOrDefault(1).Tag.ToString() == "1")
                {
                    produkcja_icon_s.Visibility = ViewStates.Visible;
                    zwrot += ",5";
                }
                else
                    produkcja_icon_s.Visibility = ViewStates.Gone;

                if (ListaTVZycieRachunku.ElementAtOrDefault(2).Tag.ToString() == "1")
                {
                    wyprodukowany_icon_s.Visibility = ViewStates.Visible;
                    zwrot += ",6";
                }
                else
                    wyprodukowany_icon_s.Visibility = ViewStates.Gone;

                if (ListaTVZycieRachunku.ElementAtOrDefault(3).Tag.ToString() == "1")
                {
                    do_odbioru_icon_s.Visibility = ViewStates.Visible;
                    zwrot += ",7";
                }
                else
                    do_odbioru_icon_s.Visibility = ViewStates.Gone;

                if (ListaTVZycieRachunku.ElementAtOrDefault(4).Tag.ToString() == "1")
                {
                    zatwierdzony_do_odbioru_icon_s.Visibility = ViewStates.Visible;
                    zwrot += ",8";
                }
                else
                    zatwierdzony_do_odbioru_icon_s.Visibility = ViewStates.Gone;

                if (ListaTVZycieRachunku.ElementAtOrDefault(5).Tag.ToString() == "1")
                {
                    wydany_icon_s.Visibility = ViewStates.Visible;
                    zwrot += ",9";
                }
                else
                    wydany_icon_s.Visibility = ViewStates.Gone;

                if (ListaTVZycieRachunku.ElementAtOrDefault(6).Tag.ToString() == "1")
                {
                    delete_icons_s.Visibility = ViewStates.Visible;
                    CzyMozeUsuwacTeraz = true;
                }
                else
                    delete_icons_s.Visibility = ViewStates.Gone;

                if (ListaTVZycieRachunku.ElementAtOrDefault(7).Tag.ToString() == "1")
                {
                    this.IkonaWydrukowany.Visibility = ViewStates.Visible;
                    zwrot += ",3";
                }
                else
                    IkonaWydrukowany.Visibility = ViewStates.Gone;
                // Removes the leading comma, turning ",4,9,3" into "4,9,3".
                if (!string.IsNullOrEmpty(zwrot))
                    zwrot = zwrot.Substring(1);
                // A string shorter than three characters holds at most one code, for example "6".
                // It is then replaced (not extended) with "3,9", and the printed and issued icons
                // are shown. So at least two types always remain configured.
                if (zwrot.Length < (3))
                {
                    this.IkonaWydrukowany.Visibility = ViewStates.Visible;
                    wydany_icon_s.Visibility = ViewStates.Visible;
                    zwrot = "3,9";
                }
                // Saves the final type list, including the "3,9" fallback when it was applied.
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.KonfiguracjaTypowLinijekRachunku, zwrot ?? string.Empty));

                // bool.ToString() gives "True" or "False", so ToLower stores "true" or "false".
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyMoznaUsuwacLinijkiRachunku, CzyMozeUsuwacTeraz.ToString().ToLower() ?? string.Empty));
                // Saves the current Biezace flag unchanged, so it is stored together with the
                // other two lines.
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyZmianaTypowPoKolei, Biezace.CzyZmianaTypowOperacjiPoKolei.ToString().ToLower() ?? string.Empty));

                // The in-memory values are updated only after the saves. ResetSemafora is called
                // last, once both the stored and the in-memory settings hold the new types.
                Biezace.KonfiguracjaTypowLinijek = zwrot;
                Biezace.CzyMozeUsuwac = CzyMozeUsuwacTeraz;
                Watek.Singleton.ResetSemafora();
                #endregion
            }
        }

        /// <summary>
        /// Callback from QuestionDialogFragment; questionID is the ID that ZadajPytanie passed when
        /// it opened the dialog. The host is cast directly to ConfigAcivity. If the fragment has no
        /// Activity, nothing is handled. An answer containing "EXITFROMQUESTION" marks a dialog the
        /// user left without choosing.
        /// </summary>
        public void OnAnswerSelected(int questionID, string selectedAnswer, int selectedItem)
        {
            ConfigAcivity parentActivity = (ConfigAcivity)Activity;
            if (parentActivity == null)
            {
                return;
            }
            switch (questionID)
            {
                // ID 0 and any unknown ID only show a toast with the raw ID and answer; nothing is
                // saved.
                case 0:
                default:
                    Toast.MakeText(Context, $"Question ID: {questionID}, Selected Answer: {selectedAnswer}", ToastLength.Short).Show();
                    break;
                case 1:
                    if (selectedAnswer.Contains("EXITFROMQUESTION"))
                    {
                        Toast.MakeText(Context, NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Zrezygnowano z wyboru"), ToastLength.Short).Show();
                    }
                    else
                    {
                        // The answer text must match an EnumJezyk member name exactly, otherwise
                        // Enum.Parse throws. Labels are then rewritten in the activity, in the
                        // fragment tagged "MENU" if it is present, and in this fragment, so all
                        // visible text switches to the new language.
                        ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.WybranyJezyk, selectedAnswer));
                        textView_KonfiguracjaJezykEdit.Text = selectedAnswer;
                        Biezace.WybranyJezyk = Enum.Parse<EnumJezyk>(selectedAnswer);
                        parentActivity.WpiszNazwy();
                        var Fragment = (fKonfiguracja)this.Activity.SupportFragmentManager.FindFragmentByTag("MENU");
                        if (Fragment != null)
                        {
                            Fragment.WpiszNazwy();
                        }
                        WpiszNazwy();
                    }
                    break;
                case 2:
                    if (selectedAnswer.Contains("EXITFROMQUESTION"))
                    {
                        Toast.MakeText(Context, NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Zrezygnowano z wyboru"), ToastLength.Short).Show();
                        break;
                    }
                    else
                    {
                        // Only the saved line and the label change here; no Biezace value is set
                        // for the system kind.
                        ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.RodzajSystemu, selectedAnswer));
                        textView_KonfiguracjaRodzajSystemuEdit.Text = selectedAnswer;
                        break;
                    }
                case 3:
                    if (selectedAnswer.Contains("EXITFROMQUESTION"))
                    {
                        Toast.MakeText(Context, NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Zrezygnowano z wyboru"), ToastLength.Short).Show();
                        break;
                    }
                    else
                    {
                        // Stores the answer text as the precision setting and shows it on the
                        // label; Biezace is not touched here.
                        ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.DokladnoscDzialaniaWLinijce, selectedAnswer));
                        textView_KonfiguracjaIloscMiejscPoPrzecinkuEdit.Text = selectedAnswer;
                        break;
                    }
                case 4:
                    // Unlike the other questions, leaving this dialog is not just a cancel. It
                    // saves the translated word "Brak" as the scale type, while Biezace.RodzajWagi
                    // and the label stay as they were.
                    if (selectedAnswer.Contains("EXITFROMQUESTION"))
                    {
                        ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.RodzajWagi, NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Brak")));
                        break;
                    }
                    else
                    {
                        ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.RodzajWagi, selectedAnswer));
                        // Only these exact answer strings change Biezace.RodzajWagi. Any other
                        // answer is still saved and shown on the label, but the in-memory scale
                        // type keeps its previous value.
                        switch (selectedAnswer)
                        {
                            case "CAS":
                                Biezace.RodzajWagi = EnumRodzajWagi.CAS;
                                break;
                            case "RADWAG":
                                Biezace.RodzajWagi = EnumRodzajWagi.RADWAG;
                                break;
                            case "FAWAGWS1":
                                Biezace.RodzajWagi = EnumRodzajWagi.FAWAGWS1;
                                break;
                            case "DIGI":
                                Biezace.RodzajWagi = EnumRodzajWagi.DIGI;
                                break;
                            default:
                                break;
                        }
                        textView_KonfiguracjaRodzajWagiEdit.Visibility = ViewStates.Visible;
                        textView_KonfiguracjaRodzajWagiEdit.Text = selectedAnswer;
                        break;
                    }
                case 5:
                    if (selectedAnswer.Contains("EXITFROMQUESTION"))
                    {
                        Toast.MakeText(Context, NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Zrezygnowano z wyboru"), ToastLength.Short).Show();
                        break;
                    }
                    else
                    {
                        // The saved line holds the answer text, but the in-memory mode is chosen
                        // by the item's position. The answer list must therefore be offered in the
                        // order 0–4 shown below. A position outside 0–4 falls back to
                        // StalyKolorRachunkow.
                        ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.PoCzymRachunekZmienia, selectedAnswer));
                        switch (selectedItem)
                        {
                            case 0:
                                Biezace.JakZmieniamyRachunki = EnumPoCzymZmieniamyRachunki.StalyKolorRachunkow;
                                break;
                            case 1:
                                Biezace.JakZmieniamyRachunki = EnumPoCzymZmieniamyRachunki.PoCzasieOdDodaniaRachunku;
                                break;
                            case 2:
                                Biezace.JakZmieniamyRachunki = EnumPoCzymZmieniamyRachunki.DoWydaniaRachunku;
                                break;
                            case 3:
                                Biezace.JakZmieniamyRachunki = EnumPoCzymZmieniamyRachunki.PoCzasieOdZabonowaniaNajstarszejNiewydanejLinijki;
                                break;
                            case 4:
                                Biezace.JakZmieniamyRachunki = EnumPoCzymZmieniamyRachunki.PoCzasieOdZabonowaniaNajnowszejNiewydanejLinijki;
                                break;
                            default:
                                Biezace.JakZmieniamyRachunki = EnumPoCzymZmieniamyRachunki.StalyKolorRachunkow;
                                break;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Shows the dialog on ChildFragmentManager with a tag unique to each question ID, passing
        /// wybrany along with the answer list to NewInstance. The selection comes back
        /// asynchronously through OnAnswerSelected under the same QuestionID, so each new ID needs
        /// a matching case there.
        /// </summary>
        private void ZadajPytanie(int QuestionID, List<string> ListaOdpowiedzi, string wybrany)
        {
            // Launch the dialog fragment and pass the ID
            var dialog = QuestionDialogFragment.NewInstance(QuestionID, ListaOdpowiedzi, wybrany);
            dialog.Show(ChildFragmentManager, "QuestionDialogFragment" + QuestionID);
        }

    }
}
