/*
 * Runs the background refresh of orders. The Singleton getter builds the single instance on first
 * use and starts a background thread running Online_Synchro. That loop waits for configuration,
 * the main screen and the activity, and holds a session slot through KdsSqlLockManager. Every 15 s
 * or more it calls PrzebiegSynchronizujacy, which pulls fresh order data, rebuilds
 * Biezace.Rachunki and reports additions and cancellations so the loop can play sounds. Between
 * passes it sleeps on a ManualResetEvent, which StopWaiting sets to cut the current pause short.
 * Shared order data is read and changed under Biezace.LockRachunki.
 */
using SelteNex.PomocniczeKlasy;
using SelteNex.Pomocnicze;
using Android.Database;
using Android.OS;
using AndroidX.RecyclerView.Widget;

namespace SelteNex
{
    public class Watek
    {
        /// <summary>
        /// Created on the first pass that needs a session, then reused.
        /// </summary>
        KdsSqlLockManager ObiektLockow;
        Thread Online_SynchroThread;
        bool _stopThread;
        /// <summary>
        /// Starts unsignalled. Pauses use WaitOne with a timeout, so setting the event ends the
        /// current pause early.
        /// </summary>
        private ManualResetEvent _waitHandle = new ManualResetEvent(false);
        /// <summary>
        /// MinValue makes the first active pass sync at once; StopWaitingFull resets it to force
        /// the next pass.
        /// </summary>
        private DateTime OstatniaSynchronizacja = DateTime.MinValue;
        /// <summary>
        /// Raises the connection event with the text as the sender; null or empty text is replaced
        /// by "OK".
        /// </summary>
        public void WywolajNawiazaniePolaczeniaZBaza(string tekst)
        {
            if (string.IsNullOrEmpty(tekst)) tekst = "OK";

            NazwiazanoPolaczenieZBaza?.Invoke(tekst, EventArgs.Empty);
        }

        public event EventHandler NazwiazanoPolaczenieZBaza;

        public event EventHandler BrakWolnejSesji;

        #region Singleton
        private static Watek ObslugaWatkow;

        /// <summary>
        /// First access creates the instance and starts its thread. A start failure is only logged,
        /// and the instance is still returned, without a running loop.
        /// </summary>
        public static Watek Singleton
        {
            get
            {
                if (ObslugaWatkow == null)
                {
                    ObslugaWatkow = new Watek();
                    try
                    {
                        ObslugaWatkow.Online_SynchroThread = new Thread(ObslugaWatkow.Online_Synchro) { Name = "Online_Synchro", IsBackground = true, Priority = ThreadPriority.Normal };
                        ObslugaWatkow.Online_SynchroThread.Start();
                    }
                    catch (Exception E)
                    {
                        ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG("Start on_line sychro error", EnumTypLog.Exception), E, "Watek.Singleton");
                    }
                }
                return ObslugaWatkow;
            }
        }
        #endregion

