using System;
using System.Diagnostics;
using System.IO;

namespace Game.Tests
{
	/// <summary>Runs the built start (example/) as a separate process on a command script, with its own data folder.</summary>
	static class Start
	{
		static readonly string Program = AppContext.BaseDirectory.Replace(
			Path.DirectorySeparatorChar + "tests" + Path.DirectorySeparatorChar + "bin",
			Path.DirectorySeparatorChar + "example" + Path.DirectorySeparatorChar + "bin") + "Example.dll";

		public static string NewData() { return Directory.CreateTempSubdirectory("game-").FullName; }

		/// <summary>What the start printed; the exit code in <paramref name="exit"/>.</summary>
		public static string Run(string commands, string data, out int exit, params string[] options)
		{
			var info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
			info.ArgumentList.Add(Program);
			info.ArgumentList.Add("--data");
			info.ArgumentList.Add(data);
			foreach (string o in options) info.ArgumentList.Add(o);
			using (Process p = Process.Start(info))
			{
				p.StandardInput.Write(commands.Replace("; ", "\n"));
				p.StandardInput.Close();
				string output = p.StandardOutput.ReadToEnd();
				if (!p.WaitForExit(120000)) p.Kill();
				exit = p.ExitCode;
				return output;
			}
		}

		public static string Run(string commands, params string[] options)
		{
			int exit;
			return Run(commands, NewData(), out exit, options);
		}
	}
}
