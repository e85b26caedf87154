using System;

/// <summary>Builds the Menu and plays the commands read from standard input, one a line.</summary>
static class Program
{
	static void Main()
	{
		Player.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			Player.Run(line);
	}
}
