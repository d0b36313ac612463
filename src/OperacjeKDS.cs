/*
 * Handles operations on the selected bill lines: changing weight or status, undoing the latest
 * change, building and sending a printout, and mailing logs. WykonajOperacjeNaLinijkach applies an
 * operation to each selected line id. It writes the change through SQLObiekty, updates the
 * matching view holders, and records each successful change in one HistoriaWykonanaOperacja group;
 * ZaktualizujListeOperacji keeps at most ten groups. CofnijOperacje takes the newest group and
 * writes the recorded old values back. All shared state lives in Biezace and is guarded by locks
 * on the selection list, the history list and LockRachunki.
 */
using SelteNex.Enumeratory;
using SelteNex.Klasy;
using SelteNex.ViewHolders;
using System.Text;

namespace SelteNex;

public static class OperacjeKDS
{
    /// <summary>
    /// Maps Polish diacritic letters to plain letters. StworzInfoDlaDrukarki looks up every
    /// character of the printout here, and characters not in the map pass through unchanged.
    /// </summary>
    public static Dictionary<char, char> ZmianaPolskichZnakow = new Dictionary<char, char>
    {
        { 'ą', 'a' },
        { 'ć', 'c' },
        { 'ę', 'e' },
        { 'ł', 'l' },
        { 'ń', 'n' },
        { 'ó', 'o' },
        { 'ś', 's' },
        { 'ź', 'z' },
        { 'ż', 'z' },
        { 'Ą', 'A' },
        { 'Ć', 'C' },
        { 'Ę', 'E' },
        { 'Ł', 'L' },
        { 'Ń', 'N' },
        { 'Ó', 'O' },
        { 'Ś', 'S' },
        { 'Ź', 'Z' },
        { 'Ż', 'Z' }
    };
    /// <summary>
    /// Builds one plain-text message and mails it with the restaurant name in the subject. The
    /// message holds the version, the OS info line, the SQL version lines, each general
    /// configuration line, each bill configuration and bill line configuration via ToString, and
    /// then the stored log lines.
    /// </summary>
    public static async Task WyslijLogiMailem(string NumerWersji)
    {

        string LogiDoPrzeslania = $"WERSJA KDS {NumerWersji}" + "\n" + SQLDostep.PobierzInfoOS4H() + "\n";
        foreach (string n in SQLDostep.WersjaSQL())
        {
            LogiDoPrzeslania += $"{n}" + "\n";
        }

        // The settings are read anew, with what the settings screen has written since they were read.
        ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.WyczyscListyKonfiguracji();
        foreach (KonfiguracjaLinijka X in ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.ListaKonfiguracjaOgolnej)
        {
            // Enum.GetName returns null for an Id with no defined member, which interpolates as
            // empty and leaves a line of the form " : value".
            LogiDoPrzeslania += $"{Enum.GetName(typeof(EnumDefinicjaLinijkiKonfiguracji), X.Id)}" + " : " + $"{X.Dane}" + $"\n";
        }


        foreach (KonfiguracjaRachunku X in Biezace.ListaKonfiguracjiRachunku)
        {
            LogiDoPrzeslania += $"{X}\n";
        }
        foreach (KonfiguracjaLinijkiRachunku X in Biezace.ListaKonfiguracjaLinijkiRachunku)
        {
            LogiDoPrzeslania += $"{X}\n";
        }

        foreach (string n in ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Lista_LOG())
        {
            try
            {
                LogiDoPrzeslania = $"{LogiDoPrzeslania}" + "\n" + $"{n}";
            }
            catch
            {
                LogiDoPrzeslania = string.Empty;
            }
        }

        WysylkaMaili W = new WysylkaMaili
            (
                tresc: LogiDoPrzeslania,
                temat: $"LOGI KDS: {Biezace.NazwaRestauracji}"
            );
        await W.Wyslij();
    }

