// The start: plays Unity's part for the game. It builds the scenes the code loads, runs frames and
// reads typed commands, one a line, from standard input or from a file (README lists them).
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		string data = "save";
		TextReader input = Console.In;
		for (int i = 0; i < args.Length; ++i)
		{
			if ("--data" == args[i] && i + 1 < args.Length)
				data = args[++i];
			else
				input = File.OpenText(args[i]);
		}
		Boot.Start(data);
		Commands.Run(input, Console.Out);
		Boot.Stop();
		return 0;
	}
}
