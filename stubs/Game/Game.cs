// Stand-in for the game client: records the arguments it got in GameArgs.txt beside it and stays
// open, as a running process named Game, until its window is closed.
using System;
using System.IO;
using System.Windows.Forms;

static class Game
{
    [STAThread]
    static void Main(string[] iArgs)
    {
        File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GameArgs.txt"), string.Join(" ", iArgs));
        Application.Run(new Form { Text = "Game stand-in " + string.Join(" ", iArgs) });
    }
}
