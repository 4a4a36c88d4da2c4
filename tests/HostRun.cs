using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

// Tests that call the game in-process share its static state (singletons, the engine stand-in, the
// Android bridge), so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the host (the start) in a child process with its own prefs file and seed, feeding it a
// script of typed commands, and returns what it printed.
public static class HostRun
{
    // A fresh prefs file, holding the given saved values ("key=value" lines) if any.
    public static string NewPrefs(string content = "")
    {
        string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
        File.WriteAllText(prefs, content);
        return prefs;
    }

    // What the host printed after "echo name", up to the next echo.
    public static string Part(string output, string name)
    {
        return output.Split("> echo ").First(p => p.StartsWith(name + "\n"));
    }

    public static string Run(string script, string prefs = null, int seed = 1, string args = "", string proxy = null)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, script.Replace(";", "\n"));
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + typeof(Program).Assembly.Location + "\" " + args + " \"" + file + "\"")
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
            WorkingDirectory = Path.GetDirectoryName(typeof(Program).Assembly.Location)
        };
        info.Environment["GAME_PREFS"] = prefs ?? NewPrefs();
        info.Environment["GAME_SEED"] = seed.ToString();
        info.Environment.Remove("HTTP_PROXY");
        if (proxy != null)
        {
            info.Environment["HTTP_PROXY"] = proxy;
        }
        using (Process p = Process.Start(info))
        {
            var error = p.StandardError.ReadToEndAsync();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            File.Delete(file);
            return output + error.Result;
        }
    }
}
