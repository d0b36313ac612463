/*
 * Keeps one shared in-memory cache of dictionary tables and of DSR bills with their DSL lines,
 * fills it from SQLDostep queries, and builds Rachunek objects from it for display. Synchro
 * reloads the dictionaries under the shared lock in a fixed order, because later steps read what
 * earlier ones stored: PSZ comes before PXS, and PXS before OPR and the groups. Synchro then
 * applies deletions and rebuilds the map of articles per station. PobierzDSN sets the current DSN
 * ids from the cached group ids, and PobierzDSR and PobierzDSL then read only rows above their
 * timestamp watermarks for those ids. Readers copy state under _stateLock and filter or build on
 * the copies outside it.
 */
#nullable enable
using System.Collections.Concurrent;
using System.Data;

namespace SelteNex.NowePobieranie
{
    public sealed class BuforRachunkow
    {
        /// <summary>
        /// Lazy in its default thread-safe mode runs the private constructor once, so every caller
        /// of Instance shares the same caches and lock.
        /// </summary>
        private static readonly Lazy<BuforRachunkow> _lazy = new(() => new BuforRachunkow());
        public static BuforRachunkow Instance => _lazy.Value;

        /// <summary>
        /// Guards every dictionary, the watermarks, DSNID and _psz. Methods copy what they need
        /// under it, run SQL queries outside it where they can, and merge the results under it
        /// again.
        /// </summary>
        private readonly object _stateLock = new();
        public int LOKID { get; set; }

        private BuforRachunkow() { }

        /// <summary>
        /// Returns false for a null DataSet or one with no tables. Otherwise it returns the first
        /// table, and every loader reads only that table.
        /// </summary>
        private static bool TryGetFirstTable(DataSet ds, out DataTable? table)
        {
            table = null;
            if (ds == null) return false;
            if (ds.Tables == null || ds.Tables.Count == 0) return false;
            table = ds.Tables[0];
            return table != null;
        }

        #region Timestampy
        /// <summary>
        /// Incremental watermarks: each one holds the highest timestamp of the rows in its cache
        /// and is passed to the next query. Dictionaries without a watermark (CTL, PXS, SSP, PSZ)
        /// are reloaded in full on each Synchro.
        /// </summary>
        private long TOR_TS { get; set; }
        private long ART_TS { get; set; }
        private long AXK_TS { get; set; }
        private long KAT_TS { get; set; }
        private long OPR_TS { get; set; }
        private long JEM_TS { get; set; }
        private long DSL_TS { get; set; }
        private long DSR_TS { get; set; }
        /// <summary>
        /// A negative value makes Zastosuj_URE ask SQLDostep.MaxTSUre for a starting point on its
        /// first run, instead of reading deletions from the start.
        /// </summary>
        public long URE_TS { get; set; } = -10000;
        #endregion

        #region Słowniki z danymi
        /// <summary>
        /// Each cache is keyed by its row id. Loaders skip ids of zero or less and overwrite an
        /// existing id, so a re-read row replaces the cached one.
        /// </summary>
        private readonly Dictionary<int, Klasy.TOR> _tor = new();
        private readonly Dictionary<int, Klasy.ART> _art = new();
        private readonly Dictionary<int, Klasy.AXK> _axk = new();
        private readonly Dictionary<int, Klasy.KAT> _kat = new();
        private readonly Dictionary<int, Klasy.JEM> _jem = new();
        private readonly Dictionary<int, Klasy.CTL> _ctl = new();
        private readonly Dictionary<int, Klasy.OPR> _opr = new();
        private readonly Dictionary<int, Klasy.SSP> _ssp = new();
        private readonly Dictionary<int, Klasy.PXS> _pxs = new();
        /// <summary>
        /// Holds the single settings row. Pobierz_PXS reads its PSZ_ID, so it must be loaded first.
        /// </summary>
        private Klasy.PSZ _psz = new();
        private readonly Dictionary<long, Klasy.DSR> _dsr = new();
        private readonly Dictionary<long, Klasy.DSL> _dsl = new();
        /// <summary>
        /// Holds the DSN ids that PobierzDSR and PobierzDSL query for. PobierzDSN replaces its
        /// contents, and it is changed only under _stateLock.
        /// </summary>
        public HashSet<long> DSNID { get; } = new();
        /// <summary>
        /// Filled by Pobierz_SSG_SSP and read by PobierzDSN, which runs one query per group id.
        /// </summary>
        private readonly HashSet<int> _ssgIds = new();
        #endregion

