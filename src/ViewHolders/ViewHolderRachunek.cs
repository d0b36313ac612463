using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using SelteNex.Pomocnicze;

namespace SelteNex.ViewHolders
{
    /// <summary>
    /// ViewHolder dla paska rachunku - wyświetla teksty rachunku w kolorach zależnych od motywu.
    /// </summary>
    public class ViewHolderRachunek : RecyclerView.ViewHolder
    {
        public LinearLayoutCompat P_LinearLayout { get; private set; }
        public AppCompatTextView TekstItemu { get; private set; }
        public AppCompatTextView TekstItemuPrzyklad { get; private set; }

        /// <summary>
        /// Colours are read from the current theme only when the holder is created; a theme switch
        /// needs new holders to show.
        /// </summary>
        public ViewHolderRachunek(Android.Views.View p_View) : base(p_View)
        {
            InitializeViews(p_View);
        }

        /// <summary>
        /// Inicjalizuje referencje do widoków i stosuje stylizację paska.
        /// </summary>
        /// <param name="p_View">Widok root dla tego ViewHoldera.</param>
        private void InitializeViews(Android.Views.View p_View)
        {
            TekstItemu = p_View.FindViewById<AppCompatTextView>(Resource.Id.TekstItemu);
            TekstItemuPrzyklad = p_View.FindViewById<AppCompatTextView>(Resource.Id.TekstItemuPrzyklad);
            P_LinearLayout = p_View.FindViewById<LinearLayoutCompat>(Resource.Id.P_LinearLayout);

            // Stylizacja tła paska
            P_LinearLayout.BackgroundTintList = Pomocnicza.KolorMenu;

            // Stylizacja kolorów tekstu
            if (Biezace.AktualnyMotyw == EnumMotywyAplikacji.HighContrast)
            {
                TekstItemu.SetTextColor(Pomocnicza.KolorFontuListyRachunku);
            }
            else
            {
                TekstItemu.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            }

            // The sample text keeps the bottom-menu colour in all themes, including high contrast.
            TekstItemuPrzyklad.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
        }
    }
}
