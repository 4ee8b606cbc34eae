// Stand-in for the license server (license-hub.example) and the picture-code service
// (payservice.example), for running and testing this project here. This file holds the
// command line and a small HTTP/1.1 server on 127.0.0.1 that also takes the proxy-form
// requests Mono's WebRequest sends when http_proxy points at it.
//
//   mono server.exe PORT STATEFILE [--seed SEEDFILE] [--update VERSION] [--log]
//
// PORT 0 takes a free port. Once listening it prints "listening on 127.0.0.1:PORT".
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace BrideFenStandIn
{
    static class Server
    {
        static Records records;
        static byte[] updateFile;                   // served at the link get.pr.vers hands out
        static string updatePath;                   // its path, e.g. /support/files/BrideFen_2.0.0.0.zip
        static bool log;
        static readonly object drawing = new object();

        static int Main(string[] args)
        {
            string seed = null, update = null;
            var plain = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--seed" && i + 1 < args.Length) seed = args[++i];
                else if (args[i] == "--update" && i + 1 < args.Length) update = args[++i];
                else if (args[i] == "--log") log = true;
                else plain.Add(args[i]);
            }
            if (plain.Count != 2 || !int.TryParse(plain[0], out int port) || port < 0 || port > 65535)
            {
                Console.Error.WriteLine("usage: mono server.exe PORT STATEFILE [--seed SEEDFILE] [--update VERSION] [--log]");
                return 2;
            }

            try { records = new Records(plain[1], seed ?? FindSeed()); }
            catch (Exception e)
            {
                Console.Error.WriteLine("cannot load the records: " + e.Message);
                return 1;
            }
            if (update != null)
            {
                updatePath = "/support/files/BrideFen_" + update + ".zip";
                records.UpdateVersion = update;
                records.UpdateLink = "http://license-hub.example" + updatePath;
                updateFile = MakeUpdateFile(update);
            }

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            Console.Out.Flush();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        /// <summary>seed.txt next to the exe, else stubs/server/seed.txt in the nearest folder above it.</summary>
        static string FindSeed()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            if (File.Exists(Path.Combine(dir, "seed.txt"))) return Path.Combine(dir, "seed.txt");
            for (var d = new DirectoryInfo(dir); d != null; d = d.Parent)
            {
                string p = Path.Combine(d.FullName, "stubs", "server", "seed.txt");
                if (File.Exists(p)) return p;
            }
            return null;
        }

        /// <summary>A real zip archive holding one text file, the "update package".</summary>
        static byte[] MakeUpdateFile(string version)
        {
            var ms = new MemoryStream();
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            using (var w = new StreamWriter(zip.CreateEntry("README.txt").Open(), new UTF8Encoding(false)))
                w.Write("BrideFen " + version + "\nUpdate package served by the stand-in license server.\n");
            return ms.ToArray();
        }

        // ---------------------------------------------------------------- HTTP

        static void Serve(TcpClient client)
        {
            try
            {
                using (client)
                using (NetworkStream s = client.GetStream())
                {
                    s.ReadTimeout = 30000;
                    var buf = new MemoryStream();
                    var chunk = new byte[8192];
                    int end;
                    while ((end = HeaderEnd(buf)) < 0)
                    {
                        int n = s.Read(chunk, 0, chunk.Length);
                        if (n <= 0 || buf.Length > 65536) return;
                        buf.Write(chunk, 0, n);
                    }
                    byte[] all = buf.ToArray();
                    string[] head = Encoding.UTF8.GetString(all, 0, end).Split(new[] { "\r\n" }, StringSplitOptions.None);
                    string[] request = head[0].Split(' ');
                    if (request.Length != 3) { Respond(s, "400 Bad Request", "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("bad request"), false); return; }
                    var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    for (int i = 1; i < head.Length; i++)
                    {
                        int c = head[i].IndexOf(':');
                        if (c > 0) headers[head[i].Substring(0, c).Trim()] = head[i].Substring(c + 1).Trim();
                    }

                    int length = headers.TryGetValue("Content-Length", out string cl) && int.TryParse(cl, out int l) ? l : 0;
                    if (headers.TryGetValue("Expect", out string expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                    {
                        byte[] cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                        s.Write(cont, 0, cont.Length);
                    }
                    var body = new MemoryStream();
                    body.Write(all, end + 4, all.Length - end - 4);
                    while (body.Length < length)
                    {
                        int n = s.Read(chunk, 0, (int)Math.Min(chunk.Length, length - body.Length));
                        if (n <= 0) break;
                        body.Write(chunk, 0, n);
                    }

                    // Proxy form "http://host/path?query" or origin form "/path?query".
                    string method = request[0].ToUpperInvariant(), target = request[1];
                    if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                    {
                        int slash = target.IndexOf('/', 7);
                        target = slash < 0 ? "/" : target.Substring(slash);
                    }
                    int q = target.IndexOf('?');
                    string path = q < 0 ? target : target.Substring(0, q), query = q < 0 ? "" : target.Substring(q + 1);
                    byte[] bytes = body.ToArray();
                    string text = Encoding.UTF8.GetString(bytes, 0, Math.Min(bytes.Length, length));

                    Route(s, method, path, query, text);
                    client.Client.Shutdown(SocketShutdown.Send);
                }
            }
            catch (Exception e)
            {
                if (log) Console.Error.WriteLine("connection: " + e.Message);
            }
        }

        static int HeaderEnd(MemoryStream m)
        {
            byte[] b = m.GetBuffer();
            for (int i = 0; i + 3 < m.Length; i++)
                if (b[i] == '\r' && b[i + 1] == '\n' && b[i + 2] == '\r' && b[i + 3] == '\n') return i;
            return -1;
        }

        /// <summary>Split on '&amp;', each pair at its first '=', values URL-decoded as a form's are.</summary>
        static Dictionary<string, string> Fields(string text)
        {
            var f = new Dictionary<string, string>();
            if (text.Length == 0) return f;
            foreach (string pair in text.Split('&'))
            {
                int eq = pair.IndexOf('=');
                string name = eq < 0 ? pair : pair.Substring(0, eq), value = eq < 0 ? "" : pair.Substring(eq + 1);
                if (!f.ContainsKey(name)) f[name] = WebUtility.UrlDecode(value);
            }
            return f;
        }

        static void Route(NetworkStream s, string method, string path, string query, string body)
        {
            const string plain = "text/plain; charset=utf-8";
            bool head = method == "HEAD";
            string answer;
            switch (path)
            {
                case "/support/regs.php":
                case "/support/orders.php":
                {
                    var f = Fields(query);
                    foreach (var kv in Fields(body)) f[kv.Key] = kv.Value;
                    answer = records.Handle(path == "/support/regs.php" ? "regs" : "orders", f);
                    if (log) Console.Error.WriteLine(method + " " + path + " " + body + " -> " + answer.Replace("\n", "\\n"));
                    Respond(s, "200 OK", plain, Encoding.UTF8.GetBytes(answer), head, false);
                    return;
                }
                case "/support/capcha.php":
                {
                    var f = Fields(query);
                    foreach (var kv in Fields(body)) f[kv.Key] = kv.Value;
                    if (!f.TryGetValue("sid", out string sid) || sid.Length == 0)
                    {
                        Respond(s, "400 Bad Request", plain, Encoding.UTF8.GetBytes("#err_001"), head);
                        return;
                    }
                    if (log) Console.Error.WriteLine(method + " " + path + "?" + query + " -> picture " + Records.CodeOf(sid));
                    Respond(s, "200 OK", "image/png", Picture(Records.CodeOf(sid)), head);
                    return;
                }
            }
            if (updatePath != null && path == updatePath && (method == "GET" || head))
            {
                if (log) Console.Error.WriteLine(method + " " + path + " -> " + updateFile.Length + " bytes");
                Respond(s, "200 OK", "application/zip", updateFile, head);
                return;
            }
            if (log) Console.Error.WriteLine(method + " " + path + " -> 404");
            Respond(s, "404 Not Found", plain, Encoding.UTF8.GetBytes("not found"), head);
        }

        /// <summary>
        /// Answers and lets the caller close. The text answers of regs.php and orders.php have no
        /// Content-Length: their end is the closed connection. With a Content-Length, Mono's
        /// WebRequest keeps the proxied connection for a later request, which then fails on the
        /// connection the stand-in has closed.
        /// </summary>
        static void Respond(NetworkStream s, string status, string type, byte[] body, bool headOnly, bool length = true)
        {
            string head = "HTTP/1.1 " + status + "\r\nContent-Type: " + type +
                          (length ? "\r\nContent-Length: " + body.Length : "") + "\r\nConnection: close\r\n\r\n";
            byte[] h = Encoding.ASCII.GetBytes(head);
            s.Write(h, 0, h.Length);
            if (!headOnly) s.Write(body, 0, body.Length);
            s.Flush();
        }

        /// <summary>A 200x60 PNG with the code drawn as text over a few grey lines.</summary>
        static byte[] Picture(string code)
        {
            lock (drawing)
            {
                using (var bmp = new Bitmap(200, 60))
                using (var g = Graphics.FromImage(bmp))
                using (var font = new Font(FontFamily.GenericSansSerif, 30, FontStyle.Bold, GraphicsUnit.Pixel))
                using (var pen = new Pen(Color.FromArgb(180, 180, 200), 2))
                using (var brush = new SolidBrush(Color.FromArgb(51, 94, 168)))
                using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                {
                    g.Clear(Color.White);
                    g.TextRenderingHint = TextRenderingHint.AntiAlias;
                    var rnd = new Random(code.GetHashCode());
                    for (int i = 0; i < 6; i++)
                        g.DrawLine(pen, rnd.Next(200), rnd.Next(60), rnd.Next(200), rnd.Next(60));
                    g.DrawString(code, font, brush, new RectangleF(0, 0, 200, 60), format);
                    var ms = new MemoryStream();
                    bmp.Save(ms, ImageFormat.Png);
                    return ms.ToArray();
                }
            }
        }
    }
}