        /// <summary>
        /// Maps an SSP id to the set of article ids whose category that station has in PXS.
        /// ZbudujMapeArtykulowDlaKDS_Snapshot swaps in the whole map at once, so a reader outside
        /// the lock sees either the old map or the new one.
        /// </summary>
        private Dictionary<int, HashSet<int>> _doWybraniaArtykulow = new();

        #region Gettery do udostępniania danych
        /// <summary>
        /// Returns a new list made under the lock, so a caller can enumerate it while the loaders
        /// keep changing the dictionary.
        /// </summary>
        public List<Klasy.DSR> GetListaDSR()
        {
            lock (_stateLock)
            {
                return _dsr.Values.ToList();
            }
        }
        public List<Klasy.DSL> GetListaDSL()
        {
            lock (_stateLock)
            {
                return _dsl.Values.ToList();
            }
        }

        /// <summary>
        /// Fails when the line's SSP has no entry in the map, or when its article is not in that
        /// station's set. A station whose categories have no AXK rows gets an empty set, so none of
        /// its lines pass.
        /// </summary>
        private bool CzyDSLDlaTegoKDS(Klasy.DSL x)
        {
            return _doWybraniaArtykulow.TryGetValue(x.DSL_SSPID, out var set) && set.Contains(x.DSL_ARTID);
        }

        /// <summary>
        /// Builds the list of lines to show. It first picks main lines (no parent) in the current
        /// status range for this station within the time window, then adds component lines, and the
        /// settings flag decides which components. The list is rebuilt on every read.
        /// </summary>
        public List<Klasy.DSL> DSLDoPokazania
        {
            get
            {
                List<Klasy.DSL> dsl;
                Klasy.PSZ psz;
                // Only the list and the PSZ reference are taken under the lock; the filtering
                // below runs on that copy.
                lock (_stateLock)
                {
                    dsl = _dsl.Values.ToList();
                    psz = _psz;
                }
                var teraz = SQLObiekty.Aktualnyczas();
                List<Klasy.DSL> glowneDoPokazania;
                // In done mode a main line needs DSL_DLSID of at least MaksymalnyTypLinijki.
                // Otherwise it needs a value from MinimalnyTypLinijki up to, but not including,
                // MaksymalnyTypLinijki. For example, with Min 2 and Max 5, the values 2, 3 and 4
                // pass and 5 does not.
                if (Biezace.CzyWykonane)
                {
                    glowneDoPokazania = dsl
                        .Where(x =>
                            x.DSL_DSLIDPowiazana == 0
                            && x.DSL_DLSID >= Biezace.MaksymalnyTypLinijki
                            && CzyDSLDlaTegoKDS(x)
                            && (x.DSL_DataZamowienia.Year < 2025 || x.DSL_DataZamowienia.AddMinutes(60) > teraz))
                        .ToList();
                }
                else
                {
                    glowneDoPokazania = dsl
                        .Where(x =>
                            x.DSL_DSLIDPowiazana == 0
                            && x.DSL_DLSID >= Biezace.MinimalnyTypLinijki
                            && x.DSL_DLSID < Biezace.MaksymalnyTypLinijki
                            && CzyDSLDlaTegoKDS(x)
                            && (x.DSL_DataZamowienia.Year < 2025 || x.DSL_DataZamowienia.AddMinutes(60) > teraz))
                        .ToList();
                }
                // With the flag set, components are added only when their parent is among the
                // chosen main lines. Their own station and status are not checked, and neither
                // branch applies the time window to components.
                if (psz.PSZ_CzyRazemZZestawamiWybieracSkladniki)
                {
                    var glowne = glowneDoPokazania.Select(x => x.DSL_ID).ToHashSet();
                    glowneDoPokazania.AddRange(dsl.Where(x => glowne.Contains(x.DSL_DSLIDPowiazana)));      // w zwiazku z rozpisywaniem linijek do osobnych wierszy w checklist
                    return glowneDoPokazania;
                }
                else if (Biezace.CzyWykonane)
                {
                    glowneDoPokazania.AddRange(dsl
                        .Where(x =>
                            x.DSL_DSLIDPowiazana != 0
                            && CzyDSLDlaTegoKDS(x)
                            && !(x.DSL_DLSID < Biezace.MaksymalnyTypLinijki)));      // w zwiazku z rozpisywaniem linijek do osobnych wierszy w checklist
                    return glowneDoPokazania;
                }
                else
                {
                    glowneDoPokazania.AddRange(dsl
                        .Where(x =>
                            x.DSL_DSLIDPowiazana != 0
                            && CzyDSLDlaTegoKDS(x)
                            && x.DSL_DLSID >= Biezace.MinimalnyTypLinijki
                            && x.DSL_DLSID < Biezace.MaksymalnyTypLinijki));      // w zwiazku z rozpisywaniem linijek do osobnych wierszy w checklist
                    return glowneDoPokazania;
                }
            }
        }
        #endregion

