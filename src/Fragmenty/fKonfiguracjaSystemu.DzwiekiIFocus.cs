/*
 * Handles several interactions on the system configuration screen: opening a question for a chosen
 * menu entry, turning a bill-recolouring mode name into a translated label, choosing and
 * previewing alert sounds, toggling row highlights, and saving edit fields when they lose focus.
 * Sound choice runs from the three click handlers, each passing a slot number, into
 * WywolajDzwiekIZaznaczPoleBazowy. That method stores the choice in Biezace and in the preference
 * singleton, highlights the clicked field, resets the other five and starts playback. Each player
 * stays in activePlayers until OnCompletion releases it, and while the list is not empty no new
 * preview starts. Edit fields save their value on focus loss, and OnDestroyView clears focus
 * before it clears the configuration lists.
 */
using Android.Content.Res;
using Android.Media;
using Android.Views;
using AndroidX.AppCompat.Widget;
using SelteNex.HKDSUsb;
using SelteNex.Pomocnicze;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static Android.Content.Res.Resources;

namespace SelteNex.Fragmenty
{
    public partial class fKonfiguracjaSystemu : FragmentBazowy, View.IOnFocusChangeListener, MediaPlayer.IOnCompletionListener, QuestionDialogFragment.IQuestionDialogListener, ColorSettingsDialogFragment.IColorSettingsListener
    {
        /// <summary>
        /// Maps a menu tag to a question number (1 to 4), the currently stored configuration value
        /// and a list of options, then hands all three to ZadajPytanie. For a tag that matches no
        /// case, the number stays 0 and the list and value stay empty, but ZadajPytanie is still
        /// called.
        /// </summary>
        public void WywolajMenu(string TAG)
        {
            int NrPytania = 0;
            string AktualnaWartoscKonfiguracji = string.Empty;
            List<string> ListaDanych = new List<string>();    

            switch (TAG)
            {
                case "Język":
                    NrPytania = 1;
                    try
                    {
                        // FirstOrDefault yields null when no configuration line has this Id, so
                        // reading Dane throws; the catch turns that into an empty current value.
                        // The same pattern repeats in every case below.
                        AktualnaWartoscKonfiguracji = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Lista_LinijkiKonfiguracji().Where(X => X.Id == (int)EnumDefinicjaLinijkiKonfiguracji.Jezyk).FirstOrDefault().Dane;
                    }
                    catch (Exception ex)
                    {
                        AktualnaWartoscKonfiguracji = string.Empty;
                    }

                    // The options are the raw enum member names in declaration order, without
                    // translation, unlike the two ListaPrzetlumaczona cases below.
                    ListaDanych = Enum.GetNames(typeof(EnumJezyk)).ToList();
                    break;
                case "Rodzaj systemu":
                    NrPytania = 2;
                    try
                    {
                        AktualnaWartoscKonfiguracji = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Lista_LinijkiKonfiguracji().Where(X => X.Id == (int)EnumDefinicjaLinijkiKonfiguracji.Rodzaj_Systemu).FirstOrDefault().Dane;
                    }
                    catch (Exception ex)
                    {
                        AktualnaWartoscKonfiguracji = string.Empty;
                    }
                    ListaDanych = Enum.GetNames(typeof(EnumRodzajSystemu)).ToList();
                    break;
                case "Ilość miejsc po przecinku":
                    NrPytania = 3;
                    try
                    {
                        AktualnaWartoscKonfiguracji = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Lista_LinijkiKonfiguracji().Where(X => X.Id == (int)EnumDefinicjaLinijkiKonfiguracji.IloscLiczbPoPrzecinku).FirstOrDefault().Dane;
                    }
                    catch (Exception ex)
                    {
                        AktualnaWartoscKonfiguracji = string.Empty;
                    }
                    // The same helper supplies the options for decimal places (false) and for
                    // weight type (true); only the flag differs between the two cases.
                    ListaDanych = ListaPrzetlumaczona(false);
                    break;
                case "Rodzaj wagi":
                    NrPytania = 4;
                    try
                    {
                        AktualnaWartoscKonfiguracji = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Lista_LinijkiKonfiguracji().Where(X => X.Id == (int)EnumDefinicjaLinijkiKonfiguracji.RodzajWagi).FirstOrDefault().Dane;
                    }
                    catch (Exception ex)
                    {
                        AktualnaWartoscKonfiguracji = string.Empty;
                    }
                    ListaDanych = ListaPrzetlumaczona(true);
                    break;
            }

            // Runs for every tag, including unmatched ones, which arrive here with question number
            // 0.
            ZadajPytanie(NrPytania, ListaDanych, AktualnaWartoscKonfiguracji);
        }

