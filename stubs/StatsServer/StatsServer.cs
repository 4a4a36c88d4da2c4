// Stand-in for the play-statistics server that UrlController posts to: a plain HTTP listener on
// loopback that prints each posted event (the last part of the path) and its form fields, one line
// each, e.g. "[Stats] loginEnd host=game-stats.example:8202 {gameName=Game, newGuide=1}", and answers
// "ok". Reached as an HTTP proxy (HTTP_PROXY=http://127.0.0.1:PORT), so the request line holds the
// game's full URL. Usage: dotnet StatsServer.dll [PORT] (default 8202).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

public static class StatsServer
{
    public static int Main(string[] args)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 8202);
        listener.Start();
        Console.WriteLine("[Stats] listening on " + listener.LocalEndpoint);
        Serve(listener, Console.Out);
        return 0;
    }

    // Answers one connection at a time until the listener is stopped.
    public static void Serve(TcpListener listener, TextWriter output)
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = listener.AcceptTcpClient();
            }
            catch (Exception)
            {
                return;
            }
            using (client)
            {
                Answer(client.GetStream(), output);
            }
        }
    }

    static void Answer(NetworkStream stream, TextWriter output)
    {
        string[] request = ReadLine(stream).Split(' ');
        int length = 0;
        string host = "";
        string line;
        while ((line = ReadLine(stream)).Length > 0)
        {
            int colon = line.IndexOf(':');
            string name = line.Substring(0, colon).Trim().ToLowerInvariant();
            string value = line.Substring(colon + 1).Trim();
            if (name == "content-length")
            {
                length = int.Parse(value);
            }
            else if (name == "host")
            {
                host = value;
            }
        }
        byte[] body = new byte[length];
        for (int read = 0; read < length; )
        {
            int n = stream.Read(body, read, length - read);
            if (n == 0)
            {
                throw new IOException("body cut short");
            }
            read += n;
        }
        string path = new Uri(request[1]).AbsolutePath;
        List<string> fields = new List<string>();
        foreach (string pair in Encoding.UTF8.GetString(body).Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] kv = pair.Split('=', 2);
            fields.Add(WebUtility.UrlDecode(kv[0]) + "=" + WebUtility.UrlDecode(kv[1]));
        }
        output.WriteLine("[Stats] " + path.Substring(path.LastIndexOf('/') + 1) + " host=" + host + " {" + string.Join(", ", fields) + "}");
        output.Flush();
        byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
        stream.Write(reply, 0, reply.Length);
    }

    // One header line without its CR LF; "" at the end of the headers.
    static string ReadLine(NetworkStream stream)
    {
        List<byte> bytes = new List<byte>();
        int b;
        while ((b = stream.ReadByte()) != '\n')
        {
            if (b < 0)
            {
                throw new IOException("connection closed");
            }
            bytes.Add((byte)b);
        }
        return Encoding.UTF8.GetString(bytes.ToArray()).TrimEnd('\r');
    }
}
