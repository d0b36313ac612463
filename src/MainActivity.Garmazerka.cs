/*
 * Shows the station's stock list of articles and sets one article's quantity to the number typed
 * above the list when its row is tapped. PodepnijGarmazerke must run first, because it builds the
 * adapter whose view holders send each row click to UstawIlosc. OdswiezGarmazerke can run off the
 * UI thread, since it queries stock on the calling thread and touches views only inside
 * RunOnUiThread. A successful UstawIlosc empties the field and refreshes the list.
 */
using System.Globalization;
using AndroidX.RecyclerView.Widget;
using SelteNex.AdapteryRecyclerView;
using SelteNex.Klasy;
using SelteNex.Pomocnicze;
using SelteNex.ViewHolders;

namespace SelteNex
{
    /// <summary>
    /// Garmażerka na ekranie głównym (Biezace.CzyWyswietlacGarmazerke): stany artykułów stanowiska,
    /// odświeżane z rachunkami; dotknięty artykuł dostaje ilość wpisaną w polu nad listą.
    /// </summary>
    public partial class MainActivity
    {
        private AdapterListy<Garmazerka, ViewHolderGarmazerka> AdapterGarmazerki;
        private EditText PoleIlosciGarmazerki;

        private void PodepnijGarmazerke()
        {
            PoleIlosciGarmazerki = FindViewById<EditText>(Resource.Id.editTextIloscGarmazerki);
            PoleIlosciGarmazerki.Hint = NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.NazwaIlosc);
            AdapterGarmazerki = new(Resource.Layout.pozycja_garmazerki, V =>
            {
                var H = new ViewHolderGarmazerka(V);
                // The position is read when the click happens, so a reused row reports the article
                // it shows now.
                V.Click += (s, e) => UstawIlosc(AdapterGarmazerki.Dane[H.AdapterPosition].SXA_ARTID);
                return H;
            }, (H, G) =>
            {
                H.TV_NazwaItem.Text = G.ART_Nazwa;
                H.TV_KategoriaItem.Text = G.KAT_Nazwa;
                H.TV_IloscItem.Text = Wyswietlanie.IloscWPostaciString(G.SXA_Ilosc);
            });
            var Lista = FindViewById<RecyclerView>(Resource.Id.recyclerViewGarmazerka);
            Lista.SetLayoutManager(new LinearLayoutManager(this));
            Lista.SetAdapter(AdapterGarmazerki);
        }

        /// <summary>
        /// Stany czyta wątek wołający, listę pokazuje (albo chowa, gdy garmażerka wyłączona) wątek UI.
        /// </summary>
        private void OdswiezGarmazerke()
        {
            // With the display turned off no query runs, and the null result hides the whole
            // panel.
            var Stany = Biezace.CzyWyswietlacGarmazerke ? SQLObiekty.StanyGarmazerki() : null;
            RunOnUiThread(() =>
            {
                FindViewById<View>(Resource.Id.linearLayoutGarmazerka).Visibility = Stany == null ? ViewStates.Gone : ViewStates.Visible;
                // A null result leaves the adapter's last data in place while the panel is hidden.
                if (Stany != null)
                    AdapterGarmazerki.ZmienDane(Stany);
            });
        }

        /// <summary>
        /// Pusta, nieliczbowa albo ujemna ilość nie idzie do bazy (przecinek działa jak kropka).
        /// </summary>
        private void UstawIlosc(int ARTID)
        {
            // Only digits and one decimal point are accepted, e.g. "1,5" becomes "1.5" and parses
            // to 1.5, while "-2", "1 000" and an empty field fail.
            if (!decimal.TryParse(PoleIlosciGarmazerki.Text.Trim().Replace(',', '.'), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var Ilosc))
                Pomocnicza.DisplayToast(NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.NazwaNiepoprawnaWartosc), this);
            else if (!OperacjeKDS.GarmazerkaZmienIlosc(new Garmazerka { SXA_ARTID = ARTID, SXA_Ilosc = Ilosc }))
                Pomocnicza.DisplayToast(NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.NazwaNieUdaloSieWprowadzicZmian), this);
            else
            {
                // The field is cleared only after a successful change, and the list is reloaded to
                // show the new quantity.
                PoleIlosciGarmazerki.Text = string.Empty;
                OdswiezGarmazerke();
            }
        }
    }
}
