// The stand-in for the game's server (not the real server): the HTTP endpoint that takes the client's log uploads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

/// <summary>
/// Takes multipart/form-data POSTs on any path and saves each file of the field "fileUpload" as
/// folder/&lt;unix time&gt;_&lt;file name&gt;; it answers 200 with a short text, and 404 to any other
/// request.
/// </summary>
internal class LogUploadListener
{
    private const string FileField = "fileUpload";

    private readonly HttpListener http = new HttpListener();
    private readonly string folder;

    public LogUploadListener(string host, int port, string folder)
    {
        this.folder = folder;
        http.Prefixes.Add("http://" + (host.Contains(":") ? "[" + host + "]" : host) + ":" + port + "/");
    }

    public void Start()
    {
        http.Start();
        Thread thread = new Thread(Loop);
        thread.IsBackground = true;
        thread.Name = "GameServer log uploads";
        thread.Start();
    }

    public void Stop()
    {
        http.Close();
    }

    private void Loop()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = http.GetContext();
            }
            catch (HttpListenerException)
            {
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (InvalidOperationException)
            {
                return;
            }
            try
            {
                Serve(context);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("GameServer: log upload failed: {0}", e.Message);
                context.Response.Abort();
            }
        }
    }

    private void Serve(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        string boundary = request.HttpMethod == "POST" ? Boundary(request.ContentType) : null;
        List<string> saved = new List<string>();
        if (boundary != null)
        {
            byte[] body;
            using (MemoryStream read = new MemoryStream())
            {
                request.InputStream.CopyTo(read);
                body = read.ToArray();
            }
            foreach (Part part in Parts(body, boundary).Where(p => p.name == FileField && p.fileName != null))
            {
                saved.Add(Save(part));
            }
        }
        HttpListenerResponse response = context.Response;
        string text = saved.Count > 0 ? "saved " + string.Join(", ", saved) + "\n" : "not found\n";
        response.StatusCode = saved.Count > 0 ? 200 : 404;
        response.ContentType = "text/plain; charset=utf-8";
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        response.ContentLength64 = bytes.Length;
        response.OutputStream.Write(bytes, 0, bytes.Length);
        response.Close();
    }

    private string Save(Part part)
    {
        string name = Path.GetFileName(part.fileName.Replace('\\', '/'));
        foreach (char c in Path.GetInvalidFileNameChars())
        {
            name = name.Replace(c, '_');
        }
        if (name.Length == 0 || name == "." || name == "..")
        {
            name = "upload";
        }
        Directory.CreateDirectory(folder);
        string time = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        string path = Path.Combine(folder, time + "_" + name);
        for (int n = 2; File.Exists(path); n++)
        {
            path = Path.Combine(folder, time + "-" + n + "_" + name);
        }
        File.WriteAllBytes(path, part.content);
        return Path.GetFileName(path);
    }

    // The boundary of a multipart/form-data content type, or null.
    private static string Boundary(string contentType)
    {
        if (contentType == null)
        {
            return null;
        }
        string[] parts = contentType.Split(';').Select(p => p.Trim()).ToArray();
        if (!parts[0].Equals("multipart/form-data", StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }
        string boundary = Parameter(parts.Skip(1), "boundary");
        return string.IsNullOrEmpty(boundary) ? null : boundary;
    }

    private static string Parameter(IEnumerable<string> parameters, string key)
    {
        foreach (string p in parameters)
        {
            int eq = p.IndexOf('=');
            if (eq > 0 && p.Substring(0, eq).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
            {
                return p.Substring(eq + 1).Trim().Trim('"');
            }
        }
        return null;
    }

    // The parts of a multipart body: each starts after a "--boundary" line, has its headers up to
    // an empty line, and its content up to the CRLF before the next "--boundary".
    private static List<Part> Parts(byte[] body, string boundary)
    {
        List<Part> result = new List<Part>();
        byte[] delimiter = Encoding.ASCII.GetBytes("--" + boundary);
        byte[] next = Encoding.ASCII.GetBytes("\r\n--" + boundary);
        byte[] headerEnd = Encoding.ASCII.GetBytes("\r\n\r\n");
        int pos = IndexOf(body, delimiter, 0);
        while (pos >= 0)
        {
            int start = pos + delimiter.Length;
            if (start + 2 > body.Length || (body[start] == '-' && body[start + 1] == '-'))
            {
                break;
            }
            int end = IndexOf(body, next, start);
            int headers = IndexOf(body, headerEnd, start);
            if (end < 0)
            {
                break;
            }
            if (headers >= 0 && headers + headerEnd.Length <= end)
            {
                Part part = new Part();
                foreach (string line in Encoding.UTF8.GetString(body, start, headers - start).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int colon = line.IndexOf(':');
                    if (colon > 0 && line.Substring(0, colon).Trim().Equals("Content-Disposition", StringComparison.OrdinalIgnoreCase))
                    {
                        string[] values = line.Substring(colon + 1).Split(';').Select(v => v.Trim()).ToArray();
                        part.name = Parameter(values, "name");
                        part.fileName = Parameter(values, "filename");
                    }
                }
                int contentStart = headers + headerEnd.Length;
                part.content = new byte[end - contentStart];
                Buffer.BlockCopy(body, contentStart, part.content, 0, part.content.Length);
                result.Add(part);
            }
            pos = end + 2;
        }
        return result;
    }

    private static int IndexOf(byte[] data, byte[] pattern, int from)
    {
        for (int i = from; i <= data.Length - pattern.Length; i++)
        {
            int j = 0;
            while (j < pattern.Length && data[i + j] == pattern[j])
            {
                j++;
            }
            if (j == pattern.Length)
            {
                return i;
            }
        }
        return -1;
    }

    private class Part
    {
        public string name;
        public string fileName;
        public byte[] content;
    }
}
