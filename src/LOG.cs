namespace SelteNex
{
    /// <summary>
    /// Wpis logu zapisywany przez ObslugaPrefencjiDoZapisuKonfiguracji.Zapisz_LOG.
    /// </summary>
    public class LOG
    {
        public string Kontent { get; set; } = string.Empty;
        public DateTime Czas { get; set; } = DateTime.Now;
        public EnumTypLog Typ { get; set; } = EnumTypLog.Information;

        public LOG() { }

        public LOG(string kontent, EnumTypLog typ)
        {
            Kontent = kontent;
            Typ = typ;
        }

        /// <summary>
        /// Wpisy są dopisywane do pliku jeden za drugim, więc każdy kończy się nową linią.
        /// </summary>
        public override string ToString() => $"{Czas:yyyy.MM.dd HH:mm:ss} {Typ}: {Kontent}\n";
    }
}
