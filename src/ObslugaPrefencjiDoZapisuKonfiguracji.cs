/*
 * Keeps the app's settings, receipt layout schemas, a version record and daily log files on the
 * Android device. Settings sit in four private SharedPreferences files keyed by integer ids, and
 * every access to them goes through WriteToSharedPreferences, ReadFromSharedPreferences,
 * GetAllPreferences or DeleteAllPreferences, each serialized by one lock. KonfiguracjaNaStart
 * first writes defaults for missing lines and both schemas, then copies stored values into Biezace
 * through a cached line list that WyczyscListyKonfiguracji resets. Log text is appended to one
 * UTF-8 file per day under the app's files directory behind a second lock, and failures while
 * logging are mailed through WyslijLogCS rather than thrown.
 */
using Android.App;
using Android.Content;
using SelteNex.Klasy;
using SelteNex.Pomocnicze;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;

namespace SelteNex
{
    /// <summary>
    /// Reached mostly through the Singleton property, so one cached configuration list and one pair
    /// of locks are shared by every caller that uses it; an instance made with the public
    /// constructor has its own cache and locks.
    /// </summary>
    public class ObslugaPrefencjiDoZapisuKonfiguracji
    {
        #region PRYWATNE - PODSTAWOWE ZMIENNE / WŁAŚCIWOŚCI

        /// <summary>
        /// Backing field for Singleton; stays null until the first get of Singleton creates the
        /// instance.
        /// </summary>
        private static ObslugaPrefencjiDoZapisuKonfiguracji ObiektLiteDB;
        /// <summary>
        /// Resolved once per instance from Application.Context.FilesDir, so the Android application
        /// context must exist when the instance is built. Zapisz_LOG, Lista_LOG and both delete
        /// methods all work inside this one directory.
        /// </summary>
        private string SciezkaDoPlikowLogu = System.IO.Path.Combine(Android.App.Application.Context.FilesDir.AbsolutePath, "logs");
        #endregion

        #region PUBLICZNE - INICJALIZACJA I UZYSKANIE DANYCH DO ODCZYTU

        /// <summary>
        /// Creates the instance on first access and returns the same object afterwards. Creating it
        /// also runs the constructor, which changes the default culture of the whole process.
        /// </summary>
        public static ObslugaPrefencjiDoZapisuKonfiguracji Singleton
        {
            get
            {
                if (ObiektLiteDB == null)
                {
                    ObiektLiteDB = new ObslugaPrefencjiDoZapisuKonfiguracji();
                }

                return ObiektLiteDB;
            }
        }

        /// <summary>
        /// The four names are SharedPreferences file names. PobierzCalaKonfiguracje and UsunLite
        /// both handle all four in this order. The configuration file is keyed by the byte value of
        /// EnumDefinicjaLinijkiKonfiguracji, the two schema files by position number, and the
        /// history file by the single key 1.
        /// </summary>
        private readonly string KolekcjaKonfiguracji = "ZALTAREN_KDSLinijkiKonfiguracj";
        private readonly string KolekcjaSchematRachunku = "ZALTAREN_KDSSchematRachunku";
        private readonly string KolekcjaSchematLinijekRachunku = "ZALTAREN_KDSSchematLinijekRachunku";
        private readonly string KolekcjaHistoria = "ZALTAREN_KDSHistoriaWersji";

        /// <summary>
        /// Preference access and log file access use separate locks, so a preferences method can
        /// log an error from its catch block without waiting on its own lock. Both are Monitor
        /// locks, which are reentrant on the same thread, so Lista_LOG can call Zapisz_LOG while
        /// already holding _logLock.
        /// </summary>
        private readonly object _preferencesLock = new object();
        private readonly object _logLock = new object();

        /// <summary>
        /// Sets en-US as the default culture for the app's threads, not only for this class. This
        /// affects culture-dependent parsing and formatting anywhere in the process, including the
        /// int, byte and bool parsing used by PobierzLinijkeKonfiguracji and the date text in log
        /// file names.
        /// </summary>
        public ObslugaPrefencjiDoZapisuKonfiguracji()
        {
            // Ustawienie domyślnej kultury na en-US
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture =
                new System.Globalization.CultureInfo("en-US");
            System.Globalization.CultureInfo.DefaultThreadCurrentUICulture =
                new System.Globalization.CultureInfo("en-US");
        }

        public void StartLiteDB() { }

        #endregion

        #region PUBLICZNE - PRACA NA METODACH SHAREDPREFERENCES

