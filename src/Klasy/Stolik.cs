/*
 * Holds a table's id, name and number, filled in place from a DataRow's STO_ columns.
 */
using System;
using System.Data;

namespace SelteNex.Klasy
{
    public class Stolik
    {
        public int ID { get; set; }

        public string Nazwa { get; set; }

        public short Numer { get; set; }

        public Stolik()
        {
            this.ID = 0;
            this.Nazwa = "";
            this.Numer = 0;
        }

        public void FromDataRow(DataRow r)
        {
            try
            {
                // The casts need int and short columns; any exception stops the copy and keeps the
                // fields already set.
                this.ID = (int)r["STO_ID"];
                this.Nazwa = r["STO_Nazwa"].ToString();
                this.Numer = (short)r["STO_Nr"];
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }
        }
    }
}
