// Stand-in for Org.Json (Mono.Android binding): only imported by the app, nothing of it is used.
namespace Org.Json
{
    public class JSONObject : Java.Lang.Object
    {
    }
}
