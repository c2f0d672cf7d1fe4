using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Runs the player as its own process with typed commands; each run gets a fresh PlayerPrefs file
/// unless one is given.
public class Play
{
	public string Out, Err, Prefs;

	public static Play Run(string commands, string prefs = null, params string[] args)
	{
		Play p = new Play();
		p.Prefs = prefs ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));
		string dir = Path.GetDirectoryName(typeof(Program).Assembly.Location);
		ProcessStartInfo si = new ProcessStartInfo("dotnet") {
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
			WorkingDirectory = dir,
		};
		si.ArgumentList.Add(Path.Combine(dir, "Player.dll"));
		si.ArgumentList.Add("--prefs");
		si.ArgumentList.Add(p.Prefs);
		foreach (string a in args) si.ArgumentList.Add(a);
		si.Environment.Remove("GAME_SERVER");
		using (Process proc = Process.Start(si)) {
			var err = proc.StandardError.ReadToEndAsync();
			proc.StandardInput.Write(commands.Replace(";", "\n") + "\nquit\n");
			proc.StandardInput.Close();
			p.Out = proc.StandardOutput.ReadToEnd();
			Assert.True(proc.WaitForExit(120000), "player did not end");
			p.Err = err.Result;
			Assert.Equal(0, proc.ExitCode);
		}
		return p;
	}
}
