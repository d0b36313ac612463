/*
 * Formats dates, quantities and money amounts as display strings. The money masks are built lazily
 * from the shared decimal-digit setting and cached in static fields, where an empty string marks a
 * mask that needs rebuilding; assigning the setting clears all three caches. Numbers use the
 * current culture's separators except where a comma is explicitly replaced.
 */
using System;

namespace SelteNex
{
    public static class Wyswietlanie
    {
        public static string RokMiesiacDzien(DateTime date)
        {
            return date.ToString("yyyy.MM.dd");
        }

        public static string RokMiesiacDzienGodzina(DateTime date)
        {
            return date.ToString("yyyy.MM.dd HH:mm");
        }

        public static string GodzinaMinuta(DateTime date)
        {
            // Only the hour and minute are read: 01:05 gives "01:05", 00:05 gives "05" plus the
            // translated minute suffix, and anything under a minute, seconds included, gives "-".
            if (date.Hour > 0)
            {
                return date.ToString("HH:mm");
            }
            else if (date.Minute > 0)
            {
                return date.ToString("mm") + NazwyZTlumaczeniem.NazwaPoTlumaczeniu(" min");
            }
            else
            {
                return "-";
            }
        }

        private static byte m_IloscCyfrDziesietnychDlaKwot = 0;
        private static string m_MaskaDlaKwotSkrocona = string.Empty;
        private static string m_MaskaDlaKwotMinimalna = string.Empty;
        private static string m_MaskaDlaKwotMinimalnaZerowa = string.Empty;
        public static string MaskaDlaKwotSkrocona
        {
            get
            {
                if (m_MaskaDlaKwotSkrocona.Length == 0)
                {
                    m_MaskaDlaKwotSkrocona = "N" + IloscCyfrDziesietnychDlaKwot.ToString().Trim();
                }
                return m_MaskaDlaKwotSkrocona;
            }
        }

        public static string MaskaDlaKwotMinimalna
        {
            get
            {
                if (m_MaskaDlaKwotMinimalna.Length == 0)
                {
                    // There are only two cases: up to 2 digits gives "#.##", and more than 2 gives
                    // one extra #, so output never shows more than three decimals.
                    m_MaskaDlaKwotMinimalna = "#.##" + (IloscCyfrDziesietnychDlaKwot > 2 ? "#" : string.Empty);
                }
                return m_MaskaDlaKwotMinimalna;
            }
        }

        public static string MaskaDlaKwotMinimalnaZerowa
        {
            get
            {
                if (m_MaskaDlaKwotMinimalnaZerowa.Length == 0)
                {
                    m_MaskaDlaKwotMinimalnaZerowa = "f" + IloscCyfrDziesietnychDlaKwot.ToString();
                }
                return m_MaskaDlaKwotMinimalnaZerowa;
            }
        }
        public static byte IloscCyfrDziesietnychDlaKwot
        {
            get
            {
                return m_IloscCyfrDziesietnychDlaKwot;
            }
            // Clearing the cached masks makes each getter rebuild from the new digit count on its
            // next read.
            set
            {
                m_IloscCyfrDziesietnychDlaKwot = value;
                m_MaskaDlaKwotSkrocona = string.Empty;
                m_MaskaDlaKwotMinimalna = string.Empty;
                m_MaskaDlaKwotMinimalnaZerowa = string.Empty;
            }
        }

        public static string IloscWPostaciString(decimal Ilosc, bool CzyZLiteDB = true)
        {
            if (Ilosc >= 0)
            {
                // The sign is dropped, so -2.5 and 2.5 both give "2.5"; at most three decimals are
                // shown, with trailing zeros trimmed.
                return Ilosc.ToString("0.###");
            }
            else
            {
                return (-Ilosc).ToString("0.###");
            }
        }

        public static string ZawartosWPostaciString(decimal Zawartosc)
        {
            string MaskaStandardowa = "0.###";

            // A value of exactly 1, including 1.000 because decimal equality ignores scale, is
            // shown as nothing.
            if (Zawartosc == 1)
            {
                return string.Empty;
            }

            return Zawartosc.ToString(MaskaStandardowa).Replace(',', '.');
        }

        public static string KwotaWPostaciString(decimal Kwota)
        {
            string wynik;

            if (Kwota >= 0)
            {
                wynik = Kwota.ToString(MaskaDlaKwotMinimalna);
            }
            else
            {
                wynik = (-Kwota).ToString(MaskaDlaKwotMinimalna);
            }
            // The # mask prints no digit before the separator for values below one, so a zero is
            // prepended: 0.5 gives ".5" then "0.5", -0.5 ends as "-0.5", and 0 gives "" then "0".
            if (Kwota < 1 && Kwota > -1)
            {
                wynik = "0" + wynik;
            }
            if (Kwota < 0)
            {
                wynik = "-" + wynik;
            }

            return wynik;
        }
        public static string KwotaWPostaciFinansowejString(decimal Kwota)
        {

            // The N mask groups thousands and always shows the configured number of decimals; for
            // example, 1234.5 with 2 digits is "1,234.50" under an English culture.
            return Kwota.ToString(MaskaDlaKwotSkrocona);
        }
    }
}
