/*
 * Holds references to the container and three text views of one RecyclerView row, and styles the
 * text views once when the holder is created. The constructor looks the views up first, then gives
 * each text view the same colour, size and bold typeface; the container is only looked up, not
 * styled here.
 */
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using SelteNex.Pomocnicze;

namespace SelteNex.ViewHolders
{
    /// <summary>
    /// ViewHolder dla elementów garmażerki w RecyclerView.
    /// Inicjalizacja widoków i zastosowanie stylizacji.
    /// </summary>
    public class ViewHolderGarmazerka : RecyclerView.ViewHolder
    {
        public LinearLayoutCompat GarmazerkaLinearDoItemowRecyclera { get; private set; }
        public AppCompatTextView TV_NazwaItem { get; private set; }
        public AppCompatTextView TV_KategoriaItem { get; private set; }
        public AppCompatTextView TV_IloscItem { get; private set; }

        public ViewHolderGarmazerka(Android.Views.View p_View) : base(p_View)
        {
            // Must run before ApplyStyling, which uses the text view properties without a null
            // check; if an id is missing from the row layout, FindViewById returns null and
            // styling throws.
            InitializeViews(p_View);
            ApplyStyling();
        }

        /// <summary>
        /// Inicjalizuje referencje do widoków z layoutu.
        /// </summary>
        /// <param name="p_View">Widok root dla tego ViewHoldera.</param>
        private void InitializeViews(Android.Views.View p_View)
        {
            GarmazerkaLinearDoItemowRecyclera = p_View.FindViewById<LinearLayoutCompat>(Resource.Id.GarmazerkaLinearDoItemowRecyclera);
            TV_NazwaItem = p_View.FindViewById<AppCompatTextView>(Resource.Id.TV_NazwaItem);
            TV_KategoriaItem = p_View.FindViewById<AppCompatTextView>(Resource.Id.TV_KategoriaItem);
            TV_IloscItem = p_View.FindViewById<AppCompatTextView>(Resource.Id.TV_IloscItem);
        }

        /// <summary>
        /// Zastosowuje stylizację (kolory, zmienną wielkość czcionki, boldowanie).
        /// </summary>
        private void ApplyStyling()
        {
            // Colour, size and typeface are read once per holder, so later changes to these shared
            // values reach only holders created afterwards.
            var textColor = Pomocnicza.KolorTekstuListyPrzeplatanej;
            var fontSize = Biezace.WielkoscCzcionki;
            var typeface = Pomocnicza.typeFace;
            var typefaceStyle = Android.Graphics.TypefaceStyle.Bold;

            TV_NazwaItem.SetTextColor(textColor);
            TV_KategoriaItem.SetTextColor(textColor);
            TV_IloscItem.SetTextColor(textColor);

            // Sp units make the size follow the system font scale as well as fontSize.
            TV_NazwaItem.SetTextSize(Android.Util.ComplexUnitType.Sp, fontSize);
            TV_NazwaItem.SetTypeface(typeface, typefaceStyle);

            TV_KategoriaItem.SetTextSize(Android.Util.ComplexUnitType.Sp, fontSize);
            TV_KategoriaItem.SetTypeface(typeface, typefaceStyle);

            TV_IloscItem.SetTextSize(Android.Util.ComplexUnitType.Sp, fontSize);
            TV_IloscItem.SetTypeface(typeface, typefaceStyle);
        }
    }
}
