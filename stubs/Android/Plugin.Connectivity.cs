// Stand-in for the Xam.Plugin.Connectivity library (not served by any registry).
namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
    }
}
