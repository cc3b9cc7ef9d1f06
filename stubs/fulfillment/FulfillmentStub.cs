// Stand-in for the fulfillment service that core_services.FulFillment posts to: an HTTP server on
// 127.0.0.1 that takes POST .../events and POST .../customers, checks the X-Authorization header and
// the JSON fields of FulFillment's request classes, records what it accepts and answers with an
// FFResponse ({"message", "status"}) made from what was sent. Run: mono FulfillmentStub.exe PORT
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class FulfillmentStub : IDisposable
{
    // Fields of EventRequest and RegisterRequest; those after '?' may be empty but must be sent.
    static readonly Dictionary<string, string> Fields = new Dictionary<string, string>
    {
        ["events"] = "unique_id event_key ?param reg_code",
        ["customers"] = "name email product ?reg_code",
    };

    public readonly List<string> Accepted = new List<string>();
    readonly HttpListener listener = new HttpListener();

    public FulfillmentStub(int port)
    {
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Dispose() => listener.Close();

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = listener.GetContext(); } catch (Exception) { return; }
            string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
            var (status, message) = Answer(ctx.Request, body);
            byte[] reply = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { message, status = status == 200 ? "ok" : "error" }));
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json";
            ctx.Response.OutputStream.Write(reply, 0, reply.Length);
            ctx.Response.Close();
        }
    }

    (int, string) Answer(HttpListenerRequest request, string body)
    {
        string kind = request.Url.Segments.Last();
        if (request.HttpMethod != "POST" || !Fields.ContainsKey(kind)) return (404, $"no {request.HttpMethod} {request.Url.AbsolutePath}");
        if (string.IsNullOrEmpty(request.Headers["X-Authorization"])) return (401, "missing X-Authorization");
        JObject json;
        try { json = JObject.Parse(body); } catch (JsonException) { return (400, "body is not JSON"); }
        var missing = Fields[kind].Split(' ').Where(f => f[0] == '?' ? json[f.Substring(1)] == null : string.IsNullOrEmpty((string)json[f])).Select(f => f.TrimStart('?')).ToList();
        if (missing.Count > 0) return (400, "missing " + string.Join(", ", missing));
        lock (Accepted) Accepted.Add(kind + " " + body);
        Console.WriteLine("accepted " + kind + " " + body);
        return (200, kind == "events" ? $"recorded {json["event_key"]} for {json["unique_id"]}" : $"registered {json["name"]} <{json["email"]}> for {json["product"]}");
    }

    static void Main(string[] args)
    {
        using (new FulfillmentStub(int.Parse(args[0])))
        {
            Console.WriteLine($"fulfillment stand-in on http://127.0.0.1:{args[0]}/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
