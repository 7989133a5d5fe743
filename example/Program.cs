// The start: plays the engine's part. It builds the chosen scene in code, wakes it, then runs frames
// of 1/60 s fed by one command a line on standard input (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string scene = "main", data = Path.Combine(Environment.CurrentDirectory, "data");
			int width = 1024, height = 768;
			bool sizeGiven = false;
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					// Each value option reads the next argument with ++i, so the loop skips it; a
					// missing value throws IndexOutOfRangeException, and a non-number for --seed
					// or --screen throws FormatException.
					case "--scene": scene = args[++i]; break;
					case "--mobile": Application.isMobilePlatform = true; break;
					case "--seed": UnityEngine.Random.InitState(int.Parse(args[++i])); break;
					case "--data": data = args[++i]; break;
					case "--screen":
						// The value is WIDTHxHEIGHT, e.g. 800x600 gives width 800 and height 600.
						string[] wh = args[++i].Split('x');
						width = int.Parse(wh[0]);
						height = int.Parse(wh[1]);
						sizeGiven = true;
						break;
					default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
				}
			}
			// Mobile without --screen gets portrait 768x1024; because this runs after the loop,
			// --screen wins whatever order the options come in.
			if (!sizeGiven && Application.isMobilePlatform) { width = 768; height = 1024; }
			Directory.CreateDirectory(data);
			Application.persistentDataPath = Path.GetFullPath(data);
			Screen.SetSize(width, height);

			Engine.BeginLoad();
			switch (scene)
			{
				case "main": MainScene.Build(false); break;
				case "debug": MainScene.Build(true); break;
				case "menus": MenusScene.Build(); break;
				case "inventory": InventoryScene.Build(); break;
				// Unknown options and scenes both exit with code 2 before any frame runs; a normal
				// end returns 0.
				default: Console.Error.WriteLine("unknown scene " + scene); return 2;
			}
			Engine.EndLoad();
			Engine.Step();

			string line;
			// Reading stops at end of input, when the engine asks to quit, or when Device.Run
			// returns false.
			while (!Engine.QuitRequested && (line = Console.In.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				// A failing command is reported and the loop goes on with the next line.
				try
				{
					if (!Device.Run(line)) break;
				}
				catch (Exception e)
				{
					Engine.Out("error: command '" + line + "': " + e.Message);
				}
			}
			Engine.Quit();
			return 0;
		}
	}
}
