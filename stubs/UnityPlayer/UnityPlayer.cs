// Stand-in for the Unity player (the host): builds the start scene, runs frames and takes a person's
// commands from stdin, one a line, running one frame after each.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class UnityPlayer
{
    public static void Main()
    {
        // The start scene: one GameObject with LaunchGame, carrying the audio manager so that the
        // saved sound settings are read before the first tap.
        GameObject scene = new GameObject("LaunchGame");
        scene.AddComponent<AudioMgr>();
        scene.AddComponent<LaunchGame>();
        EngineLoop.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 3);
            Console.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                case "show":
                    Show(NormalSingleton<UIMgr>.Instance.ViewParent, "");
                    break;
                case "click":
                    // The path is the rest of the line: node names may hold spaces ("Scroll View").
                    string path = line.Trim().Substring(6);
                    Button button = Find(path)?.GetComponent<Button>();
                    if (button == null) Console.WriteLine("no button at " + path);
                    else Safely(button.onClick.Invoke);
                    break;
                case "type":
                    InputField input = Find(words[1])?.GetComponent<InputField>();
                    if (input == null) Console.WriteLine("no input at " + words[1]);
                    else Safely(() => input.text = words.Length > 2 ? words[2] : "");
                    break;
                case "wait":
                    EngineLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "pause":
                    EngineLoop.ApplicationPause(true);
                    break;
                case "resume":
                    EngineLoop.ApplicationPause(false);
                    break;
                case "quit":
                    return;
                case "":
                    break;
                default:
                    Console.WriteLine("commands: show, click PATH, type PATH TEXT, wait SECONDS, pause, resume, quit");
                    break;
            }
            EngineLoop.Frame();
        }
    }

    // As Unity's event system does, an exception thrown by a handler is logged and the game goes on.
    static void Safely(Action handler)
    {
        try
        {
            handler();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Prints every shown node that shows text as "path = text" and marks active buttons; the K-th
    /// (from 0) of several active siblings of one name is written name#K.
    /// </summary>
    static void Show(Transform parent, string path)
    {
        foreach (Transform child in parent)
        {
            // Hidden and shrunk-away nodes are not seen.
            if (!child.gameObject.activeSelf || child.localScale.x == 0 || child.localScale.y == 0) continue;
            string name = child.name + Index(parent, child);
            string childPath = path + name;
            Text text = child.GetComponent<Text>();
            TMPro.TextMeshProUGUI tmp = child.GetComponent<TMPro.TextMeshProUGUI>();
            string shown = text != null ? text.text : tmp != null ? tmp.text : null;
            if (!string.IsNullOrEmpty(shown)) Console.WriteLine(childPath + " = " + shown.Replace("\n", "\\n"));
            if (child.GetComponent<Button>() != null) Console.WriteLine(childPath + " [button]");
            if (child.GetComponent<InputField>() != null) Console.WriteLine(childPath + " [input]");
            Show(child, childPath + "/");
        }
    }

    static string Index(Transform parent, Transform child)
    {
        int k = 0;
        foreach (Transform other in parent)
        {
            if (other == child) break;
            if (other.name == child.name && other.gameObject.activeSelf) k++;
        }
        return k == 0 ? "" : "#" + k;
    }

    static Transform Find(string path)
    {
        Transform node = NormalSingleton<UIMgr>.Instance.ViewParent;
        foreach (string segment in path.Split('/'))
        {
            string[] parts = segment.Split('#');
            int k = parts.Length > 1 ? int.Parse(parts[1]) : 0;
            Transform found = null;
            foreach (Transform child in node)
            {
                if (child.name == parts[0] && child.gameObject.activeSelf && k-- == 0)
                {
                    found = child;
                    break;
                }
            }
            if (found == null) return null;
            node = found;
        }
        return node;
    }
}
