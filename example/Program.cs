// The start: lays the scene and takes the typed commands from standard input (see README.md).
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        Host host = new Host(Console.Out, true);
        host.Lay();
        host.Run(Console.In);
        return 0;
    }
}
