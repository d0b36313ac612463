// Stand-in for Android.Views (Mono.Android): the view tree with ids, tags, visibility, colours, focus and click events, built from layout XML.
using System.Globalization;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public interface IViewParent : IJavaObject
    {
    }

    public abstract class LayoutInflater : Java.Lang.Object
    {
        protected LayoutInflater(Context context) { Context = context; }

        public static LayoutInflater From(Context context) => (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

        public virtual Context Context { get; }

        public virtual View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        // The layout's XML from res/layout beside the app: the tag names the class (a stand-in class of that name; an
        // unknown one gives a View, or a FrameLayout when it has children), the android: attributes set the view.
        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var nazwa = Resources.Nazwa("layout", resource) ?? throw new Java.Lang.RuntimeException($"Resources$NotFoundException: layout #0x{resource:x}");
            var widok = Buduj(XElement.Load(Resources.Sciezka("layout", nazwa + ".xml")));
            if (root == null || !attachToRoot) return widok;
            root.AddView(widok);
            return root;
        }

        private static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        private static readonly Type[] klasy = typeof(View).Assembly.GetExportedTypes().Where(t => t.IsSubclassOf(typeof(View)) && !t.IsAbstract).ToArray();

        private View Buduj(XElement e)
        {
            string znacznik = e.Name.LocalName, nazwa = znacznik[(znacznik.LastIndexOf('.') + 1)..];
            var klasa = klasy.Where(t => t.Name == nazwa).OrderBy(t => string.Equals(t.FullName, znacznik, StringComparison.OrdinalIgnoreCase) ? 0
                : t.Namespace is "Android.Widget" or "Android.Views" ? 1 : 2).FirstOrDefault() ?? (e.HasElements ? typeof(Android.Widget.FrameLayout) : typeof(View));
            var v = (View)Activator.CreateInstance(klasa, Context);
            string A(string n) => Resources.Wartosc((string)e.Attribute(android + n));
            if (A("id") is string id) v.Id = Context.Resources.GetIdentifier(id[(id.IndexOf('/') + 1)..], "id", null);
            if (v is Android.Widget.TextView t)
            {
                t.Text = A("text");
                t.Hint = A("hint");
                if (Kolor(A("textColor")) is Color kolor) t.SetTextColor(kolor);
            }
            if (Kolor(A("background")) is Color tlo) v.SetBackgroundColor(tlo);
            if (v is Android.Widget.CompoundButton c) c.Checked = A("checked") == "true";
            if (A("tag") is string tag) v.Tag = tag;
            v.Enabled = A("enabled") != "false";
            v.Visibility = A("visibility") switch { "invisible" => ViewStates.Invisible, "gone" => ViewStates.Gone, _ => ViewStates.Visible };
            if (A("layout_width") != null || A("layout_height") != null)
                v.LayoutParameters = new ViewGroup.LayoutParams(Wymiar(A("layout_width")), Wymiar(A("layout_height")));
            if (v is ViewGroup g)
                foreach (var dziecko in e.Elements()) g.AddView(Buduj(dziecko));
            return v;
        }

        // A literal colour: #RGB, #ARGB, #RRGGBB or #AARRGGBB; a drawable or anything else is not one.
        private static Color? Kolor(string k) => k == null || !k.StartsWith('#') ? null
            : Color.ParseColor(k.Length > 5 ? k : "#" + string.Concat(k.Skip(1).Select(z => $"{z}{z}")));

        // match_parent -1, wrap_content -2, "12dp"/"12px"/"12sp" 12 (density 1).
        private static int Wymiar(string wymiar) => wymiar switch
        {
            null or "wrap_content" => -2,
            "match_parent" or "fill_parent" => -1,
            _ => (int)float.Parse(new string(wymiar.TakeWhile(z => char.IsDigit(z) || z == '.' || z == '-').ToArray()), CultureInfo.InvariantCulture),
        };
    }

    internal sealed class Inflater : LayoutInflater
    {
        internal Inflater(Context context) : base(context) { }
    }

    public abstract class Window : Java.Lang.Object
    {
        public abstract View DecorView { get; }
        public abstract void SetBackgroundDrawable(Drawable drawable);

        // The content view replaces what the decor view held.
        internal void UstawTresc(View tresc)
        {
            var dekor = (ViewGroup)DecorView;
            dekor.RemoveAllViews();
            dekor.AddView(tresc);
        }
    }

    // The window of an activity or a dialog: its decor view holds the content.
    internal sealed class PhoneWindow : Window
    {
        private readonly View dekor;
        internal PhoneWindow(Context context) { dekor = new DecorView(context); }
        public override View DecorView => dekor;
        public override void SetBackgroundDrawable(Drawable drawable) => dekor.Background = drawable;
    }

    internal sealed class DecorView : Android.Widget.FrameLayout
    {
        internal DecorView(Context context) : base(context) { }
    }

    public class View : Java.Lang.Object
    {
        private bool focusable, focusableInTouchMode, fokus;

        public View(Context context) { Context = context; }

        public Context Context { get; }
        public virtual int Id { get; set; } = -1;
        public virtual Java.Lang.Object Tag { get; set; }
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public virtual bool Clickable { get; set; }
        public virtual float Alpha { get; set; } = 1f;
        public virtual Drawable Background { get; set; }
        public virtual ColorStateList BackgroundTintList { get; set; }
        public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }
        public IViewParent Parent { get; internal set; }
        public virtual View RootView => Parent is View rodzic ? rodzic.RootView : this;

        public virtual bool Focusable
        {
            get => focusable;
            set { focusable = value; if (!value) focusableInTouchMode = false; }
        }

        public virtual bool FocusableInTouchMode
        {
            get => focusableInTouchMode;
            set { focusableInTouchMode = value; if (value) focusable = true; }
        }

        public virtual void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        /// <summary>
        /// The resource id is ignored. Every call sets a new ZasobDrawable whatever resid names.
        /// </summary>
        public virtual void SetBackgroundResource(int resid) => Background = new ZasobDrawable();

        // Nothing is drawn, so padding has no effect.
        public virtual void SetPadding(int left, int top, int right, int bottom) { }

        public T FindViewById<T>(int id) where T : View => id == -1 ? null : (T)Drzewo().Select(w => w.widok).FirstOrDefault(v => v.Id == id);

        // This view and those below it, depth first, with their depth; with widoczne, one not visible is left out with all below it.
        internal IEnumerable<(View widok, int glebokosc)> Drzewo(bool widoczne = false, int glebokosc = 0)
        {
            if (widoczne && Visibility != ViewStates.Visible) yield break;
            yield return (this, glebokosc);
            for (int i = 0; this is ViewGroup g && i < g.ChildCount; i++)
                foreach (var w in g.GetChildAt(i).Drzewo(widoczne, glebokosc + 1)) yield return w;
        }

        private EventHandler klik;

        // As setOnClickListener, a click handler makes the view clickable (a tap on a child that is not goes to it).
        public event EventHandler Click
        {
            add { Clickable = true; klik += value; }
            remove => klik -= value;
        }

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public virtual bool PerformClick() => CallOnClick();

        public virtual bool CallOnClick()
        {
            var obsluga = klik;
            obsluga?.Invoke(this, EventArgs.Empty);
            return obsluga != null;
        }

        // Touch mode: a view takes focus when it is visible, enabled and focusable in touch mode; the window's focused view loses it first.
        public virtual bool HasFocus => Skupiony != null;
        internal View Skupiony => Drzewo().Select(w => w.widok).FirstOrDefault(v => v.fokus);

        public bool RequestFocus()
        {
            if (!FocusableInTouchMode || !Enabled || Visibility != ViewStates.Visible) return false;
            if (fokus) return true;
            RootView.Skupiony?.ZmienFokus(false);
            ZmienFokus(true);
            return true;
        }

        public virtual void ClearFocus()
        {
            if (fokus) ZmienFokus(false);
        }

        private void ZmienFokus(bool ma)
        {
            fokus = ma;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(ma));
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }

        public interface IOnFocusChangeListener : IJavaObject
        {
            void OnFocusChange(View v, bool hasFocus);
        }
    }

    public abstract class ViewGroup : View, IViewParent
    {
        private readonly List<View> dzieci = new();

        protected ViewGroup(Context context) : base(context) { }

        public virtual int ChildCount => dzieci.Count;
        public virtual View GetChildAt(int index) => index >= 0 && index < dzieci.Count ? dzieci[index] : null;

        public virtual void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index)
        {
            // Android raises IllegalStateException with this message. This stub throws
            // InvalidOperationException instead, so a catch of the Java type does not see it.
            if (child.Parent != null)
                throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            // Every group here defaults to wrap_content both ways. Android lets each group choose:
            // FrameLayout, for one, gives match_parent.
            child.LayoutParameters ??= new LayoutParams(-2, -2);
            // An index past the end throws ArgumentOutOfRangeException from List.Insert, where
            // Android raises IndexOutOfBoundsException.
            dzieci.Insert(index < 0 ? dzieci.Count : index, child);
            child.Parent = this;
        }

        public virtual void RemoveView(View view)
        {
            if (dzieci.Remove(view)) view.Parent = null;
        }

        public virtual void RemoveAllViews()
        {
            foreach (var v in dzieci) v.Parent = null;
            dzieci.Clear();
        }

        public class LayoutParams : Java.Lang.Object
        {
            /// <summary>
            /// The width argument is dropped and only Height is kept. Android's LayoutParams keep
            /// both.
            /// </summary>
            public LayoutParams(int width, int height) { Height = height; }
            public int Height { get; set; }
        }
    }
}
