/*
 * Converts the game's Color into a Silverlight media Color by copying the alpha, red, green and
 * blue channels.
 */
namespace MelvoTra.Games.Drawing.Silverlight
{
    public static class Helpers
    {
        public static System.Windows.Media.Color GetMediaColor(this Color color)
        {
            return new System.Windows.Media.Color() { A=color.A, R = color.R, G = color.G, B = color.B };
        }
    }
}
