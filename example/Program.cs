// Starts the host: Menu first, then one command a line from standard input. An argument names
// the device (Android, IPhonePlayer or WP8Player).
using System;
using UnityEngine;

Host.Start();
if (args.Length > 0) Application.platform = Enum.Parse<RuntimePlatform>(args[0]);
string line;
while ((line = Console.ReadLine()) != null) Host.Do(line);
