using System.Net;
using System.Text;

namespace Networking
{
    public static class HttpPostClient
    {
        /// <summary>
        /// Posts the form-encoded data as UTF-8 through the system's default proxy and returns the
        /// reply text.
        /// </summary>
        public static string PostWithProxy(string url, string data)
        {
            using (WebClient client = new WebClient())
            {
                client.Proxy = WebRequest.DefaultWebProxy;
                client.Encoding = Encoding.UTF8;
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                return client.UploadString(url, data);
            }
        }
    }
}
