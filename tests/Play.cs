using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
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
		p.Prefs = prefs ?? NewPrefs();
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

	static string NewPrefs() => Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));

	/// Reads or writes an install's saves through the game's own save properties.
	public static T With<T>(string prefs, Func<T> f)
	{
		Engine.prefsPath = prefs;
		try { return f(); } finally { Engine.prefsPath = Path.Combine(Path.GetTempPath(), "prefs-unused"); }
	}

	/// A new install (or the given one) with saves written through the game's own save properties.
	public static string Saves(Action write, string prefs = null) => With(prefs ?? NewPrefs(), () => { write(); return Engine.prefsPath; });

	/// A new install with raw saved values: "key value" an int, "$key value" one of the game's encoded ints.
	public static string Install(params string[] saves)
	{
		string path = NewPrefs();
		File.WriteAllText(path, string.Concat(saves.Select(s => s.Split(' ')).Select(kv => kv[0][0] == '$'
			? "s\t" + kv[0].Substring(1) + "\t" + Convert.ToBase64String(BitConverter.GetBytes(int.Parse(kv[1]))) + "\n"
			: "i\t" + kv[0] + "\t" + kv[1] + "\n")));
		return path;
	}

	/// The texts an object (path ending) showed, in order.
	public static string[] Texts(string output, string path) =>
		Regex.Matches(output, Regex.Escape(path) + " \"([^\"]*)\"").Select(m => m.Groups[1].Value).ToArray();
}
