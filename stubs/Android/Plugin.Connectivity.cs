// Stand-in for the Xam.Plugin.Connectivity library (not served by any registry): connected when any network interface is up.
using System.Net.NetworkInformation;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; } = new Lacznosc();

        private sealed class Lacznosc : IConnectivity
        {
            public bool IsConnected => NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
