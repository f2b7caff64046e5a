// The start: builds the first scene and runs frames on typed commands (standard input, line by line;
// a script file works too: dotnet run --project host < script.txt).
//   dotnet run --project host [-- --data DIR]     progress is kept in DIR (default ./data)
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		string data = Path.Combine(Directory.GetCurrentDirectory(), "data");
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
			else if (args[i] == "-h" || args[i] == "--help")
			{
				Console.WriteLine("dotnet run --project host [-- --data DIR]; then type commands (help lists them).");
				return 0;
			}
		}
		bool typed = !Console.IsInputRedirected;
		HostConsole con = new HostConsole(data);
		Console.Write(con.TakeOutput());
		if (typed) Console.WriteLine("Type help for the commands.");
		while (!con.Quit)
		{
			if (typed) Console.Write("> ");
			string line = Console.ReadLine();
			if (line == null) break;
			if (!typed && line.Trim().Length > 0) Console.WriteLine("> " + line);
			Console.Write(con.Run(line));
		}
		con.Shutdown();
		Console.Write(con.TakeOutput());
		return 0;
	}
}
