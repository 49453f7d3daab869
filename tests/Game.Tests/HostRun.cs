using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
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
		// A CHROMA_API_URL set for the test runner is not inherited; only env can point the host
		// at an API.
		info.Environment.Remove("CHROMA_API_URL");
		// env holds name/value pairs in turn; an odd last name is ignored.
		for (int i = 0; i + 1 < env.Length; i += 2) info.Environment[env[i]] = env[i + 1];
		using (var p = Process.Start(info))
		{
			// Stderr is drained in the background so a full error pipe cannot stall the host while
			// stdout is read to its end.
			var err = p.StandardError.ReadToEndAsync();
			// All commands go in at once. The final newline ends the last command, and \r is
			// dropped so verbatim strings with Windows line ends give clean commands.
			p.StandardInput.Write(commands.Replace("\r", "").Trim() + "\n");
			// Closing stdin is the host's end of input; without it the host would wait for more
			// commands and ReadToEnd would not return.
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

	/// <summary>A save folder: stages 1..lastStage cleared (one star each), the hints, every tutorial seen or none,
	/// the custom data (or customText as it is) stored under customVersion and named by the system data (plus system fields).</summary>
	public static string SaveWith(int lastStage, bool tutorialsSeen = true, int playCount = 1, bool starMode = false,
		string customVersion = "SaveData_9999", string systemFields = "", string customText = null, int hints = 2)
	{
		var cleared = new JObject();
		// Stage n maps to world*100 + its place in the world, 20 stages a world: stage 1 gives
		// "101", stage 20 gives "120", stage 21 gives "201".
		for (int n = 1; n <= lastStage; n++) cleared[((n - 1) / 20 * 100 + 100 + (n - 1) % 20 + 1).ToString()] = 1;
		var seen = new JObject();
		// Tutorial keys 0 to 10, or none at all.
		for (int key = 0; tutorialsSeen && key < 11; key++) seen[key.ToString()] = true;
		var custom = new JObject { ["stageCleared"] = cleared, ["tutorials"] = seen, ["hintCount"] = hints, ["starModeFlag"] = starMode };
		string system = "{\"m_CustomSaveDataVersion\":\"" + customVersion + "\",\"m_PlayCount\":" + playCount + systemFields + "}";
		string dir = NewSaveDir();
		// The system data is stored as a JSON string inside prefs.json, so its quotes appear there
		// as \" and tests match them escaped.
		var prefs = new Dictionary<string, string> { { "SystemSaveData_10", system }, { customVersion, customText ?? custom.ToString(Formatting.None) } };
		File.WriteAllText(Path.Combine(dir, "prefs.json"), JsonConvert.SerializeObject(prefs));
		return dir;
	}

	/// <summary>The output printed after the n-th command ("> " lines; 0 is the boot).</summary>
	public string After(int n)
	{
		// Part 0 is the boot's output; part n starts with the n-th command's text, which AfterLast
		// relies on.
		string[] parts = Output.Split("\n> ");
		// A command past the end gives "".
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

/// <summary>A game API of the test's own on 127.0.0.1 (the host is pointed at it with CHROMA_API_URL): each request's
/// path and form body go to answer, which gives the reply's body; null answers 500 with an HTML error page.</summary>
public sealed class FakeApi : IDisposable
{
	readonly HttpListener m_Listener = new HttpListener();
	public readonly string Url;

	public FakeApi(Func<string, string, string> answer)
	{
		// Port 0 lets the system pick a free port, which is released again for HttpListener to
		// bind.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		m_Listener.Prefixes.Add(Url);
		m_Listener.Start();
		Task.Run(() =>
		{
			while (true)
			{
				HttpListenerContext ctx;
				// Close in Dispose makes GetContext throw, which ends this loop.
				try { ctx = m_Listener.GetContext(); }
				catch (Exception) { return; }
				string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
				// The path reaches answer without its slashes, e.g. "ads/intchk".
				string reply = answer(ctx.Request.Url.AbsolutePath.Trim('/'), body);
				if (reply == null)
				{
					ctx.Response.StatusCode = 500;
					reply = "<html><body>Internal Server Error</body></html>";
				}
				byte[] bytes = Encoding.UTF8.GetBytes(reply);
				ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
				ctx.Response.Close();
			}
		});
	}

	public void Dispose()
	{
		m_Listener.Close();
	}
}
