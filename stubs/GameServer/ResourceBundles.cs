// Stand-in for the game's remote resource server: one small bundle of resources with its version. GET
// /remote-resources/bundles lists each bundle's version and files (each with its path and SHA-256); GET or HEAD
// /remote-resources/{bundle}/{file} serves a file's bytes or only its length.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class ResourceBundles
    {
        public const string Path = "/remote-resources/";

        private static readonly Dictionary<string, (string Version, Dictionary<string, byte[]> Files)> Bundles =
            new Dictionary<string, (string, Dictionary<string, byte[]>)>
            {
                ["welcome"] = ("1.2", new Dictionary<string, byte[]>
                {
                    ["welcome.txt"] = Encoding.UTF8.GetBytes("Welcome to BrivaRix!\n"),
                    ["lobby_colors.json"] = Encoding.UTF8.GetBytes("{\"background\":\"#1b1f3a\",\"text\":\"#f5d76e\"}\n"),
                }),
            };

        /// <summary>Answers a request under the bundles' path; false for any other request.</summary>
        public bool Answers(HttpListenerContext http, Action<string> log)
        {
            var request = http.Request;
            if (!request.Url.AbsolutePath.StartsWith(Path)) return false;
            var (status, body, type) = Answer(request.HttpMethod, request.Url.AbsolutePath.Substring(Path.Length));
            log($"GameServer: {request.HttpMethod} {request.Url.PathAndQuery} -> {status}");
            var response = http.Response;
            response.StatusCode = status;
            response.ContentType = type;
            response.ContentLength64 = body.Length;
            if (request.HttpMethod != "HEAD") response.OutputStream.Write(body, 0, body.Length);
            response.Close();
            return true;
        }

        private static (int, byte[], string) Answer(string method, string path)
        {
            if (method == "GET" && path == "bundles")
            {
                var list = new JsonObject();
                foreach (var bundle in Bundles)
                    list[bundle.Key] = new JsonObject
                    {
                        ["version"] = bundle.Value.Version,
                        ["files"] = new JsonArray(bundle.Value.Files.Select(f => (JsonNode) new JsonObject
                        {
                            ["path"] = Path + bundle.Key + "/" + f.Key,
                            ["sha256"] = Convert.ToHexString(SHA256.HashData(f.Value)).ToLowerInvariant(),
                        }).ToArray()),
                    };
                return (200, Encoding.UTF8.GetBytes(list.ToJsonString()), "application/json; charset=utf-8");
            }
            var parts = path.Split('/');
            if ((method == "GET" || method == "HEAD") && parts.Length == 2 && Bundles.TryGetValue(parts[0], out var found)
                && found.Files.TryGetValue(parts[1], out var file))
                return (200, file, "application/octet-stream");
            return (404, Encoding.UTF8.GetBytes($"No resource {method} {path}"), "text/plain; charset=utf-8");
        }
    }
}
