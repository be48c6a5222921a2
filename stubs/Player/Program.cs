// The host example, a stand-in for the Unity player: starts the game, then runs one command a line
// from standard input until it ends (the commands are in the README).
using System;

UnityEngine.Player.Boot(typeof(lanbevo.SystemInitializator).Assembly);
string line;
while ((line = Console.ReadLine()) != null)
    UnityEngine.Player.Run(line);
