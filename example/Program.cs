// Starts the bike selection screen as Unity would and reads typed button presses until input ends.
// README.md lists the line commands.
using System;

var host = new ScreenHost();
for (string line = ""; line != null; line = Console.ReadLine())
{
    host.Run(line);
    Console.WriteLine(host.Describe());
}
