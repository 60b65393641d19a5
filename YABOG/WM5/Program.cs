using MelvoTra.Games.WM5;

namespace YABOG.WM5
{
    /// <summary>
    /// Windows Mobile 5 start of the game.
    /// </summary>
    public static class Program
    {
        public static GameEngine Create()
        {
            return GameStart.Create(engine => new Game(engine));
        }

        public static void Main()
        {
            GameStart.Run(Create());
        }
    }
}
