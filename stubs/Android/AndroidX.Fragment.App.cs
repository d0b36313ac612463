// Stand-in for AndroidX.Fragment.App (Xamarin.AndroidX.Fragment): fragments, their managers and transactions.
// Milestone 1 keeps the added fragments in a list; the lifecycle calls (OnAttach, OnCreateView, ...) come with the host.
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : Android.App.Activity
    {
        private FragmentManager menedzer;
        public virtual FragmentManager SupportFragmentManager => menedzer ??= new FragmentManager(this, null);
    }

    public class Fragment : Java.Lang.Object
    {
        private FragmentManager dzieci;
        internal FragmentManager Menedzer;
        internal int Kontener;

        public Fragment() { }
        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string Tag { get; internal set; }
        public Bundle Arguments { get; set; }
        public FragmentActivity Activity => Menedzer?.Host;
        public Context Context => Activity;
        public Fragment ParentFragment => Menedzer?.Rodzic;
        public Android.Content.Res.Resources Resources => (Context ?? throw new InvalidOperationException($"Fragment {this} not attached to a context.")).Resources;
        public FragmentManager ParentFragmentManager => Menedzer ?? throw new InvalidOperationException($"Fragment {this} not associated with a fragment manager.");
        public FragmentManager ChildFragmentManager => dzieci ??= new FragmentManager(null, this);

        public virtual void OnAttach(Context context) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnDestroyView() { }
    }

    public class DialogFragment : Fragment
    {
        public virtual void Show(FragmentManager manager, string tag) => manager.BeginTransaction().Add(this, tag).Commit();

        public virtual int Show(FragmentTransaction transaction, string tag)
        {
            transaction.Add(this, tag);
            return transaction.Commit();
        }

        public virtual void Dismiss() => Menedzer?.BeginTransaction().Remove(this).Commit();
    }

    public class FragmentManager : Java.Lang.Object
    {
        private readonly FragmentActivity aktywnosc;
        internal readonly Fragment Rodzic;
        internal readonly List<Fragment> Dodane = new();
        internal readonly List<FragmentTransaction> StosWstecz = new();
        internal readonly List<(FragmentLifecycleCallbacks wywolania, bool rekurencyjnie)> Obserwatorzy = new();

        internal FragmentManager(FragmentActivity aktywnosc, Fragment rodzic) { this.aktywnosc = aktywnosc; Rodzic = rodzic; }

        internal FragmentActivity Host => aktywnosc ?? Rodzic?.Activity;

        public virtual FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        // The last added fragment with that tag, as Android.
        public virtual Fragment FindFragmentByTag(string tag) => tag == null ? null : Dodane.LastOrDefault(f => f.Tag == tag);

        public virtual void RegisterFragmentLifecycleCallbacks(FragmentLifecycleCallbacks cb, bool recursive) => Obserwatorzy.Add((cb, recursive));

        public abstract class FragmentLifecycleCallbacks : Java.Lang.Object
        {
            protected FragmentLifecycleCallbacks() { }
            public virtual void OnFragmentAttached(FragmentManager fm, Fragment f, Context context) { }
            public virtual void OnFragmentDetached(FragmentManager fm, Fragment f) { }
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager menedzer;
        private readonly List<(Fragment fragment, int kontener, string tag, bool dodaj)> operacje = new();
        private bool naStos, wykonana;

        internal FragmentTransaction(FragmentManager menedzer) { this.menedzer = menedzer; }

        public virtual FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) { operacje.Add((fragment, containerViewId, tag, true)); return this; }
        public virtual FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);
        public virtual FragmentTransaction Remove(Fragment fragment) { operacje.Add((fragment, 0, null, false)); return this; }
        public virtual FragmentTransaction AddToBackStack(string name) { naStos = true; return this; }

        // Returns the back stack entry's id, or -1 when the transaction is not put on the back stack.
        public virtual int Commit()
        {
            if (wykonana) throw new InvalidOperationException("commit already called");
            wykonana = true;
            foreach (var (fragment, kontener, tag, dodaj) in operacje)
            {
                if (!dodaj)
                {
                    if (menedzer.Dodane.Remove(fragment)) fragment.Menedzer = null;
                    continue;
                }
                if (menedzer.Dodane.Contains(fragment)) throw new InvalidOperationException($"Fragment already added: {fragment}");
                (fragment.Menedzer, fragment.Kontener, fragment.Tag) = (menedzer, kontener, tag ?? fragment.Tag);
                menedzer.Dodane.Add(fragment);
            }
            if (!naStos) return -1;
            menedzer.StosWstecz.Add(this);
            return menedzer.StosWstecz.Count - 1;
        }
    }
}
