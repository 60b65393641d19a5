/*
 * Contract for plotting one pixel from fractional coordinates with a colour and an alpha.
 */
using MelvoTra.Games.Drawables;
using XNA = Microsoft.Xna.Framework.Graphics;
namespace MelvoTra.Games.DrawingXNA
{
    public interface IMelvoTraBitmap
    {
        void SetPixel(double x, double y, Color color, double alpha);
    }
}
