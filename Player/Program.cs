using System;
using System.IO;

/// <summary>
/// dotnet run --project Player -- --prefs FILE: builds the scene Main and plays the game from the
/// commands typed on standard input (see README). The save lives in FILE.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-prefs.json");
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
            else
            {
                Console.Error.WriteLine("usage: Player [--prefs FILE]");
                return 2;
            }
        }
        Session session = new Session(Path.GetFullPath(prefs), Console.Out);
        session.Start();
        session.Run(Console.In);
        return 0;
    }
}
