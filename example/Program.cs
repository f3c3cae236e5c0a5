// The start: plays the game from typed input, one line at a time, and prints the screen after
// each line. It ends at the end of input or when the game quits.
using System;
using UnityEngine;

Game.Register();
string line;
while (!Host.quit && (line = Console.ReadLine()) != null) {
	Game.Play(line);
	Console.Write(Game.Screen());
}
