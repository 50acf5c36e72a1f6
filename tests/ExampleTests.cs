using System;
using System.Diagnostics;
using System.IO;
using Xunit;

/// <summary>The start, run as its own process: progress saved in one run shows in the next.</summary>
public class ExampleTests
{
    static string Run(string prefs, params string[] args)
    {
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        foreach (string a in args) start.ArgumentList.Add(a);
        start.Environment["UNITY_PLAYERPREFS"] = prefs;
        using (Process process = Process.Start(start))
        {
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.True(process.ExitCode == 0, output + process.StandardError.ReadToEnd());
            return output;
        }
    }

    [Fact]
    public void AValueSavedInOneRunShowsInTheNext()
    {
        string prefs = Path.Combine(Path.GetTempPath(), "game-example-" + Guid.NewGuid() + ".json");

        Assert.Contains("gold 0 ", Run(prefs));
        Run(prefs, "set", "playerGold", "777");
        Run(prefs, "set", "robotSelect", "1");
        string next = Run(prefs);

        Assert.Contains("gold 777 ", next);
        Assert.Contains("robot 1 ", next);
        Assert.Contains("speed 15", next);
        File.Delete(prefs);
    }
}
