// The start: `player [--size WIDTHxHEIGHT]` runs the game and reads typed commands from standard
// input until its end.
using System;

namespace UnityHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int width = 800;
            int height = 480;
            int at = Array.IndexOf(args, "--size");
            if (at >= 0)
            {
                // A missing value after --size splits into one empty part, so the check below
                // fails; "1024x600" gives width 1024 and height 600.
                string[] size = (at + 1 < args.Length ? args[at + 1] : "").Split('x');
                if (size.Length != 2 || !int.TryParse(size[0], out width) || !int.TryParse(size[1], out height))
                {
                    Console.Error.WriteLine("usage: player [--size WIDTHxHEIGHT]");
                    return 2;
                }
            }
            Host host = new Host(width, height);
            string line;
            // Console.ReadLine returns null only at the end of input, which ends the loop.
            while ((line = Console.ReadLine()) != null)
            {
                // An unknown command returns false, which is ignored here, so the loop goes on.
                host.Execute(line);
            }
            return 0;
        }
    }
}