        #region Pobieranie danych transakcyjnych
        /// <summary>
        /// Reads DSR rows newer than DSR_TS for the current DSN ids and merges them into _dsr.
        /// czyNowe reports whether any id was not cached before, and czyByloCokolwiek whether any
        /// row came back. When no table comes back it returns false and leaves the cache and
        /// watermark unchanged.
        /// </summary>
        public bool PobierzDSR(out bool czyNowe, out bool czyByloCokolwiek)
        {
            czyNowe = false;
            czyByloCokolwiek = false;
            long ts;
            HashSet<long> dsnCopy;
            lock (_stateLock)
            {
                ts = DSR_TS;
                // The DSN ids are copied under the lock, as for lines, so the query works on a
                // stable set.
                dsnCopy = DSNID.ToHashSet();
            }
            using var ds = SQLDostep.NS_DSR(ts, dsnCopy);
            if (!TryGetFirstTable(ds, out var t) || t == null) return false;
            lock (_stateLock)
            {
                foreach (DataRow r in t.Rows)
                {
                    czyByloCokolwiek = true;
                    var o = Klasy.DSR.FromDataRow(r);
                    if (!_dsr.ContainsKey(o.DSR_ID)) czyNowe = true;
                    _dsr[o.DSR_ID] = o;
                }
                // The watermark is the highest timestamp in the whole cache, not only in this
                // batch. Once the cache is empty it is 0, so the next read starts from the
                // beginning.
                DSR_TS = _dsr.Count == 0 ? 0 : _dsr.Values.Max(x => x.DSR_TS);
            }
            return true;
        }

        /// <summary>
        /// Works the same way as PobierzDSR for lines: the DSN ids and the watermark are copied
        /// under the lock, the query runs outside it, and rows are added or replaced by DSL_ID
        /// under the lock again.
        /// </summary>
        public bool PobierzDSL(out bool czyNowe, out bool czyCokolwiek)
        {
            czyNowe = false;
            czyCokolwiek = false;
            long ts;
            List<long> dsnCopy;
            lock (_stateLock)
            {
                ts = DSL_TS;
                dsnCopy = DSNID.ToList();
            }
            // ODCZYT TYLKO NIETERAZNIEISTNIEJĄCYCH WPISÓW
            using var ds = SQLDostep.NS_DSL(ts, dsnCopy);
            if (!TryGetFirstTable(ds, out var t) || t == null) return false;
            lock (_stateLock)
            {
                // DOPISANIE DO Rachunkow 
                foreach (DataRow r in t.Rows)
                {
                    czyCokolwiek = true;
                    var o = Klasy.DSL.FromDataRow(r);
                    if (!_dsl.ContainsKey(o.DSL_ID)) czyNowe = true;
                    _dsl[o.DSL_ID] = o;
                }
                DSL_TS = _dsl.Count == 0 ? 0 : _dsl.Values.Max(x => x.DSL_Timestamp);      //tutaj jeszcze jest stary DSL - z wykonanych i w toku
            }
            return true;
        }
        #endregion