        /// <summary>
        /// Parses v as an EnumPoCzymZmieniamyRachunki name (case-sensitive) and returns the
        /// translated label for the five listed members. Anything else returns the untranslated
        /// "Brak". That covers null, empty or unknown names, where Enum.Parse throws and the catch
        /// applies, and numeric strings such as "99", which parse to an undefined value and fall
        /// through the switch.
        /// </summary>
        private string NazwyDlaPoCzymZmieniamyKolorRachunkom(string v)
        {
            try
            {
                var Nazwa = Enum.Parse(typeof(EnumPoCzymZmieniamyRachunki), v);
                // After a successful Enum.Parse this type test always matches; it serves only to
                // get a typed value for the switch.
                if (Nazwa is EnumPoCzymZmieniamyRachunki enumValue)
                {
                    switch (enumValue)
                    {
                        case EnumPoCzymZmieniamyRachunki.StalyKolorRachunkow:
                            return NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Stały kolor rachunków");
                        case EnumPoCzymZmieniamyRachunki.PoCzasieOdDodaniaRachunku:
                            return NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Od dodania rachunku");
                        case EnumPoCzymZmieniamyRachunki.DoWydaniaRachunku:
                            return NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Do wydania rachunku");
                        case EnumPoCzymZmieniamyRachunki.PoCzasieOdZabonowaniaNajstarszejNiewydanejLinijki:
                            return NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Od zabonowania najstarszej niewydanej pozycji");
                        case EnumPoCzymZmieniamyRachunki.PoCzasieOdZabonowaniaNajnowszejNiewydanejLinijki:
                            return NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Od zabonowania najnowszej niewydanej pozycji");
                    }
                }
                return "Brak";
            }
            catch (Exception ex)
            {
                return "Brak";
            }
        }

