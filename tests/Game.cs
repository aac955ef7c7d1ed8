using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// Plays the game as a user does: the player stand-in on a save folder, driven line by line, against
/// the server stand-in (started once on a free loopback port).
/// </summary>
public sealed class Game : IDisposable
{
    public static readonly string Root = FindRoot();
    static readonly Lazy<string> server = new Lazy<string>(StartServer);
    static readonly StringBuilder serverLog = new StringBuilder();

    public readonly string Save;
    readonly Process player;
    readonly StringBuilder log = new StringBuilder();

    public Game(string save = null, bool withServer = true, string server = null)
    {
        Save = save ?? Directory.CreateTempSubdirectory("save-").FullName;
        ProcessStartInfo info = Start("UnityPlayer.dll");
        info.Environment["UNITY_DATA_DIR"] = Save;
        info.Environment["UNITY_WEB_SERVER"] = server ?? (withServer ? Game.server.Value : "http://127.0.0.1:9");
        info.RedirectStandardInput = true;
        player = Process.Start(info);
        // A thread of its own reads the log as it comes, so busy parallel tests do not hold it back.
        new Thread(() => { string line; while ((line = player.StandardError.ReadLine()) != null) lock (log) log.AppendLine(line); }) { IsBackground = true }.Start();
        // The config server answers in real time; the day's counts come with its answer.
        for (int i = 0; i < 200 && !Log.Contains("登陆:") && !Log.Contains("请求失败-cfg"); i++)
        {
            Thread.Sleep(25);
            Do();
        }
    }

    /// <summary>A new save folder holding the given PlayerPrefs ints, e.g. ("GameLv", 12).</summary>
    public static string SaveWith(params (string key, int value)[] ints)
    {
        string save = Directory.CreateTempSubdirectory("save-").FullName;
        File.WriteAllText(Path.Combine(save, "PlayerPrefs.json"),
            "{\"ints\":{" + string.Join(",", ints.Select(i => "\"" + i.key + "\":" + i.value)) + "}}");
        return save;
    }

    /// <summary>What the game has logged so far.</summary>
    public string Log { get { lock (log) return log.ToString(); } }

    public static string ServerLog { get { lock (serverLog) return serverLog.ToString(); } }

    /// <summary>Runs the commands, each followed by its frame; returns what the player printed.</summary>
    public string Do(params string[] commands)
    {
        foreach (string command in commands) player.StandardInput.WriteLine(command);
        player.StandardInput.WriteLine();
        player.StandardInput.Flush();
        StringBuilder output = new StringBuilder();
        string line;
        while ((line = player.StandardOutput.ReadLine()) != null && line != "> ") output.AppendLine(line);
        return output.ToString();
    }

    public string Show() => Do("show");

    /// <summary>Runs the commands, then shows.</summary>
    public string After(params string[] commands)
    {
        Do(commands);
        return Show();
    }

    /// <summary>Lets game time pass until the shown screen holds text (web answers come in real time).</summary>
    public string Until(string text)
    {
        string shown = "";
        for (int i = 0; i < 100 && !shown.Contains(text); i++) shown = After("wait 0.1");
        return shown;
    }

    /// <summary>Whether the game logs text within five seconds (its log is read as it comes).</summary>
    public bool Logged(string text) => SpinWait.SpinUntil(() => Log.Contains(text), 5000);

    /// <summary>The path of the shown node whose text is exactly text, less its last segments up to the
    /// node named up.</summary>
    public static string PathOf(string shown, string text, string up = "")
    {
        string path = shown.Split('\n').Select(l => l.TrimEnd('\r')).First(l => l.EndsWith(" = " + text));
        path = path.Substring(0, path.Length - text.Length - 3);
        return up == "" ? path : path.Substring(0, path.LastIndexOf("/" + up));
    }

    public void Dispose()
    {
        if (!player.HasExited)
        {
            player.StandardInput.WriteLine("quit");
            player.StandardInput.Flush();
            if (!player.WaitForExit(10000)) player.Kill();
        }
        player.Dispose();
    }

    static ProcessStartInfo Start(string dll)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, dll));
        info.RedirectStandardOutput = true;
        info.RedirectStandardError = true;
        info.UseShellExecute = false;
        info.WorkingDirectory = Root;
        info.Environment["UNITY_RESOURCES_DIR"] = Path.Combine(Root, "Resources");
        return info;
    }

    static string StartServer()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        ProcessStartInfo info = Start("GameServer.dll");
        info.Environment["GAME_SERVER_PORT"] = port.ToString();
        Process p = Process.Start(info);
        p.OutputDataReceived += (s, e) => { lock (serverLog) serverLog.AppendLine(e.Data); };
        p.BeginOutputReadLine();
        AppDomain.CurrentDomain.ProcessExit += (s, e) => p.Kill();
        for (int i = 0; i < 200 && !ServerLog.Contains("listening"); i++) Thread.Sleep(50);
        return "http://127.0.0.1:" + port;
    }

    static string FindRoot()
    {
        DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "Resources"))) dir = dir.Parent;
        return dir.FullName;
    }
}
