// The host's part: loads the quest file named on the command line, lets the script build its map
// and prints what the script asked the engine to do.
using System;
using System.IO;

RandomMap.LoadQuest(File.ReadAllLines(args[0]), Path.GetDirectoryName(Path.GetFullPath(args[0])));
new RMScript().Main();
foreach (string line in RandomMap.Record)
{
	Console.WriteLine(line);
}
