// Stand-in for Microsoft.AppCenter.Crashes: the service type that AppCenter.Start is given.
namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
    }
}
