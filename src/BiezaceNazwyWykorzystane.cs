/*
 * Holds one lazily created shared instance whose string properties cache translated labels. Each
 * label is computed once by NazwyZTlumaczeniem.NazwaPoTlumaczeniu when the instance is built, so
 * later code reads the property instead of translating again.
 */
using Microsoft.Data.SqlClient;
using Newtonsoft.Json;

namespace SelteNex;

public class BiezaceNazwyWykorzystane
{
    static BiezaceNazwyWykorzystane? m_Obiekt = null;

    public static BiezaceNazwyWykorzystane Singleton
    {
        get
        {
            if (m_Obiekt == null)
            {
                // The instance is built on first access, so the first read of Singleton is the one
                // that runs all the translations in the constructor.
                m_Obiekt = new BiezaceNazwyWykorzystane();
            }
            return m_Obiekt;
        }
    }


    /// <summary>
    /// Nazwy uzywane w aplikacji zeby nie wybierac za kazdym razem w querach
    /// </summary>
    public BiezaceNazwyWykorzystane() 
    {
        // The source texts keep their leading or trailing spaces and colon, for example " min" and
        // "Stolik : ", because they are passed to the translation exactly as written.
        NazwaMinimum = NazwyZTlumaczeniem.NazwaPoTlumaczeniu(" min");
        NazwaDostawa = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Dostawa");
        NazwaNaWynos = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Na wynos");
        NazwaNaStolik = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Na stolik");
        NazwaZOpisem = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Z opisem");
        NazwaBrak = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Brak");
        NazwaStolik = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Stolik : ");
        NazwaWiele = NazwyZTlumaczeniem.NazwaPoTlumaczeniu(" Wiele");
    }

    public string NazwaMinimum { get; set; }
    public string NazwaDostawa { get; set; }

    public string NazwaNaWynos { get; set; }

    public string NazwaNaStolik { get; set; }

    public string NazwaZOpisem { get; set; }

    public string NazwaBrak { get; set; }

    /// <summary>
    /// Wystepuje w Stolik 1
    /// </summary>
    public string NazwaStolik { get; set; }

    /// <summary>
    /// Wystepuje w Stolik -1 Wiele
    /// </summary>
    public string NazwaWiele { get; set; }

    /// <summary>
    /// Unlike the other properties, SSPNazwa is not assigned in the constructor, so it stays null
    /// until something sets it.
    /// </summary>
    public string SSPNazwa { get; set; }





}
