using System.Net;

namespace Core.Utilities
{
    public static class StartupHelper
    {
        public static void Initialize()
        {
            ServicePointManager.SecurityProtocol = ServicePointManager.SecurityProtocol | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11;
        }
    }
}
