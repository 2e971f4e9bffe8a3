// Starts the host: Menu first, then one command a line from standard input.
using System;

Host.Start();
string line;
while ((line = Console.ReadLine()) != null) Host.Do(line);
