using Android.Runtime;

namespace SelteNex.Fragmenty
{
    /// <summary>
    /// Wspólna podstawa fragmentów konfiguracji: kroki ZnajdzObiekty, WpiszNazwy, Pokoloruj i PodepnijZdarzenia,
    /// które każdy fragment woła w swoim OnCreateView; fragment nadpisuje te, których potrzebuje.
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