    /// <summary>
    /// Undoes only the newest recorded group, so repeated calls walk back through at most ten
    /// groups. The count check outside the lock is just a quick exit. LastOrDefault under the lock
    /// still returns null if the list was emptied in between.
    /// </summary>
    public static void CofnijOperacje()
    {
        if (Biezace.ListaWykonanychOperacji.Count > 0)
        {
            List<HistoriaWykonanaOperacja> ListaDoCofnięcia;
            lock (Biezace.ListaWykonanychOperacji)
            {
                ListaDoCofnięcia = Biezace.ListaWykonanychOperacji.LastOrDefault();
            }
            if (ListaDoCofnięcia is null)
            {
                return;
            }
            // Entries are replayed in the order they were recorded, and only the database is
            // written here; no view holder is touched.
            foreach (HistoriaWykonanaOperacja O in ListaDoCofnięcia)
            {
                switch (O.Rodzaj)
                {
                    case EnumRodzajOperacjiHistorycznej.ZmianaWagi:
                        PrzywrocWage(O);
                        break;
                    case EnumRodzajOperacjiHistorycznej.ZmianaStatusu:
                        PrzywrocStanZamowienia(O);
                        break;
                }
            }
            // The group is removed by reference after the replay, whatever the database calls
            // returned, so a failed undo is not retried.
            lock (Biezace.ListaWykonanychOperacji)
            {
                Biezace.ListaWykonanychOperacji.Remove(ListaDoCofnięcia);
            }
        }
    }

    private static void PrzywrocStanZamowienia(HistoriaWykonanaOperacja X)
    {
        // X.StareDLSID is the status the line had before the recorded change.
        SQLObiekty.DSL_ZmienStanZamowienia(X.DSLID, Biezace.STA_ID, Biezace.OPR_ID, X.StareDLSID);
    }

    private static void PrzywrocWage(HistoriaWykonanaOperacja X)
    {
        SQLObiekty.DSL_ZmienWage(X.DSLID, Biezace.STA_ID, Biezace.OPR_ID, X.StaraWaga);
    }

    /// <summary>
    /// A station number of zero or less means none is configured, and the method returns false
    /// without a database call. Otherwise it succeeds when SXA_SetQuantity returns more than zero.
    /// </summary>
    public static bool GarmazerkaZmienIlosc(Garmazerka Obiekt)
    {
        int NumerStanowiska = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.PobierzLinijkeKonfiguracji<int>(EnumDefinicjaLinijkiKonfiguracji.NumerStanowiska);

        if (NumerStanowiska <= 0)
            return false;

        return SQLObiekty.SXA_SetQuantity(Obiekt, NumerStanowiska) > 0;
    }