        #region Pobieranie danych z DSNu, jakie są aktualnie
        /// <summary>
        /// Returns true only when at least one DSN id is current. A caller would call it before
        /// PobierzDSR and PobierzDSL so that they query the current set and see any watermark
        /// reset.
        /// </summary>
        public bool PobierzDSN()
        {
            List<int> ssgIdsCopy;
            HashSet<long> lastCache;
            lock (_stateLock)
            {
                ssgIdsCopy = _ssgIds.ToList();
                lastCache = DSNID.ToHashSet();
            }
            // The per-group queries fill a new set, which replaces DSNID at once below, so other
            // threads never see a partial set.
            HashSet<long> noweDsn = new();
            // ODCZYT TYLKO NIETERAZNIEISTNIEJĄCYCH WPISÓW
            foreach (var id in ssgIdsCopy)
            {
                // Only positive results are kept. Several groups that report the same DSN add just
                // one id to the set.
                long v = SQLDostep.NS_DSNDlaSSG(id);
                if (v > 0)
                {
                    noweDsn.Add(v);
                }
            }
            bool doOdczytu;
            lock (_stateLock)
            {
                DSNID.Clear();
                DSNID.UnionWith(noweDsn);
                doOdczytu = DSNID.Count > 0;
                // A DSN new to the set (a new shift, or one back after a failed read that pruned its
                // rows) may hold rows under the watermarks, so bills and lines are read from the start.
                if (noweDsn.Except(lastCache).Any())
                {
                    DSR_TS = 0;
                    DSL_TS = 0;
                }
            }
            // When a DSN id disappears, its bills are removed, and then every line whose bill is
            // no longer cached is removed too. For example, with lastCache {5, 6} and noweDsn {6},
            // the bills of DSN 5 and their lines go. Lines whose bill has not been read yet are
            // dropped in the same pass.
            if (lastCache.Except(noweDsn).Any())
            {
                lock (_stateLock)
                {
                    foreach (var key in _dsr.Values.Where(x => !noweDsn.Contains(x.DSR_DSNID)).Select(x => x.DSR_ID).ToList())
                        _dsr.Remove(key);
                    var allowedDsr = _dsr.Keys.ToHashSet();
                    foreach (var key in _dsl.Values.Where(x => !allowedDsr.Contains(x.DSL_DSRID)).Select(x => x.DSL_ID).ToList())
                        _dsl.Remove(key);
                }
            }
            return doOdczytu;
        }
        #endregion

        #region Pobieranie słownika
        /// <summary>
        /// Holds _stateLock for all the queries, so other locked readers wait until it finishes. It
        /// stops at the first step that fails, which keeps the steps already applied and skips the
        /// map rebuild.
        /// </summary>
        public bool Synchro()
        {
            lock (_stateLock)
            {
                if (!Pobierz_ART()) return false;
                if (!Pobierz_TOR()) return false;
                if (!Pobierz_AXK()) return false;
                if (!Pobierz_KAT()) return false;
                if (!Pobierz_JEM()) return false;
                if (!Pobierz_PSZ()) return false;
                if (!Pobierz_PXS()) return false;
                if (!Pobierz_OPR()) return false;
                if (!Pobierz_SSG_SSP()) return false;
                if (!Pobierz_CTL()) return false;
                // Deletions are applied after the loads in the same pass, so a row that was loaded
                // and then deleted does not stay in the cache.
                if (!Zastosuj_URE()) return false;
                // Runs last because it needs the final _axk and _pxs.
                ZbudujMapeArtykulowDlaKDS_Snapshot();
                return true;
            }
        }

        /// <summary>
        /// Adds or updates articles newer than ART_TS. The loaders for TOR, AXK, KAT, JEM and OPR
        /// below follow the same pattern with their own watermarks.
        /// </summary>
        private bool Pobierz_ART()
        {
            using var ds = SQLDostep.NS_ART(ART_TS);
            if (!TryGetFirstTable(ds, out var t) || t == null) return false;
            foreach (DataRow r in t.Rows)
            {
                var a = Klasy.ART.FromDataRow(r);
                if (a.ART_ID <= 0) continue;
                _art[a.ART_ID] = a;
            }
            ART_TS = _art.Count == 0 ? 0 : _art.Values.Max(x => x.ART_Timestamp);
            return true;
        }

        private bool Pobierz_TOR()
        {
            using var ds = SQLDostep.NS_TOR(TOR_TS);
            if (!TryGetFirstTable(ds, out var t) || t == null) return false;
            foreach (DataRow r in t.Rows)
            {
                var o = Klasy.TOR.FromDataRow(r);
                if (o.TOR_ID <= 0) continue;
                _tor[o.TOR_ID] = o;
            }
            TOR_TS = _tor.Count == 0 ? 0 : _tor.Values.Max(x => x.TOR_TS);
            return true;
        }

        private bool Pobierz_AXK()
        {
            using var ds = SQLDostep.NS_AXK(AXK_TS);
            if (!TryGetFirstTable(ds, out var t) || t == null) return false;
            foreach (DataRow r in t.Rows)
            {
                var o = Klasy.AXK.FromDataRow(r);
                if (o.AXK_ID <= 0) continue;
                _axk[o.AXK_ID] = o;
            }
            AXK_TS = _axk.Count == 0 ? 0 : _axk.Values.Max(x => x.AXK_TS);
            return true;
        }

