// Stand-in for Java.IO (Mono.Android binding): files and descriptors by path.
namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        private readonly string sciezka;
        public File(string pathname) { sciezka = pathname; }
        public string AbsolutePath => System.IO.Path.GetFullPath(sciezka);
    }

    public sealed class FileDescriptor : Java.Lang.Object
    {
        internal readonly string Sciezka;
        internal FileDescriptor(string sciezka) { Sciezka = sciezka; }
    }
}
