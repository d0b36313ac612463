/*
 * Keeps the application's user-facing texts as Polish string constants and translates them on
 * demand. Each constant is both the Polish text and the lookup key, because the case labels in
 * NazwaPoTlumaczeniu are these constants. That method reads the current language from
 * Biezace.WybranyJezyk on every call. For known keys it returns Arabic or English text. In Polish
 * mode it maps a few English texts back to their Polish constants. Any other input comes back
 * unchanged, and null or empty input gives an empty string, so the method always returns a string.
 */
namespace SelteNex
{
    /// <summary>
    /// Static holder with no state apart from compile-time constants, so nothing needs to be
    /// initialised before use. The only changing input is the language read inside
    /// NazwaPoTlumaczeniu. Every member is const, so C# copies the values into each assembly that
    /// references them when that assembly is compiled. A changed value therefore reaches callers in
    /// other assemblies only after those are rebuilt.
    /// </summary>
    public static class NazwyZTlumaczeniem
    {
        /// <summary>
        /// The constants ending in BT hold sample values, not labels: short figures, clock times, a
        /// name and codes such as "21.99" or "12:00". The first seven hold upper-case words
        /// instead. C# allows several constants to share a value, and some here do. Such constants
        /// could not both serve as case labels in one switch, because the compiler rejects
        /// duplicate labels.
        /// </summary>
        public const string NazwaMainBT = "MAIN";
        public const string NazwaMenuBT = "MENU";
        public const string NazwaKonfiguracjaSystemuBT = "SYSTEM";
        public const string NazwaKonfiguracjaWygladuBT = "WYGLAD";
        public const string NazwaKonfiguracjaRachunkuBT = "RACHUNEK";
        public const string NazwaEdycjaRachunkuBT = "RACHUNEKEDYCJA";
        public const string NazwaEdycjaLinijekRachunkuBT = "RACHUNEKLISTAEDYCJA";
        /// <summary>
        /// NazwaDwanascieBT and NazwaNumerPozycjiBT both hold "12". A comparison against the value
        /// alone cannot tell which of the two produced it, and neither value matches any
        /// translation case, so both are shown as they are in every language.
        /// </summary>
        public const string NazwaDwanascieBT = "12";
        /// <summary>
        /// Decimal samples here and below ("21.99", "45.2", "1.5", "68.99") use a dot as separator.
        /// Under a culture whose separator is a comma, such as Polish, decimal.Parse does not read
        /// "21.99" as 21.99. Parsing with CultureInfo.InvariantCulture does.
        /// </summary>
        public const string NazwaCenaBruttoBT = "21.99";
        /// <summary>
        /// NazwaCzasWykonaniaBT is a bare "21" with no unit in the text. It has the same value as
        /// NazwaNumerStolikaBT, so the two cannot be told apart by value.
        /// </summary>
        public const string NazwaCzasWykonaniaBT = "21";
        /// <summary>
        /// These three time samples use a 24-hour "HH:mm" shape. That is the same format
        /// NazwaBladWyjatek asks the user to enter. None of them matches a translation case, so
        /// NazwaPoTlumaczeniu returns them unchanged.
        /// </summary>
        public const string NazwaDataPrzygotowaniaBT = "12:00";
        public const string NazwaDataStornaBT = "15:39";
        public const string NazwaDataZamowieniaBT = "15:40";
        /// <summary>
        /// The DLS, DLT, JMS and JMZ samples are just the codes. NazwaJMZBT has the same value as
        /// NazwaJMZReceptura, whose Arabic and English cases both return "JMZ" again. So all four
        /// samples come back unchanged whatever the language.
        /// </summary>
        public const string NazwaDLSBT = "DLS";
        public const string NazwaDLTBT = "DLT";
        /// <summary>
        /// NazwaIloscBT and NazwaIloscTalerzyBT are small integers kept as text.
        /// NazwaKolejnoscPodawaniaBT and NazwaNumerZamowieniaBT both hold "1", and the two pizza
        /// constants both hold "8". Shared values such as these are legal for constants, but they
        /// make the constants interchangeable wherever only the value is compared.
        /// </summary>
        public const string NazwaIloscBT = "2";
        public const string NazwaIloscTalerzyBT = "3";
        public const string NazwaJMSBT = "JMS";
        public const string NazwaJMZBT = "JMZ";
        public const string NazwaKolejnoscPodawaniaBT = "1";
        public const string NazwaNaIleDzielonaPizzaBT = "8";
        public const string NazwaNaIleKrojonaPizzaBT = "8";
        /// <summary>
        /// NazwaNazwiskoImieBT and NazwaKtoPrzyjalZamowienieBT carry the same sample name. No
        /// translation case matches it, so it is displayed as written in every language.
        /// </summary>
        public const string NazwaNazwiskoImieBT = "Alex";
        public const string NazwaNumerGosciaBT = "369";
        public const string NazwaNumerPozycjiBT = "12";
        public const string NazwaRozmiarBT = "XL";
        public const string NazwaWartoscBT = "45.2";
        public const string NazwaZawartoscBT = "1.5";
        /// <summary>
        /// nazwaPOS1 is the only member starting with a lower-case letter. Its value matches no
        /// translation case, so NazwaPoTlumaczeniu returns it as given.
        /// </summary>
        public const string nazwaPOS1 = "POS1";
        /// <summary>
        /// NazwaCzasOdOtwarciaZamowieniaBT and NazwaCzasOdPrzyjeciaOstatniejPotrawyBT are bare
        /// numbers. NazwaCzasOdZabonowaniaBT, a few lines down, has its unit text built into the
        /// value as "12min", so these samples differ in shape.
        /// </summary>
        public const string NazwaCzasOdOtwarciaZamowieniaBT = "13";
        /// <summary>
        /// NazwaOpiszDlaKuchniBT is the one sample with translation cases. English mode turns it
        /// into a fixed English sentence. Arabic mode has an explicit case that returns the input
        /// itself, so Arabic screens show this Polish sample text.
        /// </summary>
        public const string NazwaOpiszDlaKuchniBT = "Dodać ketchup";
        public const string NazwaWartoscZamowieniaBT = "68.99";
        public const string NazwaNumerZamowieniaBT = "1";
        /// <summary>
        /// SkrotStolikaBT and NumerDziennyBT lack the Nazwa prefix used by the rest of this group,
        /// but like their neighbours they hold sample values. They have their own labels further
        /// down, NazwaSkrotStolika and NazwaNumerDzienny, which are translated.
        /// </summary>
        public const string SkrotStolikaBT = "T. 12";
        public const string NumerDziennyBT = "204";
        public const string NazwaNumerStolikaBT = "21";
        public const string NazwaKtoPrzyjalZamowienieBT = "Alex";
        /// <summary>
        /// NazwaAdresZamowieniaBT is a placeholder made of masked letters and a number. No
        /// translation case matches it.
        /// </summary>
        public const string NazwaAdresZamowieniaBT = "xxxxx xxx 12/2";
        public const string NazwaCzasOdPrzyjeciaOstatniejPotrawyBT = "10";
        public const string NazwaCzasGotowosciDoWydaniaBT = "12:59";
        /// <summary>
        /// NazwaCzasGotowosciDoWydaniaBT holds a clock time, while NazwaCzasOdZabonowaniaBT holds a
        /// number with its unit attached. Code that parses these samples has to expect both shapes.
        /// </summary>
        public const string NazwaCzasOdZabonowaniaBT = "12min";
        public const string NazwaOpisRachunkuBT = "opis";
        
        /// <summary>
        /// Dialog texts start here. NazwaOK has explicit cases: the English case returns the key
        /// itself, and Arabic mode returns an Arabic word.
        /// </summary>
        public const string NazwaOK = "OK";
        public const string NazwaPopraw = "Popraw";
        /// <summary>
        /// The numeric limits in these messages (0 to 30 seconds, 1 to 10 for the bottom menu)
        /// exist only as text. This class checks no input, so the bounds given to the user stay
        /// accurate only while the validating code keeps the same numbers. The Arabic and English
        /// translations repeat the same figures and must be edited alongside the Polish ones.
        /// </summary>
        public const string NazwaLiczbaSekundOdDo = "Błąd - ilość sekund musi znajdować się w przedziale 0 - 30";
        public const string NazwaZlaWielkoscMenuDolnego = "Błąd - wielkość menu dolnego powinna wynosić od 1 do 10";
        /// <summary>
        /// NazwaBladWyjatek contains a newline and escaped quotes around "HH:mm". Translation cases
        /// match the whole string exactly. Changing any character, including the escapes, changes
        /// the key, but the cases use the constant itself, so they follow the edit automatically.
        /// </summary>
        public const string NazwaBladWyjatek = "Nie udało się utworzyć przedziału czasowego\nUzupełnij poprawnie dane (godziny (format \"HH:mm\"), wybrane dni tygodnia).";
        
        /// <summary>
        /// These settings captions are keys like every other constant. The Arabic and English
        /// switches each have a case for every one of the seven, so they are translated in both
        /// languages.
        /// </summary>
        public const string CzyPokazywacGarmazerke = "Czy pokazywać garmażerkę?";
        public const string CzyPotwierdzenieZatwierdzenia = "Czy potwierdzać zatwierdzenie?";
        public const string PoJakimCzasieLinijkaJakoDobonowana = "Czas dobonowania linijki (min)";
        public const string ZmianaKoloruPoCzasie = "Zmiana kolorów i sortowanie";
        public const string DomyslnyKolorRachunku = "Domyślny kolor rachunku:";
        public const string KolorPodswietleniaLinijki = "Kolor podświetlenia linijki";
        public const string NazwaDzwiekNowychRachunkow = "Wybierz dźwięk - nowy rachunek";
        
        /// <summary>
        /// The font size limits 8 and 32 appear here, in NazwaWielkoscCzcionkiOgolna and in both
        /// translations of each. A change to the allowed range has to be written into all of these
        /// texts by hand, because no number is shared between them.
        /// </summary>
        public const string NazwaNieUdaloSieNadpisacCzcionki = "Nie udało się nadpisać czcionki, wielkość musi być pomiędzy 8 a 32";
        public const string NazwaNieJestesSparowanyZDrukarkaOTakiejNazwie = "Nie jesteś sparowany z drukarką o takiej nazwie";
        /// <summary>
        /// NazwaNieuzupelnioneDaneWKonfiguracji ends with a newline, as does
        /// NazwaNieUdaloSiePobracDanych. NazwaZleUzupelnioneDaneWKonfiguracji ends with a colon and
        /// a space. The English versions keep these endings, but the Arabic texts place their
        /// colons and line breaks differently, so any text appended after them lines up differently
        /// per language.
        /// </summary>
        public const string NazwaNieuzupelnioneDaneWKonfiguracji = "Nieuzupełnione dane w konfiguracji:\n";
        public const string NazwaUkladanieNaglowka = "Układanie nagłówka";
        public const string NazwaUkladanieLinijki = "Układanie linijki";
        /// <summary>
        /// CzyJestesPewny is the generic confirmation question. Both switches translate it, and
        /// Potwierdzenie further down is the matching dialog title with its own cases.
        /// </summary>
        public const string CzyJestesPewny = "Czy jesteś pewny?";
        public const string NazwaNieAktywnaSesja = "Sesja nieaktywna";
        /// <summary>
        /// The PIN rule stated here, digits only and fewer than 10 characters, is text only.
        /// Nothing in this class enforces it.
        /// </summary>
        public const string KomunikatPrzyZlymPinie = "PIN musi składać się z cyfr i być krótszy niż 10 znaków";
        public const string NazwaBladPolaczeniaZserwerem = "Błąd tworzenia connection stringa";

