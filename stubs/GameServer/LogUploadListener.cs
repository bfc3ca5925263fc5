// The stand-in for the game's server (not the real server): the HTTP endpoint that takes the client's log uploads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Primitives;
using Microsoft.Net.Http.Headers;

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
        MediaTypeHeaderValue type;
        List<string> saved = new List<string>();
        if (request.HttpMethod == "POST" && MediaTypeHeaderValue.TryParse(request.ContentType, out type)
            && type.MediaType.Equals("multipart/form-data", StringComparison.OrdinalIgnoreCase) && !StringSegment.IsNullOrEmpty(type.Boundary))
        {
            MultipartReader reader = new MultipartReader(HeaderUtilities.RemoveQuotes(type.Boundary).Value, request.InputStream);
            MultipartSection section;
            while ((section = reader.ReadNextSectionAsync().GetAwaiter().GetResult()) != null)
            {
                ContentDispositionHeaderValue disposition;
                if (ContentDispositionHeaderValue.TryParse(section.ContentDisposition, out disposition) && disposition.IsFileDisposition()
                    && HeaderUtilities.RemoveQuotes(disposition.Name).Value == FileField)
                {
                    saved.Add(Save(HeaderUtilities.RemoveQuotes(disposition.FileName).Value, section.Body));
                }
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

    private string Save(string fileName, Stream content)
    {
        Directory.CreateDirectory(folder);
        string time = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        string path = Path.Combine(folder, time + "_" + fileName);
        for (int n = 2; File.Exists(path); n++)
        {
            path = Path.Combine(folder, time + "-" + n + "_" + fileName);
        }
        using (FileStream file = File.Create(path))
        {
            content.CopyTo(file);
        }
        return Path.GetFileName(path);
    }
}
