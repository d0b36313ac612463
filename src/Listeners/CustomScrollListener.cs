namespace SelteNex.Listeners
{
    using AndroidX.RecyclerView.Widget;
    /// <summary>
    /// Hooked onto a RecyclerView so that scrolling counts as user activity, the same as a click.
    /// </summary>
    public class CustomScrollListener : RecyclerView.OnScrollListener
    {
        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);
            // The callback RecyclerView sends with dx and dy both 0 after a layout pass is no
            // scroll, so a list refreshed without any touch leaves the last-activity time.
            if (dx != 0 || dy != 0)
                Biezace.ZmienCzasOstatnieKlikniecie();
        }
    }
}