        /// <summary>
        /// Tag values are upper-case words, and several equal Nazwa constants: TagMenu, NazwaMenu
        /// and NazwaMenuBT are all "MENU". The switches can use only one constant per value as a
        /// case label, and they use the Tag one. Any Nazwa constant with the same value therefore
        /// gets the Tag's translation.
        /// </summary>
        public const string TagMenu = "MENU";
        public const string TagLewo = "LEWO";
        public const string TagPrawo = "PRAWO";
        public const string TagCofnij = "COFNIJ";
        public const string TagReceptura = "RECEPTURA";
        public const string TagWaga = "WAGA";
        /// <summary>
        /// TagZatwierdz is spelled without the Polish letter that NazwaZatwierdz has, so the two
        /// values differ. Only NazwaZatwierdz has translation cases, and passing TagZatwierdz to
        /// NazwaPoTlumaczeniu returns "ZATWIERDZ" unchanged in every language.
        /// </summary>
        public const string TagZatwierdz = "ZATWIERDZ";
        public const string TagWykonane = "WYKONANE";
        /// <summary>
        /// TagSystem, TagWyglad and TagRachunek equal NazwaKonfiguracjaSystemuBT,
        /// NazwaKonfiguracjaWygladuBT and NazwaKonfiguracjaRachunkuBT. None of these three values
        /// has a translation case.
        /// </summary>
        public const string TagSystem = "SYSTEM";
        public const string TagWyglad = "WYGLAD";
        public const string TagRachunek = "RACHUNEK";
        /// <summary>
        /// TagGora, TagDol and the four theme tags have no translation cases. The readable theme
        /// names further down, such as NazwaMotywCiemny, do have cases.
        /// </summary>
        public const string TagGora = "GORA";
        public const string TagDol = "DOL";
        public const string TagDark = "DARK";
        public const string TagLight = "LIGHT";
        public const string TagContrast = "CONTRAST";
        public const string TagSweet = "SWEET";

        /// <summary>
        /// NazwaMenu, NazwaPrawo, NazwaCofnijOperacje, NazwaPokazRecepture, NazwaOdczytajWage,
        /// NazwaWykonane and NazwaLewo repeat Tag values. They are translated only through the Tag
        /// cases. NazwaZatwierdz, NazwaDoWykonania, NazwaCofnijZatwierdz, NazwaResetujDane and
        /// NazwaWroc have values of their own and their own cases.
        /// </summary>
        public const string NazwaMenu = "MENU";
        public const string NazwaPrawo = "PRAWO";
        public const string NazwaCofnijOperacje = "COFNIJ";
        public const string NazwaPokazRecepture = "RECEPTURA";
        public const string NazwaOdczytajWage = "WAGA";
        public const string NazwaZatwierdz = "ZATWIERDŹ";
        public const string NazwaWykonane = "WYKONANE";
        public const string NazwaDoWykonania = "DO WYKONANIA";
        public const string NazwaCofnijZatwierdz = "ODWOŁAJ ZATW.";
        public const string NazwaResetujDane = "RESETUJ USTAWIENIA";
        public const string NazwaLewo = "LEWO";
        public const string NazwaWroc = "WRÓĆ";
        /// <summary>
        /// NazwaGarmazerka is translated in both switches.
        /// </summary>
        public const string NazwaGarmazerka = "Garmażerka";
        /// <summary>
        /// NazwaCAS, NazwaRADWAG, NazwaFAWAGWS1 and NazwaDIGI have no translation cases and are
        /// returned as written in every language. NazwaRecznie, listed with them, is translated.
        /// </summary>
        public const string NazwaCAS = "CAS";
        public const string NazwaRADWAG = "RADWAG";
        public const string NazwaFAWAGWS1 = "FAWAGWS1";
        public const string NazwaDIGI = "DIGI";
        public const string NazwaRecznie = "Ręcznie";
        public const string NazwaWyjdz = "Wyjdź";
        /// <summary>
        /// These scale messages cover separate outcomes of reading a weight: no scale chosen in the
        /// configuration, a read error, an article that is not weighed, and a zero result. Each has
        /// its own case in both switches.
        /// </summary>
        public const string NazwaBrakPodlaczonejWagi = "Brak wybranej wagi w konfiguracji";
        public const string NazwaWaga = "Waga";
        public const string NazwaBladOdczytuWagi = "Błąd odczytu wagi";
        public const string NazwaArtykulNiewazony = "Ten artykuł nie jest ważony";
        public const string NazwaWagaWynikZero = "Waga zwraca 0";
        public const string NazwaNiepoprawnaWartosc = "Wpisano niepoprawną wartość";
        public const string PytanieOWyjscieZKonfiguracji = "Czy na pewno chcesz wyjść z konfiguracji?";
        public const string NazwaKonfiguracjaSystemu = "Konfiguracja Systemu";
        public const string NazwaKonfiguracjaWygladu = "Konfiguracja Wyglądu";
        public const string NazwaKonfiguracjaRachunku = "Konfiguracja Rachunku";
        public const string NazwaKonfiguracja = "Konfiguracja";
        /// <summary>
        /// NazwaKonfiguracjaUzupelnijDane quotes the text of NazwaZatwierdz inside its sentence.
        /// The English translation quotes "CONFIRM", which is NazwaZatwierdz's English result. That
        /// button text and this sentence stay consistent only if both are edited together.
        /// </summary>
        public const string NazwaKonfiguracjaUzupelnijDane = "Konfiguracja - Kliknij \"ZATWIERDŹ\", by zapisać zmiany.";
        public const string PoczekajNaKoniecDzwieku = "Poczekaj, aż dźwięk się skończy";
        public const string NazwaWielkoscRachunku = "Wielkość rachunku";
        /// <summary>
        /// These captions sit beside error texts about their ranges. NazwaWielkoscRachunku goes
        /// with the 1 to 15 bill size message, and NazwaWielkoscMenuDolnego with the 1 to 10 bottom
        /// menu message.
        /// </summary>
        public const string NazwaSekundyDoOdswierzeniaRachunkow = "Sekundy po kliknięciu";
        public const string NazwaWielkoscMenuDolnego = "Wielkość menu dolnego";
        /// <summary>
        /// Despite its name, NazwaMaksymalnaIloscRachunkowWLinii holds an error sentence about a
        /// bill size from 1 to 15, not a number.
        /// </summary>
        public const string NazwaMaksymalnaIloscRachunkowWLinii = "Błąd - wielkość rachunku powinna wynosić od 1 do 15";
        public const string NazwaSprawdzPolaczenie = "Sprawdź połączenie";
        public const string CzyPokazywacTylkoZmienione = "Czy pokazywać tylko zmienione składniki?";
        public const string CzyLiczycRachunki = "Pokaż liczniki rachunków";
        public const string CzyWylaczycDzwiek = "Wyłącz dźwięk";
        public const string CzyWysylacWiadomoscDoKelnera = "Czy wiadomość do kelnera?";
        public const string CzyPokazywacZawartoscSkladnika = "Czy pokazywać zawartość w składnikach?";
        /// <summary>
        /// The two minute captions and the two colour captions come in pairs. Each has separate
        /// cases in both switches, so renaming one pair does not affect the other.
        /// </summary>
        public const string PoIluMinutachDrugiKolor = "Po jakim czasie drugi kolor (min)";
        public const string PoIluMinutachTrzeciKolor = "Po jakim czasie trzeci kolor (min)";
        public const string DrugiKolorRachunku = "Drugi kolor rachunku";
        public const string TrzeciKolorRachunku = "Trzeci kolor rachunku";
        public const string NazwaMinuty = "(minuty)";
        public const string NazwaTestPolaczeniaZserwerem = "Test połączenia z serwerem";
        public const string NazwaPolaczenieZSerwerem = "Konfiguracja - serwer";
        /// <summary>
        /// CzyNowySposobPobieraniaDanych and the server and database captions around it are
        /// translated in both switches.
        /// </summary>
        public const string CzyNowySposobPobieraniaDanych = "Czy nowy sposób pobierania danych?";
        public const string NazwaJezyk = "Język";
        public const string NazwaRodzajSystemu = "Rodzaj systemu";
        public const string NazwaSerwer = "Serwer";
        public const string NazwaBazaDanych = "Baza danych";
        /// <summary>
        /// NazwaIloscMiejscPoPrzecinku is a caption only; no decimal rounding happens in this
        /// class.
        /// </summary>
        public const string NazwaIloscMiejscPoPrzecinku = "Ilość miejsc po przecinku";
        public const string NazwaWybranaDrukarka = "Wybrana drukarka";
        public const string NazwaDzwiekNowychLinijek = "Wybierz dźwięk - nowa pozycja";
        public const string NazwaDzwiekStorn = "Wybierz dźwięk - storno";
        public const string NazwaWyslijLogi = "Wyślij logi";
        public const string NazwaZakonczenieAplikacji = "Nastąpi zamknięcie aplikacji";
        public const string NazwaRodzajWagi = "Rodzaj wagi";
        public const string NazwaPodlaczenieWagi = "Konfiguracja Wagi";
        public const string NazwaNumerStanowiska = "Numer stanowiska";
        public const string NazwaNumerStanowiskaSprzedazy = "Numer stanowiska sprzedaży";
        public const string NazwaUzytkownik = "Użytkownik";
        public const string NazwaHaslo = "Hasło";
        /// <summary>
        /// NazwaPSZ is a code that both the Arabic and English switches map to itself. It has
        /// explicit cases, yet it always comes back unchanged.
        /// </summary>
        public const string NazwaPSZ = "PSZ";
        public const string NazwaWyjatki = "Wyjątki";
        public const string NazwaZaczekaj = "Zaczekaj...";
        /// <summary>
        /// The hour and day range captions are translated in both switches. They pair with
        /// NazwaBladWyjatek, which reports a time range that could not be built from these fields.
        /// </summary>
        public const string NazwaGodzinaOd = "Od (godzina)";
        public const string NazwaGodzinaDo = "Do (godzina)";
        public const string NazwaDzienOd = "Od (dzień)";
        public const string NazwaDzienDo = "Do (dzień)";
        /// <summary>
        /// The theme names are already English. The English switch maps each of them to itself
        /// through explicit cases, so only Arabic mode changes them.
        /// </summary>
        public const string NazwaMotywCiemny = "Dark Mode";
        public const string NazwaMotywJasny = "Light Mode";
        public const string NazwaMotywSweetPastel = "Sweet Pastel";
        public const string NazwaMotywWysokiegoKontrastu = "High Contrast";
        /// <summary>
        /// Translations are not one-to-one. NazwaLista and NazwaZawartosc both become "Content" in
        /// English, and in Arabic NazwaLista gets the same text as TagMenu. A translated text
        /// therefore cannot be mapped back to a single key.
        /// </summary>
        public const string NazwaNaglowek = "Nagłówek";
        public const string NazwaLista = "Lista";
        public const string NazwaSkladniki = "Składniki";
        public const string NazwaSumaRachunkow = "Suma rachunków";
        public const string NazwaPodglad = "PODGLĄD";

