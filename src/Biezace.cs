/*
 * Holds app-wide state as static members shared by every screen: settings, station IDs read from
 * the database, the bills on screen and the selected lines. Setting KonfiguracjaTypowLinijek
 * parses it into the sorted state array that MozliweTypyLinijek, MinimalnyTypLinijki,
 * MaksymalnyTypLinijki and WybranyTypOperacji read. The bill and line schemas load on first read
 * and stay cached until WyczyscListyKonfiguracji. Rachunki is guarded by LockRachunki and the
 * selection by locking the list itself. RachunkiZLinijkamiDoOddania takes these two locks one
 * after the other.
 */
using SelteNex.Klasy;
using SelteNex.ViewHolders;

namespace SelteNex
{
    /// <summary>
    /// Bieżący stan aplikacji: ustawienia wczytane przez KonfiguracjaNaStart, identyfikatory
    /// stanowiska z bazy (OdczytKonfiguracji), rachunki na ekranie i zaznaczone linijki.
    /// </summary>
    public static class Biezace
    {
        #region Konfiguracja
        /// <summary>
        /// fKonfiguracja.Pokoloruj compares this with the theme held before a change and recolours
        /// only when the two differ.
        /// </summary>
        public static EnumMotywyAplikacji AktualnyMotyw { get; set; }
        public static EnumJezyk WybranyJezyk { get; set; }
        public static EnumCzcionki BiezacaCzcionka { get; set; }
        public static EnumRodzajWagi? RodzajWagi { get; set; }
        public static EnumPoCzymZmieniamyRachunki JakZmieniamyRachunki { get; set; }
        /// <summary>
        /// Serwer, BazaDanych, User and Haslo are what OdczytKonfiguracji hands to
        /// SQLDostep.CreateConnectionString before any query.
        /// </summary>
        public static string RodzajSystemu { get; set; }
        public static string Serwer { get; set; }
        public static string BazaDanych { get; set; }
        public static string User { get; set; }
        public static string Haslo { get; set; }
        public static string NazwaPSZ { get; set; }
        /// <summary>
        /// OdczytKonfiguracji turns Nr_Stanowska into STA_ID and OPR_Skrot into OPR_ID; either
        /// lookup yielding zero or less fails the whole read.
        /// </summary>
        public static string Nr_Stanowska { get; set; }
        public static string OPR_Skrot { get; set; }
        public static string ParametryPodlaczeniaWagi { get; set; }
        public static string KonfiguracjaRachunku { get; set; }
        /// <summary>
        /// Kept as given so the getter returns the exact text, while typyLinijek holds the parsed
        /// form.
        /// </summary>
        private static string konfiguracjaTypowLinijek;
        /// <summary>
        /// Starts empty rather than null, so before the setter first runs MozliweTypyLinijek
        /// returns an empty array and the minimal and maximal states are both 0.
        /// </summary>
        private static byte[] typyLinijek = Array.Empty<byte>();
        /// <summary>
        /// Stany linijek obsługiwane przez ten KDS, np. "3,9"; przy zapisie rozbierane na MozliweTypyLinijek.
        /// </summary>
        public static string KonfiguracjaTypowLinijek
        {
            get => konfiguracjaTypowLinijek;
            set
            {
                // The raw text is stored first and the array is rebuilt from it on every set;
                // typyLinijek is written nowhere else, so the two stay in step.
                konfiguracjaTypowLinijek = value;
                // Null becomes an empty string. Parts are trimmed and empty ones dropped, and
                // anything that does not parse as a byte becomes 0 and is filtered out along with
                // real zeros. Duplicates are then removed and the rest sorted. Example: " 9,3,
                // 3,x,0,300" parses to 9,3,3,0,0,0 and ends as 3,9.
                typyLinijek = (value ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                    .Select(X => byte.TryParse(X, out byte Stan) ? Stan : (byte)0).Where(X => X > 0).Distinct().OrderBy(X => X).ToArray();
            }
        }
        public static int TypRobota { get; set; }
        public static string ParametryRobota { get; set; }
        public static int WielkoscCzcionki { get; set; }
        public static int WielkoscCzcionkiSkladnikow { get; set; }
        public static byte WielkoscRachunku { get; set; }
        public static byte WielkoscMenuDolnego { get; set; }
        /// <summary>
        /// A byte, so the value is limited to 0–255 seconds.
        /// </summary>
        public static byte SekundyDoOdswierzeniaRachunkow { get; set; }
        public static int CzasDrugiKolorRachunku { get; set; }
        public static int CzasTrzeciKolorRachunku { get; set; }
        public static int PoJakimCzasieLinijkaJakoDobonowana { get; set; }
        public static int WybranyDzwiek { get; set; }
        public static int WybranyDzwiek2 { get; set; }
        public static int WybranyDzwiek3 { get; set; }
        public static bool CzyKursywaSkladnikow { get; set; }
        public static bool CzyPogrubioneSkladniki { get; set; }
        public static bool CzyMozeUsuwac { get; set; }
        public static bool CzyZmianaTypowOperacjiPoKolei { get; set; }
        public static bool CzyPokazywacTylkoZmienione { get; set; }
        public static bool CzyPokazywacZawartoscSkladnika { get; set; }
        public static bool CzyPokazywacPinezke { get; set; }
        public static bool CzyPokazywacZegar { get; set; }
        public static bool CzyNoweRachunkiZLewej { get; set; }
        public static bool CzyZaznaczacCalaKolejnosc { get; set; }
        public static bool CzyLiczycRachunki { get; set; }
        public static bool CzyPotwierdzenieZatwierdzenia { get; set; }
        public static bool CzyWylaczycDzwiek { get; set; }
        /// <summary>
        /// When true, ListaSumaPomocnicza sums each article across all serving orders instead of
        /// per order.
        /// </summary>
        public static bool CzySumaLinijekBezDzieleniaNaKolejnosc { get; set; }
        public static bool CzyWysylacWiadomoscDoKelnera { get; set; }
        public static bool CzyWyswietlacGarmazerke { get; set; }
        public static bool CzyNowySposobPobieraniaDanych { get; set; }
        public static bool CzyPokazywacInne { get; set; }
        public static bool CzyPokazywacNaStolik { get; set; }
        public static bool CzyPokazywacNaWynos { get; set; }
        public static bool CzyPokazywacNaDostawe { get; set; }
        public static bool CzyPokazywacWszystko { get; set; }
        public static bool CzyDrukowac { get; set; }
        public static bool CzyDrukowacWifi { get; set; }
        public static string PrinterName { get; set; }
        public static string FooterDruku { get; set; }
        public static string PrinterFontSize_Czas { get; set; }
        public static string PrinterFontSize_TypOtwarciaRachunku { get; set; }
        public static string PrinterFontSize_NumerZamowienia { get; set; }
        public static string PrinterFontSize_Opis { get; set; }
        public static string PrinterFontSize_NazwaNumerStolika { get; set; }
        public static string PrinterFontSize_KtoPrzyjalZamowienie { get; set; }
        public static string PrinterFontSize_Linijki { get; set; }

        /// <summary>
        /// Null until the first read of the matching property, and set back to null by
        /// WyczyscListyKonfiguracji.
        /// </summary>
        private static List<KonfiguracjaRachunku> listaKonfiguracjiRachunku;
        private static List<KonfiguracjaLinijkiRachunku> listaKonfiguracjaLinijkiRachunku;
        /// <summary>
        /// Schematy nagłówka i linijki, czytane raz (karta i każda jej linijka wiązana przy każdym odświeżeniu)
        /// aż do WyczyscListyKonfiguracji, tak jak ObslugaPrefencjiDoZapisuKonfiguracji.ListaKonfiguracjaOgolnej.
        /// </summary>
        public static List<KonfiguracjaRachunku> ListaKonfiguracjiRachunku => listaKonfiguracjiRachunku ??= ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Lista_SchematRachunku();
        /// <summary>
        /// ??= queries the singleton only while the field is null, so a loaded list, even an empty
        /// one, is reused; a null result would be queried again on the next read.
        /// </summary>
        public static List<KonfiguracjaLinijkiRachunku> ListaKonfiguracjaLinijkiRachunku => listaKonfiguracjaLinijkiRachunku ??= ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Lista_SchematLinijekRachunku();

        /// <summary>
        /// Clears the caches here and in the singleton together, so neither keeps an older copy
        /// than the other.
        /// </summary>
        public static void WyczyscListyKonfiguracji()
        {
            (listaKonfiguracjiRachunku, listaKonfiguracjaLinijkiRachunku) = (null, null);
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.WyczyscListyKonfiguracji();
        }

        /// <summary>
        /// Stany z KonfiguracjaTypowLinijek rosnąco.
        /// </summary>
        public static byte[] MozliweTypyLinijek() => typyLinijek;

        /// <summary>
        /// Linijki w toku mają stan od minimalnego do maksymalnego (bez niego), wykonane co najmniej maksymalny.
        /// </summary>
        public static byte MinimalnyTypLinijki => MozliweTypyLinijek().FirstOrDefault();
        /// <summary>
        /// With "3,9" the minimum is 3 and the maximum 9: states 3 to 8 count as in progress, and 9
        /// and up as done. With no states, both are 0.
        /// </summary>
        public static byte MaksymalnyTypLinijki => MozliweTypyLinijek().LastOrDefault();
        #endregion

        #region Stanowisko (OdczytKonfiguracji)
        /// <summary>
        /// In this class they are assigned only by OdczytKonfiguracji, all together and only once
        /// all four lookups are above zero. A failed read leaves the earlier values, which are 0
        /// before the first success.
        /// </summary>
        public static int STA_ID { get; set; }
        public static int SSP_ID { get; set; }
        public static int OPR_ID { get; set; }
        public static int IloscKDS { get; set; }
        public static bool CzyBazaNowaProceduraZapisuZamowienia { get; set; }
        public static string NazwaRestauracji { get; set; }
        public static SortedList<int, Stolik> ListaStolikow { get; set; } = new SortedList<int, Stolik>();
        public static List<StanowiskaSprzedazy> StanowiskaSprzedazy { get; set; } = new List<StanowiskaSprzedazy>();
        public static List<int> ListaARTID_Wazone { get; set; } = new List<int>();

        /// <summary>
        /// Łączy się z bazą z zapisanych ustawień i odczytuje identyfikatory stanowiska, stanowiska
        /// sprzedaży i operatora oraz liczbę KDS w licencji. Gdy któregoś brakuje, nic nie zmienia i
        /// zwraca false; Watek ponawia wtedy odczyt.
        /// </summary>
        public static bool OdczytKonfiguracji()
        {
            // Without a connection string nothing is queried and the read fails at once.
            if (!SQLDostep.CreateConnectionString(Serwer, BazaDanych, User, Haslo))
                return false;
            int Stanowisko = WalkaZNullami.Int2Int(SQLDostep.PobierzIDStanowiska(Nr_Stanowska));
            // The station ID from the line above is passed as text to this lookup, so the two
            // calls must stay in this order.
            int StanowiskoSprzedazy = WalkaZNullami.Int2Int(SQLDostep.PobierzIDStanowiskaSprzedazy(Stanowisko.ToString()));
            int Operator = WalkaZNullami.Int2Int(SQLDostep.PobierzIDOperatora(OPR_Skrot));
            int Licencje = WalkaZNullami.Int2Int(SQLDostep.PobierzIloscKDS());
            // All four are checked before any is stored. For example, station 5, sales point 2,
            // operator 0 and 3 licences returns false, and STA_ID keeps its old value.
            if (Stanowisko <= 0 || StanowiskoSprzedazy <= 0 || Operator <= 0 || Licencje <= 0)
                return false;
            (STA_ID, SSP_ID, OPR_ID, IloscKDS) = (Stanowisko, StanowiskoSprzedazy, Operator, Licencje);
            // These run only after the IDs are stored, and their results are not checked: once the
            // IDs are valid the method returns true whatever they load.
            CzyBazaNowaProceduraZapisuZamowienia = SQLDostep.SprawdzObecnoscspDSL_ZmienStanZamowieniaKDS();
            NazwaRestauracji = SQLObiekty.PobierzNazweRestauracji();
            SQLObiekty.PobierzStoliki();
            SQLObiekty.PobierzStanowiskaSprzedazy();
            SQLObiekty.PobierzART_Wazone();
            return true;
        }

        /// <summary>
        /// PIN operatora w postaci, w jakiej jest zapisany w OPR_PIN.
        /// </summary>
        public static int PIN(int Pin) => Pin;
        #endregion

        #region Rachunki na ekranie
        /// <summary>
        /// Get-only, so every caller locks the same object; this class reads Rachunki under it.
        /// </summary>
        public static object LockRachunki { get; } = new object();
        public static List<Rachunek> Rachunki { get; set; } = new List<Rachunek>();
        public static Dictionary<int, long> ListaZmienionychMiejscRachunkowNaLiscie { get; set; } = new Dictionary<int, long>();
        public static List<Receptura> RecepturaLista { get; set; } = new List<Receptura>();
        public static CzasySemafora SEM_SemaforyData { get; set; } = new CzasySemafora();
        public static MainActivity EkranGlowny { get; set; }
        public static Android.App.Activity GlownaAktywnosc { get; set; }
        public static bool CzyAktywnaSesja { get; set; }
        public static bool CzyBlokadaOdswiezania { get; set; }
        /// <summary>
        /// Pokazywane są linijki wykonane zamiast linijek w toku.
        /// </summary>
        public static bool CzyWykonane { get; set; }
        public static bool PoprzedniaWartoscCzyWykonane { get; set; }
        /// <summary>
        /// Stan, do którego linijki przechodzą, gdy nie po kolei (CzyZmianaTypowOperacjiPoKolei): ostatni stan tego KDS.
        /// </summary>
        public static byte WybranyTypOperacji => MaksymalnyTypLinijki;
        /// <summary>
        /// Written by ZmienCzasOstatnieKlikniecie with local time from DateTime.Now.
        /// </summary>
        public static DateTime OstatnieKlikniecieCzas { get; set; }

        public static void ZmienCzasOstatnieKlikniecie() => OstatnieKlikniecieCzas = DateTime.Now;

        public static string NazwaStatusu(byte DLS_ID) => WyswietlTekst.WyswietlDLSOPIS(DLS_ID);

        /// <summary>
        /// Karta rachunku na ekranie głównym; null, gdy rachunku nie ma na liście.
        /// </summary>
        public static ViewHolderRachunekGlowny PodajViewHolderRachunku(long DSR_ID, out Rachunek Rachunek)
        {
            // A null EkranGlowny yields a null card and a null Rachunek; if several cards share
            // the DSR_ID, the first one wins.
            var Karta = EkranGlowny?.KartyRachunkow.FirstOrDefault(X => X.Rachunek.DSR_ID == DSR_ID);
            Rachunek = Karta?.Rachunek;
            return Karta;
        }

        /// <summary>
        /// Wiersz linijki na karcie jej rachunku; null, gdy linijki nie ma na ekranie.
        /// </summary>
        public static ViewHolderLinijkiRachunku PodajViewHolderLinijkiRachunku(long DSL_ID, out Linijka Linijka, out Rachunek Rachunek)
        {
            // The card is chosen by Any over its visible rows, so the First below always finds the
            // row. When no card matches, ?. skips First and both outs are null.
            var Karta = EkranGlowny?.KartyRachunkow.FirstOrDefault(X => X.Linijki.Widoczne.Any(L => L.Linijka.DSL_ID == DSL_ID));
            var Wiersz = Karta?.Linijki.Widoczne.First(L => L.Linijka.DSL_ID == DSL_ID);
            (Linijka, Rachunek) = (Wiersz?.Linijka, Karta?.Rachunek);
            return Wiersz;
        }

        /// <summary>
        /// Ilości linijek na ekranie zsumowane po artykule, osobno dla każdej kolejności podawania, chyba że
        /// CzySumaLinijekBezDzieleniaNaKolejnosc.
        /// </summary>
        public static List<KeyValuePair<string, decimal>> ListaSumaPomocnicza()
        {
            // Rachunki is read under LockRachunki. Example: "Zupa" 1 and "Zupa" 3, both with order
            // 2, and "Zupa" 2 with order 0 give "2. Zupa" 4 and "Zupa" 2. With
            // CzySumaLinijekBezDzieleniaNaKolejnosc on, they give "Zupa" 6.
            lock (LockRachunki)
                return Rachunki.SelectMany(R => R.Linijki)
                    .GroupBy(L => CzySumaLinijekBezDzieleniaNaKolejnosc || L.DSL_KolejnoscPodawania == 0 ? L.ART_Nazwa : L.DSL_KolejnoscPodawania + ". " + L.ART_Nazwa)
                    .OrderBy(G => G.Key).Select(G => new KeyValuePair<string, decimal>(G.Key, G.Sum(L => L.DSL_Ilosc))).ToList();
        }
        #endregion

        #region Zaznaczone linijki
        /// <summary>
        /// Guarded by locking the list instance itself, as the methods below do; the property is
        /// get-only, so the instance never changes.
        /// </summary>
        public static List<long> ListaZaznaczonychIDLinijek { get; } = new List<long>();
        public static List<List<HistoriaWykonanaOperacja>> ListaWykonanychOperacji { get; } = new List<List<HistoriaWykonanaOperacja>>();

        public static bool CzyListaZaznaczonychDSLJestPusta()
        {
            lock (ListaZaznaczonychIDLinijek) return ListaZaznaczonychIDLinijek.Count == 0;
        }

        public static bool CzyListaZaznaczonychZawieraDSLID(long DSL_ID)
        {
            lock (ListaZaznaczonychIDLinijek) return ListaZaznaczonychIDLinijek.Contains(DSL_ID);
        }

        /// <summary>
        /// Rachunki, które mają choć jedną zaznaczoną linijkę.
        /// </summary>
        public static List<Rachunek> RachunkiZLinijkamiDoOddania()
        {
            List<long> Zaznaczone;
            // The selection is copied under its own lock, and that lock is released before
            // LockRachunki is taken, so the two locks are never held at once. Matching then uses
            // the copy.
            lock (ListaZaznaczonychIDLinijek) Zaznaczone = ListaZaznaczonychIDLinijek.ToList();
            lock (LockRachunki) return Rachunki.Where(R => R.Linijki.Any(L => Zaznaczone.Contains(L.DSL_ID))).ToList();
        }
        #endregion
    }
}
