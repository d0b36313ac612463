/*
 * Holds one row of a table whose columns carry the URE_ prefix, as a table name, a table id and a
 * long value, built from a DataRow by FromDataRow.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using Microsoft.Data.SqlClient;
using Newtonsoft.Json;
using Plugin.Connectivity.Abstractions;
using SelteNex.Fragmenty;
using SelteNex.Klasy;
using SelteNex.Pomocnicze;
using System;
using System.Data;
using System.Data.Common;

namespace SelteNex.Klasy
{
    public class URE
    {
        public string URE_TabelaNazwa { get; set; } = string.Empty;
        public long URE_TabelaID { get; set; }
        public long URE_TS { get; set; }

        public static URE FromDataRow(DataRow row)
        {
            // Null or DBNull becomes an empty string, which stays empty.
            string Tab = WalkaZNullami.String2String(row["URE_TabelaNazwa"]);
            // The name is cut to its first three characters and uppercased, for example "orders"
            // becomes "ORD" and "ab" becomes "AB".
            if (Tab.Length > 3)
                Tab = Tab.Substring(0, 3).ToUpper();
            else Tab = Tab.ToUpper();

            return new URE
            {
                URE_TabelaNazwa = Tab,
                URE_TabelaID = WalkaZNullami.Long2Long(row["URE_TabelaID"]),
                URE_TS = WalkaZNullami.Long2Long(row["URE_TS"]),
            };
        }
    }
}
