using System;

/// <summary>
/// The start: the host's part of Unity on the engine stand-in. Loads the main menu, then runs the
/// commands read from standard input, one a line, until its end or quit.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Start();
		string line;
		while ((line = Console.ReadLine()) != null && Shell.Run(line)) { }
	}
}
