/*
 * Converts the engine's Color to a Silverlight media Color by copying all four channels.
 */
namespace MelvoTra.Games.Silverlight.GameEngine
{
    public static class Helpers
    {
        public static System.Windows.Media.Color GetMediaColor(this Color color)
        {
            return new System.Windows.Media.Color() { A = color.A, R = color.R, G = color.G, B = color.B };
        }
    }
}
