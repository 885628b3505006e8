// The start: registers the scenes, loads the first one (or the one named after the seconds) and runs frames at the
// wall clock's pace until Application.Quit() or the seconds given.
// Each line on standard input does the engine's part of a tap, one at a time in the order given (Engine.Press): a line
// `Type.Method [arg ...]` calls that method as the button that names it would (Call), another line presses the GUI
// button of that label (the HSP sample screens).
using System;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 60f;
		Engine.RealTime = true;
		Engine.Call = Call;
		new Thread(ReadLines) { IsBackground = true }.Start();
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.LoadScene(args.Length > 1 ? args[1] : Scenes.First);
		Engine.Run(seconds);
		return 0;
	}

	static void ReadLines()
	{
		string line;
		while ((line = Console.In.ReadLine()) != null)
			Engine.Press(line.Trim());
	}

	// `Type.Method [arg ...]` or `Type[n].Method [arg ...]`: the public method of that game class on its n-th active
	// object in the loaded scenes (the first without [n]), or the static one; the arguments read as its parameters
	// (numbers, true/false, enum names, text, a game class for a component: that of its first active object, e.g. a
	// popup's parent; an optional one left out takes its default), the overload by their count.
	// Prints what it returns and answers null, or answers why it can't be done yet: a scene is loading (its loading
	// screen covers the buttons), no such object, or the method answered null/false (it did nothing: no energy yet,
	// ...); it is tried again at the next frame.
	// A line that can never be done is printed with the reason.
	public static string Call(string line)
	{
		Match name = Regex.Match(line, @"^(\w+)(?:\[(\d+)\])?\.(\w+)(?:\s|$)");
		if (!name.Success)
			return "no button " + line;	// a GUI button's label: pressed when the button is drawn
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		Type type = GameType(name.Groups[1].Value);
		if (type == null)
			return Done(line + ": no class " + name.Groups[1].Value);
		MethodInfo method = null;
		object[] values = null;
		string why = line + ": no public method " + type.Name + "." + name.Groups[3].Value;
		foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy))
		{
			if (m.Name != name.Groups[3].Value || method != null)
				continue;
			ParameterInfo[] parameters = m.GetParameters();
			why = line + ": " + m.Name + " takes " + parameters.Length + " argument(s)";
			if (parameters.Length < words.Length - 1 || (parameters.Length > words.Length - 1 && !parameters[words.Length - 1].IsOptional))
				continue;
			values = Array.ConvertAll(parameters, p => p.DefaultValue);
			try
			{
				for (int i = 0; i < words.Length - 1; i++)
				{
					Type p = parameters[i].ParameterType;
					why = line + ": '" + words[i + 1] + "' is not a " + p.Name;
					values[i] = p.IsEnum ? Enum.Parse(p, words[i + 1], true)
						: typeof(Component).IsAssignableFrom(p) ? ((Component)UnityEngine.Object.FindObjectsOfType(GameType(words[i + 1]))[0]).GetComponent(p) ?? throw new ArgumentException()
						: Convert.ChangeType(words[i + 1], p, CultureInfo.InvariantCulture);
				}
				method = m;
			}
			catch (Exception)
			{
			}
		}
		if (method == null)
			return Done(why);

		if (SceneManager.isProcess)
			return line + ": a scene is loading";	// its loading screen covers the buttons
		object target = null;
		if (!method.IsStatic)
		{
			UnityEngine.Object[] found = UnityEngine.Object.FindObjectsOfType(type);
			int index = name.Groups[2].Success ? int.Parse(name.Groups[2].Value) : 0;
			if (index >= found.Length)
				return line + ": no active " + type.Name + (name.Groups[2].Success ? " [" + index + "] (" + found.Length + " active)" : "");
			target = found[index];
		}
		object result;
		try
		{
			result = method.Invoke(target, values);
		}
		catch (TargetInvocationException e)
		{
			return Done(line + ": " + e.InnerException);
		}
		if (method.ReturnType == typeof(void))
			return Done(line + ": done");
		if (result == null || false.Equals(result))
			return line + ": " + (result ?? "null");
		return Done(line + ": " + result);
	}

	static Type GameType(string name)
	{
		return Array.Find(typeof(StageManager).Assembly.GetTypes(), t => t.Name == name);
	}

	static string Done(string printed)
	{
		Console.Out.WriteLine(printed);
		return null;
	}
}
