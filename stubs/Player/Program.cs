// Stands in for the Unity player's executable: starts the first scene, then reads typed commands from standard input.
using System;

static class Program
{
	static int Main(string[] args)
	{
		Boot.Start(args.Length > 0 ? args[0] : "Title");

		// A piped session echoes each command, so the transcript shows what caused what.
		bool bEcho = Console.IsInputRedirected;
		string strLine;
		while ((strLine = Console.ReadLine()) != null)
		{
			if (bEcho && strLine.Trim().Length > 0)
				UnityEngine.Host.Output("> " + strLine.Trim());
			if (!Commands.Execute(strLine))
				break;
		}
		return 0;
	}
}
