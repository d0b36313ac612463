/*
 * Lets the user pick one of four app themes, each shown as an image preview with a matching
 * switch, then saves the choice and recolours this screen and the configuration menu. OnCreateView
 * inflates the layout and runs ZnajdzObiekty, WpiszNazwy, Pokoloruj and PodepnijZdarzenia in that
 * order, each step relying on fields or tags filled by the earlier ones. Switch clicks are
 * forwarded to the matching image's click, so ImageViewClick is where the theme actually changes.
 * The untranslated English Tag strings pair each switch with its image, and both click handlers
 * branch on them.
 */
using Android.Views.InputMethods;
using Android.Net;
using Android.Net.Wifi;
using System.Net.Security;
using System.Net.WebSockets;
using Android.Bluetooth;
using SelteNex.Pomocnicze;
using System.Diagnostics;
using AndroidX.Lifecycle;
using System.IO;

using Android;
using AndroidX.AppCompat.Widget;
using System.Security.Cryptography.X509Certificates;
using AndroidX.Core.Content;
using Android.Content.Res;
using Plugin.Connectivity.Abstractions;
using SelteNex.Baza;
using AndroidX.Core.Util;
using Android.Telephony;
using AndroidX.Fragment.App;
using Org.Json;
using AndroidX.AppCompat.App;
using AndroidX.ConstraintLayout.Widget;
using static Android.Util.StateSet;
using SelteNex.Renderowanie;
using Java.Interop;
using Android.Media;
using Java.Lang;
using Android.Runtime;
using Settings = Android.Provider.Settings;
using System.Net.Mail;
using Android.Provider;
using Android.Printing;
using Environment = System.Environment;
using File = Java.IO.File;
using Process = System.Diagnostics.Process;
using Uri = Android.Net.Uri;
using StringBuilder = System.Text.StringBuilder;


namespace SelteNex.Fragmenty
{
    /// <summary>
    /// Fragment holding four preview images and four switches, one pair per EnumMotywyAplikacji
    /// value the code handles.
    /// </summary>
    public class fKonfiguracjaWygladu : FragmentBazowy
    {

        #region przypisane obiekty
        ImageView ImageView_Motyw1;
        ImageView ImageView_Motyw2;
        ImageView ImageView_Motyw3;
        ImageView ImageView_Motyw4;

        AndroidX.AppCompat.Widget.SwitchCompat ImageView_Switch1;
        AndroidX.AppCompat.Widget.SwitchCompat ImageView_Switch2;
        AndroidX.AppCompat.Widget.SwitchCompat ImageView_Switch3;
        AndroidX.AppCompat.Widget.SwitchCompat ImageView_Switch4;
        #endregion

        View widok;
        AndroidX.Fragment.App.FragmentManager p_FragmentManager;

        /// <summary>
        /// Filled in switch order 1 to 4 by ZnajdzObiekty; Pokoloruj and ImageViewClick walk it to
        /// tint and uncheck the switches.
        /// </summary>
        private List<AndroidX.AppCompat.Widget.SwitchCompat> ListaSwitchy = new List<AndroidX.AppCompat.Widget.SwitchCompat>();

        #region Konstruktor

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            // attachToRoot is false because the fragment host attaches the returned view itself.
            widok = inflater.Inflate(Resource.Layout.layout_konfiguracja_wyglad, container, false);

            // Kept so ImageViewClick can later look up the fragment tagged "MENU" and recolour it.
            p_FragmentManager = this.Activity.SupportFragmentManager;


            // Must run first, because every later step dereferences the fields it assigns and
            // Pokoloruj needs ListaSwitchy filled and the initial Checked state set.
            ZnajdzObiekty();

            WpiszNazwy();

            Pokoloruj();

            PodepnijZdarzenia();

            return widok;
        }

        #endregion

        #region Wpisz juz dostepne obiekty z XML

