/*
 * Recolors the system configuration screen to match the active color scheme. Pokoloruj is its only
 * method; it reads shared palette values from Pomocnicza and the current theme from Biezace, then
 * writes text colors, background tints, image tints and drawable tints onto the fragment's header,
 * parameter labels, value fields, switches and status icons. It takes no input, returns nothing
 * and keeps no state of its own, so calling it again simply reapplies whatever the palette holds
 * at that moment. Every line dereferences a view field declared elsewhere in the partial class, so
 * those fields must already be assigned before the call.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Media;
using SelteNex.Pomocnicze;

namespace SelteNex.Fragmenty;

public partial class fKonfiguracjaSystemu : FragmentBazowy, Android.Views.View.IOnFocusChangeListener, IDialogInterfaceOnCancelListener, MediaPlayer.IOnCompletionListener, QuestionDialogFragment.IQuestionDialogListener, ColorSettingsDialogFragment.IColorSettingsListener {
  #region Stare metody
  /// <summary>
  /// Applies colors in fixed groups: the header, the fixed-color status icons, the containers, the
  /// label rows, the value fields, the switches, the dropdown icons and finally the switch tracks
  /// chosen by theme. Each group is independent, so the order only matters where two groups write
  /// the same property on the same view; here no property is written twice.
  /// </summary>
  public override void Pokoloruj() {
    // The header uses the hover pair (KolorNapisuHoveru for text, KolorHoveru for background)
    // rather than the menu pair used by the rows below, which keeps it visually set apart from the
    // parameter list.
    textView_NazwaKonfiguracjaSystemu.SetTextColor(Pomocnicza.KolorNapisuHoveru);
    textView_NazwaKonfiguracjaSystemu.BackgroundTintList = Pomocnicza.KolorHoveru;
    LinearTekstIkonaDoKonfSystemu.BackgroundTintList = Pomocnicza.KolorHoveru;
    // The header's icon is colored with SetColorFilter rather than an ImageTintList, so it takes
    // the single KolorIkonySpinneraHoverC color instead of a state list.
    IkonaDoTextView_NazwaKonfiguracjaSystemu.SetColorFilter(Pomocnicza.KolorIkonySpinneraHoverC);
    // The status icons get hard-coded colors that do not depend on Pomocnicza or on the theme, so
    // each status keeps the same color whichever theme is active. ColorStateList.ValueOf wraps one
    // color into a list that applies to every view state.
    icons_rachunek_18.ImageTintList = ColorStateList.ValueOf(Color.Black);
    produkcja_icon_s.ImageTintList = ColorStateList.ValueOf(Color.Red);
    wyprodukowany_icon_s.ImageTintList = ColorStateList.ValueOf(Color.OrangeRed);
    do_odbioru_icon_s.ImageTintList = ColorStateList.ValueOf(Color.Blue);
    zatwierdzony_do_odbioru_icon_s.ImageTintList = ColorStateList.ValueOf(Color.DarkGreen);
    wydany_icon_s.ImageTintList = ColorStateList.ValueOf(Color.DeepPink);
    delete_icons_s.ImageTintList = ColorStateList.ValueOf(Color.Yellow);
    IkonaWydrukowany.ImageTintList = ColorStateList.ValueOf(Color.LightGreen);
    // The two parameter-list containers and the container holding the status icons share the
    // KolorMenu background tint with the rows inside them.
    ConstraintListaParametrowKonfiguracji.BackgroundTintList = Pomocnicza.KolorMenu;
    ConstraintListaParametrowKonfiguracji2.BackgroundTintList = Pomocnicza.KolorMenu;
    LinearZycieRachunkuIkony.BackgroundTintList = Pomocnicza.KolorMenu;
    
    // Each label row gets the same pair of values: KolorFontuMenuDolnego for its text and
    // KolorMenu for its background tint. A new label needs both lines to match its neighbours in
    // every theme.
    textView_KonfiguracjaJezyk.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    textView_KonfiguracjaJezyk.BackgroundTintList = Pomocnicza.KolorMenu;
    textView_KonfiguracjaRodzajSystemu.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    textView_KonfiguracjaRodzajSystemu.BackgroundTintList = Pomocnicza.KolorMenu;
    textView_KonfiguracjaSerwer.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    textView_KonfiguracjaSerwer.BackgroundTintList = Pomocnicza.KolorMenu;
    textView_Dzwiek.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    textView_Dzwiek.BackgroundTintList = Pomocnicza.KolorMenu;
    textView_Dzwiek2.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    textView_Dzwiek2.BackgroundTintList = Pomocnicza.KolorMenu;
    textView_Dzwiek3.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    textView_Dzwiek3.BackgroundTintList = Pomocnicza.KolorMenu;
    textView_Drukarka.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    textView_Drukarka.BackgroundTintList = Pomocnicza.KolorMenu;
    textView_KonfiguracjaIloscMiejscPoPrzecinku.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    textView_KonfiguracjaIloscMiejscPoPrzecinku.BackgroundTintList = Pomocnicza.KolorMenu;
    textView_KonfiguracjaRodzajWagi.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    textView_KonfiguracjaRodzajWagi.BackgroundTintList = Pomocnicza.KolorMenu;
    textView_CzyWagaPodlacznona.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    textView_CzyWagaPodlacznona.BackgroundTintList = Pomocnicza.KolorMenu;
    textView_ZmianaPoCzasie1.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    textView_ZmianaPoCzasie1.BackgroundTintList = Pomocnicza.KolorMenu;
    textView_ZycieRachunku.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    textView_ZycieRachunku.BackgroundTintList = Pomocnicza.KolorMenu;
    textView_NazwaWielkoscRachunku.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    textView_NazwaWielkoscRachunku.BackgroundTintList = Pomocnicza.KolorMenu;
    textView_SekundyDoOdswierzeniaRachunkow.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    textView_SekundyDoOdswierzeniaRachunkow.BackgroundTintList = Pomocnicza.KolorMenu;
    textView_WielkoscMenuDolnego.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    textView_WielkoscMenuDolnego.BackgroundTintList = Pomocnicza.KolorMenu;
    textView_PoJakimCzasieLinijkaJakoDobonowana.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    textView_PoJakimCzasieLinijkaJakoDobonowana.BackgroundTintList = Pomocnicza.KolorMenu;
    
    
    // The value fields beside the labels reuse the label pair, so a label and its value read as
    // one row.
    textView_KonfiguracjaJezykEdit.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    textView_KonfiguracjaJezykEdit.BackgroundTintList = Pomocnicza.KolorMenu;
    textView_KonfiguracjaRodzajSystemuEdit.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    textView_KonfiguracjaRodzajSystemuEdit.BackgroundTintList = Pomocnicza.KolorMenu;
    textView_KonfiguracjaIloscMiejscPoPrzecinkuEdit.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    textView_KonfiguracjaIloscMiejscPoPrzecinkuEdit.BackgroundTintList = Pomocnicza.KolorMenu;
    textView_KonfiguracjaRodzajWagiEdit.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    textView_KonfiguracjaRodzajWagiEdit.BackgroundTintList = Pomocnicza.KolorMenu;
    textView_CzyWagaPodlacznonaEdit.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    textView_CzyWagaPodlacznonaEdit.BackgroundTintList = Pomocnicza.KolorMenu;
    textView_NazwaWielkoscRachunkuEdit.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    textView_NazwaWielkoscRachunkuEdit.BackgroundTintList = Pomocnicza.KolorMenu;
    textView_SekundyDoOdswierzeniaRachunkowEdit.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    textView_SekundyDoOdswierzeniaRachunkowEdit.BackgroundTintList = Pomocnicza.KolorMenu;
    textView_WielkoscMenuDolnegoEdit.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    textView_WielkoscMenuDolnegoEdit.BackgroundTintList = Pomocnicza.KolorMenu;
    // This EditText also has its hint color set, because while the field is empty only the hint is
    // visible and it would otherwise keep its default color against the KolorMenu background.
    EditText_PoJakimCzasieLinijkaJakoDobonowana.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    EditText_PoJakimCzasieLinijkaJakoDobonowana.SetHintTextColor(Pomocnicza.KolorFontuMenuDolnego);
    EditText_PoJakimCzasieLinijkaJakoDobonowana.BackgroundTintList = Pomocnicza.KolorMenu;

    // The switches get the same text and background pair as the labels.
    // SwitchCompat_CzyPokazywacInne, SwitchCompat_CzyPokazywacNaStolik,
    // SwitchCompat_CzyPokazywacNaWynos and SwitchCompat_CzyPokazywacZDostawa do not appear in this
    // group; only their tracks are tinted further down.
    SwitchCompat_CzyPokazywacTylkoZmienione.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    SwitchCompat_CzyPokazywacTylkoZmienione.BackgroundTintList = Pomocnicza.KolorMenu;
    SwitchCompat_CzyPokazywacZawartoscSkladnika.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    SwitchCompat_CzyPokazywacZawartoscSkladnika.BackgroundTintList = Pomocnicza.KolorMenu;
    SwitchCompat_CzyPokazywacGarmazerke.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    SwitchCompat_CzyPokazywacGarmazerke.BackgroundTintList = Pomocnicza.KolorMenu;
    SwitchCompat_CzyLiczycRachunki.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    SwitchCompat_CzyLiczycRachunki.BackgroundTintList = Pomocnicza.KolorMenu;
    SwitchCompat_CzyPotwierdzenieZatwierdzenia.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    SwitchCompat_CzyPotwierdzenieZatwierdzenia.BackgroundTintList = Pomocnicza.KolorMenu;
    SwitchCompat_CzyWyjaczycDzwiek.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    SwitchCompat_CzyWyjaczycDzwiek.BackgroundTintList = Pomocnicza.KolorMenu;
    SwitchCompat_CzyWysylacWiadomoscDoKelnera.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    SwitchCompat_CzyWysylacWiadomoscDoKelnera.BackgroundTintList = Pomocnicza.KolorMenu;
    SwitchCompat_CzyPokazywacPinezke.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    SwitchCompat_CzyPokazywacPinezke.BackgroundTintList = Pomocnicza.KolorMenu;
    SwitchCompat_CzyPokazywacZegar.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    SwitchCompat_CzyPokazywacZegar.BackgroundTintList = Pomocnicza.KolorMenu;
    SwitchCompat_CzySumaLinijekBezDzieleniaNaKolejnosc.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    SwitchCompat_CzySumaLinijekBezDzieleniaNaKolejnosc.BackgroundTintList = Pomocnicza.KolorMenu;
    SwitchCompat_CzyNoweRachunkiZLewej.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    SwitchCompat_CzyNoweRachunkiZLewej.BackgroundTintList = Pomocnicza.KolorMenu;
    SwitchCompat_CzyZaznaczacCalaKolejnosc.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
    SwitchCompat_CzyZaznaczacCalaKolejnosc.BackgroundTintList = Pomocnicza.KolorMenu;

    // The ten labels that carry a compound drawable (the dropdown-style rows) tint it with
    // KolorIkonySpinnera. Labels left out of this list keep their drawables' own colors.
    textView_KonfiguracjaJezyk.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;
    textView_KonfiguracjaSerwer.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;
    textView_KonfiguracjaRodzajSystemu.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;
    textView_KonfiguracjaIloscMiejscPoPrzecinku.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;
    textView_KonfiguracjaRodzajWagi.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;
    textView_Dzwiek.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;
    textView_Dzwiek2.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;
    textView_Dzwiek3.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;
    textView_Drukarka.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;
    textView_ZycieRachunku.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;


    // The track color depends only on whether the theme is JasnyMotyw. Both branches tint the same
    // fifteen switches, just listed in a different order, so a switch added to one branch must
    // also be added to the other or its track will match only one theme.
    // SwitchCompat_CzyPotwierdzenieZatwierdzenia is in neither branch, so its track keeps its
    // default tint.
    if (Biezace.AktualnyMotyw == EnumMotywyAplikacji.JasnyMotyw) {
      // On the light theme each track gets LightGray. Because ValueOf builds a single-color list,
      // the track shows the same tint whether the switch is on or off; only the thumb and its
      // position distinguish the states.
      SwitchCompat_CzyPokazywacTylkoZmienione.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));
      SwitchCompat_CzyPokazywacZawartoscSkladnika.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));
      SwitchCompat_CzyPokazywacPinezke.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));
      SwitchCompat_CzyPokazywacZegar.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));
      SwitchCompat_CzySumaLinijekBezDzieleniaNaKolejnosc.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));
      SwitchCompat_CzyPokazywacGarmazerke.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));
      SwitchCompat_CzyLiczycRachunki.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));
      SwitchCompat_CzyWyjaczycDzwiek.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));
      SwitchCompat_CzyWysylacWiadomoscDoKelnera.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));
      SwitchCompat_CzyNoweRachunkiZLewej.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));
      SwitchCompat_CzyZaznaczacCalaKolejnosc.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));
      SwitchCompat_CzyPokazywacInne.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));
      SwitchCompat_CzyPokazywacNaStolik.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));
      SwitchCompat_CzyPokazywacNaWynos.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));
      SwitchCompat_CzyPokazywacZDostawa.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.LightGray));
    } else {
      // Every theme other than JasnyMotyw lands here, so any further dark or custom theme also
      // gets White tracks unless a new branch is added above this one.
      SwitchCompat_CzyPokazywacTylkoZmienione.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.White));
      SwitchCompat_CzyPokazywacZawartoscSkladnika.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.White));
      SwitchCompat_CzyPokazywacPinezke.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.White));
      SwitchCompat_CzyPokazywacZegar.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.White));
      SwitchCompat_CzySumaLinijekBezDzieleniaNaKolejnosc.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.White));
      SwitchCompat_CzyPokazywacGarmazerke.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.White));
      SwitchCompat_CzyLiczycRachunki.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.White));
      SwitchCompat_CzyWyjaczycDzwiek.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.White));
      SwitchCompat_CzyNoweRachunkiZLewej.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.White));
      SwitchCompat_CzyZaznaczacCalaKolejnosc.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.White));
      SwitchCompat_CzyWysylacWiadomoscDoKelnera.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.White));
      SwitchCompat_CzyPokazywacInne.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.White));
      SwitchCompat_CzyPokazywacNaStolik.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.White));
      SwitchCompat_CzyPokazywacNaWynos.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.White));
      SwitchCompat_CzyPokazywacZDostawa.TrackDrawable.SetTintList(ColorStateList.ValueOf(Color.White));
    }
  }
  #endregion
}
