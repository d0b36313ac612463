/*
 * Wraps the program's database access in static methods that build SQL text, run it on SQL Server
 * and return a DataSet, a string or a return code. Each attempt uses its own short-lived
 * KdsDbContext. CreateConnectionString must succeed first, because it fills the shared
 * connectionString, and every runner returns null, empty text or a negative code while that is
 * empty. Most public methods are one-line queries sent through PobierzDataSet or PobierzString,
 * which bind @p0, @p1 and so on, retry up to three times and store each failure's message in
 * OstatniBlad instead of throwing. The NS_ methods read rows whose rowversion, converted to
 * BIGINT, is above a value the caller gives, so only changed rows come back. The configuration
 * methods save and read settings through stored routines, but only after checking that the saving
 * procedure exists.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using SelteNex.Klasy;

#nullable disable
namespace SelteNex
{
  /// <summary>
  /// Its only state is the two static fields below, shared by every caller in the process.
  /// </summary>
  public static class SQLDostep
  {
    /// <summary>
    /// Message of the most recent failure in any method here. Each failure overwrites it and a
    /// later success does not clear it, so it only means something right after a call has reported
    /// failure.
    /// </summary>
    public static string OstatniBlad = string.Empty;
    /// <summary>
    /// Empty until CreateConnectionString succeeds. PobierzDataSet, PobierzString, WykonajProcedure
    /// and TestPolaczniaZBazaWatek all check it first and do not contact the server while it is
    /// empty.
    /// </summary>
    public static string connectionString = string.Empty;

    /// <summary>
    /// Builds the connection string and stores it for every later query. Returns true when it was
    /// stored, and false with OstatniBlad set otherwise.
    /// </summary>
    public static bool CreateConnectionString(
      string myServerName,
      string myDataBase,
      string myUsername,
      string myPassword)
    {
      try
      {
        // All four values are required. When one is missing, the connectionString stored earlier
        // stays in place, so a setup that worked before keeps being used.
        if (string.IsNullOrEmpty(myServerName) || string.IsNullOrEmpty(myDataBase) || string.IsNullOrEmpty(myUsername) || string.IsNullOrEmpty(myPassword))
        {
          SQLDostep.OstatniBlad = "Puste parametry połączenia SQL.";
          return false;
        }
        // Language=English makes the server format dates and messages in English for this session.
        // PrzesunSemafor sends its date as a literal string, so the session language matters
        // there. The builder quotes the values, so a semicolon inside any of them stays part of it.
        SQLDostep.connectionString = new SqlConnectionStringBuilder() { DataSource = myServerName, InitialCatalog = myDataBase, UserID = myUsername, Password = myPassword,
          Encrypt = true, TrustServerCertificate = true, CurrentLanguage = "English", ApplicationName = "SelteNex" }.ConnectionString;
        return true;
      }
      catch (Exception ex)
      {
        SQLDostep.OstatniBlad = ex.Message;
        // Logging has its own try so that a failure to write the log cannot escape. The method
        // still returns false, with the message already in OstatniBlad.
        try
        {
          ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG("Błąd w CreateConnectionString.", EnumTypLog.Exception), ex, nameof (CreateConnectionString));
        }
        catch
        {
        }
        return false;
      }
    }

    /// <summary>
    /// Returns the newest version-history row as JSON text. The FOR JSON marker sends it through
    /// the reader branch of PobierzString, which joins the split rows.
    /// </summary>
    public static string PobierzInfoOS4H() => SQLDostep.PobierzString("SELECT TOP 1 * FROM dbo.HIW_HistoriaWersji WITH (NOLOCK) ORDER BY HIW_Data DESC FOR JSON AUTO");

    /// <summary>
    /// Returns the ID as text. It is empty when no station has that number or the query fails.
    /// </summary>
    public static string PobierzIDStanowiska(string STA_Nr) => SQLDostep.PobierzString("SELECT TOP 1 STA_ID FROM STA_Stanowiska WITH (NOLOCK) WHERE STA_Nr=@p0", new object[] { STA_Nr });

    /// <summary>
    /// Returns the linked sale station's ID as text, empty when no station has that ID.
    /// </summary>
    public static string PobierzIDStanowiskaSprzedazy(string STA_ID) => SQLDostep.PobierzString("SELECT TOP 1 STA_SSPID FROM STA_Stanowiska WITH (NOLOCK) WHERE STA_ID=@p0", new object[] { STA_ID });

    /// <summary>
    /// ISNULL keeps the station name when the station has no linked sale station. Without it, the
    /// NULL from the LEFT JOIN would make the whole concatenation NULL, and PobierzString would
    /// turn that into empty text.
    /// </summary>
    public static string PobierzOpisStanowiska(string STA_Nr) => SQLDostep.PobierzString("SELECT STA_Nazwa + ' ' + ISNULL(SSP_Nazwa, '') FROM dbo.STA_Stanowiska WITH (NOLOCK) LEFT OUTER JOIN dbo.SSP_StanowiskaSprzedazy WITH (NOLOCK) ON STA_SSPID = SSP_ID WHERE STA_Nr=@p0", new object[] { STA_Nr });

    public static string PobierzOpisPSZ(string PSZ_Skrot) => SQLDostep.PobierzString("SELECT PSZ_Nazwa FROM dbo.PSZ_PrintSpoolerZamowienia WITH (NOLOCK) WHERE PSZ_Nazwa=@p0", new object[] { PSZ_Skrot });

    /// <summary>
    /// Returns the PSZ names that have saved configurations. The result is an empty list, never
    /// null, when there are none or the query failed.
    /// </summary>
    public static List<string> PobierzListeKonfiguracji()
    {
      using (System.Data.DataSet dataSet = SQLDostep.PobierzDataSet("Select * from fnPKD_ListaZapisanychKonfiguracji()"))
      {
        List<string> listaKonfiguracji = new List<string>();
        if (dataSet != null && dataSet.Tables.Count > 0)
        {
          foreach (System.Data.DataRow row in dataSet.Tables[0].Rows)
            listaKonfiguracji.Add(WalkaZNullami.String2String(row["PKD_PSZNazwa"]));
        }
        return listaKonfiguracji;
      }
    }

    /// <summary>
    /// Returns null when the saving procedure is absent, so callers can tell that apart from an
    /// empty list, which means no saved rows. A null or empty name falls back to the current PSZ
    /// name. Each returned row becomes one DaneKonfiguracjiDoZapisuDoSQL.
    /// </summary>
    public static List<DaneKonfiguracjiDoZapisuDoSQL> PobierzKonfiguracjeKDS(string PSZ_Nazwa)
    {
      if (!SQLDostep.CzyMoznaZapisacKonfiguracjeWBazie())
        return null;
      if (string.IsNullOrEmpty(PSZ_Nazwa))
        PSZ_Nazwa = Biezace.NazwaPSZ;
      List<DaneKonfiguracjiDoZapisuDoSQL> konfiguracjeKdsList = new List<DaneKonfiguracjiDoZapisuDoSQL>();
      using (System.Data.DataSet dataSet = SQLDostep.PobierzDataSet("select * from fnPKD_PobierzKonfiguracjeKDS(@p0)", new object[] { PSZ_Nazwa }))
      {
        if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
        {
          foreach (System.Data.DataRow row in dataSet.Tables[0].Rows)
            konfiguracjeKdsList.Add(new DaneKonfiguracjiDoZapisuDoSQL(row));
        }
      }
      return konfiguracjeKdsList;
    }

    /// <summary>
    /// Treats the presence of dbo.spPKD_ZapiszParametry, as object type P (a stored procedure), as
    /// the sign that this database supports saved configurations. A failed query counts as absent.
    /// </summary>
    public static bool CzyMoznaZapisacKonfiguracjeWBazie()
    {
      using (System.Data.DataSet dataSet = SQLDostep.PobierzDataSet("SELECT CASE  WHEN OBJECT_ID(N'dbo.spPKD_ZapiszParametry', N'P') IS NOT NULL  THEN 1   ELSE 0  END AS ExistsFlag"))
      {
        if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0 && WalkaZNullami.Int2Int(dataSet.Tables[0].Rows[0]["ExistsFlag"]) > 0)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Writes the general lines, then the bill schemes, then the bill-line schemes, with one
    /// procedure call per item; the second procedure argument, 1, 2 or 3, tells the groups apart.
    /// It returns false as soon as the procedure returns zero or less. Items sent before that stay
    /// written, and the remaining items are not sent.
    /// </summary>
    public static bool ZapiszKonfiguracjeKDS()
    {
      if (!SQLDostep.CzyMoznaZapisacKonfiguracjeWBazie())
        return false;
      // The settings are read anew, with what the settings screen has written since they were read.
      ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.WyczyscListyKonfiguracji();
      string nazwaPSZ = string.Empty;
      // The data of the general line NazwaPSZ (Id 13) becomes the first argument for every saved
      // row. If no such line exists, the key stays an empty string. When several match, the last one
      // wins.
      foreach (KonfiguracjaLinijka konfiguracjaLinijka in ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.ListaKonfiguracjaOgolnej)
      {
        if (konfiguracjaLinijka.Id == (int) EnumDefinicjaLinijkiKonfiguracji.NazwaPSZ)
          nazwaPSZ = konfiguracjaLinijka.Dane;
      }
      foreach (KonfiguracjaLinijka konfiguracjaLinijka in ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.ListaKonfiguracjaOgolnej)
      {
        using (System.Data.DataSet dataSet = SQLDostep.PobierzDataSet("declare @I int EXEC @I=spPKD_ZapiszParametry @p0,1,@p1,@p2 select @I as I", new object[] { nazwaPSZ, Enum.GetName(typeof (EnumDefinicjaLinijkiKonfiguracji), konfiguracjaLinijka.Id), konfiguracjaLinijka.Dane }))
        {
          if (dataSet != null && dataSet.Tables.Count > 0 && (dataSet.Tables[0].Rows.Count > 0 && WalkaZNullami.Int2Int(dataSet.Tables[0].Rows[0]["I"]) <= 0))
            return false;
        }
      }
      foreach (KonfiguracjaRachunku konfiguracjaRachunku in ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Lista_SchematRachunku())
      {
        // Group 2: ToString of the scheme's definition is the key and ToStringData is the value.
        // The finally block disposes the DataSet on the early return as well.
        System.Data.DataSet dataSet = SQLDostep.PobierzDataSet("declare @I int EXEC @I=spPKD_ZapiszParametry @p0,2,@p1,@p2 select @I as I", new object[] { nazwaPSZ, konfiguracjaRachunku.DefinicjaRachunku.ToString(), konfiguracjaRachunku.ToStringData() });
        try
        {
          if (dataSet != null && dataSet.Tables.Count > 0 && (dataSet.Tables[0].Rows.Count > 0 && WalkaZNullami.Int2Int(dataSet.Tables[0].Rows[0]["I"]) <= 0))
            return false;
        }
        finally
        {
          dataSet?.Dispose();
        }
      }
      foreach (KonfiguracjaLinijkiRachunku konfiguracjaLinijkiRachunku in ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Lista_SchematLinijekRachunku())
      {
        // Group 3 for the line schemes, with the same key, value and stop rule as the bill schemes
        // above.
        System.Data.DataSet dataSet = SQLDostep.PobierzDataSet("declare @I int EXEC @I=spPKD_ZapiszParametry @p0,3,@p1,@p2 select @I as I", new object[] { nazwaPSZ, konfiguracjaLinijkiRachunku.DefinicjaLinijki.ToString(), konfiguracjaLinijkiRachunku.ToStringData() });
        try
        {
          if (dataSet != null && dataSet.Tables.Count > 0 && (dataSet.Tables[0].Rows.Count > 0 && WalkaZNullami.Int2Int(dataSet.Tables[0].Rows[0]["I"]) <= 0))
            return false;
        }
        finally
        {
          dataSet?.Dispose();
        }
      }
      return true;
    }

    /// <summary>
    /// ExecuteScalar takes the first value of whichever row the server returns first.
    /// </summary>
    public static string PobierzIloscKDS() => SQLDostep.PobierzString("SELECT ZMI_IloscKDS FROM ZMI_Zmienne WITH (NOLOCK)");

    /// <summary>
    /// In sysobjects, type TF is a table-valued function. The result is true when an id comes back,
    /// and false when the object is missing or the query fails.
    /// </summary>
    public static bool SprawdzObecnoscFnDSL_LinijkiDlaAndroidKDS() => !string.IsNullOrEmpty(SQLDostep.PobierzString("SELECT id FROM sys.sysobjects WITH (NOLOCK) WHERE name='fnDSL_LinijkiDlaAndroidKDS' AND xtype='TF'"));

    /// <summary>
    /// Same check for a stored procedure, type P.
    /// </summary>
    public static bool SprawdzObecnoscspDSL_ZmienStanZamowieniaKDS() => !string.IsNullOrEmpty(SQLDostep.PobierzString("SELECT id FROM sys.sysobjects WITH (NOLOCK) WHERE name='spDSL_ZmienStanZamowieniaKDS' AND xtype='P'"));

    public static List<string> WersjaSQL()
    {
      List<string> stringList = new List<string>();
      using (System.Data.DataSet dataSet = SQLDostep.PobierzDataSet("SELECT @@version AS Opis, SERVERPROPERTY('ProductVersion') AS Wersja"))
      {
        if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
        {
          stringList.Add(dataSet.Tables[0].Rows[0]["Opis"].ToString());
          stringList.Add(dataSet.Tables[0].Rows[0]["Wersja"].ToString());
        }
      }
      return stringList;
    }

    /// <summary>
    /// Same existence check for the function that lists bills.
    /// </summary>
    public static bool SprawdzObecnoscFnDSR_RachunkiDlaAndroidKDS() => !string.IsNullOrEmpty(SQLDostep.PobierzString("SELECT id FROM sys.sysobjects WITH (NOLOCK) WHERE name='fnDSR_RachunkiDlaAndroidKDS' AND xtype='TF'"));

    public static System.Data.DataSet PobierzSSPNazwy() => SQLDostep.PobierzDataSet("SELECT SSP_ID, SSP_Nazwa FROM SSP_StanowiskaSprzedazy WITH (NOLOCK)");

    public static System.Data.DataSet PobierzStolikiZBazy() => SQLDostep.PobierzDataSet("SELECT STO_ID, STO_Nazwa, STO_Nr FROM dbo.STO_Stoliki WITH (NOLOCK)");

    /// <summary>
    /// Timestamp columns are rowversions, and converting them to BIGINT lets them be compared with
    /// the caller's long. Passing 0 returns every row. Passing the highest TOR_TS seen last time
    /// returns only rows changed since then.
    /// </summary>
    public static System.Data.DataSet NS_TOR(long TS) => SQLDostep.PobierzDataSet("SELECT TOR_ID, TOR_Skrot, TOR_Nazwa, TOR_FPLID, TOR_FRBID, TOR_CENID, TOR_Kolor, TOR_CzyWymagaWskazaniaStolika,TOR_CzyGrupowy, TOR_CzyNaWynos, TOR_CzyNaKarte, TOR_CzyWidocznyNaEkranie, TOR_CzyZDostawa, TOR_CzyWymagaWskazaniaKontrahenta,TOR_CzyPozwalaNaOpis, TOR_CzyZrezerwacji, TOR_VATNr, TOR_CzyZastrzezony, TOR_CzyZwiekszaLicznikDzienny,TOR_CzyZwiekszaLicznikNaWynos, TOR_CzyWymagaOpisu, TOR_CzyWstrzymywaczamowienia,TOR_IloscEgzemplarzyWydrukuRachunku, TOR_EKRID, TOR_SAUIDPrzedOtwarciem, TOR_DFNr,CONVERT(BIGINT, TOR_Timestamp) AS TOR_TS FROM TOR_TypyOtwarciaRachunku WITH (NOLOCK) WHERE CONVERT(BIGINT, TOR_Timestamp) > " + TS.ToString());

    /// <summary>
    /// Only articles in categories with KAT_KGRID = 1 are returned, and an article in several such
    /// categories appears once per category, each with its own KAT_ID. Both unit joins are outer,
    /// so JMZ or JMS is NULL when the article lacks that unit.
    /// </summary>
    public static System.Data.DataSet NS_ART(long TS) => SQLDostep.PobierzDataSet("SELECT ART_ID, ART_Nr, ART_Nazwa, ART_Kolor, ART_CzasWykonania, ART_CzySprzedazNaMinuty,CONVERT(BIGINT, ART_Timestamp) AS ART_Timestamp, KAT_ID, JMZ.JEM_Nazwa AS JMZ, JMS.JEM_Nazwa AS JMS FROM ART_Artykuly WITH (NOLOCK) JOIN dbo.AXK_ArtXKat WITH (NOLOCK) ON AXK_ARTID = ART_ID JOIN dbo.KAT_Kategorie WITH (NOLOCK) ON AXK_KATID = KAT_ID AND KAT_KGRID = 1 LEFT OUTER JOIN JEM_JednostkiMiary JMZ WITH (NOLOCK) ON JMZ.JEM_ID = ART_JEMIDZawartosci LEFT OUTER JOIN JEM_JednostkiMiary JMS WITH (NOLOCK) ON JMS.JEM_ID = ART_JEMIDSprzedazy WHERE CONVERT(BIGINT, ART_Timestamp) > " + TS.ToString());

    /// <summary>
    /// Article-category links changed after TS, so a caller can update the category mapping that
    /// NS_ART returns.
    /// </summary>
    public static System.Data.DataSet NS_AXK(long TS) => SQLDostep.PobierzDataSet("SELECT AXK_ID, AXK_ARTID, AXK_KATID,CONVERT(BIGINT, AXK_Timestamp) AS AXK_TS FROM AXK_ArtXKat WITH (NOLOCK) WHERE CONVERT(BIGINT, AXK_Timestamp) > " + TS.ToString());

    public static System.Data.DataSet NS_KAT(long TS) => SQLDostep.PobierzDataSet("SELECT KAT_ID, KAT_Nazwa, KAT_Kolor, KAT_KGRID,CONVERT(BIGINT, KAT_Timestamp) AS KAT_Timestamp FROM KAT_Kategorie WITH (NOLOCK) WHERE CONVERT(BIGINT, KAT_Timestamp) > " + TS.ToString());

    public static System.Data.DataSet NS_JEM(long TS) => SQLDostep.PobierzDataSet("SELECT JEM_ID, JEM_Nazwa,CONVERT(BIGINT, JEM_Timestamp) AS JEM_Timestamp FROM JEM_JednostkiMiary WITH (NOLOCK) WHERE CONVERT(BIGINT, JEM_Timestamp) > " + TS.ToString());

    /// <summary>
    /// A null or empty Nr falls back to the current station number. A PSZ row matches when its name
    /// equals the current PSZ name or when it is assigned to that station, and rows of both kinds
    /// come back together.
    /// </summary>
    public static System.Data.DataSet NS_PSZ(string Nr)
    {
      if (string.IsNullOrEmpty(Nr))
        Nr = Biezace.Nr_Stanowska;
      return SQLDostep.PobierzDataSet("SELECT PSZ_ID, PSZ_Nazwa, PSZ_CzyRazemZZestawamiWybieracSkladniki FROM PSZ_PrintSpoolerZamowienia WITH (NOLOCK) WHERE PSZ_Nazwa=@p0 OR PSZ_STAID=(SELECT STA_ID FROM STA_Stanowiska WHERE STA_Nr=@p1)", new object[] { Biezace.NazwaPSZ, Nr });
    }

    /// <summary>
    /// Unlike the other NS_ readers, this one takes no timestamp and always returns the whole
    /// table.
    /// </summary>
    public static System.Data.DataSet NS_CTL() => SQLDostep.PobierzDataSet("SELECT CTL_ID, CTL_Nazwa, CTL_Nr, CTL_Skrot,CONVERT(BIGINT, CTL_Timestamp) AS CTL_Timestamp FROM CTL_CennikiTypyLinijek WITH (NOLOCK)");

    /// <summary>
    /// Returns null for a null or empty list, since IN () is not valid SQL. The ids are written
    /// into the text, so [3, 7] gives IN (3,7), and DISTINCT returns each group once however many
    /// listed stations share it.
    /// </summary>
    public static System.Data.DataSet NS_SSG(List<int> SSP)
    {
      if (SSP == null || SSP.Count == 0)
        return null;
      return SQLDostep.PobierzDataSet("SELECT DISTINCT SSP_SSGID FROM dbo.SSP_StanowiskaSprzedazy WITH (NOLOCK) WHERE SSP_ID IN (" + string.Join<int>(",", SSP) + ")");
    }

    /// <summary>
    /// Same list rule as NS_SSG. The inner join leaves out stations that have no group.
    /// </summary>
    public static System.Data.DataSet NS_SSGFull(List<int> SSP)
    {
      if (SSP == null || SSP.Count == 0)
        return null;
      return SQLDostep.PobierzDataSet("SELECT SSP_ID, SSP_Nazwa, SSP_Skrot, SSG_ID, SSG_Nr FROM dbo.SSP_StanowiskaSprzedazy WITH (NOLOCK) JOIN SSG_StanowiskaSprzedazyGrupy ON SSP_SSGID = SSG_ID WHERE SSP_ID IN (" + string.Join<int>(",", SSP) + ")");
    }

    public static System.Data.DataSet NS_PXS(int PSZID) => SQLDostep.PobierzDataSet("SELECT PXS_ID, PXS_PSZID, PXS_SSPID, PXS_KATID FROM PXS_PszXSsp WITH (NOLOCK) WHERE PXS_PSZID=" + PSZID.ToString());

    /// <summary>
    /// Highest rowversion among the deletion records, usable as the starting value for NS_URE. It
    /// is 0 when the query returned no table or no row.
    /// </summary>
    public static long MaxTSUre()
    {
      using (System.Data.DataSet dataSet = SQLDostep.PobierzDataSet("SELECT MAX(CONVERT(BIGINT, URE_Timestamp)) FROM URE_UsunieteRekordy WITH (NOLOCK)"))
      {
        if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
          return WalkaZNullami.Long2Long(dataSet.Tables[0].Rows[0].ItemArray[0]);
      }
      return 0;
    }

    /// <summary>
    /// Records deleted after TS, each given by table name and ID, so a caller can remove rows it
    /// copied earlier.
    /// </summary>
    public static System.Data.DataSet NS_URE(long TS) => SQLDostep.PobierzDataSet("SELECT URE_TabelaNazwa, URE_TabelaID,CONVERT(BIGINT, URE_Timestamp) AS URE_TS FROM URE_UsunieteRekordy WITH (NOLOCK) WHERE CONVERT(BIGINT, URE_Timestamp) > " + TS.ToString());

    /// <summary>
    /// Passes the group id to the scalar function and returns its value as a long, or 0 when the
    /// query returned no row.
    /// </summary>
    public static long NS_DSNDlaSSG(int SSGID)
    {
      using (System.Data.DataSet dataSet = SQLDostep.PobierzDataSet("SELECT dbo.fnDSN_IDDokumentuOtwartejZmianyDlaSSG(" + SSGID.ToString() + ") AS I"))
      {
        if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
          return WalkaZNullami.Long2Long(dataSet.Tables[0].Rows[0].ItemArray[0]);
      }
      return 0;
    }

    public static System.Data.DataSet NS_DSL(long Timestamp, List<long> ListaDSN)
    {
      // A null or empty list gives a new, empty DataSet rather than null, so callers can read
      // Tables.Count without a null check.
      if (ListaDSN == null || ListaDSN.Count == 0)
        return new System.Data.DataSet();
      string str = string.Join<long>(",", ListaDSN);
      // Returns only lines of the listed documents that changed after Timestamp. The outer joins
      // add the order-state columns, which are NULL for lines without an order row, and the recipe
      // name.
      return SQLDostep.PobierzDataSet("SELECT     DSL.DSL_ID,     DSL.DSL_DSLIDPowiazana,     DSL.DSL_NrPozycji,     DSL.DSL_KolejnoscPodawania,     DSL.DSL_NrGoscia,     DSL.DSL_Ilosc,     DSL.DSL_Zawartosc,     DSL.DSL_ARTID,     DSL.DSL_CenaSprzedazyBrutto,     DSL.DSL_Opis,     DSL.DSL_InformacjeDoKuchni,     DSL.DSL_IloscCzesciDzielona,     DSL.DSL_IloscCzesciKrojona,     DSL.DSL_IloscTalerzy,     DSL.DSL_RENID,     DSL.DSL_DataOperacji,     DSL.DSL_DataZamowienia,     DSL.DSL_DataPrzygotowania,     DSL.DSL_OPRID,     DSL.DSL_DLTID,     DSL.DSL_DLSID,     DSL.DSL_DSRID,     DSL.DSL_DataStorna,     DSL.DSL_IloscWydrukowanaNaZamowieniu,     DSL.DSL_DSLID2StopienPowiazania,     DSL.DSL_CTLID,     DSL.DSL_SSPID,     CONVERT(BIGINT, DSL.DSL_Timestamp) AS DSL_Timestamp,     DSZ.DSZ_PrzygotowanoOstatecznie,     DSZ.DSZ_RozpoczetoProdukcje,     DSZ.DSZ_ZakonczonoProdukcje,     DSZ.DSZ_PrzygotowanoWstepnie,     DSZ.DSZ_OdebranoZadanieWykonczenia,     DSZ.DSZ_Wydano,     CONVERT(BIGINT, DSZ.DSZ_Timestamp) AS DSZ_Timestamp,     REN_Nazwa AS DSL_NazwaReceptury FROM     DSL_DokumentySprzedazyLinijki AS DSL WITH (NOLOCK) LEFT OUTER JOIN     DSZ_DokumentySprzedazyZamowienia AS DSZ WITH (NOLOCK)     ON DSL.DSL_ID = DSZ.DSZ_ID LEFT OUTER JOIN     REN_RecepturyNaglowki WITH (NOLOCK) ON DSL.DSL_RENID = REN_ID WHERE     DSL.DSL_DSNID IN (" + str + ")     AND CONVERT(BIGINT, DSL.DSL_Timestamp) > " + Timestamp.ToString());
    }

    public static System.Data.DataSet NS_DSR(long Timestamp, HashSet<long> ListaDSN)
    {
      if (ListaDSN == null || ListaDSN.Count == 0)
        return new System.Data.DataSet();
      string str = string.Join<long>(",", ListaDSN);
      // Same list rule as NS_DSL. The address joins the parts, each followed by an arrow or space,
      // and ISNULL drops missing parts: city A, area B, street S and number 5 give A->B->S 5,
      // while only street S and number 5 give S 5.
      return SQLDostep.PobierzDataSet("SELECT     DSR_ID,     DSR_NrRachunku,     DSR_NrDzienny,     DSR_NrNaWynos,     DSR_Opis,     DSR_TORID,     DSR_STOID,     DSR_DataOtwarcia,     DSR_DataZamkniecia,     DSR_DataOstatniejObslugi,     DSR_OPRID,     (ISNULL(LTRIM(RTRIM(MIA_Skrot)) + '->', '') +      ISNULL(LTRIM(RTRIM(OBS_Skrot)) + '->', '') +      ISNULL(LTRIM(RTRIM(ULI_Nazwa)), '') + ' ' +      ISNULL(LTRIM(RTRIM(ADR_NumerDomuLokalu)), '')) AS DSR_AdresDostawy,     DSR_OpisDostawy,     DSR_IloscGosci,     DSR_Telefon,     DSR_CzasZamowienia,     DSR_CzasPrzygotowania,     DSR_CzasDostarczenia,     DSR_DSNID,     CONVERT(BIGINT, DSR_Timestamp) AS DSR_TS FROM     DSR_DokumentySprzedazyRachunki WITH (NOLOCK)         LEFT OUTER JOIN dbo.ADR_Adresy WITH (NOLOCK) ON DSR_ADRID = ADR_ID         LEFT OUTER JOIN dbo.ULI_Ulice WITH (NOLOCK) ON ADR_ULIID = ULI_ID         LEFT OUTER JOIN dbo.OBS_Obszary WITH (NOLOCK) ON OBS_ID = ULI_OBSID         LEFT OUTER JOIN dbo.MIA_Miasta WITH (NOLOCK) ON MIA_ID = OBS_MIAID WHERE     DSR_DSNID IN (" + str + ")     AND CONVERT(BIGINT, DSR_Timestamp) > " + Timestamp.ToString() + ";");
    }

    public static System.Data.DataSet NS_OPR(int SSPID, long TS) => SQLDostep.PobierzDataSet("DECLARE @SSPID INT = " + SSPID.ToString() + ",         @TS BIGINT = " + TS.ToString() + ",         @LOK_ID INT,         @LOK_CzyCentrala BIT; SELECT     @LOK_ID = VSSP_LOKID FROM     VSSP_WidokStanowiskSprzedazy WITH (NOLOCK, NOEXPAND) WHERE     VSSP_SSPID = @SSPID AND VSSP_LOKZablokowany = 0; IF ISNULL(@LOK_ID, 0) = 0 RETURN; SELECT     @LOK_CzyCentrala = LOK_CzyCentrala FROM     LOK_Lokale WITH (NOLOCK) WHERE     LOK_ID = @LOK_ID; IF @LOK_CzyCentrala = 1     SET @LOK_ID = 0; SELECT DISTINCT     OPR_ID,     OPR_Nazwisko,     OPR_Imie,     OPR_Skrot,     OPR_Karta,     OPR_PIN,     OPR_OPGID,     CONVERT(BIGINT, OPR_Timestamp) AS OPR_Timestamp FROM     dbo.OPR_Operatorzy WITH (NOLOCK) LEFT OUTER JOIN     LXO_LokXOpr WITH (NOLOCK) ON LXO_OPRID = OPR_ID WHERE     OPR_CzyZablokowany = 0     AND OPR_CzyUsuniety = 0     AND (LXO_ID IS NULL OR LXO_LOKID = @LOK_ID OR @LOK_ID = 0)     AND CONVERT(BIGINT, OPR_Timestamp) > @TS;");

    public static bool PrzesunSemafor(DateTime Czas)
    {
      System.Data.DataSet dataSet = SQLDostep.PobierzDataSet("UPDATE dbo.SEM_Semafor SET SEM_ZmianaRachunkowPOSKDS='" + Czas.ToString("yyyy-MM-dd HH:mm:ss") + "' IF @@ERROR > 0 SELECT -1 ELSE SELECT 1");
      return dataSet != null && dataSet.Tables.Count > 0 && (dataSet.Tables[0].Rows.Count > 0 && !(dataSet.Tables[0].Rows[0][0].ToString() != "1"));
    }

    public static string PobierzNazweRestauracji(int STA_ID) => SQLDostep.PobierzString(string.Format("SELECT PAR_FirmaNazwa1 FROM fnPAR_OdczytajParametry({0})", STA_ID));

    public static string PobierzIloscCyfrNrR(int STA_ID) => SQLDostep.PobierzString(string.Format("SELECT dbo.fnKNF_PodajWartosc('P.IloscCyfr', 0, {0})", STA_ID));

    /// <summary>
    /// The ID is written into the SQL text. The PIN comes back as text, empty when no operator has
    /// that ID.
    /// </summary>
    public static string PobierzPINPoOPR(int OPR_ID) => SQLDostep.PobierzString(string.Format("SELECT TOP 1 OPR_PIN FROM OPR_Operatorzy WITH (NOLOCK) WHERE OPR_ID={0}", OPR_ID));

    /// <summary>
    /// Only unblocked operators match. An empty result means there is no active operator with that
    /// short name.
    /// </summary>
    public static string PobierzIDOperatora(string OPR_Skrot) => SQLDostep.PobierzString("SELECT TOP 1 OPR_ID FROM OPR_Operatorzy WITH (NOLOCK) WHERE OPR_CzyZablokowany=0 AND OPR_Skrot=@p0", new object[] { OPR_Skrot });

    public static string PobierzIloscMiejscPoPrzecinkuDlaKwot() => SQLDostep.PobierzString("SELECT TOP 1 ZMI_TrzyCyfroweKwoty FROM ZMI_Zmienne WITH (NOLOCK)");

    public static string PobierzIloscPorcjiPoRENID(int RENID) => SQLDostep.PobierzString(string.Format("SELECT REN_IloscPorcji FROM REN_RecepturyNaglowki WITH (NOLOCK) WHERE REN_ID = {0}", RENID));

    public static System.Data.DataSet PobierzRachunkiZBazy(
      long STA_ID,
      int OPR_ID,
      string NazwyPSZ,
      int iMin,
      int iMax)
    {
      return SQLDostep.PobierzDataSet(string.Format("SELECT * FROM fnDSR_RachunkiDlaAndroidKDS({0},{1},@p0,{2},{3})", STA_ID, OPR_ID, iMin, iMax), new object[] { NazwyPSZ });
    }

    public static System.Data.DataSet PobierzARTID_Wazone() => SQLDostep.PobierzDataSet("SELECT ART_ID FROM ART_Artykuly WITH (NOLOCK) WHERE ART_CzyWazony = 1");

    public static string PobierzReceptureArtykulu(int ART_ID) => SQLDostep.PobierzString(string.Format("SELECT * FROM fnRELPobierzRecepturyLinijki({0}) FOR JSON AUTO", ART_ID));

    public static string PobierzObrazekArtykulu(int DSL_ARTID) => SQLDostep.PobierzString(string.Format("SELECT OBR_Image FROM OBR_Obrazki WITH (NOLOCK) INNER JOIN ART_Artykuly WITH (NOLOCK) ON ART_OBRIDMaly = OBR_ID WHERE ART_ID = {0}", DSL_ARTID));

    /// <summary>
    /// Parses both times from the cell text with the current culture. A NULL cell gives empty text,
    /// which, like any unparseable value, becomes DateTime.MinValue. When there is no row, the
    /// object is returned as constructed.
    /// </summary>
    public static CzasySemafora fnSEM_Semafory()
    {
      System.Data.DataSet dataSet = SQLDostep.PobierzDataSet("SELECT SEM_ZmianaRachunkowPOS, SEM_ZmianaRachunkowPOSKDS FROM fnSEM_Semafory()");
      CzasySemafora czasySemafora = new CzasySemafora();
      if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
      {
        DateTime result;
        if (!DateTime.TryParse(dataSet.Tables[0].Rows[0]["SEM_ZmianaRachunkowPOS"].ToString(), out result))
          result = DateTime.MinValue;
        czasySemafora.CzasZmianyRachunkow = result;
        if (!DateTime.TryParse(dataSet.Tables[0].Rows[0]["SEM_ZmianaRachunkowPOSKDS"].ToString(), out result))
          result = DateTime.MinValue;
        czasySemafora.CzasZmianyRachunkowKDS = result;
      }
      return czasySemafora;
    }

    /// <summary>
    /// Returns the line's state and cancel date as JSON. FOR JSON AUTO leaves NULL columns out, so
    /// a line that was never cancelled gives only DSL_DLSID.
    /// </summary>
    public static string PobierzStanZamowienia(long DSL_ID) => SQLDostep.PobierzString(string.Format("SELECT DSL_DLSID, DSL_DataStorna FROM DSL_DokumentySprzedazyLinijki WITH (NOLOCK) WHERE DSL_ID={0} FOR JSON AUTO", DSL_ID));

    public static string fnHIW_AktualnaWersja() => SQLDostep.PobierzString("SELECT HIW_WersjaProgramu FROM fnHIW_AktualnaWersja()");

    public static string PobierzGarmazerka_StanyArtykulow(int STA_ID) => SQLDostep.PobierzString(string.Format("SELECT * FROM dbo.fnSXA_ListaDlaNowegoKDS({0}) FOR JSON AUTO", STA_ID));

    /// <summary>
    /// Same argument rule as PobierzRachunkiZBazy. Sorting by DSL_DSLIDPowiazana groups rows with
    /// the same linked line together, with NULLs first.
    /// </summary>
    public static System.Data.DataSet PobierzLinijkiZBazy(
      long STA_ID,
      int OPR_ID,
      string NazwyPSZ,
      int iMin,
      int iMax)
    {
      return SQLDostep.PobierzDataSet(string.Format("SELECT * FROM fnDSL_LinijkiDlaAndroidKDS({0},{1},@p0,{2},{3}) ORDER BY DSL_DSLIDPowiazana", STA_ID, OPR_ID, iMin, iMax), new object[] { NazwyPSZ });
    }

    /// <summary>
    /// The server's current time, turned into text by ToString with this process's culture.
    /// </summary>
    public static string PobierzCzasZBazy() => SQLDostep.PobierzString("SELECT GETDATE()");

    public static int WykonajProcedure(SqlCommand p_sqlKomenda)
    {
      // -99999998 means no connection string is set.
      if (string.IsNullOrEmpty(SQLDostep.connectionString))
        return -99999998;
      for (int index = 3; index > 0; --index)
      {
        try
        {
          using (KdsDbContext kdsDbContext = new KdsDbContext(SQLDostep.connectionString))
          {
            try
            {
              kdsDbContext.Database.OpenConnection();
              if (!(kdsDbContext.Database.GetDbConnection() is SqlConnection dbConnection))
              {
                SQLDostep.OstatniBlad = "Brak połączenia typu SqlConnection w WykonajProcedure.";
                // -99999996 is returned at once, without retrying, when the context's connection
                // is not a SqlConnection.
                return -99999996;
              }
              p_sqlKomenda.Connection = dbConnection;
              p_sqlKomenda.CommandType = System.Data.CommandType.StoredProcedure;
              p_sqlKomenda.ExecuteNonQuery();
              if (p_sqlKomenda.Parameters.Contains("@RETURN_VALUE"))
              {
                object obj = p_sqlKomenda.Parameters["@RETURN_VALUE"].Value;
                // A DBNull value fails this int cast, and the generic catch below counts that as a
                // failed attempt. Any failure after ExecuteNonQuery makes the next attempt run the
                // procedure again.
                if (obj != null)
                  return (int) obj;
              }
              // -99999997 means the procedure ran but no return value could be read.
              return -99999997;
            }
            catch (SqlException ex)
            {
              SQLDostep.OstatniBlad = ex.Message;
              try
              {
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG("SQL exception w WykonajProcedure.", EnumTypLog.Exception), ex, nameof (WykonajProcedure));
              }
              catch
              {
              }
            }
            catch (Exception ex)
            {
              SQLDostep.OstatniBlad = ex.Message;
              try
              {
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG("Generic exception w WykonajProcedure.", EnumTypLog.Exception), ex, nameof (WykonajProcedure));
              }
              catch
              {
              }
            }
          }
        }
        catch (Exception ex)
        {
          SQLDostep.OstatniBlad = ex.Message;
          try
          {
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG("Błąd zewnętrzny w WykonajProcedure.", EnumTypLog.Exception), ex, nameof (WykonajProcedure));
          }
          catch
          {
          }
        }
        // Each failed attempt waits 200 ms, including the third, so three failures add about 0.6 s
        // before the method returns -99999999.
        Thread.Sleep(200);
      }
      return -99999999;
    }

    /// <summary>
    /// Opens a fresh connection to check that the stored settings reach a server of major version
    /// 13 or higher. KomunikatBledu is empty on success and also when no connection string is set;
    /// otherwise it holds a translated label or a message.
    /// </summary>
    public static bool TestPolaczniaZBazaWatek(out string KomunikatBledu)
    {
      KomunikatBledu = string.Empty;
      if (string.IsNullOrEmpty(SQLDostep.connectionString))
        return false;
      try
      {
        using (KdsDbContext kdsDbContext = new KdsDbContext(SQLDostep.connectionString))
        {
          kdsDbContext.Database.OpenConnection();
          using (SqlConnection dbConnection = kdsDbContext.Database.GetDbConnection() as SqlConnection)
          {
            if (dbConnection == null)
            {
              KomunikatBledu = "Brak połączenia typu SqlConnection.";
              return false;
            }
            Thread.Sleep(50);
            if (dbConnection.State != System.Data.ConnectionState.Open)
            {
              KomunikatBledu = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Błąd tworzenia connection stringa");
              return false;
            }
            // ServerVersion starts with the major number before the first dot. A value beginning
            // 12. gives 12 and fails the check, while 13 or higher passes.
            if (int.Parse(dbConnection.ServerVersion.Split('.')[0]) < 13)
            {
              KomunikatBledu = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Posiadasz starą wersję SQL.\nKDS współpracuje z SQL w wersji 13 lub wyższej.");
              return false;
            }
          }
          return true;
        }
      }
      catch (SqlException ex)
      {
        // Known error numbers map to the translated label of the setting to check: 0 to the
        // server, 4060 to the database, and 18456 to the user and password. Any other error shows
        // its number.
        switch (ex.Number)
        {
          case 0:
            KomunikatBledu = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Serwer");
            break;
          case 4060:
            KomunikatBledu = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Baza danych");
            break;
          case 18456:
            KomunikatBledu = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Użytkownik") + ", " + NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Hasło");
            break;
          default:
            KomunikatBledu = "Error number: " + ex.Number.ToString();
            break;
        }
        return false;
      }
      catch (Exception ex)
      {
        KomunikatBledu = ex.Message;
        return false;
      }
    }

    private static void DodajParametry(SqlCommand p_sqlKomenda, object[] p_parametry)
    {
      if (p_sqlKomenda == null || p_parametry == null)
        return;
      for (int index = 0; index < p_parametry.Length; ++index)
        p_sqlKomenda.Parameters.AddWithValue("@p" + index.ToString(), p_parametry[index] ?? DBNull.Value);
    }

    /// <summary>
    /// Public entry point for SQL text without parameters; the overload below does the work.
    /// </summary>
    public static System.Data.DataSet PobierzDataSet(string p_strKomenda) => SQLDostep.PobierzDataSet(p_strKomenda, null);

    /// <summary>
    /// Returns null only when no connection string is set. Otherwise it returns a DataSet, which
    /// may be empty after three failed attempts, so callers must test Tables.Count as well as null.
    /// </summary>
    private static System.Data.DataSet PobierzDataSet(string p_strKomenda, object[] p_parametry)
    {
      if (string.IsNullOrEmpty(SQLDostep.connectionString))
        return null;
      // One DataSet is kept across attempts and emptied before each Fill, so a retry does not add
      // to the rows of a failed attempt; the final return hands back what the last attempt read.
      System.Data.DataSet dataSet1 = new System.Data.DataSet();
      for (int index = 3; index > 0; --index)
      {
        try
        {
          using (KdsDbContext kdsDbContext = new KdsDbContext(SQLDostep.connectionString))
          {
            try
            {
              kdsDbContext.Database.OpenConnection();
              if (!(kdsDbContext.Database.GetDbConnection() is SqlConnection dbConnection))
              {
                SQLDostep.OstatniBlad = "Brak połączenia typu SqlConnection w PobierzDataSet.";
                // Returned without retrying, and empty because nothing was filled.
                return dataSet1;
              }
              Thread.Sleep(50);
              using (SqlDataAdapter dataAdapter = new SqlDataAdapter(p_strKomenda, dbConnection))
              {
                SQLDostep.DodajParametry(dataAdapter.SelectCommand, p_parametry);
                dataSet1.Reset();
                dataAdapter.Fill(dataSet1);
                return dataSet1;
              }
            }
            catch (SqlException ex)
            {
              SQLDostep.OstatniBlad = ex.Message;
              try
              {
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG("SQL exception occurred.", EnumTypLog.Exception), ex, nameof (PobierzDataSet));
              }
              catch
              {
              }
            }
            catch (Exception ex)
            {
              SQLDostep.OstatniBlad = ex.Message;
              try
              {
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG("Generic exception occurred 1 place.", EnumTypLog.Exception), ex, nameof (PobierzDataSet));
              }
              catch
              {
              }
            }
          }
        }
        catch (Exception ex)
        {
          SQLDostep.OstatniBlad = ex.Message;
          try
          {
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG("Generic exception occurred 2 place.", EnumTypLog.Exception), ex, nameof (PobierzDataSet));
          }
          catch
          {
          }
        }
        // The pause follows every failed attempt, the last one included, before the DataSet is
        // returned.
        Thread.Sleep(200);
      }
      return dataSet1;
    }

    /// <summary>
    /// Public entry point for SQL text without parameters.
    /// </summary>
    public static string PobierzString(string p_strKomenda) => SQLDostep.PobierzString(p_strKomenda, null);

    /// <summary>
    /// Returns the first column of the first row as text, or the joined JSON. The result is empty
    /// text when no connection string is set, when there is no row, when the value is NULL, or
    /// after three failed attempts, so an empty result cannot tell these cases apart.
    /// </summary>
    private static string PobierzString(string p_strKomenda, object[] p_parametry)
    {
      if (string.IsNullOrEmpty(SQLDostep.connectionString))
        return string.Empty;
      for (int index = 3; index > 0; --index)
      {
        try
        {
          using (KdsDbContext kdsDbContext = new KdsDbContext(SQLDostep.connectionString))
          {
            try
            {
              kdsDbContext.Database.OpenConnection();
              if (!(kdsDbContext.Database.GetDbConnection() is SqlConnection dbConnection))
              {
                SQLDostep.OstatniBlad = "Brak połączenia typu SqlConnection w PobierzString.";
                return string.Empty;
              }
              Thread.Sleep(50);
              // A connection that is not open after the wait gives empty text at once, without
              // retrying.
              if (dbConnection.State == System.Data.ConnectionState.Open)
              {
                using (SqlCommand sqlCommand = new SqlCommand(p_strKomenda, dbConnection))
                {
                  SQLDostep.DodajParametry(sqlCommand, p_parametry);
                  // The server splits a long FOR JSON text over rows of 2033 characters, which are
                  // joined back here; any other query gives its first value.
                  if (p_strKomenda.Contains("FOR JSON"))
                  {
                    System.Text.StringBuilder json = new System.Text.StringBuilder();
                    using (SqlDataReader reader = sqlCommand.ExecuteReader())
                    {
                      while (reader.Read())
                        json.Append(reader.GetString(0));
                    }
                    return json.ToString();
                  }
                  object obj = sqlCommand.ExecuteScalar();
                  return obj != null ? obj.ToString() : string.Empty;
                }
              }
              else
                return string.Empty;
            }
            catch (SqlException ex)
            {
              SQLDostep.OstatniBlad = ex.Message;
              try
              {
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG("SQL exception occurred.", EnumTypLog.Exception), ex, nameof (PobierzString));
              }
              catch
              {
              }
            }
            catch (Exception ex)
            {
              SQLDostep.OstatniBlad = ex.Message;
              try
              {
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG("Generic exception occurred 1 place.", EnumTypLog.Exception), ex, nameof (PobierzString));
              }
              catch
              {
              }
            }
          }
        }
        catch (Exception ex)
        {
          SQLDostep.OstatniBlad = ex.Message;
          try
          {
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG("Generic exception occurred 2 place.", EnumTypLog.Exception), ex, nameof (PobierzString));
          }
          catch
          {
          }
        }
        // Same 200 ms pause as the other runners, so three failures add about 0.6 s of waiting.
        Thread.Sleep(200);
      }
      return string.Empty;
    }
  }
}