        /// <summary>
        /// NazwaMinimum and NazwaWiele begin with a space. The English switch returns NazwaMinimum
        /// unchanged, space included. The Arabic text for NazwaMinimum and both translations of
        /// NazwaWiele have no leading space, so text joined directly in front of them is spaced
        /// differently per language.
        /// </summary>
        public const string NazwaMinimum= " min";
        public const string NazwaWiele = " Wiele";
        /// <summary>
        /// Most labels from here on have a BT counterpart above with a sample under the same name
        /// stem. For example, NazwaWartoscZamowienia pairs with NazwaWartoscZamowieniaBT, which
        /// holds "68.99". Each label is translated; the sample values are not.
        /// </summary>
        public const string NazwaCzasOdOtwarciaZamowienia = "Czas od otwarcia zamówienia";
        public const string NazwaWartoscZamowienia = "Wartość zamówienia";
        public const string NazwaNumerZamowienia = "Numer zamówienia";
        public const string NazwaTypOtwarciaRachunku = "Typ otwarcia rachunku";
        public const string NazwaNumerStolika = "Numer stolika";
        /// <summary>
        /// NazwaKtoPrzyjalZamowienie has two spaces between its first two words. As a switch key it
        /// must be passed with exactly that spacing; a single-spaced version matches no case and
        /// comes back untranslated.
        /// </summary>
        public const string NazwaKtoPrzyjalZamowienie = "Kto  przyjął zamówienie";
        public const string NazwaAdresZamowienia = "Adres zamówienia";
        public const string NazwaCzasOdPrzyjeciaOstatniejPotrawy = "Czas od przyjęcia ostatniej potrawy";
        public const string NazwaCzasGotowosciDoWydania = "Czas gotowości do wydania";
        public const string NazwaNumerPozycji = "Numer Pozycji";
        public const string NazwaKolejnoscPodawania = "Kolejność Podawania";
        public const string NazwaNumerGoscia = "Numer Gościa";
        public const string NazwaJMZ = "Jednostka Miary Zawartości";
        public const string NazwaJMS = "Jednostka Miary Sprzedaży";
        public const string NazwaCzasWykonania = "Czas Wykonania";
        public const string NazwaOpisStorna = "Opis storna";
        public const string NazwaRozmiar = "Rozmiar";
        public const string NazwaZawartosc = "Zawartość";
        /// <summary>
        /// NazwaArtykulu and NazwaNazwaArtykulu hold identical text, so they cannot both be case
        /// labels in one switch. Both switches match this value with the literal "Nazwa artykułu"
        /// instead. That literal translates both constants, but it does not follow a later change
        /// to either of them.
        /// </summary>
        public const string NazwaArtykulu = "Nazwa artykułu";
        public const string NazwaArtykul = "Artykuł";
        public const string NazwaInformacjeDlaKuchni = "Info. dla kuchni";
        public const string NazwaIlosc = "Ilość";
        public const string NazwaNazwaArtykulu = "Nazwa artykułu";
        public const string NazwaKategoria = "Kategoria";
        /// <summary>
        /// NazwaIloscMinimalna, NazwaIloscMaksymalna and NazwaCenaMinimalna end with an
        /// abbreviation dot. That dot is part of the key, so a text without it is not translated.
        /// </summary>
        public const string NazwaIloscMinimalna = "Ilość min.";
        public const string NazwaIloscMaksymalna = "Ilość max.";
        public const string NazwaSzukaj = "Szukaj";
        public const string NazwaWlaczPrzypinanie = "Włącz przypinanie";
        public const string NazwaCzyPokazywacZegar = "Czy pokazywać zegar";
        public const string NazwaCzySumaLinijekBezDzieleniaNaKolejnosc = "Suma bez kolejności";
        public const string CzyZaznaczacCalaKolejnosc = "Czy zaznaczac całą kolejność";
        /// <summary>
        /// NazwaCzyRachunkiZLewej is a caption about new bills being placed at the start of the
        /// list. Its English translation follows that text.
        /// </summary>
        public const string NazwaCzyRachunkiZLewej = "Nowe rachunki na początku listy";
        public const string NazwaIloscPoczatkowa = "Ilość początkowa";
        public const string NazwaCena = "Cena";
        public const string NazwaCenaMinimalna = "Cena min.";
        public const string NazwaCenaBrutto = "Cena brutto";
        /// <summary>
        /// NazwaNaIleDzielonaPizza and NazwaNaIleKrojonaPizza differ only in their verb. Their
        /// values are distinct, so both can be case labels, and each has its own translation in
        /// both switches.
        /// </summary>
        public const string NazwaNaIleDzielonaPizza = "Na ile dzielona pizza";
        public const string NazwaNaIleKrojonaPizza = "Na ile krojona pizza";
        public const string NazwaIloscTalerzy = "Ilość talerzy";
        public const string NazwaReceptury = "Receptura";
        public const string NazwaDataOperacji = "Data operacji";
        public const string NazwaDataZamowienia = "Data Zamówienia";
        public const string NazwaDataStorna = "Data Storna";
        public const string NazwaDataPrzygotowania = "Data Przygotowania";
        /// <summary>
        /// NazwaNazwiskoImie holds a single word meaning waiter, and both translations render it as
        /// that word.
        /// </summary>
        public const string NazwaNazwiskoImie = "Kelner";
        /// <summary>
        /// NazwaDLTOpis and NazwaDLSOPIS become "Standard" and "Ordered" in English but share one
        /// Arabic text. The keys differ only in the case of the second word, which is enough for
        /// the case-sensitive switch to treat them as different keys.
        /// </summary>
        public const string NazwaDLTOpis = "DLT opis";
        public const string NazwaDLSOPIS = "DLS opis";
        public const string NazwaWartosc = "Wartość";
        public const string NazwaSSPNazwa = "Nazwa Stanowiska Sprzedaży";

        /// <summary>
        /// Font editor captions. NazwaWielkoscCzcionki, NazwaWielkoscCzcionkiFont and
        /// NazwaWielkoscCzcionkiOgolna are three separate keys with separate translations, although
        /// all three are about size.
        /// </summary>
        public const string NazwaFonty = "Fonty";
        public const string NazwaPogrubienie = "Pogrubienie";
        public const string NazwaPodkreslenie = "Podkreślenie";
        public const string NazwaKursywa = "Kursywa";
        public const string NazwaWielkoscCzcionki = "WIELKOŚĆ";
        public const string NazwaWielkoscCzcionkiFont = "Wielkość fontu";
        public const string NazwaFontDla = "Font dla";
        public const string NazwaWielkoscCzcionkiOgolna = "Wielkość czcionki : 8 - 32";
        public const string NazwaZapiszCzcionke = "Zapisz czcionkę";
        /// <summary>
        /// NazwaDuzyRachunek becomes "Long bill" in English; what is shown comes from the text, not
        /// from the constant's name.
        /// </summary>
        public const string NazwaDuzyRachunek = "Długi rachunek";
        public const string NazwaRachunek = "Rachunek";
        public const string NazwaZapisz = "Zapisz";
        public const string NazwaPrzetestuj = "Przetestuj";
        public const string NazwaAnuluj = "Anuluj";



        /// <summary>
        /// Database, licence and font result messages. NazwaNazwiazanoPolaczenie and
        /// NazwaNieNazwiazanoPolaczenia are the success and failure pair and are translated in both
        /// switches.
        /// </summary>
        public const string NazwaNazwiazanoPolaczenie = "Nawiązano połączenie z bazą";
        public const string NazwaPrzekroczonoIloscKDS = "Przekroczono ilość dostępnych KDS w licencji";
        public const string NazwaNieNazwiazanoPolaczenia = "Nie udało się nawiązać połączenia z bazą";
        public const string NazwaNieUdaloSieWprowadzicZmian = "Nie udało się wprowadzić zmian";
        public const string NazwaNieWprowadzonoZmian = "Nie wprowadzono żadnych zmian";
        public const string NazwaNadpisanoCzcionke = "Pomyślnie nadpisano czcionkę";
        public const string NazwaZapisanoWygladRachunku = "Pomyślnie zapisano schemat nagłówka rachunku";
        public const string NazwaZapisanoWygladLinijekRachunku = "Pomyślnie zapisano schemat linijek rachunku";
        public const string NazwaWybierzCzcionke = "Wybierz czcionkę";
        public const string NazwaSkrotOPR = "Skrót operatora";
        /// <summary>
        /// The twelve NazwaTypOperacji constants on the following lines each have a case in both
        /// switches. NazwaZycieRachunku is the caption next to them.
        /// </summary>
        public const string NazwaZycieRachunku = "Zmiana statusów linijek";
        public const string NazwaTypOperacjiNiezamowione = "Niezamówione";
        public const string NazwaTypOperacjiOczekuje = "Oczekuje";
        public const string NazwaTypOperacjiZamowiony = "Zamówione";
        public const string NazwaTypOperacjiWydruk = "Wydruk";
        public const string NazwaTypOperacjiWProdukcji = "W produkcji";
        public const string NazwaTypOperacjiWyprodukowany = "Wyprodukowane";
        public const string NazwaTypOperacjiDoOdbioru = "Do odbioru";
        public const string NazwaTypOperacjiZatwDoOdb = "Zatwierdzone do odbioru";
        public const string NazwaTypOperacjiWydany = "Wydane";
        public const string NazwaTypOperacjiPodany = "Podane";
        public const string NazwaTypOperacjiZakonczony = "Zakończone";
        public const string NazwaTypOperacjiUsuniety = "Usunięte";
        public const string NazwaCzyPrzelaczaniePokolei = "Czy przełączać po kolei";
        /// <summary>
        /// NazwaBrak, NazwaDwa and NazwaTrzy become "None", "Two" and "Three" in English. The
        /// Polish branch of NazwaPoTlumaczeniu maps exactly those English words back to these
        /// constants, so such a value can be shown in English and still be turned back into its
        /// Polish key.
        /// </summary>
        public const string NazwaBrak = "Brak";
        public const string NazwaDwa = "Dwa";
        public const string NazwaTrzy = "Trzy";
        /// <summary>
        /// PoCzasieOdDodaniaRachunku and DoWydaniaRachunku become "time, of adding the bill" and
        /// "time, to " in English; the second one ends with a space. The Polish branch matches
        /// those exact strings, trailing space included, to return these constants.
        /// </summary>
        public const string PoCzasieOdDodaniaRachunku = "Od dodania rachunku";
        public const string DoWydaniaRachunku = "Do wydania rachunku";
        /// <summary>
        /// Of these two options, only the first has a reverse case in the Polish branch. The
        /// English text for the newest-item option, passed in Polish mode, is returned in English.
        /// </summary>
        public const string NazwaPoCzasieZabonowaniaNajstarszejNiewydanejLinijki = "Od zabonowania najstarszej niewydanej pozycji";
        public const string NazwaPoCzasieZabonowaniaNajnowszejNiewydanejLinijki = "Od zabonowania najnowszej niewydanej pozycji";
        /// <summary>
        /// Session status pair. Both are translated in both switches.
        /// </summary>
        public const string NazwaAktywnaSesja = "Sesja aktywna";
        /// <summary>
        /// NazwaNaStolik, NazwaNaWynos, NazwaDostawa, NazwaZOpisem and NazwaInne are bill opening
        /// types. Each has its own case in both switches.
        /// </summary>
        public const string NazwaNaStolik = "Na stolik";
        public const string NazwaNaWynos = "Na wynos";
        public const string NazwaDostawa = "Dostawa";
        public const string NazwaZOpisem = "Z opisem";
        public const string NazwaInne = "Inne";

        /// <summary>
        /// NazwaCapri and NazwaPizzaCapri have no translation cases and are returned as written in
        /// every language.
        /// </summary>
        public const string NazwaCapri = "Capri";
        public const string NazwaPizzaCapri = "Pizza Capri";

        /// <summary>
        /// Selection and bill-state messages. Each has its own case in both switches.
        /// </summary>
        public const string NazwaKomunikatReceptura = "Tylko jeden obiekt może być zaznaczony";
        public const string NazwaBrakZaznaczonegoElementu = "Żaden element nie jest zaznaczony";
        public const string NazwaRachunekZamkniety = "Rachunek zamknięty";
        public const string NazwaBrakRachunkudoWybranejLinijki = "Brak rachunku do wybranej linijki";
        public const string PytanieOUstawieniaFabryczne = "Czy na pewno chcesz zresetować ustawienia?";
        /// <summary>
        /// Tak, Nie and Potwierdzenie are short generic words. Matching is exact and
        /// case-sensitive, so "tak" in lower case would not be translated.
        /// </summary>
        public const string Tak = "Tak";
        public const string Nie = "Nie";
        public const string Potwierdzenie = "Potwierdzenie";

