/*
 * Turns comma-separated lists of decimal character codes into strings, one char per code, for
 * either the shared print footer setting or a font code list passed in.
 */
using System;
using Android.Graphics;

namespace SelteNex
{
    public static class PrinterHelpers
    {        

        public static string getFooter()
        {            
            string StringFooter = string.Empty;
            if (Biezace.FooterDruku == null)
            {
                // A null footer setting is replaced in the shared state with an empty string, so
                // later reads see an empty string rather than null.
                Biezace.FooterDruku = string.Empty;
            }
            foreach (string Wartosc in Biezace.FooterDruku.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                // Entries that are not integers are skipped without error, so "65,x,66" yields
                // "AB".
                if (int.TryParse(Wartosc, out int Kod))
                {
                    StringFooter += (char)Kod; // zakoduj znaki w składce footer
                }
            }
            return StringFooter;
        }

        public static string CreateFont(string font)
        {
            // zmieniana czcionka

            string Font = string.Empty;
            if (font == null) font = string.Empty;
            string[] kody = font.Split(',', StringSplitOptions.RemoveEmptyEntries);
            foreach (string ZnakLiczba in kody)
            {
                if (int.TryParse(ZnakLiczba, out int Kod))
                {
                    Font += (char)Kod;
                }
            }
            return Font;
        }
    }
}
