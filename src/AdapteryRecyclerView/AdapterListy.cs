using AndroidX.RecyclerView.Widget;

namespace SelteNex.AdapteryRecyclerView
{
    /// <summary>
    /// Lista pokazywana w RecyclerView: każdy element w widoku z układu Uklad, wypełnianym przez Pokaz.
    /// Pamięta utworzone uchwyty, żeby Biezace.PodajViewHolder* znajdowały te na liście.
    /// </summary>
    public class AdapterListy<T, VH> : RecyclerView.Adapter where VH : RecyclerView.ViewHolder
    {
        private readonly int Uklad;
        private readonly Func<View, VH> NowyUchwyt;
        private readonly Action<VH, T> Pokaz;
        private readonly List<VH> Uchwyty = new List<VH>();

        public AdapterListy(int Uklad, Func<View, VH> NowyUchwyt, Action<VH, T> Pokaz)
        {
            this.Uklad = Uklad;
            this.NowyUchwyt = NowyUchwyt;
            this.Pokaz = Pokaz;
        }

        public List<T> Dane { get; private set; } = new List<T>();

        /// <summary>
        /// Uchwyty związane z miejscem na liście.
        /// </summary>
        public IEnumerable<VH> Widoczne => Uchwyty.Where(X => X.AdapterPosition >= 0);

        /// <summary>
        /// Kończy się od razu (OperacjeKDS czeka na wynik na wątku UI).
        /// </summary>
        public Task<bool> ZmienDane(List<T> Nowe)
        {
            Dane = Nowe;
            NotifyDataSetChanged();
            return Task.FromResult(true);
        }

        public override int ItemCount => Dane.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var Uchwyt = NowyUchwyt(LayoutInflater.From(parent.Context).Inflate(Uklad, parent, false));
            Uchwyty.Add(Uchwyt);
            return Uchwyt;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position) => Pokaz((VH)holder, Dane[position]);
    }
}
