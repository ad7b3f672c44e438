/*
 * Opens the window named by the first argument, then plays each later argument as a step and
 * prints the window's state after the opening and after each step.
 */
using System;
using URSECore;

public class Program
{
	public static int Main(string[] args)
	{
		if ((args.Length == 0) || ((args[0] != "Loc041zoom2") && (args[0] != "Loc042")))
		{
			Console.WriteLine("usage: dotnet run --project example -- Loc041zoom2|Loc042 <control>|reset|skip|reopen ...");
			return 1;
		}
		MGActions actions = Scene.Open(args[0]);
		Console.WriteLine("open: " + Scene.Describe(actions));
		for (int i = 1; i < args.Length; i++)
		{
			// Reassigned because a reopen step returns the actions of a newly opened window.
			actions = Scene.Step(actions, args[i]);
			Console.WriteLine(args[i] + ": " + Scene.Describe(actions));
		}
		return 0;
	}
}
