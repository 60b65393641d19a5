/*
 * Declares a sprite that draws a text string in a given font and color.
 */
namespace MelvoTra.Games.Drawables
{
  public interface ISpriteText : ISprite
  {
    ISpriteFont Font { get; set; }
    string Text { get; set; }
    Color ForeColor { get; set; }
  }
}
