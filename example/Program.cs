// The start: `dotnet run --project example [-- Level]` starts in "Mainmenu" (or the level named) and
// reads commands from standard input, one a line, until the input ends.
using System;
using System.Globalization;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Game.Start(args.Length > 0 ? args[0] : "Mainmenu");
for (string line; (line = Console.ReadLine()) != null;) Game.Command(line);
