// The start: boots the game, then reads commands, one a line, until the end of input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Boot();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0) continue;
			Host.output("> " + line.Trim());
			Commands.Run(line);
		}
	}
}
