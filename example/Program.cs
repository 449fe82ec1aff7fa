using System;

namespace Example
{
    /// <summary>
    /// The start: `dotnet run --project example -- [village|framework]`, then one command a line on
    /// standard input until its end.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Runner.Load(args.Length > 0 ? args[0] : "village");

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Runner.Execute(line);
            }
            return 0;
        }
    }
}
