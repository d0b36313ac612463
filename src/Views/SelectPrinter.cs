/*
 * Builds and runs a printer settings dialog. In it the user picks Bluetooth or Wi-Fi printing,
 * enters a device name or an address and port, sets a print footer, and can test-print or save.
 * CreateView inflates the layout, styles and labels the controls, fills them from Biezace, stores
 * them in static fields, attaches the handlers and shows the dialog. Every handler reads those
 * same static fields, so CreateView must run before any of them. Testing sets Biezace.PrinterName
 * and sends the text from CreateExampleMessage, while saving writes the name, footer and
 * auto-print flag through ObslugaPrefencjiDoZapisuKonfiguracji and updates Biezace. The footer
 * field holds comma-separated integers that are sent as raw characters after the sample text, and
 * typing a preset name replaces the field with that preset's integer list.
 */
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Java.Lang;
using System;
using System.Collections.Generic;
using System.Linq;

using SelteNex.Pomocnicze;
using SelteNex.Printer;

namespace SelteNex.Views
{
    /// <summary>
    /// All state is static, so only one dialog is tracked at a time. Opening it again overwrites
    /// every field, and from then on the handlers act on the newest views.
    /// </summary>
    public static class SelectPrinter
    {
        /// <summary>
        /// Set by CreateView from the builder it is given, then shown there.
        /// </summary>
        static AlertDialog DialogDrukarki;

        /// <summary>
        /// Labels are kept in fields because the switch handler shows and hides them together with
        /// their edit boxes.
        /// </summary>
        static AppCompatTextView
            textView_NazwaBluetooth,
            textView_AdressWifi,
            textView_PortWifi,
            textView_FooterDruku,
            textView_FontSize;

        /// <summary>
        /// Edit boxes whose text the test, save and example-message methods read when they run, not
        /// when the dialog opens.
        /// </summary>
        static AppCompatEditText
            textView_NazwaBluetoothET,
            textView_AdressWifiET,
            textView_PortWifiET,
            textView_FooterDrukuET;

        /// <summary>
        /// Used as a pair: checking one unchecks the other in SwitchCompat_CheckedChange, and the
        /// Wi-Fi switch alone decides which path testing and saving take.
        /// </summary>
        static SwitchCompat
            SwitchCompat_CzyBluetooth,
            SwitchCompat_CzyWifi;

        /// <summary>
        /// Must be set before the font-size label is tapped, because TextView_FontSize_Click builds
        /// its dialog from this activity.
        /// </summary>
        public static Activity ActivityObject { get; set; }

        /// <summary>
        /// Fills the dialog from the current settings in Biezace and attaches the handlers before
        /// the dialog is created and shown.
        /// </summary>
        public static void CreateView(AlertDialog.Builder mBuilder, LayoutInflater mInflater)
        {
            View view = mInflater.Inflate(Resource.Layout.custom_connectionprinter, null);

            LinearLayout FormDialog = view.FindViewById<LinearLayout>(Resource.Id.linearLayout1);
            FormDialog.SetBackgroundColor(Pomocnicza.KolorTlaCalosci);
            // In high-contrast mode the form also gets a background tint on top of the plain
            // background colour.
            if (Biezace.AktualnyMotyw == EnumMotywyAplikacji.HighContrast)
            {
                FormDialog.BackgroundTintList = Pomocnicza.KolorIkonySpinnera;
            }

            SwitchCompat_CzyBluetooth = view.FindViewById<SwitchCompat>(Resource.Id.SwitchCompat_CzyBluetooth);
            SwitchCompat_CzyWifi = view.FindViewById<SwitchCompat>(Resource.Id.SwitchCompat_CzyWifi);

            SwitchCompat_CzyBluetooth.Text = "Bluetooth";
            SwitchCompat_CzyWifi.Text = "Wifi";

            SwitchCompat_CzyBluetooth.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            SwitchCompat_CzyBluetooth.BackgroundTintList = Pomocnicza.KolorMenu;

            SwitchCompat_CzyWifi.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            SwitchCompat_CzyWifi.BackgroundTintList = Pomocnicza.KolorMenu;

            textView_NazwaBluetooth = view.FindViewById<AppCompatTextView>(Resource.Id.textView_NazwaBluetooth);
            textView_AdressWifi = view.FindViewById<AppCompatTextView>(Resource.Id.textView_AdressWifi);
            textView_PortWifi = view.FindViewById<AppCompatTextView>(Resource.Id.textView_PortWifi);
            textView_FooterDruku = view.FindViewById<AppCompatTextView>(Resource.Id.textView_FooterDruku);
            textView_FontSize = view.FindViewById<AppCompatTextView>(Resource.Id.textView_FontSize);

            textView_NazwaBluetooth.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
            textView_NazwaBluetooth.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);

