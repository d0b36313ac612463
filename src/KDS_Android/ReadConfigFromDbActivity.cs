/*
 * Lets the user type database connection details and then load one named configuration from that
 * database into local storage. Pressing save builds a connection string, fetches the list of
 * configuration names on a background thread and shows them in a non-cancelable picker. Picking a
 * name fetches all of that configuration's records and splits them by Kolekcja: 1 for
 * configuration lines, 2 for receipt schemas and 3 for receipt-line schemas. Each group is saved
 * through the preferences singleton. On success the activity returns Ok with the chosen name.
 * Cancel, back, and the failures that reach the information dialog return Canceled instead.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using SelteNex;
using SelteNex.Klasy;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace KDS_Android
{
    [Activity(Label = "Konfiguracja z bazy", Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.SensorLandscape)]
    public class ReadConfigFromDbActivity : AppCompatActivity
    {
        /// <summary>
        /// Intent extra key under which the chosen configuration name is returned to the caller on
        /// success.
        /// </summary>
        public const string ExtraWybranaKonfiguracja = "EXTRA_WYBRANA_KONFIGURACJA";

        private AppCompatEditText _editSerwer;
        private AppCompatEditText _editUser;
        private AppCompatEditText _editPassword;
        private AppCompatEditText _editDatabase;

        private AppCompatButton _buttonZapisz;
        private AppCompatButton _buttonAnuluj;

        /// <summary>
        /// These hold the values last read from the edit fields in ButtonZapisz_Click.
        /// PobierzKonfiguracjeKDSPoWyborze later writes them over the connection entries that come
        /// from the database.
        /// </summary>
        private string _serwer = string.Empty;
        private string _user = string.Empty;
        private string _password = string.Empty;
        private string _database = string.Empty;

        /// <summary>
        /// Inflates the layout and wires the two buttons. A failed lookup leaves that button
        /// unwired, and any exception is shown as a toast rather than crashing the activity.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                SetContentView(Resource.Layout.drll_readconfigfromdb);

                _editSerwer = FindViewById<AppCompatEditText>(Resource.Id.editSerwer);
                _editUser = FindViewById<AppCompatEditText>(Resource.Id.editUser);
                _editPassword = FindViewById<AppCompatEditText>(Resource.Id.editPassword);
                _editDatabase = FindViewById<AppCompatEditText>(Resource.Id.editDatabase);

                _buttonZapisz = FindViewById<AppCompatButton>(Resource.Id.buttonZapisz);
                _buttonAnuluj = FindViewById<AppCompatButton>(Resource.Id.buttonAnuluj);

                if (_buttonZapisz != null)
                {
                    _buttonZapisz.Click += ButtonZapisz_Click;
                }

                if (_buttonAnuluj != null)
                {
                    _buttonAnuluj.Click += ButtonAnuluj_Click;
                }
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, ex.Message, ToastLength.Long)?.Show();
            }
        }

        /// <summary>
        /// Back does the same as Cancel: it sets a Canceled result and then finishes.
        /// </summary>
        public override void OnBackPressed()
        {
            ZamknijAplikacje();
        }

        /// <summary>
        /// Falls back to a bare Finish if closing throws.
        /// </summary>
        private void ButtonAnuluj_Click(object? sender, EventArgs e)
        {
            try
            {
                ZamknijAplikacje();
            }
            catch
            {
                Finish();
            }
        }

        /// <summary>
        /// This is an async void event handler, so an exception escaping it would not reach any
        /// caller. The whole body is therefore wrapped, and anything not handled inside is reported
        /// as a toast.
        /// </summary>
        private async void ButtonZapisz_Click(object? sender, EventArgs e)
        {
            try
            {
                _serwer = _editSerwer?.Text?.Trim() ?? string.Empty;
                _user = _editUser?.Text?.Trim() ?? string.Empty;
                // The password is not trimmed, unlike the other three fields, so leading or
                // trailing spaces stay part of it.
                _password = _editPassword?.Text ?? string.Empty;
                _database = _editDatabase?.Text?.Trim() ?? string.Empty;

                bool wpisany;
                try
                {
                    // A false result is treated as missing fields and shows the message below. An
                    // exception here closes the activity instead.
                    wpisany = SQLDostep.CreateConnectionString(_serwer, _database, _user, _password);
                }
                catch (Exception ex)
                {
                    Toast.MakeText(this, ex.Message, ToastLength.Long)?.Show();
                    ZamknijAplikacje();
                    return;
                }
                if (!wpisany)
                {
                    Toast.MakeText(this, "Uzupełnij: SERWER, USER, PASSWORD, DATABASE.", ToastLength.Short)?.Show();
                    return;
                }

                // Both buttons stay disabled while the list loads, so a second tap cannot start a
                // parallel fetch.
                UstawStanUIPodczasLadowania(true);

                List<string> listaKonfiguracji = null!;
                try
                {
                    // The query runs on a thread-pool thread. After the await, execution resumes
                    // on the UI thread, so the dialog and button calls below run there.
                    listaKonfiguracji = await Task.Run(() =>
                    {
                        return SQLDostep.PobierzListeKonfiguracji();
                    });
                }
                catch (Exception ex)
                {
                    // The buttons are re-enabled before the closing dialog appears.
                    UstawStanUIPodczasLadowania(false);
                    PokazKomunikatIKoniecAplikacji(
                        NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Brak konfiguracji") + ":\n" + ex.Message);
                    return;
                }

                UstawStanUIPodczasLadowania(false);

                // A null or empty list ends the activity through the information dialog, and
                // nothing is saved.
                if (listaKonfiguracji == null || listaKonfiguracji.Count == 0)
                {
                    PokazKomunikatIKoniecAplikacji(
                        NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Brak danych konfiguracji"));
                    return;
                }

                PokazWyborKonfiguracji(listaKonfiguracji);
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, ex.Message, ToastLength.Long)?.Show();
            }
        }

        /// <summary>
        /// Shows the names in a non-cancelable list dialog, so back or an outside tap does not
        /// dismiss it and the user must pick one. For example, with the list ["A","B"], tapping the
        /// second row gives Which = 1 and loads "B".
        /// </summary>
        private void PokazWyborKonfiguracji(List<string> lista)
        {
            if (lista == null || lista.Count == 0)
            {
                PokazKomunikatIKoniecAplikacji(
                    NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Brak konfiguracji"));
                return;
            }
            string[] items = lista.ToArray();
            var builder = new AlertDialog.Builder(this);
            builder.SetTitle(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Wybierz konfigurację"));
            builder.SetItems(items, (s, args) =>
            {
                try
                {
                    int wybor = args.Which;
                    // Checks the tapped index against the array copied from the list.
                    if (wybor < 0 || wybor >= items.Length)
                    {
                        PokazKomunikatIKoniecAplikacji(
                            NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Niepoprawny wybór"));
                        return;
                    }

                    string nazwa = items[wybor];
                    PobierzKonfiguracjeKDSPoWyborze(nazwa);
                }
                catch (Exception ex)
                {
                    PokazKomunikatIKoniecAplikacji("Choosing Error:\n" + ex.Message);
                }
            });
            builder.SetCancelable(false);
            builder.Create().Show();
        }

        /// <summary>
        /// Also async void, so every failure is caught inside and shown through the closing dialog.
        /// Records whose Kolekcja is not 1, 2 or 3 are ignored.
        /// </summary>
        private async void PobierzKonfiguracjeKDSPoWyborze(string nazwaPSZ)
        {
            if (string.IsNullOrWhiteSpace(nazwaPSZ))
            {
                PokazKomunikatIKoniecAplikacji(
                    NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Brak konfiguracji"));
                return;
            }

            UstawStanUIPodczasLadowania(true);

            try
            {
                List<DaneKonfiguracjiDoZapisuDoSQL> listaWszystkichRekordow = null!;

                listaWszystkichRekordow = await Task.Run(() =>
                {
                    return SQLDostep.PobierzKonfiguracjeKDS(nazwaPSZ);
                });
                if (listaWszystkichRekordow == null || listaWszystkichRekordow.Count == 0)
                {
                    PokazKomunikatIKoniecAplikacji(
                        NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Brak danych konfiguracji") + ": " + nazwaPSZ);
                    return;
                }

                // For Kolekcja 1 rows, Parametry names an enum member and is matched
                // case-insensitively, so "serwer" parses to Serwer.
                var wszystkieLinijkiKonfiguracji = listaWszystkichRekordow.Where(X => X.Kolekcja == 1);
                foreach (var linijkaKonfiguracji in wszystkieLinijkiKonfiguracji)
                {
                    EnumDefinicjaLinijkiKonfiguracji enumLinijka;
                    try
                    {
                        enumLinijka = (EnumDefinicjaLinijkiKonfiguracji)Enum.Parse(typeof(EnumDefinicjaLinijkiKonfiguracji), linijkaKonfiguracji.Parametry, true);
                    }
                    catch
                    {
                        // A row whose Parametry matches no enum member is skipped, so the
                        // remaining rows are still processed.
                        continue;
                    }

                    string wartosc = linijkaKonfiguracji.Wartosc;

                    // The four connection entries take the values typed on this screen instead of
                    // the database's Wartosc. This makes the saved configuration point at the
                    // connection that was actually used. Every other entry keeps its stored value.
                    switch (enumLinijka)
                    {
                        case EnumDefinicjaLinijkiKonfiguracji.Serwer:
                            wartosc = _serwer;
                            break;

                        case EnumDefinicjaLinijkiKonfiguracji.User:
                            wartosc = _user;
                            break;

                        case EnumDefinicjaLinijkiKonfiguracji.Haslo:
                            wartosc = _password;
                            break;

                        case EnumDefinicjaLinijkiKonfiguracji.BazaDanych:
                            wartosc = _database;
                            break;
                    }

                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(
                        new KonfiguracjaLinijka(enumLinijka, wartosc));
                }
                // Runs once, after every Kolekcja 1 line has been written and before any schema is
                // saved.
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.KonfiguracjaNaStart();

                // Each Kolekcja 2 row carries a serialized receipt schema in Wartosc, which
                // FromStringData parses before it is saved.
                var wszystkieKonfiguracjeRachunkow = listaWszystkichRekordow.Where(X => X.Kolekcja == 2);
                foreach (var schematRachunku in wszystkieKonfiguracjeRachunkow)
                {
                    KonfiguracjaRachunku konfiguracjaSchemataRachunku = KonfiguracjaRachunku.FromStringData(
                        schematRachunku.Wartosc);

                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.ZapiszSchematRachunku(
                        konfiguracjaSchemataRachunku);
                }

                // Kolekcja 3 rows carry receipt-line schemas in the same way.
                var wszystkieSchematyLinijkiRachunkow = listaWszystkichRekordow.Where(X => X.Kolekcja == 3);
                foreach (var schematLinijkiRachunku in wszystkieSchematyLinijkiRachunkow)
                {
                    KonfiguracjaLinijkiRachunku konfiguracjaSchematuLinijkiRachunku = KonfiguracjaLinijkiRachunku.FromStringData(
                        schematLinijkiRachunku.Wartosc);

                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.ZapiszSchematLinijekRachunku(
                        konfiguracjaSchematuLinijkiRachunku);
                }

                // On success the caller receives Ok with the chosen name under
                // ExtraWybranaKonfiguracja.
                Intent intentWynik = new Intent();
                intentWynik.PutExtra(ExtraWybranaKonfiguracja, nazwaPSZ);
               SetResult(Result.Ok, intentWynik);
                Finish();
                return;
            }
            catch (Exception ex) 
            {
                // Exceptions from fetching, parsing or saving all end here. Lines already passed
                // to the save calls above are not undone in this method.
                PokazKomunikatIKoniecAplikacji(
                    NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Błąd pobierania konfiguracji KDS") + "\n" +
                    ex.Message);
                return;
            }
            finally
            {
                // Runs on every exit path, including the early return for empty data and after
                // Finish on success.
                UstawStanUIPodczasLadowania(false);
            }
        }

        /// <summary>
        /// Toggles both buttons together and swallows any exception, so a UI state change never
        /// interrupts the loading flow.
        /// </summary>
        private void UstawStanUIPodczasLadowania(bool czyLaduje)
        {
            try
            {
                if (_buttonZapisz != null)
                {
                    _buttonZapisz.Enabled = !czyLaduje;
                }

                if (_buttonAnuluj != null)
                {
                    _buttonAnuluj.Enabled = !czyLaduje;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows a modal, non-cancelable dialog whose only exit is OK, which closes the activity as
        /// Canceled. If the dialog cannot be built, the activity closes immediately.
        /// </summary>
        private void PokazKomunikatIKoniecAplikacji(string tresc)
        {
            try
            {
                var builder = new AlertDialog.Builder(this);
                builder.SetTitle("Informacja");
                builder.SetMessage(tresc);
                builder.SetPositiveButton("OK", delegate
                {
                    ZamknijAplikacje();
                });
                builder.SetCancelable(false);
                builder.Create().Show();
            }
            catch
            {
                ZamknijAplikacje();
            }
        }

        /// <summary>
        /// Used by the cancel, back and dialog paths. The Canceled result is set before Finish so
        /// that the caller receives it.
        /// </summary>
        private void ZamknijAplikacje()
        {
            try
            {
                SetResult(Result.Canceled);
                Finish();
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, ex.Message, ToastLength.Long)?.Show();
            }
        }
    }
}