        private bool Pobierz_KAT()
        {
            using var ds = SQLDostep.NS_KAT(KAT_TS);
            if (!TryGetFirstTable(ds, out var t) || t == null) return false;
            foreach (DataRow r in t.Rows)
            {
                var o = Klasy.KAT.FromDataRow(r);
                if (o.KAT_ID <= 0) continue;
                _kat[o.KAT_ID] = o;
            }
            KAT_TS = _kat.Count == 0 ? 0 : _kat.Values.Max(x => x.KAT_Timestamp);
            return true;
        }

        private bool Pobierz_JEM()
        {
            using var ds = SQLDostep.NS_JEM(JEM_TS);
            if (!TryGetFirstTable(ds, out var t) || t == null) return false;
            foreach (DataRow r in t.Rows)
            {
                var o = Klasy.JEM.FromDataRow(r);
                if (o.JEM_ID <= 0) continue;
                _jem[o.JEM_ID] = o;
            }
            JEM_TS = _jem.Count == 0 ? 0 : _jem.Values.Max(x => x.JEM_Timestamp);
            return true;
        }

        /// <summary>
        /// Only the first row is used. Zero rows returns false and keeps the previous _psz.
        /// </summary>
        private bool Pobierz_PSZ()
        {
            using var ds = SQLDostep.NS_PSZ(string.Empty);
            if (!TryGetFirstTable(ds, out var t) || t == null) return false;
            if (t.Rows.Count == 0) return false;
            _psz = Klasy.PSZ.FromDataRow(t.Rows[0]);
            return true;
        }

        /// <summary>
        /// Clears and reloads in full for the current PSZ_ID. An empty result returns false, which
        /// stops Synchro before OPR, groups and the map are loaded.
        /// </summary>
        private bool Pobierz_PXS()
        {
            using var ds = SQLDostep.NS_PXS(_psz.PSZ_ID);
            if (!TryGetFirstTable(ds, out var t) || t == null) return false;
            _pxs.Clear();
            foreach (DataRow r in t.Rows)
            {
                var o = Klasy.PXS.FromDataRow(r);
                if (o.PXS_ID <= 0) continue;
                _pxs[o.PXS_ID] = o;
            }
            return _pxs.Count > 0;
        }

        private bool Pobierz_OPR()
        {
            // The OPR query gets the highest station id in PXS. When there are no PXS rows, or the
            // highest id is zero or less, the step fails without querying.
            int maxSSP = _pxs.Count == 0 ? 0 : _pxs.Values.Max(x => x.PXS_SSPID);
            if (maxSSP <= 0) return false;
            using var ds = SQLDostep.NS_OPR(maxSSP, OPR_TS);
            if (!TryGetFirstTable(ds, out var t) || t == null) return false;
            foreach (DataRow r in t.Rows)
            {
                var o = Klasy.OPR.FromDataRow(r);
                if (o.OPR_ID <= 0) continue;
                _opr[o.OPR_ID] = o;
            }
            OPR_TS = _opr.Count == 0 ? 0 : _opr.Values.Max(x => x.OPR_Timestamp);
            return true;
        }

        /// <summary>
        /// Makes two queries for the distinct station ids in PXS. The first fills the group ids
        /// used by PobierzDSN, and the second fills the station rows. _ssgIds is cleared only after
        /// the first query returns a table, so a failed first query keeps the old ids. A failed
        /// second query still leaves the new ids in place.
        /// </summary>
        private bool Pobierz_SSG_SSP()
        {
            var sspIds = _pxs.Values.Select(x => x.PXS_SSPID).Distinct().ToList();
            if (sspIds.Count == 0) return false;
            using (var ds = SQLDostep.NS_SSG(sspIds))
            {
                if (!TryGetFirstTable(ds, out var t) || t == null) return false;
                _ssgIds.Clear();
                foreach (DataRow r in t.Rows)
                {
                    int ssgId = Klasy.WalkaZNullami.Int2Int(r["SSP_SSGID"]);
                    if (ssgId <= 0) continue;
                    _ssgIds.Add(ssgId);
                }
            }

            using (var ds = SQLDostep.NS_SSGFull(sspIds))
            {
                if (!TryGetFirstTable(ds, out var t) || t == null) return false;
                _ssp.Clear();
                foreach (DataRow r in t.Rows)
                {
                    var o = Klasy.SSP.FromDataRow(r);
                    if (o.SSP_ID <= 0) continue;
                    _ssp[o.SSP_ID] = o;
                }
            }
            return true;
        }

