// Stand-in for the Unity engine's WWW: real HTTP, finished before the constructor returns. The setting GAME_SERVER
// (a base address such as http://127.0.0.1:5099) sends requests meant for the game's service hosts and the social
// network to the local stand-in server; without it those hosts do not resolve.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly string boundary = "----StandInBoundary" + Guid.NewGuid().ToString("N");
        readonly MemoryStream body = new MemoryStream();
        public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "multipart/form-data; boundary=" + boundary } }; } }
        void Write(string s) { var b = Encoding.UTF8.GetBytes(s); body.Write(b, 0, b.Length); }
        public void AddField(string name, string value)
        {
            Write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + name + "\"\r\n\r\n" + value + "\r\n");
        }
        public void AddField(string name, int value) { AddField(name, value.ToString()); }
        public void AddBinaryData(string name, byte[] data, string fileName = "file.dat", string mimeType = "application/octet-stream")
        {
            Write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + name + "\"; filename=\"" + fileName + "\"\r\nContent-Type: " + mimeType + "\r\n\r\n");
            body.Write(data, 0, data.Length);
            Write("\r\n");
        }
        public byte[] data { get { var copy = new MemoryStream(); body.WriteTo(copy); var end = Encoding.UTF8.GetBytes("--" + boundary + "--\r\n"); copy.Write(end, 0, end.Length); return copy.ToArray(); } }
    }

    public class WWW
    {
        public static readonly string[] ServiceHosts = { "game-service.example", "game-backend.example", "api.game-backend.example", "graph.facebook.com" };
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        public string url { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public bool isDone { get; private set; }
        public float progress { get { return isDone ? 1f : 0f; } }
        public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            try { Send(postData, headers ?? new Dictionary<string, string>()); }
            catch (Exception ex) { error = ex.Message; }
            isDone = true;
        }

        void Send(byte[] postData, Dictionary<string, string> headers)
        {
            var uri = new Uri(url);
            if (ServiceHosts.Contains(uri.Host))
            {
                string server = Environment.GetEnvironmentVariable("GAME_SERVER");
                if (string.IsNullOrEmpty(server)) { error = "Could not resolve host: " + uri.Host; return; }
                uri = new Uri(server.TrimEnd('/') + uri.PathAndQuery);
            }
            else if (uri.Host != "127.0.0.1" && uri.Host != "localhost") { error = "Could not resolve host: " + uri.Host; return; }
            var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
            if (postData != null)
            {
                req.Content = new ByteArrayContent(postData);
                req.Content.Headers.TryAddWithoutValidation("Content-Type", headers.TryGetValue("Content-Type", out var ct) ? ct : "application/x-www-form-urlencoded");
            }
            foreach (var h in headers) if (h.Key != "Content-Type") req.Headers.TryAddWithoutValidation(h.Key, h.Value);
            HttpResponseMessage res;
            // A timeout is not caught here, so the constructor catches it and stores its message
            // as the error.
            try { res = client.Send(req); }
            catch (HttpRequestException) { error = "couldn't connect to host"; return; }
            using (var s = res.Content.ReadAsStream()) { var m = new MemoryStream(); s.CopyTo(m); bytes = m.ToArray(); }
            string status = "HTTP/1.1 " + (int)res.StatusCode + " " + res.ReasonPhrase;
            responseHeaders["STATUS"] = status;
            foreach (var h in res.Headers.Concat(res.Content.Headers)) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
            if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
        }

        public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
    }
}
