namespace SelteNex
{
    /// <summary>
    /// Adapter, któremu SimpleItemTouchHelperCallback przekazuje przeciągnięcie i przesunięcie pozycji.
    /// </summary>
    public interface ITemTouchHelperAdapter
    {
        void OnItemMove(int fromPosition, int toPosition);
        void OnItemDismiss(int position);
    }
}
