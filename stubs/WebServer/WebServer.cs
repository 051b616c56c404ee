// Stand-in for every web server the game talks to (its ads, scores, music, versions and updates, and the
// licence servers). It listens on 127.0.0.1 as the HTTP proxy that the game's requests go through and
// answers http://HOST/PATH with the file FOLDER/HOST/PATH (the query is not looked at), or 404. The
// licence server (every path under /pppelmfhustyeurmnv/) always answers with an empty body: not
// registered. Each request is printed: method, URL, and a POST's form.
using System.Net;
using System.Net.Sockets;
using System.Text;

public class WebServer
{
    const string LicencePath = "/pppelmfhustyeurmnv/";
    readonly string folder;
    readonly TextWriter log;
    readonly TcpListener listener;
    public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

    public WebServer(string folder, int port, TextWriter log)
    {
        this.folder = Path.GetFullPath(folder);
        this.log = log;
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Task.Run(AcceptLoop);
    }

    public void Stop() => listener.Stop();

    async Task AcceptLoop()
    {
        while (true)
        {
            TcpClient client;
            try { client = await listener.AcceptTcpClientAsync(); }
            catch (Exception) { return; }
            _ = Task.Run(() => Serve(client));
        }
    }

    void Serve(TcpClient client)
    {
        using (client)
        using (var stream = client.GetStream())
        {
            var requestLine = ReadLine(stream);
            var parts = requestLine.Split(' ');
            if (parts.Length < 2) return;
            var length = 0;
            for (var header = ReadLine(stream); header != ""; header = ReadLine(stream))
                if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    length = int.Parse(header.Substring(15).Trim());
            var body = new byte[length];
            for (var read = 0; read < length;) read += stream.Read(body, read, length - read);
            lock (log)
            {
                log.WriteLine(parts[0] + " " + parts[1]);
                if (length > 0) log.WriteLine("  form: " + WebUtility.UrlDecode(Encoding.UTF8.GetString(body)));
                log.Flush();
            }
            var (status, content) = Answer(parts[1]);
            var head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head);
            stream.Write(content);
        }
    }

    (string, byte[]) Answer(string url)
    {
        if (!Uri.TryCreate(url, UriKind.Absolute, out var uri)) return ("400 Bad Request", new byte[0]);
        if (uri.AbsolutePath.StartsWith(LicencePath)) return ("200 OK", new byte[0]);
        var file = Path.GetFullPath(Path.Combine(folder, uri.Host, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/')));
        if (!file.StartsWith(folder + Path.DirectorySeparatorChar) || !File.Exists(file)) return ("404 Not Found", new byte[0]);
        return ("200 OK", File.ReadAllBytes(file));
    }

    static string ReadLine(Stream stream)
    {
        var line = new StringBuilder();
        for (int b = stream.ReadByte(); b >= 0 && b != '\n'; b = stream.ReadByte())
            if (b != '\r') line.Append((char)b);
        return line.ToString();
    }

    public static void Main(string[] args)
    {
        if (args.Length < 1) { Console.Error.WriteLine("usage: WebServer FOLDER [PORT]"); return; }
        var server = new WebServer(args[0], args.Length > 1 ? int.Parse(args[1]) : 8080, Console.Out);
        Console.WriteLine("Serving " + args[0] + " as the proxy on 127.0.0.1:" + server.Port);
        Thread.Sleep(Timeout.Infinite);
    }
}