    /// <summary>
    /// Builds the printout for the selected lines, grouped by bill. Each section starts with a font
    /// code from PrinterHelpers.CreateFont sized by its own Biezace setting. Unselected lines of a
    /// bill are skipped. An empty selection gives an empty string, which DrukujInfoDlaDrukarki
    /// treats as nothing to print.
    /// </summary>
    public static string StworzInfoDlaDrukarki()
    {
        if (Biezace.CzyListaZaznaczonychDSLJestPusta())
            return string.Empty;
        string Informacja = string.Empty;

        Biezace.RachunkiZLinijkamiDoOddania().ForEach(ra =>
        {
            string NrStolika =
            NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Numer stolika")
            + ":"
            + ra.STO_Nr.ToString();
            // Table number 0 means the bill has no table, so the header is dropped. For table 5
            // the header is the translated label followed by ":5".
            if (ra.STO_Nr == 0)
                NrStolika = string.Empty;
            if (!string.IsNullOrEmpty(NrStolika))
            {
                Informacja += PrinterHelpers.CreateFont(Biezace.PrinterFontSize_NazwaNumerStolika);
                Informacja += NrStolika + "\n\n";
            }
            Informacja += PrinterHelpers.CreateFont(Biezace.PrinterFontSize_Linijki);
            ra.Linijki.ForEach(li => {
                if (Biezace.CzyListaZaznaczonychZawieraDSLID(li.DSL_ID))
                {
                    Informacja += li.PobierzNazwePoTAGu(EnumPozycjeLinijekRachunku.Ilosc)
                       + li.ART_Nazwa + "\n";
                }
            });

            Informacja += "\n";
            Informacja += PrinterHelpers.CreateFont(Biezace.PrinterFontSize_KtoPrzyjalZamowienie);
            Informacja += ra.PobierzNazwePoPozycjiZamowienia(EnumPozycjeRachunku.KtoPrzyjalZamowienie);
            Informacja += "\n";


            Informacja += PrinterHelpers.CreateFont(Biezace.PrinterFontSize_Czas);
            // The time is read from the database once per bill, so two bills may show slightly
            // different times.
            Informacja += SQLObiekty.Aktualnyczas().ToString() + "\n";

            Informacja += PrinterHelpers.CreateFont(Biezace.PrinterFontSize_TypOtwarciaRachunku);
            Informacja += ra.PobierzNazwePoPozycjiZamowienia(EnumPozycjeRachunku.TypOtwarciaRachunku) + "\n";

            Informacja += PrinterHelpers.CreateFont(Biezace.PrinterFontSize_NumerZamowienia);
            Informacja += NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Numer zamówienia")
                + ":"
                + ra.PobierzNazwePoPozycjiZamowienia(EnumPozycjeRachunku.NumerZamowienia) + "\n";

            if (!string.IsNullOrEmpty(ra.DSR_Opis))
            {
                Informacja += PrinterHelpers.CreateFont(Biezace.PrinterFontSize_Opis);
                Informacja += ra.DSR_Opis + "\n";
            }
            Informacja += "\n\n";
        });
        // These eleven blank lines are added once, after all bills.
        Informacja += "\n\n\n\n\n\n\n\n\n\n\n";

        // Each replacement swaps one character for one, so the output length equals the input
        // length.
        StringBuilder sb = new StringBuilder(Informacja.Length);

        foreach (char c in Informacja)
        {
            if (ZmianaPolskichZnakow.ContainsKey(c))
            {
                sb.Append(ZmianaPolskichZnakow[c]);
            }
            else
            {
                sb.Append(c);
            }
        }
        // The footer is appended after the letter replacement, so its characters are sent
        // unchanged.
        Informacja = sb.ToString() + PrinterHelpers.getFooter();
        return Informacja;

    }

    /// <summary>
    /// Przy włączonym drukowaniu wysyła wydruk zaznaczonych linijek na ustawioną drukarkę, sieciową
    /// albo bluetooth. Woła się przy zatwierdzeniu, przed zmianą stanu, póki linijki są zaznaczone.
    /// Pusty wynik to wydruk wysłany albo żaden, inaczej treść błędu (dla bluetooth ta z SelectPrinter).
    /// </summary>
    public static string DrukujInfoDlaDrukarki()
    {
        // With printing disabled the text is empty, which takes the same early return as an empty
        // selection: nothing is sent.
        string Informacja = Biezace.CzyDrukowac ? StworzInfoDlaDrukarki() : string.Empty;
        if (Informacja.Length == 0)
            return string.Empty;
        // The network printer's result is returned as is. On the bluetooth path any exception
        // becomes the translated not-paired message.
        if (Biezace.CzyDrukowacWifi)
            return Printer.WifiPrinter.Print(Informacja);
        try
        {
            Pomocnicze.Pomocnicza.bluetoothPrinter.PrintOnBluetoothPrinter(Informacja);
            return string.Empty;
        }
        catch (Exception)
        {
            return NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Nie jesteś sparowany z drukarką o takiej nazwie");
        }
    }

