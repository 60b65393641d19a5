/*
 * Creates transient line drawables for the display, holding the start and end locations, colour
 * and width that the factory is given.
 */
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.Silverlight.Drawing.Drawables
{
    public class SpriteLine : SpriteLineBase
    {
        public static SpriteLine CreateLine(Location start, Location end, Vector2 scaleFactor, Color color, int width)
        {
            SpriteLine result = new SpriteLine();
            result.Start = start;
            result.End = end;
            result.LineColor = color;
            result.Width = width;
            result.IsTransient = true;
            return result;
        }

        public override void Render(IDisplay display)
        {
        }
    }
}
