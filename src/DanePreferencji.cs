/*
 * Plain data holder pairing a name with a list of integer-keyed strings.
 */
using System.Collections.Generic;

namespace SelteNex
{
    public class DanePreferencji
    {
        public string Nazwa { get; set; }
        public List<KeyValuePair<int, string>> NazwaList { get; set; }

    }
}
