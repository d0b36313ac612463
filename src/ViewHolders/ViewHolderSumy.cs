using AndroidX.RecyclerView.Widget;

namespace SelteNex.ViewHolders
{
    /// <summary>
    /// Wiersz panelu sum (Biezace.ListaSumaPomocnicza): ilość i nazwa artykułu.
    /// </summary>
    public class ViewHolderSumy : RecyclerView.ViewHolder
    {
        public ViewHolderSumy(View itemView) : base(itemView) { }

        public void Pokaz(KeyValuePair<string, decimal> Suma) => ((TextView)ItemView).Text = Wyswietlanie.IloscWPostaciString(Suma.Value) + " x " + Suma.Key;
    }
}
