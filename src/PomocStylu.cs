/*
 * Toggles a row's selected state in the shared list Biezace.ListaZaznaczonychIDLinijek and
 * restyles the row to match. NadajStylLinijce and NadajStylLinijceHK map a type code to a pair of
 * drawable resources, one for the selected look and one for the plain look, and pass that pair on.
 * The HK variant also styles the parent FrameLayout. Each call flips the state: an ID not in the
 * list is added and drawn selected, and an ID already in it is removed and drawn plain.
 */
using AndroidX.ConstraintLayout.Widget;
using SelteNex.Pomocnicze;

namespace SelteNex
{
    public class PomocStylu
    {
        /// <summary>
        /// Types 0 and 1 each pick their own resource pair; any other value, negative ones
        /// included, falls to the default pair.
        /// </summary>
        public void NadajStylLinijceHK(ConstraintLayout p_constraintLayout, long DSL_ID, int Typ)
        {
            switch (Typ)
            {
                case 0: NadajResourceLinijceHK(p_constraintLayout, DSL_ID, 2131230878, 2131230876); break;
                case 1: NadajResourceLinijceHK(p_constraintLayout, DSL_ID, 2131230875, 2131230873); break;
                default: NadajResourceLinijceHK(p_constraintLayout, DSL_ID, 2131230884, 2131230870); break;
            }
        }

        /// <summary>
        /// The parent must be a FrameLayout, since the as-cast gives null otherwise. Its tint and
        /// padding are cleared first, so a frame left styled by the HK path does not remain around
        /// this row.
        /// </summary>
        public void NadajStylLinijce(ConstraintLayout p_constraintLayout, long DSL_ID, int Typ)
        {
            var frameLayout = p_constraintLayout.Parent as Android.Widget.FrameLayout;
            frameLayout.BackgroundTintList = Android.Content.Res.ColorStateList.ValueOf(Android.Graphics.Color.Transparent);
            frameLayout.SetPadding(0, 0, 0, 0);

            switch (Typ)
            {
                case 0: NadajResourceLinijce(p_constraintLayout, DSL_ID, 2131230877, 2131230871); break;
                case 1: NadajResourceLinijce(p_constraintLayout, DSL_ID, 2131230874, 2131230872); break;
                default: NadajResourceLinijce(p_constraintLayout, DSL_ID, 2131230883, 2131230869); break;
            }
        }

        /// <summary>
        /// RemoveAll drops every copy of the ID, so duplicates in the list are all cleared in one
        /// deselect.
        /// </summary>
        public void NadajResourceLinijce(ConstraintLayout p_constraintLayout, long DSL_ID, int ResourceZaznaczony, int Resource)
        {
            if (!Biezace.CzyListaZaznaczonychZawieraDSLID(DSL_ID))
            {
                lock (Biezace.ListaZaznaczonychIDLinijek) Biezace.ListaZaznaczonychIDLinijek.Add(DSL_ID);
                p_constraintLayout.SetBackgroundResource(ResourceZaznaczony);
                // Selected rows get the shared highlight tint; setting it to null on deselect
                // returns the drawable to its own colours.
                p_constraintLayout.BackgroundTintList = Pomocnicza.KolorZaznaczonejLinijki;
            }
            else
            {
                lock (Biezace.ListaZaznaczonychIDLinijek) Biezace.ListaZaznaczonychIDLinijek.RemoveAll(X => X == DSL_ID);
                p_constraintLayout.SetBackgroundResource(Resource);
                p_constraintLayout.BackgroundTintList = null;
            }
        }

        /// <summary>
        /// The selected look is applied to the parent frame as well: it gets the spinner icon tint,
        /// a 3-pixel right padding and the selected resource. Deselecting sets the tint to
        /// transparent and the padding back to zero.
        /// </summary>
        private void NadajResourceLinijceHK(ConstraintLayout p_constraintLayout, long DSL_ID, int ResourceZaznaczony, int Resource)
        {
            var frameLayout = p_constraintLayout.Parent as Android.Widget.FrameLayout;

            if (!Biezace.CzyListaZaznaczonychZawieraDSLID(DSL_ID))
            {
                lock (Biezace.ListaZaznaczonychIDLinijek) Biezace.ListaZaznaczonychIDLinijek.Add(DSL_ID);
                frameLayout.BackgroundTintList = Pomocnicza.KolorIkonySpinnera;
                frameLayout.SetPadding(0, 0, 3, 0);
                frameLayout.SetBackgroundResource(ResourceZaznaczony);
                p_constraintLayout.SetBackgroundResource(ResourceZaznaczony);
               
            }
            else
            {
                lock (Biezace.ListaZaznaczonychIDLinijek) Biezace.ListaZaznaczonychIDLinijek.RemoveAll(X => X == DSL_ID);
                frameLayout.BackgroundTintList = Android.Content.Res.ColorStateList.ValueOf(Android.Graphics.Color.Transparent); 
                frameLayout.SetPadding(0, 0, 0, 0);
                frameLayout.SetBackgroundResource(Resource);
                p_constraintLayout.SetBackgroundResource(Resource);
            }
        }
    }
}
