// Stand-in for Android.Content.PM (Mono.Android): the app's own package information.
namespace Android.Content.PM
{
    public enum ScreenOrientation { SensorLandscape = 6 }

    [Flags]
    public enum PackageInfoFlags { }

    public class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
    }

    public class PackageInfo : Java.Lang.Object
    {
        public long LongVersionCode { get; set; }
    }

    public abstract class PackageManager : Java.Lang.Object
    {
        public abstract PackageInfo GetPackageInfo(string packageName, Android.Content.PM.PackageInfoFlags flags);
        public virtual PackageInfo GetPackageInfo(string packageName, PackageManager.PackageInfoFlags flags) =>
            GetPackageInfo(packageName, (Android.Content.PM.PackageInfoFlags)flags.Wartosc);

        public sealed class PackageInfoFlags : Java.Lang.Object
        {
            internal readonly long Wartosc;
            private PackageInfoFlags(long value) { Wartosc = value; }
            public static PackageInfoFlags Of(long value) => new PackageInfoFlags(value);
        }
    }

    // Only the app itself is installed; its versionCode comes from the manifest.
    internal sealed class MenedzerPakietow : PackageManager
    {
        /// <summary>
        /// An unknown package throws a plain Java.Lang.Exception whose message names
        /// NameNotFoundException, unlike Android, which throws
        /// PackageManager.NameNotFoundException.
        /// </summary>
        public override PackageInfo GetPackageInfo(string packageName, Android.Content.PM.PackageInfoFlags flags) =>
            packageName == Android.App.Application.Context.PackageName
                ? new PackageInfo { LongVersionCode = long.Parse(Android.App.Application.Manifest("versionCode") ?? "0") }
                : throw new Java.Lang.Exception($"NameNotFoundException: {packageName}");
    }
}
