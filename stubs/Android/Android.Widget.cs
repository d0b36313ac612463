// Stand-in for Android.Widget (Mono.Android): text views, buttons, switches, layouts, spinner with its adapter, Toast.
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        private string tekst = "";

        public TextView(Context context) : base(context) { }

        // As Android, every assignment of Text reports a change, null becomes "".
        public string Text
        {
            get => tekst;
            set { tekst = value ?? ""; TextChanged?.Invoke(this, new TextChangedEventArgs()); }
        }

        public string Hint { get; set; }
        public event EventHandler<TextChangedEventArgs> TextChanged;

        public ColorStateList TextColors { get; private set; }
        public int CurrentTextColor => TextColors?.DefaultColor ?? Color.Black;
        public virtual void SetTextColor(Color color) => TextColors = ColorStateList.ValueOf(color);
        public virtual void SetTextColor(ColorStateList colors) => TextColors = colors;

        public virtual PaintFlags PaintFlags { get; set; }
        public virtual ColorStateList CompoundDrawableTintList { get; set; }

        // Nothing is drawn and nothing reads these back: hint colour, size, typeface, lines and drawables have no effect.
        public void SetHintTextColor(Color color) { }
        public virtual void SetTextSize(ComplexUnitType unit, float size) { }
        public virtual void SetTypeface(Typeface tf, TypefaceStyle style) { }
        public virtual void SetMaxLines(int maxLines) { }
        public virtual void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; }
    }

    public abstract class CompoundButton : Button
    {
        private bool zaznaczony, rozglaszanie;

        protected CompoundButton(Context context) : base(context) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        // A change (also from code) is reported once; a change made by a handler of this button is not reported again, as Android.
        public virtual bool Checked
        {
            get => zaznaczony;
            set
            {
                if (zaznaczony == value) return;
                zaznaczony = value;
                if (rozglaszanie) return;
                rozglaszanie = true;
                try { CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value)); }
                finally { rozglaszanie = false; }
            }
        }

        public virtual void Toggle() => Checked = !Checked;

        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { FocusableInTouchMode = Clickable = true; }

        public virtual void SetSelection(int index)
        {
            // Only the range is checked, and no cursor position is kept. An index out of range
            // throws ArgumentOutOfRangeException here, where Android throws
            // Java.Lang.IndexOutOfBoundsException.
            if (index < 0 || index > Text.Length) throw new ArgumentOutOfRangeException(nameof(index), $"setSelection {index} beyond length {Text.Length}");
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }

        public virtual ColorStateList ImageTintList { get; set; }

        // Nothing is drawn: the colour filter paints the image in one colour, as a tint does.
        public void SetColorFilter(Color color) => ImageTintList = ColorStateList.ValueOf(color);
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public virtual bool Indeterminate { get; set; }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
    }

    public class NumberPicker : LinearLayout
    {
        public NumberPicker(Context context) : base(context) { }
    }

    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        long GetItemId(int position);
    }

    public interface ISpinnerAdapter : IAdapter
    {
    }

    public abstract class BaseAdapter : Java.Lang.Object, ISpinnerAdapter
    {
        public abstract int Count { get; }
        public abstract long GetItemId(int position);
    }

    public class ArrayAdapter : BaseAdapter
    {
        internal readonly System.Collections.IList Pozycje;

        public ArrayAdapter(Context context, int textViewResourceId, System.Collections.IList objects) { Pozycje = objects; }

        public override int Count => Pozycje.Count;
        public override long GetItemId(int position) => position;
        // The items show as text: the layouts for them are not read.
        public virtual void SetDropDownViewResource(int resource) { }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects)
            : base(context, textViewResourceId, objects as System.Collections.IList ?? objects.ToList()) { }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }

        public int SelectedItemPosition { get; protected set; } = -1;
        public abstract ISpinnerAdapter Adapter { get; set; }
        public virtual long SelectedItemId => SelectedItemPosition >= 0 && Adapter != null ? Adapter.GetItemId(SelectedItemPosition) : long.MinValue;
    }

    public abstract class AbsSpinner : AdapterView
    {
        private ISpinnerAdapter adapter;

        protected AbsSpinner(Context context) : base(context) { }

        // As Android, a new adapter selects its first item.
        public override ISpinnerAdapter Adapter
        {
            get => adapter;
            set { adapter = value; SelectedItemPosition = value?.Count > 0 ? 0 : -1; }
        }

        public virtual void SetSelection(int position) => SelectedItemPosition = position;
    }

    public class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context) { Clickable = true; }

        // A tap opens the list of the adapter's items as a dialog; picking one selects it.
        public override bool PerformClick()
        {
            if (Adapter is not ArrayAdapter lista) return base.PerformClick();
            new Android.App.AlertDialog.Builder(Context)
                .SetItems(lista.Pozycje.Cast<object>().Select(p => p?.ToString()).ToArray(), (s, e) => SetSelection(e.Which)).Show();
            return true;
        }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        private readonly string tekst;

        private Toast(string tekst) { this.tekst = tekst; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        /// <summary>
        /// Unlike Android, nothing appears on screen: the text goes to standard output after a
        /// TOAST prefix, and MakeText ignores the context and the duration.
        /// </summary>
        public virtual void Show() => Console.Out.WriteLine("TOAST: " + tekst);
    }
}
