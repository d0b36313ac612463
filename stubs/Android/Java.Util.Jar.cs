// Stand-in for Java.Util.Jar (Mono.Android binding): Attributes is only named in a using static by the app.
namespace Java.Util.Jar
{
    public class Attributes : Java.Lang.Object
    {
    }
}
