using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SelteNex
{
    /// <summary>
    /// Wspólne pola schematu nagłówka i linijek rachunku. ToStringData zapisuje obiekt jako JSON
    /// (enumy nazwami), który wraca przez SharedPreferences i bazę do FromStringData.
    /// </summary>
    public abstract class KonfiguracjaPolaRachunku
    {
        public string TekstWyswietlany { get; set; } = string.Empty;
        public int WielkoscCzcionki { get; set; }
        public bool CzyKursywa { get; set; }
        public bool CzyPodkreslenie { get; set; }
        public bool CzyPogrubienie { get; set; }

        public string ToStringData() => JsonConvert.SerializeObject(this, new StringEnumConverter());

        public override string ToString() => ToStringData();

        /// <summary>
        /// Null, gdy tekst nie jest zapisem tego typu.
        /// </summary>
        protected static T ZTekstu<T>(string data) where T : KonfiguracjaPolaRachunku
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(data);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
