// Stand-in for Android.Views (Mono.Android): the view tree with ids, tags, visibility, colours, focus and click events.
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

    public class ContextThemeWrapper : ContextWrapper
    {
    }

    public abstract class LayoutInflater : Java.Lang.Object
    {
        protected LayoutInflater(Context context) { Context = context; }

        public virtual Context Context { get; }

        public virtual View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot) =>
            throw new NotImplementedException($"LayoutInflater.Inflate({resource}): layouts are built from XML in milestone 2");
    }

    internal sealed class Inflater : LayoutInflater
    {
        internal Inflater(Context context) : base(context) { }
    }

    public abstract class Window : Java.Lang.Object
    {
        public abstract View DecorView { get; }
        public abstract void SetBackgroundDrawable(Drawable drawable);
    }

    // The window of an activity or a dialog: its decor view holds the content.
    internal sealed class PhoneWindow : Window
    {
        private readonly View dekor;
        internal PhoneWindow(Context context) { dekor = new Android.Widget.FrameLayout(context); }
        public override View DecorView => dekor;
        public override void SetBackgroundDrawable(Drawable drawable) => dekor.Background = drawable;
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
        public IOnFocusChangeListener OnFocusChangeListener { get; set; }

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
        public virtual void SetBackgroundResource(int resid) => Background = new ZasobDrawable(resid);

        // Nothing is drawn, so padding has no effect.
        public virtual void SetPadding(int left, int top, int right, int bottom) { }

        public T FindViewById<T>(int id) where T : View => id == -1 ? null : (T)Szukaj(id);
        internal virtual View Szukaj(int id) => Id == id ? this : null;

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public virtual bool PerformClick() => CallOnClick();

        public virtual bool CallOnClick()
        {
            var obsluga = Click;
            obsluga?.Invoke(this, EventArgs.Empty);
            return obsluga != null;
        }

        public virtual bool PerformLongClick()
        {
            var e = new LongClickEventArgs(LongClick != null);
            LongClick?.Invoke(this, e);
            return e.Handled;
        }

        // Touch mode: a view takes focus when it is visible, enabled and focusable in touch mode; the window's focused view loses it first.
        public virtual bool HasFocus => fokus;
        internal virtual View Skupiony => fokus ? this : null;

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
            OnFocusChangeListener?.OnFocusChange(this, ma);
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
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
            if (child.Parent != null)
                throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.LayoutParameters ??= new LayoutParams(-2, -2);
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

        public override bool HasFocus => base.HasFocus || dzieci.Any(d => d.HasFocus);
        internal override View Skupiony => base.Skupiony ?? dzieci.Select(d => d.Skupiony).FirstOrDefault(v => v != null);
        internal override View Szukaj(int id) => base.Szukaj(id) ?? dzieci.Select(d => d.Szukaj(id)).FirstOrDefault(v => v != null);

        public class LayoutParams : Java.Lang.Object
        {
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }
    }
}
