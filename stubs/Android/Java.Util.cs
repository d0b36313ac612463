// Stand-in for Java.Util (Mono.Android binding): a UUID read from its text.
namespace Java.Util
{
    public sealed class UUID : Java.Lang.Object
    {
        private readonly Guid wartosc;
        private UUID(Guid wartosc) { this.wartosc = wartosc; }
        public static UUID FromString(string name) => new UUID(Guid.Parse(name));
        public override string ToString() => wartosc.ToString();
    }
}
