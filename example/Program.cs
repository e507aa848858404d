using System;
using System.IO;

// dotnet run --project example -- SCRIPT   (no SCRIPT: commands from standard input)
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length > 0 && !File.Exists(args[0]))
        {
            Console.Error.WriteLine("no such script: " + args[0]);
            return 1;
        }
        var runner = new ScriptRunner(Console.WriteLine);
        runner.Start();
        using (var reader = args.Length > 0 ? File.OpenText(args[0]) : Console.In)
            runner.Run(reader);
        return 0;
    }
}
