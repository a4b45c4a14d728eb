using System;
using UnityEngine;

// The start: does the engine's part. It builds the Main scene, runs its frames, turns each line of
// standard input into a button press and prints what the screen shows after it.
Game.Launch();
Console.WriteLine(Game.Screen());
for (string line; !Host.Quit && (line = Console.ReadLine()) != null;)
{
	if (line.Trim() != "")
	{
		Console.WriteLine(Game.Press(line.Trim()));
	}
}
