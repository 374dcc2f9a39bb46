// The start: boots the "init" scene and runs the typed commands of standard input.
using System;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Game.Boot();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string output = Game.Run(line);
                if (output.Length > 0) Console.Write(output);
            }
        }
    }
}
