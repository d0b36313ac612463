// Stand-in for Plugin.Connectivity.Abstractions (Xam.Plugin.Connectivity): the connectivity interface.
namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; }
    }
}
