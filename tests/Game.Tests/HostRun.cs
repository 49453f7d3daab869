using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>Runs the built host as a player would: typed commands in, what the player sees out.</summary>
public sealed class HostRun
{
	public string Output;
	public string SaveDir;

	public static HostRun Play(string commands, string saveDir = null, params string[] env)
	{
		var run = new HostRun { SaveDir = saveDir ?? NewSaveDir() };
		var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\"")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
			WorkingDirectory = run.SaveDir,
		};
		info.Environment["CHROMA_SAVE_DIR"] = run.SaveDir;
		info.Environment["CHROMA_ADS_STATUS"] = "DISABLE";
		info.Environment.Remove("CHROMA_API_URL");
		for (int i = 0; i + 1 < env.Length; i += 2) info.Environment[env[i]] = env[i + 1];
		using (var p = Process.Start(info))
		{
			var err = p.StandardError.ReadToEndAsync();
			p.StandardInput.Write(commands.Replace("\r", "").Trim() + "\n");
			p.StandardInput.Close();
			run.Output = p.StandardOutput.ReadToEnd();
			Assert.True(p.WaitForExit(120000), "host did not end");
			run.Output += err.Result;
		}
		return run;
	}

	public static string NewSaveDir()
	{
		string dir = Path.Combine(Path.GetTempPath(), "chroma-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// <summary>A save folder as a player leaves it: the stages up to lastStage (world*100+stage) cleared
	/// with the given stars, every tutorial seen, plus custom save fields given as JSON members.</summary>
	public static string SavedGame(int lastStage, int stars = 0, string fields = "", int playCount = 1)
	{
		var cleared = new List<string>();
		for (int world = 1; world <= 4; world++)
			for (int stage = 1; stage <= 20; stage++)
				if (world * 100 + stage <= lastStage) cleared.Add("\"" + (world * 100 + stage) + "\":" + stars);
		var tutorials = Enumerable.Range(0, 20).Select(i => "\"" + i + "\":true");
		string custom = "{\"stageCleared\":{" + string.Join(",", cleared) + "},\"tutorials\":{" + string.Join(",", tutorials) + "}" + fields + "}";
		string system = "{\"m_CustomSaveDataVersion\":\"SaveData_9999\",\"m_PlayCount\":" + playCount + "}";
		string dir = NewSaveDir();
		File.WriteAllText(Path.Combine(dir, "prefs.json"), Newtonsoft.Json.JsonConvert.SerializeObject(
			new Dictionary<string, string> { { "SystemSaveData_10", system }, { "SaveData_9999", custom } }));
		return dir;
	}

	/// <summary>The output printed after the n-th command ("> " lines; 0 is the boot).</summary>
	public string After(int n)
	{
		string[] parts = Output.Split("\n> ");
		return n < parts.Length ? parts[n] : "";
	}

	/// <summary>The output after the last command that starts with the given text.</summary>
	public string AfterLast(string command)
	{
		string[] parts = Output.Split("\n> ");
		return parts.LastOrDefault(p => p.StartsWith(command)) ?? "";
	}

	public string Prefs
	{
		get
		{
			string file = Path.Combine(SaveDir, "prefs.json");
			return File.Exists(file) ? File.ReadAllText(file) : "";
		}
	}

	public void Has(string text)
	{
		Assert.True(Output.Contains(text), "expected \"" + text + "\" in:\n" + Output);
	}

	public void Lacks(string text)
	{
		Assert.False(Output.Contains(text), "unexpected \"" + text + "\" in:\n" + Output);
	}
}
