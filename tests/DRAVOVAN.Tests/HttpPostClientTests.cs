/*
 * Checks HttpPostClient.PostWithProxy against a local HttpListener: a server task reads one
 * request, replies with a fixed UTF-8 body and reports the method, content type and body it
 * received. The call must return that reply, and the request must be a form-urlencoded POST
 * carrying the given string unchanged.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Networking;
using Xunit;

namespace DRAVOVAN.Tests
{
    public class HttpPostClientTests
    {
        [Fact]
        public void ThePostedDataReachesTheServerAndItsReplyComesBack()
        {
            // Port 0 makes the system pick a free port; the probe is stopped at once so that
            // HttpListener can register that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = "http://127.0.0.1:" + port + "/date/";

            using (HttpListener server = new HttpListener())
            {
                server.Prefixes.Add(url);
                server.Start();
                Task<string> received = Task.Run(delegate
                {
                    HttpListenerContext context = server.GetContext();
                    string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    byte[] reply = Encoding.UTF8.GetBytes("20261231");
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    context.Response.Close();
                    return context.Request.HttpMethod + " " + context.Request.ContentType + " " + body;
                });

                Assert.Equal("20261231", HttpPostClient.PostWithProxy(url, "code=机器码"));
                // The server task gets up to ten seconds to finish before its Result is read.
                Assert.True(received.Wait(10000));
                Assert.Equal("POST application/x-www-form-urlencoded code=机器码", received.Result);
            }
        }
    }
}
