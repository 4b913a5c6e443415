// The host program: builds a scene, runs its start, then plays the typed commands from standard input.
static class Program
{
	static void Main(string[] args)
	{
		string scene = "Menu", prefs = "playerprefs.txt", line;
		for (int i = 0; i < args.Length; i++)
			if (args[i] == "--prefs")
				prefs = args[++i];
			else
				scene = args[i];
		Host.Start(scene, prefs);
		while ((line = System.Console.ReadLine()) != null && line.Trim() != "quit")
			Host.Execute(line);
		Host.Execute("quit");
	}
}
