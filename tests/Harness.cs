using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game from the start as a player types commands. Each Play is a launch of its own: the
/// program is loaded afresh (its own statics), and the data folder is kept between launches.
/// </summary>
public sealed class Game
{
    public readonly string Data = Directory.CreateTempSubdirectory("game-test").FullName;
    public readonly Dictionary<string, string> Settings = new Dictionary<string, string>();
    System.Reflection.Assembly program;
    StringWriter output;

    public Game(params string[] prefs)
    {
        if (prefs.Length > 0) File.WriteAllLines(Path.Combine(Data, "PlayerPrefs.txt"), prefs);
    }

    /// <summary>The program of the next launch.</summary>
    System.Reflection.Assembly Program
    {
        get { return program ??= new Launch().LoadFromAssemblyPath(typeof(Host).Assembly.Location); }
    }

    /// <summary>Loads the program and sqlite-net (which caches table mappings by type name) afresh.</summary>
    sealed class Launch : AssemblyLoadContext
    {
        protected override System.Reflection.Assembly Load(System.Reflection.AssemblyName name)
        {
            return name.Name == "SQLite-net" ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, "SQLite-net.dll")) : null;
        }
    }

    /// <summary>Sets a static field of the program, as a test's own call.</summary>
    public void Set(string type, string field, object value)
    {
        Program.GetType(type).GetField(field).SetValue(null, value);
    }

    /// <summary>
    /// Runs the commands (separated by ';') and returns what the game printed. "answer right" and
    /// "answer wrong" look at the front page and tap its stamp or swipe it away accordingly.
    /// </summary>
    public string Play(string commands)
    {
        foreach (var name in new[] { "GAME_ONLINE", "GAME_INSTALLED_APPS", "GAME_DEVICE_MODEL" })
            Environment.SetEnvironmentVariable(name, Settings.TryGetValue(name, out var v) ? v : null);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Data);
        output = new StringWriter();
        var lines = new Queue<string>(commands.Split(';').Select(c => c.Trim()));
        var run = Program.GetType("Host").GetMethod("Run");
        program = null;
        run.Invoke(null, new object[] { new Player(lines, this), output });
        return output.ToString();
    }

    sealed class Player : TextReader
    {
        readonly Queue<string> lines;
        readonly Game game;
        string answer, after;
        public Player(Queue<string> lines, Game game) { this.lines = lines; this.game = game; }

        public override string ReadLine()
        {
            var line = after;
            after = null;
            if (answer != null)
            {
                line = FrontPageRight(game.output.ToString()) == (answer == "answer right") ? "tap collisionAnswer" : "drag - 3";
                answer = null;
                after = "wait 0.8";
            }
            if (line != null || lines.Count == 0) return line;
            line = lines.Dequeue();
            if (!line.StartsWith("answer")) return line;
            answer = line;
            return "show";
        }
    }

    public static bool FrontPageRight(string output)
    {
        var m = Regex.Matches(output, @"page\d #0\n\s+text ""(\d+) \+ (\d+)\\n= (\d+)""").Last();
        return int.Parse(m.Groups[1].Value) + int.Parse(m.Groups[2].Value) == int.Parse(m.Groups[3].Value);
    }

    public string Pref(string key)
    {
        return File.ReadAllLines(Path.Combine(Data, "PlayerPrefs.txt")).Select(l => l.Split('=', 2)).Where(p => p[0] == key).Select(p => p[1]).FirstOrDefault();
    }

    /// <summary>The objects listed by the last show, one trimmed line each.</summary>
    public static string[] Shown(string output)
    {
        return output.Substring(output.LastIndexOf("show ")).Split('\n').Skip(1).Select(l => l.Trim()).Where(l => l != "").ToArray();
    }

    /// <summary>The n-th show's listing (from 1).</summary>
    public static string Block(string output, int n)
    {
        return "show " + output.Split("show ")[n];
    }

    public static bool Visible(string output, string name)
    {
        return Shown(output).Any(l => l == name || l.StartsWith(name + " "));
    }

    public static string Line(string output, string name)
    {
        return Shown(output).FirstOrDefault(l => l.StartsWith(name + " "));
    }
}