    /// <summary>
    /// Runs the operation under a lock on the selection list, so code that also locks it cannot
    /// change the selection mid-run. It returns false only for an empty selection. Otherwise it
    /// returns true even if no line changed, and it still pushes a history group, possibly empty.
    /// Waga is used only by WpiszWage.
    /// </summary>
    public static bool WykonajOperacjeNaLinijkach(EnumOperacjeNaLinijce RodzajOperacji, decimal Waga = 0)
    {
        if (Biezace.CzyListaZaznaczonychDSLJestPusta())
            return false;

        List<HistoriaWykonanaOperacja> H = new List<HistoriaWykonanaOperacja>();

        lock (Biezace.ListaZaznaczonychIDLinijek)
        {
            switch (RodzajOperacji)
            {
                case EnumOperacjeNaLinijce.WpiszWage:
                    foreach (long DSL in Biezace.ListaZaznaczonychIDLinijek)
                    {
                        // Only successful changes are recorded, with the old quantity so that undo
                        // can restore it; the status field is 0.
                        if (ZmienWage(DSL, Waga, out decimal StaraWaga))
                        {
                            H.Add(new HistoriaWykonanaOperacja(EnumRodzajOperacjiHistorycznej.ZmianaWagi, DSL, StaraWaga, 0));
                        }
                    }
                    break;
                case EnumOperacjeNaLinijce.ZmienStatus:
                    {
                        List<long> DSR_ListaDoOdswierzenia = new List<long>();

                        // The loop walks a copy of the selection taken at this point.
                        List<long> ListaLinijekDoZmiany = Biezace.ListaZaznaczonychIDLinijek.Select(X => X).ToList();

                        List<KeyValuePair<long, byte>> NoweStany = new List<KeyValuePair<long, byte>>();
                        byte StaryStan = 0;
                        // Only a new status found in this list queues a message for the operator.
                        List<byte> ListaKolejkowaniaDania = new List<byte> { 7, 8, 9 };
                        //WYSYŁANIE WIADOMOŚCI DO KELNERA
                        SortedList<int, List<KlasaDoWysylaniaWiadomosciDlaKelnera>> Sl = new();
                        List<KlasaDoWysylaniaWiadomosciDlaKelnera> PomocnicaX;
                        string NazwaZmienianegoStatusu = string.Empty;
                        //KONIEC WYSYŁANIA WIADOMOŚCI DO KELNERA
                        foreach (long DSL in ListaLinijekDoZmiany)
                        {

                            if (ZmienStanZamowienia(DSL, out byte NowyStan))
                            {
                                // The message header names only the first status set. In sequence
                                // mode lines can step to different statuses, but the later names
                                // are not shown.
                                if (NazwaZmienianegoStatusu.Length == 0)
                                    NazwaZmienianegoStatusu = Biezace.NazwaStatusu(NowyStan);
                                ViewHolderLinijkiRachunku V = Biezace.PodajViewHolderLinijkiRachunku(DSL, out Linijka L, out Rachunek RN);
                                if (V != null)
                                {
                                    //WYSYŁANIE WIADOMOŚCI DO KELNERA
                                    int OperatorDlaKtoregoWiadomoscOStanie = 0;
                                    if (ListaKolejkowaniaDania.Contains(NowyStan) && Biezace.CzyWysylacWiadomoscDoKelnera)
                                    {
                                        // Both branches give the same result: the operator of the
                                        // bill, RN.DSR_OPRID.
                                        OperatorDlaKtoregoWiadomoscOStanie = L.DSL_OPRID;
                                        if (L.DSL_OPRID != RN.DSR_OPRID)
                                        {
                                            OperatorDlaKtoregoWiadomoscOStanie = RN.DSR_OPRID;
                                        }
                                        // A recipient of 0 or less gets no message.
                                        if (OperatorDlaKtoregoWiadomoscOStanie > 0)
                                        {
                                            if (!Sl.TryGetValue(OperatorDlaKtoregoWiadomoscOStanie, out PomocnicaX))
                                            {
                                                PomocnicaX = new List<KlasaDoWysylaniaWiadomosciDlaKelnera>();
                                                Sl.Add(OperatorDlaKtoregoWiadomoscOStanie, PomocnicaX);
                                            }
                                            PomocnicaX.Add(new KlasaDoWysylaniaWiadomosciDlaKelnera(L, RN, OperatorDlaKtoregoWiadomoscOStanie));
                                        }
                                    }
                                    //KONIEC WYSYŁANIA WIADOMOŚCI DO KELNERA

                                    NoweStany.Add(new KeyValuePair<long, byte>(DSL, NowyStan));
                                    // ZmienStanZamowienia does not write L, so this is still the
                                    // status before the change. The view is updated later, through
                                    // ZmienStatusy.
                                    StaryStan = L.DSL_DLSID;


                                    V.UstawZaznaczenie();
                                    // Each bill id is collected once, so each bill view is
                                    // refreshed once.
                                    if (!DSR_ListaDoOdswierzenia.Contains(L.DSL_DSRID))
                                    {
                                        DSR_ListaDoOdswierzenia.Add(L.DSL_DSRID);
                                    }
                                }
                                H.Add(new HistoriaWykonanaOperacja(EnumRodzajOperacjiHistorycznej.ZmianaStatusu, DSL, 0, StaryStan));
                            }
                        }


                        //WYSYŁANIE WIADOMOŚCI DO KELNERA
                        if (Sl.Count() > 0)
                        {
                            // Builds one message per operator, with parts separated by '|'. Lines
                            // are sorted by bill id, and a bill header is written whenever the id
                            // differs from the previous one. Sprawdzajka starts at 0, so the first
                            // nonzero bill id always gets a header. For lines from bills 12, 12
                            // and 15 the headers are 12 and then 15.
                            foreach (List<KlasaDoWysylaniaWiadomosciDlaKelnera> Linijki in Sl.Values)
                            {
                                int OperatorDlaKtoregoWiadomoscOStanie = 0;
                                string TrescWiadomosci = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Zmiana statusu") + ":"
                                                        + NazwaZmienianegoStatusu + "|";
                                OperatorDlaKtoregoWiadomoscOStanie = Linijki[0].OPRID;
                                long Sprawdzajka = 0;
                                foreach (KlasaDoWysylaniaWiadomosciDlaKelnera X in Linijki.OrderBy(X => X.R.DSR_ID))
                                {
                                    if (Sprawdzajka != X.R.DSR_ID)
                                    {
                                        Sprawdzajka = X.R.DSR_ID;
                                        TrescWiadomosci += NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Rachunek") + ":"
                                                        + X.R.DSR_NrRachunku.ToString()
                                                        + " [" + X.R.DSR_DataOtwarcia.ToString("MM-dd HH:mm") + "]|";
                                        if (X.R.STO_Nr > 0)
                                        {
                                            TrescWiadomosci += NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Numer stolika") + ":"
                                                        + X.R.STO_Nr.ToString()
                                                        + " [" + X.R.STO_Skrot + "]|";
                                        }
                                        if (X.R.DSR_Opis.Length > 0)
                                        {
                                            TrescWiadomosci += X.R.DSR_Opis + "|";
                                        }
                                    }
                                    // The "0.###" format prints 1.5 as "1.5" and 2.000 as "2",
                                    // using the current culture's decimal separator.
                                    TrescWiadomosci += X.L.ART_Nazwa + "  "
                                                    + X.L.DSL_Ilosc.ToString("0.###") + " "
                                                    + X.L.DSL_Opis + "|";
                                }
                                // The two dates passed are the database time plus sixty minutes
                                // and today's date; Biezace.OPR_ID is also passed.
                                SQLObiekty.CallspWIA_WyslijWiadomosc(
                                    TrescWiadomosci,
                                    OperatorDlaKtoregoWiadomoscOStanie,
                                    0,
                                    0,
                                    0,
                                    SQLObiekty.Aktualnyczas().AddMinutes(60),
                                    DateTime.Today,
                                    Biezace.OPR_ID,
                                    0
                                    );
                            }
                        }

                        //KONIEC WYSYŁANIE WIADOMOŚCI DO KELNERA

                        // The bills and their lines change under LockRachunki, which the worker
                        // thread takes to read them.
                        lock (Biezace.LockRachunki)
                            foreach (long R in DSR_ListaDoOdswierzenia)
                            {
                                // Applies the collected new statuses to each affected bill view. A
                                // bill left with no lines is removed from Biezace.Rachunki under
                                // the same lock.
                                ViewHolderRachunekGlowny VR = Biezace.PodajViewHolderRachunku(R, out Rachunek RA);
                                if (VR != null)
                                {
                                    VR.ZmienStatusy(NoweStany);
                                    if (RA.Linijki.Count == 0)
                                    {
                                        Biezace.Rachunki.Remove(RA);
                                    }
                                }
                            }

                        if (DSR_ListaDoOdswierzenia.Count > 0)
                        {
                            // Passes a copy of every bill, not only the changed ones.
                            SQLObiekty.ZaktualizujRachunki(Biezace.Rachunki.Select(X => X).ToList());
                            if (Biezace.EkranGlowny is not null)
                                Biezace.EkranGlowny.ReakcjaNaAktualizacjeDanych(false);
                        }
                        // This waits synchronously on the adapter update while the selection lock
                        // is still held. It runs even when no line changed, when the main screen is set.
                        _ = Biezace.EkranGlowny?.ObiektAdapteraSuma.ZmienDane(Biezace.ListaSumaPomocnicza()).Result;
                    }
                    break;
            }
        }
        // The group is pushed after the selection lock is released, under the history lock.
        ZaktualizujListeOperacji(H);

        return true;
    }

