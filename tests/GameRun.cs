using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Starts the game as the README's start command does, on a save file of its own, types the
/// commands and reads what each `show` printed.
/// </summary>
public sealed class GameRun : IDisposable
{
    public readonly string Prefs = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N") + ".txt");

    /// <summary>
    /// Variables the game starts with beside the start command's (e.g. TZ, or another http_proxy).
    /// </summary>
    public readonly Dictionary<string, string> Environment = new Dictionary<string, string>();

    /// <summary>
    /// The time-server replacement, as the start command runs it, shared by every game of the run.
    /// </summary>
    public static readonly Lazy<string> TimeServer = new Lazy<string>(() =>
    {
        ProcessStartInfo start = new ProcessStartInfo("python3") { RedirectStandardOutput = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "timeserver.py"));
        start.ArgumentList.Add("0");
        Process server = Process.Start(start);
        AppDomain.CurrentDomain.ProcessExit += (sender, e) => server.Kill();
        return "http://127.0.0.1:" + server.StandardOutput.ReadLine();
    });

    /// <summary>
    /// The save as the test gives it before the first start: one key a line, as PlayerPrefs keeps
    /// it (type, key and value separated by tabs).
    /// </summary>
    public void Save(params string[] lines)
    {
        File.WriteAllLines(Prefs, lines);
    }

    /// <summary>
    /// Runs one start of the game to its quit; gives the screen of each `show`, as PATH to text
    /// (buttons map to "[button]" or "[button, off]").
    /// </summary>
    public List<Dictionary<string, string>> Play(params string[] commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
        start.ArgumentList.Add("--prefs");
        start.ArgumentList.Add(Prefs);
        start.ArgumentList.Add("--seed");
        start.ArgumentList.Add("7");
        start.Environment["http_proxy"] = TimeServer.Value;
        foreach (KeyValuePair<string, string> pair in Environment)
        {
            start.Environment[pair.Key] = pair.Value;
        }
        using (Process process = Process.Start(start))
        {
            var error = process.StandardError.ReadToEndAsync();
            foreach (string command in commands.Concat(new[] { "quit" }))
            {
                process.StandardInput.WriteLine(command);
            }
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(120000), "the game did not quit");
            Assert.DoesNotContain("Exception:", error.Result);
            return Screens(output);
        }
    }

    private static List<Dictionary<string, string>> Screens(string output)
    {
        List<Dictionary<string, string>> screens = new List<Dictionary<string, string>>();
        Dictionary<string, string> screen = new Dictionary<string, string>();
        foreach (string line in output.Split('\n').Select(l => l.TrimEnd('\r')))
        {
            if (line == "--")
            {
                screens.Add(screen);
                screen = new Dictionary<string, string>();
            }
            else if (line.EndsWith("]") && line.Contains(" [button"))
            {
                int at = line.LastIndexOf(" [button");
                screen[line.Substring(0, at)] = line.Substring(at + 1);
            }
            else if (line.Contains(": "))
            {
                int at = line.IndexOf(": ");
                screen[line.Substring(0, at)] = line.Substring(at + 2);
            }
        }
        return screens;
    }

    public void Dispose()
    {
        File.Delete(Prefs);
    }
}
