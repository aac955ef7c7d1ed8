// Stand-in for the game's servers (config, ping and the idiom server), on this machine's loopback.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class GameServer
{
    public static void Main(string[] args)
    {
        JObject settings = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "settings.json")));
        string port = Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? (string)settings["port"];
        Dictionary<string, string> words = LoadWords(Environment.GetEnvironmentVariable("UNITY_RESOURCES_DIR") ?? FindResources());

        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("GameServer listening on http://127.0.0.1:" + port);
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            string path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath);
            int status = 200;
            string body;
            if (path == "/api/cfg.php")
            {
                DateTime now = DateTime.Now;
                body = JsonConvert.SerializeObject(new
                {
                    errno = 0,
                    errmsg = "",
                    data = new { server_ts = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), server_dt = int.Parse(now.ToString("yyyyMMdd")), ext = settings["ext"] }
                });
            }
            else if (path == "/api/ping.php")
            {
                Console.WriteLine("ping " + ctx.Request.Url.Query);
                body = "{\"errno\":0,\"errmsg\":\"\"}";
            }
            else if (path.StartsWith("/word/") && path.EndsWith(".json") && words.ContainsKey(path.Substring(6, path.Length - 11)))
            {
                body = words[path.Substring(6, path.Length - 11)];
            }
            else
            {
                status = 404;
                body = "{\"errno\":404,\"errmsg\":\"not found\"}";
            }
            Console.WriteLine(status + " " + path);
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }

    /// <summary>
    /// The idiom server's answers, {word, expl, pron, source}, from the game's own idiom list.
    /// </summary>
    static Dictionary<string, string> LoadWords(string resources)
    {
        JArray list = JArray.Parse(File.ReadAllText(Path.Combine(resources, "Config", "duanan.json")));
        Dictionary<string, string> words = new Dictionary<string, string>();
        foreach (JToken item in list)
        {
            words[(string)item["Idiom"]] = JsonConvert.SerializeObject(new { word = (string)item["Idiom"], expl = (string)item["Expl"], pron = (string)item["Pron"], source = (string)item["Source"] });
        }
        return words;
    }

    static string FindResources()
    {
        for (DirectoryInfo dir = new DirectoryInfo(Directory.GetCurrentDirectory()); dir != null; dir = dir.Parent)
        {
            if (Directory.Exists(Path.Combine(dir.FullName, "Resources"))) return Path.Combine(dir.FullName, "Resources");
        }
        throw new DirectoryNotFoundException("Resources");
    }
}
