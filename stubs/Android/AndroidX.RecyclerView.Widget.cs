// Stand-in for AndroidX.RecyclerView.Widget (Xamarin.AndroidX.RecyclerView): the list view, its adapter, holders, layout managers and touch helper.
// Milestone 1 keeps the adapter and layout manager; binding the visible items comes with the host.
using Android.Content;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        internal Adapter PodpietyAdapter;
        internal LayoutManager Uklad;
        internal readonly List<OnScrollListener> Przewijanie = new();

        public RecyclerView(Context context) : base(context) { }

        public virtual void SetAdapter(Adapter adapter) => PodpietyAdapter = adapter;
        public virtual void SetLayoutManager(LayoutManager layout) => Uklad = layout;
        public virtual void AddOnScrollListener(OnScrollListener listener) => Przewijanie.Add(listener);

        public abstract class Adapter : Java.Lang.Object
        {
            protected Adapter() { }
            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public void NotifyDataSetChanged() { }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            public ViewHolder(View itemView) { ItemView = itemView; }
            public View ItemView { get; }
            public int AdapterPosition { get; internal set; } = -1;
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context) { }
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context) { SpanCount = spanCount; }
        public int SpanCount { get; }
    }

    public class ItemTouchHelper : Java.Lang.Object
    {
        public const int Up = 1, Down = 2, Left = 4, Right = 8, Start = 16, End = 32;

        internal readonly Callback Wywolania;
        public ItemTouchHelper(Callback callback) { Wywolania = callback; }

        public abstract class Callback : Java.Lang.Object
        {
            protected Callback() { }
            public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);
            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);
            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);

            // As AndroidX: idle flags in the low byte, swipe flags in the next, drag flags in the third.
            public static int MakeMovementFlags(int dragFlags, int swipeFlags) => (swipeFlags | dragFlags) | (swipeFlags << 8) | (dragFlags << 16);
        }
    }
}