        /// <summary>
        /// Zapisuje wartość do SharedPreferences
        /// </summary>
        /// <param name="preferenceName">Nazwa pliku preferencji</param>
        /// <param name="id">ID: ID przyporządkowany do kolejnych wpisań</param>
        /// <param name="value">Wartość do zapisania</param>
        /// <returns>Powodzenie tej metody</returns>
        public bool WriteToSharedPreferences(string preferenceName, int id, string value)
        {
            // Taken by all four preference helpers, so a write, a read, a full listing and a clear
            // never overlap on any preferences file.
            lock (_preferencesLock)
            {
                try
                {
                    ISharedPreferences preferences = Application.Context.GetSharedPreferences(preferenceName, FileCreationMode.Private);
                    var editor = preferences.Edit();
                    // The id is stored as its decimal text, for example 5 becomes key "5", and
                    // GetAllPreferences turns it back into an int with int.TryParse. Writing the
                    // same id twice replaces the earlier value.
                    editor.PutString(id.ToString(), value);
                    // Commit writes to storage before returning. The method's result reflects only
                    // whether an exception was thrown on the way here.
                    editor.Commit();
                }
                catch (Exception)
                {
                    // Write errors are not logged; callers only receive false, and
                    // WczytajKonfiguracje does not look at the result at all.
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Odczytuje wartość z SharedPreferences
        /// </summary>
        /// <param name="preferenceName">Nazwa pliku preferencji</param>
        /// <param name="id">ID: ID przyporządkowany do kolejnych wpisań</param>
        /// <returns>Odczytana wartość z tego modułu (String), jeżeli coś poszło nie tak zwróci NULL-a</returns>
        public string ReadFromSharedPreferences(string preferenceName, int id)
        {
            lock (_preferencesLock)
            {
                try
                {
                    ISharedPreferences preferences = Application.Context.GetSharedPreferences(preferenceName, FileCreationMode.Private);
                    // When the key is absent the null default is returned. Callers such as
                    // CzyIstniejeLinijka and Lista_LinijkiKonfiguracji take null to mean that the
                    // line is missing and take an empty string to mean that it is present. The
                    // Android getString call throws if the stored value under this key is not a
                    // string, and that case ends in the catch below.
                    return preferences.GetString(id.ToString(), null);
                }
                catch (Exception ex)
                {
                    // Logs while still holding _preferencesLock. This does not block, because
                    // Zapisz_LOG takes only _logLock.
                    Zapisz_LOG(new LOG()
                    {
                        Kontent = $"Error reading SharedPreferences."
                    }, ex);
                    return null;
                }
            }
        }

        /// <summary>
        /// Usuwanie wszystkich preferencji z listy preferencji do usunięcia
        /// </summary>
        /// <param name="preferenceNames">Lista preferencji do usunięcia</param>
        /// <returns>Powodzenie zapisu</returns>
        public bool DeleteAllPreferences(List<string> preferenceNames)
        {
            lock (_preferencesLock)
            {
                try
                {
                    // A null list throws on enumeration and the method returns false. If a later
                    // file fails, the files before it have already been cleared and the files
                    // after it are left as they were.
                    foreach (var preferenceName in preferenceNames)
                    {
                        ISharedPreferences preferences = Application.Context.GetSharedPreferences(preferenceName, FileCreationMode.Private);
                        if (preferences != null)
                        {
                            var editor = preferences.Edit();
                            // Clear removes every key in that file, including keys that no enum
                            // member or schema position uses.
                            editor.Clear();
                            editor.Commit();
                        }
                    }
                }
                catch (Exception)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Pobranie całej listy z preferencji
        /// </summary>
        /// <param name="preferenceName">Preferencja z której mają być pobrane dane</param>
        /// <returns>Lista elementów</returns>
        public List<KeyValuePair<int, string>> GetAllPreferences(string preferenceName)
        {
            // On success the caller gets this list, which may be empty. On an exception it gets
            // null, and callers such as CzyIstniejeSchematRachunku and PobierzCalaKonfiguracje
            // check for null separately from an empty list.
            List<KeyValuePair<int, string>> returnList = new List<KeyValuePair<int, string>>();

            lock (_preferencesLock)
            {
                try
                {
                    ISharedPreferences preferences = Application.Context.GetSharedPreferences(preferenceName, FileCreationMode.Private);
                    // All gives every stored entry of the file as a map from key text to the
                    // stored object.
                    var allEntries = preferences.All;

                    foreach (var entry in allEntries)
                    {
                        // Only integer keys are returned. For example, "12" becomes 12 and "abc"
                        // is skipped. The order follows the map's enumeration and is not sorted,
                        // so the schema readers sort the parsed results themselves.
                        if (int.TryParse(entry.Key, out int idKey))
                        {
                            // Values stored as other types, such as booleans or numbers, come back
                            // as their ToString text.
                            returnList.Add(new KeyValuePair<int, string>(idKey, entry.Value.ToString()));
                        }
                    }
                    return returnList;
                }
                catch (Exception ex)
                {
                    Zapisz_LOG(new LOG()
                    {
                        Kontent = $"Error reading SharedPreferences."
                    }, ex);
                    return null;
                }
            }
        }

        #endregion

        #region PUBLICZNE - DANE DO ZAPISU KONFIGURACJI ORAZ WCZYTANIE KONFIGURACJI Z PLIKU

        /// <summary>
        /// Builds an export snapshot with one DanePreferencji for each of the four files. An empty
        /// file is still included with an empty list. A file whose read failed is left out, so the
        /// result can hold fewer than four entries.
        /// WczytajKonfiguracje(List&lt;DanePreferencji&gt;) writes such a snapshot back.
        /// </summary>
        public List<DanePreferencji> PobierzCalaKonfiguracje()
        {
            List<DanePreferencji> returnList = new List<DanePreferencji>();

            List<string> preferenceNames = new List<string>
            {
                KolekcjaKonfiguracji,
                KolekcjaSchematRachunku,
                KolekcjaSchematLinijekRachunku,
                KolekcjaHistoria
            };


            foreach (var preferenceName in preferenceNames)
            {
                var allPreferences = GetAllPreferences(preferenceName);
                if (allPreferences != null)
                {
                    DanePreferencji ap = new DanePreferencji()
                    {
                        Nazwa = preferenceName,
                        NazwaList = allPreferences
                    };
                    returnList.Add(ap);
                }
            }
            return returnList;
        }

        /// <summary>
        /// Merges a snapshot into storage: keys in the input are added or overwritten, and keys
        /// already stored but missing from the input stay. Items with a null NazwaList are skipped,
        /// and failed writes are not reported. False is returned only for a null input. The cached
        /// ListaKonfiguracjaOgolnej is not reset here, so WyczyscListyKonfiguracji must be called
        /// before imported values can be read through it.
        /// </summary>
        public bool WczytajKonfiguracje(List<DanePreferencji> DaneDoWczytania)
        {
            if (DaneDoWczytania == null)
                return false;

            foreach (var item in DaneDoWczytania)
            {
                if (item.NazwaList != null)
                {
                    foreach (var kv in item.NazwaList)
                    {
                        // item.Nazwa is used directly as the preferences file name, so a name
                        // other than the four collection names writes to a file of that name.
                        WriteToSharedPreferences(item.Nazwa, kv.Key, kv.Value);
                    }
                }
            }

            return true;
        }

        #endregion

        #region PUBLICZNE - USUWANIE KONFIGURACJI, LOGÓW ETC.

        /// <summary>
        /// The method is async void, so callers cannot await it. A caller's try/catch only sees
        /// exceptions thrown before the first await; an exception from the mail send itself is
        /// raised outside the caller. The mail body is log.ToString(), then the exception chain,
        /// then the member name, each on its own line.
        /// </summary>
        public async void WyslijLogCS(LOG log, Exception ex = null, [CallerMemberName] string memberName = "")
        {
            string kontent = log.ToString();

            if (ex != null)
            {
                // Adds every message along the InnerException chain as one space-joined line built
                // by GetInnerExceptionMessage.
                kontent = kontent + "\n" + GetInnerExceptionMessage(ex);
            }

            if (!string.IsNullOrEmpty(memberName))
            {
                // memberName is whatever the caller passes. Zapisz_LOG passes its own member name
                // plus a reason, for example "Foo - Failed to write log to file", and that text
                // lands after "MemberName:".
                kontent = kontent + "\n" + "MemberName:" + memberName;
            }

            // The mail subject is the same fixed text for every call.
            WysylkaMaili wm = new WysylkaMaili(kontent, "BLAD PROGRAMU KDS");
            await wm.Wyslij();
        }

        /// <summary>
        /// Resets stored state by clearing all four preference files and deleting every log file.
        /// By default it then writes the current theme back so that the theme survives the reset;
        /// with CzyWszystko true that line stays cleared as well.
        /// </summary>
        public void UsunLite(bool CzyWszystko = false)
        {
            List<string> preferenceNames = new List<string>
            {
                KolekcjaKonfiguracji,
                KolekcjaSchematRachunku,
                KolekcjaSchematLinijekRachunku,
                KolekcjaHistoria
            };

            // The result is ignored. If clearing fails partway, the later files keep their data,
            // and the step below then finds the theme line still present and leaves it unchanged.
            DeleteAllPreferences(preferenceNames);

            Usun_LOGI();
            // After a successful clear the theme key is absent, so CzyIstniejeLinijka writes
            // Biezace.AktualnyMotyw as its byte number; for example, an enum value of 2 is stored
            // as "2". The cached ListaKonfiguracjaOgolnej is not reset here.
            if (!CzyWszystko)
                CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.MotywAplikacji, ((byte)Biezace.AktualnyMotyw).ToString());
        }
        #endregion

        #region PUBLICZNE - DODAWANIE LINII DO PLIKU LOG'A

        /// <summary>
        /// Zapisz generyczny Log
        /// </summary>
        /// <param name="log">Obiekt logu</param>
        /// <param name="ex">Exception (opcjonalnie)</param>
        /// <param name="memberName">Z jakiego member-a weszliśmy do metody (opcjonalnie)</param>
        public void Zapisz_LOG(LOG log, Exception ex = null, [CallerMemberName] string memberName = "")
        {
            // The outer and inner try blocks keep this method from throwing. Each failing step
            // either adds a note to the text or forwards the log by mail through WyslijLogCS and
            // gives up on writing the file.
            try
            {
                // ochrona przed null refs
                if (log == null) log = new LOG();
                // memberName can only be null when a caller passes null on purpose, because
                // CallerMemberName otherwise fills it in.
                if (memberName == null) memberName = string.Empty;

                try
                {
                    // Changes the caller's LOG object in place. Logging the same object twice adds
                    // the member and exception lines twice, and the text sent by WyslijLogCS
                    // includes these additions.
                    log.Kontent += "\n" + "MEMBER - " + memberName;

                    if (ex != null)
                    {
                        string stackTraceInner = GetInnerExceptionMessage(ex);
                        if (!string.IsNullOrEmpty(stackTraceInner))
                            log.Kontent += "\n" + "Exception: " + stackTraceInner;
                    }
                }
                catch (Exception innerBuildEx)
                {
                    // ignorujemy — nie chcemy, żeby sam logger rzucił wyjątek
                    try { log.Kontent += "\n" + "Błąd podczas budowania treści logu: " + innerBuildEx.Message; } catch { }
                }

                // Serializes appends so that entries from two threads are not mixed inside the
                // same file. Lista_LOG, Usun_LOGI and Usun_LOGIOstanie7Dni hold the same lock, so
                // a file cannot be deleted or read halfway through an append.
                lock (_logLock)
                {
                    try
                    {
                        // The path is fixed when the instance is built. If it is empty, the entry
                        // is mailed with the reason in memberName and nothing is written.
                        if (string.IsNullOrEmpty(SciezkaDoPlikowLogu))
                        {
                            try { WyslijLogCS(log, null, memberName + " - SciezkaDoPlikowLogu jest pusta lub null"); } catch { }
                            return;
                        }

                        try
                        {
                            // The directory is created on the first write. This is how the
                            // directory comes into existence for Lista_LOG and both delete
                            // methods.
                            if (!Directory.Exists(SciezkaDoPlikowLogu))
                                Directory.CreateDirectory(SciezkaDoPlikowLogu);
                        }
                        catch (Exception dirEx)
                        {
                            try { WyslijLogCS(log, dirEx, memberName + " - Błąd tworzenia katalogu logów"); } catch { }
                            return;
                        }

                        string nazwaPliku = null;
                        string sciezkaPliku = null;
                        try
                        {
                            // Names follow the pattern LOG_yyyy.MM.dd.txt in local time, so all
                            // entries of one calendar day share one file. The "LOG" prefix and
                            // ".txt" ending are what the "LOG*.txt" search in the listing and
                            // delete methods matches.
                            nazwaPliku = "LOG_" + DateTime.Now.ToString("yyyy.MM.dd") + ".txt";
                            sciezkaPliku = Path.Combine(SciezkaDoPlikowLogu, nazwaPliku);
                        }
                        catch (Exception buildPathEx)
                        {
                            try { WyslijLogCS(log, buildPathEx, memberName + " - Błąd budowania ścieżki pliku logu"); } catch { }
                            return;
                        }


                        string contentToWrite = string.Empty;
                        try
                        {
                            // The text written is the ToString of the LOG after the member and
                            // exception lines were added above.
                            contentToWrite = log.ToString();
                            if (contentToWrite == null) contentToWrite = string.Empty;
                        }
                        catch (Exception strEx)
                        {
                            contentToWrite = "Błąd podczas generowania tekstu logu (ToString): " + strEx.Message
                                             + "\n" + "Oryginalna treść logu mogła nie zostać poprawnie wygenerowana.";
                        }


                        try
                        {
                            // AppendAllText creates the file when it is missing and otherwise adds
                            // to its end. Nothing is inserted between entries here, so any
                            // separation between entries must come from LOG.ToString.
                            File.AppendAllText(sciezkaPliku, contentToWrite, Encoding.UTF8);
                        }
                        catch (Exception writeEx)
                        {
                            // A failed write is mailed instead. The entry is then not in any file,
                            // so Lista_LOG will not show it.
                            try { WyslijLogCS(log, writeEx, memberName + " - Failed to write log to file"); } catch { }
                        }
                    }
                    catch
                    {
                        // najwyższy wrapper — bez dodatkowych działań, żeby nie przerwać całej aplikacji
                    }
                }
            }
            catch
            {
                // absolutna ochrona - nie pozwalamy, żeby wyjątek opuścił tę metodę
            }
        }

        /// <summary>
        /// Each element of the result is the whole text of one log file, not one entry.
        /// Directory.GetFiles does not promise any order, so the files are not necessarily sorted
        /// by date.
        /// </summary>
        public List<string> Lista_LOG()
        {
            lock (_logLock)
            {
                List<string> loglist = new List<string>();

                try
                {
                    // Check if the directory exists
                    if (Directory.Exists(SciezkaDoPlikowLogu))
                    {
                        // Get all files that start with 'LOG'
                        var logFiles = Directory.GetFiles(SciezkaDoPlikowLogu, "LOG*.txt");

                        // Read each file and add its content to the loglist
                        foreach (var file in logFiles)
                        {
                            try
                            {
                                var content = File.ReadAllText(file);
                                loglist.Add(content);
                            }
                            catch (Exception ex)
                            {
                                // This runs while this method holds _logLock; Zapisz_LOG takes the
                                // same lock again on the same thread, which the reentrant Monitor
                                // allows.
                                Zapisz_LOG(new LOG()
                                {
                                    Kontent = $"Failed to read file: {Path.GetFileName(file)}"
                                }, ex);
                            }
                        }
                    }
                    else
                    {
                        // Logging this message makes Zapisz_LOG create the directory and the day's
                        // file. This call therefore returns an empty list, while the next call
                        // finds the directory and lists that file.
                        Zapisz_LOG(new LOG()
                        {
                            Kontent = $"Log directory does not exist."
                        });
                    }
                }
                catch (Exception ex)
                {
                    Zapisz_LOG(new LOG()
                    {
                        Kontent = $"Error while listing log files."
                    }, ex);
                }

                return loglist;
            }
        }

        /// <summary>
        /// Deletes every "LOG*.txt" file whatever its age. A file that cannot be deleted is skipped
        /// and the rest are still tried; no error leaves this method.
        /// </summary>
        public void Usun_LOGI()
        {
            lock (_logLock)
            {
                try
                {
                    if (!Directory.Exists(SciezkaDoPlikowLogu))
                        return;

                    var logFiles = Directory.GetFiles(SciezkaDoPlikowLogu, "LOG*.txt");

                    foreach (var file in logFiles)
                    {
                        var fileInfo = new FileInfo(file);
                        try
                        {
                            fileInfo.Delete();
                        }
                        catch (Exception)
                        {
                            // Ignore exceptions on individual file deletions
                        }
                    }
                }
                catch (Exception)
                {
                    // Ignore top-level exceptions
                }
            }
        }

        /// <summary>
        /// Deletes log files last written more than seven days before now; newer files stay. Files
        /// that fail to delete are skipped without an error.
        /// </summary>
        public void Usun_LOGIOstanie7Dni()
        {
            lock (_logLock)
            {
                try
                {
                    if (!Directory.Exists(SciezkaDoPlikowLogu))
                        return;

                    var logFiles = Directory.GetFiles(SciezkaDoPlikowLogu, "LOG*.txt");
                    foreach (var file in logFiles)
                    {
                        var fileInfo = new FileInfo(file);

                        // Check if the file was last modified more than 7 days ago
                        if (fileInfo.LastWriteTime < DateTime.Now.AddDays(-7))
                        {
                            try
                            {
                                fileInfo.Delete();
                            }
                            catch (Exception)
                            {
                                // Ignore exceptions on individual file deletions
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Ignore top-level exceptions
                }
            }
        }
        #endregion

        #region PUBLICZNE - PRACA Z HISTORIĄ WERSJI
        
        /// <summary>
        /// Returns true and records the given version with the current time when nothing is stored,
        /// when the stored text cannot be parsed, or when the stored version differs. Returns false
        /// and writes nothing when the versions match, so the stored date keeps the time that
        /// version was first seen.
        /// </summary>
        public bool CzyNowaWersja(string Wersja)
        {
            Klasy.HistoriaWersji _hw = new Klasy.HistoriaWersji();

            // The history file holds one record under key 1. Each change of version overwrites it,
            // so earlier versions are not kept.
            string _ts = ReadFromSharedPreferences(KolekcjaHistoria, 1);

            if (string.IsNullOrEmpty(_ts))
            {
                _hw.Wersja = Wersja;
                _hw.Data = DateTime.Now;
                WriteToSharedPreferences(KolekcjaHistoria, 1, _hw.ToString());
                return true;
            }
            else
            {
                // A record that FromString cannot read is handled like a first run and replaced.
                if (!_hw.FromString(_ts))
                {

                    _hw.Wersja = Wersja;
                    _hw.Data = DateTime.Now;
                    WriteToSharedPreferences(KolekcjaHistoria, 1, _hw.ToString());
                    return true;
                }
                else
                {
                    // Plain string comparison, case-sensitive: with "A" stored, a call with "B"
                    // returns true and stores "B", while a call with "A" falls through to false.
                    if (_hw.Wersja != Wersja)
                    {
                        _hw.Wersja = Wersja;
                        _hw.Data = DateTime.Now;
                        WriteToSharedPreferences(KolekcjaHistoria, 1, _hw.ToString());
                        return true;
                    }
                }
            }

            return false;
        }
        #endregion

        #region PUBLICZNE - POMOCNICZE - WYŚWIETLANIE BŁĘDÓW W PODSZAMU

        /// <summary>
        /// Pobranie InnerException z błędu
        /// </summary>
        /// <param name="ex">błąd</param>
        /// <returns>Ciąg znaków z InnerException</returns>
        public string GetInnerExceptionMessage(Exception ex)
        {
            if (ex == null)
                return string.Empty;

            StringBuilder message = new StringBuilder();

            // Walks the InnerException chain from the outer exception inward and joins each
            // Message with a space. For example, "Load failed" wrapping "File missing" gives "Load
            // failed File missing"; Trim then drops the trailing space.
            while (ex != null)
            {
                message.Append(ex.Message).Append(" ");
                ex = ex.InnerException;
            }

            return message.ToString().Trim();
        }

        #endregion

        #region PUBLICZNE - C1 - KONFIGURACJA OGÓLNA

        /// <summary>
        /// Rejects a null line and Id 0, because 0 is not used as a key. A null Dane is stored as
        /// an empty string, so the line still counts as present afterwards. This writes only to
        /// storage: the cached ListaKonfiguracjaOgolnej keeps its old value until
        /// WyczyscListyKonfiguracji runs.
        /// </summary>
        public bool Zapisz_LinijkeKonfiguracji(KonfiguracjaLinijka KL)
        {
            if (KL == null || KL.Id == 0)
                return false;

            if (KL.Dane == null)
                KL.Dane = string.Empty;

            return WriteToSharedPreferences(KolekcjaKonfiguracji, KL.Id, KL.Dane);
        }
        /// <summary>
        /// Cache of the configuration lines; null means the lines will be reloaded from storage on
        /// the next read.
        /// </summary>
        private List<KonfiguracjaLinijka> m_OdczytamaKonfiguracja;

        /// <summary>
        /// Loads all configuration lines once and then serves the same list. Every
        /// PobierzLinijkeKonfiguracji call reads from this list, so storage writes only become
        /// visible after WyczyscListyKonfiguracji has cleared it.
        /// </summary>
        public List<KonfiguracjaLinijka> ListaKonfiguracjaOgolnej
        {
            get
            {
                if (m_OdczytamaKonfiguracja == null)
                {
                    m_OdczytamaKonfiguracja = Lista_LinijkiKonfiguracji();
                }
                return m_OdczytamaKonfiguracja;
            }
        }

        /// <summary>
        /// Drops the cache only. The next read of ListaKonfiguracjaOgolnej reloads every line
        /// through Lista_LinijkiKonfiguracji.
        /// </summary>
        public void WyczyscListyKonfiguracji()
        {
            m_OdczytamaKonfiguracja = null;
        }

        /// <summary>
        /// Finds the cached line whose Id equals the byte value of Def and converts its text to T.
        /// Only byte, int, string and bool are converted. Any other T, and any line that is not
        /// cached, give default(T): 0, false or null.
        /// </summary>
        public T PobierzLinijkeKonfiguracji<T>(EnumDefinicjaLinijkiKonfiguracji Def)
        {
            int Id = (byte)Def;
            T returnValue;
            returnValue = default;

            // Reading ListaKonfiguracjaOgolnej here loads the cache on first use. If two lines
            // share an Id, the first one in list order is used.
            var _us = ListaKonfiguracjaOgolnej.Where(X => X.Id == Id).FirstOrDefault();

            if (_us != null)
            {
                Type targetType = typeof(T);

                if (targetType == typeof(byte))
                {
                    byte value = 0;
                    // Text that is not a whole number from 0 to 255 becomes 0: "8" gives 8, while
                    // "300" and "abc" give 0.
                    if (byte.TryParse(_us.Dane, out value))
                        returnValue = (T)Convert.ChangeType(value, typeof(T));
                    else
                        returnValue = (T)Convert.ChangeType(0, typeof(T));
                }
                else if (targetType == typeof(int))
                {
                    int value = 0;
                    // The same rule for int: "12" gives 12 and "12.5" or an empty string gives 0.
                    // Callers such as KonfiguracjaNaStart then replace 0 or negative results with
                    // their own defaults.
                    if (int.TryParse(_us.Dane, out value))
                        returnValue = (T)Convert.ChangeType(value, typeof(T));
                    else
                        returnValue = (T)Convert.ChangeType(0, typeof(T));
                }
                else if (targetType == typeof(string))
                {
                    // The stored text is returned as is, which can be an empty string for lines
                    // seeded with string.Empty.
                    returnValue = (T)Convert.ChangeType(_us.Dane, typeof(T));
                }
                else if (targetType == typeof(bool))
                {
                    bool value = false;
                    // bool.TryParse ignores case and accepts only "true" or "false", so "True"
                    // gives true while "1" or "yes" gives false.
                    if (bool.TryParse(_us.Dane, out value))
                        returnValue = (T)Convert.ChangeType(value, typeof(T));
                    else
                        returnValue = (T)Convert.ChangeType(false, typeof(T));
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Builds the list behind ListaKonfiguracjaOgolnej. Lines that were never stored are left
        /// out, so PobierzLinijkeKonfiguracji returns default(T) for them.
        /// </summary>
        public List<KonfiguracjaLinijka> Lista_LinijkiKonfiguracji()
        {
            List<KonfiguracjaLinijka> returnList = new List<KonfiguracjaLinijka>();

            // One read per enum value (aliases share one), so keys that belong to no enum member
            // are never loaded into this list.
            foreach (EnumDefinicjaLinijkiKonfiguracji result in Enum.GetValues<EnumDefinicjaLinijkiKonfiguracji>().Distinct())
            {
                var item = new KonfiguracjaLinijka(result, string.Empty);
                // Each read takes the preferences lock separately, so the list is not one atomic
                // snapshot if another thread writes at the same time.
                item.Dane = ReadFromSharedPreferences(KolekcjaKonfiguracji, item.Id);
                if (item.Dane != null)
                {
                    returnList.Add(item);
                }
            }

            return returnList;
        }

        /// <summary>
        /// Writes DomyslnaWartosc only when the key is absent and never changes an existing value.
        /// Returns true when the line already exists or the write succeeds.
        /// </summary>
        private bool CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji EDLK, string DomyslnaWartosc)
        {
            // The check is for null only, so a stored empty string counts as an existing line and
            // is kept.
            if (ReadFromSharedPreferences(KolekcjaKonfiguracji, (byte)EDLK) != null)
                return true;

            KonfiguracjaLinijka KL = new KonfiguracjaLinijka(EDLK, DomyslnaWartosc);

            return Zapisz_LinijkeKonfiguracji(KL);
        }

        /// <summary>
        /// Stores a new theme and then applies it to Biezace.AktualnyMotyw. Nothing happens at all
        /// when no theme line is stored yet, for example right after UsunLite(true).
        /// </summary>
        public void NadpiszMotyw(byte PrzyszloDoZapisu)
        {
            // Znajdujemy odpowiednią konfigurację
            var konfiguracja = EnumDefinicjaLinijkiKonfiguracji.MotywAplikacji;
            var istniejacaLinijka = ReadFromSharedPreferences(KolekcjaKonfiguracji, (byte)konfiguracja);

            if (istniejacaLinijka != null)
            {
                var KL = new KonfiguracjaLinijka(konfiguracja, istniejacaLinijka);

                // Aktualizujemy dane w konfiguracji
                KL.Dane = PrzyszloDoZapisu.ToString();
                // The write result is ignored. The value is read back below after the cache is
                // cleared.
                Zapisz_LinijkeKonfiguracji(KL);

                // The lock object is the cached list instance of the Singleton at this moment;
                // KonfiguracjaNaStart locks the same object when it runs on the Singleton.
                lock (Singleton.ListaKonfiguracjaOgolnej)
                {
                    Biezace.WyczyscListyKonfiguracji();
                    // The stored byte text is parsed as int. For example, PrzyszloDoZapisu 3 is
                    // stored as "3" and read back as 3, which is cast to EnumMotywyAplikacji; 0 or
                    // unreadable text falls back to CiemnyMotyw.
                    var _kolor = Singleton.PobierzLinijkeKonfiguracji<int>(EnumDefinicjaLinijkiKonfiguracji.MotywAplikacji);
                    if (_kolor > 0)
                        Biezace.AktualnyMotyw = (EnumMotywyAplikacji)(byte)_kolor;
                    else Biezace.AktualnyMotyw = EnumMotywyAplikacji.CiemnyMotyw;
                }
            }
        }
        #endregion

        #region PUBLICZNE - C2 - KONFIGURACJA RACHUNKU

        /// <summary>
        /// Makes sure the receipt header schema exists. When the file is empty or cannot be read,
        /// all twelve default positions are written. Existing positions are never changed.
        /// </summary>
        private bool CzyIstniejeSchematRachunku()
        {
            var istniejaceKonfiguracje = GetAllPreferences(KolekcjaSchematRachunku);

            if (istniejaceKonfiguracje == null)
            {
                return StworzNaglowekRachunku();
            }

            if (istniejaceKonfiguracje.Count() > 0)
                return true; // Konfiguracja dla tej pozycji istnieje

            return StworzNaglowekRachunku(); // Konfiguracja dla nagłówka nie istnieje, więc tworzymy nową
        }

        /// <summary>
        /// Rejects a null item and position 0. The position is the storage key, so saving a second
        /// item with the same position replaces the first. A null TekstWyswietlany is stored as
        /// empty text.
        /// </summary>
        public bool ZapiszSchematRachunku(KonfiguracjaRachunku KR)
        {
            if (KR == null || KR.PozycjaRachunku == 0)
                return false;

            if (KR.TekstWyswietlany == null)
                KR.TekstWyswietlany = string.Empty;

            string serializedKonfiguracja = KR.ToStringData();

            return WriteToSharedPreferences(KolekcjaSchematRachunku, KR.PozycjaRachunku, serializedKonfiguracja);
        }
        /// <summary>
        /// Builds a default receipt header position with font size 10 and no italic, underline or
        /// bold. The displayed text starts as the enum member name and is replaced below with
        /// sample text for known members.
        /// </summary>
        private KonfiguracjaRachunku UtworzDomyslnaWartosc(EnumPozycjeRachunku Definicja, int Pozycja)
        {
            KonfiguracjaRachunku _kr = new KonfiguracjaRachunku();
            _kr.DefinicjaRachunku = Definicja;
            _kr.PozycjaRachunku = Pozycja;
            _kr.WielkoscCzcionki = 10;
            _kr.CzyKursywa = false;
            _kr.CzyPodkreslenie = false;
            _kr.CzyPogrubienie = false;

            _kr.TekstWyswietlany = Definicja.ToString();

            // Members not listed here keep their enum name as text, for example Brak shows "Brak".
            switch (Definicja)
            {
                case EnumPozycjeRachunku.AdresZamowienia:
                    _kr.TekstWyswietlany = "xxxxx xxx 12/2";
                    break;
                case EnumPozycjeRachunku.CzasGotowosciDoWydania:
                    _kr.TekstWyswietlany = "12:59";
                    break;
                case EnumPozycjeRachunku.CzasOdOtwarciaZamowienia:
                    _kr.TekstWyswietlany = "13";
                    break;
                case EnumPozycjeRachunku.CzasOdPrzyjeciaOstatniejPotrawy:
                    _kr.TekstWyswietlany = "10";
                    break;
                case EnumPozycjeRachunku.KtoPrzyjalZamowienie:
                    _kr.TekstWyswietlany = "Alex";
                    break;
                case EnumPozycjeRachunku.NumerStolika:
                    _kr.TekstWyswietlany = "21";
                    break;
                case EnumPozycjeRachunku.NumerZamowienia:
                    _kr.TekstWyswietlany = "1";
                    break;
                case EnumPozycjeRachunku.TypOtwarciaRachunku:
                    // The only case whose sample text is run through
                    // NazwyZTlumaczeniem.NazwaPoTlumaczeniu.
                    _kr.TekstWyswietlany = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Na wynos");
                    break;
                case EnumPozycjeRachunku.WartoscZamowienia:
                    _kr.TekstWyswietlany = "68.99";
                    break;
            }

            return _kr;
        }
        /// <summary>
        /// Writes positions 1 to 12: order number, table number, an empty slot, order value and who
        /// took the order in positions 1, 2, 3, 4 and 5, and Brak in positions 6 to 12. The default
        /// branch cannot be reached while the loop stays within 1 to 12.
        /// </summary>
        private bool StworzNaglowekRachunku()
        {
            for (byte i = 1; i <= 12; i++)
            {
                KonfiguracjaRachunku _kr = new KonfiguracjaRachunku();
                switch (i)
                {
                    case 1:
                        _kr = UtworzDomyslnaWartosc(EnumPozycjeRachunku.NumerZamowienia, i);
                        break;
                    case 2:
                        _kr = UtworzDomyslnaWartosc(EnumPozycjeRachunku.NumerStolika, i);
                        break;
                    case 3:
                        _kr = UtworzDomyslnaWartosc(EnumPozycjeRachunku.Brak, i);
                        break;
                    case 4:
                        _kr = UtworzDomyslnaWartosc(EnumPozycjeRachunku.WartoscZamowienia, i);
                        break;
                    case 5:
                        _kr = UtworzDomyslnaWartosc(EnumPozycjeRachunku.KtoPrzyjalZamowienie, i);
                        break;
                    case 6:
                        _kr = UtworzDomyslnaWartosc(EnumPozycjeRachunku.Brak, i);
                        break;
                    case 7:
                        _kr = UtworzDomyslnaWartosc(EnumPozycjeRachunku.Brak, i);
                        break;
                    case 8:
                        _kr = UtworzDomyslnaWartosc(EnumPozycjeRachunku.Brak, i);
                        break;
                    case 9:
                        _kr = UtworzDomyslnaWartosc(EnumPozycjeRachunku.Brak, i);
                        break;
                    case 10:
                        _kr = UtworzDomyslnaWartosc(EnumPozycjeRachunku.Brak, i);
                        break;
                    case 11:
                        _kr = UtworzDomyslnaWartosc(EnumPozycjeRachunku.Brak, i);
                        break;
                    case 12:
                        _kr = UtworzDomyslnaWartosc(EnumPozycjeRachunku.Brak, i);
                        break;
                    default:
                        _kr = UtworzDomyslnaWartosc(EnumPozycjeRachunku.Brak, i);
                        break;
                }
                // Sets the same position that was already passed to UtworzDomyslnaWartosc, so the
                // storage key always equals the loop counter.
                _kr.PozycjaRachunku = i;
                // Stops at the first failed write and returns false. Positions written before it
                // remain, so the next check sees a non-empty file and does not fill in the rest.
                if (!ZapiszSchematRachunku(_kr))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Parses each stored header position and returns them sorted by position. Any exception
        /// while parsing or sorting is logged and gives an empty list instead of a partial one.
        /// </summary>
        public List<KonfiguracjaRachunku> Lista_SchematRachunku()
        {
            try
            {
                List<KonfiguracjaRachunku> returnList = new List<KonfiguracjaRachunku>();

                var allPreferences = GetAllPreferences(KolekcjaSchematRachunku);
                if (allPreferences == null)
                    return new List<KonfiguracjaRachunku>();
                foreach (var entry in allPreferences)
                {
                    var konfiguracja = KonfiguracjaRachunku.FromStringData(entry.Value);
                    returnList.Add(konfiguracja);
                }


                // Sorting is needed because GetAllPreferences returns entries in map order, not by
                // key.
                return returnList.OrderBy(X => X.PozycjaRachunku).ToList();

            }
            catch (Exception ex)
            {
                Zapisz_LOG(new LOG()
                {
                    Kontent = $"Error reading from SharedPreferences. schemat rachunku"
                }, ex);
            }

            return new List<KonfiguracjaRachunku>();
        }
        #endregion

        #region PUBLICZNE - C3 - KONFIGURACJA LINIJKI RACHUNKU


        /// <summary>
        /// The same check as for the header schema: when the line schema file is empty or cannot be
        /// read, the twelve default line positions are written, and existing positions are never
        /// changed.
        /// </summary>
        private bool CzyIstniejeSchematLinijekRachunku()
        {
            var istniejaceKonfiguracje = GetAllPreferences(KolekcjaSchematLinijekRachunku);
            if (istniejaceKonfiguracje == null)
            {
                return StworzLinijkiRachunku();
            }
            if (istniejaceKonfiguracje.Count() > 0)
                return true;

            return StworzLinijkiRachunku();
        }
        /// <summary>
        /// Rejects a null item and position 0. The position is the storage key, so the same
        /// position saved again replaces the earlier line. A null TekstWyswietlany is stored as
        /// empty text.
        /// </summary>
        public bool ZapiszSchematLinijekRachunku(KonfiguracjaLinijkiRachunku KR)
        {
            if (KR == null || KR.PozycjaLinijki == 0)
                return false;

            if (KR.TekstWyswietlany == null)
                KR.TekstWyswietlany = string.Empty;

            string serializedKonfiguracja = KR.ToStringData();

            return WriteToSharedPreferences(KolekcjaSchematLinijekRachunku, KR.PozycjaLinijki, serializedKonfiguracja);
        }
        /// <summary>
        /// Builds one default receipt line with font size 10 and no text styling. Its text is the
        /// enum name unless the switch below sets sample text; five cases take their text from
        /// NazwyZTlumaczeniem.NazwaPoTlumaczeniu. Also reachable from elsewhere in the assembly
        /// because it is internal.
        /// </summary>
        internal KonfiguracjaLinijkiRachunku StworzDomyslnaLinijkeRachunku(EnumPozycjeLinijekRachunku Rodzaj, byte Pozycja)
        {
            KonfiguracjaLinijkiRachunku _kr = new KonfiguracjaLinijkiRachunku();
            _kr.DefinicjaLinijki = Rodzaj;
            _kr.PozycjaLinijki = Pozycja;
            _kr.TekstWyswietlany = Rodzaj.ToString();
            _kr.CzyKursywa = false;
            _kr.CzyPodkreslenie = false;
            _kr.CzyPogrubienie = false;
            _kr.WielkoscCzcionki = 10;

            switch (_kr.DefinicjaLinijki)
            {
                case EnumPozycjeLinijekRachunku.CenaBrutto:
                    _kr.TekstWyswietlany = "21.99";
                    break;
                case EnumPozycjeLinijekRachunku.CzasWykonania:
                    _kr.TekstWyswietlany = "21";
                    break;
                case EnumPozycjeLinijekRachunku.DataPrzygotowania:
                    _kr.TekstWyswietlany = "12:00";
                    break;
                case EnumPozycjeLinijekRachunku.DataStorna:
                    _kr.TekstWyswietlany = "15:39";
                    break;
                case EnumPozycjeLinijekRachunku.DataZamowienia:
                    _kr.TekstWyswietlany = "15:40";
                    break;
                case EnumPozycjeLinijekRachunku.DLSOPIS:
                    _kr.TekstWyswietlany = "DLS";
                    break;
                case EnumPozycjeLinijekRachunku.DLTOpis:
                    _kr.TekstWyswietlany = "DLT";
                    break;
                case EnumPozycjeLinijekRachunku.Ilosc:
                    _kr.TekstWyswietlany = "2";
                    break;
                case EnumPozycjeLinijekRachunku.IloscTalerzy:
                    _kr.TekstWyswietlany = "3";
                    break;
                case EnumPozycjeLinijekRachunku.InformacjeDlaKuchni:
                    _kr.TekstWyswietlany = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Info. dla kuchni");
                    break;
                case EnumPozycjeLinijekRachunku.JMS:
                    _kr.TekstWyswietlany = "JMS";
                    break;
                case EnumPozycjeLinijekRachunku.KolejnoscPodawania:
                    _kr.TekstWyswietlany = "1";
                    break;
                case EnumPozycjeLinijekRachunku.NaIleDzielonaPizza:
                    _kr.TekstWyswietlany = "8";
                    break;
                case EnumPozycjeLinijekRachunku.NaIleKrojonaPizza:
                    _kr.TekstWyswietlany = "8";
                    break;
                case EnumPozycjeLinijekRachunku.NazwaArtykulu:
                    _kr.TekstWyswietlany = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Pizza Capri");
                    break;
                case EnumPozycjeLinijekRachunku.NazwaReceptury:
                    _kr.TekstWyswietlany = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Capri");
                    break;
                case EnumPozycjeLinijekRachunku.NazwiskoImie:
                    _kr.TekstWyswietlany = "Alex";
                    break;
                case EnumPozycjeLinijekRachunku.NumerGoscia:
                    _kr.TekstWyswietlany = "369";
                    break;
                case EnumPozycjeLinijekRachunku.NumerPozycji:
                    _kr.TekstWyswietlany = "12";
                    break;
                case EnumPozycjeLinijekRachunku.Opis:
                    _kr.TekstWyswietlany = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Opis storna");
                    break;
                case EnumPozycjeLinijekRachunku.Rozmiar:
                    _kr.TekstWyswietlany = "XL";
                    break;
                case EnumPozycjeLinijekRachunku.Wartosc:
                    _kr.TekstWyswietlany = "45.2";
                    break;
                case EnumPozycjeLinijekRachunku.Zawartosc:
                    _kr.TekstWyswietlany = "1.5";
                    break;
            }
            return _kr;
        }
        /// <summary>
        /// Writes line positions 1 to 12: article name, size, quantity and value in positions 1 to
        /// 4, and Brak in 5 to 12. Each loop value matches a case, so _kr is always replaced. Like
        /// the header version, it stops at the first failed write and keeps the positions already
        /// written.
        /// </summary>
        private bool StworzLinijkiRachunku()
        {
            for (byte i = 1; i <= 12; i++)
            {
                KonfiguracjaLinijkiRachunku _kr = new KonfiguracjaLinijkiRachunku();
                switch (i)
                {
                    case 1:
                        _kr = StworzDomyslnaLinijkeRachunku(EnumPozycjeLinijekRachunku.NazwaArtykulu, i);
                        break;
                    case 2:
                        _kr = StworzDomyslnaLinijkeRachunku(EnumPozycjeLinijekRachunku.Rozmiar, i);
                        break;
                    case 3:
                        _kr = StworzDomyslnaLinijkeRachunku(EnumPozycjeLinijekRachunku.Ilosc, i);
                        break;
                    case 4:
                        _kr = StworzDomyslnaLinijkeRachunku(EnumPozycjeLinijekRachunku.Wartosc, i);
                        break;
                    case 5:
                        _kr = StworzDomyslnaLinijkeRachunku(EnumPozycjeLinijekRachunku.Brak, i);
                        break;
                    case 6:
                        _kr = StworzDomyslnaLinijkeRachunku(EnumPozycjeLinijekRachunku.Brak, i);
                        break;
                    case 7:
                        _kr = StworzDomyslnaLinijkeRachunku(EnumPozycjeLinijekRachunku.Brak, i);
                        break;
                    case 8:
                        _kr = StworzDomyslnaLinijkeRachunku(EnumPozycjeLinijekRachunku.Brak, i);
                        break;
                    case 9:
                        _kr = StworzDomyslnaLinijkeRachunku(EnumPozycjeLinijekRachunku.Brak, i);
                        break;
                    case 10:
                        _kr = StworzDomyslnaLinijkeRachunku(EnumPozycjeLinijekRachunku.Brak, i);
                        break;
                    case 11:
                        _kr = StworzDomyslnaLinijkeRachunku(EnumPozycjeLinijekRachunku.Brak, i);
                        break;
                    case 12:
                        _kr = StworzDomyslnaLinijkeRachunku(EnumPozycjeLinijekRachunku.Brak, i);
                        break;
                }
                _kr.PozycjaLinijki = i;
                if (!ZapiszSchematLinijekRachunku(_kr))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Parses each stored line position, drops entries that FromStringData returns as null, and
        /// sorts by position. This reader has no try/catch, so an exception from parsing reaches
        /// the caller; only a failed file read is turned into an empty list.
        /// </summary>
        public List<KonfiguracjaLinijkiRachunku> Lista_SchematLinijekRachunku()
        {
            List<KonfiguracjaLinijkiRachunku> returnList = new List<KonfiguracjaLinijkiRachunku>();

            var allPreferences = GetAllPreferences(KolekcjaSchematLinijekRachunku);
            if (allPreferences == null)
                return new List<KonfiguracjaLinijkiRachunku>();

            foreach (var entry in allPreferences)
            {
                var konfiguracja = KonfiguracjaLinijkiRachunku.FromStringData(entry.Value);
                if (konfiguracja != null)
                {
                    returnList.Add(konfiguracja);
                }
            }

            return returnList.OrderBy(x => x.PozycjaLinijki).ToList();
        }
        #endregion

        #region PUBLICZNE - WCZYTANIE KONFIGURACJI

        /// <summary>
        /// Imports only the items whose Kolekcja is 1, as configuration lines. Because
        /// CzyIstniejeLinijka is used, an imported value is stored only when that line is absent,
        /// so existing settings win. Dane must not be null. Returns true whatever was written.
        /// </summary>
        public bool WczytajKonfiguracje(List<DaneKonfiguracjiDoZapisuDoSQL> Dane)
        {
            foreach (var item in Dane.Where(X => X.Kolekcja == 1))
            {
                // Enum.TryParse accepts a member name such as "Jezyk" and also a numeric string.
                // Items whose Parametry do not parse are skipped without notice.
                if (Enum.TryParse(item.Parametry, out EnumDefinicjaLinijkiKonfiguracji _lin))
                {
                    CzyIstniejeLinijka(_lin, item.Wartosc);
                }
            }
            return true;
        }

        /// <summary>
        /// Startup sequence: write defaults for missing configuration lines, make sure both receipt
        /// schemas exist, then reload the cache and copy every setting into Biezace. The order
        /// matters, because the seeding step makes sure most of the lines read below exist before
        /// they are converted.
        /// </summary>
        public bool KonfiguracjaNaStart()
        {
            // Each call writes its default only when that key is absent, so values saved by the
            // user or by an import are never overwritten here.
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.MotywAplikacji, ((byte)EnumMotywyAplikacji.CiemnyMotyw).ToString());
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.Jezyk, "PL");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.RodzajSystemu, "ZALTAREN");
            // Sizes are stored as text, for example "12", and parsed back with int.TryParse
            // further down.
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.WielkoscCzcionki, 12.ToString());
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.WielkoscCzcionkiSkladnikow, 12.ToString());
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyKursywaSkladnikow, "false");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyPogrubioneSkladniki, "false");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.StylCzcionki, EnumCzcionki.Arial.ToString());
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.CyklZyciaRachunku, "3,9");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyMozeUsuwac, "false");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyZmianaTypowOperacjiPoKolei, "false");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyPokazywacTylkoZmienione, "false");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyPokazywacZawartoscSkladnika, "false");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.WielkoscRachunku, 8.ToString());
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.WielkoscMenuDolnego, 5.ToString());
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.SekundyDoOdswierzeniaRachunkow, 0.ToString());
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.IloscMiejscPoPrzecinku, 2.ToString());
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.PoIluMinutachDrugiKolorRachunku, 0.ToString());
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.PoIluMinutachTrzeciKolorRachunku, 0.ToString());
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.RodzajWagi, NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Brak"));
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.DomyslnyKolorRachunku, "#c0e43c");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.DrugiKolorRachunku, "#fffc3c");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.TrzeciKolorRachunku, "#ff542c");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.KolorPodkresleniaLinijki, "#b8c4dc");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.PoJakimCzasieLinijkaJakoDobonowana, 1.ToString());
            // The colour mode is stored as the byte value of the enum, which the switch on the
            // read value further down maps back to EnumPoCzymZmieniamyRachunki.
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.JakZmieniamyKolorRachunkow, ((byte)EnumPoCzymZmieniamyRachunki.StalyKolorRachunkow).ToString());
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyPokazywacPinezke, "false");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyPokazywacZegar, "false");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.CzySumaLinijekBezDzieleniaNaKolejnosc, "false");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.KtoryDzwiek, 1.ToString());
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyWyswietlacGarmazerke, "false");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyNoweRachunkiZLewej, "false");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyZaznaczacCalaKolejnosc, "false");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyLiczycRachunki, "false");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyPotwierdzenieZatwierdzenia, "false");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyNowySposobPobieraniaDanych, "false");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyWylaczycDzwiek, "false");

            // An empty string still counts as a stored line, so later startups do not seed it
            // again. An empty printer name leaves Biezace.CzyDrukowac false below.
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.WybranaDrukarka, string.Empty);
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.FooterDruku, string.Empty);
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyDrukowacWifi, "false");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.CzyWysylacWiadomoscDoKelnera, "false");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.TOR_CzyInne, "true");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.TOR_CzyNaStolik, "true");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.TOR_CzyNaWynos, "true");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.TOR_CzyZDostawa, "true");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.PrinterFontSize_Czas, string.Empty);
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.PrinterFontSize_TypOtwarciaRachunku, string.Empty);
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.PrinterFontSize_NumerZamowienia, string.Empty);
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.PrinterFontSize_Opis, string.Empty);
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.PrinterFontSize_NazwaNumerStolika, string.Empty);
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.PrinterFontSize_KtoPrzyjalZamowienie, string.Empty);
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.PrinterFontSize_Linijki, string.Empty);
            // These four keys were already seeded with "true" a few lines above.
            // CzyIstniejeLinijka only writes absent keys, so these calls leave the earlier values
            // in place unless the first write failed.
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.TOR_CzyNaStolik, "false");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.TOR_CzyNaWynos, "false");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.TOR_CzyZDostawa, "false");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.TOR_CzyInne, "false");
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.RodzajRobota, 0.ToString());
            CzyIstniejeLinijka(EnumDefinicjaLinijkiKonfiguracji.ParametryRobota, string.Empty);

            // Results are ignored. A failed schema write leaves the file partly or fully empty,
            // and the schema readers then return fewer positions.
            CzyIstniejeSchematRachunku();
            CzyIstniejeSchematLinijekRachunku();


            // Reading ListaKonfiguracjaOgolnej here loads the cache before the lock is taken, and
            // that list object becomes the lock. NadpiszMotyw locks the same object on the
            // Singleton, so the two updates of Biezace do not overlap.
            lock (ListaKonfiguracjaOgolnej)
            {
                Biezace.WyczyscListyKonfiguracji();

                #region Wielkość czcionki
                // The seeded "12" gives 12. A missing line, unreadable text or a value of 0 or
                // less falls back to 14.
                var _wielkoscNaglowka = PobierzLinijkeKonfiguracji<int>(EnumDefinicjaLinijkiKonfiguracji.WielkoscCzcionki);

                if (_wielkoscNaglowka <= 0)
                    _wielkoscNaglowka = 14;

                Biezace.WielkoscCzcionki = _wielkoscNaglowka;
                #endregion


                #region Wielkosc czcionki skladnikow
                int _wielkoscCzcionkiSkladnikow = 0;
                _wielkoscCzcionkiSkladnikow = PobierzLinijkeKonfiguracji<int>(EnumDefinicjaLinijkiKonfiguracji.WielkoscCzcionkiSkladnikow);

                if (_wielkoscCzcionkiSkladnikow <= 0)
                    _wielkoscCzcionkiSkladnikow = 14;

                Biezace.WielkoscCzcionkiSkladnikow = _wielkoscCzcionkiSkladnikow;
                #endregion

                #region Motyw programu.
                int _kolor = 0;
                _kolor = PobierzLinijkeKonfiguracji<int>(EnumDefinicjaLinijkiKonfiguracji.MotywAplikacji);
                // The stored byte text is parsed as int and cast through byte to the theme enum; 0
                // or unreadable text selects CiemnyMotyw.
                if (_kolor <= 0)
                    Biezace.AktualnyMotyw = EnumMotywyAplikacji.CiemnyMotyw;
                else Biezace.AktualnyMotyw = (EnumMotywyAplikacji)(byte)_kolor;
                #endregion

                #region Jezyk programu

                // Only "PL", "AR" and "EN" are recognised, with exact case. Empty, missing or any
                // other text selects PL.
                var _wybranyJezyk = PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.Jezyk);
                if (string.IsNullOrEmpty(_wybranyJezyk))
                    Biezace.WybranyJezyk = EnumJezyk.PL;
                else
                {
                    switch (_wybranyJezyk)
                    {
                        case "PL":
                            {
                                Biezace.WybranyJezyk = EnumJezyk.PL;
                                break;
                            }
                        case "AR":
                            {
                                Biezace.WybranyJezyk = EnumJezyk.AR;
                                break;
                            }
                        case "EN":
                            {
                                Biezace.WybranyJezyk = EnumJezyk.EN;
                                break;
                            }
                        default:
                            {
                                Biezace.WybranyJezyk = EnumJezyk.PL;
                                break;
                            }
                    }
                }
                #endregion

                #region Wybrana Czcionka

                var _wybranaCzcionka = PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.StylCzcionki);
                // Matched against the exact enum member names, so text saved with
                // EnumCzcionki.X.ToString() maps back. Anything else, including a missing line,
                // selects Arial.
                switch (_wybranaCzcionka)
                {
                    case "Arial":
                        Biezace.BiezacaCzcionka = EnumCzcionki.Arial;
                        break;
                    case "Archivo_Black":
                        Biezace.BiezacaCzcionka = EnumCzcionki.Archivo_Black;
                        break;
                    case "Alex":
                        Biezace.BiezacaCzcionka = EnumCzcionki.Alex;
                        break;
                    case "Open_Sans":
                        Biezace.BiezacaCzcionka = EnumCzcionki.Open_Sans;
                        break;
                    default:
                        Biezace.BiezacaCzcionka = EnumCzcionki.Arial;
                        break;
                }
                #endregion

                #region Rodzaj wag

                var _rodzajWagi = PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.RodzajWagi);
                // The translated "Brak" and empty text both mean no scale, and Biezace.RodzajWagi
                // is then not set. Other text is upper-cased before matching, so "radwag" selects
                // RADWAG. Text matching no case also leaves Biezace.RodzajWagi unchanged.
                if (_rodzajWagi != NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Brak") && _rodzajWagi != string.Empty)
                {
                    switch (_rodzajWagi.ToUpper())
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
                        case "RĘCZNIE":
                            Biezace.RodzajWagi = EnumRodzajWagi.Recznie;
                            break;
                    }
                }
                #endregion

                #region Cykl zycia rachunku
                // Passed on as stored text without parsing or checking here.
                Biezace.KonfiguracjaTypowLinijek = PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.CyklZyciaRachunku);
                #endregion

                #region Czy kelner moze usuwac z zamówienia
                // Each of these flags is seeded as "false" above, so the switch is off until
                // another value is stored; a missing or unreadable line also gives false.
                Biezace.CzyMozeUsuwac = PobierzLinijkeKonfiguracji<bool>(EnumDefinicjaLinijkiKonfiguracji.CzyMozeUsuwac);
                #endregion

                #region Czy mozna posuwac w kolejności nie po kolei
                Biezace.CzyZmianaTypowOperacjiPoKolei = PobierzLinijkeKonfiguracji<bool>(EnumDefinicjaLinijkiKonfiguracji.CzyZmianaTypowOperacjiPoKolei);
                #endregion

                #region Wyswietl tylko zmienione pozycje
                Biezace.CzyPokazywacTylkoZmienione = PobierzLinijkeKonfiguracji<bool>(EnumDefinicjaLinijkiKonfiguracji.CzyPokazywacTylkoZmienione);
                #endregion

                #region Wyswietl zawartosc skladnika
                Biezace.CzyPokazywacZawartoscSkladnika = PobierzLinijkeKonfiguracji<bool>(EnumDefinicjaLinijkiKonfiguracji.CzyPokazywacZawartoscSkladnika);
                #endregion

                #region Wyswietl pineze
                Biezace.CzyPokazywacPinezke = PobierzLinijkeKonfiguracji<bool>(EnumDefinicjaLinijkiKonfiguracji.CzyPokazywacPinezke);
                #endregion

                #region Kursywa ustawienia składników w rachunku
                Biezace.CzyKursywaSkladnikow = PobierzLinijkeKonfiguracji<bool>(EnumDefinicjaLinijkiKonfiguracji.CzyKursywaSkladnikow);
                #endregion

                #region Pogrubione ustawienia składników w rachunku
                Biezace.CzyPogrubioneSkladniki = PobierzLinijkeKonfiguracji<bool>(EnumDefinicjaLinijkiKonfiguracji.CzyPogrubioneSkladniki);
                #endregion

                #region Czy pokazywac zegar
                Biezace.CzyPokazywacZegar = PobierzLinijkeKonfiguracji<bool>(EnumDefinicjaLinijkiKonfiguracji.CzyPokazywacZegar);
                #endregion

                #region Czy rachunki bedą nadchodzić z lewej czy z prawej
                Biezace.CzyNoweRachunkiZLewej = PobierzLinijkeKonfiguracji<bool>(EnumDefinicjaLinijkiKonfiguracji.CzyNoweRachunkiZLewej);
                #endregion

                #region Czy zaznaczać całą kolejność
                Biezace.CzyZaznaczacCalaKolejnosc = PobierzLinijkeKonfiguracji<bool>(EnumDefinicjaLinijkiKonfiguracji.CzyZaznaczacCalaKolejnosc);
                #endregion

                #region Czy Liczymy rachunki
                Biezace.CzyLiczycRachunki = PobierzLinijkeKonfiguracji<bool>(EnumDefinicjaLinijkiKonfiguracji.CzyLiczycRachunki);
                #endregion

                #region Czy potwierdzenie po wyszystkich zaznaczeniach
                Biezace.CzyPotwierdzenieZatwierdzenia = PobierzLinijkeKonfiguracji<bool>(EnumDefinicjaLinijkiKonfiguracji.CzyPotwierdzenieZatwierdzenia);
                #endregion

                #region Czy wyłączyć dźwięk
                Biezace.CzyWylaczycDzwiek = PobierzLinijkeKonfiguracji<bool>(EnumDefinicjaLinijkiKonfiguracji.CzyWylaczycDzwiek);
                #endregion

                #region Czy sumy linijek z podziałem na kolejności startery etc. są liczone łącznie.
                Biezace.CzySumaLinijekBezDzieleniaNaKolejnosc = PobierzLinijkeKonfiguracji<bool>(EnumDefinicjaLinijkiKonfiguracji.CzySumaLinijekBezDzieleniaNaKolejnosc);
                #endregion

                #region Czy wysylac wiadomosc do kelnera.

                Biezace.CzyWysylacWiadomoscDoKelnera = PobierzLinijkeKonfiguracji<bool>(EnumDefinicjaLinijkiKonfiguracji.CzyWysylacWiadomoscDoKelnera);
                #endregion

                #region Czy Drukowac po Wifi.
                Biezace.CzyDrukowacWifi = PobierzLinijkeKonfiguracji<bool>(EnumDefinicjaLinijkiKonfiguracji.CzyDrukowacWifi);
                // Printing is on when a printer is saved: SelectPrinter clears the name whenever it turns printing off.
                Biezace.CzyDrukowac = !string.IsNullOrEmpty(PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.WybranaDrukarka));
                #endregion

                #region Czy pokazywać: Inne, NAstolik, NAWynos, ZDostawy.

                // Read here and used at the end of this method to work out CzyPokazywacWszystko.
                Biezace.CzyPokazywacInne = PobierzLinijkeKonfiguracji<bool>(EnumDefinicjaLinijkiKonfiguracji.TOR_CzyInne);
                Biezace.CzyPokazywacNaStolik = PobierzLinijkeKonfiguracji<bool>(EnumDefinicjaLinijkiKonfiguracji.TOR_CzyNaStolik);
                Biezace.CzyPokazywacNaWynos = PobierzLinijkeKonfiguracji<bool>(EnumDefinicjaLinijkiKonfiguracji.TOR_CzyNaWynos);
                Biezace.CzyPokazywacNaDostawe = PobierzLinijkeKonfiguracji<bool>(EnumDefinicjaLinijkiKonfiguracji.TOR_CzyZDostawa);
                #endregion

                #region Czy Wyświetlać Garmażerkę

                // The stored CzyNowySposobPobieraniaDanych line is seeded above but not read; the
                // next assignment sets the flag in all cases.
                Biezace.CzyWyswietlacGarmazerke = PobierzLinijkeKonfiguracji<bool>(EnumDefinicjaLinijkiKonfiguracji.CzyWyswietlacGarmazerke);
                #endregion

                // Musi być tak na stałe pod garmażerkę żeby nie odjeżdżały kolejności
                Biezace.CzyNowySposobPobieraniaDanych = true;

                #region Czy po czasie od pobrania zamówienia, zmieniać kolory rachunków.
                // Values 0 to 4 select the matching mode. Any other number, a missing line or
                // unreadable text selects StalyKolorRachunkow, as does the seeded value.
                var _poIlu = PobierzLinijkeKonfiguracji<int>(EnumDefinicjaLinijkiKonfiguracji.JakZmieniamyKolorRachunkow);
                switch (_poIlu)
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
                #endregion

                #region Wielkosc rachunkow
                // Read as byte, so the seeded "8" gives 8, while text above 255 or unreadable text
                // gives 0.
                Biezace.WielkoscRachunku = PobierzLinijkeKonfiguracji<byte>(EnumDefinicjaLinijkiKonfiguracji.WielkoscRachunku);
                #endregion

                #region Wielkosc menu dolnego

                Biezace.WielkoscMenuDolnego = PobierzLinijkeKonfiguracji<byte>(EnumDefinicjaLinijkiKonfiguracji.WielkoscMenuDolnego);

                // Seeded as "0", so the result is 0 until another value is stored.
                Biezace.SekundyDoOdswierzeniaRachunkow = PobierzLinijkeKonfiguracji<byte>(EnumDefinicjaLinijkiKonfiguracji.SekundyDoOdswierzeniaRachunkow);

                #endregion

                #region Przypisania z Printera.


                // Printer values are plain strings. Lines seeded with string.Empty come back as
                // empty strings, not null.
                Biezace.PrinterName = PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.WybranaDrukarka);
                Biezace.FooterDruku = PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.FooterDruku);
                Biezace.PrinterFontSize_Czas = PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.PrinterFontSize_Czas);
                Biezace.PrinterFontSize_TypOtwarciaRachunku = PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.PrinterFontSize_TypOtwarciaRachunku);
                Biezace.PrinterFontSize_NumerZamowienia = PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.PrinterFontSize_NumerZamowienia);
                Biezace.PrinterFontSize_Opis = PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.PrinterFontSize_Opis);
                Biezace.PrinterFontSize_NazwaNumerStolika = PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.PrinterFontSize_NazwaNumerStolika);
                Biezace.PrinterFontSize_KtoPrzyjalZamowienie = PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.PrinterFontSize_KtoPrzyjalZamowienie);
                Biezace.PrinterFontSize_Linijki = PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.PrinterFontSize_Linijki);

                #endregion

                #region Przypisania Robota Kuchennego

                // Seeded "0" gives 0. The parameters are free text, passed on as stored.
                Biezace.TypRobota = PobierzLinijkeKonfiguracji<int>(EnumDefinicjaLinijkiKonfiguracji.RodzajRobota);
                Biezace.ParametryRobota = PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.ParametryRobota);

                #endregion



                #region Wielkość kolorów rachunku.

                Biezace.CzasDrugiKolorRachunku = PobierzLinijkeKonfiguracji<int>(EnumDefinicjaLinijkiKonfiguracji.PoIluMinutachDrugiKolorRachunku);
                Biezace.CzasTrzeciKolorRachunku = PobierzLinijkeKonfiguracji<int>(EnumDefinicjaLinijkiKonfiguracji.PoIluMinutachTrzeciKolorRachunku);

                #endregion

                #region Wybrany dzwiek
                // KtoryDzwiek is seeded with "1". KtoryDzwiek2 and KtoryDzwiek3 are not seeded in
                // this method, so they read as 0 until some other code stores them.
                Biezace.WybranyDzwiek = PobierzLinijkeKonfiguracji<int>(EnumDefinicjaLinijkiKonfiguracji.KtoryDzwiek);
                Biezace.WybranyDzwiek2 = PobierzLinijkeKonfiguracji<int>(EnumDefinicjaLinijkiKonfiguracji.KtoryDzwiek2);
                Biezace.WybranyDzwiek3 = PobierzLinijkeKonfiguracji<int>(EnumDefinicjaLinijkiKonfiguracji.KtoryDzwiek3);
                #endregion

                #region Po jakim czasie od wydania linijka idzie jako dobonowana

                Biezace.PoJakimCzasieLinijkaJakoDobonowana = PobierzLinijkeKonfiguracji<int>(EnumDefinicjaLinijkiKonfiguracji.PoJakimCzasieLinijkaJakoDobonowana);
                #endregion

                #region Rodzaj systemu

                Biezace.RodzajSystemu = PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.RodzajSystemu);
                #endregion

                #region Wypełnianie zmiennych systemu

                // None of these connection and station lines is seeded in this method. When absent
                // they come back as null, because null is the default for string, so they stay
                // null until a write or an import stores them.
                Biezace.Serwer = PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.Serwer);
                Biezace.BazaDanych = PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.BazaDanych);
                Biezace.User = PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.User);
                Biezace.Haslo = PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.Haslo);
                Biezace.NazwaPSZ = PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.NazwaPSZ);
                Biezace.Nr_Stanowska = PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.NumerStanowiska);
                Biezace.OPR_Skrot = PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.SkrotOperatora);
                Biezace.ParametryPodlaczeniaWagi = PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.ParametryPodlaczeniaWagi);
                Biezace.KonfiguracjaRachunku = PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.KonfiguracjaRachunku);
                #endregion



                #region Ilosc miejsc po przecinku dla wyswietlania kwot

                // Values from 0 to 3 are kept; anything else becomes 2. For example, "5" gives 2,
                // "0" gives 0, and unreadable text parses as 0 and is kept.
                var _ilosc = PobierzLinijkeKonfiguracji<int>(EnumDefinicjaLinijkiKonfiguracji.IloscMiejscPoPrzecinku);
                if (_ilosc < 0 || _ilosc > 3)
                    _ilosc = 2;
                Wyswietlanie.IloscCyfrDziesietnychDlaKwot = (byte)_ilosc;

                #endregion

                // When all four order types are off, or all four are on, CzyPokazywacWszystko is
                // true; any mixed choice makes it false. With the seeded values all four are on,
                // so it is true.
                if (!Biezace.CzyPokazywacNaStolik && !Biezace.CzyPokazywacNaDostawe && !Biezace.CzyPokazywacNaWynos && !Biezace.CzyPokazywacInne)
                {
                    Biezace.CzyPokazywacWszystko = true;
                }
                else if (Biezace.CzyPokazywacNaStolik && Biezace.CzyPokazywacNaDostawe && Biezace.CzyPokazywacNaWynos && Biezace.CzyPokazywacInne)
                {
                    Biezace.CzyPokazywacWszystko = true;
                }
                else Biezace.CzyPokazywacWszystko = false;

                // Runs after every Biezace value above has been assigned, so it sees the values
                // loaded in this pass.
                SelteNex.Pomocnicze.Pomocnicza.KoloryRachunkowDoZmiennych();
                // The result is true whenever the method finishes. Failed seeding or schema writes
                // above do not change it.
                return true;
            }
        }
        #endregion
    }
}
