// Stand-in for Java.Util (Mono.Android binding): a UUID checked from its text (the value is not read back).
namespace Java.Util
{
    public sealed class UUID : Java.Lang.Object
    {
        private UUID() { }

        public static UUID FromString(string name)
        {
            Guid.Parse(name);
            return new UUID();
        }
    }
}