        /// <summary>
        /// Reloads all CTL rows without a watermark. FromDSRDSL uses them as the Rozmiar names of
        /// lines.
        /// </summary>
        private bool Pobierz_CTL()
        {
            using var ds = SQLDostep.NS_CTL();
            if (!TryGetFirstTable(ds, out var t) || t == null) return false;
            _ctl.Clear();
            foreach (DataRow r in t.Rows)
            {
                var o = Klasy.CTL.FromDataRow(r);
                if (o.CTL_ID <= 0) continue;
                _ctl[o.CTL_ID] = o;
            }
            return true;
        }

        /// <summary>
        /// Reads deletion records newer than URE_TS and removes the named ids from the matching
        /// caches. It raises URE_TS to the highest record seen. Table names it does not handle are
        /// skipped, and the watermarks of the other caches are not lowered.
        /// </summary>
        private bool Zastosuj_URE()
        {
            if (URE_TS < 0)
                URE_TS = SQLDostep.MaxTSUre();
            using var ds = SQLDostep.NS_URE(URE_TS);
            if (!TryGetFirstTable(ds, out var t) || t == null) return false;
            foreach (DataRow r in t.Rows)
            {
                var o = Klasy.URE.FromDataRow(r);
                if (o.URE_TS > URE_TS)
                    URE_TS = o.URE_TS;
                switch (o.URE_TabelaNazwa)
                {
                    case "ART": _art.Remove((int)o.URE_TabelaID); break;
                    case "TOR": _tor.Remove((int)o.URE_TabelaID); break;
                    case "AXK": _axk.Remove((int)o.URE_TabelaID); break;
                    case "KAT": _kat.Remove((int)o.URE_TabelaID); break;
                    case "JEM": _jem.Remove((int)o.URE_TabelaID); break;
                    case "OPR": _opr.Remove((int)o.URE_TabelaID); break;
                }
            }
            return true;
        }
        #endregion

        /// <summary>
        /// For each PXS row, it adds every article that AXK puts in that row's category to the set
        /// for its station. For example, PXS (station 3, category 10) and AXK rows (10, 100) and
        /// (10, 101) give {3: {100, 101}}. A station is added even when its category has no
        /// articles.
        /// </summary>
        private void ZbudujMapeArtykulowDlaKDS_Snapshot()
        {
            var nowy = new Dictionary<int, HashSet<int>>();
            var artyPoKategoriach = _axk.Values.GroupBy(x => x.AXK_KATID).ToDictionary(g => g.Key, g => g.Select(v => v.AXK_ARTID).Distinct().ToList());
            foreach (var pxs in _pxs.Values)
            {
                if (!nowy.TryGetValue(pxs.PXS_SSPID, out var set))
                {
                    set = new HashSet<int>();
                    nowy[pxs.PXS_SSPID] = set;
                }
                if (artyPoKategoriach.TryGetValue(pxs.PXS_KATID, out var arty))
                {
                    foreach (var a in arty)
                        set.Add(a);
                }
            }
            Interlocked.Exchange(ref _doWybraniaArtykulow, nowy); // atomowa podmiana „krzyżówki”
        }

