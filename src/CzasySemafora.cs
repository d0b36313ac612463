namespace SelteNex;

/// <summary>
/// Timestamps compared against values read from the database to decide whether order data has
/// changed.
/// </summary>
public class CzasySemafora
{
    /// <summary>
    /// Czas zmian rachunkow oparty o zewnetrzna baze danych
    /// </summary>
    public DateTime CzasZmianyRachunkow { get; set; } = DateTime.MinValue;
    /// <summary>
    /// Czas zmian rachunkow oparty o zewnetrzna baze danych.
    /// Czas bede powiekszal o odpowiednie wartosci podczas pobierania danych z bazy
    /// gdzie sa dwie tabele rachunkow brane pod uwage - ZALTARENTransakcje oraz ZALTARENTransakcje2 (dziennik)
    /// Dlatego nalezy aktualizowac tylko ten czas
    /// </summary>
    public DateTime CzasZmianyRachunkowKDS { get; set; } = DateTime.MinValue;

    public CzasySemafora()
    {
        CzasZmianyRachunkow = DateTime.MinValue;
        CzasZmianyRachunkowKDS = DateTime.MinValue;
    }

    /// <summary>
    /// Zwraca czy podane czasy sa pozniej 
    /// </summary>
    /// <param name="Odczytane"></param>
    /// <returns></returns>
    public bool JestPozniej(CzasySemafora Odczytane)
    {
        // Only the KDS timestamp takes part in the comparison; CzasZmianyRachunkow is ignored.
        // Equal times return false, so only a strictly later time counts as new data.
        if (this.CzasZmianyRachunkowKDS > Odczytane.CzasZmianyRachunkowKDS)
        {
            //jak ten jest pozniej niz odczytany to jest true
            return true;
        }
        //w przeciwnym wypadku false
        return false;
    }

    public bool PosunSemafory()
    {
        // The local time is kept one second ahead of the value written to the database, so a later
        // JestPozniej against the stored time returns true. For example, at 12:00:00 the local
        // value is 12:00:01 and 12:00:00 is sent.
        this.CzasZmianyRachunkowKDS = DateTime.Now.AddSeconds(1.0);
        return SQLDostep.PrzesunSemafor(this.CzasZmianyRachunkowKDS.AddSeconds(-1.0));
    }
}
