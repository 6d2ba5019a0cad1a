// Stand-in for the retired Bing news search API: serves the stories of stories.json on 127.0.0.1,
// searched by the query that the app sends, and each story as a small web page of its own.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace NewsServer
{
    public static class Server
    {
        public static void Main(string[] args)
        {
            Console.WriteLine("Serving news at " + Start(int.Parse(args[0])));
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts serving on the port (0: a free one) and returns the server's root URL.
        /// </summary>
        public static string Start(int port)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            var root = $"http://127.0.0.1:{port}";
            var listener = new HttpListener();
            listener.Prefixes.Add(root + "/");
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    var context = await listener.GetContextAsync();
                    Respond(context, root);
                }
            });
            return root;
        }

        static void Respond(HttpListenerContext context, string root)
        {
            var stories = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "stories.json"))).AsArray();
            var request = context.Request;
            var response = context.Response;
            string body = null;
            if (request.Url.AbsolutePath == "/Bing/Search/v1/News")
            {
                // Query is a quoted literal in which a quote is doubled.
                var query = request.QueryString["Query"] ?? "";
                var term = query.Length >= 2 && query[0] == '\'' && query[^1] == '\'' ? query[1..^1] : null;
                if (term == null || term.Replace("''", "").Contains('\''))
                {
                    response.StatusCode = 400;
                }
                else
                {
                    term = term.Replace("''", "'");
                    var results = new JsonArray(stories
                        .Where(s => ((string)s["Title"]).Contains(term, StringComparison.OrdinalIgnoreCase) || ((string)s["Description"]).Contains(term, StringComparison.OrdinalIgnoreCase))
                        .Take(int.Parse(request.QueryString["$top"] ?? "10"))
                        .Select(s =>
                        {
                            var result = s.DeepClone();
                            // Each result's Url points to this server's own story page, where the
                            // real service gave the address of the publisher's article.
                            result["Url"] = $"{root}/stories/{s["ID"]}";
                            return result;
                        }).ToArray());
                    body = new JsonObject { ["d"] = new JsonObject { ["results"] = results } }.ToJsonString();
                    response.ContentType = "application/json";
                }
            }
            else
            {
                var story = stories.FirstOrDefault(s => "/stories/" + s["ID"] == request.Url.AbsolutePath);
                if (story == null)
                {
                    response.StatusCode = 404;
                }
                else
                {
                    body = $"<html><head><title>{WebUtility.HtmlEncode((string)story["Title"])}</title></head><body><h1>{WebUtility.HtmlEncode((string)story["Title"])}</h1><p>{WebUtility.HtmlEncode((string)story["Description"])}</p><p>{WebUtility.HtmlEncode((string)story["Source"])}, {story["Date"]}</p></body></html>";
                    response.ContentType = "text/html; charset=utf-8";
                }
            }
            if (body != null)
            {
                var bytes = Encoding.UTF8.GetBytes(body);
                response.OutputStream.Write(bytes);
            }
            response.Close();
        }
    }
}