        /// <summary>
        /// Rodzaj selects which stored sound slot receives the choice: 1 sets WybranyDzwiek, 2 sets
        /// WybranyDzwiek2, 3 sets WybranyDzwiek3. The field tag "AudioN" supplies N, both as the
        /// in-memory number and as the persisted string. For example, Audio4 clicked through the
        /// slot-2 handler sets WybranyDzwiek2 = 4 and saves "4". Any other Rodzaj stores nothing
        /// but still highlights the field and plays the sound.
        /// </summary>
        private void WywolajDzwiekIZaznaczPoleBazowy(object sender, int Rodzaj)
        {
            // Clicks from anything other than an AppCompatTextView are ignored.
            if (!(sender is AppCompatTextView Pole)) return;

            // Only one preview plays at a time. While any player is still in activePlayers, the
            // click shows a toast and changes nothing: no saved choice, no highlight and no sound.
            if(activePlayers.Count != 0)
            {
                Pomocnicza.DisplayToast(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Poczekaj, aż dźwięk się skończy"), Activity);
                return;
            }

            // The player is created before the tag is checked. If the tag is none of Audio1 to
            // Audio6, fileDescriptor stays null, the first access in the try block throws, and the
            // empty catch absorbs it, so nothing plays.
            MediaPlayer player = new MediaPlayer();
            AssetFileDescriptor fileDescriptor = null;

            // Each case follows the same order: store the choice, highlight the clicked field,
            // open its asset, then reset the other five fields so that exactly one of the six
            // appears selected.
            switch (Pole.Tag.ToString())
            {
                case "Audio1":
                    switch (Rodzaj)
                    {
                        case 1:
                            Biezace.WybranyDzwiek = 1;
                            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.WybranyDzwiek, "1"));
                            break;
                        case 2:
                            Biezace.WybranyDzwiek2 = 1;
                            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.WybranyDzwiek2, "1"));
                            break;
                        case 3:
                            Biezace.WybranyDzwiek3 = 1;
                            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.WybranyDzwiek3, "1"));
                            break;
                    }
                    // The selected field uses the hover colours; unselected ones get the app
                    // background tint and the bottom-menu font colour.
                    Pole.BackgroundTintList = Pomocnicza.KolorHoveru;
                    Pole.SetTextColor(Pomocnicza.KolorNapisuHoveru);

                    // The asset file pairs with the tag: Audio1 plays "Audio.mp3", and AudioN for
                    // N from 2 to 6 plays "AudioN.mp3".
                    fileDescriptor = Activity.Assets.OpenFd("Audio.mp3");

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

                    break;
                case "Audio2":
                    switch (Rodzaj)
                    {
                        case 1:
                            Biezace.WybranyDzwiek = 2;
                            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.WybranyDzwiek, "2"));
                            break;
                        case 2:
                            Biezace.WybranyDzwiek2 = 2;
                            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.WybranyDzwiek2, "2"));

                            break;
                        case 3:
                            Biezace.WybranyDzwiek3 = 2;
                            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.WybranyDzwiek3, "2"));

                            break;
                    }
                    Pole.BackgroundTintList = Pomocnicza.KolorHoveru;
                    Pole.SetTextColor(Pomocnicza.KolorNapisuHoveru);

                    fileDescriptor = Activity.Assets.OpenFd("Audio2.mp3");

                    Audio1.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Audio1.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    Audio3.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Audio3.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    Audio4.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Audio4.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    Audio5.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Audio5.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    Audio6.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Audio6.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    break;
                case "Audio3":
                    switch (Rodzaj)
                    {
                        case 1:
                            Biezace.WybranyDzwiek = 3;
                            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.WybranyDzwiek, "3"));
                            break;
                        case 2:
                            Biezace.WybranyDzwiek2 = 3;
                            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.WybranyDzwiek2, "3"));

                            break;
                        case 3:
                            Biezace.WybranyDzwiek3 = 3;
                            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.WybranyDzwiek3, "3"));

                            break;
                    }

                    Pole.BackgroundTintList = Pomocnicza.KolorHoveru;
                    Pole.SetTextColor(Pomocnicza.KolorNapisuHoveru);

                    fileDescriptor = Activity.Assets.OpenFd("Audio3.mp3");

                    Audio2.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Audio2.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    Audio1.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Audio1.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    Audio4.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Audio4.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    Audio5.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Audio5.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    Audio6.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Audio6.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    break;
                case "Audio4":
                    switch (Rodzaj)
                    {
                        case 1:
                            Biezace.WybranyDzwiek = 4;
                            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.WybranyDzwiek, "4"));
                            break;
                        case 2:
                            Biezace.WybranyDzwiek2 = 4;
                            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.WybranyDzwiek2, "4"));

                            break;
                        case 3:
                            Biezace.WybranyDzwiek3 = 4;
                            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.WybranyDzwiek3, "4"));

                            break;
                    }

                    Pole.BackgroundTintList = Pomocnicza.KolorHoveru;
                    Pole.SetTextColor(Pomocnicza.KolorNapisuHoveru);

                    fileDescriptor = Activity.Assets.OpenFd("Audio4.mp3");

                    Audio2.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Audio2.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    Audio1.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Audio1.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    Audio3.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Audio3.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    Audio5.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Audio5.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    Audio6.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Audio6.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    break;
                case "Audio5":
                    switch (Rodzaj)
                    {
                        case 1:
                            Biezace.WybranyDzwiek = 5;
                            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.WybranyDzwiek, "5"));
                            break;
                        case 2:
                            Biezace.WybranyDzwiek2 = 5;
                            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.WybranyDzwiek2, "5"));

                            break;
                        case 3:
                            Biezace.WybranyDzwiek3 = 5;
                            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.WybranyDzwiek3, "5"));

                            break;
                    }
                    Pole.BackgroundTintList = Pomocnicza.KolorHoveru;
                    Pole.SetTextColor(Pomocnicza.KolorNapisuHoveru);

                    fileDescriptor = Activity.Assets.OpenFd("Audio5.mp3");

                    Audio2.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Audio2.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    Audio1.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Audio1.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    Audio3.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Audio3.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    Audio4.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Audio4.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    Audio6.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Audio6.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    break;
                case "Audio6":
                    switch (Rodzaj)
                    {
                        case 1:
                            Biezace.WybranyDzwiek = 6;
                            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.WybranyDzwiek, "6"));
                            break;
                        case 2:
                            Biezace.WybranyDzwiek2 = 6;
                            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.WybranyDzwiek2, "6"));

                            break;
                        case 3:
                            Biezace.WybranyDzwiek3 = 6;
                            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.WybranyDzwiek3, "6"));

                            break;
                    }

                    Pole.BackgroundTintList = Pomocnicza.KolorHoveru;
                    Pole.SetTextColor(Pomocnicza.KolorNapisuHoveru);

                    fileDescriptor = Activity.Assets.OpenFd("Audio6.mp3");

                    Audio2.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Audio2.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    Audio1.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Audio1.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    Audio3.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Audio3.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    Audio5.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Audio5.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    Audio4.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Audio4.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    break;
            }

            try
            {
                // An asset descriptor points into the packaged application file, so the start
                // offset and length are needed to read only this sound. The descriptor is closed
                // as soon as SetDataSource returns.
                player.SetDataSource(fileDescriptor.FileDescriptor, fileDescriptor.StartOffset, fileDescriptor.Length);
                fileDescriptor.Close();

                if (player.IsPlaying)
                {
                    player.Stop();
                }

                // Prepare runs synchronously and has to complete before Start can be called.
                player.Prepare();
                player.SetVolume(15, 15);
                player.Looping = false;
                // The completion listener routes the end of playback to OnCompletion in this
                // class, which releases the player and frees the busy check.
                player.SetOnCompletionListener(this);

                // Adding the player before Start makes the busy check at the top block further
                // clicks from this point on.
                activePlayers.Add(player);

                player.Start();
            }
            catch (Exception e) { }
        }

        /// <summary>
        /// There are three click handlers, one per sound slot. Each only fixes the Rodzaj passed to
        /// the shared method: 1, 2 or 3.
        /// </summary>
        private void WywolajDzwiekIZaznaczPole(object sender, EventArgs e)
        {
            WywolajDzwiekIZaznaczPoleBazowy(sender, 1);
        }
        private void WywolajDzwiekIZaznaczPole2(object sender, EventArgs e)
        {
            WywolajDzwiekIZaznaczPoleBazowy(sender, 2);
        }
        private void WywolajDzwiekIZaznaczPole3(object sender, EventArgs e)
        {
            WywolajDzwiekIZaznaczPoleBazowy(sender, 3);
        }

        /// <summary>
        /// Runs when playback ends. Release frees the player's native resources, and removing it
        /// from activePlayers lets the next click start a new preview.
        /// </summary>
        public void OnCompletion(MediaPlayer mp)
        {
            mp.Release();
            activePlayers.Remove(mp);
        }

        /// <summary>
        /// Toggles a row between highlighted and normal colours and writes the state into Tag, "1"
        /// for highlighted and "0" for normal, where other code can read it.
        /// </summary>
        private void KlikniecieWBelkeStanuRachunku(object sender, EventArgs e)
        {
            if (!(sender is AppCompatTextView Wiersz)) return;

            // With the HighContrast theme, the current state is read from the text colour rather
            // than from the background tint, and the method returns before the general branch.
            if (Biezace.AktualnyMotyw == EnumMotywyAplikacji.HighContrast)
            {
                if (Wiersz.CurrentTextColor != Pomocnicza.KolorNapisuHoveru)
                {
                    Wiersz.BackgroundTintList = Pomocnicza.KolorHoveru;
                    Wiersz.SetTextColor(Pomocnicza.KolorNapisuHoveru);
                    Wiersz.Tag = "1";
                }
                else
                {
                    Wiersz.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                    Wiersz.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                    Wiersz.Tag = "0";
                }
                return;
            }

            // For other themes, the current state is decided by comparing the row's background
            // tint list with the hover tint list.
            if (Wiersz.BackgroundTintList != Pomocnicza.KolorHoveru)
            {
                Wiersz.BackgroundTintList = Pomocnicza.KolorHoveru;
                Wiersz.SetTextColor(Pomocnicza.KolorNapisuHoveru);
                Wiersz.Tag = "1";
            }
            else
            {
                Wiersz.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
                Wiersz.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                Wiersz.Tag = "0";
            }
        }

        /// <summary>
        /// Focus is cleared first so that a focused edit field can still run its focus-loss
        /// handling. Only after that are the configuration lists cleared and the base teardown run.
        /// </summary>
        public override void OnDestroyView()
        {
            SprawdzCzyMaFocusIWyczysc();
            Biezace.WyczyscListyKonfiguracji();
            base.OnDestroyView();
        }

        /// <summary>
        /// Adapter for the FocusChange event. Only AppCompatEditText senders are forwarded, so this
        /// path always passes an edit field to OnFocusChange.
        /// </summary>
        private void FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (sender == null) return;
            if (!(sender is AppCompatEditText item)) return;

            OnFocusChange(item, e.HasFocus);
        }

        /// <summary>
        /// Clears the configuration lists on every focus change. On focus loss, the text colour is
        /// reset and each entry in ListaTextView whose Tag matches this field's Tag gets its menu
        /// colours back. The edit field is hidden if it is empty, and its value is saved once per
        /// matching entry, so a field with no matching entry is not saved. On focus gain, the caret
        /// moves to the end of the text.
        /// </summary>
        public void OnFocusChange(View View, bool HasFocus)
        {
            Biezace.WyczyscListyKonfiguracji();
            // The cast gives null for any view that is not an AppCompatEditText, and ac is then
            // used without a check. Callers must therefore pass only edit fields.
            AppCompatEditText ac = View as AppCompatEditText;

            if (!HasFocus)
            {
                ac.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                foreach (AppCompatTextView ic in ListaTextView)
                {
                    if (View.Tag.ToString() == ic.Tag.ToString())
                    {
                        ic.BackgroundTintList = Pomocnicza.KolorMenu;
                        ic.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                        if(string.IsNullOrEmpty(ac.Text)) ac.Visibility = ViewStates.Invisible;

                        ZapiszLinijkeEditText(ac);
                    }
                }
            }
            else
            {
                // Placing the caret after the last character lets typing continue from the end of
                // the existing value.
                ac.SetSelection(ac.Text.Length);
            }
            return;
        }

        /// <summary>
        /// Clears focus only on whichever of these five edit fields currently holds it. ClearFocus
        /// fires the field's focus-change listener, so the save path in OnFocusChange runs when
        /// that listener is FocusChange or this class.
        /// </summary>
        public void SprawdzCzyMaFocusIWyczysc()
        {
            if (textView_CzyWagaPodlacznonaEdit.HasFocus == true)
                textView_CzyWagaPodlacznonaEdit.ClearFocus();
            if (textView_NazwaWielkoscRachunkuEdit.HasFocus == true)
                textView_NazwaWielkoscRachunkuEdit.ClearFocus();
            if (textView_SekundyDoOdswierzeniaRachunkowEdit.HasFocus == true)
                textView_SekundyDoOdswierzeniaRachunkowEdit.ClearFocus();
            if (EditText_PoJakimCzasieLinijkaJakoDobonowana.HasFocus == true)
                EditText_PoJakimCzasieLinijkaJakoDobonowana.ClearFocus();
            if (textView_WielkoscMenuDolnegoEdit.HasFocus == true)
                textView_WielkoscMenuDolnegoEdit.ClearFocus();
        }
    }
}