        public override void ZnajdzObiekty()
        {
            ImageView_Motyw1 = widok.FindViewById<Android.Widget.ImageView>(Resource.Id.ImageView_Motyw1);
            ImageView_Motyw2 = widok.FindViewById<Android.Widget.ImageView>(Resource.Id.ImageView_Motyw2);
            ImageView_Motyw3 = widok.FindViewById<Android.Widget.ImageView>(Resource.Id.ImageView_Motyw3);
            ImageView_Motyw4 = widok.FindViewById<Android.Widget.ImageView>(Resource.Id.ImageView_Motyw4);

            ImageView_Switch1 = widok.FindViewById<AndroidX.AppCompat.Widget.SwitchCompat>(Resource.Id.Switch_Style1);
            ImageView_Switch2 = widok.FindViewById<AndroidX.AppCompat.Widget.SwitchCompat>(Resource.Id.Switch_Style2);
            ImageView_Switch3 = widok.FindViewById<AndroidX.AppCompat.Widget.SwitchCompat>(Resource.Id.Switch_Style3);
            ImageView_Switch4 = widok.FindViewById<AndroidX.AppCompat.Widget.SwitchCompat>(Resource.Id.Switch_Style4);

            // Checks the switch for the active theme, e.g. Pastel checks Switch3; any value not
            // listed falls back to the Dark Mode switch.
            switch (Biezace.AktualnyMotyw)
            {
                case EnumMotywyAplikacji.CiemnyMotyw:

                    ImageView_Switch1.Checked = true;
                    break;
                case EnumMotywyAplikacji.JasnyMotyw:

                    ImageView_Switch2.Checked = true;
                    break;
                case EnumMotywyAplikacji.Pastel:

                    ImageView_Switch3.Checked = true;
                    break;
                case EnumMotywyAplikacji.HighContrast:

                    ImageView_Switch4.Checked = true;
                    break;
                default:

                    ImageView_Switch1.Checked = true;
                    break;
            }

            // Cleared first because the list is created once per fragment instance, while
            // OnCreateView, and so this method, can run again when the view is recreated.
            ListaSwitchy.Clear();
            ListaSwitchy.Add(ImageView_Switch1);
            ListaSwitchy.Add(ImageView_Switch2);
            ListaSwitchy.Add(ImageView_Switch3);
            ListaSwitchy.Add(ImageView_Switch4);


        }
        #endregion

        #region Nazwy poczatkowe
        public override void WpiszNazwy()
        {

            // The visible text is translated, but the Tag keeps the English key, so the click
            // handlers match the same strings in every language.
            ImageView_Switch1.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Dark Mode");
            ImageView_Switch1.Tag = "Dark Mode";

            ImageView_Switch2.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Light Mode");
            ImageView_Switch2.Tag = "Light Mode";

            ImageView_Switch3.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Sweet Pastel");
            ImageView_Switch3.Tag = "Sweet Pastel";

            ImageView_Switch4.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("High Contrast");
            ImageView_Switch4.Tag = "High Contrast";

            // Each image gets the same Tag as its switch; ImageViewClick compares switch tags with
            // the clicked image's tag to decide which switches to uncheck.
            ImageView_Motyw1.Tag = "Dark Mode";
            ImageView_Motyw2.Tag = "Light Mode";
            ImageView_Motyw3.Tag = "Sweet Pastel";
            ImageView_Motyw4.Tag = "High Contrast";

        }
        #endregion

        #region Pokolorowanie kontrolek
        public override void Pokoloruj()
        {
            // All switch labels use the shared bottom-menu font colour from Pomocnicza.
            ImageView_Switch1.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            ImageView_Switch2.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            ImageView_Switch3.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            ImageView_Switch4.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);

