// The start: registers the scenes, loads the first one (or the one named after the seconds) and runs frames until
// Application.Quit() or the seconds given.
// A line on standard input presses the GUI button of that label (the HSP sample screens).
using System;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 60f;
		new Thread(ReadLabels) { IsBackground = true }.Start();
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.LoadScene(args.Length > 1 ? args[1] : Scenes.First);
		Engine.Run(seconds);
		return 0;
	}

	static void ReadLabels()
	{
		string line;
		while ((line = Console.In.ReadLine()) != null)
			Engine.Press(line.Trim());
	}
}
