// Stand-in for AndroidX.RecyclerView.Widget (Xamarin.AndroidX.RecyclerView): the list view, its adapter, holders, layout managers and touch helper.
using Android.Content;
using Android.OS;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    // Every item counts as visible: a layout pass on the UI thread (after SetAdapter, SetLayoutManager or NotifyDataSetChanged)
    // makes a holder for each position, binds the new and changed ones and shows their item views in order.
    public class RecyclerView : ViewGroup
    {
        internal Adapter PodpietyAdapter;
        internal LayoutManager Uklad;
        internal readonly List<OnScrollListener> Przewijanie = new();
        private readonly List<ViewHolder> uchwyty = new();
        private bool zaplanowany;
        internal int pierwsza;

        public RecyclerView(Context context) : base(context) { }

        public virtual void SetAdapter(Adapter adapter)
        {
            PodpietyAdapter?.Listy.Remove(this);
            PodpietyAdapter = adapter;
            adapter?.Listy.Add(this);
            Zmien(u => u.Clear());
        }

        public virtual void SetLayoutManager(LayoutManager layout)
        {
            Uklad = layout;
            if (layout != null) layout.Lista = this;
            Zmien(u => { });
        }

        public virtual void AddOnScrollListener(OnScrollListener listener) => Przewijanie.Add(listener);

        /// <summary>
        /// In this stub the scroll happens in one step, and dy counts items rather than pixels.
        /// AndroidX animates the scroll and reports pixel offsets to the listeners.
        /// </summary>
        public virtual void SmoothScrollToPosition(int position) => Looper.MainLooper.Wyslij(() =>
        {
            int dy = position - pierwsza;
            pierwsza = position;
            foreach (var s in Przewijanie.ToList()) s.OnScrolled(this, 0, dy);
        });

        // A change of the holders' list (null: a holder still to make) and a layout pass later.
        internal void Zmien(Action<List<ViewHolder>> zmiana)
        {
            zmiana(uchwyty);
            if (zaplanowany) return;
            zaplanowany = true;
            Looper.MainLooper.Wyslij(Uloz);
        }

        private void Uloz()
        {
            zaplanowany = false;
            RemoveAllViews();
            if (PodpietyAdapter == null || Uklad == null) return;
            int ile = PodpietyAdapter.ItemCount;
            for (; uchwyty.Count > ile; uchwyty.RemoveAt(ile)) if (uchwyty[ile] != null) uchwyty[ile].Pozycja = -1;
            while (uchwyty.Count < ile) uchwyty.Add(null);
            for (int i = 0; i < ile; i++)
            {
                var h = uchwyty[i];
                if (h == null)
                {
                    h = uchwyty[i] = PodpietyAdapter.OnCreateViewHolder(this, 0);
                    h.Nieaktualny = true;
                }
                h.Pozycja = i;
                if (h.Nieaktualny) PodpietyAdapter.OnBindViewHolder(h, i);
                h.Nieaktualny = false;
                (h.ItemView.Parent as ViewGroup)?.RemoveView(h.ItemView);
                AddView(h.ItemView);
            }
            // As RecyclerView, a layout pass reports a scroll of 0, 0.
            foreach (var s in Przewijanie.ToList()) s.OnScrolled(this, 0, 0);
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> Listy = new();

            protected Adapter() { }
            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public void NotifyDataSetChanged() => Zmien(u => u.ForEach(h => { if (h != null) h.Nieaktualny = true; }));
            private void Zmien(Action<List<ViewHolder>> zmiana) => Looper.MainLooper.Wyslij(() => Listy.ForEach(l => l.Zmien(zmiana)));
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            internal bool Nieaktualny;

            public ViewHolder(View itemView) { ItemView = itemView; }
            public View ItemView { get; }
            internal int Pozycja { get; set; } = -1;
            public int AdapterPosition => Pozycja;
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView Lista;
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0, Vertical = 1;

        public LinearLayoutManager(Context context) : this(context, Vertical, false) { }
        /// <summary>
        /// The orientation and reverseLayout arguments are ignored in this stub, so items are
        /// always stacked in adapter order. AndroidX instead lays them out horizontally or in
        /// reverse when asked.
        /// </summary>
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { }

        // The position last scrolled to, within the items; -1 with none.
        public int FindFirstVisibleItemPosition() => Math.Min(Lista?.pierwsza ?? 0, (Lista?.PodpietyAdapter?.ItemCount ?? 0) - 1);
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        /// <summary>
        /// spanCount is ignored in this stub, so items go one per row. AndroidX places them in
        /// spanCount columns.
        /// </summary>
        public GridLayoutManager(Context context, int spanCount) : base(context) { }
    }

    public class ItemTouchHelper : Java.Lang.Object
    {
        public const int Up = 1, Down = 2, Left = 4, Right = 8, Start = 16, End = 32;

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
