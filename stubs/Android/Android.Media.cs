// Stand-in for Android.Media (Mono.Android): a MediaPlayer that prints the sound it plays.
namespace Android.Media
{
    public class MediaPlayer : Java.Lang.Object
    {
        private string zrodlo;
        private IOnCompletionListener sluchacz;

        public virtual bool IsPlaying { get; private set; }
        public virtual bool Looping { get; set; }

        public virtual void SetDataSource(Java.IO.FileDescriptor fd, long offset, long length) => zrodlo = Path.GetFileName(fd.Sciezka);
        public virtual void SetVolume(float leftVolume, float rightVolume) { }
        public virtual void SetOnCompletionListener(IOnCompletionListener listener) => sluchacz = listener;
        public virtual void Prepare() { if (zrodlo == null) throw new InvalidOperationException("MediaPlayer: no data source"); }
        public virtual void Stop() => IsPlaying = false;
        public virtual void Release() => IsPlaying = false;

        // The sound "plays" at once; unless it loops, its completion is reported later on the UI thread.
        public virtual void Start()
        {
            Console.Out.WriteLine("SOUND: " + zrodlo);
            IsPlaying = true;
            if (!Looping) Android.OS.Looper.MainLooper.Wyslij(() =>
            {
                if (!IsPlaying) return;
                IsPlaying = false;
                sluchacz?.OnCompletion(this);
            });
        }

        public interface IOnCompletionListener : Android.Runtime.IJavaObject
        {
            void OnCompletion(MediaPlayer mp);
        }
    }
}
