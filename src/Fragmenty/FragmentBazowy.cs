using Android.Runtime;

namespace SelteNex.Fragmenty
{
    /// <summary>
    /// Wspólna podstawa fragmentów konfiguracji: OnCreateView wywołuje po kolei ZnajdzObiekty,
    /// WpiszNazwy, Pokoloruj i PodepnijZdarzenia; fragment nadpisuje te, których potrzebuje.
    /// </summary>
    public abstract class FragmentBazowy : AndroidX.Fragment.App.Fragment
    {
        public FragmentBazowy()
        {
        }

        protected FragmentBazowy(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual void ZnajdzObiekty() { }

        public virtual void WpiszNazwy() { }

        public virtual void Pokoloruj() { }

        public virtual void PodepnijZdarzenia() { }
    }
}
