using System;

/// <summary>
/// Starts the game and reads commands from standard input, one a line, until quit or the end of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var host = new Host();
        string line;
        while (!host.stopped && (line = Console.ReadLine()) != null) host.Command(line);
    }
}
