// Starts the game as the Unity player would, then reads commands from standard input, one a line:
// wait S, click PATH, press PATH, release PATH, drag PATH DX DY, key NAME, show [PATH], quit.
using System;

public static class Program
{
    public static void Main()
    {
        GamePlayer.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!GamePlayer.Execute(line, Console.Out))
            {
                return;
            }
        }
        GamePlayer.Quit();
    }
}
