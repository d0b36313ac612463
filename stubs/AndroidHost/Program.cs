// Stand-in for the Android system that runs the app: starts the activity marked MainLauncher on the UI thread and
// plays the user from standard input, one command a line: dump, tap <id or text>, type <id> <text>, back, wait <s>, quit.
// After each command (and after the start) it prints the line ">"; a command it cannot carry out prints "ERROR: ...".
using System.Globalization;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;

Console.InputEncoding = Console.OutputEncoding = new UTF8Encoding(false);
var start = Assembly.Load("KDS_Android").GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
if (start == null)
{
    Console.Error.WriteLine("No activity is marked [Activity(MainLauncher = true)].");
    return 1;
}
Activity.KoniecAplikacji = () => Environment.Exit(0);
NaWatkuUi(() => Activity.Uruchom(new Intent(Application.Context, start), null, -1));
for (string linia; (linia = Console.ReadLine()) != null;)
{
    var (polecenie, reszta) = Podziel(linia.TrimEnd('\r'));
    var (id, tekst) = Podziel(reszta);
    switch (polecenie)
    {
        case "quit":
            Environment.Exit(0);
            break;
        case "wait" when double.TryParse(reszta, CultureInfo.InvariantCulture, out var sekundy):
            Thread.Sleep(TimeSpan.FromSeconds(sekundy));
            NaWatkuUi(() => { });
            break;
        case "dump":
            NaWatkuUi(() => Console.Out.Write(string.Concat(Widoczne().Select(w => new string(' ', 2 * w.glebokosc) + Opis(w.widok) + "\n"))));
            break;
        case "tap":
            NaWatkuUi(() => Dotknij(reszta));
            break;
        case "type":
            NaWatkuUi(() => Wpisz(id, tekst));
            break;
        case "back":
            NaWatkuUi(Wstecz);
            break;
        default:
            Console.Out.WriteLine($"ERROR: unknown command '{linia}'");
            break;
    }
}
Environment.Exit(0);
return 0;

// Runs the action on the UI thread, lets what it posted run too, then prints the marker.
static void NaWatkuUi(Action akcja)
{
    for (int i = 0; i < 100 && Czekaj(akcja); i++) akcja = () => { };
    Console.Out.WriteLine(">");
}

// Whether more is due on the UI thread after the action.
static bool Czekaj(Action akcja)
{
    using var gotowe = new ManualResetEventSlim();
    bool dalej = false;
    Looper.MainLooper.Wyslij(() => { akcja(); dalej = Looper.MainLooper.MaGotowe; gotowe.Set(); });
    gotowe.Wait();
    return dalej;
}

static (string, string) Podziel(string s) => s.IndexOf(' ') is var i and >= 0 ? (s[..i], s[(i + 1)..]) : (s, "");

// The top window: the last dialog shown over the top activity, else the activity.
static (Activity, Dialog) Gora() => (Activity.Stos.LastOrDefault(), Activity.Stos.LastOrDefault()?.Okna.LastOrDefault());

static View Okno() => Gora() is var (a, d) ? (d?.Window ?? a?.Window)?.DecorView : null;

static IEnumerable<(View widok, int glebokosc)> Widoczne() => Okno()?.Drzewo(true) ?? [];

static string Nazwa(int id) => Android.Content.Res.Resources.Nazwa("id", id);

// The window's line names its activity or dialog; a view's line: class, #id, "text" (or hint="..."), checked
// state, text=, bg= and tint= colours where set, disabled.
static string Opis(View v)
{
    var (a, d) = Gora();
    var sb = new StringBuilder(v.Parent == null ? (d?.GetType() ?? a.GetType()).Name : v.GetType().Name);
    if (Nazwa(v.Id) is string id) sb.Append(" #").Append(id);
    if (v is TextView t) sb.Append(t.Text.Length > 0 ? $" \"{Linia(t.Text)}\"" : t.Hint != null ? $" hint=\"{Linia(t.Hint)}\"" : "");
    if (v is Spinner { Adapter: ArrayAdapter lista, SelectedItemPosition: >= 0 and var p }) sb.Append($" \"{Linia(lista.Pozycje[p]?.ToString())}\"");
    if (v is CompoundButton c) sb.Append(c.Checked ? " checked" : " unchecked");
    if (v is TextView { TextColors: not null } k) sb.Append(" text=").Append(k.TextColors);
    if (v.Background is ColorDrawable tlo) sb.Append(" bg=").Append(tlo.Color.ToString());
    if (v.BackgroundTintList != null) sb.Append(" tint=").Append(v.BackgroundTintList);
    return sb.Append(v.Enabled ? "" : " disabled").ToString();
}

static string Linia(string s) => s?.Replace("\r", "\\r").Replace("\n", "\\n");

// The first visible view with that id name, else the first with that text.
static View Znajdz(string co, bool poTekscie)
{
    var widoki = Widoczne().Select(w => w.widok).ToList();
    return widoki.FirstOrDefault(v => Nazwa(v.Id) == co) ?? (poTekscie ? widoki.FirstOrDefault(v => v is TextView t && t.Text == co) : null);
}

static bool Dostepny(View v, string co)
{
    if (v?.Enabled == true) return true;
    Console.Out.WriteLine(v == null ? $"ERROR: no visible view '{co}'" : $"ERROR: '{co}' is disabled");
    return false;
}

// As a touch, the click goes to the view, or to the nearest clickable one around it.
static void Dotknij(string co)
{
    var v = Znajdz(co, true);
    for (var w = v; w != null; w = w.Parent as View)
        if (w.Clickable) { v = w; break; }
    if (Dostepny(v, co)) v.PerformClick();
}

static void Wpisz(string id, string tekst)
{
    var v = Znajdz(id, false);
    if (v is not (EditText or null)) Console.Out.WriteLine($"ERROR: '{id}' is not an edit text");
    else if (Dostepny(v, id))
    {
        v.RequestFocus();
        ((EditText)v).Text = tekst;
    }
}

// Back goes to the top dialog (it cancels it when it is cancelable), else to the top activity.
static void Wstecz()
{
    var (a, d) = Gora();
    if (d == null) a?.OnBackPressed();
    else if (d.Anulowalny) d.Cancel();
}