    /// <summary>
    /// Returns false with StaraWaga 0 when the line has no view holder, and then makes no database
    /// call. The weight is held in DSL_Ilosc. After a successful write it updates the bill view's
    /// weight and value. It returns true even when the bill view holder is missing.
    /// </summary>
    private static bool ZmienWage(long DSL_ID, decimal Waga, out decimal StaraWaga)
    {
        StaraWaga = 0;
        if (Biezace.PodajViewHolderLinijkiRachunku(DSL_ID, out Linijka L, out _) is null)
        {
            return false;
        }
        StaraWaga = L.DSL_Ilosc;
        if (SQLObiekty.DSL_ZmienWage(DSL_ID, Biezace.STA_ID, Biezace.OPR_ID, Waga) > 0)
        {
            if (Biezace.PodajViewHolderRachunku(L.DSL_DSRID, out Rachunek RA) is ViewHolderRachunekGlowny Pomocnicza)
            {
                Pomocnicza.ZmienWage(L.DSL_ID, Waga, out decimal Rs);
                Pomocnicza.UstawNowaWartosc();
            }
            return true;

        }
        return false;
    }

    /// <summary>
    /// In sequence mode the next status is the first value in MozliweTypyLinijek greater than the
    /// current one, in the list's own order. For current 3 and list [1, 3, 5, 7] that is 5. For
    /// current 7 none is greater, so FirstOrDefault gives 0. Otherwise the status is the fixed
    /// WybranyTypOperacji. After a failed write DLS_ID keeps the old status.
    /// </summary>
    public static bool ZmienStanZamowienia(long DSL_ID, out byte DLS_ID)
    {
        ViewHolderLinijkiRachunku ViewHolder = Biezace.PodajViewHolderLinijkiRachunku(DSL_ID, out Linijka Z, out Rachunek R);

        DLS_ID = 0;
        if (ViewHolder is null)
        {
            return false;
        }
        DLS_ID = Z.DSL_DLSID;
        // An out parameter cannot be used inside a lambda, so the value is copied to a local
        // first.
        byte Pomocnicza = DLS_ID;
        byte NowyStanLinijki = Biezace.CzyZmianaTypowOperacjiPoKolei ?
            Biezace.MozliweTypyLinijek().FirstOrDefault(X => X > Pomocnicza) : Biezace.WybranyTypOperacji;

        if (SQLObiekty.DSL_ZmienStanZamowienia(DSL_ID, Biezace.STA_ID, Biezace.OPR_ID, NowyStanLinijki) <= 0)
        {
            return false;
        }

        DLS_ID = NowyStanLinijki;
        return true;
    }

    /// <summary>
    /// Keeps only the ten newest groups. With eleven after the add, Nadmiar is 1 and the oldest
    /// group is removed.
    /// </summary>
    private static void ZaktualizujListeOperacji(List<HistoriaWykonanaOperacja> ListaOperacji)
    {
        lock (Biezace.ListaWykonanychOperacji)
        {
            Biezace.ListaWykonanychOperacji.Add(ListaOperacji);
            int Nadmiar = Biezace.ListaWykonanychOperacji.Count - 10;
            if (Nadmiar > 0)
            {
                Biezace.ListaWykonanychOperacji.RemoveRange(0, Nadmiar);
            }
        }
    }
}
