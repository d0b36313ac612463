/*
 * Static helpers that turn database values into plain .NET types. Most methods return a fixed
 * fallback for null, DBNull or a failed conversion instead of throwing, so row-mapping code such
 * as FromDataRow in TOR and URE needs no checks of its own. UniwersalnyString instead chooses a
 * text format by the value's runtime type.
 */
using Android.Content.Res;
using Android.Telephony;
using Android.Widget;
using Microsoft.Data.SqlClient;
using Plugin.Connectivity;
using SelteNex.Klasy;
using System;
using System.Net.Mail;

namespace SelteNex.Klasy
{
    public static class WalkaZNullami
    {
        /// <summary>
        /// Calls GetType first, so it needs a non-null argument. Any type not listed below, such as
        /// Double, returns an empty string.
        /// </summary>
        public static string UniwersalnyString(object Weszlo)
        {
            Type Typ = Weszlo.GetType();

            if (Typ.Name == "DBNull")
                return "";
            // Formats as year.month.day hour:minute with the seconds dropped.
            if (Typ.Name == "DateTime")
                return Convert.ToDateTime(Weszlo).ToString("yyyy.MM.dd HH:mm");
            if (Typ.Name == "Int16")
                return Convert.ToInt16(Weszlo).ToString().Trim();
            if (Typ.Name == "Int32")
                return Convert.ToInt32(Weszlo).ToString().Trim();
            if (Typ.Name == "Int64")
                return Convert.ToInt64(Weszlo).ToString().Trim();
            if (Typ.Name == "Byte")
                return Convert.ToByte(Weszlo).ToString().Trim();
            if (Weszlo.GetType() == typeof(String))
                return Convert.ToString(Weszlo);
            // Booleans become "0" or "1".
            if (Typ.Name == "Boolean")
            {
                if (Convert.ToBoolean(Weszlo) == false)
                    return "0";
                else return "1";
            }
            // The separator is normalised to a dot, so 12,50 formatted with a comma-decimal
            // culture becomes "12.50".
            if (Typ.Name == "Decimal")
                return Convert.ToDecimal(Weszlo).ToString().Trim().Replace(',', '.');

            return "";
        }
        /// <summary>
        /// Strings are parsed with the current culture by Convert, so the same text can give
        /// different numbers on devices set to different cultures.
        /// </summary>
        public static double Double2Double(object Weszlo)
        {
            if (Weszlo == null)
                return 0;
            if (Weszlo is DBNull)
                return 0.0;

            try
            {
                return Convert.ToDouble(Weszlo);
            }
            catch
            {
                return 0.0;
            }
        }
        public static decimal Decimal2Decimal(object Weszlo)
        {
            if (Weszlo == null)
                return 0;
            if (Weszlo is DBNull)
                return 0;

            try
            {
                return Convert.ToDecimal(Weszlo);
            }
            catch
            {
                return 0;
            }
        }
        public static bool Bool2Bool(object Weszlo)
        {
            if (Weszlo == null)
                return false;
            if (Weszlo is DBNull)
                return false;

            try
            {
                return Convert.ToBoolean(Weszlo);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// A value whose conversion throws gives the marker "----" instead of an empty string.
        /// </summary>
        public static string String2String(object Weszlo)
        {
            if (Weszlo == null)
                return string.Empty;
            if (Weszlo is DBNull)
                return string.Empty;

            try
            {
                return Convert.ToString(Weszlo);
            }
            catch
            {
                return "----";
            }
        }
        public static long Long2Long(object Weszlo)
        {
            if (Weszlo == null)
                return 0;
            if (Weszlo is DBNull)
                return 0;

            try
            {
                return Convert.ToInt64(Weszlo);
            }
            catch
            {
                return 0;
            }
        }
        public static ulong Ulong2Ulong(object Weszlo)
        {
            if (Weszlo == null)
                return 0;
            if (Weszlo is DBNull)
                return 0;

            try
            {
                return Convert.ToUInt64(Weszlo);
            }
            catch
            {
                return 0;
            }
        }
        public static int Int2Int(object Weszlo)
        {
            if (Weszlo == null)
                return 0;
            if (Weszlo is DBNull)
                return 0;

            try
            {
                return Convert.ToInt32(Weszlo);
            }
            catch
            {
                return 0;
            }
        }
        public static short Short2Short(object Weszlo)
        {
            if (Weszlo == null)
                return 0;
            if (Weszlo is DBNull)
                return 0;

            try
            {
                return Convert.ToInt16(Weszlo);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Out-of-range numbers also fall back, for example 300 makes Convert.ToByte throw and the
        /// result is 0.
        /// </summary>
        public static byte Byte2Byte(object Weszlo)
        {
            if (Weszlo == null)
                return 0;
            if (Weszlo is DBNull)
                return 0;

            try
            {
                return Convert.ToByte(Weszlo);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Null and DBNull give the fixed date built in the method, but a value that fails to
        /// convert gives the current time, so the two failure kinds produce different results.
        /// </summary>
        public static DateTime DateTime2DateTime(object Weszlo)
        {
            if (Weszlo == null)
                return new DateTime(2000, 1, 1);
            if (Weszlo is DBNull)
                return new DateTime(2000, 1, 1);

            try
            {
                return Convert.ToDateTime(Weszlo);
            }
            catch
            {
                return DateTime.Now;
            }
        }
        /// <summary>
        /// Unlike DateTime2DateTime, every failure here, including a failed conversion, gives null,
        /// so callers can tell a missing value from a real one.
        /// </summary>
        public static DateTime? DateTime2DateTimeNull(object Weszlo)
        {
            if (Weszlo == null)
                return null;
            if (Weszlo is DBNull)
                return null;

            try
            {
                return Convert.ToDateTime(Weszlo);
            }
            catch
            {
                return null;
            }
        }
    }
}
