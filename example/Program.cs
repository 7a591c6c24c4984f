// Starts one of the project's starts in the host: dotnet run --project example -- game|ads|basics|sequences,
// then reads commands from standard input, one a line (see README.md).
using System;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Host.Start(args.Length > 0 ? args[0] : "game");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Console.Write(Host.Execute(line));
            }
        }
    }
}
