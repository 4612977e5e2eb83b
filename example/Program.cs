// The start: `dotnet run --project example [SHEET-URL]`, then one command a line (see README).
using System;
Console.WriteLine(Host.Start(args.Length > 0 ? args[0] : null));
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine(Host.Do(line));
}
