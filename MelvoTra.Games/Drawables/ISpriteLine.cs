/*
 * Sprite drawn as a line between two locations, with a color and width.
 */
namespace MelvoTra.Games.Drawables
{
    public interface ISpriteLine:ISprite
    {
        Location Start { get; set; }
        Location End { get; set; }
        Color LineColor { get; set; }
        int Width { get; set; }
    }
}