            // Thumbs of checked switches take the toolbar background colour and the rest light
            // gray; tracks are light gray under JasnyMotyw and white under any other theme.
            ListaSwitchy.ForEach(X =>
            {
                if (X.Checked)
                    X.ThumbDrawable.SetTintList(Pomocnicza.KolorTlaToolbara);
                else
                    X.ThumbDrawable.SetTintList(Android.Content.Res.ColorStateList.ValueOf(Android.Graphics.Color.LightGray));

                if (Biezace.AktualnyMotyw == EnumMotywyAplikacji.JasnyMotyw)
                    X.TrackDrawable.SetTintList(Android.Content.Res.ColorStateList.ValueOf(Android.Graphics.Color.LightGray));
                else
                    X.TrackDrawable.SetTintList(Android.Content.Res.ColorStateList.ValueOf(Android.Graphics.Color.White));
            });
        }
        #endregion

        #region Zdarzenia OnCLick
        /// <summary>
        /// Runs once per OnCreateView, after WpiszNazwy, because both handlers read the Tags set
        /// there.
        /// </summary>
        public override void PodepnijZdarzenia()
        {
            ImageView_Switch1.Click += Switch_Click;
            ImageView_Switch2.Click += Switch_Click;
            ImageView_Switch3.Click += Switch_Click;
            ImageView_Switch4.Click += Switch_Click;

            ImageView_Motyw1.Click += ImageViewClick;
            ImageView_Motyw2.Click += ImageViewClick;
            ImageView_Motyw3.Click += ImageViewClick;
            ImageView_Motyw4.Click += ImageViewClick;
        }

        #region Zdarzenie Switch_Click
        /// <summary>
        /// Android toggles a switch before its click listener runs, so tapping the switch of the
        /// already active theme would leave it unchecked; each case sets it back to checked and
        /// returns without changing the theme.
        /// </summary>
        private void Switch_Click(object sender, EventArgs e)
        {
            if (!(sender is AndroidX.AppCompat.Widget.SwitchCompat))
                return;

            var p_Sender = sender as AndroidX.AppCompat.Widget.SwitchCompat;

            switch (p_Sender.Tag.ToString())
            {
                case "Dark Mode":

                    if (Biezace.AktualnyMotyw == EnumMotywyAplikacji.CiemnyMotyw)
                    {
                        p_Sender.Checked = true;
                        return;
                    }
                    // CallOnClick invokes ImageViewClick with the image as sender, so the switch
                    // and the image follow the same path.
                    ImageView_Motyw1.CallOnClick();
                    break;

                case "Light Mode":

                    if (Biezace.AktualnyMotyw == EnumMotywyAplikacji.JasnyMotyw)
                    {
                        p_Sender.Checked = true;
                        return;
                    }
                    ImageView_Motyw2.CallOnClick();
                    break;

                case "Sweet Pastel":

                    if (Biezace.AktualnyMotyw == EnumMotywyAplikacji.Pastel)
                    {
                        p_Sender.Checked = true;
                        return;
                    }
                    ImageView_Motyw3.CallOnClick();
                    break;

                case "High Contrast":

                    if (Biezace.AktualnyMotyw == EnumMotywyAplikacji.HighContrast)
                    {
                        p_Sender.Checked = true;
                        return;
                    }
                    ImageView_Motyw4.CallOnClick();
                    break;

                // An unrecognised tag is treated as Dark Mode.
                default:

                    if (Biezace.AktualnyMotyw == EnumMotywyAplikacji.CiemnyMotyw)
                    {
                        p_Sender.Checked = true;
                        return;
                    }
                    ImageView_Motyw1.CallOnClick();
                    break;
            }
        }
        #endregion

        #region Zdarzenie ImageViewClick
        /// <summary>
        /// Applies a theme chosen by tag: it checks the matching switch, unchecks the others, saves
        /// the theme and recolours. It returns early without saving when the chosen theme is
        /// already active.
        /// </summary>
        private void ImageViewClick(object sender, EventArgs e)
        {
            if (!(sender is ImageView))
                return;

            var p_Sender = sender as ImageView;

            // Assigned in every case that does not return, so it always holds a value after the
            // switch statement.
            EnumMotywyAplikacji p_NowyMotyw;

            switch (p_Sender.Tag.ToString())
            {
                case "Dark Mode":

                    if (Biezace.AktualnyMotyw == EnumMotywyAplikacji.CiemnyMotyw)
                        return;

                    ImageView_Switch1.Checked = true;

                    p_NowyMotyw = EnumMotywyAplikacji.CiemnyMotyw;

                    break;

                case "Light Mode":

                    if (Biezace.AktualnyMotyw == EnumMotywyAplikacji.JasnyMotyw)
                        return;

                    ImageView_Switch2.Checked = true;

                    p_NowyMotyw = EnumMotywyAplikacji.JasnyMotyw;

                    break;

                case "Sweet Pastel":

                    if (Biezace.AktualnyMotyw == EnumMotywyAplikacji.Pastel)
                        return;

                    ImageView_Switch3.Checked = true;

                    p_NowyMotyw = EnumMotywyAplikacji.Pastel;

                    break;

                case "High Contrast":

                    if (Biezace.AktualnyMotyw == EnumMotywyAplikacji.HighContrast)
                        return;

                    ImageView_Switch4.Checked = true;

                    p_NowyMotyw = EnumMotywyAplikacji.HighContrast;
                    break;

                default:

                    ImageView_Switch1.Checked = true;

                    p_NowyMotyw = EnumMotywyAplikacji.CiemnyMotyw;

                    break;
            }

            // Unchecks every switch whose tag differs from the clicked image's, e.g. for "Sweet
            // Pastel" switches 1, 2 and 4 are cleared while Switch3, checked above, stays on.
            foreach (var p_Switch in ListaSwitchy)
            {
                if (p_Switch.Tag.ToString() != p_Sender.Tag.ToString())
                    p_Switch.Checked = false;
            }

            // Read before the new theme is saved, so the menu below receives the theme that was
            // active before this click.
            var p_PoprzedniMotyw = Biezace.AktualnyMotyw;

            // The enum value is passed as a byte for storage in the saved configuration.
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.NadpiszMotyw((byte)p_NowyMotyw);

            // Called before Pokoloruj, which reads Pomocnicza colour values for its tints.
            Pomocnicza.PrzypiszNoweKolory();

            Pokoloruj();

            // FindFragmentByTag gives null when no fragment with that tag exists, and the
            // recolouring is then skipped; the direct cast throws if a fragment with that tag is
            // not an fKonfiguracja.
            var p_MenuKonfiguracji = (fKonfiguracja)p_FragmentManager.FindFragmentByTag("MENU");

            if (p_MenuKonfiguracji != null)
                p_MenuKonfiguracji.Pokoloruj(p_PoprzedniMotyw);
        }
        #endregion

        #endregion 
    }
}