        /// <summary>
        /// Only checks that the server, database and NazwaPSZ settings are set. It returns true
        /// only when none is empty, and it starts nothing.
        /// </summary>
        public bool Start()
        {
            if (string.IsNullOrEmpty(Biezace.Serwer) || string.IsNullOrEmpty(Biezace.BazaDanych) || string.IsNullOrEmpty(Biezace.NazwaPSZ))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Replaces the stored semaphore times with a fresh CzasySemafora and wakes the loop from
        /// its pause.
        /// </summary>
        public void ResetSemafora()
        {
            Biezace.SEM_SemaforyData = new CzasySemafora();
            StopWaiting();
        }

        /// <summary>
        /// Returns true and keeps the new value only when JestPozniej says the server's semaphore
        /// data is later than the stored data.
        /// </summary>
        public bool CzySemafor()
        {
            var nowy_semafor = SQLDostep.fnSEM_Semafory();
            if (nowy_semafor.JestPozniej(Biezace.SEM_SemaforyData))
            {
                Biezace.SEM_SemaforyData = nowy_semafor;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false only when the DSN fetch fails; a failed DSR or DSL fetch still returns
        /// true with all three flags false. The flags come from comparing order and line ID sets
        /// before and after the update. For example, order IDs {1,2} before and {2,3} after give
        /// both added and cancelled as true.
        /// </summary>
        public bool PrzebiegSynchronizujacy(out bool CzyBylyDodaneRachunki, out bool CzyBylyDodanePozycje, out bool CzyBylyStorna)
        {
            CzyBylyDodanePozycje = false;
            CzyBylyDodaneRachunki = false;
            CzyBylyStorna = false;

            List<long> IDLinijekLista;
            List<long> IDRachunkowLista;
            // IDs are snapshotted under the lock before any fetch and serve as the baseline for
            // the comparison at the end.
            lock (Biezace.LockRachunki)
            {
                IDLinijekLista = Biezace.Rachunki.SelectMany(r => r.Linijki).Select(l => l.DSL_ID).Distinct().ToList();
                IDRachunkowLista = Biezace.Rachunki.Select(X => X.DSR_ID).Distinct().ToList();
            }
            // A pass that switches between lines to do and done lines compares two views, not old
            // and new data, so it reports nothing added or cancelled.
            bool TenSamWidok = Biezace.CzyWykonane == Biezace.PoprzedniaWartoscCzyWykonane;


            // Polls every 500 ms while the last click is more recent than
            // SekundyDoOdswierzeniaRachunkow allows. The 40 pauses cap the wait at 20 s, after
            // which the pass goes on anyway.
            int i = 40;
            while (Biezace.OstatnieKlikniecieCzas.AddSeconds(Biezace.SekundyDoOdswierzeniaRachunkow) > DateTime.Now && i > 0)
            {
                Thread.Sleep(500);
                i--;
            }

            var RachunkiListaNaPoczatek = new List<Rachunek>();
            bool CzySaZmianyWDanych = false;
            // The fetches run in order DSN, DSR, DSL, and each later one runs only when the one
            // before it succeeded.
            if (SelteNex.NowePobieranie.BuforRachunkow.Instance.PobierzDSN())
            {
                bool AnyNew_DSR;
                bool ReadAny_DSR;
                if (SelteNex.NowePobieranie.BuforRachunkow.Instance.PobierzDSR(out AnyNew_DSR, out ReadAny_DSR))
                {
                    RachunkiListaNaPoczatek = new List<Rachunek>();
                    bool AnyNew_DSL;
                    bool ReadAny_DSL;
                    if (SelteNex.NowePobieranie.BuforRachunkow.Instance.PobierzDSL(out AnyNew_DSL, out ReadAny_DSL))
                    {
                        // The list is rebuilt only when some DSL or DSR row was read or the view
                        // switch changed. Otherwise CzySaZmianyWDanych stays false and the current
                        // orders are kept.
                        if (ReadAny_DSL || ReadAny_DSR || Biezace.CzyWykonane != Biezace.PoprzedniaWartoscCzyWykonane)
                        {
                            var listaZLinijkami = SelteNex.NowePobieranie.BuforRachunkow.Instance.DSLDoPokazania;
                            // Only orders with at least one line to show are built, so an order
                            // whose lines are all hidden drops out.
                            var DSRIDs = listaZLinijkami.Select(X => X.DSL_DSRID).Distinct().ToList();
                            var ListaDSR = SelteNex.NowePobieranie.BuforRachunkow.Instance.GetListaDSR().Where(X => DSRIDs.Contains(X.DSR_ID)).ToList();
                            DSRIDs = null;

                            foreach (var X in ListaDSR)
                            {
                                var tempRachunek = SelteNex.NowePobieranie.BuforRachunkow.Instance.FromDSRDSL(X, listaZLinijkami);
                                // With CzyPokazywacWszystko every order is kept; otherwise an
                                // order stays when any of its type flags is set together with the
                                // matching display switch.
                                if (Biezace.CzyPokazywacWszystko) RachunkiListaNaPoczatek.Add(tempRachunek);
                                else if (tempRachunek.TOR_CzyInne && Biezace.CzyPokazywacInne ||
                                   tempRachunek.TOR_CzyNaStolik && Biezace.CzyPokazywacNaStolik ||
                                   tempRachunek.TOR_CzyNaWynos && Biezace.CzyPokazywacNaWynos ||
                                   tempRachunek.TOR_CzyZDostawa && Biezace.CzyPokazywacNaDostawe) RachunkiListaNaPoczatek.Add(tempRachunek);
                            }
                            listaZLinijkami = null;
                            CzySaZmianyWDanych = true;
                            // Stored here so the next pass counts as the same view unless the
                            // switch changes again.
                            Biezace.PoprzedniaWartoscCzyWykonane = Biezace.CzyWykonane;
                        }
                    }
                }
                if (CzySaZmianyWDanych)
                {
                    // The new list goes to ZaktualizujRachunki, then the IDs are read again under
                    // the lock to compare with the snapshot.
                    SQLObiekty.ZaktualizujRachunki(RachunkiListaNaPoczatek);

                    List<long> IDLinijek_Koniec;
                    List<long> IDRachunkow_Koniec;
                    lock (Biezace.LockRachunki)
                    {
                        IDLinijek_Koniec = Biezace.Rachunki.SelectMany(r => r.Linijki).Select(l => l.DSL_ID).Distinct().ToList();
                        IDRachunkow_Koniec = Biezace.Rachunki.Select(X => X.DSR_ID).Distinct().ToList();
                    }

                    CzyBylyDodaneRachunki = TenSamWidok && IDRachunkow_Koniec.Except(IDRachunkowLista).Any();
                    CzyBylyDodanePozycje = TenSamWidok && IDLinijek_Koniec.Except(IDLinijekLista).Any();
                    CzyBylyStorna = TenSamWidok && (IDRachunkowLista.Except(IDRachunkow_Koniec).Any() || IDLinijekLista.Except(IDLinijek_Koniec).Any());
                }
                RachunkiListaNaPoczatek = null;
            }
            else
                return false;

            // The main screen is told to refresh after every successful DSN fetch, whether or not
            // any data changed.
            if (Biezace.EkranGlowny != null) Biezace.EkranGlowny.ReakcjaNaAktualizacjeDanych(true);

            return true;
        }

        /// <summary>
        /// Runs until StopThread sets _stopThread. Each branch ends in a timed wait, so the loop
        /// never spins. It waits 5 s while configuration, the screen or the activity is missing or
        /// no session is free, 300 ms while refreshing is blocked, and 500 ms or 2500 ms during
        /// normal work.
        /// </summary>
        public void Online_Synchro()
        {
            var MoznaOdswieżyc = Biezace.MozliweTypyLinijek().Length > 0;
            int licznikCzyszczeniaTabeliLOG = 0;
            DateTime czasOstatniegoPobieraniaDanychPodejscie2 = DateTime.MinValue;
            OstatniaSynchronizacja = DateTime.MinValue;
            DateTime OstatniaZmianaKoloru = DateTime.MinValue;
            var ObslugaKoloru = new KoloryRachunkow();
            while (!_stopThread)
            {
                // Any of the three IDs at zero means configuration is not loaded; a failed read is
                // retried after 5 s.
                if (Biezace.STA_ID == 0 || Biezace.OPR_ID == 0 || Biezace.SSP_ID == 0)
                {
                    if (!Biezace.OdczytKonfiguracji())
                    {
                        ResumeWaiting();
                        _waitHandle.WaitOne(5000);
                        continue;
                    }
                }

                // These branches do not continue, but the else chain skips the work, so the pass
                // ends after the pause.
                if (Biezace.EkranGlowny == null)
                {
                    ResumeWaiting();
                    _waitHandle.WaitOne(5000);
                }
                else if (Pomocnicza.MainActivity == null)
                {
                    ResumeWaiting();
                    _waitHandle.WaitOne(5000);
                }
                else if (Biezace.CzyBlokadaOdswiezania)
                {
                    ResumeWaiting();
                    _waitHandle.WaitOne(300);
                }
                else
                {

                    if (!Biezace.CzyAktywnaSesja)
                    {
                        if (ObiektLockow == null)
                        {
                            ObiektLockow = new KdsSqlLockManager(SQLDostep.connectionString, Biezace.IloscKDS, "KDS", "dbo.spBlokadaZaloz");
                        }

                        // Retried on every pass until a slot is obtained; once the flag is set, it
                        // is not rechecked here.
                        Biezace.CzyAktywnaSesja = ObiektLockow.Start();
                    }

                    // Without a slot, the shown orders are cleared and BrakWolnejSesji is raised
                    // every 5 s until a slot frees up.
                    if (!Biezace.CzyAktywnaSesja)
                    {
                        lock (Biezace.LockRachunki)
                        {
                            Biezace.Rachunki.Clear();
                        }
                        BrakWolnejSesji?.Invoke(this, EventArgs.Empty);

                        ResumeWaiting();
                        _waitHandle.WaitOne(5000);
                        continue;
                    }

                    if (Biezace.CzyNowySposobPobieraniaDanych)
                    {
                        // Full buffer reload at most every 1200 s (20 min). The time is stored
                        // only on success, so a failed reload is retried on the next pass.
                        if (DateTime.Now.Subtract(czasOstatniegoPobieraniaDanychPodejscie2).TotalSeconds > 1200)
                        {
                            if (SelteNex.NowePobieranie.BuforRachunkow.Instance.Synchro())
                            {
                                czasOstatniegoPobieraniaDanychPodejscie2 = DateTime.Now;
                            }
                        }
                    }

                    // Counts from the last successful pass only; a failed pass leaves the time
                    // unchanged, so it is retried after the 500 ms pause.
                    if (DateTime.Now.Subtract(OstatniaSynchronizacja).TotalSeconds > 15 && Biezace.CzyAktywnaSesja)
                    {
                        if (PrzebiegSynchronizujacy(out bool BylyDodaneRachunki, out bool BylyDodanePozycje, out bool CzyBylyStorna))
                        {
                            if (!Biezace.CzyWylaczycDzwiek)
                            {
                                // New orders take priority over new lines for the first sound. The
                                // cancellation sound is checked separately, so two sounds can play
                                // in one pass.
                                if (BylyDodaneRachunki)
                                    Dzwiek.Singleton.OdtworzDzwiek(Biezace.WybranyDzwiek);
                                else if (BylyDodanePozycje)
                                    Dzwiek.Singleton.OdtworzDzwiek(Biezace.WybranyDzwiek2);

                                if (CzyBylyStorna)
                                    Dzwiek.Singleton.OdtworzDzwiek(Biezace.WybranyDzwiek3);
                            }

                            // Pobranie semaforów

                            if (DateTime.Now.Subtract(OstatniaSynchronizacja).TotalMinutes > 3)
                            {
                                // Checked before OstatniaSynchronizacja is updated, so semaphores
                                // reload when the previous successful pass was more than 3 minutes
                                // ago. This includes the first pass, because the start value is
                                // MinValue.
                                Biezace.SEM_SemaforyData = SQLDostep.fnSEM_Semafory();
                            }

                            OstatniaSynchronizacja = DateTime.Now;
                            // Resetting the colour timer here postpones the recolouring below by
                            // another 50 s after each successful pass.
                            OstatniaZmianaKoloru = OstatniaSynchronizacja;
                        }
                        ResumeWaiting();
                        _waitHandle.WaitOne(500);
                    }
                    else
                    {
                        ResumeWaiting();
                        _waitHandle.WaitOne(2500);
                    }

                    // Recolours orders by age every 50 s when no sync has reset the timer, under
                    // LockRachunki.
                    if (DateTime.Now.Subtract(OstatniaZmianaKoloru).TotalSeconds > 50)
                    {
                        lock (Biezace.LockRachunki)
                            foreach (var rachunek in Biezace.Rachunki)
                            {
                                ObslugaKoloru.UstawKolorRachunkuFull(rachunek);
                            }
                        OstatniaZmianaKoloru = DateTime.Now;
                    }

                    // Counts active passes only; on the thousandth pass the counter resets and the
                    // old log entries are deleted.
                    licznikCzyszczeniaTabeliLOG++;
                    if (licznikCzyszczeniaTabeliLOG > 999)
                    {
                        licznikCzyszczeniaTabeliLOG = 0;
                        ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Usun_LOGIOstanie7Dni();
                    }
                }
            }
        }

        public void StopWaiting()
        {
            _waitHandle.Set();
        }
        /// <summary>
        /// Also clears OstatniaSynchronizacja, so the woken loop runs a sync pass at once instead
        /// of waiting out the 15 s.
        /// </summary>
        public void StopWaitingFull()
        {
            _waitHandle.Set();
            OstatniaSynchronizacja = DateTime.MinValue;
        }

        /// <summary>
        /// Called before each pause so that an earlier wake-up signal does not make every later
        /// WaitOne return at once.
        /// </summary>
        public void ResumeWaiting()
        {
            _waitHandle.Reset();
        }

        /// <summary>
        /// The flag is read at the top of the loop, so the thread ends after finishing its current
        /// pass.
        /// </summary>
        public void StopThread()
        {
            _stopThread = true;
            StopWaiting();
        }
    }
}