        /// <summary>
        /// NazwaNieuzupelnionaKonfiguracja has an English case but no Arabic one, so in Arabic mode
        /// it is shown in Polish.
        /// </summary>
        public const string NazwaNieuzupelnionaKonfiguracja = "Konfiguracja jest nieuzupełniona";
        public const string NazwaZleUzupelnioneDaneWKonfiguracji = "Niepoprawne dane w konfiguracji: ";
        /// <summary>
        /// NazwaStaraWersja names a required minimum version inside its text, and both translations
        /// repeat that figure. Raising the requirement means editing three strings.
        /// </summary>
        public const string NazwaStaraWersja = "Zbyt stara wersja oprogramowania ZALTAREN wymagana co najmniej 2024.47 ";
        public const string NazwaNieUdaloSiePobracDanych = "Nie udało się pobrać danych (dane niepoprawne):\n";
        /// <summary>
        /// NazwaPytanieOWyslanieLogow is a multi-line prompt. Its key is the whole text, newlines
        /// and escaped quotes included, and each translation sets its own line breaks.
        /// </summary>
        public const string NazwaPytanieOWyslanieLogow = "Czy chcesz wysłać logi? Spowoduje to wysłanie logów do deweloperów ZALTAREN\nUpewnij się, że posiadasz połączenie internetowe.\nWysyłanie logów może spowodować chwilowe zacięcie się aplikacji, przez proces wysyłania logów,\nw tym wypadku, odczekaj chwilę, aż ten komunikat zniknie (Po kliknięciu \"Tak\").";
        public const string NazwaBledneHaslo = "Błędne hasło";
        public const string NazwaBrakReceptury = "Receptura nie istnieje";
        /// <summary>
        /// Messages for saving a weight. NazwaRachunekMozeBycZamkniety is the failure text and
        /// NazwaPomyslnieZapisanoWage the success text, and both are translated in both switches.
        /// </summary>
        public const string NazwaRachunekMozeBycZamkniety = "Nie można zapisać wagi. Upewnij się, czy rachunek nie jest już zamknięty";
        public const string NazwaPomyslnieZapisanoWage = "Pomyślnie zapisano wagę";

        /// <summary>
        /// NazwaBrakOperacjiDoCofniecia is the message for when there is nothing to undo.
        /// NazwaCzasOdZabonowania is a caption; its BT sample above has the unit built into the
        /// value.
        /// </summary>
        public const string NazwaBrakOperacjiDoCofniecia = "Brak operacji do cofnięcia";
        public const string NazwaCzasOdZabonowania = "Czas od zabonowania";

        /// <summary>
        /// NazwaNiedostepneNaTenMoment, NazwaOpisRachunku and NazwaStalyKolorRachunkow are
        /// translated in both switches. NazwaStalyKolorRachunkow also has a reverse case in the
        /// Polish branch.
        /// </summary>
        public const string NazwaNiedostepneNaTenMoment = "Niedostępne na ten moment";
        public const string NazwaOpisRachunku = "Opis rachunku";
        public const string NazwaStalyKolorRachunkow = "Stały kolor rachunków";

        /// <summary>
        /// Password and configuration confirmation texts. Each has its own case in both switches.
        /// </summary>
        public const string NazwaWyczysc = "Wyczyść";
        public const string NazwaWpiszHaslo = "Wpisz hasło";
        public const string NazwaCzyPotwierdzaszKonfigruacjeRachunku = "Czy potwierdzasz konfigurację rachunku?";
        public const string NazwaCzyPotwierdzaszKonfiguracjeSystemu = "Czy potwierdzasz konfigurację systemu?\n Aplikacja wyłączy się, należy ją włączyć z powrotem.";
        public const string NazwaNiepoprawneHaslo = "Niepoprawne hasło";
        public const string NazwaListaArtykulow = "Lista artykułów";
        public const string NazwaWyszukaj = "Wyszukaj >>";
        public const string NazwaPomyslnieZmienonoIlosc = "Pomyślnie zmieniono ilość";
        /// <summary>
        /// NazwaJMZReceptura holds the bare code, and both switches return it unchanged.
        /// NazwaIloscJMZReceptura is translated around the same code.
        /// </summary>
        public const string NazwaJMZReceptura = "JMZ";
        public const string NazwaIloscJMZReceptura = "Ilość JMZ";
        /// <summary>
        /// NazwaStolik ends with a colon and a space. The English result keeps the trailing space,
        /// while the Arabic result ends at the colon.
        /// </summary>
        public const string NazwaStolik = "Stolik : ";
        public const string NazwaPorcje = "Porcje";
        
        /// <summary>
        /// ErrorSQLSrataWersja is the only constant named with the Error prefix. Its text and both
        /// translations contain a newline and a minimum database version, which must be kept in
        /// step.
        /// </summary>
        public const string ErrorSQLSrataWersja= "Posiadasz starą wersję SQL.\nKDS współpracuje z SQL w wersji 13 lub wyższej.";
        
        /// <summary>
        /// Printer settings captions. The English results for NazwaDrukarkaWifiPort and
        /// NazwaFooterDruku add a trailing colon that the Polish texts lack, while
        /// NazwaDrukarkaWifiAdress already ends with a colon in Polish.
        /// </summary>
        public const string NazwaNazwaUrzadzeniaBluetooth = "Nazwa urządzenia bluetooth";
        public const string NazwaDrukarkaWifiAdress = "Adres IP:";
        public const string NazwaDrukarkaWifiPort = "Port";
        public const string NazwaFooterDruku = "Footer druku";
        public const string NazwaZapisano = "Zapisano";
        public const string NazwaBluetoothWersjaInfo = "Upewnij się, czy posiadasz nadane uprawnienie dla bluetooth.";
        
