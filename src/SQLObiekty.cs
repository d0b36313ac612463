using Microsoft.Data.SqlClient;
using Newtonsoft.Json;
using SelteNex.Klasy;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SelteNex
{
	#region SQLobiekty
	/// <summary>
	/// procedury do zaciągania danych o rachunkach
	/// </summary>
	public static class SQLObiekty
	{
		/// <summary>
		/// zmienia stan / przekazuje linijki rachunku do drukowania
		/// </summary>
		/// <param name="DSL_ID">ID zmienianej linijki</param>
		/// <param name="STA_ID">ID stanowiska</param>
		/// <param name="OPR_ID">ID operatora zmieniającego stan</param>
		/// <param name="DLS_ID">stan na jaki zmieniamy</param>
		/// <returns>czy zmieniono</returns>
		public static int DSL_ZmienStanZamowienia(long DSL_ID, int STA_ID, int OPR_ID, byte DLS_ID)
		{
			// Which procedure runs depends on the database flag; both receive the same parameters.
			using (var cmd = Biezace.CzyBazaNowaProceduraZapisuZamowienia ? new SqlCommand("spDSL_ZmienStanZamowieniaKDS") : new SqlCommand("spDSL_ZmienStanZamowienia"))
			{
				var parametry = new[] {
						new SqlParameter("@p_biDSL_ID", System.Data.SqlDbType.BigInt) {Value=DSL_ID },
						new SqlParameter("@p_iSTA_ID", System.Data.SqlDbType.Int) {Value=STA_ID },
						new SqlParameter("@p_iOPR_ID", System.Data.SqlDbType.Int) {Value=OPR_ID },
						new SqlParameter("@p_tiDLS_ID", System.Data.SqlDbType.TinyInt) {Value=DLS_ID },
						new SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int) {Direction =ParameterDirection.ReturnValue }
							};
				cmd.Parameters.AddRange(parametry);
				int ret = SQLDostep.WykonajProcedure(cmd);
				// The semaphore is advanced only when the procedure reports a positive result, so
				// other screens refresh only after a real change.
				if (ret > 0)
				{
					//dodajemy informację, że coś się zmieniło do pliku ew. semaforowego
					Biezace.SEM_SemaforyData.PosunSemafory();
				}
				return ret;
			}
		}
		public static int CallspWIA_WyslijWiadomosc(string tresc, int oprid, int opgid, int konid, int kogid, DateTime waznaDo, DateTime waznaOd, int opridNadawca, int p_WIA_IDWOdpowiedziNa)
		{
			using (var command = new SqlCommand("spWIA_WyslijWiadomosc"))
			{
				command.CommandType = CommandType.StoredProcedure;
				command.Parameters.Add(new SqlParameter("@Tresc", SqlDbType.NVarChar)).Value = tresc;
				command.Parameters.Add(new SqlParameter("@OPRID", SqlDbType.Int)).Value = oprid;
				command.Parameters.Add(new SqlParameter("@OPGID", SqlDbType.Int)).Value = opgid;
				command.Parameters.Add(new SqlParameter("@KONID", SqlDbType.Int)).Value = konid;
				command.Parameters.Add(new SqlParameter("@KOGID", SqlDbType.Int)).Value = kogid;
				command.Parameters.Add(new SqlParameter("@WaznaDo", SqlDbType.SmallDateTime)).Value = waznaDo;
				command.Parameters.Add(new SqlParameter("@WaznaOd", SqlDbType.SmallDateTime)).Value = waznaOd;
				command.Parameters.Add(new SqlParameter("@OPRIDNadawca", SqlDbType.Int)).Value = opridNadawca;
				command.Parameters.Add(new SqlParameter("@p_WIA_IDWOdpowiedziNa", SqlDbType.Int)).Value = p_WIA_IDWOdpowiedziNa;
				command.Parameters.Add(new SqlParameter("@RETURN_VALUE", SqlDbType.Int)).Direction = ParameterDirection.ReturnValue;
				return SQLDostep.WykonajProcedure(command);
			}
		}
		public static int SXA_SetQuantity(Garmazerka Obiekt, int NumerStanowiska)
		{
			var parametry = new SqlParameter[5];
			using (SqlCommand cmd = new SqlCommand("spSXA_SetQuantity"))
			{
				parametry[0] = new SqlParameter("@ARTID", System.Data.SqlDbType.Int) { Value = Obiekt.SXA_ARTID };
				// An empty shortcut is passed, so the article is identified by ARTID alone.
				parametry[1] = new SqlParameter("@ARTShortCut", System.Data.SqlDbType.NVarChar) { Value = string.Empty };
				parametry[2] = new SqlParameter("@Quantity", System.Data.SqlDbType.Decimal) { Value = Obiekt.SXA_Ilosc };
				parametry[3] = new SqlParameter("@StaTionNumber", System.Data.SqlDbType.Int) { Value = NumerStanowiska };
				parametry[4] = new SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int) { Direction = ParameterDirection.ReturnValue };
				cmd.Parameters.AddRange(parametry);
				return SQLDostep.WykonajProcedure(cmd);
			}
		}
		/// <summary>
		/// edytuje artykuł w procedurze spSXA_DodajART = usuwa go jeżeli jest 0 (SXA_Ilosc)
		/// </summary>
		public static int Garmazerka_EdytujArtykul(int ART_ID, decimal Ilosc)
		{
			var parametry = new SqlParameter[5];
			using (SqlCommand cmd = new SqlCommand("spSXA_DodajART"))
			{
				parametry[0] = new SqlParameter("@p_STA_ID", System.Data.SqlDbType.BigInt) { Value = Biezace.STA_ID };
				parametry[1] = new SqlParameter("@p_OPRID", System.Data.SqlDbType.Int) { Value = Biezace.OPR_ID };
				parametry[2] = new SqlParameter("@p_ARTID", System.Data.SqlDbType.Int) { Value = ART_ID };
				parametry[3] = new SqlParameter("@p_Ilosc", System.Data.SqlDbType.Decimal) { Value = Ilosc };
				parametry[4] = new SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int) { Direction = ParameterDirection.ReturnValue };
				cmd.Parameters.AddRange(parametry);
				return SQLDostep.WykonajProcedure(cmd);
			}
		}
		/// <summary>
		/// zmienia wagę linijki
		/// </summary>
		/// <param name="DSL_ID">ID dokumentu linijki</param>
		/// <param name="STA_ID">ID stanowiska</param>
		/// <param name="OPR_ID">ID operatora</param>
		/// <param name="Waga">nowa waga</param>
		public static int DSL_ZmienWage(long DSL_ID, int STA_ID, int OPR_ID, decimal Waga)
		{
			using (var cmd = new SqlCommand("spDSL_ZmienIlosc"))
			{
				var parametry = new[] {
						new SqlParameter("@p_biDSL_ID", System.Data.SqlDbType.BigInt) {Value=DSL_ID },
						new SqlParameter("@p_iSTA_ID", System.Data.SqlDbType.Int) {Value=STA_ID },
						new SqlParameter("@p_iOPR_ID", System.Data.SqlDbType.Int) {Value=OPR_ID },
						new SqlParameter("@p_decNowaIlosc", System.Data.SqlDbType.Decimal) {Value=Waga },
						new SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int) {Direction =ParameterDirection.ReturnValue }
							};
				cmd.Parameters.AddRange(parametry);
				return SQLDostep.WykonajProcedure(cmd);
			}
		}
		#region funkcje zbiorcze
		/// <summary>
		/// pobiera artykuły ważone z bazy
		/// </summary>
		public static bool PobierzART_Wazone()
		{
			// The list is replaced before the query. A failed fetch leaves it empty rather than
			// keeping the old IDs.
			Biezace.ListaARTID_Wazone = new List<int>();
			using (var ds = SQLDostep.PobierzARTID_Wazone())
			{
				if (ds == null || ds.Tables.Count == 0)
				{
					return false;
				}
				foreach (DataRow item in ds.Tables[0].Rows)
				{
					try
					{
						// Rows whose ART_ID cannot be converted are skipped one by one.
						Biezace.ListaARTID_Wazone.Add(Convert.ToInt32(item["ART_ID"]));
					}
					catch (Exception)
					{
						continue;
					}
				}
			}
			return true;
		}
		/// <summary>
		/// pobiera stoliki z bazy i je ustawia
		/// </summary>
		public static bool PobierzStoliki()
		{
			using (var ds = SQLDostep.PobierzStolikiZBazy())
			{
				if (ds == null || ds.Tables.Count == 0)
				{
					return false;
				}
				// The table list is replaced only after a dataset arrives. Rows that fail to
				// parse, or whose ID repeats so that Add throws, are skipped.
				Biezace.ListaStolikow = new SortedList<int, Stolik>();
				foreach (DataRow item in ds.Tables[0].Rows)
				{
					try
					{
						Stolik T = new Stolik();
						T.FromDataRow(item);
						// The lock is on the newly created list instance.
						lock (Biezace.ListaStolikow)
						{
							Biezace.ListaStolikow.Add(T.ID, T);
						}
					}
					catch (Exception)
					{
						continue;
					}
				}
			}
			return true;
		}
		/// <summary>
		/// pobiera stanowiska sprzedaży z bazy
		/// </summary>
		public static bool PobierzStanowiskaSprzedazy()
		{
			using (var ds = SQLDostep.PobierzSSPNazwy())
			{
				if (ds == null || ds.Tables.Count == 0)
				{
					return false;
				}
				// As with tables, the old list stays if the query returns nothing.
				Biezace.StanowiskaSprzedazy = new List<StanowiskaSprzedazy>();
				foreach (DataRow item in ds.Tables[0].Rows)
				{
					try
					{
						StanowiskaSprzedazy SSP = new StanowiskaSprzedazy();
						SSP.FromDataRow(item);
						Biezace.StanowiskaSprzedazy.Add(SSP);
					}
					catch (Exception)
					{
						continue;
					}
				}
			}
			return true;
		}
		/// <summary>
		/// pobiera rachunki ze zdalnej lokalizacji
		/// </summary>
		/// <param name="NazwaPSZ">nazwa stanowiska sprzedaży</param>
		/// <param name="STA_ID">ID stanowiska</param>
		/// <param name="CzyOK">czy procedura zakończyła się poprawnie</param>
		/// <returns>lista rachunków</returns>
		public static List<Rachunek> PobierzRachunki(string NazwaPSZ, int STA_ID, out bool CzyOK)
		{
			CzyOK = false;
			List<Rachunek> ListaRachunkow = new List<Rachunek>();
			using (var Ds = SQLDostep.PobierzRachunkiZBazy(STA_ID, Biezace.OPR_ID, NazwaPSZ, Biezace.MinimalnyTypLinijki, Biezace.MaksymalnyTypLinijki))
			{
				try
				{
					// An empty result logs information and returns an empty list with CzyOK false.
					// An exception returns null.
					if (Ds != null && Ds.Tables.Count > 0 && Ds.Tables[0].Rows.Count > 0)
					{
						string ret = string.Empty;
						foreach (DataRow item in Ds.Tables[0].Rows)
						{
							Rachunek R = new Rachunek();
							if (R.FromDataRow(item, out ret))
							{
								// CzyPokazywacWszystko bypasses the order-type filters.
								if (Biezace.CzyPokazywacWszystko)
								{
									ListaRachunkow.Add(R);
								}
								else
								{
									// A bill is shown if any of its order types is enabled for
									// this screen.
									if ((R.TOR_CzyInne && Biezace.CzyPokazywacInne) ||
										(R.TOR_CzyNaStolik && Biezace.CzyPokazywacNaStolik) ||
										(R.TOR_CzyNaWynos && Biezace.CzyPokazywacNaWynos) ||
										(R.TOR_CzyZDostawa && Biezace.CzyPokazywacNaDostawe))
									{
										ListaRachunkow.Add(R);
									}
								}
							}
							else
							{
								ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG("Error in converting datarow to Rachunek " + ret, EnumTypLog.Exception), null, "PobierzRachunki");
							}
						}
						CzyOK = true;
					}
					else
					{
						ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG("Empty list of bills", EnumTypLog.Information), null, "PobierzRachunki");
						ListaRachunkow = new List<Rachunek>();
					}
				}
				catch (Exception ex)
				{
					ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG("Error deserializing List<rachunek>", EnumTypLog.Exception), ex, "PobierzRachunki");
					ListaRachunkow = null;
				}
			}
			return ListaRachunkow;
		}
		public static List<Rachunek> PobierzLinijkiRachunkow(string NazwaPSZ, int STA_ID, List<Rachunek> ListaRachunkowPomocnicza, out bool czyOK)
		{
			czyOK = false;
			using (var Ds = SQLDostep.PobierzLinijkiZBazy(STA_ID, Biezace.OPR_ID, NazwaPSZ, Biezace.MinimalnyTypLinijki, Biezace.MaksymalnyTypLinijki))
			{
				if (Ds == null)
				{
					ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG("Empty list of bill lines", EnumTypLog.Information), null, "PobierzLinijkiRachunkow");
				}
				try
				{
					SortedList<long, Linijka> ListaLinijekPomocnicza = new SortedList<long, Linijka>();
					long idPowiazane = 0;
					Linijka L = new Linijka();
					foreach (DataRow item in Ds.Tables[0].Rows)
					{
						// Rows not marked PSZ_Wybrany are skipped entirely, both parent lines and
						// components.
						if (item["PSZ_Wybrany"] != DBNull.Value ? Convert.ToBoolean(item["PSZ_Wybrany"]) : false)
						{
							// A null DSL_DSLIDPowiazana becomes 0, which marks the row as a main
							// line.
							idPowiazane = item["DSL_DSLIDPowiazana"] == DBNull.Value ? 0 : Convert.ToInt64(item["DSL_DSLIDPowiazana"]);
							if (idPowiazane != 0)//element powiązany z linijką nadrzędną - jako składnik lub dodany
							{
								// A component finds its parent only if the parent row came earlier
								// in the result set and was kept; otherwise it is logged and
								// dropped.
								if (ListaLinijekPomocnicza.TryGetValue(idPowiazane, out L))//jeżeli w słowniku mamy obiekt linijka główna dla danej linijki to dodajemy ją jako skłądnik do tej linijki
								{
									Skladnik S = new Skladnik();
									if (S.FromDataRow(item))
									{
										L.Skladniki.Add(S);
									}
									else
									{
										ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG("Error in converting datarow to Skladnik", EnumTypLog.Exception), null, "PobierzLinijkiRachunkow");
									}
								}
								else
								{
									ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG("Error finding Linijka for skladnik", EnumTypLog.Exception), null, "PobierzLinijkiRachunkow");
								}
							}
							else
							{//linijka nie jest powiązana - jest linijką główną
								L = new Linijka();//na początku sparsujemy linijki nadrzędne później idąc do skłądników przypiszemy je do odpowiedniej linijki nadrzędnej
								if (L.FromDataRow(item))
								{
									// Lines whose state is at or above MaksymalnyTypLinijki are
									// not kept, so their components later fail the parent lookup
									// and are logged as errors.
									if (L.DSL_DLSID < Biezace.MaksymalnyTypLinijki)//te które uznano jako wydane mogą powalić aplikację - dlatego je wywalam
									{
										ListaLinijekPomocnicza.Add(L.DSL_ID, L);
									}
								}
								else
								{
									ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG("Error in converting datarow to Linijka", EnumTypLog.Exception), null, "PobierzLinijkiRachunkow");
								}
							}
						}
					}
					// With no kept lines, the bills are returned with their Linijki untouched.
					if (ListaLinijekPomocnicza.Count > 0)
					{
						foreach (Rachunek R in ListaRachunkowPomocnicza)
						{
							if (R.Linijki == null)
							{
								R.Linijki = new List<Linijka>();
							}
							else
							{
								// The list is cleared and refilled in place rather than replaced,
								// so anything holding this list sees the new lines.
								R.Linijki.Clear();
							}
							// Lines are ordered by serving order, then by state. Pozycja is each
							// line's index in that order.
							R.Linijki.AddRange(ListaLinijekPomocnicza.Values.Where(X => X.DSL_DSRID == R.DSR_ID).OrderBy(X => X.DSL_KolejnoscPodawania).ThenBy(X => X.DSL_DLSID));
							foreach (Linijka L2 in R.Linijki)
							{
								L2.Pozycja = R.Linijki.IndexOf(L2);
							}
							// The total counts only main lines, not components. For example, 2 ×
							// 12.50 + 1 × 8.00 = 33.00.
							R.DSR_KwotaRachunku = R.Linijki.Sum(X => X.DSL_Ilosc * X.DSL_CenaSprzedazyBrutto);
						}
					}
					// czyOK is set only when parsing finished; on an exception the input list is
					// returned with whatever lines were assigned so far.
					czyOK = true;
					ListaLinijekPomocnicza = null;
				}
				catch (Exception ex)
				{
					ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG("Error getting lines of bills", EnumTypLog.Exception), ex, "PobierzLinijkiRachunkow");
				}
			}
			return ListaRachunkowPomocnicza;
		}
		/// <summary>
		/// metoda pobiera stany na stanowisku garmażerki
		/// </summary>
		/// <returns>lista stanów artykułów</returns>
		public static List<Garmazerka> StanyGarmazerki()
		{
			// Without a station ID the method returns an empty list and makes no query.
			if (Biezace.STA_ID <= 0)
			{
				return new List<Garmazerka>();
			}
			string Dane = SQLDostep.PobierzGarmazerka_StanyArtykulow(Biezace.STA_ID);
			try
			{
				return Newtonsoft.Json.JsonConvert.DeserializeObject<List<Garmazerka>>(Dane) ?? new List<Garmazerka>();
			}
			catch (Exception)
			{
				// Unparsable JSON yields an empty list instead of an exception.
				return new List<Garmazerka>();
			}
		}
		public static bool InformacjeOWlascicieluLinijki(long DSLID, out int DSL_OPRID, out int DSR_OPRID, out bool CzyGrupowy)
		{
			DSL_OPRID = 0;
			DSR_OPRID = 0;
			CzyGrupowy = false;
			DataSet ds = SQLDostep.PobierzDataSet("DECLARE @DSLID BIGINT " +
				"SET @DSLID=" + DSLID.ToString() +
				" SELECT DSL_OPRID,DSR_OPRID,TOR_CzyGrupowy " +
				" FROM dbo.DSL_DokumentySprzedazyLinijki WITH (NOLOCK) " +
				"JOIN dbo.DSR_DokumentySprzedazyRachunki WITH (NOLOCK) ON DSL_DSRID=DSR_ID " +
				"JOIN dbo.TOR_TypyOtwarciaRachunku WITH (NOLOCK) ON DSR_TORID=TOR_ID " +
				"WHERE DSL_ID=@DSLID");
			// With no matching row, all out values stay 0 or false and the method returns false.
			if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
			{
				return false;
			}
			else
			{
				DSL_OPRID = ds.Tables[0].Rows[0]["DSL_OPRID"] != DBNull.Value ? Convert.ToInt32(ds.Tables[0].Rows[0]["DSL_OPRID"]) : 0;
				DSR_OPRID = ds.Tables[0].Rows[0]["DSR_OPRID"] != DBNull.Value ? Convert.ToInt32(ds.Tables[0].Rows[0]["DSR_OPRID"]) : 0;
				CzyGrupowy = ds.Tables[0].Rows[0]["TOR_CzyGrupowy"] != DBNull.Value ? Convert.ToBoolean(ds.Tables[0].Rows[0]["TOR_CzyGrupowy"]) : false;
				return true;
			}
		}
		public static void ZaktualizujRachunki(List<Rachunek> listaRachunkowPomocnicza)
		{
			// All replacing and sorting happens under LockRachunki, so readers taking the same
			// lock never see a half-sorted list.
			lock (Biezace.LockRachunki)
			{
				// Bills with no lines are dropped before publishing. Every bill must have a
				// non-null Linijki here, or Any throws.
				listaRachunkowPomocnicza = listaRachunkowPomocnicza
					.Where(X => X.Linijki.Any())
					.ToList();
				var ids = listaRachunkowPomocnicza.Select(X => X.DSR_ID).ToList();
				//usuwamy miejsca dla rachunków bez aktualnych linijek
				Biezace.ListaZmienionychMiejscRachunkowNaLiscie = Biezace.ListaZmienionychMiejscRachunkowNaLiscie
					.Where(X => ids.Contains(X.Value))
					.ToDictionary(X => X.Key, X => X.Value);
				//zamiana zmiennej do pracy od tej pory
				Biezace.Rachunki = listaRachunkowPomocnicza
					.Where(X => X.Linijki.Any())
					.ToList();
				ids = null;
				if (Biezace.JakZmieniamyRachunki == EnumPoCzymZmieniamyRachunki.PoCzasieOdZabonowaniaNajnowszejNiewydanejLinijki)
				{
					if (Biezace.CzyNoweRachunkiZLewej)
					{
						// OrderBy on a bool puts unpinned bills (false) before pinned ones. The
						// newest-first or oldest-first choice applies within each group.
						Biezace.Rachunki = Biezace.Rachunki.OrderBy(X => X.CzyPrzypiety).ThenByDescending(X => X.DataNajnowszejLinijki).ToList();
					}
					else
					{
						Biezace.Rachunki = Biezace.Rachunki.OrderBy(X => X.CzyPrzypiety).ThenBy(X => X.DataNajnowszejLinijki).ToList();
					}
				}
				else
				{
					if (Biezace.CzyNoweRachunkiZLewej)
					{
						Biezace.Rachunki = Biezace.Rachunki.OrderBy(X => X.CzyPrzypiety).ThenByDescending(X => X.DataNajstarszejLinijki).ToList();
					}
					else
					{
						Biezace.Rachunki = Biezace.Rachunki.OrderBy(X => X.CzyPrzypiety).ThenBy(X => X.DataNajstarszejLinijki).ToList();
					}
				}
				foreach (Rachunek R in Biezace.Rachunki)
				{
					// Pozycja is the bill's index after sorting, recomputed on every update.
					R.Pozycja = Biezace.Rachunki.IndexOf(R);//sortowanie po ich reorganizacji
				}
			}
		}
		/// <summary>
		/// metoda pobiera receptury artykułu dla pozycji Receptura w menu szczegółów linijki
		/// </summary>
		/// <param name="DSL_ID">ID dokumentu linijki</param>
		public static void PobierzRecepture(long DSL_ID)
		{
			decimal ILosc = 0;
			int ART_ID = 0;
			try
			{
				Linijka L;
				lock (Biezace.LockRachunki)//szukanie artykułu dla linijki
				{
					// If no bill holds this DSL_ID, L is null. The catch below leaves ILosc and
					// ART_ID at 0, so the method returns early.
					L = Biezace.Rachunki.SelectMany(X => X.Linijki).FirstOrDefault(X => X.DSL_ID == DSL_ID);
				}
				var A = L.DSL_Zawartosc;//czy zawartość nie jest nullem?
				ILosc = L.DSL_Ilosc;
				ART_ID = L.DSL_ARTID;
			}
			catch (Exception)
			{

			}
			// On a zero quantity or a missing article, RecepturaLista keeps its previous contents.
			if (ILosc <= 0 || ART_ID <= 0)
			//artykuł ma ilość 0 - jak elementy mogą być zużyte skoro nie produkujemy
			//artykuł nie istnieje
			{
				return;
			}
			string Dane = SQLDostep.PobierzReceptureArtykulu(ART_ID);//tu wychodzą pomniejszone składniki już o to co zostało wytworzone więc nie trzeba ich już mnożyć
			if (!string.IsNullOrEmpty(Dane))
			{
				try
				{
					var JSo = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Receptura>>(Dane);
					if (JSo != null)
					{
						// The lock is taken on the list instance being replaced, not on a fixed
						// object.
						lock (Biezace.RecepturaLista)
						{
							Biezace.RecepturaLista = JSo;
						}
					}
				}
				catch (Exception ex)
				{
					// On a JSON error the recipe list is reset to empty. An empty response leaves
					// the previous list in place.
					Biezace.RecepturaLista = new List<Receptura>();
					string W = ex.Message;
				}
			}
		}
		/// <summary>
		/// kontrola czasu systemowego, jeżeli istnienie połączenia z bazą wyznacza jej czas
		/// jeżeli nie pobiera z systemu - używa przy tym zmiennej do ustawiania przesunięcia
		/// co 12 godzin
		/// próbuje sprawdzać poprawność połączenia szybciej niż zwykle ale zwykle sprawdza czas raz na 12h
		/// </summary>
		/// <returns>czas z określoną przesunięciem determinowanym przez czasy połączenia z bazą danych</returns>
		private static DateTime OstatniaKontrola = DateTime.MinValue;
		private static TimeSpan RoznicaZSerwerem;
		public static DateTime Aktualnyczas()
		{
			DateTime CzasDT = DateTime.Now;
			// Within 12 hours of the last successful check, the stored server offset is applied
			// without querying, which keeps connection traffic low; the first call always queries,
			// because OstatniaKontrola starts at MinValue.
			if (CzasDT - OstatniaKontrola < TimeSpan.FromHours(12))//jeżeli było ustawiona zmiana czasu to ją używamy - zmiana czasu jest sprawdzana z zasady raz na 12h
			{
				var roznica = RoznicaZSerwerem;
				return CzasDT + RoznicaZSerwerem;
			}
			//sprawdzanie czy czasy nie różnią się od siebie - zbyt częste odpytywanie powodowało zbyt duży bardzo ruch na połączeniu
			try
			{
				DateTime czasZBazy;
				bool answer = DateTime.TryParse(SQLDostep.PobierzCzasZBazy(), out czasZBazy);
				if (!answer)
				{
					// Resetting to MinValue makes the next call query the server again instead of
					// waiting 12 hours; the previous offset is not applied here.
					OstatniaKontrola = DateTime.MinValue;
					return CzasDT;//coś poszło nie tak więc na traktujemy to jako zły czas
				}
				// The offset is server time minus device time. For example, if the server reads
				// 10:00:05 and the device 10:00:00, later calls add +5 s to DateTime.Now until the
				// next check.
				RoznicaZSerwerem = czasZBazy - CzasDT;
				OstatniaKontrola = CzasDT;
				return czasZBazy;
			}
			catch (Exception)
			{
				// OstatniaKontrola is left unchanged here, and it is already older than 12 hours,
				// so the next call retries the query.
				return CzasDT;//błąd? tak - zwracamy poprostu systemowy
			}
		}
		/// <summary>
		/// metoda pobiera nazwę restauracji ze zdalnej lokalizacji
		/// </summary>
		public static string PobierzNazweRestauracji()
		{
			return SQLDostep.PobierzNazweRestauracji(Biezace.STA_ID);
		}
		/// <summary>
		/// metoda pobiera ID - ilość cyfr wyświetlanych jako nr rachunku na ekranach KDS
		/// </summary>
		public static byte PobierzIloscCyfrNrR()
		{
			string WS_IloscCyfrNrR = SQLDostep.PobierzIloscCyfrNrR(Biezace.STA_ID);
			byte LCR;
			if (!string.IsNullOrWhiteSpace(WS_IloscCyfrNrR) && byte.TryParse(WS_IloscCyfrNrR, out LCR))
			{
				return LCR;
			}
			// Returns 0 when the setting is missing or not a whole number from 0 to 255.
			return 0;
		}
		#endregion
	}
	#endregion
}