            textView_AdressWifi.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
            textView_AdressWifi.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);

            textView_PortWifi.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
            textView_PortWifi.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);

            textView_FooterDruku.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
            textView_FooterDruku.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);

            textView_FontSize.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
            textView_FontSize.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);

            textView_NazwaBluetooth.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Nazwa urządzenia bluetooth");
            textView_AdressWifi.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Adres IP:");
            textView_PortWifi.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Port");
            textView_FooterDruku.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Footer druku");
            textView_FontSize.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Wielkość fontu");


            AppCompatButton Button_Testuj = view.FindViewById<AppCompatButton>(Resource.Id.button1);
            AppCompatButton Button_Zapisz = view.FindViewById<AppCompatButton>(Resource.Id.button2);

            Button_Testuj.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
            Button_Testuj.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            Button_Testuj.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;
            Button_Testuj.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Przetestuj");

            Button_Zapisz.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
            Button_Zapisz.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            Button_Zapisz.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;
            Button_Zapisz.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Zapisz");

            textView_NazwaBluetoothET = view.FindViewById<AppCompatEditText>(Resource.Id.textView_NazwaBluetoothET);
            textView_AdressWifiET = view.FindViewById<AppCompatEditText>(Resource.Id.textView_AdressWifiET);
            textView_PortWifiET = view.FindViewById<AppCompatEditText>(Resource.Id.textView_PortWifiET);
            textView_FooterDrukuET = view.FindViewById<AppCompatEditText>(Resource.Id.textView_FooterDrukuET);

            textView_NazwaBluetoothET.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            textView_NazwaBluetoothET.SetHintTextColor(Pomocnicza.KolorFontuMenuDolnego);
            textView_NazwaBluetoothET.BackgroundTintList = Pomocnicza.KolorMenu;
            textView_AdressWifiET.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            textView_AdressWifiET.SetHintTextColor(Pomocnicza.KolorFontuMenuDolnego);
            textView_AdressWifiET.BackgroundTintList = Pomocnicza.KolorMenu;
            textView_PortWifiET.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            textView_PortWifiET.SetHintTextColor(Pomocnicza.KolorFontuMenuDolnego);
            textView_PortWifiET.BackgroundTintList = Pomocnicza.KolorMenu;
            textView_FooterDrukuET.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            textView_FooterDrukuET.SetHintTextColor(Pomocnicza.KolorFontuMenuDolnego);
            textView_FooterDrukuET.BackgroundTintList = Pomocnicza.KolorMenu;

            // Builds a hint from the preset names, each followed by a comma and three spaces, e.g.
            // "eg.: A,   B,   " for presets A and B, trailing separator included.
            string footerOptions = "eg.: ";
            preDeterminedValues.ForEach(v => footerOptions += $"{v.Name},   ");
            Android.Widget.TextView textView = view.FindViewById<Android.Widget.TextView>(Resource.Id.txtPrinterOptions);
            textView.Text = footerOptions;
            textView.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);

            // Exactly one switch starts checked, matching the stored mode. The CheckedChange
            // handlers are attached only further down, so setting these values here does not run
            // them.
            SwitchCompat_CzyBluetooth.Checked = !Biezace.CzyDrukowacWifi;
            SwitchCompat_CzyWifi.Checked = Biezace.CzyDrukowacWifi;

            // The stored footer is put in before TextChanged is attached, so a saved footer that
            // equals a preset name is not swapped for that preset's integers when the dialog
            // opens.
            textView_FooterDrukuET.Text = Biezace.FooterDruku;

            textView_FooterDrukuET.TextChanged += TextView_FooterDrukuET_TextChanged;

            // Shows only the fields of the stored mode. The switch handler repeats the same
            // visibility pattern later when the user changes mode.
            if (Biezace.CzyDrukowacWifi == true)
            {
                textView_NazwaBluetooth.Visibility = ViewStates.Gone;
                textView_NazwaBluetoothET.Visibility = ViewStates.Gone;

                textView_AdressWifi.Visibility = ViewStates.Visible;
                textView_AdressWifiET.Visibility = ViewStates.Visible;
                textView_PortWifi.Visibility = ViewStates.Visible;
                textView_PortWifiET.Visibility = ViewStates.Visible;

                // In Wi-Fi mode the printer name is kept as "address:port". For example,
                // "host:9100" fills the boxes with "host" and "9100". A name without a colon gives
                // one part and leaves both boxes empty.
                var AdressIP = Biezace.PrinterName.Split(':', System.StringSplitOptions.None);
                if (AdressIP.Length > 1)
                {
                    textView_AdressWifiET.Text = AdressIP[0];
                    textView_PortWifiET.Text = AdressIP[1];
                }
            }
            else
            {
                textView_NazwaBluetooth.Visibility = ViewStates.Visible;
                textView_NazwaBluetoothET.Visibility = ViewStates.Visible;

                textView_AdressWifi.Visibility = ViewStates.Gone;
                textView_AdressWifiET.Visibility = ViewStates.Gone;
                textView_PortWifi.Visibility = ViewStates.Gone;
                textView_PortWifiET.Visibility = ViewStates.Gone;

                textView_NazwaBluetoothET.Text = Biezace.PrinterName;
            }

            // The shared CheckedChange handler tells the two switches apart by these tags.
            SwitchCompat_CzyBluetooth.Tag = "Bluetooth";
            SwitchCompat_CzyWifi.Tag = "Wifi";

            SwitchCompat_CzyBluetooth.CheckedChange += SwitchCompat_CheckedChange;
            SwitchCompat_CzyWifi.CheckedChange += SwitchCompat_CheckedChange;

            textView_FontSize.Click += TextView_FontSize_Click;
            Button_Zapisz.Click += Button_Zapisz_Click;
            Button_Testuj.Click += Button_Testuj_Click;

            mBuilder.SetView(view);
            // The dialog is created only after all views are configured and handlers attached, so
            // it shows the finished form.
            DialogDrukarki = mBuilder.Create();
            DialogDrukarki.SetCancelable(true);
            DialogDrukarki.Show();

            // SdkInt above 29 means API level 30 or later. On those levels the permission reminder
            // appears whatever mode is selected.
            if ((int)Build.VERSION.SdkInt > 29)
                Pomocnicza.DisplayToast(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Upewnij się, czy posiadasz nadane uprawnienie dla bluetooth."));
        }

        /// <summary>
        /// Opens the font-size dialog through ActivityObject, which must already be set.
        /// </summary>
        static void TextView_FontSize_Click(object sender, EventArgs e)
        {
            var mBuilder = new AlertDialog.Builder(ActivityObject);
            var mInflater = (LayoutInflater)ActivityObject.GetSystemService(Context.LayoutInflaterService);

            PrinterFontSize.CreateView(mBuilder, mInflater);
        }

        /// <summary>
        /// When the whole footer text equals a preset name, it is replaced with that preset's
        /// integer list. That replacement raises TextChanged again, but the numeric text matches no
        /// name, so the handler stops after one change.
        /// </summary>
        static void TextView_FooterDrukuET_TextChanged(object sender, TextChangedEventArgs e)
        {
            AppCompatEditText ET = sender as AppCompatEditText;
            if (ET == null) return;
            if (preDeterminedValues.Any(X => X.Name == ET.Text))
            {
                ET.Text = preDeterminedValues.FirstOrDefault(X => X.Name.ToLower() == ET.Text.ToLower()).Integers;
            }
        }

        /// <summary>
        /// The branch depends only on the Wi-Fi switch, so with both switches off the Bluetooth
        /// test runs.
        /// </summary>
        static void Button_Testuj_Click(object sender, EventArgs e)
        {
            if (SwitchCompat_CzyWifi.Checked == true)
            {
                TestujWifi();
            }
            else
            {
                TestujBluetooth();
            }
        }

        /// <summary>
        /// Looks for a device in GetConnectedDevices whose name matches the typed name, ignoring
        /// case, and uses the device's own spelling of the name. Biezace.PrinterName is changed
        /// before printing and stays changed even though nothing is saved.
        /// </summary>
        static void TestujBluetooth()
        {
            var device = Pomocnicza.bluetoothPrinter.GetConnectedDevices().FirstOrDefault(X => X.Name.ToLower() == textView_NazwaBluetoothET.Text.ToLower());
            string PrinterName = device == null ? string.Empty : device.Name;

            if (string.IsNullOrEmpty(PrinterName))
            {
                Pomocnicza.DisplayToast(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Nie jesteś sparowany z drukarką o takiej nazwie"));
                return;
            }

            Biezace.PrinterName = PrinterName;

            var message = CreateExampleMessage();

            // Any exception from the print call is reported with the same not-paired message as a
            // missing device, and the success toast is skipped.
            try
            {
                Pomocnicza.bluetoothPrinter.PrintOnBluetoothPrinter(message);
            }
            catch (System.Exception _)
            {
                Pomocnicza.DisplayToast(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Nie jesteś sparowany z drukarką o takiej nazwie"));
                return;
            }
            Pomocnicza.DisplayToast(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("WYKONANE"));
        }

        /// <summary>
        /// Stores "address:port" from the two boxes in Biezace.PrinterName before printing. With
        /// both boxes empty that value is ":". WifiPrinter.Print returns an empty string on
        /// success; any other text is shown to the user as-is.
        /// </summary>
        static void TestujWifi()
        {
            Biezace.PrinterName = $"{textView_AdressWifiET.Text}:{textView_PortWifiET.Text}";

            var message = CreateExampleMessage();

            try
            {
                var result = WifiPrinter.Print(message);
                if (string.IsNullOrEmpty(result))
                {
                    Pomocnicza.DisplayToast(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("WYKONANE"));
                }
                else
                {
                    Pomocnicza.DisplayToast(result);
                }
            }
            catch (System.Exception _)
            {
            }

        }

        /// <summary>
        /// Builds a sample receipt from seven sections. Each section is a font prefix from
        /// PrinterHelpers.CreateFont at that section's stored size, then the section's translated
        /// label and a newline. A test print therefore shows every section at its configured size.
        /// It reads the footer box, so CreateView must have run before this public method is
        /// called.
        /// </summary>
        public static string CreateExampleMessage()
        {
            string message = string.Empty;
            message += PrinterHelpers.CreateFont(Biezace.PrinterFontSize_Czas);
            message += $"{NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.NazwaCzasDruku)}\n";

            message += PrinterHelpers.CreateFont(Biezace.PrinterFontSize_TypOtwarciaRachunku);
            message += $"{NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.NazwaTypOtwarciaRachunku)}\n";

            message += PrinterHelpers.CreateFont(Biezace.PrinterFontSize_NumerZamowienia);
            message += $"{NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.NazwaNumerZamowienia)}\n";

            message += PrinterHelpers.CreateFont(Biezace.PrinterFontSize_Opis);
            message += $"{NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.NazwaOpisRachunku)}\n";

            message += PrinterHelpers.CreateFont(Biezace.PrinterFontSize_NazwaNumerStolika);
            message += $"{NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.NazwaNumerStolika)}\n";

            message += PrinterHelpers.CreateFont(Biezace.PrinterFontSize_KtoPrzyjalZamowienie);
            message += $"{NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.NazwaKtoPrzyjalZamowienie)}\n";

            message += PrinterHelpers.CreateFont(Biezace.PrinterFontSize_Linijki);
            message += $"{NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.NazwaPozycjeRachunku)}\n";

            // Polish letters become plain ASCII, e.g. "ł" becomes "l" and "Ż" becomes "Z". This
            // runs before the footer is appended, so footer characters are left as they are.
            message = message.Replace("ą", "a");
            message = message.Replace("ć", "c");
            message = message.Replace("ę", "e");
            message = message.Replace("ł", "l");
            message = message.Replace("ń", "n");
            message = message.Replace("ó", "o");
            message = message.Replace("ś", "s");
            message = message.Replace("ź", "z");
            message = message.Replace("ż", "z");

            message = message.Replace("Ą", "A");
            message = message.Replace("Ć", "C");
            message = message.Replace("Ę", "E");
            message = message.Replace("Ł", "L");
            message = message.Replace("Ń", "N");
            message = message.Replace("Ó", "O");
            message = message.Replace("Ś", "S");
            message = message.Replace("Ź", "Z");
            message = message.Replace("Ż", "Z");

            // Eleven newlines are added after the sample text, before the footer characters.
            message += "\n\n\n\n\n\n\n\n\n\n\n";

            // The footer is split on commas, and each piece that parses as an int is added as the
            // single character with that code. Pieces that do not parse are skipped, so
            // "27,abc,10" adds the characters with codes 27 and 10. A null text becomes one empty
            // piece, which fails to parse and adds nothing.
            var footerOptions = textView_FooterDrukuET.Text?.Split(',') ?? string.Empty.Split(',');
            foreach (var option in footerOptions)
                if (int.TryParse(option, out int value))
                    message += (char)value;

            return message;
        }

        /// <summary>
        /// As with testing, only the Wi-Fi switch is checked, so with neither switch on the
        /// Bluetooth save runs.
        /// </summary>
        static void Button_Zapisz_Click(object sender, EventArgs e)
        {
            if (SwitchCompat_CzyWifi.Checked == true)
            {
                ZapiszWifi();
            }
            else
            {
                ZapiszBluetooth();
            }
        }

        /// <summary>
        /// Uses the same case-insensitive device lookup as the Bluetooth test. With no match it
        /// clears the stored name and footer, stores auto-print as "false" and turns printing off,
        /// but Biezace.PrinterName is left unchanged.
        /// </summary>
        static void ZapiszBluetooth()
        {
            var device = Pomocnicza.bluetoothPrinter.GetConnectedDevices().FirstOrDefault(X => X.Name.ToLower() == textView_NazwaBluetoothET.Text.ToLower());
            string PrinterName = device == null ? string.Empty : device.Name;
            string FooterDruku = textView_FooterDrukuET.Text;

            if (string.IsNullOrEmpty(PrinterName))
            {
                Pomocnicza.DisplayToast(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Nie jesteś sparowany z drukarką o takiej nazwie"));

                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.DefinicjaLinijki_PoleTekstowe_nazwaDrukarki, string.Empty));
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.DefinicjaLinijki_PoleTekstowe_footerDrukarki, string.Empty));
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.DefinicjaLinijki_WlaczPoleTekstowe_automatycznyDruk, "false"));

                Biezace.CzyDrukowac = false;
            }
            else
            {
                // With a match the device name and the footer text are stored, and the auto-print
                // entry is written as "false" here as well.
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.DefinicjaLinijki_PoleTekstowe_nazwaDrukarki, PrinterName));
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.DefinicjaLinijki_PoleTekstowe_footerDrukarki, FooterDruku));
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.DefinicjaLinijki_WlaczPoleTekstowe_automatycznyDruk, "false"));

                // The configuration lists are cleared before the new values are set. A new
                // BluetoothPrinter then replaces the one in Pomocnicza, so later prints use a
                // fresh instance.
                Biezace.WyczyscListyKonfiguracji();
                Biezace.PrinterName = PrinterName;
                Biezace.FooterDruku = FooterDruku;
                Biezace.CzyDrukowac = true;
                Biezace.CzyDrukowacWifi = false;
                Pomocnicza.bluetoothPrinter = new BluetoothPrinter();
                Pomocnicza.DisplayToast(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Zapisano"));
            }
        }

        /// <summary>
        /// The name is ":" only when both boxes are empty. If just one is filled, e.g. ":9100", the
        /// setting still counts as configured and is saved. On the empty case it clears the stored
        /// values, turns printing off and returns without a toast.
        /// </summary>
        static void ZapiszWifi()
        {
            string FooterDruku = textView_FooterDrukuET.Text;
            string PrinterName = $"{textView_AdressWifiET.Text}:{textView_PortWifiET.Text}";

            if (PrinterName == ":")
            {
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.DefinicjaLinijki_WlaczPoleTekstowe_automatycznyDruk, bool.FalseString));
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.DefinicjaLinijki_PoleTekstowe_footerDrukarki, string.Empty));
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.DefinicjaLinijki_PoleTekstowe_nazwaDrukarki, string.Empty));
                Biezace.PrinterName = string.Empty;
                Biezace.CzyDrukowac = false;
                return;
            }

            // Unlike the Bluetooth path, a successful Wi-Fi save stores auto-print as
            // bool.TrueString.
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.DefinicjaLinijki_PoleTekstowe_nazwaDrukarki, PrinterName));
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.DefinicjaLinijki_PoleTekstowe_footerDrukarki, FooterDruku));
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.DefinicjaLinijki_WlaczPoleTekstowe_automatycznyDruk, bool.TrueString));

            Biezace.WyczyscListyKonfiguracji();
            Biezace.PrinterName = PrinterName;
            Biezace.FooterDruku = FooterDruku;
            Biezace.CzyDrukowac = true;
            Biezace.CzyDrukowacWifi = true;
            Pomocnicza.DisplayToast(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Zapisano"));
        }

        /// <summary>
        /// Acts only when the switch that raised the event is now checked. It shows that mode's
        /// fields, hides the others and unchecks the other switch. Unchecking raises this handler
        /// again for the other switch, which is now off, so neither branch runs and the chain
        /// stops. Turning a switch off by hand changes nothing, so both switches can end up off.
        /// </summary>
        static void SwitchCompat_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            SwitchCompat switchCompat = (SwitchCompat)sender;

            if (SwitchCompat_CzyBluetooth.Checked == true && switchCompat.Tag.ToString() == "Bluetooth")
            {
                textView_NazwaBluetooth.Visibility = ViewStates.Visible;
                textView_NazwaBluetoothET.Visibility = ViewStates.Visible;

                textView_AdressWifi.Visibility = ViewStates.Gone;
                textView_AdressWifiET.Visibility = ViewStates.Gone;
                textView_PortWifi.Visibility = ViewStates.Gone;
                textView_PortWifiET.Visibility = ViewStates.Gone;

                SwitchCompat_CzyWifi.Checked = false;
            }
            else if (SwitchCompat_CzyWifi.Checked == true && switchCompat.Tag.ToString() == "Wifi")
            {
                textView_NazwaBluetooth.Visibility = ViewStates.Gone;
                textView_NazwaBluetoothET.Visibility = ViewStates.Gone;

                textView_AdressWifi.Visibility = ViewStates.Visible;
                textView_AdressWifiET.Visibility = ViewStates.Visible;
                textView_PortWifi.Visibility = ViewStates.Visible;
                textView_PortWifiET.Visibility = ViewStates.Visible;

                SwitchCompat_CzyBluetooth.Checked = false;
            }
        }

        /// <summary>
        /// Pairs a preset name with a comma-separated integer string in the same format the footer
        /// box expects.
        /// </summary>
        class printerNameDictionary
        {
            public string Name;
            public string Integers;
        }

        /// <summary>
        /// Presets used both for the hint text in CreateView and for the name-to-integers
        /// replacement in the footer TextChanged handler.
        /// </summary>
        static readonly List<printerNameDictionary> preDeterminedValues = new()
        {
            new printerNameDictionary
            {
                Name = "VLine80B",
                Integers = $"27,112,0,50,10"
            },
            new printerNameDictionary
            {
                Name = "c_VLine80B",
                Integers = $"29,86,49,27,112,0,50,10"
            },
            new printerNameDictionary
            {
                Name = "WTP",
                Integers = $"27,112,49,49,50"
            },
            new printerNameDictionary
            {
                Name = "NPOS",
                Integers = $"27,66,3,5"
            },
            new printerNameDictionary
            {
                Name = "ELZ-RP332A",
                Integers = $"27,66,2,3"
            },
            new printerNameDictionary
            {
                Name = "c_ELZ-RP332A",
                Integers = $"27,66,2,3,29"
            },
        };
    }
}
