/*
 * Tests XmlFeedReader against local servers. The first test serves a feed through HttpListener and
 * checks three things: that the user agent from Settings is sent, that elements and their text are
 * found, and that a malformed body throws XmlException. The second test uses a raw socket to show
 * that a load failing partway through still hangs up its connection.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Xunit;

public class XmlFeedReaderTests
{
    private const string Feed = "<rss><channel><title>廣州新聞頻率</title><item><title>One</title></item><item><title>Two</title></item></channel></rss>";

    [Fact]
    public void LoadFromUrlReadsTheFeedSentToTheProgramsUserAgent()
    {
        // Binding to port 0 makes the system pick a free port, which is released again so
        // HttpListener can claim it.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string prefix = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        string userAgent = null;
        using (HttpListener listener = new HttpListener())
        {
            listener.Prefixes.Add(prefix);
            listener.Start();
            // Serves the feed at /feed and a malformed body at any other path.
            Task server = Task.Run(() =>
            {
                // Exactly two requests are answered, one for each LoadFromUrl call, and
                // server.Wait below blocks until both are served.
                for (int i = 0; i < 2; i++)
                {
                    HttpListenerContext context = listener.GetContext();
                    // The second request overwrites this too, so the user agent is asserted
                    // between the two loads.
                    userAgent = context.Request.UserAgent;
                    byte[] body = Encoding.UTF8.GetBytes(context.Request.Url.AbsolutePath == "/feed" ? Feed : "<rss><item>");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });

            XmlFeedReader reader = new XmlFeedReader();
            reader.SetSourceUrl(prefix + "feed");
            reader.LoadFromUrl();
            Assert.Equal(ALB.Settings.Default.MozillaVersion, userAgent);
            Assert.Equal("廣州新聞頻率", reader.GetElementText("title"));
            // A missing element gives an empty string rather than null or an exception.
            Assert.Equal(string.Empty, reader.GetElementText("link"));
            XmlNodeList items = reader.GetElementsByTag("item");
            Assert.Equal(2, items.Count);
            Assert.Equal("Two", items[1].InnerText);
            // DocumentToText is expected to return exactly the served text, with no XML
            // declaration or added whitespace.
            Assert.Equal(Feed, reader.DocumentToText(items[0].OwnerDocument));

            reader.SetSourceUrl(prefix + "bad");
            Assert.Throws<XmlException>(() => reader.LoadFromUrl());
            server.Wait();
        }
    }

    [Fact]
    public void AFailedLoadClosesTheConnection()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // Sends the start of a longer body that is already malformed, then waits for the reader to
        // hang up: Receive gives 0 once it has, and throws when it times out.
        Task<int> server = Task.Run(() =>
        {
            using (Socket client = listener.AcceptSocket())
            {
                client.ReceiveTimeout = 10000;
                byte[] buffer = new byte[4096];
                string request = string.Empty;
                while (!request.Contains("\r\n\r\n"))
                {
                    request += Encoding.ASCII.GetString(buffer, 0, client.Receive(buffer));
                }
                // Content-Length promises 1000 bytes but only a few arrive, so the reader must
                // stop at the parse error instead of waiting for the rest.
                client.Send(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 1000\r\n\r\n<rss></item>"));
                // 0 means the client closed its end, while a timeout after 10 seconds throws and
                // fails the test through Result.
                return client.Receive(buffer);
            }
        });

        XmlFeedReader reader = new XmlFeedReader();
        reader.SetSourceUrl("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/feed");
        Assert.Throws<XmlException>(() => reader.LoadFromUrl());
        // Result blocks until the server task ends and rethrows any exception it raised, wrapped
        // in an AggregateException.
        Assert.Equal(0, server.Result);
        listener.Stop();
    }
}
