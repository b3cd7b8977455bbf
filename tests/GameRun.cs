/*
 * Runs the built game as a child process with its own data folder, passed in GAME_DATA_DIR, and
 * the locale given in LANG and LC_ALL. The commands go to standard input one per line, and what
 * the game printed comes back. Every Start in one test reuses the same folder, so saved prefs
 * carry state from one run to the next. Dispose deletes the folder. The assembly attribute runs
 * tests one at a time.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as `dotnet run --project example` does, in a data folder of the test's own, types
/// the commands and returns what the host printed.
/// </summary>
public class GameRun : IDisposable
{
    /// <summary>
    /// Unique for each test instance, so no two tests share saved prefs.
    /// </summary>
    public readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    public string Start(params string[] _commands)
    {
        return StartIn("C.UTF-8", _commands);
    }

    public string StartIn(string _locale, params string[] _commands)
    {
        ProcessStartInfo t_info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        t_info.Environment["GAME_DATA_DIR"] = dataDir;
        t_info.Environment["LANG"] = _locale;
        t_info.Environment["LC_ALL"] = _locale;

        using (Process t_process = Process.Start(t_info))
        {
            t_process.StandardInput.Write(string.Join("\n", _commands) + "\n");
            // Closing input ends the command list; the game is expected to exit once it has read
            // the last command.
            t_process.StandardInput.Close();
            // Standard error is read in the background while standard output is read here, so
            // neither pipe can fill up and block the child.
            System.Threading.Tasks.Task<string> t_errors = t_process.StandardError.ReadToEndAsync();
            string t_output = t_process.StandardOutput.ReadToEnd();
            t_process.WaitForExit();
            // A nonzero exit fails the test and shows both streams in the message.
            Assert.True(t_process.ExitCode == 0, t_output + t_errors.Result);
            return t_output;
        }
    }

    /// <summary>The last screen printed.</summary>
    public static string Last(string _output)
    {
        // Throws if the output has no "----" separator, because LastIndexOf then gives -1.
        return _output.Substring(_output.LastIndexOf("----"));
    }

    public void Dispose()
    {
        if (Directory.Exists(dataDir))
            Directory.Delete(dataDir, true);
    }
}
