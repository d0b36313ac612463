/*
 * Plays short sound assets on the UI thread of the current main activity, creating a new
 * MediaPlayer for each call through a lazily created shared instance. Each player is kept in a
 * list while it plays. The instance registers itself as the completion listener, so OnCompletion
 * releases a player and drops it from the list when playback ends. Dispose releases any players
 * still in the list.
 */
using Android.App;
using Android.Content;
using Android.Media;
using Java.Lang;

namespace SelteNex;

public class Dzwiek : Java.Lang.Object, MediaPlayer.IOnCompletionListener
{
    private List<MediaPlayer> activePlayers = new List<MediaPlayer>();
    static Dzwiek? m_ObslugaDzwieku = null;
    public static Dzwiek Singleton
    {
        get
        {
            if (m_ObslugaDzwieku == null)
            {
                m_ObslugaDzwieku = new Dzwiek();
            }
            return m_ObslugaDzwieku;
        }
    }

  /// <summary>
  /// Funkcja odtwarzajaca dzwiek
  /// Argument oznacza ktory dzwiek - w tej chwili jeden rozni sie tylko przy ostatecznym zatwierdzeniu 
  /// A normalnie odtwarza sie standardowo - ktore wystepuje zawsze w innych miejscach gdy coś sie dzieje
  /// </summary>
  /// <param name="NumerDzwieku"></param>
    public void OdtworzDzwiek(int NumerDzwieku)
    {
        // Nothing plays when there is no main activity to supply assets and a UI thread, or when
        // sound is switched off.
        if (Biezace.GlownaAktywnosc == null || Biezace.CzyWylaczycDzwiek)
        {
            return;
        }

        Activity aktywnosc = Biezace.GlownaAktywnosc;
        aktywnosc.RunOnUiThread(() =>
        {
            try
            {
                MediaPlayer mediaPlayerTymczasowy = new MediaPlayer();

                Android.Content.Res.AssetFileDescriptor fd = null;

                // Numbers 2 to 6 pick Audio2.mp3 to Audio6.mp3, and any other value, such as 0 or
                // 1, falls to Audio.mp3.
                switch (NumerDzwieku)
                {
                    case 2:
                        fd = aktywnosc.Assets.OpenFd("Audio2.mp3");
                        break;
                    case 3:
                        fd = aktywnosc.Assets.OpenFd("Audio3.mp3");
                        break;
                    case 4:
                        fd = aktywnosc.Assets.OpenFd("Audio4.mp3");
                        break;
                    case 5:
                        fd = aktywnosc.Assets.OpenFd("Audio5.mp3");
                        break;
                    case 6:
                        fd = aktywnosc.Assets.OpenFd("Audio6.mp3");
                        break;
                    default:
                         fd = aktywnosc.Assets.OpenFd("Audio.mp3");
                        break;
                }
               
                mediaPlayerTymczasowy.SetDataSource(fd.FileDescriptor, fd.StartOffset, fd.Length);
                // The asset descriptor is closed right after its file descriptor, offset and
                // length are handed to the player.
                fd.Close();

                if (mediaPlayerTymczasowy.IsPlaying)
                {
                    mediaPlayerTymczasowy.Stop();
                    // No need to release here since we’ll release it on completion.
                }
                mediaPlayerTymczasowy.Prepare();

               
                mediaPlayerTymczasowy.SetVolume(15.0f, 15.0f);
                mediaPlayerTymczasowy.Looping = false;
                mediaPlayerTymczasowy.SetOnCompletionListener(this);
                // The player is added to the list before Start so that OnCompletion and Dispose
                // can find it.
                activePlayers.Add(mediaPlayerTymczasowy);
                mediaPlayerTymczasowy.Start();
            }
            catch (System.Exception ex)
            {
                // A failure while opening the asset or preparing the player is only logged. If it
                // happens before the add, the player made for this call is not kept in the list.
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG("NoweRachunki error", EnumTypLog.Exception), ex, "Dzwiek.Singleton");
            }
        } );

        
    }

    public void OnCompletion(MediaPlayer? mp)
    {

        mp.Release();
        activePlayers.Remove(mp);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Stop and release any still-playing instances
            foreach (var player in activePlayers)
            {
                player.Release();
            }
            activePlayers.Clear();
        }

        base.Dispose(disposing);
    }
}
