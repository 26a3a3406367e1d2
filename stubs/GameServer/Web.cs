// Stand-in for the game's web services (the account pages access.php and sid.ashx, the payment page
// lp_YingYongBao.php ...), on 127.0.0.1; the client reaches them when WWW_HOST names this port. Each request is
// answered with the JSON under world.json's "web" key for its path (404 without one). One line is printed per
// request. No rules.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

public static class WebServices
{
    static HttpListener _listener;

    /// <summary>Starts listening on 127.0.0.1:port (0: a free port) once GameServer has read world.json; returns the port.</summary>
    public static int Start(int port)
    {
        if (port == 0)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        _listener = new HttpListener();
        _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        _listener.Start();
        Console.WriteLine("web services listening on 127.0.0.1:" + port);
        HttpListener listener = _listener;
        new Thread(() => Serve(listener)) { IsBackground = true }.Start();
        return port;
    }

    public static void Stop()
    {
        _listener.Close();
    }

    static void Serve(HttpListener listener)
    {
        try
        {
            while (true)
            {
                HttpListenerContext c = listener.GetContext();
                JsonNode answer = GameServer.World["web"]?[c.Request.Url.AbsolutePath];
                Console.WriteLine("web " + c.Request.Url.PathAndQuery + " -> " + (answer == null ? "404" : answer.ToJsonString()));
                byte[] body = Encoding.UTF8.GetBytes(answer == null ? "" : answer.ToJsonString());
                c.Response.StatusCode = answer == null ? 404 : 200;
                c.Response.OutputStream.Write(body, 0, body.Length);
                c.Response.Close();
            }
        }
        catch (Exception)
        {
        }
    }
}
