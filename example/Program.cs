// Starts the game as the engine would: the scene "logo" first, then the commands on standard input.
using System;

host.start("logo");
string line;
while((line = Console.ReadLine()) != null)
	host.command(line);
