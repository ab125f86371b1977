using System.Net;

namespace Core.Utilities
{
    public static class StartupHelper
    {
        public static void Initialize()
        {
            ServicePointManager.SecurityProtocol = ServicePointManager.SecurityProtocol | SecurityProtocolTypeExtensions.Tls12 | SecurityProtocolTypeExtensions.Tls11;
        }
    }
}
