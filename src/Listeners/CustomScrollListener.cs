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
            // Called on every scroll callback, including the one RecyclerView sends with dx and dy
            // both 0 after a layout pass. So a list refreshed without any touch also resets the
            // last-activity time.
            Biezace.ZmienCzasOstatnieKlikniecie();
        }
    }
}
