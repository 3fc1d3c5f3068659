// Starts the game at the Menu scene and plays the typed commands, one a line, to the end of
// input or until the game quits.
using System;
using UnityEngine;

Host.output = Console.WriteLine;
Game.Start();
string line;
while (!Host.quit && (line = Console.ReadLine()) != null)
	Game.Run(line);