        /// <summary>
        /// Builds a Rachunek for one bill from copies of the dictionaries taken under the lock. A
        /// missing TOR, table, OPR, CTL or SSP falls back to a new default object, but a main line
        /// or component whose article is not cached is dropped.
        /// </summary>
        public Rachunek FromDSRDSL(Klasy.DSR n, List<Klasy.DSL> l)
        {
            if (n == null) throw new ArgumentNullException(nameof(n));
            if (l == null) throw new ArgumentNullException(nameof(l));
            Dictionary<int, Klasy.TOR> torLocal;
            Dictionary<int, Klasy.ART> artLocal;
            Dictionary<int, Klasy.CTL> ctlLocal;
            Dictionary<int, Klasy.SSP> sspLocal;
            Dictionary<int, Klasy.OPR> oprLocal;
            Klasy.PSZ pszLocal;
            lock (_stateLock)
            {
                torLocal = new Dictionary<int, Klasy.TOR>(_tor);
                artLocal = new Dictionary<int, Klasy.ART>(_art);
                ctlLocal = new Dictionary<int, Klasy.CTL>(_ctl);
                sspLocal = new Dictionary<int, Klasy.SSP>(_ssp);
                oprLocal = new Dictionary<int, Klasy.OPR>(_opr);
                pszLocal = _psz;
            }
            // bezpiecznie odczytaj TOR (usunął ktoś albo jeszcze niedociągnięty)
            var tor = torLocal.TryGetValue(n.DSR_TORID, out var tv) ? tv : new Klasy.TOR();
            // bezpiecznie odczytaj Stolik (usunął ktoś albo jeszcze niedociągnięty)
            var stolik = Biezace.ListaStolikow?.Values.FirstOrDefault(x => x.ID == n.DSR_STOID) ?? new Klasy.Stolik();
            // bezpiecznie odczytaj OPR (usunął ktoś albo jeszcze niedociągnięty)
            var opr = oprLocal.TryGetValue(n.DSR_OPRID, out var ov) ? ov : new Klasy.OPR();
            var oprNazwiskoImie = (opr.OPR_Nazwisko + " " + opr.OPR_Imie).Trim();
            var r = new Rachunek
            {
                DSR_ID = n.DSR_ID,
                DSR_NrRachunku = n.DSR_NrRachunku,
                DSR_NrDzienny = n.DSR_NrDzienny,
                DSR_NrNaWynos = n.DSR_NrNaWynos,
                DSR_Opis = n.DSR_Opis,
                TOR_CzyNaStolik = tor.TOR_CzyWymagaWskazaniaStolika,
                TOR_CzyNaWynos = tor.TOR_CzyNaWynos,
                TOR_CzyZDostawa = tor.TOR_CzyZDostawa,
                STO_Nr = stolik.Numer,
                STO_Skrot = stolik.Nazwa,
                DSR_DataOtwarcia = n.DSR_DataOtwarcia,
                DSR_DataOstatniejObslugi = n.DSR_DataOstatniejObslugi,
                DSR_DataZamkniecia = n.DSR_DataZamkniecia,
                DSR_KwotaRachunku = 0,
                DSR_OPRID = n.DSR_OPRID,
                OPR_NazwiskoIImie = oprNazwiskoImie,
                SSG_Nr = 0,
                AdresDostawy = n.DSR_AdresDostawy,
                TOR_Kolor = tor.TOR_Kolor,
                DSR_IloscGosci = n.DSR_IloscGosci,
                DSR_Telefon = n.DSR_Telefon,
                DSR_CzasZamowienia = n.DSR_CzasZamowienia,
                DSR_CzasPrzygotowania = n.DSR_CzasPrzygotowania,
                DSR_CzasDostarczenia = n.DSR_CzasDostarczenia,
            };
            var linijki = new List<Linijka>();
            // Only main lines of this bill are taken here; the components of each one are attached
            // below from the same list l.
            foreach (var dsl in l.Where(x => x.DSL_DSRID == n.DSR_ID && x.DSL_DSLIDPowiazana == 0))
            {
                if (artLocal.TryGetValue(dsl.DSL_ARTID, out var art))
                {
                    var ctl = ctlLocal.TryGetValue(dsl.DSL_CTLID, out var cv) ? cv : new Klasy.CTL();
                    var ssp = sspLocal.TryGetValue(dsl.DSL_SSPID, out var sv) ? sv : new Klasy.SSP();
                    var opra = oprLocal.TryGetValue(dsl.DSL_OPRID, out var ov2) ? ov2 : new Klasy.OPR();

                    var sl = new Linijka
                    {
                        DSL_ID = dsl.DSL_ID,
                        DSL_DSLIDPowiazana = dsl.DSL_DSLIDPowiazana,
                        DSL_DSRID = dsl.DSL_DSRID,
                        DSL_NrPozycji = dsl.DSL_NrPozycji,
                        DSL_KolejnoscPodawania = dsl.DSL_KolejnoscPodawania,
                        DSL_NrGoscia = dsl.DSL_NrGoscia,
                        SSPID = dsl.DSL_SSPID,
                        DSL_ARTID = dsl.DSL_ARTID,
                        ART_CzySprzedazNaMinuty = art.ART_CzySprzedazNaMinuty,
                        JMZ = art.JMZ ?? "",
                        JMS = art.JMS ?? "",
                        ART_CzasWykonania = art.ART_CzasWykonania,
                        DSL_Opis = dsl.DSL_Opis ?? "",
                        Rozmiar = ctl.CTL_Nazwa ?? "",
                        DSL_Zawartosc = dsl.DSL_Zawartosc,
                        ART_Nazwa = art.ART_Nazwa ?? "",
                        DSL_InformacjeDoKuchni = dsl.DSL_InformacjeDoKuchni ?? "",
                        DSL_Ilosc = dsl.DSL_Ilosc,
                        DSL_CenaSprzedazyBrutto = dsl.DSL_CenaSprzedazyBrutto,
                        DSL_IloscCzesciDzielona = dsl.DSL_IloscCzesciDzielona,
                        DSL_IloscCzesciKrojona = dsl.DSL_IloscCzesciKrojona,
                        DSL_IloscTalerzy = dsl.DSL_IloscTalerzy,
                        NazwaReceptury = dsl.DSL_NazwaReceptury ?? "",
                        DSL_RENID = dsl.DSL_RENID,
                        DSL_DataOperacji = dsl.DSL_DataOperacji,
                        DSL_DataZamowienia = dsl.DSL_DataZamowienia,
                        DSL_DataStorna = dsl.DSL_DataStorna,
                        DSL_DataPrzygotowania = dsl.DSL_DataPrzygotowania,
                        DSL_OPRID = dsl.DSL_OPRID,
                        DSL_IloscWydrukowanaNaZamowieniu = dsl.DSL_IloscWydrukowanaNaZamowieniu,
                        PSZ_Nazwa = pszLocal.PSZ_Nazwa ?? "",
                        PSZ_ID = pszLocal.PSZ_ID,
                        SSG_Nr = ssp.SSG_Nr,
                        DSL_DLSID = dsl.DSL_DLSID,
                        OPR_Nazwisko = opra.OPR_Nazwisko ?? "",
                        OPR_Imie = opra.OPR_Imie ?? "",
                        CzyZaznaczony = false,
                        Skladniki = new List<Skladnik>() // UZUPEŁNIANE PONIŻEJ
                    };
                    // Components are matched by DSL_DSLIDPowiazana equal to the main line's id,
                    // and they are not filtered by bill or status.
                    foreach (var skl in l.Where(x => x.DSL_DSLIDPowiazana == dsl.DSL_ID).ToList())
                    {
                        if (artLocal.TryGetValue(skl.DSL_ARTID, out var artSkl))
                        {
                            sl.Skladniki.Add(new Skladnik
                            {
                                DSL_DSLIDPowiazana = sl.DSL_ID,
                                ART_Nazwa = artSkl.ART_Nazwa ?? "",
                                DSL_Ilosc = skl.DSL_Ilosc,
                                DSL_Zawartosc = skl.DSL_Zawartosc,
                                JMS = artSkl.JMS ?? "",
                                DSL_DLTID = MapujRodzajSkladnika(skl.DSL_DLTID)
                            });
                        }
                    }
                    linijki.Add(sl);
                }
            }
            r.Linijki ??= new List<Linijka>();
            r.Linijki.Clear();
            // Lines are sorted by serving order, then by DSL_DLSID, and Pozycja is then set to the
            // index from 0. For example, lines with serving orders 2, 1, 1 and types 3, 5, 4 get
            // the order (1,4), (1,5), (2,3).
            r.Linijki.AddRange(linijki.OrderBy(x => x.DSL_KolejnoscPodawania).ThenBy(x => x.DSL_DLSID));
            for (int i = 0; i < r.Linijki.Count; i++) r.Linijki[i].Pozycja = i;
            // The total counts main lines only, not components. For example, 2 × 10.00 plus 1 ×
            // 5.00 gives 15.00 + 10.00 = 25.00; a line dropped for a missing article adds nothing.
            r.DSR_KwotaRachunku = r.Linijki.Sum(x => x.DSL_Ilosc * x.DSL_CenaSprzedazyBrutto);
            return r;
        }

        /// <summary>
        /// Any id other than the four listed gives Standardowy, the same result as 4.
        /// </summary>
        internal static EnumRodzajSkladnika MapujRodzajSkladnika(int dltId)
        {
            return dltId switch
            {
                7 => EnumRodzajSkladnika.Glowny,
                4 => EnumRodzajSkladnika.Standardowy,
                5 => EnumRodzajSkladnika.Dodany,
                6 => EnumRodzajSkladnika.Odjety,
                _ => EnumRodzajSkladnika.Standardowy
            };
        }
    }
}