        /// <summary>
        /// Print layout field captions. Each has its own case in both switches.
        /// </summary>
        public const string NazwaPozycjeRachunku = "Pozycje rachunku";
        public const string NazwaCzasDruku = "Czas druku";
        public const string NazwaSkrotStolika = "Skrót stolika";
        public const string NazwaNumerDzienny = "Numer dzienny";
        public const string NazwaNumerNaWynos = "Numer na wynos";
        /// <summary>
        /// The pinned-bill message and the ready and status-change notices are translated in both
        /// switches.
        /// </summary>
        public const string NieMoznaWykonacOperacjiNaNiePrzypietymRachunku = "Nie można wykonać operacji na nie przypiętym rachunku";
        public const string JestGotowy = "Jest gotowy";
        public const string ZmianaStatusu = "Zmiana statusu";
        /// <summary>
        /// The four CzyPokazywac bill-type filters are translated in both switches. English turns
        /// them into plain captions such as "Table bills" rather than questions.
        /// </summary>
        public const string CzyPokazywacNaStolik = "Czy pokazywać na stolik ?";
        public const string CzyPokazywacNaWynos = "Czy pokazywać na wynos ?";
        public const string CzyPokazywacZDostawa = "Czy pokazywać z dostawą ?";
        public const string CzyPokazywacInne = "Czy pokazywać pozostałe";
        /// <summary>
        /// NazwaUstawDomyslne, NazwaZrezygnowano and the missing operator, station and PSZ notices
        /// each have cases in both switches.
        /// </summary>
        public const string NazwaUstawDomyslne = "Ustaw domyślne";
        public const string NazwaZrezygnowano = "Zrezygnowano z wyboru";
        public const string NazwaBrakOperatora = "Brak operatora";
        public const string NazwaBrakStanowiska = "Brak stanowiska";
        public const string NazwaBrakPSZ = "Brak PSZ";
        /// <summary>
        /// The configuration-loading messages from here down are the first cases of both the Arabic
        /// and English switches. Their position does not matter, because a C# switch on strings
        /// selects the case with the equal value wherever it stands.
        /// </summary>
        public const string NazwaKonczenie = "Zamykanie aplikacji";
        public const string NazwaTrwaZapisKonfiguracji = "Trwa zapis konfiguracji";
        public const string NazwaBrakKonfiguracji = "Brak konfiguracji";
        public const string NazwaWybierzKonfiguracje = "Wybierz konfigurację";
        public const string NazwaNiepoprawnyWybor = "Niepoprawny wybór";
        public const string NazwaBladPobieraniaKonfiguracjiKDS = "Błąd pobierania konfiguracji KDS";
        public const string NazwaBrakDanychKonfiguracji = "Brak danych konfiguracji";
        public const string NazwaKonfiguracjaCzytaj = "Czy chcesz odczytać konfigurację z bazy danych?";
        /// <summary>
        /// Returns the text for Przyszedl in the current language. Biezace.WybranyJezyk is read at
        /// every call, so a language change takes effect on the next call with no cache to reset.
        /// Matching is an ordinal, case-sensitive comparison of the whole string, and any
        /// difference in letters, spacing or escapes falls to the default branch. For example, with
        /// Arabic selected, passing Tak returns its Arabic word, while passing "TAK" returns "TAK".
        /// </summary>
        public static string NazwaPoTlumaczeniu(string Przyszedl)
        {
            // Null and empty input both return string.Empty, so the result is never null. A string
            // of only spaces is not caught here and falls through to a default branch, which
            // returns it unchanged.
            if (string.IsNullOrEmpty(Przyszedl))
                return string.Empty;
            // The language is checked first, and each branch has its own switch on the text. A key
            // is therefore looked up only in the current language's table; a key missing from that
            // table comes back as given, even if another table knows it.
            switch(Biezace.WybranyJezyk)
            {
                // The Polish branch has no cases for the Polish constants, so they fall through
                // and come back unchanged. Its seven cases map English texts to Polish constants
                // instead.
                case EnumJezyk.PL:
                    switch(Przyszedl)
                    {
                        // Each literal here is, character for character, the English result the
                        // default branch gives for the constant on the next line. For example,
                        // English mode turns NazwaDwa into "Two", and Polish mode turns "Two" back
                        // into NazwaDwa, which is "Dwa". Editing one side of such a pair without
                        // the other breaks the round trip.
                        case "Constant bill color":
                            return NazwaStalyKolorRachunkow;
                        case "time, of adding the bill":
                            return PoCzasieOdDodaniaRachunku;
                        // This literal ends with a space, exactly like the English result for
                        // DoWydaniaRachunku. Without that space the match fails and the English
                        // text is returned unchanged.
                        case "time, to ":
                            return DoWydaniaRachunku;
                        case "From boning time of the oldest not served item":
                            return NazwaPoCzasieZabonowaniaNajstarszejNiewydanejLinijki;
                        case "Two":
                            return NazwaDwa;
                        case "Three":
                            return NazwaTrzy;
                        case "None":
                            return NazwaBrak;
                        // Any other text, Polish constants and unlisted English texts alike, is
                        // returned as given.
                        default:
                            return Przyszedl;
                    }
                // The Arabic table maps Polish constants to Arabic text. A constant without a case
                // here, such as NazwaNieuzupelnionaKonfiguracja or the scale brand names, comes
                // back in its original form.
                case EnumJezyk.AR:
                    switch(Przyszedl)
                    {
                        // Case labels are the constants themselves, not copies of their text, so
                        // changing a constant's value keeps its translation attached. If the
                        // change makes two constants in this switch equal, the compiler rejects
                        // the duplicate case label.
                        case NazwaBrakKonfiguracji:
                            return "لا توجد إعدادات";
                        case NazwaWybierzKonfiguracje:
                            return "اختر الإعدادات";
                        case NazwaNiepoprawnyWybor:
                            return "اختيار غير صالح";
                        case NazwaBladPobieraniaKonfiguracjiKDS:
                            return "خطأ في تنزيل إعدادات KDS";
                        case NazwaBrakDanychKonfiguracji:
                            return "لا توجد بيانات إعدادات";
                        case NazwaKonfiguracjaCzytaj:
                            return "هل تريد قراءة الإعدادات من قاعدة البيانات؟";
                        case NazwaKonczenie:
                            return "إغلاق التطبيق";
                        case NazwaTrwaZapisKonfiguracji:
                            return "جارٍ حفظ الإعدادات";
                        case NazwaBrakPSZ:
                            return "لا يوجد PSZ";
                        case NazwaBrakOperatora:
                            return "لا يوجد مشغل";
                        case ZmianaStatusu:
                            return "تم تغيير الحالة";
                        case NazwaBrakStanowiska:
                            return "لا يوجد محطة عمل";
                        case NazwaBladPolaczeniaZserwerem:
                            return "خطأ في الاتصال بالخادم";
                        case NazwaZrezygnowano:
                            return "تم التخلي عن الاختيار";
                        case NazwaUstawDomyslne:
                            return "اعدادات افتراضية";
                        // TagMenu also matches NazwaMenu and NazwaMenuBT, which share its value.
                        // The same holds for the other Tag cases and the Nazwa constants equal to
                        // them.
                        case TagMenu:
                            return "قائمة";
                        case TagPrawo:
                            return "اليمين";
                        case TagCofnij:
                            return "الغاء التغيير";
                        case TagReceptura:
                            return "وصفة";
                        case TagWaga:
                            return "ميزان";
                        // NazwaZatwierdz is matched here, not TagZatwierdz. The two differ by one
                        // letter, so only the text containing the Polish letter is translated.
                        case NazwaZatwierdz:
                            return "تاكيد";
                        case NazwaAnuluj:
                            return "الغاء";
                        case NazwaPopraw:
                            return "تصحيح";
                        case CzyJestesPewny:
                            return "هل أنت متأكد؟";
                        case Potwierdzenie:
                            return "تأكيد";
                        case NazwaOK:
                            return "موافق";
                        case NazwaCofnijZatwierdz:
                            return "إلغاء التأكيد";
                        case TagWykonane:
                            return "تم";
                        case TagLewo:
                            return "اليسار";
                        case NazwaWroc:
                            return "رجوع";
                        case NazwaKonfiguracjaSystemu:
                            return "أعدادات النظام";
                        case NazwaKonfiguracjaWygladu:
                            return "تكوين المظهر";
                        case NazwaKonfiguracjaRachunku:
                            return "اعدادات الحساب";
                        case NazwaKonfiguracja:
                            return "ترتيب";
                        case NazwaJezyk:
                            return "اللغة";
                        case NazwaRodzajSystemu:
                            return "نوع النظام";
                        case NazwaSerwer:
                            return "الخادم";
                        case NazwaPolaczenieZSerwerem:
                            return "اعدادات - الخادم";
                        case NazwaTestPolaczeniaZserwerem:
                            return "اختبار الاتصال بالخادم";
                        case CzyNowySposobPobieraniaDanych:
                            return "طريقة جديدة لتحميل البيانات؟";
                        case NazwaBazaDanych:
                            return "قاعدة البيانات";
                        case NazwaIloscMiejscPoPrzecinku:
                            return "عدد المنازل العشرية";
                        case NazwaRodzajWagi:
                            return "نوع الوزن";
                        case NazwaPodlaczenieWagi:
                            return "اعدادات الميزان";
                        case NazwaNumerStanowiska:
                            return "رقم نقطة البيع";
                        case NazwaNumerStanowiskaSprzedazy:
                            return "رقم الستيشن";
                        case NazwaUzytkownik:
                            return "المستخدم";
                        case NazwaHaslo:
                            return "كلمة المرور";
                        case NazwaMotywCiemny:
                            return "وضع - غامق";
                        case NazwaMotywJasny:
                            return "وضع  - فاتح";
                        case NazwaMotywSweetPastel:
                            return "حلو باستيل";
                        case NazwaMotywWysokiegoKontrastu:
                            return "تباين عالي";
                        case NazwaNaglowek:
                            return "عنوان";
                        case NazwaLista:
                            return "قائمة";
                        case NazwaSumaRachunkow:
                            return "مجموع الفواتير";
                        case NazwaPodglad:
                            return "معاينة";
                        case NazwaCzasOdOtwarciaZamowienia:
                            return "الوقت منذ فتح الطلب";
                        case NazwaWartoscZamowienia:
                            return "سعر الطلب";
                        case NazwaSSPNazwa:
                            return "اسم نثطة البيع";
                        case NazwaNumerZamowienia:
                            return "رقم الطلب";
                        case NazwaTypOtwarciaRachunku:
                            return "نوع فتح الفاتورة";
                        case NazwaNumerStolika:
                            return "رقم الطاولة";
                        case NazwaKtoPrzyjalZamowienie:
                            return "من أخذ الطلب";
                        case NazwaAdresZamowienia:
                            return "عنوان الطلب";
                        case NazwaCzasOdPrzyjeciaOstatniejPotrawy:
                            return "الوقت منذ آخر وجبة";
                        case NazwaCzasGotowosciDoWydania:
                            return "جاهز لتسليم الطلب";
                        case NazwaNumerPozycji:
                            return "رقم الوجبة";
                        case NazwaKolejnoscPodawania:
                            return "ترتيب تسليم الطلب";
                        case NazwaNumerGoscia:
                            return "رقم الضيف";
                        case NazwaJMZ:
                            return "وحدة المحتوى للقياس";
                        case NazwaJMS:
                            return "وحدة قياس المبيعات";
                        case NazwaCzasWykonania:
                            return "وقت التنفيذ";
                        case NazwaOpisStorna:
                            return "وصف الالغاء";
                        case NazwaRozmiar:
                            return "حجم";
                        case NazwaZawartosc:
                            return "محتويات";
                        case NazwaArtykul:
                            return "المادة";
                        case NazwaInformacjeDlaKuchni:
                            return "وصف للمطبخ";
                        case NazwaIlosc:
                            return "كمية";
                        case NazwaCenaBrutto:
                            return "السعر الاجمالي";
                        case NazwaNaIleDzielonaPizza:
                            return "كم تقطيع البيتزا";
                        case NazwaNaIleKrojonaPizza:
                            return "كم شرائح بيتزا";
                        case NazwaIloscTalerzy:
                            return "عدد الصحون";
                        case NazwaReceptury:
                            return "وصفة";
                        case NazwaDataOperacji:
                            return "تاريخ العملية";
                        case NazwaDataZamowienia:
                            return "تاريخ الطلب";
                        case NazwaDataStorna:
                            return "تاريخ الإلغاء";
                        case NazwaDataPrzygotowania:
                            return "تاريخ التحضير";
                        case NazwaNazwiskoImie:
                            return "نادل";
                        case NazwaDLTOpis:
                            return "وصف";
                        case NazwaDLSOPIS:
                            return "وصف";
                        case NazwaWartosc:
                            return "قيمة";
                        // NazwaPSZ maps to itself, which gives the same result as leaving it to
                        // the default branch.
                        case NazwaPSZ:
                            return NazwaPSZ;
                        case NazwaFonty:
                            return "الخط";
                        case NazwaPogrubienie:
                            return "عريض";
                        case NazwaPodkreslenie:
                            return "ضغط";
                        case NazwaKursywa:
                            return "مائل";
                        case NazwaWielkoscCzcionki:
                            return "حجم";
                        case NazwaDoWykonania:
                            return "للقيام بذلك";
                        case NazwaFontDla:
                            return "الخط لـ";
                        case NazwaWielkoscCzcionkiFont:
                            return "حجم الخط";
                        case NazwaWielkoscCzcionkiOgolna:
                            return "حجم الخط: 8 - 32";
                        case NazwaZapiszCzcionke:
                            return "احفظ الخط";
                        case NazwaNazwiazanoPolaczenie:
                            return "تم إنشاء اتصال بقاعدة البيانات";
                        case NazwaNieWprowadzonoZmian:
                            return "لا يوجد تغييرات";
                        case NazwaNadpisanoCzcionke:
                            return "تم الكتابة فوق الخط بنجاح";
                        case NazwaNieUdaloSieNadpisacCzcionki:
                            return "فشل الكتابة فوق الخط ، يجب أن يكون الحجم بين 8 و 32";
                        case NazwaZapisanoWygladRachunku:
                            return "تم حفظ مخطط رأس الفاتورة بنجاح";
                        case NazwaZapisanoWygladLinijekRachunku:
                            return "تم حفظ مخطط الفاتورة بنجاح";
                        case NazwaWybierzCzcionke:
                            return "اختر الخط";
                        case NazwaNieNazwiazanoPolaczenia:
                            return "فشل الاتصال بقاعدة البيانات";
                        case NazwaSkrotOPR:
                            return "اختصار المستخدم";
                        case NazwaTypOperacjiNiezamowione:
                            return "لم يتم الطلب";
                        case NazwaTypOperacjiOczekuje:
                            return "ينتظر";
                        case NazwaTypOperacjiZamowiony:
                            return "طلب";
                        case NazwaTypOperacjiWydruk:
                            return "اطبع";
                        case NazwaTypOperacjiWProdukcji:
                            return "في الانتاج";
                        case NazwaTypOperacjiWyprodukowany:
                            return "أنتجت";
                        case NazwaTypOperacjiDoOdbioru:
                            return "للاستلام";
                        case NazwaTypOperacjiZatwDoOdb:
                            return "تم الاستلام";
                        case NazwaTypOperacjiWydany:
                            return "تسليم";
                        case NazwaTypOperacjiPodany:
                            return "تم التسليم";
                        case NazwaTypOperacjiZakonczony:
                            return "تم الانتهاء";
                        case NazwaTypOperacjiUsuniety:
                            return "تم الحذف";
                        case NazwaCzyPrzelaczaniePokolei:
                            return "ما إذا كان سيتم التبديل بالتتابع أم لا";
                        case NazwaZycieRachunku:
                            return "تغيير حالة الطلب";
                        case NazwaSprawdzPolaczenie:
                            return "تحقق من الاتصال";
                        case NazwaBrak:
                            return "نقص";
                        case NazwaDwa:
                            return "اثنين";
                        case NazwaTrzy:
                            return "ثلاثة";
                        case NazwaNaStolik:
                            return "على الطاولة";
                        case NazwaNaWynos:
                            return "سفري";
                        case NazwaDostawa:
                            return "توصيل";
                        case NazwaIloscPoczatkowa:
                            return "الكمية الأولية";
                        case NazwaCena:
                            return "السعر";
                        case NazwaCenaMinimalna:
                            return "السع الاصغر";
                        case NazwaKomunikatReceptura:
                            return "يمكن تحديد شيء واحد فقط";
                        case NazwaWielkoscRachunku:
                            return "حجم الفاتورة";
                        case NazwaSekundyDoOdswierzeniaRachunkow:
                            return "ثوان بعد النقر";
                        case NazwaWielkoscMenuDolnego:
                            return "حجم القائمة السفلية";
                        case CzyPokazywacTylkoZmienione:
                            return "إظهار المكونات التي تم تغييرها فقط؟";
                        case CzyPokazywacZawartoscSkladnika:
                            return "إظهار المحتوى في المكونات؟";
                        case PoIluMinutachDrugiKolor:
                            return "بعد أي وقت اللون الثاني (دقيقة)";
                        case PoIluMinutachTrzeciKolor:
                            return "بعد ما الوقت اللون الثالث (دقيقة)";
                        case NazwaResetujDane:
                            return "اعادة الضبط";
                        case PytanieOUstawieniaFabryczne:
                            return "هل أنت متأكد أنك تريد إعادة ضبط الإعدادات الخاصة بك؟";
                        case Tak:
                            return "نعم";
                        case Nie:
                            return "لا";
                        case NazwaNieuzupelnioneDaneWKonfiguracji:
                            return ":بيانات الاغدادات غبر كاملة\n";
                        case NazwaNieJestesSparowanyZDrukarkaOTakiejNazwie:
                            return "أنت غير مقترن بطابعة بهذا الاسم";
                        case NazwaZleUzupelnioneDaneWKonfiguracji:
                            return ":بيانات الاعدادات غير الصحيحة\n";
                        case NazwaNieUdaloSiePobracDanych:
                            return ":فشل تحميل البيانات (بيانات غير صالحة\n)";
                        case NazwaStaraWersja:
                            return "إصدار البرنامج قديم جدا ، يتطلب إصدار 2024.47 على الأقل";
                        case NazwaBledneHaslo:
                            return "كلمة مرور خاطئة";
                        case NazwaMinuty:
                            return "(دقائق)";
                        case NazwaBrakReceptury:
                            return "الوصفة غير موجودة";
                        case NazwaMaksymalnaIloscRachunkowWLinii:
                            return "خطأ - يجب أن يكون حجم الفاتورة بين 1 و 15";
                        case NazwaLiczbaSekundOdDo:
                            return "خطأ - يجب أن يتراوح عدد الثواني بين 0 و 30";
                        case NazwaZlaWielkoscMenuDolnego:
                            return "خطأ - يجب أن يكون حجم القائمة السفلية بين 1 و 10";
                        case NazwaBrakPodlaczonejWagi:
                            return "لا وزن محدد في الاعدادات";
                        case NazwaBladOdczytuWagi:
                            return "خطأ في قراءة الوزن";
                        case NazwaWaga:
                            return "الميزان";
                        case NazwaRachunekZamkniety:
                            return "الفاتورة مغلقة";
                        case NazwaBrakZaznaczonegoElementu:
                            return "لم يتم تحضيؤ أي عنصر";
                        case NazwaBrakRachunkudoWybranejLinijki:
                            return "لا توجد فواتير للعنصر المحدد";
                        case NazwaArtykulNiewazony:
                            return "هذا البند غير موزون";
                        case NazwaZapisz:
                            return "حفظ";
                        case NazwaPrzetestuj:
                            return "امتحان";
                        case NazwaRecznie:
                            return "يدوي";
                        case NazwaWyjdz:
                            return "خروج";
                        case NazwaRachunekMozeBycZamkniety:
                            return "لا يمكن حفظ الوزن. تأكد من أن حسابك ليس مغلقًا بالفعل";
                        case NazwaPomyslnieZapisanoWage:
                            return "تم حفظ الوزن بنجاح";
                        case PytanieOWyjscieZKonfiguracji:
                            return "هل تريد الخروج من الإعدادات؟";
                        case NazwaNiepoprawnaWartosc:
                            return "تم إدخال قيمة غير صحيحة";
                        case NazwaWagaWynikZero:
                            return "قراءة الميزان 0";
                        case ZmianaKoloruPoCzasie:
                            return "تغيير الألوان والفرز";
                        case DomyslnyKolorRachunku:
                            return "لون الفاتورة الافتراضي:";
                        case DrugiKolorRachunku:
                            return "اللون الثاني للفاتورة";
                        case TrzeciKolorRachunku:
                            return "اللون الثالث للفاتورة";
                        case PoCzasieOdDodaniaRachunku:
                            return "منذ إضافة الفاتورة";
                        case DoWydaniaRachunku:
                            return "جاهز لتسليم الطلب";
                        case KolorPodswietleniaLinijki:
                            return "لون تمييز المسطرة";
                        case NazwaBrakOperacjiDoCofniecia:
                            return "لا توجد عمليات للتراجع";
                        case NazwaCzasOdZabonowania:
                            return "الوقت المنقضي منذ الحجز";
                        // This literal matches both NazwaArtykulu and NazwaNazwaArtykulu, which
                        // share the text. It has to be edited by hand if those constants change.
                        case "Nazwa artykułu":
                            return "اسم المادة";
                        case NazwaNiedostepneNaTenMoment:
                            return "غير متوفر حاليا";
                        case NazwaIloscMinimalna:
                            return ".عدد بالدقيقة";
                        case NazwaIloscMaksymalna:
                            return ".الكمية القصوى";
                        case NazwaSzukaj:
                            return "بحث";
                        case NazwaGarmazerka:
                            return "التموين";
                        case NazwaOpisRachunku:
                            return "وصف الحساب";
                        case NazwaPoCzasieZabonowaniaNajstarszejNiewydanejLinijki:
                            return "من حظر أقدم عنصر لم يتم طرحه";
                        case NazwaPoCzasieZabonowaniaNajnowszejNiewydanejLinijki:
                            return "من حظر أحدث عنصر لم يتم طرحه";
                        case NazwaStalyKolorRachunkow:
                            return "لون ثابت للفواتير";
                        case PoJakimCzasieLinijkaJakoDobonowana:
                            return "(وقت المسطرة (دقيقة";
                        case NazwaKategoria:
                            return "فئة";
                        case NazwaNieUdaloSieWprowadzicZmian:
                            return "فشل إجراء التغييرات";
                        case NazwaWyczysc:
                            return "تصفير";
                        case NazwaUkladanieNaglowka:
                            return "وضع الرأس";
                        case NazwaUkladanieLinijki:
                            return "وضع المسطرة";
                        case NazwaWpiszHaslo:
                            return "أدخل كلمة المرور";
                        case NazwaCzyPotwierdzaszKonfigruacjeRachunku:
                            return "هل تؤكد إنشاء الحساب؟";
                        case NazwaCzyPotwierdzaszKonfiguracjeSystemu:
                            return "سيتم إغلاق التطبيق ، يرجى إعادة تشغيله. \n هل تؤكد إعداد النظام؟ ";
                        case NazwaNiepoprawneHaslo:
                            return "كلمة سر خاطئة";
                        case NazwaListaArtykulow:
                            return "قائمة المواد";
                        case NazwaDuzyRachunek:
                            return "فاتورة طويلة";
                        case NazwaRachunek:
                            return "فاتورة";
                        case NazwaZOpisem:
                            return "مع الوصف";
                        // The Arabic result for NazwaMinimum has no leading space, unlike the key
                        // and its English result.
                        case NazwaMinimum:
                            return "دقيقة";
                        case NazwaWlaczPrzypinanie:
                            return "تشغيل الشبك";
                        case NazwaSkladniki:
                            return "مكونات";
                        // The Polish sample sentence is returned unchanged in Arabic mode. The
                        // result is the same as the default branch would give.
                        case NazwaOpiszDlaKuchniBT:
                            return Przyszedl;
                        case NazwaCzyPokazywacZegar:
                            return "إظهار الساعة";
                        case NazwaCzySumaLinijekBezDzieleniaNaKolejnosc:
                            return "مجموع بدون طلب";
                        case CzyZaznaczacCalaKolejnosc:
                            return "هل تضع علامة على الطلب بأكمله؟";
                        case NazwaCzyRachunkiZLewej:
                            return "فواتير جديدة في أعلى القائمة";
                        case NazwaPrzekroczonoIloscKDS:
                            return "تم تجاوز عدد KDS المتاح في الترخيص";
                        case NazwaWyszukaj:
                            return "بحث >>";
                        case NazwaWybranaDrukarka:
                            return "الطابعة المحددة";
                        case NazwaDzwiekNowychRachunkow:
                            return "اختر الصوت - فاتورة جديدة";
                        case NazwaDzwiekNowychLinijek:
                            return "اختر الصوت - مسطرة جديدة";
                        case NazwaDzwiekStorn:
                            return "اختر الصوت - إلغاء";
                        case NazwaInne:
                            return "اخر";
                        case NazwaPomyslnieZmienonoIlosc:
                            return "تم تغيير الكمية بنجاح";
                        // NazwaJMZReceptura maps to the same code, so the code is shown
                        // untranslated, while NazwaIloscJMZReceptura just below places it among
                        // Arabic words.
                        case NazwaJMZReceptura:
                            return "JMZ";
                        case NazwaIloscJMZReceptura:
                            return "كمية JMZ";
                        case NazwaStolik:
                            return "الطاولة :";
                        case CzyPokazywacGarmazerke:
                            return "اظهار التموين";
                        case PoczekajNaKoniecDzwieku:
                            return "انتظر حتى ينتهي الصوت";
                        case NazwaPorcje:
                            return "أجزاء";
                        case NazwaZaczekaj:
                            return "...انتظر";
                        case NazwaAktywnaSesja:
                            return "الجلسة نشطة";
                        case NazwaNieAktywnaSesja:
                            return "الجلسة غير نشطة";
                        case NazwaWyjatki:
                            return "استثناءات";
                        case NazwaGodzinaOd:
                            return "(من (وقت";
                        case NazwaGodzinaDo:
                            return "(الى (وقت";
                        case NazwaDzienOd:
                            return "(من (اليوم";
                        case NazwaDzienDo:
                            return "(الى (اليوم";
                        case NazwaBladWyjatek:
                            return "فشل إنشاء فترة زمنية\n ، (أيام محددة من الأسبوع\"HH: mm \")املأ البيانات بشكل صحيح (ساعات (تنسيق";
                        case NazwaWyslijLogi:
                            return "إرسال سجلات";
                        case NazwaZakonczenieAplikacji:
                            return "إنهاء التطبيق";
                        case NazwaWiele:
                            return "عديدة";
                        case NazwaKonfiguracjaUzupelnijDane:
                            return "التكوين - انقر فوق \"تاكيد\".لحفظ التغييرات الخاصة بك";
                        case NazwaPytanieOWyslanieLogow:
                            return "هل تريد إرسال السجلات؟ سيؤدي هذا إلى إرسال السجلات إلى مطوري ZALTAREN.\nتأكد من أن لديك اتصال بالإنترنت. \nقد يؤدي تحميل السجلات إلى تجميد التطبيق مؤقتًا بسبب عملية تحميل السجل ، \n(في هذه الحالة ، انتظر قليلاً حتى تختفي هذه الرسالة (بعد النقر على \"نعم\"";
                        case CzyLiczycRachunki:
                            return "عرض عدادات الفاتورة";
                        case CzyPotwierdzenieZatwierdzenia:
                            return "هل تأكيد الموافقة";
                        case CzyWylaczycDzwiek:
                            return "تعطيل الصوت";
                        case CzyWysylacWiadomoscDoKelnera:
                            return "إرسال رسالة إلى النادل";
                        case ErrorSQLSrataWersja:
                            return ".SQL لديك إصدار قديم من\nيعمل KDS مع الإصدار 13 من SQL أو أعلى.";
                        case NazwaNazwaUrzadzeniaBluetooth:
                            return "اسم جهاز Bluetooth";
                        case NazwaDrukarkaWifiAdress:
                            return "عنوان IP";
                        case NazwaDrukarkaWifiPort:
                            return "ميناء";
                        case NazwaFooterDruku:
                            return "طباعة التذييل";
                        case NazwaZapisano:
                            return "أنقذ";
                        case NazwaBluetoothWersjaInfo:
                            return "تأكد من حصولك على إذن للبلوتوث.";
                        case NazwaPozycjeRachunku:
                            return "بنود الفاتورة";
                        case NazwaCzasDruku:
                            return "وقت الطباعة";
                        case NazwaSkrotStolika:
                            return "اختصار الجدول";
                        case NazwaNumerDzienny:
                            return "الرقم اليومي";
                        case NazwaNumerNaWynos:
                            return "رقم الوجبات الجاهزة";
                        case NieMoznaWykonacOperacjiNaNiePrzypietymRachunku:
                            return "فاتورة غير مثبتة لا يمكنك إجراء عمليات على";
                        case JestGotowy:
                            return "جاهز للتسليم";
                        case CzyPokazywacNaStolik:
                            return "عرض على الطاولة";
                        case CzyPokazywacNaWynos:
                            return "عرض على السفري";
                        case CzyPokazywacZDostawa:
                            return "عرض التوصيل";
                        case CzyPokazywacInne:
                            return "عرض آخر";
                        case KomunikatPrzyZlymPinie:
                            return "يجب أن يكون رقم التعريف الشخصي أقل من 10 أرقام";
                        // Anything not listed, including text that is already Arabic, comes back
                        // unchanged. Calling the method on its own Arabic result therefore returns
                        // that result again.
                        default:
                            return Przyszedl;
                    }
                // Every language other than PL and AR gets the English table.
                default:
                    {
                        // Keys here are the Polish constants. Some English results are also the
                        // exact inputs recognised by the Polish branch above, which is what lets
                        // the round-trip options be turned back into Polish constants.
                        switch (Przyszedl)
                        {
                            case NazwaBrakKonfiguracji:
                                return "No configuration";
                            case NazwaWybierzKonfiguracje:
                                return "Choose configuration";
                            case NazwaNiepoprawnyWybor:
                                return "Invalid selection";
                            case NazwaBladPobieraniaKonfiguracjiKDS:
                                return "Error retrieving KDS configuration";
                            case NazwaBrakDanychKonfiguracji:
                                return "No configuration data";
                            case NazwaKonfiguracjaCzytaj:
                                return "Do you want to read the configuration from the database?";
                            case NazwaKonczenie:
                                return "Closing application";
                            case NazwaTrwaZapisKonfiguracji:
                                return "Saving configuration";
                            case NazwaBrakPSZ:
                                return "No PSZ";
                            case NazwaBrakStanowiska:
                                return "Station does not exist";
                            case NazwaBrakOperatora:
                                return "Operator does not exist";
                            case KomunikatPrzyZlymPinie:
                                return "PIN must be shorter than 10 digits";
                            case NazwaNiedostepneNaTenMoment:
                                return "Unavailable at the moment";
                            case NazwaKategoria:
                                return "Category";
                            case NazwaNiepoprawneHaslo:
                                return "Incorrect password";
                            case NazwaZakonczenieAplikacji:
                                return "The application will be closed";
                            case CzyPokazywacGarmazerke:
                                return "Show food management";
                            case NazwaBladPolaczeniaZserwerem:
                                return "Connection error with server";
                            case NazwaZrezygnowano:
                                return "Canceled by user";
                            case NazwaUstawDomyslne:
                                return "Set default";
                            case CzyPokazywacInne:
                                return "Other bills";
                            case CzyPokazywacZDostawa:
                                return "Delivery bills";
                            case CzyPokazywacNaWynos:
                                return "Takeaway bills";
                            case CzyPokazywacNaStolik:
                                return "Table bills";
                            case JestGotowy:
                                return "Is ready to serve";
                            case ZmianaStatusu:
                                return "Status changed";
                            case NazwaDoWykonania:
                                return "TO DO";
                            case TagMenu:
                                return "MENU";
                            case TagPrawo:
                                return "RIGHT";
                            case TagCofnij:
                                return "UNDO";
                            // NazwaOK maps to itself; the result equals what the default branch
                            // would give.
                            case NazwaOK:
                                return NazwaOK;
                            case CzyJestesPewny:
                                return "Are you sure ?";
                            case Potwierdzenie:
                                return "Confirm";
                            case NazwaPopraw:
                                return "Correct";
                            case TagReceptura:
                                return "RECIPE";
                            case TagWaga:
                                return "WEIGHT";
                            case NazwaCofnijZatwierdz:
                                return "CANCEL CONF.";
                            case NazwaZatwierdz:
                                return "CONFIRM";
                            case TagWykonane:
                                return "DONE";
                            case TagLewo:
                                return "LEFT";
                            case NazwaWroc:
                                return "RETURN";
                            case NazwaKonfiguracjaSystemu:
                                return "System Configuration";
                            case NazwaKonfiguracjaWygladu:
                                return "Appearance Configuration";
                            case NazwaKonfiguracjaRachunku:
                                return "Bill Configuration";
                            case NazwaKonfiguracja:
                                return "Configuration";
                            case NazwaJezyk:
                                return "Language";
                            case NazwaRodzajSystemu:
                                return "Type of system";
                            case CzyNowySposobPobieraniaDanych:
                                return "New way of data retrieval?";
                            case NazwaTestPolaczeniaZserwerem:
                                return "Test connection to server";
                            case NazwaSerwer:
                                return "Server";
                            case NazwaPolaczenieZSerwerem:
                                return "Server configuration";
                            case NazwaBazaDanych:
                                return "Database";
                            case NazwaIloscMiejscPoPrzecinku:
                                return "Decimal places";
                            case NazwaRodzajWagi:
                                return "Type of scale";
                            case NazwaPodlaczenieWagi:
                                return "Scale configuration";
                            case NazwaNumerStanowiska:
                                return "Workplace number";
                            case NazwaNumerStanowiskaSprzedazy:
                                return "Sales stand number";
                            case NazwaUzytkownik:
                                return "Username";
                            case NazwaHaslo:
                                return "Password";
                            // The theme names are already English and map to themselves.
                            case NazwaMotywCiemny:
                                return NazwaMotywCiemny;
                            case NazwaMotywJasny:
                                return NazwaMotywJasny;
                            case NazwaMotywSweetPastel:
                                return NazwaMotywSweetPastel;
                            case NazwaMotywWysokiegoKontrastu:
                                return NazwaMotywWysokiegoKontrastu;
                            case NazwaNaglowek:
                                return "Header";
                            // NazwaLista and, further down, NazwaZawartosc both give "Content", so
                            // the English text alone cannot tell which key produced it.
                            case NazwaLista:
                                return "Content";
                            case NazwaSumaRachunkow:
                                return "Summary";
                            case NazwaPodglad:
                                return "PREVIEW";
                            case NazwaCzasOdOtwarciaZamowienia:
                                return "Time from order opening";
                            case NazwaWartoscZamowienia:
                                return "Order value";
                            case NazwaSSPNazwa:
                                return "Sales point name";
                            case NazwaNumerZamowienia:
                                return "Order number";
                            case NazwaTypOtwarciaRachunku:
                                return "Bill opening type";
                            case NazwaNumerStolika:
                                return "Table number";
                            case NazwaKtoPrzyjalZamowienie:
                                return "Who took the order";
                            case NazwaAdresZamowienia:
                                return "Order address";
                            case NazwaCzasOdPrzyjeciaOstatniejPotrawy:
                                return "Time since the last dish was taken";
                            case NazwaCzasGotowosciDoWydania:
                                return "Time to release";
                            case NazwaNumerPozycji:
                                return "Item number";
                            case NazwaKolejnoscPodawania:
                                return "Serve order";
                            case NazwaNumerGoscia:
                                return "Guest num.";
                            case NazwaJMZ:
                                return "UOM content";
                            case NazwaJMS:
                                return "UOM sale";
                            case NazwaCzasWykonania:
                                return "Execution time";
                            case NazwaOpisStorna:
                                return "Storn description";
                            case NazwaRozmiar:
                                return "Size";
                            case NazwaZawartosc:
                                return "Content";
                            case NazwaArtykul:
                                return "Article";
                            case NazwaInformacjeDlaKuchni:
                                return "Info. for the kitchen";
                            case NazwaIlosc:
                                return "Quantity";
                            case NazwaCenaBrutto:
                                return "Gross price";
                            case NazwaNaIleDzielonaPizza:
                                return "How many split the pizza";
                            case NazwaNaIleKrojonaPizza:
                                return "How much the pizza will be sliced";
                            case NazwaIloscTalerzy:
                                return "Number of plates";
                            // NazwaReceptury becomes "Recipe name" while TagReceptura becomes
                            // "RECIPE". The keys differ, and so do their results.
                            case NazwaReceptury:
                                return "Recipe name";
                            case NazwaDataOperacji:
                                return "Operation date";
                            case NazwaDataZamowienia:
                                return "Order date";
                            case NazwaDataStorna:
                                return "Storn Date";
                            case NazwaDataPrzygotowania:
                                return "Preparation date";
                            case NazwaNazwiskoImie:
                                return "Waiter";
                            case NazwaDLTOpis:
                                return "Standard";
                            case NazwaDLSOPIS:
                                return "Ordered";
                            case NazwaWartosc:
                                return "Value";
                            // NazwaPSZ maps to itself here as well, so the code is never
                            // translated.
                            case NazwaPSZ:
                                return NazwaPSZ;
                            case NazwaFonty:
                                return "Fonts";
                            case NazwaPogrubienie:
                                return "Bold";
                            case NazwaPodkreslenie:
                                return "Underline";
                            case NazwaKursywa:
                                return "Italic";
                            case NazwaKonfiguracjaUzupelnijDane:
                                return "Configuration - Click \"CONFIRM\" to save data after changes.";
                            case NazwaFontDla:
                                return "Font for";
                            case NazwaWielkoscCzcionki:
                                return "SIZE";
                            case NazwaWielkoscCzcionkiFont:
                                return "Font size";
                            case NazwaWielkoscCzcionkiOgolna:
                                return "Font size : 8 - 32";
                            case NazwaZapiszCzcionke:
                                return "Save font";
                            case NazwaNazwiazanoPolaczenie:
                                return "Connection with database established";
                            case NazwaNieWprowadzonoZmian:
                                return "No modification has been made";
                            case NazwaNadpisanoCzcionke:
                                return "The font has been overwritten";
                            case NazwaNieUdaloSieNadpisacCzcionki:
                                return "Font overwrite failed, size must be between 8 and 32";
                            case NazwaZapisanoWygladRachunku:
                                return "Bill header schema saved successfully";
                            case NazwaZapisanoWygladLinijekRachunku:
                                return "Bill content schema saved successfully";
                            case NazwaWybierzCzcionke:
                                return "Pick font";
                            case NazwaNieNazwiazanoPolaczenia:
                                return "Unable to connect to database";
                            case NazwaSkrotOPR:
                                return "Operator shortcut";
                            case NazwaTypOperacjiNiezamowione:
                                return "Not ordered";
                            case NazwaTypOperacjiOczekuje:
                                return "Pending";
                            case NazwaTypOperacjiZamowiony:
                                return "Ordered";
                            case NazwaTypOperacjiWydruk:
                                return "Printout";
                            case NazwaTypOperacjiWProdukcji:
                                return "In production";
                            case NazwaTypOperacjiWyprodukowany:
                                return "Ready";
                            case NazwaTypOperacjiDoOdbioru:
                                return "For pickup";
                            case NazwaTypOperacjiZatwDoOdb:
                                return "Confirmed for pickup";
                            case NazwaTypOperacjiWydany:
                                return "Given";
                            case NazwaTypOperacjiPodany:
                                return "Served";
                            case NazwaTypOperacjiZakonczony:
                                return "Finished";
                            case NazwaTypOperacjiUsuniety:
                                return "Deleted";
                            case NazwaCzyPrzelaczaniePokolei:
                                return "Switch one-by-one";
                            case NazwaZycieRachunku:
                                return "Bill content status";
                            case NazwaSprawdzPolaczenie:
                                return "Check connection";
                            case NazwaBrak:
                                return "None";
                            case NazwaDwa:
                                return "Two";
                            case NazwaTrzy:
                                return "Three";
                            case NazwaNaStolik:
                                return "On table";
                            case NazwaNaWynos:
                                return "Takeaway";
                            case NazwaDostawa:
                                return "Delivery";
                            case NazwaIloscPoczatkowa:
                                return "Start. amount";
                            case NazwaCena:
                                return "Price";
                            case NazwaCenaMinimalna:
                                return "Min. price";
                            case NazwaKomunikatReceptura:
                                return "Only one object needs to be marked";
                            case NazwaWielkoscRachunku:
                                return "Bill size";
                            case NazwaSekundyDoOdswierzeniaRachunkow:
                                return "Seconds after clicking";
                            case NazwaWielkoscMenuDolnego:
                                return "Bottom menu size";
                            case CzyPokazywacTylkoZmienione:
                                return "Show only changed components?";
                            case CzyPokazywacZawartoscSkladnika:
                                return "Show amount of component?";
                            case PoIluMinutachDrugiKolor:
                                return "Minutes to second color";
                            case PoIluMinutachTrzeciKolor:
                                return "Minutes to third color";
                            case NazwaResetujDane:
                                return "Reset settings";
                            case PytanieOUstawieniaFabryczne:
                                return "Are you sure you want to reset the settings ?";
                            case Tak:
                                return "Yes";
                            case Nie:
                                return "No";
                            case NazwaNieuzupelnionaKonfiguracja:
                                return "Configuration's not finished";
                            case NazwaNieJestesSparowanyZDrukarkaOTakiejNazwie:
                                return "You are not paired with a printer with that name.";
                            case NazwaNieuzupelnioneDaneWKonfiguracji:
                                return "Unfinished Data In Configuration:\n";
                            case NazwaZleUzupelnioneDaneWKonfiguracji:
                                return "Wrong data in configuration: ";
                            case NazwaStaraWersja:
                                return "Old version of ZALTAREN excepted 2024.47 or above";
                            case NazwaNieUdaloSiePobracDanych:
                                return "Downloading data failed (wrong fields in configuration):\n";
                            case NazwaBledneHaslo:
                                return "Wrong password";
                            case NazwaMinuty:
                                return "(minutes)";
                            case NazwaBrakReceptury:
                                return "The recipe doesn't exist";
                            case NazwaMaksymalnaIloscRachunkowWLinii:
                                return "Error - bill size should be between 1 and 15";
                            case NazwaLiczbaSekundOdDo:
                                return "Error - the number of seconds must be in the range of 0 - 30";
                            case NazwaZlaWielkoscMenuDolnego:
                                return "Error - bottom menu size should be between 1 and 10";
                            case NazwaBrakPodlaczonejWagi:
                                return "No scale. Choose it in Configuration";
                            case NazwaBrakRachunkudoWybranejLinijki:
                                return "No bills for the selected item";
                            case NazwaRachunekZamkniety:
                                return "Bill closed";
                            case NazwaBladOdczytuWagi:
                                return "Unable to read from scale";
                            case NazwaWaga:
                                return "Scale";
                            case NazwaBrakZaznaczonegoElementu:
                                return "No item selected";
                            case NazwaArtykulNiewazony:
                                return "Article unweighted";
                            case NazwaZapisz:
                                return "Save";
                            case NazwaWyjdz:
                                return "Exit";
                            case NazwaPrzetestuj:
                                return "Test";
                            case NazwaRecznie:
                                return "Manually";
                            case NazwaRachunekMozeBycZamkniety:
                                return "Can not save scale. Make sure that the bill is not closed";
                            case PytanieOWyjscieZKonfiguracji:
                                return "Do you want to exit the settings?";
                            case NazwaPomyslnieZapisanoWage:
                                return "Weight was saved successfully";
                            case NazwaNiepoprawnaWartosc:
                                return "Entered inaccurate value";
                            case NazwaWagaWynikZero:
                                return "Scale returns 0";
                            case ZmianaKoloruPoCzasie:
                                return "Color change and sorting ";
                            case DomyslnyKolorRachunku:
                                return "Default bill color ";
                            case DrugiKolorRachunku:
                                return "Second bill color";
                            case TrzeciKolorRachunku:
                                return "Third bill color";
                            // These two results are matched literally by the Polish branch.
                            // Changing their English wording here needs the same change to the
                            // literal cases there.
                            case PoCzasieOdDodaniaRachunku:
                                return "time, of adding the bill";
                            case DoWydaniaRachunku:
                                return "time, to ";
                            case KolorPodswietleniaLinijki:
                                return "Line backlight";
                            case NazwaBrakOperacjiDoCofniecia:
                                return "No operation to undo";
                            case NazwaCzasOdZabonowania:
                                return "Time from boning";
                            // The same literal as in the Arabic table; it covers both
                            // NazwaArtykulu and NazwaNazwaArtykulu.
                            case "Nazwa artykułu":
                                return "Article name";
                            case NazwaIloscMinimalna:
                                return "Min. amount";
                            case NazwaIloscMaksymalna:
                                return "Max. amount";
                            case NazwaSzukaj:
                                return "Search";
                            case NazwaGarmazerka:
                                return "Food Management";
                            case NazwaOpisRachunku:
                                return "Bill description";
                            // Both boning-time options get English texts here, but only the
                            // oldest-item text has a reverse case in the Polish branch.
                            case NazwaPoCzasieZabonowaniaNajstarszejNiewydanejLinijki:
                                return "From boning time of the oldest not served item";
                            case NazwaPoCzasieZabonowaniaNajnowszejNiewydanejLinijki:
                                return "From boning time of the newest not served item";
                            // "Constant bill color" is matched literally by the Polish branch to
                            // return NazwaStalyKolorRachunkow, so the two texts must stay
                            // identical.
                            case NazwaStalyKolorRachunkow:
                                return "Constant bill color";
                            case PoJakimCzasieLinijkaJakoDobonowana:
                                return "Time the item is adjusted (min)";
                            case NazwaNieUdaloSieWprowadzicZmian:
                                return "Unable to make changes";
                            case NazwaWyczysc:
                                return "Clear";
                            case NazwaUkladanieNaglowka:
                                return "Set the configuration of bill";
                            case NazwaUkladanieLinijki:
                                return "Set the configuration of bill lines";
                            case NazwaWpiszHaslo:
                                return "Enter the password";
                            case NazwaCzyPotwierdzaszKonfigruacjeRachunku:
                                return "Do you confirm the configuration of bill?";
                            case NazwaCzyPotwierdzaszKonfiguracjeSystemu:
                                return "Do you confirm the system configuration?";
                            case NazwaListaArtykulow:
                                return "List of articles";
                            case NazwaRachunek:
                                return "Bill";
                            case NazwaDuzyRachunek:
                                return "Long bill";
                            case NazwaZOpisem:
                                return "With desc.";
                            // NazwaMinimum maps to itself, keeping its leading space in English.
                            case NazwaMinimum:
                                return NazwaMinimum;
                            case NazwaWlaczPrzypinanie:
                                return "Enable attaching";
                            case NazwaSkladniki:
                                return "Ingredients";
                            // In English the Polish sample kitchen note becomes an English sample
                            // sentence, whereas Arabic mode keeps the Polish one.
                            case NazwaOpiszDlaKuchniBT:
                                return "Add ketchup";
                            case NazwaCzyPokazywacZegar:
                                return "Show the clock";
                            case NazwaCzySumaLinijekBezDzieleniaNaKolejnosc:
                                return "Sum without order";
                            case CzyZaznaczacCalaKolejnosc:
                                return "Mark the entire sequence";
                            case NazwaCzyRachunkiZLewej:
                                return "New bills at the beginning of the list";
                            case NazwaPrzekroczonoIloscKDS:
                                return "The number of available KDS in the license has been exceeded";
                            case NazwaWyszukaj:
                                return "Search >>";
                            case NazwaWybranaDrukarka:
                                return "Selected printer";
                            case NazwaDzwiekNowychRachunkow:
                                return "Choose a sound - new bill";
                            case NazwaDzwiekNowychLinijek:
                                return "Choose a sound - new line";
                            case NazwaDzwiekStorn:
                                return "Choose a sound - void";
                            case NazwaInne:
                                return "Others";
                            case NazwaPomyslnieZmienonoIlosc:
                                return "Successfully changed quantity";
                            case NazwaJMZReceptura:
                                return "JMZ";
                            case NazwaIloscJMZReceptura:
                                return "Quantity JMZ";
                            case NazwaStolik:
                                return "Table : ";
                            case CzyPotwierdzenieZatwierdzenia:
                                return "Is it confirmation of approval?";
                            case CzyLiczycRachunki:
                                return "Show bill counters";
                            case CzyWylaczycDzwiek:
                                return "Disable sound";
                            case CzyWysylacWiadomoscDoKelnera:
                                return "Message to the waiter";
                            case PoczekajNaKoniecDzwieku:
                                return "Wait for the sound to end";
                            case NazwaPorcje:
                                return "Portions";
                            case NazwaZaczekaj:
                                return "Wait...";
                            case NazwaAktywnaSesja:
                                return "Active session";
                            case NazwaNieAktywnaSesja:
                                return "No active session";
                            case NazwaWyjatki:
                                return "Exceptions";
                            case NazwaGodzinaOd:
                                return "From (hour)";
                            case NazwaGodzinaDo:
                                return "To (hour)";
                            case NazwaDzienOd:
                                return "From (day)";
                            case NazwaDzienDo:
                                return "To (day)";
                            case NazwaBladWyjatek:
                                return "Time slot could not be created\nComplete the data correctly(hours (format \"HH: mm \"), selected days of the week)";
                            case NazwaWyslijLogi:
                                return "Send logs";
                            // The English result for NazwaWiele has no leading space, unlike its
                            // key.
                            case NazwaWiele:
                                return "Many";
                            case NazwaPytanieOWyslanieLogow:
                                return "Do you want to send logs? This will send the logs to the ZALTAREN developers\n Make sure you have an internet connection.\nSending logs may cause the application to jam temporarily due to the log sending process,\nin this case, wait a while until this message disappears (After clicking \"Yes\").";
                            case ErrorSQLSrataWersja:
                                return "You have an old version of SQL.\n KDS works with SQL version 13 or higher.";
                            case NazwaNazwaUrzadzeniaBluetooth:
                                return "Bluetooth device name";
                            case NazwaDrukarkaWifiAdress:
                                return "IP address:";
                            case NazwaDrukarkaWifiPort:
                                return "Port:";
                            case NazwaFooterDruku:
                                return "Print footer:";
                            case NazwaZapisano:
                                return "Saved";
                            case NazwaBluetoothWersjaInfo:
                                return "Make sure you have permission for bluetooth.";
                            case NazwaPozycjeRachunku:
                                return "Bill items";
                            case NazwaCzasDruku:
                                return "Print time";
                            case NazwaSkrotStolika:
                                return "Table shortcut";
                            case NazwaNumerDzienny:
                                return "Daily number";
                            case NazwaNumerNaWynos:
                                return "Takeaway number";
                            case NieMoznaWykonacOperacjiNaNiePrzypietymRachunku:
                                return "You cannot perform operations on an unpinned bill";
                            // Unknown keys and text already in English pass through unchanged. A
                            // second call on an English result such as "MENU" or "Dark Mode"
                            // therefore returns it as is, because those keys map to themselves.
                            default:
                                return Przyszedl;
                        }
                    }
            }
        }
    }
}
