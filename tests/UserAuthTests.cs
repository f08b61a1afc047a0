using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;
using static UserAuth.UserAuth;

public class UserAuthTests
{
    [Fact]
    public void BuffersGetOwnAnswersFailuresGiveEmptyAndNumberingRestarts()
    {
        // Port 0 lets the OS pick a free port; stopping frees it for HttpListener.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
        probe.Stop();
        using var server = new HttpListener();
        server.Prefixes.Add(url);
        server.Start();
        Task.Run(() =>
        {
            while (true)
            {
                var context = server.GetContext();
                byte[] body = Encoding.UTF8.GetBytes(context.Request.Url.Query);
                // The body echoes the query, so each answer shows its buffer's text.
                context.Response.StatusCode = context.Request.Url.AbsolutePath == "/missing" ? 404 : 200;
                context.Response.Close(body, false);
            }
        });

        int a = Init(), b = Init();
        Append(a, url);
        Append(b, url);
        Append(a, "?a");
        Append(b, "?b");
        // Reading b before a shows the two buffers stay apart.
        Assert.Equal("?b", Auth(b));
        Assert.Equal("?a", Auth(a));
        int c = Init();
        // Auth frees each handle, so numbering restarts at zero.
        Assert.Equal(0, c);
        Append(c, url + "missing?c");
        Assert.Equal("", Auth(c));
        int d = Init();
        Append(d, "not a url");
        Assert.Throws<UriFormatException>(() => Auth(d));
        // Auth frees the handle even when it throws.
        Assert.Equal(0, Init());
    }
}
