// The start: a console program that plays the Unity player's part. It loads MainMenu, then reads
// one command a line from standard input and prints the log lines each command brings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// The first argument, when given, is the progress directory; otherwise "save", which Run
    /// resolves against the working directory.
    /// </summary>
    public static int Main(string[] args) => Run(Console.In, Console.Out, args.Length > 0 ? args[0] : "save");

    /// <summary>Plays the game from MainMenu with the given commands; progress is kept in dataPath.</summary>
    public static int Run(TextReader input, TextWriter output, string dataPath)
    {
        Player.Reset();
        // Setting persistentDataPath also drops the cached PlayerPrefs, so the next read loads
        // PlayerPrefs.json from this directory, and a second run with the same path finds earlier
        // progress.
        Application.persistentDataPath = Path.GetFullPath(dataPath);
        var log = new List<string>();
        // Every log message goes into log, with error-level ones prefixed "error: "; Print later
        // flushes them under the command that caused them.
        Action<string, string, LogType> sink = (message, stack, type) => log.Add(type == LogType.Error ? "error: " + message : message);
        Application.logMessageReceived += sink;
        // The finally block unsubscribes sink even when an uncaught exception leaves Run, so a
        // later Run does not keep adding lines to this list.
        try
        {
            Scenes.Register();
            Player.LoadScene("MainMenu");
            // Lines logged while MainMenu is loaded and during this first frame are printed before
            // any command is read.
            Player.Frame();
            Print(log, output);
            string line;
            // Reading stops at end of input, after a "quit" line, or once Player.quit is set,
            // which Application.Quit does.
            while (!Player.quit && (line = input.ReadLine()) != null)
            {
                line = line.Trim();
                // Blank lines and lines starting with # are skipped without an echo, so a command
                // file can hold comments.
                if (line.Length == 0 || line.StartsWith("#")) continue;
                output.WriteLine("> " + line);
                if (line == "quit") break;
                // Only bad input is reported and survived: an unparsable number (FormatException),
                // an unknown object, key or command (ArgumentException), or a missing word such as
                // a bare "wait" (IndexOutOfRangeException) prints "? " plus the message; any other
                // exception ends Run.
                try { Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries), output); }
                catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) { output.WriteLine("? " + e.Message); }
                Print(log, output);
            }
        }
        finally { Application.logMessageReceived -= sink; }
        return 0;
    }

    /// <summary>
    /// Each pending line is written indented by two spaces and the list is emptied, so a line is
    /// printed once, under the command that produced it.
    /// </summary>
    static void Print(List<string> log, TextWriter output)
    {
        foreach (string line in log) output.WriteLine("  " + line);
        log.Clear();
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse as one half whatever the machine's locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static GameObject Named(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);

    /// <summary>
    /// Three or more words give a point from words[1] and words[2] with z 0, so "release 2 -1"
    /// gives (2, -1, 0); two words give the named object's position, so names with spaces cannot be
    /// used here.
    /// </summary>
    static Vector3 Where(string[] words) => words.Length > 2 ? new Vector3(Number(words[1]), Number(words[2])) : Named(words[1]).transform.position;

    static void Command(string[] words, TextWriter output)
    {
        switch (words[0])
        {
            // The name is every word after "tap" joined by single spaces, so "tap Main Camera"
            // finds "Main Camera".
            case "tap": Player.Tap(Named(string.Join(" ", words, 1, words.Length - 1))); break;
            case "press":
                if (words.Length > 2) Player.Press(Where(words)); else Player.Press(Named(words[1]));
                break;
            // The pointer is moved to the target before release, so the release happens at the
            // given place rather than where the press was.
            case "release": Player.MoveTo(Where(words)); Player.Release(); break;
            // Key names are case-sensitive: "key Escape" works, "key escape" throws
            // ArgumentException.
            case "key": Player.Key(Enum.Parse<KeyCode>(words[1])); break;
            case "wait": Player.Wait(Number(words[1])); break;
            case "look": Look(output); break;
            default: throw new ArgumentException("commands: tap NAME, press NAME|X Y, release NAME|X Y, key NAME, wait SECONDS, look, quit");
        }
    }

    /// <summary>The active scene, then each active object that shows something.</summary>
    static void Look(TextWriter output)
    {
        output.WriteLine("scene " + SceneManager.GetActiveScene().name);
        // Each Transform is printed only when it shows non-empty text, a sprite or a line with
        // points; its name and tag come first.
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            var shown = new List<string>();
            if (t.GetComponent<Text>() is Text text && text.text != "") shown.Add("\"" + text.text + "\"");
            if (t.GetComponent<Image>() is Image image && image.sprite) shown.Add("sprite " + image.sprite.name);
            if (t.GetComponent<SpriteRenderer>() is SpriteRenderer sprite && sprite.sprite) shown.Add("sprite " + sprite.sprite.name);
            if (t.GetComponent<LineRenderer>() is LineRenderer line && line.positions.Count > 0)
                shown.Add("line of " + line.positions.Count + " points from " + line.positions[0] + " to " + line.positions[^1]);
            if (shown.Count > 0) output.WriteLine("  " + t.name + " [" + t.tag + "] " + string.Join(", ", shown));
        }
    }
}
