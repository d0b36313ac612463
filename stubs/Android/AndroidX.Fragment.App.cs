// Stand-in for AndroidX.Fragment.App (Xamarin.AndroidX.Fragment): fragments with their lifecycle, managers, transactions
// (run on the UI thread after Commit, the back stack undoing them) and dialog fragments shown as dialogs.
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

        // Back undoes the last transaction put on the back stack; without one it finishes the activity.
        public override void OnBackPressed()
        {
            if (!SupportFragmentManager.Cofnij()) base.OnBackPressed();
        }
    }

    public class Fragment : Java.Lang.Object
    {
        private FragmentManager dzieci;
        internal FragmentManager Menedzer;
        internal int Kontener;
        internal bool Usuwany;

        public Fragment() { }
        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string Tag { get; internal set; }
        public Bundle Arguments { get; set; }
        public View View { get; internal set; }
        public FragmentActivity Activity => Menedzer?.Host;
        public Context Context => Activity;
        public Fragment ParentFragment => Menedzer?.Rodzic;
        public Android.Content.Res.Resources Resources => (Context ?? throw new InvalidOperationException($"Fragment {this} not attached to a context.")).Resources;
        public FragmentManager ParentFragmentManager => Menedzer ?? throw new InvalidOperationException($"Fragment {this} not associated with a fragment manager.");
        /// <summary>
        /// Made on first use even before the fragment is attached, where AndroidX throws
        /// IllegalStateException for a fragment that has no host yet.
        /// </summary>
        public FragmentManager ChildFragmentManager => dzieci ??= new FragmentManager(null, this);

        /// <summary>
        /// Of the fragment lifecycle only OnAttach, OnCreate, OnCreateView and OnDestroyView are
        /// ever called here, and the bundle passed in is always null. Unlike AndroidX,
        /// OnViewCreated, OnStart, OnResume, OnStop, OnDestroy and OnDetach never run.
        /// </summary>
        public virtual void OnAttach(Context context) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnDestroyView() { }
    }

    // Added without a container, its view goes into the dialog OnCreateDialog makes, shown once the fragment is added;
    // back cancels the dialog, and a dismissed dialog removes the fragment (OnDismiss).
    public class DialogFragment : Fragment
    {
        public Android.App.Dialog Dialog { get; private set; }

        public virtual Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => new Android.App.Dialog(Context);

        public virtual void OnDismiss(IDialogInterface dialog)
        {
            if (!Usuwany) Dismiss();
        }

        internal void UtworzDialog()
        {
            var dialog = Dialog = OnCreateDialog(null);
            dialog.PoZamknieciu = () => OnDismiss(dialog);
        }

        internal void ZamknijDialog()
        {
            Dialog?.Dismiss();
            Dialog = null;
        }

        public virtual void Show(FragmentManager manager, string tag) => manager.BeginTransaction().Add(this, tag).Commit();

        public virtual int Show(FragmentTransaction transaction, string tag)
        {
            transaction.Add(this, tag);
            return transaction.Commit();
        }

        // Undoes the back stack entry that showed it, else removes it.
        public virtual void Dismiss()
        {
            var menedzer = Menedzer;
            Looper.MainLooper.Wyslij(() =>
            {
                if (menedzer == null || Menedzer != menedzer) return;
                if (!menedzer.Cofnij(this)) menedzer.Usun(this);
            });
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        private readonly FragmentActivity aktywnosc;
        internal readonly Fragment Rodzic;
        internal readonly List<Fragment> Dodane = new();
        internal readonly List<FragmentTransaction> StosWstecz = new();
        private readonly List<(FragmentLifecycleCallbacks wywolania, bool rekurencyjnie)> obserwatorzy = new();

        internal FragmentManager(FragmentActivity aktywnosc, Fragment rodzic) { this.aktywnosc = aktywnosc; Rodzic = rodzic; }

        internal FragmentActivity Host => aktywnosc ?? Rodzic?.Activity;

        public virtual FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        // The last added fragment with that tag, as Android.
        public virtual Fragment FindFragmentByTag(string tag) => tag == null ? null : Dodane.LastOrDefault(f => f.Tag == tag);

        public virtual int BackStackEntryCount => StosWstecz.Count;

        public virtual void RegisterFragmentLifecycleCallbacks(FragmentLifecycleCallbacks cb, bool recursive) => obserwatorzy.Add((cb, recursive));

        // Undoes the last back stack entry (only if it added that fragment, when one is given).
        internal bool Cofnij(Fragment dodany = null)
        {
            if (StosWstecz.Count == 0 || (dodany != null && !StosWstecz[^1].Dodaje(dodany))) return false;
            var transakcja = StosWstecz[^1];
            StosWstecz.RemoveAt(StosWstecz.Count - 1);
            transakcja.Odwroc();
            return true;
        }

        // The callbacks registered here, and the recursive ones of the managers above.
        private IEnumerable<(FragmentManager, FragmentLifecycleCallbacks)> Obserwatorzy()
        {
            for (var m = this; m != null; m = m.Rodzic?.Menedzer)
                foreach (var (wywolania, rekurencyjnie) in m.obserwatorzy)
                    if (m == this || rekurencyjnie) yield return (m, wywolania);
        }

        internal void Dodaj(Fragment f, int kontener, string tag)
        {
            // Failures here are .NET InvalidOperationException and ArgumentException. With the
            // same messages, AndroidX throws Java.Lang.IllegalStateException and
            // IllegalArgumentException.
            if (Dodane.Contains(f)) throw new InvalidOperationException($"Fragment already added: {f}");
            ViewGroup rodzic = null;
            if (kontener != 0 && (rodzic = (Rodzic == null ? Host.FindViewById<View>(kontener) : Rodzic.View?.FindViewById<View>(kontener)) as ViewGroup) == null)
                throw new ArgumentException($"No view found for id 0x{kontener:x} for fragment {f.GetType().Name}");
            (f.Menedzer, f.Kontener, f.Tag, f.Usuwany) = (this, kontener, tag ?? f.Tag, false);
            Dodane.Add(f);
            f.OnAttach(Host);
            foreach (var (m, wywolania) in Obserwatorzy()) wywolania.OnFragmentAttached(m, f, Host);
            f.OnCreate(null);
            var dialog = kontener == 0 ? f as DialogFragment : null;
            dialog?.UtworzDialog();
            f.View = f.OnCreateView(new Inflater(Host), rodzic, null);
            if (f.View != null)
            {
                if (dialog != null) dialog.Dialog.SetContentView(f.View); else rodzic?.AddView(f.View);
            }
            dialog?.Dialog.Show();
        }

        internal void Usun(Fragment f)
        {
            if (!Dodane.Contains(f)) return;
            f.Usuwany = true;
            var dzieci = f.ChildFragmentManager;
            foreach (var dziecko in dzieci.Dodane.AsEnumerable().Reverse().ToList()) dzieci.Usun(dziecko);
            f.OnDestroyView();
            (f.View?.Parent as ViewGroup)?.RemoveView(f.View);
            (f as DialogFragment)?.ZamknijDialog();
            f.View = null;
            Dodane.Remove(f);
            foreach (var (m, wywolania) in Obserwatorzy()) wywolania.OnFragmentDetached(m, f);
            f.Menedzer = null;
        }

        internal void UsunWszystkie()
        {
            foreach (var f in Dodane.AsEnumerable().Reverse().ToList()) Usun(f);
        }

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
        private readonly List<(Fragment fragment, int kontener, string tag)> operacje = new();
        private readonly List<(Fragment fragment, int kontener, string tag, bool dodany)> wykonane = new();
        private bool naStos, zatwierdzona;

        internal FragmentTransaction(FragmentManager menedzer) { this.menedzer = menedzer; }

        public virtual FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Operacja(fragment, containerViewId, tag);
        public virtual FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);
        public virtual FragmentTransaction Remove(Fragment fragment) => Operacja(fragment, -1, null);
        public virtual FragmentTransaction AddToBackStack(string name) { naStos = true; return this; }

        private FragmentTransaction Operacja(Fragment fragment, int kontener, string tag)
        {
            operacje.Add((fragment, kontener, tag));
            return this;
        }

        // Runs on the UI thread after the current message, as Android; returns the back stack entry's index, or -1.
        public virtual int Commit()
        {
            if (zatwierdzona) throw new InvalidOperationException("commit already called");
            zatwierdzona = true;
            Looper.MainLooper.Wyslij(Wykonaj);
            // The index is the back stack size at Commit, before Wykonaj adds the entry. So two
            // back-stack commits still pending together return the same number, while AndroidX
            // gives each its own.
            return naStos ? menedzer.StosWstecz.Count : -1;
        }

        private void Wykonaj()
        {
            foreach (var (fragment, kontener, tag) in operacje)
            {
                if (kontener != -1)
                {
                    menedzer.Dodaj(fragment, kontener, tag);
                    wykonane.Add((fragment, kontener, tag, true));
                }
                else if (menedzer.Dodane.Contains(fragment))
                {
                    wykonane.Add((fragment, fragment.Kontener, fragment.Tag, false));
                    menedzer.Usun(fragment);
                }
            }
            if (naStos) menedzer.StosWstecz.Add(this);
        }

        internal bool Dodaje(Fragment fragment) => wykonane.Any(w => w.dodany && w.fragment == fragment);

        internal void Odwroc()
        {
            for (int i = wykonane.Count - 1; i >= 0; i--)
            {
                var (fragment, kontener, tag, dodany) = wykonane[i];
                if (dodany) menedzer.Usun(fragment); else menedzer.Dodaj(fragment, kontener, tag);
            }
        }
    }
}
