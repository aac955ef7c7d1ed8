using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// Runs the game as a user does: the player stand-in with a piped script, against the server stand-in.
/// </summary>
public static class Player
{
    public static readonly string Root = FindRoot();
    static readonly Lazy<string> server = new Lazy<string>(StartServer);
    public static string ServerLog = "";

    public static string NewSave()
    {
        string dir = Path.Combine(Path.GetTempPath(), "save-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>Plays the script on the save in dataDir (a new one when null); returns what the player printed.</summary>
    public static string Run(string script, string dataDir = null, bool withServer = true)
    {
        ProcessStartInfo info = Start("UnityPlayer.dll");
        info.Environment["UNITY_DATA_DIR"] = dataDir ?? NewSave();
        info.Environment["UNITY_WEB_SERVER"] = withServer ? server.Value : "http://127.0.0.1:9";
        info.RedirectStandardInput = true;
        using (Process p = Process.Start(info))
        {
            p.ErrorDataReceived += (s, e) => { };
            p.BeginErrorReadLine();
            p.StandardInput.Write(script.Replace("\r", "") + "\nquit\n");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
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
        p.OutputDataReceived += (s, e) => { lock (info) ServerLog += e.Data + "\n"; };
        p.BeginOutputReadLine();
        AppDomain.CurrentDomain.ProcessExit += (s, e) => p.Kill();
        while (!ServerLog.Contains("listening")) System.Threading.Thread.Sleep(50);
        return "http://127.0.0.1:" + port;
    }

    static string FindRoot()
    {
        DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "Resources"))) dir = dir.Parent;
        return dir.FullName;
    }
}
