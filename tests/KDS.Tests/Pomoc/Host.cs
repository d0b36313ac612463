using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using System.Text;

namespace KDS.Tests.Pomoc;

// The app in the Android stand-in's host (stubs/AndroidHost), a child process: each command returns the lines the
// host printed up to its marker ">" (or up to the end of the process: then Koniec() gives the exit code).
public sealed class Host : IDisposable
{
    private readonly Process proces;
    private readonly BlockingCollection<string> linie = new();
    private readonly StringBuilder bledy = new();

    public Host(string katalogDanych, IDictionary<string, string> srodowisko = null)
    {
        var info = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            StandardInputEncoding = new UTF8Encoding(false), StandardOutputEncoding = Encoding.UTF8,
        };
        info.ArgumentList.Add(typeof(Host).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == "AndroidHost").Value);
        info.Environment["KDS_ANDROID_DATA"] = katalogDanych;
        foreach (var (nazwa, wartosc) in srodowisko ?? new Dictionary<string, string>()) info.Environment[nazwa] = wartosc;
        proces = Process.Start(info);
        proces.OutputDataReceived += (s, e) => { if (e.Data == null) linie.CompleteAdding(); else linie.Add(e.Data); };
        proces.ErrorDataReceived += (s, e) => { lock (bledy) bledy.AppendLine(e.Data); };
        proces.BeginOutputReadLine();
        proces.BeginErrorReadLine();
        Start = Czytaj();
    }

    // What the start printed (START: ..., toasts).
    public string Start { get; }

    public string Wyslij(string polecenie)
    {
        proces.StandardInput.WriteLine(polecenie);
        return Czytaj();
    }

    // "wait 1" and "dump" until what the host printed holds the text or the seconds run out; all it printed.
    public string CzekajNa(string tekst, int sekundy = 40)
    {
        var wynik = new StringBuilder();
        for (int i = 0; i < sekundy && !wynik.ToString().Contains(tekst); i++) wynik.Append(Wyslij("wait 1")).Append(Wyslij("dump"));
        return wynik.ToString();
    }

    // Dumps once a second until tekst is gone from the screen (at most sekundy times); the last dump.
    public string CzekajAzZniknie(string tekst, int sekundy = 40)
    {
        string zrzut;
        for (int i = 0; (zrzut = Wyslij("dump")).Contains(tekst) && i < sekundy; i++) Wyslij("wait 1");
        return zrzut;
    }

    // MENU, the PIN tapped on the pad and OK; all it printed.
    public string Menu(string pin) => Wyslij("tap buttonMenu") + string.Concat(pin.Select(c => Wyslij("tap button" + c))) + Wyslij("tap pin_ok");

    public int Koniec()
    {
        if (!proces.WaitForExit(60_000)) throw new TimeoutException("The host did not end.\n" + bledy);
        return proces.ExitCode;
    }

    private string Czytaj()
    {
        var wynik = new StringBuilder();
        string linia;
        while (linie.TryTake(out linia, TimeSpan.FromSeconds(60)) && linia != ">") wynik.AppendLine(linia);
        if (linia == null && !linie.IsCompleted) throw new TimeoutException("No answer from the host.\n" + wynik + bledy);
        return wynik.ToString();
    }

    public void Dispose()
    {
        if (!proces.HasExited) proces.Kill(true);
        proces.Dispose();
    }
}
