/*
 * Connects a RecyclerView ItemTouchHelper to an adapter through the ITemTouchHelperAdapter
 * interface: drags in any direction pass source and target positions to OnItemMove, and horizontal
 * swipes pass the swiped position to OnItemDismiss.
 */
using AndroidX.RecyclerView.Widget;

namespace SelteNex
{
    public class SimpleItemTouchHelperCallback : ItemTouchHelper.Callback
    {
        private readonly ITemTouchHelperAdapter _mAdapter;

        // Konstruktor przyjmuje adapter, ktory implementuje nasz interfejs
        public SimpleItemTouchHelperCallback(ITemTouchHelperAdapter adapter)
        {
            _mAdapter = adapter;
        }

        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            // Konfiguracja kierunków: przeciąganie we wszystkich kierunkach, przesuwanie w poziomie.
            return MakeMovementFlags(ItemTouchHelper.Up | ItemTouchHelper.Down | ItemTouchHelper.Left | ItemTouchHelper.Right,
                                     ItemTouchHelper.Left | ItemTouchHelper.Right | ItemTouchHelper.Start | ItemTouchHelper.End);
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            // Powiadomienie adaptera o zamianie miejsc
            _mAdapter.OnItemMove(viewHolder.AdapterPosition, target.AdapterPosition);
            // Returning true tells ItemTouchHelper that the item now sits at the target position,
            // so the adapter's OnItemMove has to reorder its data before this returns.
            return true;
        }

        /// <summary>
        /// The swipe direction is ignored, so a swipe either way dismisses the item.
        /// </summary>
        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            // Powiadomienie o usunięciu
            _mAdapter.OnItemDismiss(viewHolder.AdapterPosition);
        }
    }
}
